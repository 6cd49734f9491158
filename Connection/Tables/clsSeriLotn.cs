using DevExpress.XtraEditors;
using Connection.Controller;
using System;

namespace Connection.Tables
{
    /// <summary>
    /// Serial/lot card record. Set fills defaults and rejects a CODE already used for the same
    /// ITEMREF; it does not write the row itself.
    /// </summary>
    public class clsSeriLotn : clsTableBase
    {
        /// <summary>
        /// The database handle is used for date formatting and the duplicate lookup, so it must not
        /// be null when Set runs.
        /// </summary>
        public clsSeriLotn(clsDataBase newDataBase, clsLogo newLogo, string newTableName)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
            TableName = newTableName;
        }

        // Attributes
        public int ITEMREF { get; set; }           // Stok Kartı Referansı
        /// <summary>
        /// Set fills a null value with 1.
        /// </summary>
        public object SLTYPE { get; set; }        // Tür (Default 1)
        public string CODE { get; set; }           // Serino/Lotno
        public string NAME { get; set; }           // Açıklama
        public object STATE { get; set; }         // Durum (Defauld 0)
        public object SITEID { get; set; }        // İşletme Numarası
        public object RECSTATUS { get; set; }     // Kayıt Durumu (0:Silinmiş, 1:Saklı, 2:Aktif)
        public int ORGLOGICREF { get; set; }       // Veritabanı Referansı
        public int WFSTATUS { get; set; }          // İş Akış Durumu (Default 0) Hex->System.Int32
        public string ORGLOGOID { get; set; }      // Veritabanı Sanal Kimliği
        public object CAPIBLOCK_CREATEDBY { get; set; }   // Kaydı Oluşturan
        public string CAPIBLOCK_CREADEDDATE { get; set; }  // Kaydın Oluşturulma Tarihi
        public object CAPIBLOCK_CREATEDHOUR { get; set; } // Kaydın Oluşturulma Saati
        public object CAPIBLOCK_CREATEDMIN { get; set; }  // Kaydın Oluşturulma Dakikası
        public object CAPIBLOCK_CREATEDSEC { get; set; }  // Kaydın Oluşturulma Saniyesi
        public object CAPIBLOCK_MODIFIEDBY { get; set; }  // Kaydı Değiştiren
        public string CAPIBLOCK_MODIFIEDDATE { get; set; } // Kaydın Değiştirilme Tarihi
        public object CAPIBLOCK_MODIFIEDHOUR { get; set; }// Kaydın Değiştirilme Saati
        public object CAPIBLOCK_MODIFIEDMIN { get; set; } // Kaydın Değiştirilme Dakikası
        public object CAPIBLOCK_MODIFIEDSEC { get; set; } // Kaydın Değiştirilme Saniyesi
        public int VARIANTREF { get; set; }        // Kart Varyantı Referansı
        public string GROUPLOTNO { get; set; }     // Toplu Üretim Lot Numarası

        // Insert
        public bool Set()
        {
            // Stays false unless every default is filled and the duplicate check passes.
            bool bresult = false;
            try
            {
                if (ITEMREF == 0) ITEMREF = 0;
                if (SLTYPE == null) SLTYPE = 1;
                // CODE must be non-null before the duplicate query, which calls Replace on it; a
                // blank code is still checked like any other.
                if (CODE == null) CODE = "";
                if (NAME == null) NAME = "";
                if (STATE == null) STATE = 0;
                if (SITEID == null) SITEID = 0;
                // A record with no status is stored as 1 (Saklı), not 2 (Aktif).
                if (RECSTATUS == null) RECSTATUS = 1;
                if (ORGLOGICREF == 0) ORGLOGICREF = 0;
                if (WFSTATUS == 0) WFSTATUS = 0;
                if (ORGLOGOID == null) ORGLOGOID = "";
                if (CAPIBLOCK_CREATEDBY == null) CAPIBLOCK_CREATEDBY = 0;
                // Creation and modification stamps default to the same moment, read once from the
                // clock, so date and time parts always match.
                System.DateTime dtNow = System.DateTime.Now;
                if (CAPIBLOCK_CREADEDDATE == null) CAPIBLOCK_CREADEDDATE = cDatabase.ConvertToDateTime(dtNow, "-");
                // Hour, minute and second are stored as strings, without zero padding: 9:05:03
                // gives "9", "5", "3".
                if (CAPIBLOCK_CREATEDHOUR == null) CAPIBLOCK_CREATEDHOUR = dtNow.Hour.ToString();
                if (CAPIBLOCK_CREATEDMIN == null) CAPIBLOCK_CREATEDMIN = dtNow.Minute.ToString();
                if (CAPIBLOCK_CREATEDSEC == null) CAPIBLOCK_CREATEDSEC = dtNow.Second.ToString();
                if (CAPIBLOCK_MODIFIEDBY == null) CAPIBLOCK_MODIFIEDBY = 0;
                if (CAPIBLOCK_MODIFIEDDATE == null) CAPIBLOCK_MODIFIEDDATE = cDatabase.ConvertToDateTime(dtNow, "-");
                if (CAPIBLOCK_MODIFIEDHOUR == null) CAPIBLOCK_MODIFIEDHOUR = dtNow.Hour.ToString();
                if (CAPIBLOCK_MODIFIEDMIN == null) CAPIBLOCK_MODIFIEDMIN = dtNow.Minute.ToString();
                if (CAPIBLOCK_MODIFIEDSEC == null) CAPIBLOCK_MODIFIEDSEC = dtNow.Second.ToString();
                if (VARIANTREF == 0) VARIANTREF = 0;
                // All defaults are filled before the lookup so it always sees a concrete ITEMREF
                // and CODE.
                if (GROUPLOTNO == null) GROUPLOTNO = "";

                // Aynı koddan bir kayıt var mı?
                if (cDatabase.ExecuteDataTable("SELECT TOP 1 CODE FROM " + TableName + " WHERE ITEMREF = " + ITEMREF + " AND CODE = '" + CODE.Replace("'", "''") + "'").Rows.Count > 0)
                    throw new Exception("Kayıt Ekleme Başarısız!\nAynı Kodlu Bir Kayıt Daha Var. [" + CODE + "]");

                // Reached only when no row with this ITEMREF and CODE exists. Single quotes in
                // CODE are doubled so the value stays one SQL string literal.
                bresult = true;
            }
            catch (Exception err)
            {
                // The message, including the duplicate-code text with the offending code in
                // brackets, is kept for GetError. Set never throws, so callers must check its
                // return value.
                Exceptions = err.Message;
                bresult = false;
            }
            return bresult;
        }

        // Hatayı Yakalayıp Mesajı Döndür
        public string GetError()
        {
            // Returns the message from the last failed Set. It is not cleared by a later
            // successful call.
            return Exceptions;
        }

    }
}
