/*
 * Shows a full run of the library. It writes an encrypted Config.cfg and runs the start-up check.
 * It then connects to the database and fills in a sample firm and account when none exist. Last,
 * it prints the firms and looks up the sample account. The server text from the arguments is used
 * both in the file and in Connect, so both point at the same server.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Connection.Controller;
using Connection.Model;
using Connection.Utils;

namespace ConnectionExample
{
    /// <summary>
    /// What a caller of the Connection library writes: settings, the start-up check, then the
    /// ERP database. Argument: the SQL Server's "host,port" (default 127.0.0.1,14330).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // Only the first argument is read, and any further ones are ignored.
            string strServer = args.Length > 0 ? args[0] : "127.0.0.1,14330";

            // Config.cfg holds every setting encrypted by the library.
            clsSettings cSet = new clsSettings();
            // Opening the writer on a path replaces any existing Config.cfg, and disposing it at
            // the end of the using block flushes the file.
            using (XmlTextWriter xml = new XmlTextWriter("Config.cfg", Encoding.UTF8))
            {
                xml.WriteStartElement("SETTINGS");
                // Every value goes through Encrypt before it is written, so the file holds no
                // plain text.
                xml.WriteElementString("SERVER", cSet.Encrypt(strServer));
                xml.WriteElementString("DATABASE", cSet.Encrypt("ERP"));
                xml.WriteElementString("USER_NAME", cSet.Encrypt("sa"));
                xml.WriteElementString("PASSWORD", cSet.Encrypt("secret"));
                xml.WriteElementString("FIRM", cSet.Encrypt("001"));
                xml.WriteElementString("PERIOD", cSet.Encrypt("01"));
                xml.WriteElementString("FIRMA_KOD", cSet.Encrypt("12.34"));
                xml.WriteElementString("WSERVICE_USERNAME", cSet.Encrypt("servis"));
                xml.WriteElementString("WSERVICE_PASSWORD", cSet.Encrypt("parola"));
                xml.WriteElementString("LISANS_NUMBER", cSet.Encrypt(""));
                xml.WriteEndElement();
            }

            // The start-up check asks the licence service, which refuses here.
            if (!cSettings.Init())
                Console.WriteLine("cSettings.Init: " + cSettings.LastError.ErrorOperation + " - " + cSettings.LastError.ErrorText);

            // The ERP database, opened directly.
            clsDataBase cDB = new clsDataBase();
            // Connect returns an empty string on success and error text otherwise, and the program
            // stops on any error text.
            string strError = cDB.Connect(strServer, "ERP", "sa", "secret");
            if (strError != "")
            {
                Console.WriteLine("clsDataBase.Connect: " + strError);
                return;
            }
            // The firm "001" parses to 1, so the firm tables are named LG_001_*, and the period
            // "01" parses to 1.
            clsLogo cLogo = new clsLogo(cDB, "001", "01");
            clsMain cMain = new clsMain(cDB, cLogo);
            clsClCard cClCard = new clsClCard(cDB, cLogo);

            // The sample rows are inserted only when the firm list is empty, so a second run adds
            // nothing. An existing firm without account 120.01 is not filled in either.
            if (cMain.GetCapiFirmList().Rows.Count == 0)
            {
                // Table names are joined into the SQL text while values go in as parameters. Each
                // statement is built, given its parameters, then run, in that order.
                cDB.BuildCommand("INSERT INTO " + cLogo.CAPIFIRM + " (NR, NAME, TITLE) VALUES (@NR, @NAME, @TITLE)");
                cDB.AddParameter("@NR", 1);
                cDB.AddParameter("@NAME", "Örnek Firma");
                cDB.AddParameter("@TITLE", "Örnek Firma A.Ş.");
                cDB.ExecuteResult();
                cDB.BuildCommand("INSERT INTO " + cLogo.CLCARD + " (CODE, DEFINITION_, ACTIVE, CARDTYPE) VALUES (@CODE, @DEFINITION_, 0, 1)");
                cDB.AddParameter("@CODE", "120.01");
                cDB.AddParameter("@DEFINITION_", "Örnek Müşteri");
                cDB.ExecuteResult();
            }

            // The list is read again here so that a firm inserted above also appears.
            foreach (DataRow dr in cMain.GetCapiFirmList().Rows)
                Console.WriteLine("Firma " + dr["NR"] + ": " + dr["NAME"] + " (" + dr["TITLE"] + ")");
            // Looks up by the same code that the sample insert uses.
            Console.WriteLine("Cari 120.01: ref " + cClCard.GetClCardRef("120.01") + ", " + cClCard.GetClCardName("120.01"));
        }
    }
}
