/*
 * Reads KSCARD rows from the table named by cLogo. It provides filtered lists, code-to-reference
 * lookups, code and name lookups in both directions, and existence checks. Each method
 * concatenates its query, passes text values through SqlEscape, and runs it on cDatabase. The
 * result is a DataTable, an int converted from cell text, a string that defaults to empty, or a
 * bool.
 */
using System;
using System.Data;

namespace Connection.Model
{
    public class clsKsCard
    {
        private Connection.Controller.clsDataBase cDatabase;
        private Connection.Controller.clsLogo cLogo;
        private string strSorgu = "";

        public clsKsCard(Connection.Controller.clsDataBase newDataBase, Connection.Controller.clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        private static string SqlEscape(string strValue)
        {
            // Doubles single quotes for use inside a SQL literal; a null value stays null and
            // therefore adds nothing to the query.
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        public DataTable GetKsCardList()
        {
            // Returns all columns of the rows with ACTIVE = 0.
            return cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE ACTIVE = 0 ");
        }

        /// <summary>
        /// Kasa Kartların Tutuldugu alanin kodu ve adini geri döndürür.
        /// *Listeleme vb. gerekliliklerde kullanilmak üzere hazirlanmistir*
        /// </summary>
        /// <returns>Datable</returns>
        public DataTable GetKsCardListWhereCond(string WhereCond)
        {
            DataTable dtList = new DataTable();

            string sSql =
            "SELECT * "
            + "\nFROM " + cLogo.KSCARD + " WITH(NOLOCK)"
            + "\n WHERE ACTIVE = 0\n";

            // WhereCond is added as raw SQL after AND. If the query fails, the catch below
            // disposes the table and returns null instead of a table.
            if (WhereCond != "")    
            {
                sSql += "\nAND " + WhereCond;
            }

            try
            {
                dtList = cDatabase.ExecuteDataTable(sSql);
            }
            catch
            {
                dtList.Dispose();
                dtList = null;
            }

            return dtList;

        }

        public int GetKsCardRef(string strCode)
        {

            // Null cell text becomes 0 through Convert.ToInt32, while non-numeric text throws
            // FormatException.
            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"));

        }
        
        public string GetKsCardCode(int dKsCardRef)
        {
            string sKod = "";

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dKsCardRef))
            {
                if (dt.Rows.Count > 0)
                {
                    sKod = dt.Rows[0][0].ToString();
                }
            }
            return sKod;

        }

        public string GetKsCardCode(string strName)
        {
            string sKod = "";

            // A NAME can match several rows; only the first row's CODE is returned, or "" when
            // none match.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE NAME = '" + SqlEscape(strName) + "'"))
            {
                if (dt.Rows.Count > 0)
                {
                    sKod = dt.Rows[0][0].ToString();
                }
            }
            return sKod;

        }

        public string GetKsCardName(int dKsCardRef)
        {
            string sAd = string.Empty;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dKsCardRef))
            {
                if (dt.Rows.Count > 0)
                {
                    sAd = dt.Rows[0][0].ToString();
                }
            }
            return sAd;

        }

        public string GetKsCardName(string strCode)
        {
            string sAd = string.Empty;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"))
            {
                if (dt.Rows.Count > 0)
                {
                    sAd = dt.Rows[0][0].ToString();
                }
            }
            return sAd;
        }
   
        public bool ExistKsCard(long dKsCardRef)
        {
            bool isExist = false;

            // Returns true as soon as the query yields any row for this reference.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dKsCardRef))
            {
                if (dt.Rows.Count > 0)
                {
                    isExist = true;
                }
            }

            return isExist;

        }

        public bool ExistKsCard(string strCode)
        {
            bool isExist = false;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.KSCARD + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"))
            {
                if (dt.Rows.Count > 0)
                {
                    isExist = true;
                }
            }
            return isExist;
        }
    }
}
