/*
 * Holds one value per column of a table record (table name given at construction) and fills every
 * unset value with a default before the record is used. The constructor stores the database and
 * the cLogo object in inherited fields. Set() then walks the columns in a fixed order, replacing
 * nulls with zero, empty string or one. A few values come from the database: warehouse cost groups
 * from the cLogo.CAPIWHOUSE table, and the payment and trading-group values from the cLogo.CLCARD
 * row chosen by CLIENTREF. Callers should therefore assign CLIENTREF, SOURCEINDEX and DESTINDEX
 * before calling Set(), and read GetError() when it returns false.
 */
#region Using Directives
using System;
using Connection.Controller;
#endregion

namespace Connection.Tables
{
	#region Fiche
	
	/// <summary>
	/// Each public property maps to a column. The class declares no other fields, so cDatabase,
	/// cLogo, TableName and Exceptions come from clsTableBase.
	/// </summary>
	public class clsStFiche : clsTableBase
	{
		
		#region ClassDeclaration
		/// <summary>
		/// Only stores its three arguments, so building the object runs no query; all database work
		/// waits until Set() is called.
		/// </summary>
		public clsStFiche(clsDataBase newDataBase, clsLogo newLogo, string newTableName)
		{
 		cDatabase = newDataBase;
 		cLogo = newLogo;
		TableName = newTableName;
		}
        #endregion

		#region Properties
		/// <summary>
		/// Properties typed object can stay null until Set() fills them, which lets "never
		/// assigned" differ from an explicit zero. GRPCODE, TRCODE, IOCODE, FICHENO, DATE_, FTIME,
		/// SHIPDATE and APPROVEDATE get no default in Set() and keep whatever the caller gives
		/// them.
		/// </summary>
		public object GRPCODE { get; set; }
 
		public object TRCODE { get; set; }
 
		public object IOCODE { get; set; }
 
		public string FICHENO { get; set; }
 
		public string DATE_ { get; set; }
 
		public int FTIME { get; set; }
 
		public string DOCODE { get; set; }
 
		public string INVNO { get; set; }
 
		public string SPECODE { get; set; }
 
		public string CYPHCODE { get; set; }
 
		public int INVOICEREF { get; set; }
 
		public int CLIENTREF { get; set; }
 
		public int RECVREF { get; set; }
 
		public int ACCOUNTREF { get; set; }
 
		public int CENTERREF { get; set; }
 
		public int PRODORDERREF { get; set; }
 
		public string PORDERFICHENO { get; set; }
 
		public object SOURCETYPE { get; set; }
 
		public object SOURCEINDEX { get; set; }
 
		public int SOURCEWSREF { get; set; }
 
		public int SOURCEPOLNREF { get; set; }
 
		public object SOURCECOSTGRP { get; set; }
 
		public object DESTTYPE { get; set; }
 
		public object DESTINDEX { get; set; }
 
		public int DESTWSREF { get; set; }
 
		public int DESTPOLNREF { get; set; }
 
		public object DESTCOSTGRP { get; set; }
 
		public object FACTORYNR { get; set; }
 
		public object BRANCH { get; set; }
 
		public object DEPARTMENT { get; set; }
 
		public object COMPBRANCH { get; set; }
 
		public object COMPDEPARTMENT { get; set; }
 
		public object COMPFACTORY { get; set; }
 
		public object PRODSTAT { get; set; }
 
		public object DEVIR { get; set; }
 
		public object CANCELLED { get; set; }
 
		public object BILLED { get; set; }
 
		public object ACCOUNTED { get; set; }
 
		public object UPDCURR { get; set; }
 
		public object INUSE { get; set; }
 
		public object INVKIND { get; set; }
 
		public object ADDDISCOUNTS { get; set; }
 
		public object TOTALDISCOUNTS { get; set; }
 
		public object TOTALDISCOUNTED { get; set; }
 
		public object ADDEXPENSES { get; set; }
 
		public object TOTALEXPENSES { get; set; }
 
		public object TOTALDEPOZITO { get; set; }
 
		public object TOTALPROMOTIONS { get; set; }
 
		public object TOTALVAT { get; set; }
 
		public object GROSSTOTAL { get; set; }
 
		public object NETTOTAL { get; set; }
 
		public string GENEXP1 { get; set; }
 
		public string GENEXP2 { get; set; }
 
		public string GENEXP3 { get; set; }
 
		public string GENEXP4 { get; set; }
 
		public object REPORTRATE { get; set; }
 
		public object REPORTNET { get; set; }
 
		public int EXTENREF { get; set; }
 
		public int PAYDEFREF { get; set; }
 
		public object PRINTCNT { get; set; }
 
		public object FICHECNT { get; set; }
 
		public int ACCFICHEREF { get; set; }
 
		public object CAPIBLOCK_CREATEDBY { get; set; }
 
		public string CAPIBLOCK_CREADEDDATE { get; set; }
 
		public object CAPIBLOCK_CREATEDHOUR { get; set; }
 
		public object CAPIBLOCK_CREATEDMIN { get; set; }
 
		public object CAPIBLOCK_CREATEDSEC { get; set; }
 
		public object CAPIBLOCK_MODIFIEDBY { get; set; }
 
		public string CAPIBLOCK_MODIFIEDDATE { get; set; }
 
		public object CAPIBLOCK_MODIFIEDHOUR { get; set; }
 
		public object CAPIBLOCK_MODIFIEDMIN { get; set; }
 
		public object CAPIBLOCK_MODIFIEDSEC { get; set; }
 
		public int SALESMANREF { get; set; }
 
		public object CANCELLEDACC { get; set; }
 
		public string SHPTYPCOD { get; set; }
 
		public string SHPAGNCOD { get; set; }
 
		public string TRACKNR { get; set; }
 
		public object GENEXCTYP { get; set; }
 
		public object LINEEXCTYP { get; set; }
 
		public string TRADINGGRP { get; set; }
 
		public object TEXTINC { get; set; }
 
		public object SITEID { get; set; }
 
		public object RECSTATUS { get; set; }
 
		public int ORGLOGICREF { get; set; }
 
		public int WFSTATUS { get; set; }
 
		public int SHIPINFOREF { get; set; }
 
		public int DISTORDERREF { get; set; }
 
		public object SENDCNT { get; set; }
 
		public object DLVCLIENT { get; set; }
 
		public string DOCTRACKINGNR { get; set; }
 
		public object ADDTAXCALC { get; set; }
 
		public object TOTALADDTAX { get; set; }
 
		public string UGIRTRACKINGNO { get; set; }
 
		public int QPRODFCREF { get; set; }
 
		public int VAACCREF { get; set; }
 
		public int VACENTERREF { get; set; }
 
		public string ORGLOGOID { get; set; }
 
		public object FROMEXIM { get; set; }
 
		public string FRGTYPCOD { get; set; }
 
		public object TRCURR { get; set; }
 
		public object TRRATE { get; set; }
 
		public object TRNET { get; set; }
 
		public int EXIMWHFCREF { get; set; }
 
		public object EXIMFCTYPE { get; set; }
 
		public int MAINSTFCREF { get; set; }
 
		public object FROMORDWITHPAY { get; set; }
 
		public int PROJECTREF { get; set; }
 
		public int WFLOWCRDREF { get; set; }
 
		public object STATUS { get; set; }
 
		public object UPDTRCURR { get; set; }
 
		public object TOTALEXADDTAX { get; set; }
 
		public object AFFECTCOLLATRL { get; set; }
 
		public object DEDUCTIONPART1 { get; set; }
 
		public object DEDUCTIONPART2 { get; set; }
 
		public object GRPFIRMTRANS { get; set; }
 
		public object AFFECTRISK { get; set; }
 
		public object DISPSTATUS { get; set; }
 
		public object APPROVE { get; set; }
 
		public string APPROVEDATE { get; set; }
 
		public object CANTCREDEDUCT { get; set; }
 
		public string SHIPDATE { get; set; }
 
		public int SHIPTIME { get; set; }
 
		public object ENTRUSTDEVIR { get; set; }
 
		public int RELTRANSFCREF { get; set; }
 
		public object FROMTRANSFER { get; set; }
 
		public int COMPINVREF { get; set; }
 
		public object TOTALSERVICES { get; set; }
 
		public int COMPSTFCREF { get; set; }
 
		public string GUID { get; set; }
 
		public string GLOBALID { get; set; }
                
        #endregion

		#region Methods
		/// <summary>
		/// Returns true only when every default step runs without an exception. A throw at any step
		/// stops the remaining steps, but values already filled stay filled, so a failed call can
		/// leave the record partly defaulted.
		/// </summary>
		public bool Set()
        {
			bool returnValue = false;
			try
			{
                // String columns default to the empty string, never to null.
                if (DOCODE == null) DOCODE = "";
                if (INVNO == null) INVNO = "";
                if (SPECODE == null) SPECODE = "";
                if (CYPHCODE == null) CYPHCODE = "";
                // INVOICEREF and the other int properties cannot hold null, so checks like this
                // leave them unchanged. An int that was never assigned is already 0.
                if (INVOICEREF == null) INVOICEREF = 0;
                if (CLIENTREF == null) CLIENTREF = 0;
                if (RECVREF == null) RECVREF = 0;
                if (ACCOUNTREF == null) ACCOUNTREF = 0;
                if (CENTERREF == null) CENTERREF = 0;
                if (PRODORDERREF == null) PRODORDERREF = 0;
                if (PORDERFICHENO == null) PORDERFICHENO = "";
                // Assigning 0 to an object property stores a boxed int.
                if (SOURCETYPE == null) SOURCETYPE = 0;
                if (SOURCEINDEX == null) SOURCEINDEX = 0;
                if (SOURCEWSREF == null) SOURCEWSREF = 0;
                if (SOURCEPOLNREF == null) SOURCEPOLNREF = 0;
                // By this point SOURCEINDEX is 0 if it had been null, so the lookup runs whenever
                // SOURCECOSTGRP is still null. It reads COSTGRP for warehouse number SOURCEINDEX
                // within firm cLogo.Firm. This step sits outside any inner try, so a query or
                // conversion error makes Set() return false.
                if (SOURCEINDEX != null) if (SOURCECOSTGRP == null) SOURCECOSTGRP = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT COSTGRP FROM " + cLogo.CAPIWHOUSE + " WHERE FIRMNR = " + cLogo.Firm + " AND NR = " + SOURCEINDEX.ToString()));
                if (DESTTYPE == null) DESTTYPE = 0;
                if (DESTINDEX == null) DESTINDEX = 0;
                if (DESTWSREF == null) DESTWSREF = 0;
                if (DESTPOLNREF == null) DESTPOLNREF = 0;
                // Mirrors the source lookup for the destination warehouse, using DESTINDEX after
                // it has been defaulted.
                if (DESTINDEX != null) if (DESTCOSTGRP == null) DESTCOSTGRP = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT COSTGRP FROM " + cLogo.CAPIWHOUSE + " WHERE FIRMNR = " + cLogo.Firm + " AND NR = " + DESTINDEX.ToString()));
                if (FACTORYNR == null) FACTORYNR = 0;
                if (BRANCH == null) BRANCH = 0;
                if (DEPARTMENT == null) DEPARTMENT = 0;
                if (COMPBRANCH == null) COMPBRANCH = 0;
                if (COMPDEPARTMENT == null) COMPDEPARTMENT = 0;
                if (COMPFACTORY == null) COMPFACTORY = 0;
                if (PRODSTAT == null) PRODSTAT = 0;
                if (DEVIR == null) DEVIR = 0;
                if (CANCELLED == null) CANCELLED = 0;
                if (BILLED == null) BILLED = 0;
                if (ACCOUNTED == null) ACCOUNTED = 0;
                if (UPDCURR == null) UPDCURR = 0;
                if (INUSE == null) INUSE = 0;
                if (INVKIND == null) INVKIND = 0;
                if (ADDDISCOUNTS == null) ADDDISCOUNTS = 0;
                if (TOTALDISCOUNTS == null) TOTALDISCOUNTS = 0;
                if (TOTALDISCOUNTED == null) TOTALDISCOUNTED = 0;
                if (ADDEXPENSES == null) ADDEXPENSES = 0;
                if (TOTALEXPENSES == null) TOTALEXPENSES = 0;
                if (TOTALDEPOZITO == null) TOTALDEPOZITO = 0;
                if (TOTALPROMOTIONS == null) TOTALPROMOTIONS = 0;
                if (TOTALVAT == null) TOTALVAT = 0;
                if (GROSSTOTAL == null) GROSSTOTAL = 0;
                if (NETTOTAL == null) NETTOTAL = 0;
                if (GENEXP1 == null) GENEXP1 = "";
                if (GENEXP2 == null) GENEXP2 = "";
                if (GENEXP3 == null) GENEXP3 = "";
                if (GENEXP4 == null) GENEXP4 = "";
                // REPORTRATE defaults to 1, not 0, unlike the other numeric totals around it.
                if (REPORTRATE == null) REPORTRATE = 1;
                if (REPORTNET == null) REPORTNET = 0;
                if (EXTENREF == null) EXTENREF = 0;
                // This try keeps a failed payment lookup from aborting Set(). Any exception here
                // only zeroes PAYDEFREF.
                try
                {
                    // Runs only while PAYDEFREF is 0. It takes PAYMENTREF from the cLogo.CLCARD
                    // row whose LOGICALREF equals CLIENTREF. For example, CLIENTREF 57 queries
                    // LOGICALREF = 57, and an unassigned CLIENTREF queries LOGICALREF = 0.
                    if (PAYDEFREF == 0) PAYDEFREF = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT PAYMENTREF FROM  " + cLogo.CLCARD + " WHERE LOGICALREF = " + CLIENTREF.ToString()));
                 }
                catch
                {
                    // An exception from either the query or the conversion lands here.
                    PAYDEFREF = 0;
                }
                if (PRINTCNT == null) PRINTCNT = 0;
                if (FICHECNT == null) FICHECNT = 0;
                if (ACCFICHEREF == null) ACCFICHEREF = 0;
                if (CAPIBLOCK_CREATEDBY == null) CAPIBLOCK_CREATEDBY = 0;
                // Every part of the creation time comes from one clock read, so date, hour, minute
                // and second tell the same moment. Hour, minute and second are stored as strings.
                System.DateTime dtNow = System.DateTime.Now;
                if (CAPIBLOCK_CREADEDDATE == null) CAPIBLOCK_CREADEDDATE = cDatabase.ConvertToDateTime(dtNow, "-");
                if (CAPIBLOCK_CREATEDHOUR == null) CAPIBLOCK_CREATEDHOUR = dtNow.Hour.ToString();
                if (CAPIBLOCK_CREATEDMIN == null) CAPIBLOCK_CREATEDMIN = dtNow.Minute.ToString();
                if (CAPIBLOCK_CREATEDSEC == null) CAPIBLOCK_CREATEDSEC = dtNow.Second.ToString();
                if (CAPIBLOCK_MODIFIEDBY == null) CAPIBLOCK_MODIFIEDBY = 0;
                // The modification stamp reuses dtNow and the same formatting as the creation
                // stamp, so a newly defaulted record shows identical created and modified times.
                if (CAPIBLOCK_MODIFIEDDATE == null) CAPIBLOCK_MODIFIEDDATE = cDatabase.ConvertToDateTime(dtNow, "-");
                if (CAPIBLOCK_MODIFIEDHOUR == null) CAPIBLOCK_MODIFIEDHOUR = dtNow.Hour.ToString();
                if (CAPIBLOCK_MODIFIEDMIN == null) CAPIBLOCK_MODIFIEDMIN = dtNow.Minute.ToString();
                if (CAPIBLOCK_MODIFIEDSEC == null) CAPIBLOCK_MODIFIEDSEC = dtNow.Second.ToString();
                if (SALESMANREF == null) SALESMANREF = 0;
                if (CANCELLEDACC == null) CANCELLEDACC = 0;
                if (SHPTYPCOD == null) SHPTYPCOD = "";
                if (SHPAGNCOD == null) SHPAGNCOD = "";
                if (TRACKNR == null) TRACKNR = "";
                // GENEXCTYP defaults to 1, while LINEEXCTYP on the next line defaults to 0.
                if (GENEXCTYP == null) GENEXCTYP = 1;
                if (LINEEXCTYP == null) LINEEXCTYP = 0;
                try
                {
                    // MAX over the matching rows gives one row even when no client matches; ISNULL
                    // then turns that NULL into ''. An unknown CLIENTREF therefore yields an empty
                    // string rather than an error.
                    if (TRADINGGRP == null) TRADINGGRP = cDatabase.ExecuteDataCell("SELECT ISNULL(MAX(TRADINGGRP),'') FROM  " + cLogo.CLCARD + " WHERE LOGICALREF = " + CLIENTREF.ToString());
                }
                catch
                {
                    // Any exception from the lookup leaves an empty trading group and lets Set()
                    // carry on.
                    TRADINGGRP = "";
                }
                if (TEXTINC == null) TEXTINC = 0;
                if (SITEID == null) SITEID = 0;
                // RECSTATUS defaults to 1, another of the few non-zero defaults.
                if (RECSTATUS == null) RECSTATUS = 1;
                if (ORGLOGICREF == null) ORGLOGICREF = 0; 
                if (WFSTATUS == null) WFSTATUS = 0;
                if (SHIPINFOREF == null) SHIPINFOREF = 0;
                if (DISTORDERREF == null) DISTORDERREF = 0;
                if (SENDCNT == null) SENDCNT = 0;
                if (DLVCLIENT == null) DLVCLIENT = 0;
                if (DOCTRACKINGNR == null) DOCTRACKINGNR = "";
                if (ADDTAXCALC == null) ADDTAXCALC = 0;
                if (TOTALADDTAX == null) TOTALADDTAX = 0;
                if (UGIRTRACKINGNO == null) UGIRTRACKINGNO = "";
                if (QPRODFCREF == null) QPRODFCREF = 0;
                if (VAACCREF == null) VAACCREF = 0;
                if (VACENTERREF == null) VACENTERREF = 0;
                if (ORGLOGOID == null) ORGLOGOID = "";
                if (FROMEXIM == null) FROMEXIM = 0;
                if (FRGTYPCOD == null) FRGTYPCOD = "";
                if (TRCURR == null) TRCURR = 0;
                if (TRRATE == null) TRRATE = 0;
                if (TRNET == null) TRNET = 0;
                if (EXIMWHFCREF == null) EXIMWHFCREF = 0;
                if (EXIMFCTYPE == null) EXIMFCTYPE = 0;
                if (MAINSTFCREF == null) MAINSTFCREF = 0;
                if (FROMORDWITHPAY == null) FROMORDWITHPAY = 0;
                if (PROJECTREF == null) PROJECTREF = 0;
                if (WFLOWCRDREF == null) WFLOWCRDREF = 0;
                if (STATUS == null) STATUS = 0;
                if (UPDTRCURR == null) UPDTRCURR = 0;
                if (TOTALEXADDTAX == null) TOTALEXADDTAX = 0;
                if (AFFECTCOLLATRL == null) AFFECTCOLLATRL = 0;
                if (DEDUCTIONPART1 == null) DEDUCTIONPART1 = 0;
                if (DEDUCTIONPART2 == null) DEDUCTIONPART2 = 0;
                if (GRPFIRMTRANS == null) GRPFIRMTRANS = 0;
                if (AFFECTRISK == null) AFFECTRISK = 0;
                if (DISPSTATUS == null) DISPSTATUS = 0;
                if (APPROVE == null) APPROVE = 0;
                if (CANTCREDEDUCT == null) CANTCREDEDUCT = 0;
                if (SHIPTIME == null) SHIPTIME = 0;
                if (ENTRUSTDEVIR == null) ENTRUSTDEVIR = 0;
                if (RELTRANSFCREF == null) RELTRANSFCREF = 0;
                if (FROMTRANSFER == null) FROMTRANSFER = 0;
                if (COMPINVREF == null) COMPINVREF = 0;
                if (TOTALSERVICES == null) TOTALSERVICES = 0;
                if (COMPSTFCREF == null) COMPSTFCREF = 0;
                // GUID and GLOBALID are only set to empty strings here; no identifier is
                // generated.
                if (GUID == null) GUID = "";
                if (GLOBALID == null) GLOBALID = "";

			// Reached only after every default above has been applied.
			returnValue = true; }
			catch(Exception err)
			{
				// Only the message text is kept; the exception object itself is discarded.
				Exceptions = err.Message;
				returnValue = false;
			}                 
			return returnValue;
		}	
		
		/// <summary>
		/// Returns the message saved by the last failed Set(), so read it right after Set() returns
		/// false.
		/// </summary>
		public string GetError()
		{
			return Exceptions;
		}				
		#endregion
	}
	#endregion

}
