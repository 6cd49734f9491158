/*
 * Inserts the current object as a row of the table named by TableName, using reflection to match
 * public property names to column names. Save asks INFORMATION_SCHEMA which properties exist as
 * columns, then builds a parameterized INSERT with one parameter per matched property. It appends
 * SELECT SCOPE_IDENTITY() so the same command returns the new identity. Before executing, it reads
 * the current period's begin and end years from CAPIPERIOD, and when a DATE_ column is matched it
 * rejects dates outside those years. Derived classes must set TableName, cDatabase and cLogo
 * first. Every failure returns 0 and leaves its message in Exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Connection.Controller;

namespace Connection.Tables
{
    public class clsTableBase
    {
        protected string strSorgu = "";
        protected string TableName = "";

        protected clsDataBase cDatabase;
        protected clsLogo cLogo;

        /// <summary>
        /// Holds the message of the last exception caught by Save; a later successful save does not
        /// clear it.
        /// </summary>
        protected string Exceptions { get; set; }

        public int Save()
        {
            int vOut = 0;
            try
            {
                //Class'ın Muhasebede Bulunan Alanlarının Alınması Gerek!

                Type type = this.GetType();
                PropertyInfo[] Props = type.GetProperties();

                List<String> vKolonlar = new List<string>();

                // Runs one schema query per public property; a property whose name is not a column
                // of TableName is left out of the insert.
                for (int i = 0; i < Props.Length; i++)
                {
                    if (cDatabase.ExecuteDataTable("SELECT TOP 1 TABLE_CATALOG FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '" + TableName + "' AND COLUMN_NAME = '" + Props[i].Name + "'").Rows.Count > 0)
                        vKolonlar.Add(Props[i].Name);
                }


                strSorgu = "INSERT INTO " + TableName + " (\n";
                for (int i = 0; i < vKolonlar.Count; i++)
                    strSorgu = strSorgu + vKolonlar[i] + ",\n";
                // The text ends in ",\n", so Length - 2 is the final comma: columns A and B give
                // "A,\nB,\n", which becomes "A,\nB\n".
                strSorgu = strSorgu.Remove(strSorgu.Length - 2, 1); //virgül kaldırılıyor
                strSorgu = strSorgu + " ) VALUES ( \n";
                for (int i = 0; i < vKolonlar.Count; i++)
                    strSorgu = strSorgu + "@" + vKolonlar[i] + ",\n";
                strSorgu = strSorgu.Remove(strSorgu.Length - 2, 1); //virgül kaldırılıyor
                strSorgu = strSorgu + ")";
                strSorgu = strSorgu + "; SELECT SCOPE_IDENTITY()";

                SqlCommand cmd = new SqlCommand(strSorgu, cDatabase.cnnMain);

                for (int i = 0; i < vKolonlar.Count; i++)
                {
                    PropertyInfo vPro = GetType().GetProperty(vKolonlar[i]);
                    // A null property value is sent as DBNull.Value, so the column receives SQL
                    // NULL.
                    cmd.Parameters.AddWithValue("@" + vKolonlar[i], vPro.GetValue(this, null) ?? DBNull.Value);
                }

                // The period row is selected by cLogo.Firm and cLogo.Period; if no row matches,
                // Rows[0] throws and Save returns 0.
                DataTable vDonem = cDatabase.ExecuteDataTable("SELECT YEAR(BEGDATE) BEG_YEAR,YEAR(ENDDATE) END_YEAR FROM " + cLogo.CAPIPERIOD + " WHERE FIRMNR = " + cLogo.Firm + " AND NR = " + cLogo.Period + "");
                int vMaliYilBegin = Convert.ToInt32(vDonem.Rows[0]["BEG_YEAR"]);
                int vMaliYilEnd = Convert.ToInt32(vDonem.Rows[0]["END_YEAR"]);

                //Tarih Kontrolü için
                bool vTarihKontrol = false;
                DateTime vTarih = DateTime.Today;
                // Only a property named exactly DATE_ triggers the check; with BEG_YEAR and
                // END_YEAR both equal to Y, only DATE_ values in year Y are inserted.
                for (int i = 0; i < vKolonlar.Count; i++)
                {
                    if (vKolonlar[i] == "DATE_")
                    {
                        PropertyInfo vPro = GetType().GetProperty(vKolonlar[i]);
                        vTarih = Convert.ToDateTime(vPro.GetValue(this, null));
                        vTarihKontrol = true;

                        break;
                    }
                }

                if (vTarihKontrol)
                {
                    if (vTarih.Year >= vMaliYilBegin && vTarih.Year <= vMaliYilEnd)
                    {
                        vOut = Convert.ToInt32(cmd.ExecuteScalar());

                        // A returned identity of 0 is treated as a failed insert and turned into
                        // an exception.
                        if (vOut == 0)
                            throw new Exception("Kayıt Ekleme Başarısız!\nVeri Tabanı Sorgu Hatası!!!");
                    }
                    else
                    {
                        throw new Exception("Kayıt Ekleme Başarısız!\nFiş Tarihi Mali Yıl İçinde Olmalıdır!!!");
                    }
                }
                else
                {
                    vOut = Convert.ToInt32(cmd.ExecuteScalar());

                    if (vOut == 0)
                        throw new Exception("Kayıt Ekleme Başarısız!\nVeri Tabanı Sorgu Hatası!!!");
                }

            }
            catch (Exception ex)
            {
                // Validation exceptions thrown above also end up here, so the caller sees only 0
                // and must read Exceptions for the reason.
                Exceptions = ex.Message;
                vOut = 0;
            }

            return vOut;
        }
    }
}
