/*
 * Reads service card records and their unit sets by building SQL text and running it through the
 * shared clsDataBase. Table names come from the cLogo object, so the queries run on whichever
 * tables it names. Lookups are by logical reference, or by code or name together with a card type.
 * String values pass through SqlText before being quoted. Depending on the method, a missing card
 * yields null, an empty string, 0 or false, as noted at each method.
 */
using System;
using System.Data;

namespace Connection.Model
{
    public class clsSrvCard
    {
        /// <summary>
        /// These values are written into queries as integers for the CARDTYPE column.
        /// </summary>
        public enum CardType
        {
            AlinanHizmet = 1,
            VerilenHizmet = 2
        }

        Connection.Controller.clsDataBase cDatabase;
        Connection.Controller.clsLogo cLogo;

        /// <summary>
        /// Only the two GetSrvCardMainUnitCode methods write this field; the other methods declare
        /// a local of the same name.
        /// </summary>
        private string strSorgu = "";

        public clsSrvCard(Connection.Controller.clsDataBase newDataBase, Connection.Controller.clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        private static string SqlText(string strValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; null
            // becomes an empty string.
            return (strValue ?? "").Replace("'", "''");
        }

        public DataTable GetSrvCardList(CardType cType)
        {
            // Only rows with ACTIVE = 0 are returned, filtered to the given card type.
            string strSorgu = "SELECT * "
                                + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                                + "WHERE ACTIVE = 0 "
                                + "AND CARDTYPE = " + (int)cType;
            return (cDatabase.ExecuteDataTable(strSorgu));
        }

        public DataTable GetSrvCardListWhereCond(string WhereCond)
        {
            DataTable dt = new DataTable();

            string strSorgu = "SELECT * \n"
                            + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK)\n"
                            + " WHERE ACTIVE = 0\n";

            // WhereCond is appended after an AND as SQL text, so it must be a complete condition;
            // an empty string adds nothing.
            if (WhereCond != "")
                strSorgu += "\nAND " + WhereCond;

            try
            {
                dt = cDatabase.ExecuteDataTable(strSorgu);
            }
            catch
            {
                // Any failure, including an invalid condition, makes this method return null
                // rather than throw.
                dt.Dispose();
                dt = null;
            }

            return dt;
        }

        public DataTable GetSrvCardUnitList(long dSrvCardRef)
        {
            DataTable dt;

            string strSorgu = "SELECT   UNITSETL.LOGICALREF, UNITSETL.CODE, UNITSETL.NAME\n"
                              + "FROM     " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) INNER JOIN\n"
                              + "         " + cLogo.SRVCARD + " SRVCARD WITH(NOLOCK) ON UNITSETL.UNITSETREF = SRVCARD.UNITSETREF \n";

            // A reference of 0 or less drops the filter and returns the units of all cards,
            // ordered by line number.
            if (dSrvCardRef > 0)
                strSorgu += "WHERE    SRVCARD.LOGICALREF = " + dSrvCardRef.ToString();

            strSorgu += "\nORDER BY UNITSETL.LINENR ";

            dt = cDatabase.ExecuteDataTable(strSorgu);
            return dt;
        }

        public DataTable GetSrvCardUnitList(string strCode, CardType cType)
        {
            DataTable dt;

            string strSorgu = "SELECT   UNITSETL.LOGICALREF, UNITSETL.CODE, UNITSETL.NAME\n"
                              + "FROM     " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) INNER JOIN\n"
                              + "         " + cLogo.SRVCARD + " SRVCARD WITH(NOLOCK) ON UNITSETL.UNITSETREF = SRVCARD.UNITSETREF \n";

            // With an empty code, neither code nor card type is filtered, so units of all cards
            // are returned.
            if (strCode != "")
                strSorgu += "WHERE    CARDTYPE = " + (int)cType + " AND SRVCARD.CODE = '" + SqlText(strCode) + "'";

            strSorgu += "\nORDER BY UNITSETL.LINENR ";

            dt = cDatabase.ExecuteDataTable(strSorgu);
            return dt;
        }

        public int GetSrvCardRef(string strCode, CardType cType)
        {
            string strSorgu = "SELECT LOGICALREF "
                           + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                           + "WHERE CODE = '" + SqlText(strCode) + "'"
                           + " AND CARDTYPE = " + (int)cType;

            // ExecuteDataCell gives null when no card matches, and Convert.ToInt32 of a null
            // string is 0, so 0 means not found.
            return (Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu)));
        }

        public double GetSrvCardVat(int dSrvCardRef)
        {
            string strSorgu = "SELECT VAT "
                            + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                            + "WHERE LOGICALREF = " + dSrvCardRef.ToString() + " ";

            // By the same rule, a card that is not found yields 0.
            return (Convert.ToDouble(cDatabase.ExecuteDataCell(strSorgu)));
        }

        public string GetSrvCardCode(int dSrvCardRef)
        {
            string strSorgu = "SELECT CODE "
                              + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                              + "WHERE LOGICALREF = " + dSrvCardRef.ToString();

            string strResult = "";
            // An empty string is returned when no card has this reference.
            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    strResult = dt.Rows[0][0].ToString();
            }
            return strResult;
        }

        public string GetSrvCardCode(string strName, CardType cType)
        {
            string strSorgu = "SELECT CODE "
                             + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                             + "WHERE DEFINITION_ = '" + SqlText(strName) + "'"
                             + " AND CARDTYPE = " + (int)cType;

            string strResult = "";
            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    strResult = dt.Rows[0][0].ToString();
            }
            return strResult;
        }

        public string GetSrvCardName(int dSrvCardRef)
        {
            string strSorgu = "SELECT DEFINITION_ "
                              + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                              + "WHERE LOGICALREF = " + dSrvCardRef.ToString();

            string strResult = "";
            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    strResult = dt.Rows[0][0].ToString();
            }
            return strResult;
        }

        public string GetSrvCardName(string strCode, CardType cType)
        {
            string strSorgu = "SELECT DEFINITION_ "
                           + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                           + "WHERE CODE = '" + SqlText(strCode) + "'"
                           + " AND CARDTYPE = " + (int)cType;

            string strResult = "";
            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    strResult = dt.Rows[0][0].ToString();
            }
            return strResult;
        }

        public string GetSrvCardUnitSetCode(int dSrvCardRef)
        {
            string strSorgu = "SELECT CODE "
                              + "FROM " + cLogo.UNITSETF + " WITH(NOLOCK) "
                              + "WHERE LOGICALREF = (SELECT UNITSETREF FROM " + cLogo.SRVCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dSrvCardRef.ToString() + ")";

            // Returns null when no unit set matches.
            return cDatabase.ExecuteDataCell(strSorgu);
        }

        public string GetSrvCardMainUnitCode(int dSrvCardRef)
        {
            // Only the unit flagged MAINUNIT = 1 is selected, and null comes back when there is
            // none.
            strSorgu = "SELECT \n"
                          + "     UNITSETL.CODE\n"
                          + " FROM\n"
                          + "     " + cLogo.SRVCARD + " SRVCARD WITH(NOLOCK)\n"
                          + "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = SRVCARD.UNITSETREF\n"
                          + " WHERE \n"
                          + "     SRVCARD.LOGICALREF = " + dSrvCardRef.ToString() + "\n"
                          + "     AND UNITSETL.MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);
        }

        public string GetSrvCardMainUnitCode(string strSrvCardCode)
        {
            strSorgu = "SELECT \n"
                          + "     UNITSETL.CODE\n"
                          + " FROM\n"
                          + "     " + cLogo.SRVCARD + " SRVCARD WITH(NOLOCK)\n"
                          + "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = SRVCARD.UNITSETREF\n"
                          + " WHERE \n"
                          + "     SRVCARD.CODE = '" + SqlText(strSrvCardCode) + "'\n"
                          + "     AND UNITSETL.MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);
        }

        public Boolean ExistSrvCard(long dSrvCardRef)
        {
            Boolean boolResult = false;
            // Whole rows are read, but only whether any exist is used.
            string strSorgu = "SELECT * FROM " + cLogo.SRVCARD + " WITH(NOLOCK) WHERE LOGICALREF = " + dSrvCardRef;

            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    boolResult = true;
            }

            return boolResult;
        }

        public Boolean ExistSrvCard(string strCode, CardType cType)
        {
            Boolean boolResult = false;
            string strSorgu = "SELECT * "
                          + "FROM " + cLogo.SRVCARD + " WITH(NOLOCK) "
                          + "WHERE CODE = '" + SqlText(strCode) + "'"
                          + " AND CARDTYPE = " + (int)cType;

            using (System.Data.DataTable dt = cDatabase.ExecuteDataTable(strSorgu))
            {
                if (dt.Rows.Count > 0)
                    boolResult = true;
            }

            return boolResult;
        }
    }
}
