/*
 * Integration tests that drive the connection library against a live SQL Server database. xUnit
 * builds a new instance for each test, so the constructor connects and reseeds the firm, period
 * and warehouse rows before every test, and it empties the user, terminal and parameter tables.
 * Tests that need a logged-in user call AddUser first, which also sets the static settings that
 * the cUtils calls read. Because the assembly turns off test parallelization, these shared statics
 * are never used by two tests at once. Tests that open forms pass their form code and handlers to
 * Ui.Run.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Connection.Controller;
using Connection.Model;
using Connection.Tables;
using Connection.Utils;
using Connection.View;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's database jobs against the SQL Server replacement that tests/run-tests.sh
    /// starts; each test clears the tables it fills.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Each setting comes from an environment variable and falls back to a fixed value only
        /// when the variable is unset. A variable that is set but empty is used as it is.
        /// </summary>
        private static readonly string strServer = Environment.GetEnvironmentVariable("TEST_SQL_SERVER") ?? "127.0.0.1,14330";
        private static readonly string strUser = Environment.GetEnvironmentVariable("TEST_SQL_USER") ?? "sa";
        private static readonly string strPassword = Environment.GetEnvironmentVariable("TEST_SQL_PASSWORD") ?? "secret";

        private readonly clsDataBase cDB = new clsDataBase();
        /// <summary>
        /// Built in the constructor with "001" and "01", the same digits found in the LG_001_ and
        /// LG_001_01_ table names the tests write.
        /// </summary>
        private readonly clsLogo cLogo;

        public DatabaseTests()
        {
            // Connect returns an empty string on success and the error text otherwise, as the
            // connect test below shows. Asserting the empty string makes every test fail at once
            // when the server cannot be reached.
            Assert.Equal("", cDB.Connect(strServer, "ERP", strUser, strPassword));
            cLogo = new clsLogo(cDB, "001", "01");
            // The first statement is one batch of deletes sent in a single call. The inserts give
            // firm 1 one period and two warehouses, the second in division 1, factory 1 and cost
            // group 4, and they add firm 2 with no period. The firm, warehouse and stock slip
            // tests count on these rows.
            Run("DELETE FROM L_CAPIFIRM; DELETE FROM L_CAPIPERIOD; DELETE FROM L_CAPIWHOUSE; DELETE FROM TRP_USERS; DELETE FROM TRP_TERMINAL; DELETE FROM TRP_PARAMS",
                "INSERT INTO L_CAPIFIRM (NR, NAME, TITLE) VALUES (1, 'Firma A', 'A A.Ş.')",
                "INSERT INTO L_CAPIFIRM (NR, NAME, TITLE) VALUES (2, 'Firma B', 'B A.Ş.')",
                "INSERT INTO L_CAPIPERIOD (FIRMNR, NR, BEGDATE, ENDDATE) VALUES (1, 1, '2026-01-01', '2026-12-31')",
                "INSERT INTO L_CAPIWHOUSE (FIRMNR, DIVISNR, FACTNR, NR, NAME, COSTGRP) VALUES (1, 0, 0, 0, 'Merkez', 0)",
                "INSERT INTO L_CAPIWHOUSE (FIRMNR, DIVISNR, FACTNR, NR, NAME, COSTGRP) VALUES (1, 1, 1, 2, 'Depo 2', 4)");
        }

        /// <summary>
        /// Sends the statements one at a time, in order, and discards each returned value.
        /// </summary>
        private void Run(params string[] statements)
        {
            foreach (string strSql in statements)
                cDB.ExecuteResult(strSql);
        }

        /// <summary>User ali (password 123, group 5) may use firm 1 and, through his group, this terminal.</summary>
        private void AddUser()
        {
            // These settings are static and persist between tests. AddUser sets them each time, so
            // a test does not depend on an earlier one.
            cSettings.AppDBPrefix = "TRP";
            cUtils.SetDB(cDB);
            cSettings.cLogo = cLogo;
            // The password column holds cSettings.Encrypt of the plain text, so a login with "123"
            // has to match it. The terminal row ties the code that GetTerminal returns to user 1.
            // Three parameter rows are set for group 5 with USER_REF -1, and one is set for user 1
            // with GROUP_REF -1.
            Run("INSERT INTO TRP_USERS (LOGICALREF, USER_NAME_, PASSWORD_, GROUP_REFS) VALUES (1, 'ali', '" + cSettings.Encrypt("123") + "', '5')",
                "INSERT INTO TRP_TERMINAL (NR, CODE, USER_REF) VALUES (7, '" + cSettings.GetTerminal() + "', 1)",
                "INSERT INTO TRP_PARAMS (PARAM_MODUL, PARAM_ID, PARAM_VALUE, USER_REF, GROUP_REF) VALUES (2, 2, '1', -1, 5)",
                "INSERT INTO TRP_PARAMS (PARAM_MODUL, PARAM_ID, PARAM_VALUE, USER_REF, GROUP_REF) VALUES (2, 3, '1', 1, -1)",
                "INSERT INTO TRP_PARAMS (PARAM_MODUL, PARAM_ID, PARAM_VALUE, USER_REF, GROUP_REF) VALUES (2, 4, '1', -1, 5)",
                "INSERT INTO TRP_PARAMS (PARAM_MODUL, PARAM_ID, PARAM_VALUE, USER_REF, GROUP_REF) VALUES (1, 7, '1', -1, 5)");
        }

        [Fact]
        public void DataBase_RunsQueriesWithParameters_AndRollsBackATransaction()
        {
            Run("DELETE FROM LG_001_CLCARD");
            // The AddParameter calls bind the placeholders of the prepared statement.
            // ExecuteResult with no argument runs that prepared command, and the test expects one
            // affected row.
            cDB.BuildCommand("INSERT INTO LG_001_CLCARD (CODE, DEFINITION_, ACTIVE) VALUES (@CODE, @DEFINITION_, 0)");
            cDB.AddParameter("@CODE", "C1");
            cDB.AddParameter("@DEFINITION_", "Bir", SqlDbType.NVarChar);
            Assert.Equal(1, cDB.ExecuteResult());

            // The rolled-back C2 must disappear and the committed C3 must remain. That gives the
            // list C1, C3 and the count of 2 checked below.
            cDB.TransactionBegin();
            cDB.ExecuteResult("INSERT INTO LG_001_CLCARD (CODE, ACTIVE) VALUES ('C2', 0)");
            cDB.TransactionRollback();
            cDB.TransactionBegin();
            cDB.ExecuteResult("INSERT INTO LG_001_CLCARD (CODE, ACTIVE) VALUES ('C3', 0)");
            cDB.TransactionCommit();

            Assert.Equal(new[] { "C1", "C3" }, cDB.ExecuteDataTable("SELECT CODE FROM LG_001_CLCARD ORDER BY CODE").Rows.Cast<DataRow>().Select(r => r[0]));
            // The arguments are the table, the key value, the column to read and the key column,
            // in that order.
            Assert.Equal("Bir", cDB.GetTableValue<string>("LG_001_CLCARD", "C1", "DEFINITION_", "CODE"));
            Assert.Equal(2, Convert.ToInt32(cDB.ExecuteScaler("SELECT COUNT(*) FROM LG_001_CLCARD")));
            // The test expects a plain Exception whose message starts with the server's text, not
            // an empty result.
            Assert.StartsWith("Invalid object name 'NOPE'.", Assert.Throws<Exception>(() => cDB.ExecuteDataTable("SELECT * FROM NOPE")).Message);
        }

        [Fact]
        public void DataBase_ConnectTellsAWrongPasswordAndAMissingServer()
        {
            // A new clsDataBase in each call leaves the test's own connection untouched. A wrong
            // password must return the server's login message. For port 1 the test only requires
            // some non-empty error text.
            Assert.Contains("Login failed for user 'sa'", new clsDataBase().Connect(strServer, "ERP", strUser, "yanlis"));
            Assert.NotEqual("", new clsDataBase().Connect("127.0.0.1,1", "ERP", strUser, strPassword));
        }

        [Fact]
        public void Utils_LogsInAUserAndListsHisFirmsAndPeriods()
        {
            AddUser();
            // A different firm and period are set before the login so the test can show that
            // UserLogin replaces them with firm 1 and period 1.
            cSettings.cLogo = new clsLogo(cDB, "002", "05");

            Assert.True(cUtils.UserLogin("ali", "123", 1, 1, false, false));
            Assert.Equal(new[] { 1, 1 }, new[] { cSettings.cLogo.Firm, cSettings.cLogo.Period });
            Assert.Equal("(001) Firma A", cSettings.LogoFirmDesc);
            // The period text is the number in parentheses, two spaces, then the start and end
            // dates joined by three dots.
            Assert.Equal("(1)  (01.01.2026...31.12.2026)", cSettings.LogoPeriodDesc);
            Assert.Equal("ali", cUtils.GetTerminalUserName());
            // The list item puts " - " between the padded number and the name, whereas
            // LogoFirmDesc above uses a single space.
            Assert.Equal("(001) - Firma A", cUtils.GetUserFirmList().Rows.Cast<DataRow>().Single()["NAME"]);
            // Firm 1 has exactly one seeded period.
            Assert.Single(cUtils.GetFirmPeriodList(1).Rows);
            int dFirm, dPeriod;
            Assert.True(cUtils.GetUserDefaultFirmPeriod(out dFirm, out dPeriod));
            Assert.Equal(new[] { 1, 1 }, new[] { dFirm, dPeriod });
            Assert.Matches("^[0-9]{8}$", cUtils.GetAppVersion());
        }

        [Fact]
        public void Utils_RefusesAWrongPasswordAndAnUnknownUser()
        {
            AddUser();

            // The result has three states: false for a known user with the wrong password, and
            // null for a user that does not exist.
            Assert.False(cUtils.CheckUserPass("ali", "999"));
            Assert.Null(cUtils.CheckUserPass("veli", "123"));
            // UserLogin returns false for both failures and leaves the reason in
            // cSettings.LastError. Each text is checked right after the call that produced it.
            Assert.False(cUtils.UserLogin("ali", "999", 1, 1, false, false));
            Assert.Equal("Parola hatalı!", cSettings.LastError.ErrorText);
            Assert.False(cUtils.UserLogin("veli", "123", 1, 1, false, false));
            Assert.Equal("Kullanıcı bulunamadı!", cSettings.LastError.ErrorText);
        }

        [Fact]
        public void Utils_ShowsAnErrorInTheErrorBox()
        {
            // The handler sets this on the UI thread. It is read only after Ui.Run returns, and
            // Ui.Run waits for that thread to end.
            string strShown = null;
            // The handler copies the text of the private txtHata box and then closes the form.
            // Closing it lets ShowError return and the UI thread finish.
            Ui.Run(() => cUtils.ShowError(new clsErrorInfo { ErrorOperation = "Kayıt", ErrorText = "Bağlantı yok" }),
                Ui.On<frmErrorBox>(frm =>
                {
                    strShown = Ui.Field<TextBox>(frm, "txtHata").Text;
                    frm.Close();
                }));

            // The two lines each show a label followed directly by a colon, with no space before
            // the value.
            Assert.Equal("Operasyon Adı:Kayıt" + Environment.NewLine + "Hata Detayı:Bağlantı yok", strShown);
        }

        [Fact]
        public void Main_ListsFirmsPeriodsWarehousesAndPeriodYears()
        {
            var cMain = new clsMain(cDB, cLogo);

            Assert.Equal(2, cMain.GetCapiFirmList().Rows.Count);
            Assert.Single(cMain.GetCariPeriodList(1).Rows);
            // With no division or factory given, both warehouses of firm 1 come back. With
            // division 1 and factory 1, only the warehouse named Depo 2 matches.
            Assert.Equal(2, cMain.GetCapiWhouseList(1).Rows.Count);
            Assert.Equal("Depo 2", cMain.GetCapiWhouseList(1, 1, 1).Rows.Cast<DataRow>().Single()["NAME"]);
            // Both years come from firm 1's single seeded period, which begins and ends in the
            // same year.
            Assert.Equal(2026, cMain.GetCapiFirmPeriodBegYear());
            Assert.Equal(2026, cMain.GetCapiFirmPeriodEndYear());
            Assert.Equal("Firma B", cMain.GetCapiFirmName(2));
            Assert.False(cMain.ExistProject("P1"));
        }

        [Fact]
        public void Lookups_FindCardsByCodeRefAndName()
        {
            // The client code C'1 is stored with its quote doubled in the literal. The lookups by
            // C'1 below expect that quote to reach the query intact.
            Run("DELETE FROM LG_001_CLCARD; DELETE FROM LG_001_EMUHACC; DELETE FROM LG_001_ITEMS; DELETE FROM LG_001_UNITSETL; DELETE FROM LG_001_ITMUNITA; DELETE FROM LG_001_KSCARD; DELETE FROM LG_001_SRVCARD",
                "INSERT INTO LG_001_CLCARD (LOGICALREF, CODE, DEFINITION_, ACTIVE, CARDTYPE) VALUES (10, 'C''1', 'Cari Bir', 0, 1)",
                "INSERT INTO LG_001_EMUHACC (LOGICALREF, CODE, DEFINITION_, ACTIVE) VALUES (20, '100', 'Kasa', 0)",
                "INSERT INTO LG_001_ITEMS (LOGICALREF, CODE, NAME, ACTIVE, CARDTYPE, UNITSETREF, VAT) VALUES (30, 'M1', 'Malzeme', 0, 1, 5, 18)",
                "INSERT INTO LG_001_UNITSETL (LOGICALREF, UNITSETREF, CODE, NAME, LINENR, MAINUNIT) VALUES (31, 5, 'ADET', 'Adet', 1, 1)",
                "INSERT INTO LG_001_UNITSETL (LOGICALREF, UNITSETREF, CODE, NAME, LINENR, MAINUNIT) VALUES (32, 5, 'KOLI', 'Koli', 2, 0)",
                "INSERT INTO LG_001_ITMUNITA (ITEMREF, UNITLINEREF, CONVFACT1, CONVFACT2) VALUES (30, 32, 1, 12)",
                "INSERT INTO LG_001_KSCARD (LOGICALREF, CODE, NAME, ACTIVE) VALUES (40, 'K1', 'Merkez Kasa', 0)",
                "INSERT INTO LG_001_SRVCARD (LOGICALREF, CODE, DEFINITION_, ACTIVE, CARDTYPE, UNITSETREF, VAT) VALUES (50, 'H1', 'Nakliye', 0, 2, 5, 8)");

            var cClCard = new clsClCard(cDB, cLogo);
            Assert.Equal(10, cClCard.GetClCardRef("C'1"));
            Assert.Equal("Cari Bir", cClCard.GetClCardName("C'1"));
            Assert.Null(cClCard.GetClCardListWhereCond("NOPE = 1"));
            Assert.Equal("100", new clsEmuhAcc(cDB, cLogo).GetEmuhAccCode("Kasa"));
            // Both unit lines belong to unit set 5, which is item M1's set, and the test expects
            // them in line order: ADET, then KOLI.
            Assert.Equal(new[] { "ADET", "KOLI" }, cLogo.cItems.GetItemUnitList("M1").Rows.Cast<DataRow>().Select(r => r["CODE"]));
            Assert.Equal(12, cLogo.cItems.GetItemConvFact2(32, 30));
            Assert.Equal("ADET", cLogo.cItems.GetItemMainUnitCode("M1"));
            Assert.True(new clsKsCard(cDB, cLogo).ExistKsCard("K1"));
            Assert.Equal(8, new clsSrvCard(cDB, cLogo).GetSrvCardVat(50));
            // The seeded service card has CARDTYPE 2, and the test pairs it with
            // CardType.VerilenHizmet.
            Assert.Equal("H1", new clsSrvCard(cDB, cLogo).GetSrvCardCode("Nakliye", clsSrvCard.CardType.VerilenHizmet));
        }

        [Fact]
        public void StockSlip_SetFillsDefaultsAndSaveWritesFicheAndLine()
        {
            Run("DELETE FROM LG_001_01_STFICHE; DELETE FROM LG_001_01_STLINE; DELETE FROM LG_001_ITEMS; DELETE FROM LG_001_ITMUNITA; DELETE FROM LG_001_CLCARD",
                "INSERT INTO LG_001_CLCARD (LOGICALREF, CODE, DEFINITION_, ACTIVE, CARDTYPE, PAYMENTREF) VALUES (10, 'C1', 'Cari Bir', 0, 1, 9)",
                "INSERT INTO LG_001_ITEMS (LOGICALREF, CODE, NAME, ACTIVE, CARDTYPE, UNITSETREF, VAT) VALUES (30, 'M1', 'Malzeme', 0, 1, 5, 18)",
                "INSERT INTO LG_001_ITMUNITA (ITEMREF, UNITLINEREF, CONVFACT1, CONVFACT2) VALUES (30, 32, 1, 12)");

            // Set fills the fields the test leaves out. SOURCEINDEX 2 is the warehouse with cost
            // group 4, and client 10 has PAYMENTREF 9. The row checks below expect 4 and 9 in the
            // fiche's SOURCECOSTGRP and PAYDEFREF.
            var cFiche = new clsStFiche(cDB, cLogo, "LG_001_01_STFICHE") { TRCODE = 25, FICHENO = "F1", DATE_ = "2026-06-01", SOURCEINDEX = 2, CLIENTREF = 10 };
            Assert.True(cFiche.Set());
            // Save returns the new row's reference. On failure it returns 0, and GetError holds
            // the reason, as the fiscal-year test shows.
            int dFicheRef = cFiche.Save();
            Assert.True(dFicheRef > 0, cFiche.GetError());

            // Item 30 with UOMREF 32 matches the seeded conversion row, whose second factor is 12.
            var cLine = new clsStLine(cDB, cLogo, "LG_001_01_STLINE") { STFICHEREF = dFicheRef, STOCKREF = 30, UOMREF = 32, TRCODE = 1, IOCODE = 3, AMOUNT = 10, DATE_ = "2026-06-01" };
            Assert.True(cLine.Set(), cLine.GetError());
            Assert.True(cLine.Save() > 0, cLine.GetError());

            DataRow drFiche = cDB.ExecuteDataTable("SELECT * FROM LG_001_01_STFICHE").Rows[0];
            Assert.Equal(4, Convert.ToInt32(drFiche["SOURCECOSTGRP"]));
            Assert.Equal(1, Convert.ToInt32(drFiche["REPORTRATE"]));
            Assert.Equal(9, Convert.ToInt32(drFiche["PAYDEFREF"]));
            DataRow drLine = cDB.ExecuteDataTable("SELECT * FROM LG_001_01_STLINE").Rows[0];
            Assert.Equal(dFicheRef, Convert.ToInt32(drLine["STFICHEREF"]));
            // UINFO2 is the amount times the second factor: 10 × 12 = 120. VAT 18 comes from the
            // item, and MONTH_ 6 is the month of DATE_.
            Assert.Equal(120, Convert.ToDouble(drLine["UINFO2"]));
            Assert.Equal(18, Convert.ToDouble(drLine["VAT"]));
            Assert.Equal(6, Convert.ToInt32(drLine["MONTH_"]));
        }

        [Fact]
        public void StockSlip_SaveRefusesADateOutsideTheFiscalYear()
        {
            // The date falls before firm 1's seeded period. Set still succeeds, and only Save
            // rejects the record, with the fiscal-year message.
            var cFiche = new clsStFiche(cDB, cLogo, "LG_001_01_STFICHE") { TRCODE = 25, DATE_ = "2025-12-31" };
            Assert.True(cFiche.Set());

            Assert.Equal(0, cFiche.Save());
            Assert.Equal("Kayıt Ekleme Başarısız!\nFiş Tarihi Mali Yıl İçinde Olmalıdır!!!", cFiche.GetError());
        }

        [Fact]
        public void SerialLotAndMovement_SetRefusesADuplicateCodeAndDerivesUnits()
        {
            Run("DELETE FROM LG_001_SERILOTN; DELETE FROM LG_001_ITMUNITA",
                "INSERT INTO LG_001_ITMUNITA (ITEMREF, UNITLINEREF, CONVFACT1, CONVFACT2) VALUES (30, 32, 2, 3)");

            // The first save stores LOT1 for item 30. A second record with the same code already
            // fails in Set, before any Save.
            var cLot = new clsSeriLotn(cDB, cLogo, "LG_001_SERILOTN") { ITEMREF = 30, CODE = "LOT1" };
            Assert.True(cLot.Set());
            Assert.True(cLot.Save() > 0);
            var cSame = new clsSeriLotn(cDB, cLogo, "LG_001_SERILOTN") { ITEMREF = 30, CODE = "LOT1" };
            Assert.False(cSame.Set());
            Assert.Equal("Kayıt Ekleme Başarısız!\nAynı Kodlu Bir Kayıt Daha Var. [LOT1]", cSame.GetError());

            // The seeded factors for unit 32 of item 30 are 2 and 3, and the test expects UINFO2 =
            // 10 × 3 ÷ 2 = 15. Set is expected to leave EXPDATE null when no value is given.
            var cTrans = new clsSltrans(cDB, cLogo, "LG_001_01_SLTRANS") { ITEMREF = 30, UOMREF = 32, IOCODE = 4, AMOUNT = 10 };
            Assert.True(cTrans.Set(), cTrans.GetError());
            Assert.Equal(15.0, cTrans.UINFO2);
            Assert.Null(cTrans.EXPDATE);
        }

        [Fact]
        public void FirmSelect_ShowsFirmsWithTheirPeriods_AndCutsTheNumbersOfThePickedPeriod()
        {
            AddUser();
            cUtils.UserLogin("ali", "123", 1, 1, true, false);
            frmBaseFirmSelect frm = null;
            Ui.Run(() =>
            {
                // The form is created and shown modally on the UI thread. It is kept in frm so its
                // result can be read after that thread ends.
                frm = new frmBaseFirmSelect();
                frm.ShowDialog();
            },
            Ui.On<frmBaseFirmSelect>(f =>
            {
                // The private tlFirmalar control holds one TreeView, and the test expects that
                // view to show a single firm node, for firm 1.
                TreeView tree = Ui.Field<Control>(f, "tlFirmalar").Controls.OfType<TreeView>().Single();
                TreeNode firm = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("(001) - Firma A", firm.Text);
                // The first child node, the firm's period, is selected before btnSec is pressed.
                // The test then expects an OK result and the numbers as strings padded to three
                // and two digits.
                tree.SelectedNode = firm.Nodes[0];
                Ui.Click(f, "btnSec");
            }));

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal("001", frm.strFirmNo);
            Assert.Equal("01", frm.strPeriodNo);
        }
    }
}
