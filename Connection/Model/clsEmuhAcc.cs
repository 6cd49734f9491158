/*
 * Reads rows from the table named by cLogo.EMUHACC through clsDataBase, mirroring the CLCARD
 * lookups without the shipping and payment tables. It offers full or filtered active lists as
 * DataTables, and translates between LOGICALREF, CODE and DEFINITION_. String arguments pass
 * through SqlText, and numeric references are concatenated as digits. Failed lookups return "" or
 * false, while a filtered list that throws returns null.
 */
using System;
using System.Data;
using Connection.Controller;

namespace Connection.Model
{
    public class clsEmuhAcc
    {
        /// <summary>
        /// Both references are supplied by the constructor and are used by every query in the
        /// class.
        /// </summary>
        clsDataBase cDatabase;
        clsLogo cLogo;
        /// <summary>
        /// Assigned nowhere in this class; queries are passed straight to cDatabase.
        /// </summary>
        string strSorgu = "";

        public clsEmuhAcc(clsDataBase newDataBase, clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        /// <summary>
        /// Doubles single quotes and maps null to "", so a code such as A'B is sent as 'A''B'.
        /// </summary>
        private static string SqlText(string strValue)
        {
            return (strValue ?? "").Replace("'", "''");
        }

        #region DataTable Methods
        public DataTable GetEmuhAccList()
        {
            // Only rows with ACTIVE = 0 are listed, and the row whose CODE is the single character
            // shown is left out.
            return cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE ACTIVE = 0 AND CODE <> 'ÿ'");
        }

        /// <summary>
        /// WhereCond is joined after AND without any escaping; "" means no extra filter, and a
        /// query failure returns null.
        /// </summary>
        public DataTable GetEmuhAccListWhereCond(string WhereCond)
        {
            DataTable tbl = new DataTable();
            string vSql = "SELECT * \nFROM " + cLogo.EMUHACC + " WITH(NOLOCK)\n WHERE ACTIVE = 0\n";
            if (WhereCond != "")
            {
                vSql = vSql + "\nAND " + WhereCond;
            }

            try
            {
                tbl = cDatabase.ExecuteDataTable(vSql);
            }
            catch
            {
                // The placeholder table is disposed so that null, not an empty table, reports the
                // failure.
                tbl.Dispose();
                tbl = null;
            }

            return tbl;
        }

        #endregion

        #region EMUHACC Methods
        public int GetEmuhAccRef(string strCode)
        {
            // If the cell comes back null, Convert.ToInt32 yields 0, which callers can read as not
            // found.
            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"));
        }

        /// <summary>
        /// Returns the first row's CODE for the reference, or "" when no row exists.
        /// </summary>
        public string GetEmuhAccCode(int dEmuhAccRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE LOGICALREF = " + dEmuhAccRef.ToString()))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Matches on DEFINITION_; with duplicate definitions, only the first returned row's code
        /// is used.
        /// </summary>
        public string GetEmuhAccCode(string strName)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE DEFINITION_ = '" + SqlText(strName) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        public string GetEmuhAccName(int dEmuhAccRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT DEFINITION_ FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE LOGICALREF = " + dEmuhAccRef.ToString()))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        public string GetEmuhAccName(string strCode)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT DEFINITION_ FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// The long reference is concatenated directly into the query; the method is true when at
        /// least one row matches.
        /// </summary>
        public bool ExistEmuhAcc(long dEmuhAccRef)
        {
            bool isExist = false;
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE LOGICALREF = " + dEmuhAccRef))
            {
                if (tblTable.Rows.Count > 0)
                {
                    isExist = true;
                }
            }
            return isExist;
        }
        public bool ExistEmuhAcc(string strCode)
        {
            bool isExist = false;
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.EMUHACC + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    isExist = true;
                }
            }
            return isExist;
        }
        #endregion
    }
}
