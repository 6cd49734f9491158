/*
 * Reads rows from the tables whose names clsLogo supplies (CLCARD, SHIPINFO, PAYPLANS) through
 * clsDataBase. It returns either whole lists as DataTables or single values looked up by
 * reference, code or definition. Each query is built by concatenating text: string arguments pass
 * through SqlText, and integer references are appended as digits. Lookups that read a DataTable
 * return an empty string or false when no row matches. Lookups that go through ExecuteDataCell
 * rely on Convert.ToInt32, which turns a null cell into 0. The only state kept between calls is
 * strSorgu, which some methods overwrite with the query they just built.
 */
using System;
using System.Data.Sql;
using System.Data;
using Connection.Controller;

namespace Connection.Model
{
    public class clsClCard
    {
        /// <summary>
        /// Both collaborators come from the constructor; every query runs through cDatabase and
        /// takes its table name from cLogo.
        /// </summary>
        clsDataBase cDatabase;
        clsLogo cLogo;
        /// <summary>
        /// Holds the query text last built by the methods that assign it; each of them reads it
        /// only right after setting it.
        /// </summary>
        string strSorgu = "";

        public clsClCard(clsDataBase newDataBase, clsLogo newLogo )
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        /// <summary>
        /// Makes a value fit inside a quoted SQL literal: null becomes an empty string and each
        /// single quote is doubled, so O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string strValue)
        {
            return (strValue ?? "").Replace("'", "''");
        }

        #region DataTable Methods
        /// <summary>
        /// Keeps only rows with ACTIVE = 0 and leaves out the row whose CODE is the single
        /// character shown.
        /// </summary>
        public DataTable GetClCardList()
        {
            return cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE ACTIVE = 0 AND CODE <> 'ÿ'");
        }
        /// <summary>
        /// WhereCond is appended verbatim after AND, so it must be a valid SQL condition; an empty
        /// string returns every active row.
        /// </summary>
        public DataTable GetClCardListWhereCond(string WhereCond)
        {
            DataTable tbl = new DataTable();
            string vSql = "SELECT * \nFROM " + cLogo.CLCARD + " WITH(NOLOCK)\n WHERE ACTIVE = 0\n";
            if (WhereCond != "")
            {
                vSql = vSql + "\nAND " + WhereCond;
            }

            try
            {
                // On any exception this method returns null rather than a table, so callers must
                // test for null before use.
                tbl = cDatabase.ExecuteDataTable(vSql);
            }
            catch
            {
                // The empty table created above is disposed before null is returned as the failure
                // signal.
                tbl.Dispose();
                tbl = null;
            }

            return tbl;
        }
        /// <summary>
        /// Returns LOGICALREF, CODE and NAME of the active SHIPINFO rows whose CLIENTREF equals
        /// dClientRef.
        /// </summary>
        public DataTable GetShipInfoList(int dClientRef)
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,CODE,NAME FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE ACTIVE = 0 AND CLIENTREF = " + dClientRef.ToString() + "");
        }
        public DataTable GetPayPlansList()
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,CODE,DEFINITION_ FROM " + cLogo.PAYPLANS + " WITH(NOLOCK) WHERE ACTIVE = 0");
        }
        /// <summary>
        /// Only rows with CARDTYPE = 4 and ACTIVE = 0 are returned; the query text is left in
        /// strSorgu.
        /// </summary>
        public DataTable GetGrupClCardList()
        {
            strSorgu = "SELECT LOGICALREF,CODE,DEFINITION_ FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE CARDTYPE = 4 AND ACTIVE = 0";
            return cDatabase.ExecuteDataTable(strSorgu);
        }
        #endregion

        #region CLCARD Methods
        public int GetClCardRef(string strCode)
        {
            // Converts the returned cell to int; a null cell becomes 0, so 0 can mean no matching
            // CODE.
            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"));
        }
        /// <summary>
        /// Matches on CODE across all clients; the overload that also takes dClCardRef limits the
        /// match to one CLIENTREF.
        /// </summary>
        public int GetShipInfoRef(string strCode)
        {
            strSorgu = "SELECT LOGICALREF FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'";
            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));
        }
        public int GetShipInfoRef(int dClCardRef, string strCode)
        {
            strSorgu = "SELECT LOGICALREF FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE CLIENTREF = " + dClCardRef.ToString() + " AND CODE = '" + SqlText(strCode) + "'";
            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));
        }
        public int GetPayPlanRef(string strCode)
        {
            strSorgu = "SELECT LOGICALREF FROM " + cLogo.PAYPLANS + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'";
            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));
        }
        /// <summary>
        /// Copies the first column of the first row before the using block disposes the table; an
        /// unknown reference yields "".
        /// </summary>
        public string GetClCardCode(int dClCardRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dClCardRef.ToString()))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Matches on DEFINITION_, the column that GetClCardName returns; when several rows share a
        /// name, only the first returned row is used.
        /// </summary>
        public string GetClCardCode(string strName)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE DEFINITION_ = '" + SqlText(strName) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        public string GetClCardName(int dClCardRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT DEFINITION_ FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dClCardRef.ToString()))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        public string GetClCardName(string strCode)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT DEFINITION_ FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Same first-row pattern as the other lookups, applied to PAYPLANS; an unknown reference
        /// gives "".
        /// </summary>
        public string GetPayPlanCode(int dPayPlanRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.PAYPLANS + " WITH(NOLOCK) WHERE LOGICALREF = " + dPayPlanRef.ToString() + ""))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Reads CODE from SHIPINFO by LOGICALREF, and returns "" when nothing matches.
        /// </summary>
        public string GetShipInfoCode(int dShipInfoRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE LOGICALREF = " + dShipInfoRef.ToString() + ""))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        public string GetShipInfoName(int dShipInfoRef)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE LOGICALREF = " + dShipInfoRef.ToString() + ""))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Needs both the owning client reference and the code, because the same code may appear
        /// under different clients.
        /// </summary>
        public string GetShipInfoName(int dClientRef, string strCode)
        {
            string strReturn = "";
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.SHIPINFO + " WITH(NOLOCK) WHERE CLIENTREF = " + dClientRef.ToString() + " AND CODE = '" + SqlText(strCode) + "'"))
            {
                if (tblTable.Rows.Count > 0)
                {
                    strReturn = tblTable.Rows[0][0].ToString();
                }
            }
            return strReturn;
        }
        /// <summary>
        /// Takes a long that is appended directly to the query; it returns true if at least one row
        /// has that LOGICALREF.
        /// </summary>
        public bool ExistClCard(long dClCardRef)
        {
            bool isExist = false;
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dClCardRef))
            {
                if (tblTable.Rows.Count > 0)
                {
                    isExist = true;
                }
            }
            return isExist;
        }
        /// <summary>
        /// The code is escaped through SqlText; it returns true when one or more rows carry it.
        /// </summary>
        public bool ExistClCard(string strCode)
        {
            bool isExist = false;
            using (DataTable tblTable = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.CLCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlText(strCode) + "'"))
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
