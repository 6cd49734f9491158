/*
 * Shared helpers for error display, version text and user login against the application's _USERS,
 * _PARAMS and _TERMINAL tables and the firm and period tables named by cSettings.cLogo. Every
 * query goes through the clsDataBase that cSettings.Init passes to SetDB, so these methods need
 * Init to have succeeded. GetUserDefaultFirmPeriod, GetUserFirmList and the terminal check in
 * UserLogin filter on cSettings.UserRef, which CheckUserPass sets, so they only give user-specific
 * results after a successful password check. Queries are built as text in the one shared strSorgu
 * field before each call.
 */
using System;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using Connection.View;
using Connection.Controller;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Data.SqlTypes;

namespace Connection.Utils
{
    public static class cUtils
    {
        #region Class Tanımları
        /// <summary>
        /// Recomputed on every GetAppVersion call.
        /// </summary>
        private static Version _applicationVersion;

        #endregion


        #region "Değişken Tanımları"
        /// <summary>
        /// Null until SetDB runs; every query method here uses it without a null check.
        /// </summary>
        private static clsDataBase cDB;


        private static string strSorgu;

        #endregion

        internal static void SetDB(clsDataBase cDB)
        {
            cUtils.cDB = cDB;
        }

        #region "Metotlar"
        /// <summary>
        /// With blnDialog true the box is modal and the call waits; otherwise the box is shown
        /// modeless and the call returns at once.
        /// </summary>
        public static void ShowError(string strError, bool blnDialog = true)
        {
            frmErrorBox frm = new frmErrorBox(strError);
            if (blnDialog)
                frm.ShowDialog();
            else
                frm.Show();
        }

        /// <summary>
        /// Shows the operation and the detail of the given error info on two lines.
        /// </summary>
        public static void ShowError(clsErrorInfo cErrorInfo, bool blnDialog = true)
        {
            frmErrorBox frm = new frmErrorBox("Operasyon Adı:" + cErrorInfo.ErrorOperation + Environment.NewLine + "Hata Detayı:" + cErrorInfo.ErrorText);
            if (blnDialog)
                frm.ShowDialog();
            else
                frm.Show();
        }




        /// <summary>
        /// At design time the entry assembly is not used and a default Version is taken instead.
        /// Its Build and Revision are -1, so the text comes out as 0000-01-01.
        /// </summary>
        public static string GetAppVersion()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                _applicationVersion = new Version();
            }
            else
            {
                _applicationVersion = Assembly.GetEntryAssembly().GetName().Version;
            }

            string Ver;

            Ver = _applicationVersion.Major.ToString("00") + _applicationVersion.Minor.ToString("00") + _applicationVersion.Build.ToString("00") + _applicationVersion.Revision.ToString("00");
            return Ver;
        }

        #endregion


        #region KULLANICI VE YETKİ KONTROL

        /// <summary>
        /// Finds the user bound to this Windows account: the terminal row whose CODE equals the
        /// account name gives USER_REF, and that user's USER_NAME_ is returned. MAX with ISNULL
        /// makes the query always return one row, with an empty string when nothing matches. Quotes
        /// in the account name are doubled to keep the literal intact.
        /// </summary>
        public static string GetTerminalUserName()
        {
            strSorgu = "SELECT \n" +
                "     ISNULL(MAX(USER_NAME_),'')\n" +
                " FROM \n" +
                "     " + cSettings.AppDBPrefix + "_USERS \n" +
                " WHERE \n" +
                "     LOGICALREF = (SELECT USER_REF FROM " + cSettings.AppDBPrefix + "_TERMINAL WHERE CODE = '" + cSettings.GetTerminal().Replace("'", "''") + "')";
            return cDB.ExecuteDataCell(strSorgu);
        }

        /// <summary>
        /// Returns null when no user has the trimmed name, false on a wrong password and true on a
        /// match. The stored PASSWORD_ is decrypted with cSettings.Decrypt and compared
        /// case-sensitively with the trimmed input; if names repeat, only the first row is checked.
        /// UserRef and UserName change only on success.
        /// </summary>
        public static bool? CheckUserPass(String strUserName, String strPassword)
        {

            strSorgu = "SELECT * FROM " + cSettings.AppDBPrefix + "_USERS WHERE USER_NAME_ = '" + strUserName.Trim().Replace("'", "''") + "'";
            DataTable dt = cDB.ExecuteDataTable(strSorgu);
            if (dt.Rows.Count > 0)
            {

                DataRow dRow = dt.Rows[0];

                if (cSettings.Decrypt(dRow["PASSWORD_"].ToString()) == strPassword.Trim())
                {
                    cSettings._UserRef = Convert.ToInt32(dRow["LOGICALREF"]);
                    cSettings._UserName = dRow["USER_NAME_"].ToString();
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Finds the default firm (PARAM_ID 3) and period (PARAM_ID 4) of module 2: first a row
        /// bound to the user alone, and when that gives '0', a row for any of the user's groups. It
        /// always returns true; a value not found reaches the ToInt conversion as '0'.
        /// </summary>
        public static bool GetUserDefaultFirmPeriod(out int dFirmNo, out int dPeriodNo)
        {

            bool blnReturn = false;
            string strFNo = "";


            #region Firma

            // The CASE turns a missing or empty value into '0', so '0' means "not set for this
            // user".
            strSorgu = "SELECT \n" +
                 "      CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'') END AS PARAM_VALUE \n" +
                       "  FROM \n" +
                       "      " + cSettings.AppDBPrefix + "_PARAMS \n" +
                       "  WHERE \n" +
                       "      PARAM_MODUL = 2 \n" +
                       "      AND PARAM_ID = 3 \n" +
                       "      AND GROUP_REF = -1 \n" +
                       "      AND USER_REF IN (" + cSettings._UserRef + ")";

            strFNo = cDB.ExecuteDataCell(strSorgu);

            #region Eğer Bulunamadıysa, Grup Bazında, İlk Yazılan Parametreyi Al  -- Bu Kısım Grupları Mantığın Bozar.

            // GROUP_REFS is pasted into IN (...), so it must hold comma-separated numbers; a null
            // column becomes '0'. Because of MAX the query returns a single row, so the loop can
            // only take the largest value among the user's groups.
            if (strFNo == "0")
            {
                strSorgu = "SELECT \n" +
               "     CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'') END AS PARAM_VALUE\n" +
               " FROM \n" +
               "     " + cSettings.AppDBPrefix + "_PARAMS \n" +
               " WHERE \n" +
               "     PARAM_MODUL = 2 \n" +
               "     AND PARAM_ID = 3\n" +
               "     AND USER_REF = -1 \n" +
               "     AND GROUP_REF IN (" + cDB.ExecuteDataCell("SELECT ISNULL(GROUP_REFS,'0') FROM " + cSettings.AppDBPrefix + "_USERS WHERE LOGICALREF = " + cSettings._UserRef) + ")";

                DataTable dt = cDB.ExecuteDataTable(strSorgu);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dRow in dt.Rows)
                    {
                        if (dRow[0].ToString() != "0")
                        {
                            strFNo = dRow[0].ToString();
                            break;
                        }
                    }
                }
            }

            #endregion


            dFirmNo = strFNo.ToInt();

            #endregion


            #region Dönem

            // Same two-step lookup as for the firm, now with PARAM_ID 4 for the period.
            strFNo = "";

            strSorgu = "SELECT \n" +
                 "      CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'') END AS PARAM_VALUE \n" +
                       "  FROM \n" +
                       "      " + cSettings.AppDBPrefix + "_PARAMS \n" +
                       "  WHERE \n" +
                       "      PARAM_MODUL = 2 \n" +
                       "      AND PARAM_ID = 4 \n" +
                       "      AND GROUP_REF = -1 \n" +
                       "      AND USER_REF IN (" + cSettings._UserRef + ")";

            strFNo = cDB.ExecuteDataCell(strSorgu);

            #region Eğer Bulunamadıysa, Grup Bazında, İlk Yazılan Parametreyi Al  -- Bu Kısım Grupları Mantığın Bozar.

            if (strFNo == "0")
            {
                strSorgu = "SELECT \n" +
               "     CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'') END AS PARAM_VALUE\n" +
               " FROM \n" +
               "     " + cSettings.AppDBPrefix + "_PARAMS \n" +
               " WHERE \n" +
               "     PARAM_MODUL = 2 \n" +
               "     AND PARAM_ID = 4\n" +
               "     AND USER_REF = -1 \n" +
               "     AND GROUP_REF IN (" + cDB.ExecuteDataCell("SELECT ISNULL(GROUP_REFS,'0') FROM " + cSettings.AppDBPrefix + "_USERS WHERE LOGICALREF = " + cSettings._UserRef) + ")";

                DataTable dt = cDB.ExecuteDataTable(strSorgu);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dRow in dt.Rows)
                    {
                        if (dRow[0].ToString() != "0")
                        {
                            strFNo = dRow[0].ToString();
                            break;
                        }
                    }
                }
            }

            #endregion




            dPeriodNo = strFNo.ToInt();

            #endregion

            blnReturn = true;

            return blnReturn;

        }

        /// <summary>
        /// Checks the password, then stores firm and period in cSettings (7 and 1 become 007 and
        /// 01) and fills both description fields. With blFirmControl true it returns right there,
        /// skipping the terminal check and leaving cLogo and DBName unchanged. Otherwise the user
        /// must have PARAM_VALUE 1 for this terminal in module 1, through a group first and then
        /// personally. Message boxes appear only when blnShowError is true, but ErrorOperation is
        /// set on every failure path.
        /// </summary>
        public static bool UserLogin(string strUserName, string strPassword, int dFirmNo, int dDonemNo, bool blFirmControl, bool blnShowError)
        {
            bool blnReturn = false;

            try
            {
                bool? blnUserPass = cUtils.CheckUserPass(strUserName, strPassword);
                if (blnUserPass != null)
                {
                    if (blnUserPass == true)
                    {
                        cSettings._LogoFirmNo = dFirmNo.ToString("000");
                        cSettings._LogoPeriodNo = dDonemNo.ToString("00");

                        // Reads table names from the cLogo built by Init, so Init must have
                        // succeeded before login.
                        cSettings._LogoFirmDesc = "(" + cSettings._LogoFirmNo + ") " + cDB.ExecuteDataCell("SELECT NAME FROM " + cSettings.cLogo.CAPIFIRM + " WHERE NR = " + cSettings._LogoFirmNo);
                        cSettings._LogoPeriodDesc = cDB.ExecuteDataCell("SELECT '(' +CONVERT(NVARCHAR,NR) + ')  ('+ CONVERT(NVARCHAR,BEGDATE,104) + '...' + CONVERT(NVARCHAR,ENDDATE,104)+ ')' NAME FROM " + cSettings.cLogo.CAPIPERIOD + " WHERE FIRMNR = " + cSettings._LogoFirmNo + " AND NR = " + cSettings._LogoPeriodNo);

                        if (blFirmControl)
                        {
                            return true;
                        }

                        #region Terminal Check
                        // PARAM_ID here is the NR of the terminal whose CODE equals the Windows
                        // account name; a grant through any of the user's groups is checked first.
                        strSorgu = "SELECT \n" +
                        "     PARAM_VALUE \n" +
                        " FROM \n" +
                        "     " + cSettings.AppDBPrefix + "_PARAMS \n" +
                        " WHERE  \n" +
                        "     PARAM_MODUL = 1  \n" +
                        "     AND PARAM_ID = (SELECT NR FROM " + cSettings.AppDBPrefix + "_TERMINAL WHERE CODE = '" + cSettings.GetTerminal().Replace("'", "''") + "') \n" +
                        "     AND USER_REF = -1 \n" +
                        "     AND GROUP_REF IN (" + cDB.ExecuteDataCell("SELECT ISNULL(GROUP_REFS,'0') FROM " + cSettings.AppDBPrefix + "_USERS WHERE LOGICALREF = " + cSettings._UserRef) + ")\n" +
                        "     AND PARAM_VALUE = 1";

                        if (cDB.ExecuteDataTable(strSorgu).Rows.Count == 0)
                        {
                            // No group grants this terminal, so a grant to the user alone, with
                            // GROUP_REF -1, is tried.
                            strSorgu = "SELECT \n" +
                             "     PARAM_VALUE \n" +
                             " FROM \n" +
                             "     " + cSettings.AppDBPrefix + "_PARAMS \n" +
                             " WHERE \n" +
                             "     PARAM_MODUL = 1 \n" +
                             "     AND GROUP_REF = -1 \n" +
                             "     AND PARAM_ID = (SELECT NR FROM " + cSettings.AppDBPrefix + "_TERMINAL WHERE CODE = '" + cSettings.GetTerminal().Replace("'", "''") + "') \n" +
                             "     AND USER_REF = " + cSettings._UserRef.ToString() + "\n" +
                             "     AND PARAM_VALUE = 1";

                            if (cDB.ExecuteDataTable(strSorgu).Rows.Count > 0)
                            {
                                // cLogo is rebuilt for the chosen firm and period, and DBName
                                // becomes its firm database name with brackets removed, e.g. [ABC]
                                // becomes ABC.
                                cSettings.cLogo = new clsLogo(cDB, dFirmNo.ToString("000"), dDonemNo.ToString("00"));
                                cSettings._DBName = cSettings.cLogo.FirmDbName.Replace("[", "").Replace("]", "");
                                blnReturn = true;
                            }
                            else
                            {
                                cSettings.LastError.ErrorOperation = "Kullanıcı Giriş";
                                if (blnShowError)
                                {
                                    cSettings.LastError.ErrorText = "Bu kullanıcı, terminali kullanmaya yetkili değildir!";
                                    MessageBox.Show(cSettings.LastError.ErrorText, cSettings.LastError.ErrorOperation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                blnReturn = false;
                            }
                        }
                        else
                        {
                            cSettings.cLogo = new clsLogo(cDB, dFirmNo.ToString("000"), dDonemNo.ToString("00"));
                            cSettings._DBName = cSettings.cLogo.FirmDbName.Replace("[", "").Replace("]", "");
                            blnReturn = true;
                        }
                        #endregion
                    }
                    else
                    {
                        cSettings.LastError.ErrorOperation = "Kullanıcı Giriş";
                        cSettings.LastError.ErrorText = "Parola hatalı!";
                        if (blnShowError)
                            MessageBox.Show(cSettings.LastError.ErrorText, cSettings.LastError.ErrorOperation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        blnReturn = false;
                    }
                }
                else
                {
                    cSettings.LastError.ErrorOperation = "Kullanıcı Giriş";
                    cSettings.LastError.ErrorText = "Kullanıcı bulunamadı!";
                    if (blnShowError)
                        MessageBox.Show(cSettings.LastError.ErrorText, cSettings.LastError.ErrorOperation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    blnReturn = false;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from a missing cDB or cLogo, ends here with false,
                // LastError filled and an error logged.
                blnReturn = false;
                cSettings.LastError.ErrorOperation = "Kullanıcı Giriş";
                cSettings.LastError.ErrorText = "Hata oluştu.Detay:" + ex.Message;
                Serilog.Log.Error("Kullanıcı girişi esnasında hata oluştu.Detay:{LastError}", cSettings.LastError);
            }



            return blnReturn;


        }

        /// <summary>
        /// Builds the list of allowed firm numbers from module 2, PARAM_ID 2: the value for the
        /// user's groups and then the user's own, appended to a leading 0, e.g. "0,5,12". Returns
        /// NR, the raw name as NAME2, and NAME as "(005) - name" with the number zero-padded to
        /// three digits, ordered by NR.
        /// </summary>
        public static DataTable GetUserFirmList()
        {
            // Starting from '0' keeps the IN list valid even when both lookups add nothing usable.
            string strVal = "0";
            strSorgu = "SELECT \n" +
                    "     CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'0') END AS PARAM_VALUE\n" +
                        " FROM \n" +
                        "     " + cSettings.AppDBPrefix + "_PARAMS \n" +
                        " WHERE \n" +
                        "     PARAM_MODUL = 2 \n" +
                        "     AND PARAM_ID = 2\n" +
                        "     AND USER_REF = -1 \n" +
                        "     AND GROUP_REF IN (" + cDB.ExecuteDataCell("SELECT ISNULL(GROUP_REFS,'0') FROM " + cSettings.AppDBPrefix + "_USERS WHERE LOGICALREF = " + cSettings._UserRef) + ")";

            // MAX makes this query return one row, so a single group value is appended.
            foreach (DataRow drow in cDB.ExecuteDataTable(strSorgu).Rows)
                strVal += "," + drow[0].ToString();

            strSorgu = "SELECT \n" +
                "      CASE WHEN ISNULL(MAX(PARAM_VALUE),'') = '' THEN '0' ELSE ISNULL(MAX(PARAM_VALUE),'0') END AS PARAM_VALUE\n" +
                "  FROM \n" +
                "      " + cSettings.AppDBPrefix + "_PARAMS \n" +
                "  WHERE \n" +
                "      PARAM_MODUL = 2 \n" +
                "      AND PARAM_ID = 2\n" +
                "      AND GROUP_REF = -1 \n" +
                "      AND USER_REF IN (" + cSettings._UserRef + ")";

            strVal += "," + cDB.ExecuteDataCell(strSorgu);

            strSorgu = "SELECT \n" +
                "     NR,NAME AS NAME2,\n" +
                "     '(' + REPLACE(STR(CONVERT(NVARCHAR,NR), 3), SPACE(1), '0') +') - ' + NAME AS NAME\n" +
                " FROM \n" +
                "     " + cSettings.cLogo.CAPIFIRM + " \n" +
                " WHERE \n" +
                "     NR IN (" + strVal + ")\n" +
                "ORDER BY NR";
            return cDB.ExecuteDataTable(strSorgu);
        }

        /// <summary>
        /// Lists every period of the given firm with a display name such as (1)
        /// (01.01.2020...31.12.2020), where style 104 gives day.month.year dates.
        /// </summary>
        public static DataTable GetFirmPeriodList(int dFirmNo)
        {
            strSorgu = "SELECT LOGICALREF,\n" +
                   "       NR,BEGDATE,ENDDATE,\n" +
                   "       '(' +CONVERT(NVARCHAR,NR) + ')  ('+ CONVERT(NVARCHAR,BEGDATE,104) + '...' + CONVERT(NVARCHAR,ENDDATE,104)+ ')' NAME\n" +
                   "  FROM\n" +
                   "     " + cSettings.cLogo.CAPIPERIOD + " WHERE FIRMNR = " + dFirmNo.ToString() + "\n" +
                   " ORDER BY FIRMNR";

            return cDB.ExecuteDataTable(strSorgu);
        }
        #endregion
    }
}
