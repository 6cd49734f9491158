/*
 * Checks application, terminal and module licences against a remote web service and reads
 * application details from it. The constructor takes settings, or copies them from the static
 * Utils.cSettings. It creates the service proxy with a cookie container, so cookies set by the
 * service persist across calls on the same instance. PrepareWS logs in once and caches the session
 * key in Key, and each public query calls it first, contacting the service only when it returns an
 * empty string. Results are strings where empty means success and any other text is an error
 * message.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Net;

namespace Connection.Controller
{
    public class clsLicence
    {
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, UInt32 VolumeNameSize, ref UInt32 VolumeSerialNumber, ref UInt32 MaximumComponentLength, ref UInt32 FileSystemFlags, StringBuilder FileSystemNameBuffer, UInt32 FileSystemNameSize);

        public string Key { get; set; }

        public Connection.WService.WService WCINAR;
        private clsSettings cSettings = null;

        public clsLicence(clsSettings newSettings = null)
        {
            Serilog.Log.Debug("FC:clsLicense({Settings})", newSettings);
            if (newSettings == null)
            {
                cSettings = new clsSettings();
                cSettings.WServiceUserName = Utils.cSettings.WServiceUserName;
                cSettings.WServicePassword = Utils.cSettings.WServicePassword;
                cSettings.LicenseNumber = Utils.cSettings.LicenseNumber;
                cSettings.FirmCode = Utils.cSettings.WServiceFirmCode;
            }
            else
            {
                cSettings = newSettings;
            }
            WCINAR = new Connection.WService.WService();
            // This is a process-wide setting, so it applies to HTTP requests made through
            // ServicePointManager generally, not only to this proxy.
            ServicePointManager.Expect100Continue = false;
            CookieContainer cookieCont = new CookieContainer();
            WCINAR.CookieContainer = cookieCont;

            Serilog.Log.Debug("WCINAR {@WCINAR} created.", WCINAR);
        }

        internal static string GetVolumeSerial()
        {
            UInt32 SerNum = 0;
            UInt32 MaxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256);
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256);
            string Drive = @"c:\";

            // Reads the serial number of the C: volume; the return value is not checked, so if the
            // call fails SerNum stays 0 and "0" is returned.
            long Ret = GetVolumeInformation(Drive, VolLabel, (UInt32)VolLabel.Capacity, ref SerNum, ref MaxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);

            return Convert.ToString(SerNum);
        }

        /// <summary>
        /// Servis Bağlantı Key ini alır
        /// </summary>
        public string PrepareWS()
        {
            string Result = "";

            Serilog.Log.Debug("FC:PrepareWS()");
            // Login happens only while Key is null or empty; once set, Key is reused by every
            // later call on this instance.
            if (Key == null || Key == "")
            {
                Serilog.Log.Debug("Key = null. Creating Key with GetServiceLogin()");
                try
                {
                    Key = WCINAR.GetServiceLogin(cSettings.WServiceUserName, cSettings.WServicePassword);
                    if (Key == "")
                    {
                        Serilog.Log.Debug("Servis kullanıcı bilgileri hatalı!");
                        Result = "Servis kullanıcı bilgileri hatalı!";
                    }
                }
                catch
                {
                    // Any exception from the login call is caught and turned into a message, and
                    // Key keeps whatever value it had before.
                    Result = "Lisans Servera giriş sağlanamadı.";
                }
            }

            // Checked on every call, even with a cached Key, and this message replaces any login
            // error set above; a null FirmCode does not equal "" and passes.
            if (cSettings.FirmCode == "")
            {
                Serilog.Log.Debug("Firma Kodu bilgisi geçersiz!");
                Result = "Firma Kodu bilgisi geçersiz!";
            }

            Serilog.Log.Debug("FR:PrepareWS={Result}", Result);
            return Result;
        }

        /// <summary>
        /// Uygulamanın lisans kontrolünü yapar.
        /// </summary>
        public string GetAppLisansCheck(string strAppName, string strVersion)
        {
            string strResult = "";

            Serilog.Log.Debug("FC:GetAppLisansCheck({AppName}, {Version})", strAppName, strVersion);
            strResult = PrepareWS();
            if (strResult == "")
            {
                // The application-level check runs first, and any non-empty answer is returned at
                // once as the failure text.
                strResult = WCINAR.GetAppLisansCheck(cSettings.FirmCode, cSettings.GetTerminal(), cSettings.GetLisansNumber(WCINAR.GetAppRef(strAppName, Key)), cSettings.GetVolumeNumber(), cSettings.GetIpAdress(), strAppName, strVersion, Key);
                Serilog.Log.Debug("FR:GetAppLisansCheck={Result}", strResult);
                if (strResult != "")
                    return strResult;

                string strAppLicenceNumber = cSettings.GetLisansNumber(WCINAR.GetAppRef(strAppName, Key));
                // The licence reference is looked up from the firm code, application name and the
                // licence number the settings derive from the application's reference. It then
                // drives the terminal check for this machine's volume number and terminal.
                int iAppLicenceRef = Convert.ToInt32(WCINAR.GetLicenceRef(cSettings.FirmCode, strAppName, strAppLicenceNumber, Key));
                
                Serilog.Log.Debug("FR:GetLicenceRef({Firm},{AppName},{LicenseNumber}={AppLicenseNumber}", cSettings.FirmCode, strAppName, strAppLicenceNumber, iAppLicenceRef);
                strResult = WCINAR.GetTerminalLisansCheck(iAppLicenceRef, cSettings.GetVolumeNumber(), cSettings.GetTerminal(), Key);
                Serilog.Log.Debug("FR:GetTerminalLisansCheck={Result}", strResult);
            }
            Serilog.Log.Debug("FR:GetAppLisansCheck={Result}", strResult);
            return strResult;
        }

        public string GetTerminalLisansCheck(string strAppName)
        {
            string strResult = "";
            strResult = PrepareWS();
            if (strResult == "")
            {
                // Same lookup as in GetAppLisansCheck, but without the application-level check
                // first.
                int iAppLicenceRef = Convert.ToInt32(WCINAR.GetLicenceRef(cSettings.FirmCode, strAppName, cSettings.GetLisansNumber(WCINAR.GetAppRef(strAppName, Key)), Key));
                strResult = WCINAR.GetTerminalLisansCheck(iAppLicenceRef, cSettings.GetVolumeNumber(), cSettings.GetTerminal(), Key);
            }
            return strResult;
        }

        public string GetModulLisansCheck(string strAppName, int dModulNr)
        {
            string strResult = "";
            strResult = PrepareWS();
            if (strResult == "")
            {
                int iAppLicenceRef = Convert.ToInt32(WCINAR.GetLicenceRef(cSettings.FirmCode, strAppName, cSettings.GetLisansNumber(WCINAR.GetAppRef(strAppName, Key)), Key));
                // dModulNr is sent with the licence reference to ask whether that module is
                // licensed.
                strResult = WCINAR.GetModulLisansCheck(iAppLicenceRef, strAppName, dModulNr, Key);
            }
            return strResult;
        }

        /// <summary>
        /// Uygulamanın versiyonunu döndürür.
        /// </summary>
        public string GetAppVersion(string strAppName)
        {
            string strResult = "";
            strResult = PrepareWS();
            if (strResult == "")
            {
                strResult = WCINAR.GetAppVersion(strAppName, Key);
            }
            return strResult;
        }

        /// <summary>
        /// Uygulamanın EXE yolunu döndürür.
        /// </summary>
        public string GetAppPath(string strAppName)
        {
            string strResult = "";
            strResult = PrepareWS();
            if (strResult == "")
            {
                strResult = WCINAR.GetAppPath(strAppName, Key);
            }
            return strResult;
        }

        public string GetAppDesc(string strAppName)
        {
            string strResult = "";
            strResult = PrepareWS();
            if (strResult == "")
            {
                strResult = WCINAR.GetAppDesc(strAppName, Key);
            }
            return strResult;
        }

        public static string CreateLicenseNumber(string strAppRef)
        {
            Serilog.Log.Debug("FC:CreateLicenseNumber({AppRef})", strAppRef);

            // Being static, this reads the shared Utils.cSettings and initializes it with an empty
            // argument when the firm code is not yet set.
            if (string.IsNullOrEmpty(Utils.cSettings.WServiceFirmCode))
            {
                Serilog.Log.Debug("Connection.Utils.cSettings is not initialized.Initializing...", strAppRef);
                Utils.cSettings.Init("");
                Serilog.Log.Debug("Connection.Utils.cSettings initialized.", strAppRef);
            }
            // The result is the firm code without dots, then the current year (four digits), month
            // and day (two each), then strAppRef as a number padded to three digits. For example,
            // firm code "1.2" and app ref "7" give "12", eight date digits, then "007". A
            // non-numeric strAppRef throws FormatException, and values above 999 add more digits.
            string strReturn = Utils.cSettings.WServiceFirmCode.Replace(".", "");
            strReturn = strReturn + DateTime.Now.Year.ToString("0000");
            strReturn = strReturn + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");
            strReturn = strReturn + Convert.ToInt32(strAppRef).ToString("000");
            Serilog.Log.Debug("License {Result} created.",strReturn);
            return strReturn;
        }
    }
}
