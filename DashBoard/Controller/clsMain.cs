/*
 * Passes the dashboard's requests for connection settings, customer accounts, applications,
 * versions, modules and licences to one web-service client, WCINAR, and returns the client's
 * DataTables and booleans unchanged. User names and passwords are encrypted through cSettings
 * before they are sent. Some save methods show the service's failure message in a warning box
 * themselves, while others return it through an out parameter, so a caller must know which style a
 * method uses. Apart from its two fields, the class keeps no state.
 */
using Connection.WService;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace DashBoard.Controller
{
    public  class clsMain
    {
        #region-- Genel tanımlamlar ve fonksiyonlar --

        /// <summary>
        /// Used here only to encrypt the credentials in SaveConfigSettings.
        /// </summary>
        public Connection.Controller.clsSettings cSettings = new Connection.Controller.clsSettings();
        /// <summary>
        /// Every data method goes through this one client, so replacing the instance redirects all
        /// of them at once.
        /// </summary>
        public WService WCINAR = new WService();
        
        #endregion


        #region-- Bağlantı ayarları --

        public DataTable  GetConfigSettings(int dType)
        {
            return WCINAR.GetConfigSettings(dType);
        }

        /// <summary>
        /// Only the user name and password are encrypted, and dType is sent as is. On failure the
        /// service's message appears in a modal warning titled "Hata" before false is returned, so
        /// callers should not show a second message.
        /// </summary>
        public bool SaveConfigSettings(string strUserName , string strPassword ,int dType)
        {
            bool blSave = false ;
            string strMessage = "";
            // The out call overwrites the empty strMessage, so the dialog shows whatever text the
            // service sent back.
            blSave = WCINAR.SaveConfigSettings(cSettings.Encrypt(strUserName), cSettings.Encrypt(strPassword),dType,out strMessage);

            if (!blSave)
                MessageBox.Show(strMessage, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
            return blSave;
        }
        #endregion

        #region-- Cari Modülü  --

        public DataTable  CariHesaplariListele()
        {
            return WCINAR.GetCariListe();
        }

        public DataTable CariGetir(int dCariRef)
        {
            return WCINAR.CariGetir(dCariRef);
        }
        /// <summary>
        /// Unlike SaveConfigSettings, this shows no dialog. A failure is reported only through the
        /// returned false and strMessage, which the caller must display.
        /// </summary>
        public bool CariHesapSave(int dCariHesapRef,
                                          string strCODE,
                                          string strDEFINITION_,
                                          string strTELNRS1,
                                          string strTELNRS2,
                                          string strFAXNR,
                                          string strADDRESS1,
                                          string strADDRESS2,
                                          string strCITY,
                                          string strTOWN,
                                          string strILGILI,
                                          out string strMessage)
        {
            bool blSave = false;
            strMessage = "";
            // All eleven values go to the service in the same order as the parameters, so
            // reordering the arguments silently swaps fields.
            blSave = WCINAR.GetCariListSave(dCariHesapRef, strCODE, strDEFINITION_, strTELNRS1, strTELNRS2, strFAXNR, strADDRESS1, strADDRESS2, strCITY, strTOWN, strILGILI, out strMessage);
                      
            return blSave;
        }

        /// <summary>
        /// This also shows no dialog and leaves the message to the caller. The empty assignment is
        /// replaced by the service's out value.
        /// </summary>
        public bool GetCariDelete(int dCariRef,out string strMessage)
        {
            strMessage = "";
            return WCINAR.GetCariDelete(dCariRef, out strMessage);
        }
        #endregion

        #region--- Uygulama tanımlamaları --

        public DataTable UygulamalariListele()
        {
            return WCINAR.UygulamalariListele();
        }

        /// <summary>
        /// Returns only the service's flag, with no message on failure.
        /// </summary>
        public bool UygulamaCikar(int dUygulamaRef)
        {
            return WCINAR.UygulamaCikar(dUygulamaRef );
        }

        public DataTable UygulamaGetir(int dAppRef )
        {
            return WCINAR.UygulamaGetir(dAppRef);
        }

        /// <summary>
        /// Follows the SaveConfigSettings pattern: a failed save shows the service's message here
        /// and returns false.
        /// </summary>
        public bool UygulamaKaydet(int dUygulamaRef, string strAppVersion, string strAppName, string strAppDescription, string strAppPath)
        {
            bool blSave = false;
            string strMessage = "";

            blSave = WCINAR.UygulamaKaydet(dUygulamaRef, strAppVersion, strAppName, strAppDescription, strAppPath, out strMessage);

            if (!blSave)
                MessageBox.Show(strMessage, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return blSave;
        }

        public bool UygulamaVersiyonCikar(int dAppRef, int dVersiyonRef)
        {
            return WCINAR.UygulamaVersiyonCikar(dAppRef, dVersiyonRef);
        }
        public DataTable UygulamaVersiyonGetir(int dAppRef, int dVersiyonRef)
        {
            return WCINAR.UygulamaVersiyonGetir(dAppRef, dVersiyonRef);
        }
        /// <summary>
        /// A version is identified by both the application reference and the version reference. The
        /// same pair is passed to UygulamaVersiyonGetir and UygulamaVersiyonCikar.
        /// </summary>
        public bool UygulamaVersiyonKaydet(int dAppRef, int dVersiyonRef, string strVersiyon, string strVersiyonAciklama)
        {
            bool blSave = false;
            string strMessage = "";

            blSave = WCINAR.UygulamaVersiyonKaydet(dAppRef, dVersiyonRef, strVersiyon, strVersiyonAciklama, out strMessage);

            if (!blSave)
                MessageBox.Show(strMessage, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return blSave;
        }
        public DataTable UygulamaVersiyonListesi(int dAppRef)
        {
            return WCINAR.UygulamaVersiyonListesi(dAppRef);
        }

        public DataTable ModulleriListele()
        {
            return WCINAR.ModulleriListele();
        }
        public DataTable ModulGetir(int dModulRef)
        {
            return WCINAR.ModulGetir(dModulRef);
        }
        /// <summary>
        /// dModulNr is passed separately from dModulRef, and dAppRef links the module to its
        /// application. On failure the warning is shown here, as in UygulamaKaydet.
        /// </summary>
        public bool ModulKaydet(int dModulRef , int dAppRef ,int dModulNr , string strModulName)
        {
            bool blSave = false;
            string strMessage = "";

            blSave = WCINAR.ModulKaydet(dModulRef , dAppRef , dModulNr ,strModulName , out strMessage);

            if (!blSave)
                MessageBox.Show(strMessage, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return blSave;
        }
        public bool ModulCikar(int dModulRef)
        {
            return WCINAR.ModulCikar(dModulRef);
        }
        #endregion

        #region-- Uygulama Lisansları --

        public DataTable LisansliUygulamalariListele()
        {
            return WCINAR.LisansliUygulamalariListele();
        }
        public DataTable LisanssizUygulamalariListele()
        {
            return WCINAR.LisanssizUygulamalariListele();
        }

        /// <summary>
        /// The enum is sent as its integer value: LisansliUygulamalar as 0 and LisanssizUygulamalar
        /// as 1.
        /// </summary>
        public bool LisansIslem(int dLisansRef , LisansTipi  cLisansTipi)
        {
            return WCINAR.LisansIslem(dLisansRef , (int)cLisansTipi);
        }

        public bool LisansTerminalKontrol(int dLicenceRef)
        {
            return WCINAR.LisansTerminalKontrol(dLicenceRef);
        }
        public bool LisansCikar(int dLisansRef)
        {
            return WCINAR.LisansCikar(dLisansRef);
        }

        public DataTable ModulLisanslariniListele(int dLicenceRef)
        {
            return WCINAR.ModulLisanslariniListele(dLicenceRef);
        }
        /// <summary>
        /// The same enum-to-int cast as LisansIslem, so both methods depend on the enum's member
        /// order.
        /// </summary>
        public bool ModulLisansIslem(int dLisansRef, LisansTipi cLisansTipi)
        {
            return WCINAR.ModulLisansIslem(dLisansRef, (int )cLisansTipi);
        }
        public bool ModulLisansCikar(int dLisansRef)
        {
            return WCINAR.ModulLisansCikar(dLisansRef);
        }
        public DataTable TerminalLisanslari(int dLicenceRef)
        {
            return WCINAR.TerminalLisanslari(dLicenceRef);
        }
        /// <summary>
        /// The same enum-to-int cast, so the enum's member order fixes the value sent here as well.
        /// </summary>
        public bool TerminalLisansIslem(int dLisansRef, LisansTipi cLisansTipi)
        {
            return WCINAR.TerminalLisansIslem(dLisansRef, (int)cLisansTipi);
        }
        public bool TerminalLisansCikar(int dLisansRef)
        {
            return WCINAR.TerminalLisansCikar(dLisansRef);
        }

        #endregion

        #region-- Genel Tanımlamalar -- 

        /// <summary>
        /// No explicit values are given, so members number from 0 in declaration order. Inserting
        /// or reordering members changes the integers that LisansIslem, ModulLisansIslem and
        /// TerminalLisansIslem send.
        /// </summary>
        public enum LisansTipi
        {
            LisansliUygulamalar,
            LisanssizUygulamalar
        }

        /// <summary>
        /// strFileName is used unchecked as the start target, with a maximized window requested.
        /// The returned Process is discarded and nothing waits for it. Any exception from
        /// Process.Start reaches the caller.
        /// </summary>
        public void OpenFileWithDefaultProgram(string strFileName )
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = strFileName  ;
            psi.WindowStyle = ProcessWindowStyle.Maximized;
            Process.Start(psi);
        }
        #endregion
    }
}
