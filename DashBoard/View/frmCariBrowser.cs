/*
 * Shows the records returned by cMain.CariHesaplariListele in a grid, with a context menu to add,
 * edit, remove or reload them, and buttons to export the grid to an .xls file or close the form.
 * The clsMain instance passed in is shared with the card form it opens, and each change path ends
 * by calling Yenile so the grid shows the stored data again.
 */
using DashBoard.Controller;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace DashBoard.View
{
    public partial class frmCariBrowser : XtraForm
    {
        private clsMain cMain;

        public frmCariBrowser(clsMain newMain)
        {
            InitializeComponent();

            cMain = newMain;
        }

        private void Yenile()
        {

            // The focused row handle is saved so focus can return to the same row position after
            // the reload; if rows were added or removed, that position may hold a different
            // record.
            int i = gvCariHesapListesi.FocusedRowHandle;

            grdCariHesapListesi.DataSource = cMain.CariHesaplariListele();

            gvCariHesapListesi.FocusedRowHandle = i;
        }

        private void frmCariBrowser_Shown(object sender, EventArgs e)
        {
            Yenile();
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.Filter = "Excel Dosyaları|*.xls";
            // The date part follows the current culture's short date format.
            saveFileDialog.FileName = "CARI_HESAP_LISTESI_" + DateTime.Now.ToShortDateString() + ".xls";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Keeps columns at their own widths in the export instead of fitting them to the
                // page.
                gvCariHesapListesi.OptionsPrint.AutoWidth = false;
                this.grdCariHesapListesi.ExportToXls(saveFileDialog.FileName);

                if (MessageBox.Show("Dosyayı Açmak İster misiniz ?", "Dosya", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    cMain.OpenFileWithDefaultProgram(saveFileDialog.FileName);
            }
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmCariBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these keys arrive here before the focused control,
            // and PerformClick runs the same handlers as the buttons.
            if (e.KeyCode == Keys.F4) btnKapat.PerformClick();
            if (e.KeyCode == Keys.F12) btnExcel.PerformClick();
        }

        private void btnEkle_Click(object sender, EventArgs e)
        {
            // An id of -1 opens the card for a new record; the list is reloaded however the dialog
            // closes.
            frmCariHesapKarti frmFirmaKart = new frmCariHesapKarti(cMain, -1);
            frmFirmaKart.ShowDialog();
            frmFirmaKart.Dispose();
            Yenile();
        }

        private void btnDegistir_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns a null cell value into 0, which the id > 0 check then skips.
            int id = Convert.ToInt32(gvCariHesapListesi.GetFocusedRowCellValue("LOGICALREF"));
            if (id > 0)
            {
                frmCariHesapKarti frmFirmaKart = new frmCariHesapKarti(cMain, id);
                frmFirmaKart.ShowDialog();
                frmFirmaKart.Dispose();
                Yenile();
            }
        }

        private void btnCikar_Click(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(gvCariHesapListesi.GetFocusedRowCellValue("LOGICALREF"));
            string msjText = "";
            if (id > 0)
            {
                if (MessageBox.Show("Cari Hesap Çıkarılacaktır. Onaylıyor musunuz?", "Çıkar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Failure comes back as false with the text in msjText, and the list is
                    // reloaded only on success.
                    if (cMain.GetCariDelete(id, out msjText))
                    {
                        Yenile();
                    }
                    else
                    {
                        MessageBox.Show(msjText, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
        }

        private void btnYenile_Click(object sender, EventArgs e)
        {
            Yenile();
        }
    }
}
