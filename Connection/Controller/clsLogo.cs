/*
 * Gives the SQL table names for one firm and period of the database it is handed. The constructor
 * parses the firm and period numbers from text. Shared tables come back as fixed names, and firm
 * tables are built by FirmTable from the current Firm. The constructor creates cItems last, after
 * Firm and Period are set, and passes it this object. Firm and Period have private setters, so
 * every table name stays fixed for the object's lifetime.
 */
using System;
using Connection.Model;

namespace Connection.Controller
{
    /// <summary>
    /// Firm and period of the ERP database, and the names of its tables: L_ tables are shared by
    /// all firms, LG_FFF_ tables belong to firm FFF (three digits).
    /// </summary>
    public class clsLogo
    {
        private clsDataBase cDatabase;

        public int Firm { get; private set; }
        public int Period { get; private set; }
        public clsItems cItems { get; private set; }

        public clsLogo(clsDataBase newDataBase, string strFirmNo, string strPeriodNo)
        {
            cDatabase = newDataBase;
            // Convert.ToInt32 turns "001" into 1 and null into 0, and throws FormatException on
            // text such as "1a".
            Firm = Convert.ToInt32(strFirmNo);
            Period = Convert.ToInt32(strPeriodNo);
            cItems = new clsItems(newDataBase, this);
        }

        public string FirmDbName
        {
            // Wraps the database name in brackets so that it can be put straight into SQL as a
            // quoted identifier.
            get { return "[" + cDatabase.DbName + "]"; }
        }

        private string FirmTable(string strTable)
        {
            // The "000" format pads to at least three digits and never cuts any off: Firm 1 gives
            // "LG_001_CLCARD" and Firm 1234 gives "LG_1234_CLCARD".
            return "LG_" + Firm.ToString("000") + "_" + strTable;
        }

        /// <summary>
        /// These names do not depend on Firm, so every firm and period reads the same shared
        /// tables.
        /// </summary>
        public string CAPIFIRM { get { return "L_CAPIFIRM"; } }
        public string CAPIPERIOD { get { return "L_CAPIPERIOD"; } }
        public string CAPIDIV { get { return "L_CAPIDIV"; } }
        public string CAPIDEPT { get { return "L_CAPIDEPT"; } }
        public string CAPIFACTORY { get { return "L_CAPIFACTORY"; } }
        public string CAPIWHOUSE { get { return "L_CAPIWHOUSE"; } }
        public string CAPIUSER { get { return "L_CAPIUSER"; } }

        /// <summary>
        /// Each getter rebuilds its name from Firm on each call, so the result always matches the
        /// firm set in the constructor.
        /// </summary>
        public string PROJECT { get { return FirmTable("PROJECT"); } }
        public string CLCARD { get { return FirmTable("CLCARD"); } }
        public string SHIPINFO { get { return FirmTable("SHIPINFO"); } }
        public string PAYPLANS { get { return FirmTable("PAYPLANS"); } }
        public string EMUHACC { get { return FirmTable("EMUHACC"); } }
        public string ITEMS { get { return FirmTable("ITEMS"); } }
        public string UNITSETL { get { return FirmTable("UNITSETL"); } }
        public string UNITSETF { get { return FirmTable("UNITSETF"); } }
        public string ITMUNITA { get { return FirmTable("ITMUNITA"); } }
        public string SPECODES { get { return FirmTable("SPECODES"); } }
        public string MARK { get { return FirmTable("MARK"); } }
        public string SERILOTN { get { return FirmTable("SERILOTN"); } }
        public string UNITBARCODE { get { return FirmTable("UNITBARCODE"); } }
        public string KSCARD { get { return FirmTable("KSCARD"); } }
        public string SRVCARD { get { return FirmTable("SRVCARD"); } }
    }
}
