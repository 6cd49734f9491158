/*
 * Exercises the Connection library against files in the working directory and, for mail, an SMTP
 * server named by environment variables. WriteConfig writes an encrypted Config.cfg that
 * cSettings.Init reads. The tests check settings loading and saving, licence refusals,
 * licence-number building, the TRPApp.cfg message round trip, Logo object error text, mail sending
 * and the connection string. Tests that need settings write Config.cfg and call Init before
 * reading cSettings, because Init is what fills its values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Connection;
using Connection.Controller;
using Connection.Utils;
using Xunit;

namespace Tests
{
    public class ConnectionTests
    {
        /// <summary>Writes Config.cfg as the program's settings screen leaves it: every value
        /// encrypted by the library.</summary>
        private static void WriteConfig(string strFirmCode)
        {
            // The name is relative, so the file lands in the current working directory, where the
            // later Init calls read it back.
            using (var xml = new XmlTextWriter("Config.cfg", Encoding.UTF8))
            {
                xml.WriteStartElement("SETTINGS");
                string[,] values =
                {
                    { "SERVER", "127.0.0.1,14330" }, { "DATABASE", "ERP" }, { "USER_NAME", "sa" }, { "PASSWORD", "secret" },
                    { "FIRM", "001" }, { "PERIOD", "01" }, { "LOGO_USER_NAME", "LOGO" }, { "LOGO_PASSWORD", "" },
                    { "FIRMA_KOD", strFirmCode }, { "WSERVICE_USERNAME", "servis" }, { "WSERVICE_PASSWORD", "parola" },
                    { "LISANS_NUMBER", "LIC-1" }, { "MYSQL_SERVER", "" }, { "MYSQL_DATABASE", "" }, { "MYSQL_USER_NAME", "" }, { "MYSQL_PASSWORD", "" }
                };
                // Each value, empty ones included, goes through a fresh clsSettings.Encrypt, so
                // the file holds only encrypted text; the tests then see SERVER come back as
                // DBServerName and DATABASE as DBName.
                for (int i = 0; i < values.GetLength(0); i++)
                    xml.WriteElementString(values[i, 0], new clsSettings().Encrypt(values[i, 1]));
                xml.WriteEndElement();
            }
        }

        [Fact]
        public void Init_LoadsTheSettingsAndStopsAtTheRefusedLicence()
        {
            // App.cfg is deleted first so the later File.Exists check proves that Init itself
            // writes it.
            File.Delete("App.cfg");
            WriteConfig("12.34");

            // Init returns false at the refused licence check, yet the settings read before that
            // stay loaded while cDB stays null.
            Assert.False(cSettings.Init());

            Assert.True(File.Exists("App.cfg"));
            Assert.Equal("127.0.0.1,14330", cSettings.DBServerName);
            Assert.Equal("Lisans Kontrol", cSettings.LastError.ErrorOperation);
            Assert.False(string.IsNullOrEmpty(cSettings.LastError.ErrorText));
            Assert.Null(cSettings.cDB);
        }

        [Fact]
        public void SaveSettings_WritesWhatInitReadsBack_WithTheGivenLicenceNumber()
        {
            WriteConfig("12.34");
            cSettings.Init();

            // SaveSettings takes the licence number as its argument, so the next Init reads LIC-2
            // instead of the LIC-1 in Config.cfg, with the other values unchanged.
            Assert.True(cSettings.SaveSettings("LIC-2"));
            cSettings.Init();

            Assert.Equal("ERP", cSettings.DBName);
            Assert.Equal("001", cSettings.LogoFirmNo);
            Assert.Equal("LIC-2", cSettings.LicenseNumber);
        }

        [Fact]
        public void Licence_ChecksAreRefused_AndALicenceNumberIsMadeFromTheFirmCode()
        {
            // Every licence check must return non-empty text, and an empty service user name and
            // password make GetAppVersion return the fixed error text instead of a version.
            var cLicence = new clsLicence(new clsSettings { WServiceUserName = "servis", WServicePassword = "parola", FirmCode = "12.34", LicenseNumber = "" });
            Assert.NotEqual("", cLicence.GetAppLisansCheck("STOK", cUtils.GetAppVersion()));
            Assert.NotEqual("", cLicence.GetTerminalLisansCheck("STOK"));
            Assert.NotEqual("", cLicence.GetModulLisansCheck("STOK", 1));
            Assert.Equal("Servis kullanıcı bilgileri hatalı!", new clsLicence(new clsSettings { WServiceUserName = "", WServicePassword = "" }).GetAppVersion("STOK"));

            WriteConfig("12.34");
            cSettings.Init();
            // Worked example: firm code 12.34 loses its dot to give 1234, today's date follows as
            // yyyyMMdd, and the argument 5 is padded to three digits as 005.
            Assert.Equal("1234" + DateTime.Now.ToString("yyyyMMdd") + "005", clsLicence.CreateLicenseNumber("5"));
        }

        [Fact]
        public void AppDesigner_SavesMessagesThatLoadBack_AndTellsAMissingFile()
        {
            // With TRPApp.cfg gone, LoadMessages fails and its error text must name the missing
            // file.
            File.Delete("TRPApp.cfg");
            var cDesigner = new clsAppDesigner();

            Assert.False(cDesigner.LoadMessages());
            Assert.Contains("TRPApp.cfg", cDesigner.strErrorMsg);

            cDesigner.lstAppMessage.Add(new clsAppMessage(11, "Kayıt tamam"));
            cDesigner.lstAppMessage.Add(new clsAppMessage(12, "Stok yetersiz"));
            // A second designer reads the saved file back, and the messages must keep their order.
            Assert.True(cDesigner.SaveMessages());

            var cLoaded = new clsAppDesigner();
            Assert.True(cLoaded.LoadMessages());
            Assert.Equal(new[] { "11 Kayıt tamam", "12 Stok yetersiz" }, cLoaded.lstAppMessage.Select(m => m.ID + " " + m.Message));
        }

        [Fact]
        public void Lobject_ConnectsAndTellsTheObjectsErrors()
        {
            var cLobject = new clsLobject();
            // Connect returns an empty string on success, and with an empty user name returns the
            // Logo connection error prefix followed by the detail.
            Assert.Equal("", cLobject.Connect(1, 1, "LOGO", ""));
            Assert.Equal("Logo Bağlantı Hatası! Detay : 1 Kullanıcı adı boş.", cLobject.Connect(1, 1, "", ""));

            var data = new UnityObjects.Data { ErrorCode = 3, ErrorDesc = "Kayıt yok", DBErrorDesc = "DB" };
            data.ValidateErrors.Add(new UnityObjects.ValidateError { ID = 7, Error = "Kod boş" });
            // The expected text joins the error code and description, then each validate error's
            // ID and text, and ends with a new line; DBErrorDesc does not appear in it.
            Assert.Equal("DataBase Hatası:3. Detay:Kayıt yok - DBHata : 7. Detay :Kod boş." + Environment.NewLine, cLobject.GetError(data));
        }

        [Fact]
        public void MailSender_SendsSubjectBodyAndAttachmentToTheSmtpServer()
        {
            // A unique subject lets the test pick this one mail out of every file under
            // TEST_MAIL_DIR.
            string strSubject = "Test " + Guid.NewGuid();
            string strAttachment = Path.Combine(Path.GetTempPath(), "rapor.txt");
            File.WriteAllText(strAttachment, "rapor içeriği");
            var cMail = new clsMailSender
            {
                HostName = "127.0.0.1",
                Port = Convert.ToInt32(Environment.GetEnvironmentVariable("TEST_SMTP_PORT") ?? "2525"),
                From = new System.Net.Mail.MailAddress("dashboard@example.com"),
                ToAdd = "muhasebe@example.com;satis@example.com",
                Subject = strSubject,
                Body = "<b>Merhaba</b>",
                AttachmentAdd = strAttachment
            };

            cMail.Send();

            string strMailDir = Environment.GetEnvironmentVariable("TEST_MAIL_DIR");
            // TEST_MAIL_DIR has no fallback, and ToAdd splits on the semicolon, so finding the
            // second recipient shows both were sent.
            string strMail = Directory.GetFiles(strMailDir, "*", SearchOption.AllDirectories).Select(File.ReadAllText).Single(m => m.Contains(strSubject));
            Assert.Contains("satis@example.com", strMail);
            Assert.Contains("rapor.txt", strMail);
            // Opening the attachment for exclusive write throws if Send still holds it open.
            using (new FileStream(strAttachment, FileMode.Open, FileAccess.Write, FileShare.None)) { }
        }

        [Fact]
        public void ConnectionStrings_ReadsItsStringFromTheConfigFile()
        {
            // The expected string repeats the SERVER, DATABASE, USER_NAME and PASSWORD values
            // WriteConfig writes, though this test writes no Config.cfg itself.
            Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=ERP;User Id=sa;Password=secret;", JK_AAConnectionStrings.connStr);
        }
    }
}
