using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs form code as a user meets it: on a UI thread, where each open form (modal ones included)
    /// is offered to the next handler, until that handler takes one.
    /// </summary>
    internal static class Ui
    {
        private static Exception error;

        public static void Run(Action act, params Func<Form, bool>[] handlers)
        {
            error = null;
            int next = 0;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (next >= handlers.Length || !form.Visible)
                            continue;
                        try
                        {
                            if (handlers[next](form))
                                next++;
                        }
                        catch (Exception ex)
                        {
                            error = error ?? ex;
                            next = handlers.Length;
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    act();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the forms did not finish in time");
            if (error != null)
                throw new Exception("UI run failed", error);
            Assert.Equal(handlers.Length, next);
        }

        /// <summary>A handler that takes a message box, checks its text and answers it.</summary>
        public static Func<Form, bool> MessageBox(string expectedText, DialogResult answer = DialogResult.OK)
        {
            return form =>
            {
                if (form.GetType().Name != "MessageBoxForm")
                    return false;
                if (expectedText != null)
                    Assert.Equal(expectedText, Field<string>(form, "msgbox_text"));
                form.DialogResult = answer;
                return true;
            };
        }

        /// <summary>A handler that takes a form of type T and works on it once the timer tick is
        /// over, so that the dialogs it opens are handed on in turn.</summary>
        public static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                    return false;
                form.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        act((T)form);
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        form.Close();
                    }
                }));
                return true;
            };
        }

        /// <summary>Presses a key on the form as a user does, through the X server.</summary>
        public static void Key(Form form, string strKey)
        {
            System.Diagnostics.Process.Start("xdotool", "mousemove " + (form.Left + 50) + " " + (form.Top + 50) + " key " + strKey).WaitForExit();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object form, string name)
        {
            object item = Field<object>(form, name);
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
                ((Button)item).PerformClick();
        }

        public static void Type(object form, string name, string text)
        {
            Field<TextBox>(form, name).Text = text;
        }
    }
}
