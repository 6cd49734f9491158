/*
 * Checks the service user name and password and then opens the customer list. Both boxes must hold
 * more than spaces. The credentials are written into the shared cMain.cSettings before
 * GetServiceLogin is asked. An empty answer from GetServiceLogin counts as a refusal and keeps the
 * login form open.
 */
using DashBoard.Controller;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace DashBoard.View
{
    public partial class frmLogin : XtraForm
    {
        private clsMain cMain;

        public frmLogin(clsMain newMain)
        {
            InitializeComponent();

            cMain = newMain;
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            if (txtKullaniciAdi.Text.Trim() == "" || txtSifre.Text.Trim() == "")
            {
                MessageBox.Show("Kullanıcı adı ve şifre giriniz.", "Giriş", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The name is stored trimmed, but the password is stored exactly as typed; trimming is
            // used only for the blank check.
            cMain.cSettings.WServiceUserName = txtKullaniciAdi.Text.Trim();
            cMain.cSettings.WServicePassword = txtSifre.Text;

            // The values stay in cMain.cSettings even when this check fails.
            if (cMain.WCINAR.GetServiceLogin(cMain.cSettings.WServiceUserName, cMain.cSettings.WServicePassword) == "")
            {
                MessageBox.Show("Servis kullanıcı bilgileri hatalı!", "Giriş", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The customer list is the only screen; the program ends when it closes.
            this.Hide();
            frmCariBrowser frmCari = new frmCariBrowser(cMain);
            // ShowDialog blocks until the list closes, and only then does this hidden form close.
            frmCari.ShowDialog();
            this.Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
