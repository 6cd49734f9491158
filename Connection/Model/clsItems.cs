/*
 * Reads item data from tables whose names come from cLogo: items, unit lines, unit sets, per-item
 * unit settings, serial/lot rows, barcodes, brands and special codes. It returns either whole
 * DataTables or single converted values, and no method writes data. Every method builds a SQL
 * string by concatenation and passes it to cDatabase, using ExecuteDataTable for row sets or
 * ExecuteDataCell for one cell. For a single cell, the returned text is converted to int or
 * double, or returned as is. Text arguments first go through SqlEscape, so a code such as O'NEIL
 * is embedded as O''NEIL. The only state kept between calls is the last query text in strSorgu.
 */
using System;
using System.Data;

namespace Connection.Model
{
    public class clsItems
    {
        /// <summary>
        /// Executor for every query; it is set once in the constructor and never replaced, so a
        /// null passed there makes each later call throw NullReferenceException.
        /// </summary>
        private Connection.Controller.clsDataBase cDatabase;
        /// <summary>
        /// Supplies the table names spliced into each query, so whatever names it returns decide
        /// which tables every method reads.
        /// </summary>
        private Connection.Controller.clsLogo cLogo;
        /// <summary>
        /// Holds only the most recently built query; each method that uses it assigns it before
        /// executing, so no method depends on a value left behind by another.
        /// </summary>
        private string strSorgu = "";

        //Kullanım Yeri Seçimleri
        public enum PlaceOfUse
        {
            /// <summary>
            /// In the two-argument GetItemUnitList each value chooses which ITMUNITA flag must be 1
            /// and which priority column orders the units. Malzeme_Yonetimi uses MTRLCLAS and
            /// MTRLPRIORITY, SatinAlma uses PURCHCLAS and PURCHPRIORTY, and Satis_Dagitim uses
            /// SALESCLAS and SALESPRIORITY.
            /// </summary>
            Malzeme_Yonetimi = 0,
            SatinAlma = 1,
            Satis_Dagitim = 2
        }

        /// <summary>
        /// The serial/lot methods below write these values into their SLTYPE filters as plain
        /// numbers.
        /// </summary>
        public enum SeriLotnType
        {
            Lotn = 1,
            Seri = 2
        }

        public clsItems(Connection.Controller.clsDataBase newDataBase, Connection.Controller.clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. Null stays
        /// null, and concatenating null adds nothing, so a null code ends up searching for CODE =
        /// ''.
        /// </summary>
        private static string SqlEscape(string strValue)
        {
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        public DataTable GetItemList()
        {
            // Returns all columns of the rows with ACTIVE = 0, leaving out any row whose CODE
            // equals the literal in the filter.
            return cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE ACTIVE = 0 AND CODE <> 'ÿ'");
        }

        /// <summary>
        /// Mal/Hizmetlerin Tutuldugu alanin kodu ve adini geri döndürür.
        /// *Listeleme vb. gerekliliklerde kullanilmak üzere hazirlanmistir*
        /// </summary>
        /// <returns>Datable</returns>
        public DataTable GetItemListWhereCond(string WhereCond)
        {
            DataTable dtList = new DataTable();
            string sSql =
            "SELECT * "
            + "\nFROM " + cLogo.ITEMS + " WITH(NOLOCK)"
            + "\n WHERE ACTIVE = 0"
            + "\nAND CARDTYPE <> 22"; //CardType = 22 -Sarf Malzeme

            // WhereCond is inserted as raw SQL after AND, so it must be a complete condition on
            // ITEMS columns, for example CODE LIKE 'A%'. An empty string adds no extra condition.
            if (WhereCond != "")    
            {
                sSql += "\nAND " + WhereCond;
            }

            // Any exception from the query is swallowed: the table is disposed and null is
            // returned, so callers must handle null as well as an empty table.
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
        
        public DataTable GetItemUnitList(long dItemRef)
        {
            DataTable dt = new DataTable();
            string sSQL =
            "SELECT   UNITSETL.LOGICALREF, UNITSETL.CODE, UNITSETL.NAME\n" +
            "FROM     " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) INNER JOIN\n" +
            "         " + cLogo.ITEMS + " ITEMS WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF \n";

            // A reference of 0 or below skips the query entirely and returns the new DataTable
            // with no columns and no rows. Callers that read column names must allow for that
            // case.
            if (dItemRef > 0)
            {
                sSQL += "WHERE    ITEMS.LOGICALREF = " + Convert.ToString(dItemRef);
                sSQL += "\nORDER BY UNITSETL.LINENR ";

                dt = cDatabase.ExecuteDataTable(sSQL);
            }

            return dt;
        }

        //İlgili Stok Karta ait kullanim yerleri alimi.
        public DataTable GetItemUnitList(int dItemRef, PlaceOfUse cPlaceOfUse)
        {
            // Both fragments stay empty unless cPlaceOfUse equals one of the three values tested
            // below. The checks are independent, and because the values differ, at most one of
            // them assigns.
            string sWhere = "";
            string sUnitPriority = "";
            if (cPlaceOfUse == PlaceOfUse.Malzeme_Yonetimi)
            {
                sWhere = " AND ITMUNITA.MTRLCLAS = 1";
                sUnitPriority = "ITMUNITA.MTRLPRIORITY";
            }
            if (cPlaceOfUse == PlaceOfUse.SatinAlma)
            {
                sWhere = " AND ITMUNITA.PURCHCLAS = 1";
                sUnitPriority = "ITMUNITA.PURCHPRIORTY";
            }
            if (cPlaceOfUse == PlaceOfUse.Satis_Dagitim)
            {
                sWhere = " AND ITMUNITA.SALESCLAS = 1";
                sUnitPriority = "          ITMUNITA.SALESPRIORITY";
            }

            // The ITMUNITA join keeps only unit lines that have a row for this item, and the flag
            // filter narrows them to the chosen use; units with an empty CODE are dropped. For
            // example, item 42 with SatinAlma yields its units having PURCHCLAS = 1, ordered by
            // PURCHPRIORTY.
            strSorgu =
            "SELECT \n" +
            "       UNITSETL.LOGICALREF,\n" +
            "       UNITSETL.CODE,\n" +
            "       UNITSETL.NAME\n" +
            "   FROM \n" +
            "       " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK)\n" +
            "       INNER JOIN " + cLogo.ITEMS + " ITEMS WITH(NOLOCK) ON ITEMS.UNITSETREF = UNITSETL.UNITSETREF\n" +
            "       INNER JOIN " + cLogo.ITMUNITA + " ITMUNITA WITH(NOLOCK) ON ITMUNITA.ITEMREF = ITEMS.LOGICALREF AND ITMUNITA.UNITLINEREF = UNITSETL.LOGICALREF\n" +
            "   WHERE\n" +
            "       ITEMS.LOGICALREF = " + Convert.ToString(dItemRef) + " AND UNITSETL.CODE <> '' " + sWhere + "\n" +
            "   ORDER BY \n" +
            "   ITEMS.LOGICALREF, " + sUnitPriority;

            return cDatabase.ExecuteDataTable(strSorgu);
        }

        public DataTable GetItemUnitList(string strCode)
        {
            DataTable dt;
            string sSQL =
            "SELECT   UNITSETL.LOGICALREF, UNITSETL.CODE, UNITSETL.NAME\n" +
            "FROM     " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) INNER JOIN\n" +
            "         " + cLogo.ITEMS + " ITEMS WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF \n";

            // An empty code adds no WHERE, so the join returns one row per item-unit pair across
            // all items, ordered by LINENR. A null code is not equal to "", so it filters on
            // ITEMS.CODE = ''.
            if (strCode != "")
                sSQL += "WHERE    ITEMS.CODE = '" + SqlEscape(strCode) + "'";

            sSQL += "\nORDER BY UNITSETL.LINENR ";

            dt = cDatabase.ExecuteDataTable(sSQL);

            return dt;
        }

        //Stok kartlarına ait gruplamalar için oluşturulan listeyi geri döndürür
        public DataTable GetItemStGrpCodeList()
        {

            // Returns only the SPECODE column for rows with CODETYPE 4 and SPECODETYPE 0, sorted
            // by code.
            strSorgu = "SELECT SPECODE FROM " + cLogo.SPECODES + " WITH(NOLOCK) WHERE CODETYPE = 4 AND SPECODETYPE = 0 ORDER BY SPECODE";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        public DataTable GetMarkList()
        {

            strSorgu = "SELECT LOGICALREF,CODE,DESCR FROM " + cLogo.MARK + " WITH(NOLOCK) ORDER BY CODE";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        /// <summary>
        ///  Lotn veya Seri no listesini geri döndürür.
        /// </summary>
        /// <param name="dItemRef">Stok Kart Referans No</param>
        /// <param name="cType">Lotn veya Seri</param>
        /// <returns>Datatable</returns>
        public DataTable GetItemSeriLotnList(int dItemRef, SeriLotnType cType = SeriLotnType.Lotn)
        {
            // The enum is cast to its number, so calling with the default Lotn lists the item's
            // rows with SLTYPE = 1.
            string sSQL = "SELECT LOGICALREF,CODE,NAME FROM " + cLogo.SERILOTN + " WITH(NOLOCK) WHERE ITEMREF = " + dItemRef.ToString() + " AND SLTYPE = " + (int)cType;
            return cDatabase.ExecuteDataTable(sSQL);
        }

        public DataTable GetItemUnitBarcodeList(int dItemRef, int dUnitSetlRef)
        {

            // An item with several barcodes on the same unit line yields several rows here.
            strSorgu = "SELECT * FROM " + cLogo.UNITBARCODE + " WITH(NOLOCK) WHERE ITEMREF = " + Convert.ToString(dItemRef) + " AND UNITLINEREF = " + Convert.ToString(dUnitSetlRef) + "";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        /// <summary>
        ///  Ölçü Birimleri Kümesi listesini geri döndürür.
        /// </summary>
        /// <returns>Datatable</returns>
        public DataTable GetUnitSetList()
        {

            strSorgu = "SELECT LOGICALREF,CODE,NAME FROM " + cLogo.UNITSETF + " WITH(NOLOCK) WHERE CARDTYPE = 5 ORDER BY CODE";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        /// <summary>
        ///  İlgili Ölçü Birimleri Kümesine ait birimleri geri döndürür.
        /// </summary>
        /// <param name="dUnitSetRef">Ölçü Birimleri Kümesi Referans No</param>
        /// <returns>Datatable</returns>
        public DataTable GetUnitList(int dUnitSetRef)
        {

            // Returns only the unit codes, in LINENR order, unlike GetItemUnitList, which also
            // returns LOGICALREF and NAME.
            strSorgu = "SELECT CODE FROM " + cLogo.UNITSETL + " WITH(NOLOCK) WHERE UNITSETREF = " + Convert.ToString(dUnitSetRef) + " ORDER BY LINENR";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        public int GetItemRef(string strCode)
        {

            // The cell text is passed to Convert.ToInt32: null gives 0, numeric text is parsed,
            // and any other text throws FormatException. Every int lookup below behaves the same
            // way.
            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"));

        }

        public int GetUnitRef(string strCode, int dUnitSetRef)
        {

            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.UNITSETL + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "' AND UNITSETREF = " + Convert.ToString(dUnitSetRef) + ""));

        }
                
        public int GetItemUnitSetRef(int dItemRef)
        {

            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT UNITSETREF FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dItemRef) + ""));

        }

        public int GetItemUnitSetRef(string strCode)
        {

            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT UNITSETREF FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"));

        }

        public double GetItemVat(int dItemRef)
        {

            return Convert.ToDouble(cDatabase.ExecuteDataCell("SELECT VAT FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dItemRef) + ""));

        }

        /// <summary>
        /// The unit reference comes first and the item reference second, the reverse of the WHERE
        /// order; GetItemConvFact2 and GetItemUnitItmunitaRef do the same. Swapping the arguments
        /// looks up a different ITMUNITA row without any error.
        /// </summary>
        public double GetItemConvFact1(int dUnitRef, int dItemRef)
        {

            return Convert.ToDouble(cDatabase.ExecuteDataCell("SELECT CONVFACT1 FROM " + cLogo.ITMUNITA + " WITH(NOLOCK) WHERE ITEMREF = " + Convert.ToString(dItemRef) + " AND UNITLINEREF = " + Convert.ToString(dUnitRef) + ""));

        }

        public double GetItemConvFact2(int dUnitRef, int dItemRef)
        {

            return Convert.ToDouble(cDatabase.ExecuteDataCell("SELECT CONVFACT2 FROM " + cLogo.ITMUNITA + " WITH(NOLOCK) WHERE ITEMREF = " + Convert.ToString(dItemRef) + " AND UNITLINEREF = " + Convert.ToString(dUnitRef) + ""));

        }

        public int GetItemSeriLotnRef(string strCode, int dItemRef, SeriLotnType cType = SeriLotnType.Lotn)
        {

            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.SERILOTN + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "' AND ITEMREF = " + Convert.ToString(dItemRef) + " AND SLTYPE = " + (int)cType));

        }

        public int GetItemUnitItmunitaRef(int dUnitRef, int dItemRef)
        {

            return Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT LOGICALREF FROM " + cLogo.ITMUNITA + " WITH(NOLOCK) WHERE ITEMREF = " + Convert.ToString(dItemRef) + " AND UNITLINEREF = " + Convert.ToString(dUnitRef) + ""));

        }

        public int GetItemMainUnitRef(int dItemRef)
        {

            // Joins the item to its unit set and keeps the line flagged MAINUNIT = 1, so only the
            // item's main unit reference is returned.
            strSorgu =
            "SELECT \n" +
            "     UNITSETL.LOGICALREF\n" +
            " FROM\n" +
            "     " + cLogo.ITEMS + " ITEMS WITH(NOLOCK)\n" +
            "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF\n" +
            " WHERE \n" +
            "     ITEMS.LOGICALREF = " + Convert.ToString(dItemRef) + "\n" +
            "     AND UNITSETL.MAINUNIT = 1";

            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));

        }

        public int GetItemMainUnitRef(string strCode)
        {

            strSorgu =
            "SELECT \n" +
            "     UNITSETL.LOGICALREF\n" +
            " FROM\n" +
            "     " + cLogo.ITEMS + " ITEMS WITH(NOLOCK)\n" +
            "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF\n" +
            " WHERE \n" +
            "     ITEMS.CODE = '" + SqlEscape(strCode) + "'\n" +
            "     AND UNITSETL.MAINUNIT = 1";

            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));

        }
        
        /// <summary>
        /// İlgili Kartın Ölçü Kümesindeki birimin LOGICALREF bilgisini geri döndürür
        /// </summary>
        /// <param name="dItemRef"> Stok Kartın Logicalref bilgisi</param>
        /// <param name="strUnitCode"> Stok Kartın Ölçü Birimi Kümesine Ait</param>
        /// <returns></returns>
        public int GetItemUnitRef(int dItemRef, string strUnitCode)
        {

            // Unlike the other lookups, this query has no NOLOCK hints, so it reads under the
            // connection's normal locking.
            strSorgu =
            "SELECT \n" +
            "     UNITSETL.LOGICALREF\n" +
            " FROM\n" +
            "     " + cLogo.ITEMS + " ITEMS\n" +
            "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF\n" +
            " WHERE\n" +
            "     ITEMS.LOGICALREF = " + Convert.ToString(dItemRef) + "\n" +
            "     AND UNITSETL.CODE = '" + SqlEscape(strUnitCode) + "'";
            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));

        }
        
        /// <summary>
        /// Returns the raw cell string rather than an int, so callers convert it themselves.
        /// GetItemMainUnitRef reaches the same MAINUNIT line by starting from the item instead of
        /// the set.
        /// </summary>
        public string GetMainUnitRef(int dUnitSetRef)
        {

            strSorgu = "SELECT LOGICALREF FROM " + cLogo.UNITSETL + " WITH(NOLOCK) WHERE UNITSETREF = " + Convert.ToString(dUnitSetRef) + " AND MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);

        }

        public string GetItemCode(int dItemRef)
        {

            string sKod = "";

            // The using block disposes the table after the first column of the first row is
            // copied. When nothing matches, the empty-string default is returned.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + dItemRef))
            {
                if (dt.Rows.Count > 0)
                {
                    sKod = dt.Rows[0][0].ToString();
                }
            }
            return sKod;

        }

        public string GetItemCode(string strName)
        {
            string sKod = "";

            // The search is by NAME and is not limited to one row, so when names are duplicated
            // the first returned row's CODE wins.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT CODE FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE NAME = '" + SqlEscape(strName) + "'"))
            {
                if (dt.Rows.Count > 0)
                {
                    sKod = dt.Rows[0][0].ToString();
                }
            }
            return sKod;

        }

        public string GetItemName(int dItemRef)
        {
            string sAd = string.Empty;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + dItemRef))
            {
                if (dt.Rows.Count > 0)
                {
                    sAd = dt.Rows[0][0].ToString();
                }
            }
            return sAd;

        }

        public string GetItemName(string strCode)
        {
            string sAd = string.Empty;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT NAME FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"))
            {
                if (dt.Rows.Count > 0)
                {
                    sAd = dt.Rows[0][0].ToString();
                }
            }
            return sAd;
        }
        
        public string GetItemUnitSetCode(int dItemRef)
        {

            // The subquery resolves the item's UNITSETREF and the outer query reads that set's
            // CODE. This replaces GetItemUnitSetRef followed by GetUnitSetCode with a single round
            // trip.
            return cDatabase.ExecuteDataCell("SELECT CODE FROM " + cLogo.UNITSETF + " WITH(NOLOCK) WHERE LOGICALREF = (SELECT UNITSETREF FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dItemRef) + ")");

        }

        public string GetItemUnitSetCode(string strItemCode)
        {

            return cDatabase.ExecuteDataCell("SELECT CODE FROM " + cLogo.UNITSETF + " WITH(NOLOCK) WHERE LOGICALREF = (SELECT UNITSETREF FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strItemCode) + "')");

        }

        public string GetUnitCode(int dUnitRef)
        {

            return cDatabase.ExecuteDataCell("SELECT CODE FROM " + cLogo.UNITSETL + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dUnitRef) + "");

        }

        public string GetItemSeriLotnCode(int dSeriLotRef, int dItemRef, SeriLotnType cType = SeriLotnType.Lotn)
        {
            // The row must also belong to the given item and serial/lot type; a mismatch in either
            // finds no row.
            return cDatabase.ExecuteDataCell("SELECT CODE FROM " + cLogo.SERILOTN + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dSeriLotRef) + " AND ITEMREF = " + Convert.ToString(dItemRef) + " AND SLTYPE = " + (int)cType);
        }        

        public string GetItemSeriLotnName(string strCode, int dItemRef, SeriLotnType cType = SeriLotnType.Lotn)
        {

            return cDatabase.ExecuteDataCell("SELECT NAME FROM " + cLogo.SERILOTN + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "' AND ITEMREF = " + Convert.ToString(dItemRef) + " AND SLTYPE = " + (int)cType);
        }
        
        public string GetItemMainUnitCode(int dItemRef)
        {

            strSorgu =
            "SELECT \n" +
            "     UNITSETL.CODE\n" +
            " FROM\n" +
            "     " + cLogo.ITEMS + " ITEMS WITH(NOLOCK)\n" +
            "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF\n" +
            " WHERE \n" +
            "     ITEMS.LOGICALREF = " + Convert.ToString(dItemRef) + "\n" +
            "     AND UNITSETL.MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);

        }

        public string GetItemMainUnitCode(string strItemCode)
        {

            strSorgu =
            "SELECT \n" +
            "     UNITSETL.CODE\n" +
            " FROM\n" +
            "     " + cLogo.ITEMS + " ITEMS WITH(NOLOCK)\n" +
            "     INNER JOIN " + cLogo.UNITSETL + " UNITSETL WITH(NOLOCK) ON UNITSETL.UNITSETREF = ITEMS.UNITSETREF\n" +
            " WHERE \n" +
            "     ITEMS.CODE = '" + SqlEscape(strItemCode) + "'\n" +
            "     AND UNITSETL.MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);

        }
        
        /// <summary>
        /// İlgili Ölçü Kümesine ait Ölçü Biriminin Kodunu Geri Döndürür
        /// </summary>
        /// <param name="dUnitSetRef"></param>
        /// <returns></returns>
        public string GetMainUnitCode(int dUnitSetRef)
        {

            strSorgu = "SELECT CODE FROM " + cLogo.UNITSETL + " WITH(NOLOCK) WHERE UNITSETREF = " + Convert.ToString(dUnitSetRef) + " AND MAINUNIT = 1";

            return cDatabase.ExecuteDataCell(strSorgu);

        }

        /// <summary>
        /// İlgili Ölçü Kümesinin Kodunu Geri Döndürür
        /// </summary>
        /// <param name="dUnitSetRef"></param>
        /// <returns></returns>
        public string GetUnitSetCode(int dUnitSetRef)
        {

            strSorgu = "SELECT CODE FROM " + cLogo.UNITSETF + " WITH(NOLOCK) WHERE LOGICALREF = " + Convert.ToString(dUnitSetRef) + "";

            return cDatabase.ExecuteDataCell(strSorgu);

        }

        public bool ExistItems(long dItemRef)
        {
            bool isExist = false;

            // Existence is decided by loading every column of the matching rows and counting them;
            // any row at all gives true.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE LOGICALREF = " + dItemRef))
            {
                if (dt.Rows.Count > 0)
                {
                    isExist = true;
                }
            }

            return isExist;

        }

        public bool ExistItems(string strCode)
        {

            bool isExist = false;

            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.ITEMS + " WITH(NOLOCK) WHERE CODE = '" + SqlEscape(strCode) + "'"))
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
