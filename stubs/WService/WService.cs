// Stand-in for the maker's licence/administration web service (the SOAP proxy class
// Connection.WService.WService) for this project, with only the members the project calls.
// It is NOT the real service and talks to no server:
//  - GetServiceLogin hands out a session key for any non-empty user name and password.
//  - The licence checks (GetAppLisansCheck, GetTerminalLisansCheck, GetModulLisansCheck) ALWAYS
//    refuse with a message; no setting, data file, key or call can make them pass.
//  - The administration data (customers, settings, applications, versions, modules, licences)
//    is kept in one XML data file: the path in appSettings key "WServiceDataFile" (relative paths
//    are taken from the program's folder), else WServiceData.xml in the program's folder. The file
//    is read at each call and written after each change; a missing file means empty tables.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;

namespace Connection.WService
{
    /// <summary>Stand-in for the licence/administration web service proxy (see the file header).</summary>
    public class WService
    {
        private const string LicenceRefusal = "Lisans doğrulanamadı: lisans sunucusuna bu ortamdan ulaşılamıyor.";
        private const string TerminalRefusal = "Terminal lisansı doğrulanamadı: lisans sunucusuna bu ortamdan ulaşılamıyor.";
        private const string ModulRefusal = "Modül lisansı doğrulanamadı: lisans sunucusuna bu ortamdan ulaşılamıyor.";

        /// <summary>The key the last successful GetServiceLogin of this instance handed out.</summary>
        private string strSessionKey = "";

        public CookieContainer CookieContainer { get; set; }

        public WService() { }

        #region-- Sign-in, look-ups and licence checks --

        /// <summary>Any non-empty user name and password (after Trim) get a new session key; otherwise "".</summary>
        public string GetServiceLogin(string strUserName, string strPassword)
        {
            if ((strUserName ?? "").Trim() == "" || (strPassword ?? "").Trim() == "")
            {
                strSessionKey = "";
                return "";
            }
            strSessionKey = Guid.NewGuid().ToString();
            return strSessionKey;
        }

        // The look-ups answer only for the session key this instance handed out; any other key,
        // a missing row or an unreadable data file gives 0 or "".
        public int GetAppRef(string strAppName, string strKey)
        {
            DataRow row = AppRow(strAppName, strKey);
            return row == null ? 0 : Int(row, "LOGICALREF");
        }

        /// <summary>The licence row of that application and licence number (the firm code is not compared).</summary>
        public int GetLicenceRef(string strFirmCode, string strAppName, string strLicenceNumber, string strKey)
        {
            try
            {
                int dAppRef = GetAppRef(strAppName, strKey);
                if (dAppRef == 0) return 0;
                string strNumber = (strLicenceNumber ?? "").Trim();
                foreach (DataRow row in Load().Tables["LICENCES"].Rows)
                    if (Int(row, "APP_REF") == dAppRef && Str(row, "LICENCE_NUMBER").Trim() == strNumber)
                        return Int(row, "LOGICALREF");
            }
            catch { }
            return 0;
        }

        public string GetAppVersion(string strAppName, string strKey) => AppField(strAppName, strKey, "APP_VERSION");
        public string GetAppPath(string strAppName, string strKey) => AppField(strAppName, strKey, "APP_PATH");
        public string GetAppDesc(string strAppName, string strKey) => AppField(strAppName, strKey, "APP_DESC");

        // The licence checks always refuse, whatever they are given.
        public string GetAppLisansCheck(string strFirmCode, string strTerminal, string strLicenceNumber, string strVolumeNumber, string strIpAdress, string strAppName, string strVersion, string strKey) => LicenceRefusal;
        public string GetTerminalLisansCheck(int dLicenceRef, string strVolumeNumber, string strTerminal, string strKey) => TerminalRefusal;
        public string GetModulLisansCheck(int dLicenceRef, string strAppName, int dModulNr, string strKey) => ModulRefusal;

        private DataRow AppRow(string strAppName, string strKey)
        {
            try
            {
                if (strSessionKey == "" || strKey != strSessionKey) return null;
                return FindByName(Load().Tables["APPS"], "APP_NAME", strAppName, -1);
            }
            catch { return null; }
        }

        private string AppField(string strAppName, string strKey, string strColumn)
        {
            DataRow row = AppRow(strAppName, strKey);
            return row == null ? "" : Str(row, strColumn);
        }

        #endregion

        #region-- Connection settings --

        public DataTable GetConfigSettings(int dType) => Select("CONFIG", "TYPE", dType);

        /// <summary>Stores the given (already encrypted) user name and password for the type; one row per type.</summary>
        public bool SaveConfigSettings(string strUserName, string strPassword, int dType, out string strMessage)
        {
            strMessage = "";
            DataSet ds = Load();
            DataTable t = ds.Tables["CONFIG"];
            DataRow row = null;
            foreach (DataRow r in t.Rows)
                if (Int(r, "TYPE") == dType) row = r;
            if (row == null)
            {
                row = t.NewRow();
                row["TYPE"] = dType;
                t.Rows.Add(row);
            }
            row["USER_NAME"] = strUserName ?? "";
            row["PASSWORD"] = strPassword ?? "";
            Save(ds);
            return true;
        }

        #endregion

        #region-- Customers --

        public DataTable GetCariListe() => Select("CARI", null, 0);
        public DataTable CariGetir(int dCariRef) => Select("CARI", "LOGICALREF", dCariRef);

        /// <summary>dCariRef -1 adds a new customer; any other ref updates that customer (refused when unknown).</summary>
        public bool GetCariListSave(int dCariRef, string strCODE, string strDEFINITION_, string strTELNRS1, string strTELNRS2, string strFAXNR, string strADDRESS1, string strADDRESS2, string strCITY, string strTOWN, string strILGILI, out string strMessage)
        {
            strMessage = "";
            string strCode = (strCODE ?? "").Trim();
            if (strCode == "") { strMessage = "Cari kodu boş olamaz."; return false; }

            DataSet ds = Load();
            DataTable t = ds.Tables["CARI"];
            DataRow row = dCariRef == -1 ? null : Find(t, dCariRef);
            if (dCariRef != -1 && row == null) { strMessage = "Cari hesap bulunamadı."; return false; }
            if (FindByName(t, "CODE", strCode, row == null ? -1 : dCariRef) != null)
            {
                strMessage = "Bu cari kodu başka bir cari hesapta kullanılıyor: " + strCode;
                return false;
            }

            if (row == null) row = AddRow(t);
            row["CODE"] = strCode;
            string[] columns = { "DEFINITION_", "TELNRS1", "TELNRS2", "FAXNR", "ADDRESS1", "ADDRESS2", "CITY", "TOWN", "ILGILI" };
            string[] values = { strDEFINITION_, strTELNRS1, strTELNRS2, strFAXNR, strADDRESS1, strADDRESS2, strCITY, strTOWN, strILGILI };
            for (int i = 0; i < columns.Length; i++) row[columns[i]] = values[i] ?? "";
            Save(ds);
            return true;
        }

        public bool GetCariDelete(int dCariRef, out string strMessage)
        {
            strMessage = "";
            if (Remove("CARI", dCariRef)) return true;
            strMessage = "Cari hesap bulunamadı.";
            return false;
        }

        #endregion

        #region-- Applications, versions and modules --

        public DataTable UygulamalariListele() => Select("APPS", null, 0);
        public DataTable UygulamaGetir(int dAppRef) => Select("APPS", "LOGICALREF", dAppRef);

        /// <summary>dUygulamaRef -1 or 0 adds a new application; any other ref updates it (refused when unknown).</summary>
        public bool UygulamaKaydet(int dUygulamaRef, string strAppVersion, string strAppName, string strAppDescription, string strAppPath, out string strMessage)
        {
            strMessage = "";
            string strName = (strAppName ?? "").Trim();
            if (strName == "") { strMessage = "Uygulama adı boş olamaz."; return false; }

            DataSet ds = Load();
            DataTable t = ds.Tables["APPS"];
            bool blNew = dUygulamaRef == -1 || dUygulamaRef == 0;
            DataRow row = blNew ? null : Find(t, dUygulamaRef);
            if (!blNew && row == null) { strMessage = "Uygulama bulunamadı."; return false; }
            if (FindByName(t, "APP_NAME", strName, blNew ? -1 : dUygulamaRef) != null)
            {
                strMessage = "Bu uygulama adı başka bir uygulamada kullanılıyor: " + strName;
                return false;
            }

            if (row == null) row = AddRow(t);
            row["APP_NAME"] = strName;
            row["APP_VERSION"] = strAppVersion ?? "";
            row["APP_DESC"] = strAppDescription ?? "";
            row["APP_PATH"] = strAppPath ?? "";
            Save(ds);
            return true;
        }

        /// <summary>Removes the application with its versions and modules.</summary>
        public bool UygulamaCikar(int dUygulamaRef) => Remove("APPS", dUygulamaRef, "VERSIONS", "APP_REF", "MODULES", "APP_REF");

        public DataTable UygulamaVersiyonListesi(int dAppRef) => Select("VERSIONS", "APP_REF", dAppRef);

        public DataTable UygulamaVersiyonGetir(int dAppRef, int dVersiyonRef)
        {
            DataTable t = Select("VERSIONS", "APP_REF", dAppRef);
            foreach (DataRow row in t.Select()) if (Int(row, "LOGICALREF") != dVersiyonRef) t.Rows.Remove(row);
            return t;
        }

        /// <summary>dVersiyonRef -1 or 0 adds a new version of the application; any other ref updates it.</summary>
        public bool UygulamaVersiyonKaydet(int dAppRef, int dVersiyonRef, string strVersiyon, string strVersiyonAciklama, out string strMessage)
        {
            strMessage = "";
            DataSet ds = Load();
            if (Find(ds.Tables["APPS"], dAppRef) == null) { strMessage = "Uygulama bulunamadı."; return false; }
            string strVersion = (strVersiyon ?? "").Trim();
            if (strVersion == "") { strMessage = "Versiyon boş olamaz."; return false; }

            DataTable t = ds.Tables["VERSIONS"];
            DataRow row = null;
            if (dVersiyonRef != -1 && dVersiyonRef != 0)
            {
                row = Find(t, dVersiyonRef);
                if (row == null || Int(row, "APP_REF") != dAppRef) { strMessage = "Versiyon bulunamadı."; return false; }
            }
            if (row == null) row = AddRow(t);
            row["APP_REF"] = dAppRef;
            row["VERSION"] = strVersion;
            row["DESCRIPTION"] = strVersiyonAciklama ?? "";
            Save(ds);
            return true;
        }

        public bool UygulamaVersiyonCikar(int dAppRef, int dVersiyonRef)
        {
            DataTable t = UygulamaVersiyonGetir(dAppRef, dVersiyonRef);
            return t.Rows.Count > 0 && Remove("VERSIONS", dVersiyonRef);
        }

        public DataTable ModulleriListele() => Select("MODULES", null, 0);
        public DataTable ModulGetir(int dModulRef) => Select("MODULES", "LOGICALREF", dModulRef);

        /// <summary>dModulRef -1 or 0 adds a new module; any other ref updates it (refused when unknown).</summary>
        public bool ModulKaydet(int dModulRef, int dAppRef, int dModulNr, string strModulName, out string strMessage)
        {
            strMessage = "";
            DataSet ds = Load();
            if (Find(ds.Tables["APPS"], dAppRef) == null) { strMessage = "Uygulama bulunamadı."; return false; }
            string strName = (strModulName ?? "").Trim();
            if (strName == "") { strMessage = "Modül adı boş olamaz."; return false; }

            DataTable t = ds.Tables["MODULES"];
            DataRow row = null;
            if (dModulRef != -1 && dModulRef != 0)
            {
                row = Find(t, dModulRef);
                if (row == null) { strMessage = "Modül bulunamadı."; return false; }
            }
            if (row == null) row = AddRow(t);
            row["APP_REF"] = dAppRef;
            row["MODUL_NR"] = dModulNr;
            row["MODUL_NAME"] = strName;
            Save(ds);
            return true;
        }

        public bool ModulCikar(int dModulRef) => Remove("MODULES", dModulRef);

        #endregion

        #region-- Licences --

        // Licence rows are made only by whoever writes the data file; these calls list, change
        // and remove them. dType follows clsMain.LisansTipi: 0 = licensed, 1 = unlicensed.

        public DataTable LisansliUygulamalariListele() => Select("LICENCES", "LICENSED", true);
        public DataTable LisanssizUygulamalariListele() => Select("LICENCES", "LICENSED", false);
        public bool LisansIslem(int dLisansRef, int dType) => SetLicensed("LICENCES", dLisansRef, dType);

        /// <summary>Switches the licence's TERMINAL_CONTROL flag (on becomes off, off becomes on);
        /// true when the licence exists.</summary>
        public bool LisansTerminalKontrol(int dLicenceRef)
        {
            DataSet ds = Load();
            DataRow row = Find(ds.Tables["LICENCES"], dLicenceRef);
            if (row == null) return false;
            row["TERMINAL_CONTROL"] = !(row["TERMINAL_CONTROL"] is bool && (bool)row["TERMINAL_CONTROL"]);
            Save(ds);
            return true;
        }

        /// <summary>Removes the licence with its module and terminal licences.</summary>
        public bool LisansCikar(int dLisansRef) => Remove("LICENCES", dLisansRef, "MODUL_LICENCES", "LICENCE_REF", "TERMINAL_LICENCES", "LICENCE_REF");

        public DataTable ModulLisanslariniListele(int dLicenceRef) => Select("MODUL_LICENCES", "LICENCE_REF", dLicenceRef);
        public bool ModulLisansIslem(int dLisansRef, int dType) => SetLicensed("MODUL_LICENCES", dLisansRef, dType);
        public bool ModulLisansCikar(int dLisansRef) => Remove("MODUL_LICENCES", dLisansRef);
        public DataTable TerminalLisanslari(int dLicenceRef) => Select("TERMINAL_LICENCES", "LICENCE_REF", dLicenceRef);
        public bool TerminalLisansIslem(int dLisansRef, int dType) => SetLicensed("TERMINAL_LICENCES", dLisansRef, dType);
        public bool TerminalLisansCikar(int dLisansRef) => Remove("TERMINAL_LICENCES", dLisansRef);

        private static bool SetLicensed(string strTable, int dRef, int dType)
        {
            if (dType != 0 && dType != 1) return false;
            DataSet ds = Load();
            DataRow row = Find(ds.Tables[strTable], dRef);
            if (row == null) return false;
            row["LICENSED"] = dType == 0;
            Save(ds);
            return true;
        }

        #endregion

        #region-- The data file --

        /// <summary>appSettings "WServiceDataFile" when set (relative to the program's folder), else WServiceData.xml there.</summary>
        private static string DataFile()
        {
            string strFile = ConfigurationManager.AppSettings["WServiceDataFile"];
            if (string.IsNullOrWhiteSpace(strFile)) strFile = "WServiceData.xml";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFile.Trim());
        }

        /// <summary>Empty tables with fixed column types; ints are Int32, LICENSED and TERMINAL_CONTROL are Boolean.</summary>
        private static DataSet NewDataSet()
        {
            DataSet ds = new DataSet("WServiceData");
            AddTable(ds, "CARI", "LOGICALREF#", "CODE", "DEFINITION_", "TELNRS1", "TELNRS2", "FAXNR", "ADDRESS1", "ADDRESS2", "CITY", "TOWN", "ILGILI");
            AddTable(ds, "CONFIG", "TYPE#", "USER_NAME", "PASSWORD");
            AddTable(ds, "APPS", "LOGICALREF#", "APP_NAME", "APP_VERSION", "APP_DESC", "APP_PATH");
            AddTable(ds, "VERSIONS", "LOGICALREF#", "APP_REF#", "VERSION", "DESCRIPTION");
            AddTable(ds, "MODULES", "LOGICALREF#", "APP_REF#", "MODUL_NR#", "MODUL_NAME");
            AddTable(ds, "LICENCES", "LOGICALREF#", "FIRM_CODE", "APP_REF#", "LICENCE_NUMBER", "LICENSED?", "TERMINAL_CONTROL?");
            AddTable(ds, "MODUL_LICENCES", "LOGICALREF#", "LICENCE_REF#", "MODUL_REF#", "LICENSED?");
            AddTable(ds, "TERMINAL_LICENCES", "LOGICALREF#", "LICENCE_REF#", "TERMINAL", "VOLUME_NUMBER", "LICENSED?");
            return ds;
        }

        /// <summary>Column names ending in '#' are Int32 (default 0), in '?' Boolean (default false), others String (default "").</summary>
        private static void AddTable(DataSet ds, string strName, params string[] columns)
        {
            DataTable t = ds.Tables.Add(strName);
            foreach (string c in columns)
            {
                if (c.EndsWith("#")) t.Columns.Add(c.TrimEnd('#'), typeof(int)).DefaultValue = 0;
                else if (c.EndsWith("?")) t.Columns.Add(c.TrimEnd('?'), typeof(bool)).DefaultValue = false;
                else t.Columns.Add(c, typeof(string)).DefaultValue = "";
            }
        }

        /// <summary>Reads the data file into the fixed tables (its own schema is ignored, so the column
        /// types stay as above); a missing file gives empty tables, a missing field its column's default.</summary>
        private static DataSet Load()
        {
            DataSet ds = NewDataSet();
            string strFile = DataFile();
            if (File.Exists(strFile)) ds.ReadXml(strFile, XmlReadMode.IgnoreSchema);
            foreach (DataTable t in ds.Tables)
                foreach (DataRow row in t.Rows)
                    foreach (DataColumn c in t.Columns)
                        if (row.IsNull(c)) row[c] = c.DefaultValue;
            ds.AcceptChanges();
            return ds;
        }

        private static void Save(DataSet ds)
        {
            ds.AcceptChanges(); // drops the deleted rows
            ds.WriteXml(DataFile(), XmlWriteMode.WriteSchema);
        }

        /// <summary>A copy of the table's rows whose column equals the value (all rows when strColumn is null).</summary>
        private static DataTable Select(string strTable, string strColumn, object value)
        {
            DataTable t = Load().Tables[strTable];
            DataTable result = t.Clone();
            foreach (DataRow row in t.Rows)
                if (strColumn == null || row[strColumn].Equals(value)) result.ImportRow(row);
            return result;
        }

        private static DataRow Find(DataTable t, int dRef)
        {
            foreach (DataRow row in t.Rows)
                if (Int(row, "LOGICALREF") == dRef) return row;
            return null;
        }

        /// <summary>The row whose strColumn holds the name (trimmed, case ignored), other than dExceptRef.</summary>
        private static DataRow FindByName(DataTable t, string strColumn, string strName, int dExceptRef)
        {
            string strWanted = (strName ?? "").Trim();
            if (strWanted == "") return null;
            foreach (DataRow row in t.Rows)
                if (Int(row, "LOGICALREF") != dExceptRef && string.Equals(Str(row, strColumn).Trim(), strWanted, StringComparison.OrdinalIgnoreCase))
                    return row;
            return null;
        }

        /// <summary>A new row with LOGICALREF = max + 1, added to the table.</summary>
        private static DataRow AddRow(DataTable t)
        {
            int dMax = 0;
            foreach (DataRow r in t.Rows) dMax = Math.Max(dMax, Int(r, "LOGICALREF"));
            DataRow row = t.NewRow();
            row["LOGICALREF"] = dMax + 1;
            t.Rows.Add(row);
            return row;
        }

        /// <summary>Removes the row and, for each (table, column) pair in children, the rows pointing to it;
        /// false when the row does not exist.</summary>
        private static bool Remove(string strTable, int dRef, params string[] children)
        {
            DataSet ds = Load();
            DataRow row = Find(ds.Tables[strTable], dRef);
            if (row == null) return false;
            row.Delete();
            for (int i = 0; i + 1 < children.Length; i += 2)
                foreach (DataRow child in ds.Tables[children[i]].Select())
                    if (Int(child, children[i + 1]) == dRef) child.Delete();
            Save(ds);
            return true;
        }

        private static int Int(DataRow row, string strColumn) => row[strColumn] is int ? (int)row[strColumn] : 0;
        private static string Str(DataRow row, string strColumn) => row[strColumn] as string ?? "";

        #endregion
    }
}
