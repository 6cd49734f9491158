/*
 * Reads firm, period, division, department, factory, warehouse, user and project rows from tables
 * named by cLogo. It returns them as DataTables, single values or bools. The two period-year
 * methods take no arguments and read cLogo.Firm and cLogo.Period instead, so those must be set
 * before calling them. Every other method builds its filter from its own parameters and runs it on
 * cDatabase.
 */
using System;
using System.Data;

namespace Connection.Model
{
    public class clsMain
    {
        private Connection.Controller.clsDataBase cDatabase;
        private Connection.Controller.clsLogo cLogo;
        /// <summary>
        /// Holds the last built query and is overwritten before each use.
        /// </summary>
        private string strSorgu = "";

        public clsMain(Connection.Controller.clsDataBase newDataBase, Connection.Controller.clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }

        /// <summary>
        ///  Şirketleri Listeleme
        /// </summary>
        /// <returns>Datatable</returns>
        public DataTable GetCapiFirmList()
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,NAME,TITLE FROM " + cLogo.CAPIFIRM + " WITH(NOLOCK) ORDER BY NR");
        }

        /// <summary>
        ///  Dönemleri Listeleme
        /// </summary>
        /// <param name="dFirmNo">Firma No</param>
        /// <returns>Datatable</returns>
        public DataTable GetCariPeriodList(int dFirmNo)
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,BEGDATE,ENDDATE FROM " + cLogo.CAPIPERIOD + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + " ORDER BY NR");
        }

        /// <summary>
        /// Bölümleri Listeleme
        /// </summary>
        /// <param name="dFirmNo">Firma No</param>
        /// <returns>Datatable</returns>
        public DataTable GetCapiDivList(int dFirmNo)
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,NAME FROM " + cLogo.CAPIDIV + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + " ORDER BY NR");
        }

        /// <summary>
        /// Departmanları Listeleme
        /// </summary>
        /// <param name="dFirmNo">Firma No</param>
        /// <returns>Datatable</returns>
        public DataTable GetCapiDeptList(int dFirmNo)
        {
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,NAME FROM " + cLogo.CAPIDEPT + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + " ORDER BY NR");
        }

        /// <summary>
        /// Geri Fabrikaları Listeleme
        /// </summary>
        /// <param name="dFirmNo">Firma No</param>
        /// <param name="dDivisNr">Boölüm No</param>
        /// <returns>Datatable</returns>
        public DataTable GetCapiFactoryList(int dFirmNo, int dDivisNr = 0)
        {
            // dDivisNr defaults to 0 and is always put in the filter. Omitting it therefore lists
            // only factories with DIVISNR = 0, not the factories of every division.
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,NAME FROM " + cLogo.CAPIFACTORY + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + " AND DIVISNR = " + Convert.ToString(dDivisNr) + " ORDER BY NR");
        }

        /// <summary>
        /// Depoları Listeleme
        /// </summary>
        /// <param name="dFirmNo">Firma No</param>
        /// <param name="dDivisNr">Boölüm No</param>
        /// <param name="dFactNr">Fabrika No</param>
        /// <returns>Datatable</returns>
        public DataTable GetCapiWhouseList(int dFirmNo, int dDivisNr = 0, int dFactNr = 0)
        {

            // The division and factory filters are dropped only when both numbers are 0, and that
            // branch has no ORDER BY. Division 2 with factory 0 still filters on FACTNR = 0.
            if (dDivisNr == 0 && dFactNr == 0)
                strSorgu = "SELECT LOGICALREF,NR,NAME,COSTGRP FROM " + cLogo.CAPIWHOUSE + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + "";
            else
                strSorgu = "SELECT LOGICALREF,NR,NAME,COSTGRP FROM " + cLogo.CAPIWHOUSE + " WITH(NOLOCK) WHERE FIRMNR = " + Convert.ToString(dFirmNo) + " AND DIVISNR = " + Convert.ToString(dDivisNr) + " AND FACTNR = " + Convert.ToString(dFactNr) + " ORDER BY NR";

            return cDatabase.ExecuteDataTable(strSorgu);

        }

        /// <summary>
        ///  Kullanıcıları listeleme
        /// </summary>
        /// <returns>Datatable</returns>
        public DataTable GetCapiUserList()
        {
            // Lists only users with BLOCKED = 0.
            return cDatabase.ExecuteDataTable("SELECT LOGICALREF,NR,NAME FROM " + cLogo.CAPIUSER + " WITH(NOLOCK) WHERE BLOCKED = 0 ORDER BY NR");
        }

        /// <summary>
        /// İlgili firmanın CAPIPERIOD bilgisindeki BEGDATE'in yılını geri döndürür.
        /// </summary>
        /// <returns>Integer</returns>
        public int GetCapiFirmPeriodBegYear()
        {
            // Takes the firm and period numbers from cLogo. YEAR() reduces BEGDATE to its year,
            // which Convert.ToInt32 then parses; a null cell gives 0.
            strSorgu =
            "SELECT \n" +
            "     YEAR(CAPIPERIOD.BEGDATE) BEG_YEAR\n" +
            " FROM \n" +
            "     " + cLogo.CAPIFIRM + " CAPIFIRM\n" +
            "     INNER JOIN " + cLogo.CAPIPERIOD + " CAPIPERIOD ON CAPIPERIOD.FIRMNR = CAPIFIRM.NR\n" +
            " WHERE \n" +
            "     CAPIFIRM.NR = " + Convert.ToString(cLogo.Firm) + "\n" +
            "     AND CAPIPERIOD.NR = " + Convert.ToString(cLogo.Period) + "";

            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));
        }

        /// <summary>
        /// İlgili firmanın CAPIPERIOD bilgisindeki END_DATE'in yılını geri döndürür.
        /// </summary>
        /// <returns>Integer</returns>
        public int GetCapiFirmPeriodEndYear()
        {

            // Uses the same join but reads ENDDATE. A period that starts in one year and ends in
            // the next returns a larger year here than GetCapiFirmPeriodBegYear does.
            strSorgu =
            "SELECT \n" +
            "     YEAR(CAPIPERIOD.ENDDATE) END_YEAR\n" +
            " FROM \n" +
            "     " + cLogo.CAPIFIRM + " CAPIFIRM\n" +
            "     INNER JOIN " + cLogo.CAPIPERIOD + " CAPIPERIOD ON CAPIPERIOD.FIRMNR = CAPIFIRM.NR\n" +
            " WHERE \n" +
            "     CAPIFIRM.NR = " + Convert.ToString(cLogo.Firm) + "\n" +
            "     AND CAPIPERIOD.NR = " + Convert.ToString(cLogo.Period) + "";

            return Convert.ToInt32(cDatabase.ExecuteDataCell(strSorgu));

        }

        /// <summary>
        /// İlgili firmanın Ad bilgisini geri döndürür.
        /// </summary>
        /// <returns>nChar</returns>
        public string GetCapiFirmName(int dFirmNo)
        {
            // Returns the cell text unconverted.
            return cDatabase.ExecuteDataCell("SELECT NAME FROM " + cLogo.CAPIFIRM + " WITH(NOLOCK) WHERE NR = " + dFirmNo + " ORDER BY NR");
        }

        public bool ExistProject(long dItemRef)
        {
            bool isExist = false;

            // Returns true when any PROJECT row has this reference.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.PROJECT + " WITH(NOLOCK) WHERE LOGICALREF = " + dItemRef))
            {
                if (dt.Rows.Count > 0)
                {
                    isExist = true;
                }
            }

            return isExist;

        }

        public bool ExistProject(string strCode)
        {

            bool isExist = false;

            // Quotes are doubled inline here, the same transformation SqlEscape performs in the
            // other model classes; a null code searches for CODE = ''.
            using (DataTable dt = cDatabase.ExecuteDataTable("SELECT * FROM " + cLogo.PROJECT + " WITH(NOLOCK) WHERE CODE = '" + (strCode == null ? null : strCode.Replace("'", "''")) + "'"))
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
