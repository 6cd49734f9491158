/*
 * Shows one current account card and saves it through clsMain. On Load the row from CariGetir for
 * the given id fills the ten text boxes. Kaydet sends the same id and all ten texts to
 * CariHesapSave. When the save succeeds, the form closes with DialogResult.OK. When it fails, the
 * returned message is shown and the form stays open with the user's edits intact.
 */
using DashBoard.Controller;
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Windows.Forms;

namespace DashBoard.View
{
    public partial class frmCariHesapKarti : XtraForm
    {
        private clsMain cMain;
        private int dCariRef;

        /// <summary>
        /// An id of -1 opens an empty card for a new account.
        /// </summary>
        public frmCariHesapKarti(clsMain newMain, int id)
        {
            InitializeComponent();

            cMain = newMain;
            dCariRef = id;
        }

        private void frmCariHesapKarti_Load(object sender, EventArgs e)
        {
            // Any id of zero or less, not only -1, skips loading and leaves the boxes empty.
            if (dCariRef <= 0)
                return;

            DataTable dt = cMain.CariGetir(dCariRef);
            // If no row is found the card stays blank, but a later save still passes the original
            // id.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // DataRow values go through ToString, so a DBNull column shows as an empty text
                // box.
                txtCODE.Text = dr["CODE"].ToString();
                txtDEFINITION_.Text = dr["DEFINITION_"].ToString();
                txtTELNRS1.Text = dr["TELNRS1"].ToString();
                txtTELNRS2.Text = dr["TELNRS2"].ToString();
                txtFAXNR.Text = dr["FAXNR"].ToString();
                txtADDRESS1.Text = dr["ADDRESS1"].ToString();
                txtADDRESS2.Text = dr["ADDRESS2"].ToString();
                txtCITY.Text = dr["CITY"].ToString();
                txtTOWN.Text = dr["TOWN"].ToString();
                txtILGILI.Text = dr["ILGILI"].ToString();
            }
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            string msjText = "";
            // The id given to the constructor is passed unchanged, and msjText is filled by
            // CariHesapSave when it returns false.
            if (cMain.CariHesapSave(dCariRef, txtCODE.Text, txtDEFINITION_.Text, txtTELNRS1.Text, txtTELNRS2.Text, txtFAXNR.Text,
                                    txtADDRESS1.Text, txtADDRESS2.Text, txtCITY.Text, txtTOWN.Text, txtILGILI.Text, out msjText))
            {
                // OK is set only here, so a caller using ShowDialog can tell a save from closing
                // with Kapat.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(msjText, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
