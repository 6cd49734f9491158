// Stand-in for the DevExpress XtraEditors controls XtraForm and SimpleButton, built on plain
// System.Windows.Forms for this project, with only the members the project calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>Stand-in for the DevExpress XtraForm: a plain WinForms Form.</summary>
    public class XtraForm : Form
    {
    }

    /// <summary>Stand-in for the DevExpress SimpleButton: a plain WinForms Button.</summary>
    public class SimpleButton : Button
    {
    }
}
