using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DashBoard.Controller;
using DashBoard.View;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
    public class DashBoardTests
    {
        private readonly clsMain cMain;

        public DashBoardTests()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WServiceData.xml"));
            cMain = new clsMain();
        }

        private int AddCari(string strCode)
        {
            string strMessage;
            Assert.True(cMain.CariHesapSave(-1, strCode, strCode + " Ltd.", "111", "", "", "Adres", "", "İstanbul", "Kadıköy", "Ali", out strMessage), strMessage);
            return cMain.CariHesaplariListele().Select("CODE = '" + strCode + "'").Select(r => Convert.ToInt32(r["LOGICALREF"])).Single();
        }

        private static DataTable GridRows(frmCariBrowser frm)
        {
            return (DataTable)Ui.Field<GridControl>(frm, "grdCariHesapListesi").DataSource;
        }

        [Fact]
        public void Login_TellsAnEmptyField_ThenSignsInAndOpensTheCustomerList()
        {
            frmLogin frm = null;
            Ui.Run(() =>
            {
                frm = new frmLogin(cMain);
                frm.Show();
                Ui.Type(frm, "txtKullaniciAdi", "admin");
                Ui.Click(frm, "btnGiris");
                Ui.Type(frm, "txtSifre", "secret");
                Ui.Click(frm, "btnGiris");
            },
            Ui.MessageBox("Kullanıcı adı ve şifre giriniz."),
            Ui.On<frmCariBrowser>(browser => browser.Close()));

            Assert.Equal("admin", cMain.cSettings.WServiceUserName);
            Assert.True(frm.IsDisposed);
        }

        [Fact]
        public void CustomerList_ShowsRefreshesAndClosesWithF4()
        {
            AddCari("C001");
            int dShown = 0, dRefreshed = 0;
            Ui.Run(() => new frmCariBrowser(cMain).ShowDialog(),
                Ui.On<frmCariBrowser>(frm =>
                {
                    dShown = GridRows(frm).Rows.Count;
                    AddCari("C002");
                    Ui.Click(frm, "btnYenile");
                    dRefreshed = GridRows(frm).Rows.Count;
                    Ui.Key(frm, "F4");
                }));

            Assert.Equal(1, dShown);
            Assert.Equal(2, dRefreshed);
        }

        [Fact]
        public void CustomerList_ExportsTheRowsToXlsWithF12()
        {
            AddCari("C001");
            string strFile = Path.Combine(Path.GetTempPath(), "cari_export_test.xls");
            File.Delete(strFile);
            Ui.Run(() => new frmCariBrowser(cMain).ShowDialog(),
                Ui.On<frmCariBrowser>(frm => Ui.Key(frm, "F12")),
                form => form.Text == "Save As" && Ui.On<Form>(dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".xls")).Text = strFile;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                })(form),
                Ui.MessageBox("Dosyayı Açmak İster misiniz ?", DialogResult.No),
                Ui.On<frmCariBrowser>(frm => frm.Close()));

            string strXls = File.ReadAllText(strFile);
            Assert.Contains("Kodu", strXls);
            Assert.Contains("C001 Ltd.", strXls);
        }

        [Fact]
        public void CustomerCard_AddsANewCustomer_AndShowsTheRefusalOfAnEmptyCode()
        {
            frmCariHesapKarti frm = null;
            Ui.Run(() =>
            {
                frm = new frmCariHesapKarti(cMain, -1);
                frm.Show();
                Ui.Click(frm, "btnKaydet");
                Ui.Type(frm, "txtCODE", "C100");
                Ui.Type(frm, "txtDEFINITION_", "Yeni Cari");
                Ui.Type(frm, "txtCITY", "Ankara");
                Ui.Click(frm, "btnKaydet");
            },
            form => Ui.MessageBox(null)(form));

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            DataRow dr = cMain.CariHesaplariListele().Rows.Cast<DataRow>().Single();
            Assert.Equal("C100", dr["CODE"]);
            Assert.Equal("Ankara", dr["CITY"]);
        }

        [Fact]
        public void CustomerCard_LoadsAndChangesACustomer()
        {
            int id = AddCari("C001");
            string strLoaded = null;
            Ui.Run(() =>
            {
                var frm = new frmCariHesapKarti(cMain, id);
                frm.Show();
                strLoaded = Ui.Field<TextBox>(frm, "txtDEFINITION_").Text;
                Ui.Type(frm, "txtDEFINITION_", "Değişti");
                Ui.Click(frm, "btnKaydet");
            });

            Assert.Equal("C001 Ltd.", strLoaded);
            Assert.Equal("Değişti", cMain.CariGetir(id).Rows[0]["DEFINITION_"]);
        }

        [Fact]
        public void CustomerList_RemovesTheFocusedCustomer_AndTellsAFailedRemoval()
        {
            AddCari("C001");
            int id = AddCari("C002");
            int dLeft = -1;
            Ui.Run(() => new frmCariBrowser(cMain).ShowDialog(),
                Ui.On<frmCariBrowser>(frm =>
                {
                    Ui.Field<GridView>(frm, "gvCariHesapListesi").FocusedRowHandle = 1;
                    Ui.Click(frm, "btnCikar");
                    dLeft = GridRows(frm).Rows.Count;
                    string strMessage;
                    cMain.GetCariDelete(Convert.ToInt32(GridRows(frm).Rows[0]["LOGICALREF"]), out strMessage);
                    Ui.Field<GridView>(frm, "gvCariHesapListesi").FocusedRowHandle = 0;
                    Ui.Click(frm, "btnCikar");
                    frm.Close();
                }),
                Ui.MessageBox("Cari Hesap Çıkarılacaktır. Onaylıyor musunuz?", DialogResult.Yes),
                Ui.MessageBox(null, DialogResult.Yes),
                form => form.Text == "Hata" && Ui.MessageBox(null)(form));

            Assert.Equal(1, dLeft);
            Assert.Empty(cMain.CariGetir(id).Rows);
        }
    }
}
