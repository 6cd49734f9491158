/*
 * Drives the DashBoard forms and the clsMain calls behind them against the WServiceData.xml data
 * file in the program's folder. The constructor deletes that file, so each test starts with empty
 * tables and gets fresh LOGICALREF numbering from 1. AddCari creates customers through clsMain and
 * returns their refs. Tests cover sign-in, the customer list and card, encrypted connection
 * settings, applications with versions and modules, and moving licences between licensed and
 * unlicensed.
 */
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

        /// <summary>
        /// Matches the data file's default path, so these tests read and reset the same file only
        /// when no WServiceDataFile appSettings key is set.
        /// </summary>
        private static string DataFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WServiceData.xml"); }
        }

        public DashBoardTests()
        {
            // xUnit builds a new instance for each test, so this deletion runs before every test.
            File.Delete(DataFile);
            cMain = new clsMain();
        }

        private int AddCari(string strCode)
        {
            string strMessage;
            // Ref -1 asks for a new customer, and the description is the code plus " Ltd.", which
            // later tests look for.
            Assert.True(cMain.CariHesapSave(-1, strCode, strCode + " Ltd.", "111", "", "", "Adres", "", "İstanbul", "Kadıköy", "Ali", out strMessage), strMessage);
            // The ref comes from the list because rows are numbered max plus one, e.g. 1 then 2 in
            // an empty file.
            return cMain.CariHesaplariListele().Select("CODE = '" + strCode + "'").Select(r => Convert.ToInt32(r["LOGICALREF"])).Single();
        }

        private static DataTable GridRows(frmCariBrowser frm)
        {
            // Reads whatever table the grid is bound to now, so counts follow the form's last
            // refresh.
            return (DataTable)Ui.Field<GridControl>(frm, "grdCariHesapListesi").DataSource;
        }

        [Fact]
        public void Login_TellsAnEmptyField_ThenSignsInAndOpensTheCustomerList()
        {
            frmLogin frm = null;
            // The first click on btnGiris has an empty password; the second, with both fields
            // filled, signs in and opens the customer list, and the login form must end disposed.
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
            // C002 is added behind the open form, so only btnYenile can raise the count from 1 to
            // 2; F4 then closes it.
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
            // The Save As dialog is found by its title: the path goes into the .xls combo box and
            // Save is pressed, and the question about opening the file is answered No.
            Ui.Run(() => new frmCariBrowser(cMain).ShowDialog(),
                Ui.On<frmCariBrowser>(frm => Ui.Key(frm, "F12")),
                form => form.Text == "Save As" && Ui.On<Form>(dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".xls")).Text = strFile;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                })(form),
                Ui.MessageBox("Dosyayı Açmak İster misiniz ?", DialogResult.No),
                Ui.On<frmCariBrowser>(frm => frm.Close()));

            // The export is read as text and must contain the column caption Kodu and the
            // description from AddCari.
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
                // The first save has an empty code and is refused with a message; the second
                // carries C100 and must close the card with OK.
                Ui.Click(frm, "btnKaydet");
                Ui.Type(frm, "txtCODE", "C100");
                Ui.Type(frm, "txtDEFINITION_", "Yeni Cari");
                Ui.Type(frm, "txtCITY", "Ankara");
                Ui.Click(frm, "btnKaydet");
            },
            form => Ui.MessageBox(null)(form));

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // Single shows the refused save added no row.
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
                // Opening the card with an existing ref loads that customer, so the description
                // shows C001 Ltd. before it is typed over.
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
                    // Handle 1 is C002 here; after the confirmed removal one row is left. The last
                    // customer is then removed directly, so the second btnCikar targets a row that
                    // no longer exists and must raise the Hata window.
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

        [Fact]
        public void CustomerSave_RefusesADuplicateCodeWithTheServicesMessage()
        {
            AddCari("C001");
            string strMessage;

            // GetCariListSave compares codes trimmed and without case, refuses C001, and its
            // message reaches the caller.
            Assert.False(cMain.CariHesapSave(-1, "C001", "Başka", "", "", "", "", "", "", "", "", out strMessage));
            Assert.NotEqual("", strMessage);
            Assert.Single(cMain.CariHesaplariListele().Rows);
        }

        [Fact]
        public void ConnectionSettings_AreSavedEncryptedAndReadBack()
        {
            // CONFIG keeps one row per type, so saving type 1 again would replace this row.
            Assert.True(cMain.SaveConfigSettings("sa", "gizli", 1));

            DataRow dr = cMain.GetConfigSettings(1).Rows[0];
            // The stored text must differ from the plain password, yet Decrypt must restore both
            // values.
            Assert.NotEqual("gizli", dr["PASSWORD"]);
            Assert.Equal("sa", Connection.Utils.cSettings.Decrypt(dr["USER_NAME"].ToString()));
            Assert.Equal("gizli", Connection.Utils.cSettings.Decrypt(dr["PASSWORD"].ToString()));
        }

        [Fact]
        public void Applications_TheirVersionsAndModules_AreSavedListedAndRemoved_AndARefusedSaveIsTold()
        {
            // The ref is read back from the list rather than assumed, though an empty file gives
            // 1.
            Assert.True(cMain.UygulamaKaydet(-1, "1.0", "STOK", "Stok Takip", "/opt/stok"));
            int dApp = Convert.ToInt32(cMain.UygulamalariListele().Rows[0]["LOGICALREF"]);
            Assert.Equal("Stok Takip", cMain.UygulamaGetir(dApp).Rows[0]["APP_DESC"]);

            Assert.True(cMain.UygulamaVersiyonKaydet(dApp, -1, "1.1", "Düzeltmeler"));
            int dVersion = Convert.ToInt32(cMain.UygulamaVersiyonListesi(dApp).Rows[0]["LOGICALREF"]);
            Assert.Equal("1.1", cMain.UygulamaVersiyonGetir(dApp, dVersion).Rows[0]["VERSION"]);
            Assert.True(cMain.ModulKaydet(-1, dApp, 3, "Sayım"));
            int dModul = Convert.ToInt32(cMain.ModulleriListele().Rows[0]["LOGICALREF"]);
            Assert.Equal("Sayım", cMain.ModulGetir(dModul).Rows[0]["MODUL_NAME"]);

            bool blSaved = true;
            // A second STOK clashes with the existing name, so the save returns false and a
            // message box is shown.
            Ui.Run(() => blSaved = cMain.UygulamaKaydet(-1, "2.0", "STOK", "", ""), Ui.MessageBox(null));
            Assert.False(blSaved);

            // The version goes first, then the module, then the application; UygulamaCikar would
            // also remove versions and modules that point at it.
            Assert.True(cMain.UygulamaVersiyonCikar(dApp, dVersion));
            Assert.Empty(cMain.UygulamaVersiyonListesi(dApp).Rows);
            Assert.True(cMain.ModulCikar(dModul));
            Assert.True(cMain.UygulamaCikar(dApp));
            Assert.Empty(cMain.UygulamalariListele().Rows);
        }

        [Fact]
        public void Licences_MoveBetweenLicensedAndUnlicensed_AndGoWithTheirModuleAndTerminalLicences()
        {
            // Saving settings creates the data file with its schema, so it can be read into a
            // plain DataSet. The licence rows are then added by hand, since no call creates them.
            cMain.SaveConfigSettings("sa", "gizli", 1);
            var ds = new DataSet();
            ds.ReadXml(DataFile);
            // Values follow the column order NewDataSet gives: LOGICALREF, FIRM_CODE, APP_REF,
            // LICENCE_NUMBER, LICENSED, TERMINAL_CONTROL.
            ds.Tables["LICENCES"].Rows.Add(1, "12.34", 1, "1234202612130001", false, false);
            ds.Tables["MODUL_LICENCES"].Rows.Add(1, 1, 1, false);
            // Order here: LOGICALREF, LICENCE_REF, TERMINAL, VOLUME_NUMBER, LICENSED; the module
            // row above is LOGICALREF, LICENCE_REF, MODUL_REF, LICENSED.
            ds.Tables["TERMINAL_LICENCES"].Rows.Add(1, 1, "PC1", "", false);
            ds.WriteXml(DataFile, XmlWriteMode.WriteSchema);

            Assert.Single(cMain.LisanssizUygulamalariListele().Rows);
            // LisansliUygulamalar stands for type 0, which sets LICENSED true and moves the
            // licence from the unlicensed list to the licensed one.
            Assert.True(cMain.LisansIslem(1, clsMain.LisansTipi.LisansliUygulamalar));
            Assert.Single(cMain.LisansliUygulamalariListele().Rows);
            Assert.Empty(cMain.LisanssizUygulamalariListele().Rows);
            // TERMINAL_CONTROL flips from false to true, and the call returns true because licence
            // 1 exists.
            Assert.True(cMain.LisansTerminalKontrol(1));
            Assert.True(cMain.ModulLisansIslem(1, clsMain.LisansTipi.LisansliUygulamalar));
            Assert.Equal(true, cMain.ModulLisanslariniListele(1).Rows[0]["LICENSED"]);
            Assert.True(cMain.TerminalLisansIslem(1, clsMain.LisansTipi.LisansliUygulamalar));
            Assert.Equal(true, cMain.TerminalLisanslari(1).Rows[0]["LICENSED"]);
            Assert.True(cMain.TerminalLisansCikar(1));
            Assert.Empty(cMain.TerminalLisanslari(1).Rows);

            // Removing the licence also deletes its module and terminal licences, so the later
            // ModulLisansCikar finds no row 1 and returns false.
            Assert.True(cMain.LisansCikar(1));
            Assert.Empty(cMain.ModulLisanslariniListele(1).Rows);
            Assert.False(cMain.ModulLisansCikar(1));
        }
    }
}
