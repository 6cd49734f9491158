/*
 * Holds the column values of one stock transaction line as properties, and Set replaces every
 * value the caller left unset with a default, looking some defaults up in the database. The
 * constructor stores the database access object, the logo context and the table name in inherited
 * fields, and Set uses the first two for its queries. Set reads IOCODE, LINETYPE, TRCODE,
 * STOCKREF, UOMREF, AMOUNT, SOURCEINDEX, DESTINDEX and DATE_, so the caller should assign these
 * before calling it. Set reports failure by returning false and keeping the exception message,
 * which GetError returns.
 */
using System;

namespace Connection.Tables
{
    /// <summary>
    /// Properties typed int can never be null, so 0 counts as "not given" for them. Properties
    /// typed object or string use null for "not given", and Set only replaces them while they are
    /// still null.
    /// </summary>
    public class clsStLine : clsTableBase
    {
        /// <summary>
        /// Only stores the three arguments in the inherited fields. Nothing is checked here; a null
        /// database object shows up later as a failed Set, because Set always queries the warehouse
        /// table through it.
        /// </summary>
        public clsStLine(Controller.clsDataBase newDataBase, Controller.clsLogo newLogo, string newTableName)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
            TableName = newTableName;
        }

        /// <summary>
        /// Item or service key. Set uses it to read conversion factors and the VAT rate, and it
        /// stays 0 if the caller never assigns it.
        /// </summary>
        public int STOCKREF { get; set; }
        /// <summary>
        /// Compared with 0 and 4 after Set has defaulted it to 0. The UINFO branches compare its
        /// text with "0", so a boxed int 0 and the string "0" both match.
        /// </summary>
        public object LINETYPE { get; set; }
        public int PREVLINEREF { get; set; }
        public object PREVLINENO { get; set; }
        public object DETLINE { get; set; }
        public object TRCODE { get; set; }
        /// <summary>
        /// Kept as text. When null, Set fills it with today's date built by ConvertToDate with a
        /// "-" separator. Set later parses it with Convert.ToDateTime under the current culture, so
        /// a caller-supplied value must parse that way or Set fails.
        /// </summary>
        public string DATE_ { get; set; }
        public int FTIME { get; set; }
        public object GLOBTRANS { get; set; }
        public object CALCTYPE { get; set; }
        public int PRODORDERREF { get; set; }
        public object SOURCETYPE { get; set; }
        public object SOURCEINDEX { get; set; }
        public object SOURCECOSTGRP { get; set; }
        public int SOURCEWSREF { get; set; }
        public int SOURCEPOLNREF { get; set; }
        public object DESTTYPE { get; set; }
        public object DESTINDEX { get; set; }
        public object DESTCOSTGRP { get; set; }
        public int DESTWSREF { get; set; }
        public int DESTPOLNREF { get; set; }
        public object FACTORYNR { get; set; }
        /// <summary>
        /// Only the values 1, 2, 3 and 4 (matched by their text) lead Set to compute UINFO1 and
        /// UINFO2. Any other value, including the default 0, leaves both as the caller set them,
        /// which may be null.
        /// </summary>
        public object IOCODE { get; set; }
        public int STFICHEREF { get; set; }
        public object STFICHELNNO { get; set; }
        public int INVOICEREF { get; set; }
        public object INVOICELNNO { get; set; }
        public int CLIENTREF { get; set; }
        public int ORDTRANSREF { get; set; }
        public int ORDFICHEREF { get; set; }
        public int CENTERREF { get; set; }
        public int ACCOUNTREF { get; set; }
        public int VATACCREF { get; set; }
        public int VATCENTERREF { get; set; }
        public int PRACCREF { get; set; }
        public int PRCENTERREF { get; set; }
        public int PRVATACCREF { get; set; }
        public int PRVATCENREF { get; set; }
        public int PROMREF { get; set; }
        public int PAYDEFREF { get; set; }
        public string SPECODE { get; set; }
        public string DELVRYCODE { get; set; }
        public object AMOUNT { get; set; }
        public object PRICE { get; set; }
        public object TOTAL { get; set; }
        public object PRCURR { get; set; }
        public object PRPRICE { get; set; }
        public object TRCURR { get; set; }
        public object TRRATE { get; set; }
        public object REPORTRATE { get; set; }
        public object DISTCOST { get; set; }
        public object DISTDISC { get; set; }
        public object DISTEXP { get; set; }
        public object DISTPROM { get; set; }
        public object DISCPER { get; set; }
        public string LINEEXP { get; set; }
        public int UOMREF { get; set; }
        /// <summary>
        /// When it is 0, Set fills it from the unit row whose LOGICALREF equals UOMREF. If that
        /// lookup fails, it stays 0.
        /// </summary>
        public int USREF { get; set; }
        /// <summary>
        /// UINFO1 and UINFO2 are derived from IOCODE, LINETYPE, AMOUNT and the item conversion
        /// factors. UINFO3 to UINFO8 simply default to 0.
        /// </summary>
        public object UINFO1 { get; set; }
        public object UINFO2 { get; set; }
        public object UINFO3 { get; set; }
        public object UINFO4 { get; set; }
        public object UINFO5 { get; set; }
        public object UINFO6 { get; set; }
        public object UINFO7 { get; set; }
        public object UINFO8 { get; set; }
        public object PLNAMOUNT { get; set; }
        public object VATINC { get; set; }
        /// <summary>
        /// Unlike the other properties, Set can overwrite this even when the caller has set it,
        /// depending on TRCODE and LINETYPE.
        /// </summary>
        public object VAT { get; set; }
        public object VATAMNT { get; set; }
        public object VATMATRAH { get; set; }
        public int BILLEDITEM { get; set; }
        public object BILLED { get; set; }
        public object CPSTFLAG { get; set; }
        public object RETCOSTTYPE { get; set; }
        public int SOURCELINK { get; set; }
        public object RETCOST { get; set; }
        public object RETCOSTCURR { get; set; }
        public object OUTCOST { get; set; }
        public object OUTCOSTCURR { get; set; }
        public object RETAMOUNT { get; set; }
        public int FAREGREF { get; set; }
        public object FAATTRIB { get; set; }
        public object CANCELLED { get; set; }
        public object LINENET { get; set; }
        public object DISTADDEXP { get; set; }
        public int FADACCREF { get; set; }
        public int FADCENTERREF { get; set; }
        public int FARACCREF { get; set; }
        public int FARCENTERREF { get; set; }
        public object DIFFPRICE { get; set; }
        public object DIFFPRCOST { get; set; }
        public object DECPRDIFF { get; set; }
        public object LPRODSTAT { get; set; }
        public object PRDEXPTOTAL { get; set; }
        public object DIFFREPPRICE { get; set; }
        public object DIFFPRCRCOST { get; set; }
        public int SALESMANREF { get; set; }
        public int FAPLACCREF { get; set; }
        public int FAPLCENTERREF { get; set; }
        public string OUTPUTIDCODE { get; set; }
        public int DREF { get; set; }
        public object COSTRATE { get; set; }
        public object XPRICEUPD { get; set; }
        public object XPRICE { get; set; }
        public object XREPRATE { get; set; }
        public object DISTCOEF { get; set; }
        public object TRANSQCOK { get; set; }
        public object SITEID { get; set; }
        public object RECSTATUS { get; set; }
        public int ORGLOGICREF { get; set; }
        public int WFSTATUS { get; set; }
        public int POLINEREF { get; set; }
        public int PLNSTTRANSREF { get; set; }
        public object NETDISCFLAG { get; set; }
        public object NETDISCPERC { get; set; }
        public object NETDISCAMNT { get; set; }
        public object VATCALCDIFF { get; set; }
        public int CONDITIONREF { get; set; }
        public int DISTORDERREF { get; set; }
        public int DISTORDLINEREF { get; set; }
        public int CAMPAIGNREFS1 { get; set; }
        public int CAMPAIGNREFS2 { get; set; }
        public int CAMPAIGNREFS3 { get; set; }
        public int CAMPAIGNREFS4 { get; set; }
        public int CAMPAIGNREFS5 { get; set; }
        public int POINTCAMPREF { get; set; }
        public object CAMPPOINT { get; set; }
        public int PROMCLASITEMREF { get; set; }
        public int CMPGLINEREF { get; set; }
        public int PLNSTTRANSPERNR { get; set; }
        public object PORDCLSPLNAMNT { get; set; }
        public object VENDCOMM { get; set; }
        public object PREVIOUSOUTCOST { get; set; }
        public int COSTOFSALEACCREF { get; set; }
        public int PURCHACCREF { get; set; }
        public int COSTOFSALECNTREF { get; set; }
        public int PURCHCENTREF { get; set; }
        public object PREVOUTCOSTCURR { get; set; }
        public object ABVATAMOUNT { get; set; }
        public object ABVATSTATUS { get; set; }
        public object PRRATE { get; set; }
        public object ADDTAXRATE { get; set; }
        public object ADDTAXCONVFACT { get; set; }
        public object ADDTAXAMOUNT { get; set; }
        public object ADDTAXPRCOST { get; set; }
        public object ADDTAXRETCOST { get; set; }
        public object ADDTAXRETCOSTCURR { get; set; }
        public object GROSSUINFO1 { get; set; }
        public object GROSSUINFO2 { get; set; }
        public object ADDTAXPRCOSTCURR { get; set; }
        public int ADDTAXACCREF { get; set; }
        public int ADDTAXCENTERREF { get; set; }
        public object ADDTAXAMNTISUPD { get; set; }
        public object INFIDX { get; set; }
        public int ADDTAXCOSACCREF { get; set; }
        public int ADDTAXCOSCNTREF { get; set; }
        public object PREVIOUSATAXPRCOST { get; set; }
        public object PREVATAXPRCOSTCURR { get; set; }
        public object PRDORDTOTCOEF { get; set; }
        public object DEMPEGGEDAMNT { get; set; }
        public object STDUNITCOST { get; set; }
        public object STDRPUNITCOST { get; set; }
        public int COSTDIFFACCREF { get; set; }
        public int COSTDIFFCENREF { get; set; }
        public object TEXTINC { get; set; }
        public object ADDTAXDISCAMOUNT { get; set; }
        public string ORGLOGOID { get; set; }
        public string EXIMFICHENO { get; set; }
        public object EXIMFCTYPE { get; set; }
        public object TRANSEXPLINE { get; set; }
        public object INSEXPLINE { get; set; }
        public int EXIMWHFCREF { get; set; }
        public int EXIMWHLNREF { get; set; }
        public int EXIMFILEREF { get; set; }
        public object EXIMPROCNR { get; set; }
        public object EISRVDSTTYP { get; set; }
        public int MAINSTLNREF { get; set; }
        public object MADEOFSHRED { get; set; }
        public object FROMORDWITHPAY { get; set; }
        public int PROJECTREF { get; set; }
        public object STATUS { get; set; }
        public object DORESERVE { get; set; }
        public int POINTCAMPREFS1 { get; set; }
        public int POINTCAMPREFS2 { get; set; }
        public int POINTCAMPREFS3 { get; set; }
        public int POINTCAMPREFS4 { get; set; }
        public object CAMPPOINTS1 { get; set; }
        public object CAMPPOINTS2 { get; set; }
        public object CAMPPOINTS3 { get; set; }
        public object CAMPPOINTS4 { get; set; }
        public int CMPGLINEREFS1 { get; set; }
        public int CMPGLINEREFS2 { get; set; }
        public int CMPGLINEREFS3 { get; set; }
        public int CMPGLINEREFS4 { get; set; }
        public int PRCLISTREF { get; set; }
        public object PORDSYMOUTLN { get; set; }
        /// <summary>
        /// MONTH_ and YEAR_ are derived from DATE_ when null, so they follow DATE_ only if the
        /// caller leaves them unset.
        /// </summary>
        public object MONTH_ { get; set; }
        public object YEAR_ { get; set; }
        public object EXADDTAXRATE { get; set; }
        public object EXADDTAXCONVF { get; set; }
        public int EXADDTAXAREF { get; set; }
        public int EXADDTAXCREF { get; set; }
        public int OTHRADDTAXAREF { get; set; }
        public int OTHRADDTAXCREF { get; set; }
        public object EXADDTAXAMNT { get; set; }
        public object AFFECTCOLLATRL { get; set; }
        public object ALTPROMFLAG { get; set; }
        public object EIDISTFLNNR { get; set; }
        public object EXIMTYPE { get; set; }
        public int VARIANTREF { get; set; }
        public object CANDEDUCT { get; set; }
        public object OUTREMAMNT { get; set; }
        public object OUTREMCOST { get; set; }
        public object OUTREMCOSTCURR { get; set; }
        public int REFLVATACCREF { get; set; }
        public int REFLVATOTHACCREF { get; set; }
        public int PARENTLNREF { get; set; }
        public object AFFECTRISK { get; set; }
        public object INEFFECTIVECOST { get; set; }
        public object ADDTAXVATMATRAH { get; set; }
        public int REFLACCREF { get; set; }
        public int REFLOTHACCREF { get; set; }
        public int CAMPPAYDEFREF { get; set; }
        public string FAREGBINDDATE { get; set; }
        public int RELTRANSLNREF { get; set; }
        public object FROMTRANSFER { get; set; }
        public int COSCNTREFUFRS { get; set; }
        public int COSACCREFUFRS { get; set; }
        public object PROUTCOSTCRUFRSDIFF { get; set; }
        public object PROUTCOSTUFRSDIFF { get; set; }
        public object COSTDISTREPPRICEUFRS { get; set; }
        public object COSTDISTPRICEUFRS { get; set; }
        public int PURCHCENTREFUFRS { get; set; }
        public int PURCHACCREFUFRS { get; set; }
        public object UNDERDEDUCTLIMIT { get; set; }
        public int OFFERREF { get; set; }
        public string SPECODE2 { get; set; }
        public string VATEXCEPTREASON { get; set; }
        public int OFFTRANSREF { get; set; }
        public object DEDUCTIONPART1 { get; set; }
        public string GLOBALID { get; set; }
        public string GUID { get; set; }
        public object DEDUCTIONPART2 { get; set; }
        public object OUTCOSTCURRUFRS { get; set; }
        public object OUTCOSTUFRS { get; set; }
        public object DIFFPRCRCOSTUFRS { get; set; }
        public object DIFFPRCOSTUFRS { get; set; }
        public object COSTDISTREPPRICE { get; set; }
        public object COSTDISTPRICE { get; set; }
        public object DIFFREPPRICEUFRS { get; set; }
        public object DIFFPRICEUFRS { get; set; }
        public object RETCOSTUFRS { get; set; }
        public object ADJREPPRICEUFRS { get; set; }
        public object ADJPRICEUFRS { get; set; }
        public object ADJPRCRCOSTUFRS { get; set; }
        public object ADJPRCOSTUFRS { get; set; }
        public object OUTREMCOSTUFRS { get; set; }
        public object RETCOSTCURRUFRS { get; set; }
        public object INFIDXUFRS { get; set; }
        public object OUTREMCOSTCURRUFRS { get; set; }

        /// <summary>
        /// Walks the columns in declaration order and gives each unset one its default. Most
        /// defaults are 0, strings become "", and a few are read from the warehouse, unit, item or
        /// service tables. Order matters: LINETYPE, IOCODE, SOURCEINDEX, DESTINDEX and DATE_ get
        /// their defaults before the steps that read them. Returns true when every step completes,
        /// and false on the first exception.
        /// </summary>
        public bool Set()
        {
            // Assigned in both the try and the catch, so one return at the end covers both
            // outcomes.
            bool flag;
            try
            {
                // These int checks have empty bodies, so int properties keep whatever value they
                // hold, including 0.
                if (STOCKREF == 0) { }
                // Must come before the UINFO and VAT branches, which call ToString and
                // Convert.ToInt32 on LINETYPE. A null there would throw or be read as 0.
                if (LINETYPE == null) LINETYPE = 0;
                if (PREVLINEREF == 0) { }
                if (PREVLINENO == null) PREVLINENO = 0;
                if (DETLINE == null) DETLINE = 0;
                if (TRCODE == null) TRCODE = 0;
                // Must come before the MONTH_ and YEAR_ steps, which parse this value. With DATE_
                // unset, those two take today's month and year.
                if (DATE_ == null) DATE_ = cDatabase.ConvertToDate(DateTime.Today, "-");
                if (FTIME == 0) { }
                if (GLOBTRANS == null) GLOBTRANS = 0;
                if (CALCTYPE == null) CALCTYPE = 0;
                if (PRODORDERREF == 0) { }
                if (SOURCETYPE == null) SOURCETYPE = 0;
                // Because SOURCEINDEX is made non-null here, the test on the next line is always
                // true, and a null SOURCECOSTGRP is always looked up.
                if (SOURCEINDEX == null) SOURCEINDEX = 0;
                // Reads COSTGRP from the warehouse table for the current firm where NR equals
                // SOURCEINDEX. For example, SOURCEINDEX 0 queries NR = 0. This step has no local
                // catch, so a failing query aborts all of Set.
                if (SOURCEINDEX != null && SOURCECOSTGRP == null) SOURCECOSTGRP = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT COSTGRP FROM " + cLogo.CAPIWHOUSE + " WHERE FIRMNR = " + cLogo.Firm + " AND NR = " + SOURCEINDEX));
                if (SOURCEWSREF == 0) { }
                if (SOURCEPOLNREF == 0) { }
                if (DESTTYPE == null) DESTTYPE = 0;
                if (DESTINDEX == null) DESTINDEX = 0;
                // The same lookup as for the source side, keyed by DESTINDEX, with the same rule
                // that a failure aborts Set.
                if (DESTINDEX != null && DESTCOSTGRP == null) DESTCOSTGRP = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT COSTGRP FROM " + cLogo.CAPIWHOUSE + " WHERE FIRMNR = " + cLogo.Firm + " AND NR = " + DESTINDEX));
                if (DESTWSREF == 0) { }
                if (DESTPOLNREF == 0) { }
                if (FACTORYNR == null) FACTORYNR = 0;
                // With this default of 0, neither UINFO branch below runs unless the caller set
                // IOCODE.
                if (IOCODE == null) IOCODE = 0;
                if (STFICHEREF == 0) { }
                if (STFICHELNNO == null) STFICHELNNO = 0;
                if (INVOICEREF == 0) { }
                if (INVOICELNNO == null) INVOICELNNO = 0;
                if (CLIENTREF == 0) { }
                if (ORDTRANSREF == 0) { }
                if (ORDFICHEREF == 0) { }
                if (CENTERREF == 0) { }
                if (ACCOUNTREF == 0) { }
                if (VATACCREF == 0) { }
                if (VATCENTERREF == 0) { }
                if (PRACCREF == 0) { }
                if (PRCENTERREF == 0) { }
                if (PRVATACCREF == 0) { }
                if (PRVATCENREF == 0) { }
                if (PROMREF == 0) { }
                try
                {
                    if (PAYDEFREF == 0) { }
                }
                catch
                {
                    PAYDEFREF = 0;
                }
                // String columns default to the empty string rather than 0.
                if (SPECODE == null) SPECODE = "";
                if (DELVRYCODE == null) DELVRYCODE = "";
                if (AMOUNT == null) AMOUNT = 0;
                if (PRICE == null) PRICE = 0;
                if (TOTAL == null) TOTAL = 0;
                if (PRCURR == null) PRCURR = 0;
                if (PRPRICE == null) PRPRICE = 0;
                if (TRCURR == null) TRCURR = 0;
                if (TRRATE == null) TRRATE = 0;
                // Defaults to 1, not 0, unlike the other rate fields.
                if (REPORTRATE == null) REPORTRATE = 1;
                if (DISTCOST == null) DISTCOST = 0;
                if (DISTDISC == null) DISTDISC = 0;
                if (DISTEXP == null) DISTEXP = 0;
                if (DISTPROM == null) DISTPROM = 0;
                if (DISCPER == null) DISCPER = 0;
                if (LINEEXP == null) LINEEXP = "";
                if (UOMREF == 0) { }
                // This lookup has its own catch, so a missing or unconvertible unit row resets
                // USREF to 0 and Set goes on. The warehouse lookups have no such catch.
                try
                {
                    // Builds its query from UOMREF, so UOMREF should be set first. With UOMREF 0
                    // it reads the row whose LOGICALREF is 0.
                    if (USREF == 0) USREF = Convert.ToInt32(cDatabase.ExecuteDataCell("SELECT UNITSETREF FROM " + cLogo.UNITSETL + " WHERE LOGICALREF = " + UOMREF + ""));
                }
                catch
                {
                    USREF = 0;
                }
                // The text comparison treats a boxed int 1 and the string "1" alike.
                if (IOCODE.ToString() == "1" || IOCODE.ToString() == "2")
                {
                    if (LINETYPE.ToString() == "0")
                    {
                        // For item lines (LINETYPE 0), the two conversion factors come from
                        // cLogo.cItems for this unit and stock pair. Other line types get 1 and 1.
                        if (UINFO1 == null) UINFO1 = cLogo.cItems.GetItemConvFact1(UOMREF, STOCKREF);
                        if (UINFO2 == null) UINFO2 = cLogo.cItems.GetItemConvFact2(UOMREF, STOCKREF);
                    }
                    else
                    {
                        if (UINFO1 == null) UINFO1 = 1;
                        if (UINFO2 == null) UINFO2 = 1;
                    }
                }
                // For these codes, UINFO1 takes AMOUNT itself and UINFO2 scales AMOUNT by factor2
                // / factor1. For example, AMOUNT 10, factor2 6 and factor1 2 give UINFO2 = 10 * 6
                // / 2 = 30.
                if (IOCODE.ToString() == "3" || IOCODE.ToString() == "4")
                {
                    if (LINETYPE.ToString() == "0")
                    {
                        if (UINFO1 == null) UINFO1 = AMOUNT;
                        if (UINFO2 == null) UINFO2 = Convert.ToDouble(AMOUNT) * cLogo.cItems.GetItemConvFact2(UOMREF, STOCKREF) / cLogo.cItems.GetItemConvFact1(UOMREF, STOCKREF);
                    }
                    else
                    {
                        if (UINFO1 == null) UINFO1 = 1;
                        if (UINFO2 == null) UINFO2 = 1;
                    }
                }
                // UINFO3 to UINFO8 get no lookup; each null one simply becomes 0.
                if (UINFO3 == null) UINFO3 = 0;
                if (UINFO4 == null) UINFO4 = 0;
                if (UINFO5 == null) UINFO5 = 0;
                if (UINFO6 == null) UINFO6 = 0;
                if (UINFO7 == null) UINFO7 = 0;
                if (UINFO8 == null) UINFO8 = 0;
                if (PLNAMOUNT == null) PLNAMOUNT = 0;
                if (VATINC == null) VATINC = 0;
                // True when TRCODE is 11, 12, 13, 25, 50 or 51, and then VAT is forced to 0. For
                // example, TRCODE 25 gives VAT 0 whatever the caller set, while TRCODE 8 goes to
                // the lookups below. A TRCODE that cannot convert to int makes Set fail here.
                if (!(Convert.ToInt32(TRCODE) != 11 && Convert.ToInt32(TRCODE) != 12 && Convert.ToInt32(TRCODE) != 13 && Convert.ToInt32(TRCODE) != 25 && Convert.ToInt32(TRCODE) != 50) || Convert.ToInt32(TRCODE) == 51)
                {
                    VAT = 0;
                }
                else
                {
                    // Item lines read the VAT rate from the items table by STOCKREF. Service lines
                    // (LINETYPE 4) read it from the service card table. Any other line type leaves
                    // VAT untouched, so it stays null if the caller never set it.
                    if (Convert.ToInt32(LINETYPE) == 0) VAT = Convert.ToDouble(cDatabase.ExecuteDataCell("SELECT VAT FROM " + cLogo.ITEMS + " WHERE LOGICALREF = " + STOCKREF + ""));
                    if (Convert.ToInt32(LINETYPE) == 4) VAT = Convert.ToDouble(cDatabase.ExecuteDataCell("SELECT VAT FROM " + cLogo.SRVCARD + " WHERE LOGICALREF = " + STOCKREF + ""));
                }
                // VATAMNT and VATMATRAH are not computed from VAT; they default to 0 when unset.
                if (VATAMNT == null) VATAMNT = 0;
                if (VATMATRAH == null) VATMATRAH = 0;
                if (BILLEDITEM == 0) { }
                if (BILLED == null) BILLED = 0;
                if (CPSTFLAG == null) CPSTFLAG = 0;
                if (RETCOSTTYPE == null) RETCOSTTYPE = 0;
                if (SOURCELINK == 0) { }
                if (RETCOST == null) RETCOST = 0;
                if (RETCOSTCURR == null) RETCOSTCURR = 0;
                if (OUTCOST == null) OUTCOST = 0;
                if (OUTCOSTCURR == null) OUTCOSTCURR = 0;
                if (RETAMOUNT == null) RETAMOUNT = 0;
                if (FAREGREF == 0) { }
                if (FAATTRIB == null) FAATTRIB = 0;
                if (CANCELLED == null) CANCELLED = 0;
                if (LINENET == null) LINENET = 0;
                if (DISTADDEXP == null) DISTADDEXP = 0;
                if (FADACCREF == 0) { }
                if (FADCENTERREF == 0) { }
                if (FARACCREF == 0) { }
                if (FARCENTERREF == 0) { }
                if (DIFFPRICE == null) DIFFPRICE = 0;
                if (DIFFPRCOST == null) DIFFPRCOST = 0;
                if (DECPRDIFF == null) DECPRDIFF = 0;
                if (LPRODSTAT == null) LPRODSTAT = 0;
                if (PRDEXPTOTAL == null) PRDEXPTOTAL = 0;
                if (DIFFREPPRICE == null) DIFFREPPRICE = 0;
                if (DIFFPRCRCOST == null) DIFFPRCRCOST = 0;
                if (SALESMANREF == 0) { }
                if (FAPLACCREF == 0) { }
                if (FAPLCENTERREF == 0) { }
                if (OUTPUTIDCODE == null) OUTPUTIDCODE = "";
                if (DREF == 0) { }
                if (COSTRATE == null) COSTRATE = 0;
                if (XPRICEUPD == null) XPRICEUPD = 0;
                if (XPRICE == null) XPRICE = 0;
                if (XREPRATE == null) XREPRATE = 0;
                if (DISTCOEF == null) DISTCOEF = 0;
                if (TRANSQCOK == null) TRANSQCOK = 0;
                if (SITEID == null) SITEID = 0;
                // Defaults to 1, one of the few non-zero defaults.
                if (RECSTATUS == null) RECSTATUS = 1;
                if (ORGLOGICREF == 0) { }
                if (WFSTATUS == 0) { }
                if (POLINEREF == 0) { }
                if (PLNSTTRANSREF == 0) { }
                if (NETDISCFLAG == null) NETDISCFLAG = 0;
                if (NETDISCPERC == null) NETDISCPERC = 0;
                if (NETDISCAMNT == null) NETDISCAMNT = 0;
                if (VATCALCDIFF == null) VATCALCDIFF = 0;
                if (CONDITIONREF == 0) { }
                if (DISTORDERREF == 0) { }
                if (DISTORDLINEREF == 0) { }
                if (CAMPAIGNREFS1 == 0) { }
                if (CAMPAIGNREFS2 == 0) { }
                if (CAMPAIGNREFS3 == 0) { }
                if (CAMPAIGNREFS4 == 0) { }
                if (CAMPAIGNREFS5 == 0) { }
                if (POINTCAMPREF == 0) { }
                if (CAMPPOINT == null) CAMPPOINT = 0;
                if (PROMCLASITEMREF == 0) { }
                if (CMPGLINEREF == 0) { }
                if (PLNSTTRANSPERNR == 0) { }
                if (PORDCLSPLNAMNT == null) PORDCLSPLNAMNT = 0;
                if (VENDCOMM == null) VENDCOMM = 0;
                if (PREVIOUSOUTCOST == null) PREVIOUSOUTCOST = 0;
                if (COSTOFSALEACCREF == 0) { }
                if (PURCHACCREF == 0) { }
                if (COSTOFSALECNTREF == 0) { }
                if (PURCHCENTREF == 0) { }
                if (PREVOUTCOSTCURR == null) PREVOUTCOSTCURR = 0;
                if (ABVATAMOUNT == null) ABVATAMOUNT = 0;
                // Defaults to 4 when unset. No other step in Set reads it.
                if (ABVATSTATUS == null) ABVATSTATUS = 4;
                if (PRRATE == null) PRRATE = 0;
                if (ADDTAXRATE == null) ADDTAXRATE = 0;
                if (ADDTAXCONVFACT == null) ADDTAXCONVFACT = 0;
                if (ADDTAXAMOUNT == null) ADDTAXAMOUNT = 0;
                if (ADDTAXPRCOST == null) ADDTAXPRCOST = 0;
                if (ADDTAXRETCOST == null) ADDTAXRETCOST = 0;
                if (ADDTAXRETCOSTCURR == null) ADDTAXRETCOSTCURR = 0;
                if (GROSSUINFO1 == null) GROSSUINFO1 = 0;
                if (GROSSUINFO2 == null) GROSSUINFO2 = 0;
                if (ADDTAXPRCOSTCURR == null) ADDTAXPRCOSTCURR = 0;
                if (ADDTAXACCREF == 0) { }
                if (ADDTAXCENTERREF == 0) { }
                if (ADDTAXAMNTISUPD == null) ADDTAXAMNTISUPD = 0;
                if (INFIDX == null) INFIDX = 0;
                if (ADDTAXCOSACCREF == 0) { }
                if (ADDTAXCOSCNTREF == 0) { }
                if (PREVIOUSATAXPRCOST == null) PREVIOUSATAXPRCOST = 0;
                if (PREVATAXPRCOSTCURR == null) PREVATAXPRCOSTCURR = 0;
                if (PRDORDTOTCOEF == null) PRDORDTOTCOEF = 0;
                if (DEMPEGGEDAMNT == null) DEMPEGGEDAMNT = 0;
                if (STDUNITCOST == null) STDUNITCOST = 0;
                if (STDRPUNITCOST == null) STDRPUNITCOST = 0;
                if (COSTDIFFACCREF == 0) { }
                if (COSTDIFFCENREF == 0) { }
                if (TEXTINC == null) TEXTINC = 0;
                if (ADDTAXDISCAMOUNT == null) ADDTAXDISCAMOUNT = 0;
                if (ORGLOGOID == null) ORGLOGOID = "";
                if (EXIMFICHENO == null) EXIMFICHENO = "";
                if (EXIMFCTYPE == null) EXIMFCTYPE = 0;
                if (TRANSEXPLINE == null) TRANSEXPLINE = 0;
                if (INSEXPLINE == null) INSEXPLINE = 0;
                if (EXIMWHFCREF == 0) { }
                if (EXIMWHLNREF == 0) { }
                if (EXIMFILEREF == 0) { }
                if (EXIMPROCNR == null) EXIMPROCNR = 0;
                if (EISRVDSTTYP == null) EISRVDSTTYP = 0;
                if (MAINSTLNREF == 0) { }
                if (MADEOFSHRED == null) MADEOFSHRED = 0;
                if (FROMORDWITHPAY == null) FROMORDWITHPAY = 0;
                if (PROJECTREF == 0) { }
                if (STATUS == null) STATUS = 0;
                if (DORESERVE == null) DORESERVE = 0;
                if (POINTCAMPREFS1 == 0) { }
                if (POINTCAMPREFS2 == 0) { }
                if (POINTCAMPREFS3 == 0) { }
                if (POINTCAMPREFS4 == 0) { }
                if (CAMPPOINTS1 == null) CAMPPOINTS1 = 0;
                if (CAMPPOINTS2 == null) CAMPPOINTS2 = 0;
                if (CAMPPOINTS3 == null) CAMPPOINTS3 = 0;
                if (CAMPPOINTS4 == null) CAMPPOINTS4 = 0;
                if (CMPGLINEREFS1 == 0) { }
                if (CMPGLINEREFS2 == 0) { }
                if (CMPGLINEREFS3 == 0) { }
                if (CMPGLINEREFS4 == 0) { }
                if (PRCLISTREF == 0) { }
                if (PORDSYMOUTLN == null) PORDSYMOUTLN = 0;
                // Convert.ToDateTime parses DATE_ with the current culture. If DATE_ holds text
                // that does not parse, the exception ends Set with false.
                if (MONTH_ == null) MONTH_ = Convert.ToDateTime(DATE_).Month;
                // Parses DATE_ again instead of reusing a stored DateTime, so MONTH_ and YEAR_
                // always come from the same string.
                if (YEAR_ == null) YEAR_ = Convert.ToDateTime(DATE_).Year;
                if (EXADDTAXRATE == null) EXADDTAXRATE = 0;
                if (EXADDTAXCONVF == null) EXADDTAXCONVF = 0;
                if (EXADDTAXAREF == 0) { }
                if (EXADDTAXCREF == 0) { }
                if (OTHRADDTAXAREF == 0) { }
                if (OTHRADDTAXCREF == 0) { }
                if (EXADDTAXAMNT == null) EXADDTAXAMNT = 0;
                if (AFFECTCOLLATRL == null) AFFECTCOLLATRL = 0;
                if (ALTPROMFLAG == null) ALTPROMFLAG = 0;
                if (EIDISTFLNNR == null) EIDISTFLNNR = 0;
                if (EXIMTYPE == null) EXIMTYPE = 0;
                if (VARIANTREF == 0) { }
                if (CANDEDUCT == null) CANDEDUCT = 0;
                if (OUTREMAMNT == null) OUTREMAMNT = 0;
                if (OUTREMCOST == null) OUTREMCOST = 0;
                if (OUTREMCOSTCURR == null) OUTREMCOSTCURR = 0;
                if (REFLVATACCREF == 0) { }
                if (REFLVATOTHACCREF == 0) { }
                if (PARENTLNREF == 0) { }
                if (AFFECTRISK == null) AFFECTRISK = 0;
                if (INEFFECTIVECOST == null) INEFFECTIVECOST = 0;
                if (ADDTAXVATMATRAH == null) ADDTAXVATMATRAH = 0;
                if (REFLACCREF == 0) { }
                if (REFLOTHACCREF == 0) { }
                if (CAMPPAYDEFREF == 0) { }
                if (RELTRANSLNREF == 0) { }
                if (FROMTRANSFER == null) FROMTRANSFER = 0;
                if (COSCNTREFUFRS == 0) { }
                if (COSACCREFUFRS == 0) { }
                // The UFRS cost and price fields all default to 0 when unset; none of them is
                // derived from another column.
                if (PROUTCOSTCRUFRSDIFF == null) PROUTCOSTCRUFRSDIFF = 0;
                if (PROUTCOSTUFRSDIFF == null) PROUTCOSTUFRSDIFF = 0;
                if (COSTDISTREPPRICEUFRS == null) COSTDISTREPPRICEUFRS = 0;
                if (COSTDISTPRICEUFRS == null) COSTDISTPRICEUFRS = 0;
                if (PURCHCENTREFUFRS == 0) { }
                if (PURCHACCREFUFRS == 0) { }
                if (UNDERDEDUCTLIMIT == null) UNDERDEDUCTLIMIT = 0;
                if (OFFERREF == 0) { }
                if (SPECODE2 == null) SPECODE2 = "";
                if (VATEXCEPTREASON == null) VATEXCEPTREASON = "";
                if (OFFTRANSREF == 0) { }
                if (DEDUCTIONPART1 == null) DEDUCTIONPART1 = 0;
                // GLOBALID and GUID default to the empty string like the other string columns; Set
                // does not generate a value for them.
                if (GLOBALID == null) GLOBALID = "";
                if (GUID == null) GUID = "";
                if (DEDUCTIONPART2 == null) DEDUCTIONPART2 = 0;
                if (OUTCOSTCURRUFRS == null) OUTCOSTCURRUFRS = 0;
                if (OUTCOSTUFRS == null) OUTCOSTUFRS = 0;
                if (DIFFPRCRCOSTUFRS == null) DIFFPRCRCOSTUFRS = 0;
                if (DIFFPRCOSTUFRS == null) DIFFPRCOSTUFRS = 0;
                if (COSTDISTREPPRICE == null) COSTDISTREPPRICE = 0;
                if (COSTDISTPRICE == null) COSTDISTPRICE = 0;
                if (DIFFREPPRICEUFRS == null) DIFFREPPRICEUFRS = 0;
                if (DIFFPRICEUFRS == null) DIFFPRICEUFRS = 0;
                if (RETCOSTUFRS == null) RETCOSTUFRS = 0;
                if (ADJREPPRICEUFRS == null) ADJREPPRICEUFRS = 0;
                if (ADJPRICEUFRS == null) ADJPRICEUFRS = 0;
                if (ADJPRCRCOSTUFRS == null) ADJPRCRCOSTUFRS = 0;
                if (ADJPRCOSTUFRS == null) ADJPRCOSTUFRS = 0;
                if (OUTREMCOSTUFRS == null) OUTREMCOSTUFRS = 0;
                if (RETCOSTCURRUFRS == null) RETCOSTCURRUFRS = 0;
                if (INFIDXUFRS == null) INFIDXUFRS = 0;
                if (OUTREMCOSTCURRUFRS == null) OUTREMCOSTCURRUFRS = 0;
                // Reached only when every default and lookup above has completed without an
                // exception.
                flag = true;
            }
            catch (Exception exception1)
            {
                // Only the message text is kept, in the inherited Exceptions field; the exception
                // object itself is dropped.
                Exceptions = exception1.Message;
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Returns the message stored by the last failed Set. Set does not clear it on success, so
        /// after a failure followed by a success it still returns the older message.
        /// </summary>
        public string GetError()
        {
            return this.Exceptions;
        }
    }
}
