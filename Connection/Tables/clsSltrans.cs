using DevExpress.XtraEditors;
using Connection.Controller;
using System;

namespace Connection.Tables
{
    /// <summary>
    /// Serial/lot movement line. Set fills empty fields with defaults and derives unit amounts
    /// UINFO1/UINFO2 from AMOUNT, UOMREF and ITEMREF. Like clsSeriLotn, it does not write the row.
    /// </summary>
    public class clsSltrans : clsTableBase
    {
        /// <summary>
        /// Both the database handle and the cLogo item helper are used by Set, so neither may be
        /// null.
        /// </summary>
        public clsSltrans(clsDataBase newDataBase, clsLogo newLogo, string newTableName)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
            TableName = newTableName;
        }

        // Attributes
        public int STFICHEREF { get; set; }       // Stok Fişi Referansı
        public int STTRANSREF { get; set; }       // Stok Fiş Satırı Referansı
        public int INTRANSREF { get; set; }       // Dahili Fiş Satırı Referansı
        public int INSLTRANSREF { get; set; }     // Stok Fişlerinin Seri/Lot-No Hareket Dosyasındaki Referansı
        public object INSLAMOUNT { get; set; }    // Stok Fişlerinde Seri/Lot- Numaralı Malzemenin Miktarı
        public object LINENR { get; set; }        // Satır Sıra Numarası (Default 0)
        public int ITEMREF { get; set; }          // Stok Kartı Referansı
        public string DATE_ { get; set; }          // İşlem Tarihi
        public object IOCODE { get; set; }        // İşlem Yönü (1:Giriş, 2:Çıkış)
        public object INVENNO { get; set; }       // Envanter Referans Numarası (Default 0)
        public object FICHETYPE { get; set; }     // Evrak Tipi (0:Normal Evrak, 1:Konsinye Belgesi, 2:Zimmet Belgesi) Hex->System.Int32
        public object SLTYPE { get; set; }        // Tür (0:Standart, 1:Serili, 2:Lotlu, 3:Serili-Lotlu) Hex->System.Int32
        public int SLREF { get; set; }            // Cari Hesap Referansı
        public int LOCREF { get; set; }           // Anbar Referansı
        public object MAINAMOUNT { get; set; }    // Ana Miktar (Default 0)
        public int UOMREF { get; set; }           // Ölçü Birimi Referansı
        public object AMOUNT { get; set; }        // Miktar (Default 0)
        public object REMAMOUNT { get; set; }     // Ana Miktarı (Default 0)
        public object REMLNUNITAMNT { get; set; } // Ölçü Birimi Miktarı (Default 0)
        public object UINFO1 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO2 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO3 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO4 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO5 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO6 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO7 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public object UINFO8 { get; set; }        // Ölçü Birimi Miktarı (Default 0)
        public string EXPDATE { get; set; }        // Stok Fişlerinde Seri/Lot-No Son Kullanma Tarihi
        public object RATESCORE { get; set; }     // Kalite Kontrol Skoru (Default 0)
        public object CANCELLED { get; set; }     // Skorlama Sonucu(0:Kabul Edilmiş, 1:Kabul Edilmemiş, 2:Kabul Edilmiş-İşlenmiş)
        public object OUTCOST { get; set; }       // Maliyet (Default 0)
        public object OUTCOSTCURR { get; set; }   // Maliyet Döviz (Default 0)
        public object DIFFPRCOST { get; set; }    // Standart Maliyet (Default 0)
        public object DIFFPRCOSTCURR { get; set; }// Standard Mal. Fiyat Farkı Döviz (Default 0)
        public object SERIQCOK { get; set; }      // Seri/Lot-No Kalite Kontrol OK Mu (0:Hayır, 1:Evet)
        public object LPRODSTAT { get; set; }     // Lot/Seri Üretim Durum Bilgisi(0:Devam, 1:Tamamlandı) Hex->System.Int32
        public object SOURCETYPE { get; set; }    // Kaynak Evrak Tipi (1:Sipariş, 2:İrsaliye, 3:Fatura) Hex->System.Int32
        public int SOURCEWSREF { get; set; }      // Kaynak Modülün Stok Satır Referansı
        public object SITEID { get; set; }        // İşletme Numarası
        public object RECSTATUS { get; set; }     // Kayıt Durumu (0:Silinmiş, 1:Saklı, 2:Aktif)
        public int ORGLOGICREF { get; set; }      // Veritabanı Referansı
        public int WFSTATUS { get; set; }         // İş Akış Durumu (Default 0) Hex->System.Int32
        public int DISTORDREF { get; set; }       // Dağıtım Emri Referansı
        public int DISTORDLNREF { get; set; }     // Dağıtım Emri Satır Referansı
        public int INDORDSLTRNREF { get; set; }   // Kalite Kontrol Talep Emirleri Seri/Lot-No Hareket Dosyasındaki Referansı
        public object GROSSUINFO1 { get; set; }   // İkinci Ölçü Birimi Miktarı (Default 0)
        public object GROSSUINFO2 { get; set; }   // İkinci Ölçü Brim Miktarı (Default 0)
        public object ATAXPRCOST { get; set; }    // Vergisiz Maliyet (Default 0)
        public object ATAXPRCOSTCURR { get; set; }// Vergisiz Maliyet Döviz (Default 0)
        public object INFIDX { get; set; }        // Bilgi Numarası (Default 0)
        public string ORGLOGOID { get; set; }      // Veritabanı Sanal Kimliği
        public string LINEEXP { get; set; }        // Satır Açıklamaları
        public object EXIMFCTYPE { get; set; }    // İhraç Kayıt Fiş Tipi (1:Giriş, 2:Çıkış) Hex->System.Int32
        public int EXIMFILEREF { get; set; }      // İhraç Kaydı Referansı
        public object EXIMPROCNR { get; set; }    // İhraç Kaydı Fiş Referans Numarası
        public int MAINSLLNREF { get; set; }      // Ana Malzeme Miktarı (Default 0)
        public object MADEOFSHRED { get; set; }   // Serici Tarafından Üretimi (0:Hayır, 1:Evet)
        public object STATUS { get; set; }        // Kayıt Durumu(1:Fatura Edilmiş)
        public int VARIANTREF { get; set; }       // Kart Varyantı Referansı
        public string GRPBEGCODE { get; set; }     // Sipariş Aralığı Başlangıcı
        public string GRPENDCODE { get; set; }     // Sipariş Aralığı Bitimi
        public object ADJPRCOSTUFRS { get; set; } // Raporlama Vergisiz Birim Maliyti (Default 0)
        public object INFIDXUFRS { get; set; }    // Raporlama Bilgi Numarası (Default 0)
        public string GUID { get; set; }           // Tekil Tanım Numarası
        public object ADJPRCOSTCURRUFRS { get; set; } // Raporlama Vergisiz Birim Maliyeti Döviz (Default 0)
        public object OUTCOSTCURRUFRS { get; set; } // Raporlama Maliyet Döviz (Default 0)
        public object OUTCOSTUFRS { get; set; }     // Raporlama Maliyeti (Default 0)
        public object DIFFPRCOSTCURRUFRS { get; set; }// Raporlama Standart Maliyet Döviz (Default 0)
        public object DIFFPRCOSTUFRS { get; set; }    // Raporlama Standart Maliyet (Default 0)

        // Insert into
        public bool Set()
        {
            // Becomes true only when every default, including the unit conversion lookups,
            // succeeds.
            bool bresult = false;
            try
            {
                if (STFICHEREF == 0) STFICHEREF = 0;
                if (STTRANSREF == 0) STTRANSREF = 0;
                if (INTRANSREF == 0) INTRANSREF = 0;
                if (INSLTRANSREF == 0) INSLTRANSREF = 0;
                // Object-typed numeric fields receive a boxed int 0 when null, whatever numeric
                // type the caller would have used.
                if (INSLAMOUNT == null) INSLAMOUNT = 0;
                if (LINENR == null) LINENR = 0;
                if (ITEMREF == 0) ITEMREF = 0;
                // Movement date defaults to today's date only, unlike the card's stamps, which
                // carry the time.
                if (DATE_ == null) DATE_ = cDatabase.ConvertToDate(System.DateTime.Today, "-");
                if (IOCODE == null) IOCODE = 0;
                if (INVENNO == null) INVENNO = 0;
                if (FICHETYPE == null) FICHETYPE = 0;
                if (SLTYPE == null) SLTYPE = 0;
                if (SLREF == 0) SLREF = 0;
                if (LOCREF == 0) LOCREF = 0;
                if (MAINAMOUNT == null) MAINAMOUNT = 0;
                if (UOMREF == 0) UOMREF = 0;
                // AMOUNT must be defaulted before the conversion step below, which converts it to
                // double.
                if (AMOUNT == null) AMOUNT = 0;
                if (REMAMOUNT == null) REMAMOUNT = 0;
                if (REMLNUNITAMNT == null) REMLNUNITAMNT = 0;
                // IOCODE is non-null here because of the default above, so ToString cannot fail.
                // For any code other than 1 to 4, including the default 0, UINFO1 and UINFO2 are
                // left as given and may stay null.
                if (IOCODE.ToString() == "1" || IOCODE.ToString() == "2") // Giriş
                {
                    // UOMREF and ITEMREF must already hold their final values, because the
                    // conversion factors are looked up with them.
                    if (UINFO1 == null) UINFO1 = cLogo.cItems.GetItemConvFact1(UOMREF, ITEMREF);
                    if (UINFO2 == null) UINFO2 = cLogo.cItems.GetItemConvFact2(UOMREF, ITEMREF);
                }
                // For these codes, UINFO1 and UINFO2 are derived from the line amount instead of
                // raw conversion factors.
                if (IOCODE.ToString() == "3" || IOCODE.ToString() == "4") // Çıkış
                {
                    // UINFO1 receives the same boxed AMOUNT object, so it has whatever numeric
                    // type the caller gave AMOUNT.
                    if (UINFO1 == null) UINFO1 = AMOUNT;
                    // The amount is scaled by factor2 divided by factor1. Example: AMOUNT 10,
                    // factor2 3, factor1 2 gives 15. If AMOUNT is not numeric, or a lookup fails,
                    // the catch records the error and Set returns false.
                    if (UINFO2 == null) UINFO2 = Convert.ToDouble(AMOUNT) * cLogo.cItems.GetItemConvFact2(UOMREF, ITEMREF) / cLogo.cItems.GetItemConvFact1(UOMREF, ITEMREF);
                }
                // UINFO3 to UINFO8 have no derivation and always default to 0.
                if (UINFO3 == null) UINFO3 = 0;
                if (UINFO4 == null) UINFO4 = 0;
                if (UINFO5 == null) UINFO5 = 0;
                if (UINFO6 == null) UINFO6 = 0;
                if (UINFO7 == null) UINFO7 = 0;
                if (UINFO8 == null) UINFO8 = 0;
                // A missing expiry date stays empty, so the lot is written with no expiry.
                if (EXPDATE == null) EXPDATE = null;
                if (RATESCORE == null) RATESCORE = 0;
                if (CANCELLED == null) CANCELLED = 0;
                if (OUTCOST == null) OUTCOST = 0;
                if (OUTCOSTCURR == null) OUTCOSTCURR = 0;
                if (DIFFPRCOST == null) DIFFPRCOST = 0;
                if (DIFFPRCOSTCURR == null) DIFFPRCOSTCURR = 0;
                if (SERIQCOK == null) SERIQCOK = 0;
                if (LPRODSTAT == null) LPRODSTAT = 0;
                if (SOURCETYPE == null) SOURCETYPE = 0;
                if (SOURCEWSREF == 0) SOURCEWSREF = 0;
                if (SITEID == null) SITEID = 0;
                // Matches the card default: a line with no status is stored as 1.
                if (RECSTATUS == null) RECSTATUS = 1;
                if (ORGLOGICREF == 0) ORGLOGICREF = 0;
                if (WFSTATUS == 0) WFSTATUS = 0;
                if (DISTORDREF == 0) DISTORDREF = 0;
                if (DISTORDLNREF == 0) DISTORDLNREF = 0;
                if (INDORDSLTRNREF == 0) INDORDSLTRNREF = 0;
                if (GROSSUINFO1 == null) GROSSUINFO1 = 0;
                if (GROSSUINFO2 == null) GROSSUINFO2 = 0;
                if (ATAXPRCOST == null) ATAXPRCOST = 0;
                if (ATAXPRCOSTCURR == null) ATAXPRCOSTCURR = 0;
                if (INFIDX == null) INFIDX = 0;
                if (ORGLOGOID == null) ORGLOGOID = "";
                if (LINEEXP == null) LINEEXP = "";
                if (EXIMFCTYPE == null) EXIMFCTYPE = 0;
                if (EXIMFILEREF == 0) EXIMFILEREF = 0;
                if (EXIMPROCNR == null) EXIMPROCNR = 0;
                if (MAINSLLNREF == 0) MAINSLLNREF = 0;
                if (MADEOFSHRED == null) MADEOFSHRED = 0;
                if (STATUS == null) STATUS = 0;
                if (VARIANTREF == 0) VARIANTREF = 0;
                if (GRPBEGCODE == null) GRPBEGCODE = "";
                if (GRPENDCODE == null) GRPENDCODE = "";
                if (ADJPRCOSTUFRS == null) ADJPRCOSTUFRS = 0;
                if (INFIDXUFRS == null) INFIDXUFRS = 0;
                if (GUID == null) GUID = "";
                if (ADJPRCOSTCURRUFRS == null) ADJPRCOSTCURRUFRS = 0;
                if (OUTCOSTCURRUFRS == null) OUTCOSTCURRUFRS = 0;
                if (OUTCOSTUFRS == null) OUTCOSTUFRS = 0;
                if (DIFFPRCOSTCURRUFRS == null) DIFFPRCOSTCURRUFRS = 0;
                if (DIFFPRCOSTUFRS == null) DIFFPRCOSTUFRS = 0;
                // Reached only when every default and conversion has been filled.
                bresult = true;
            }
            catch (Exception err)
            {
                // Any failure, including a conversion lookup, is kept as text and reported through
                // GetError. Set returns false instead of throwing.
                Exceptions = err.Message;
                bresult = false;
            }
            return bresult;
        }

        // Hatayı Yakalayıp Mesajı Döndür
        public string GetError()
        {
            // Returns the message from the last failed Set. It is not cleared after a later
            // success.
            return Exceptions;
        }
    }
}
