/*
 * Holds process-wide settings and session state in static fields, filled once at startup by Init.
 * Init first makes sure App.cfg exists and creates the Logs folder. It then configures the Serilog
 * logger from App.cfg and calls LoadSettings, which reads Config.cfg and passes each known element
 * through Decrypt. After a successful read it runs a licence check, connects clsDataBase with the
 * decrypted server values, hands that connection to cUtils, builds cLogo and optionally runs an
 * install query. SaveSettings writes the same fields back through Encrypt, and cUtils changes the
 * user, firm and database fields through their internal backing fields during login.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Connection.Controller;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Data.SqlTypes;
using SharpConfig;
using System.Security.Principal;
using Serilog;
using Serilog.Events;

namespace Connection.Utils
{
    /// <summary>
    /// Static class, so one copy of every value is shared by the whole process; public properties
    /// only read, while internal backing fields are written from cUtils during login.
    /// </summary>
    public static class cSettings
    {
        #region Ek Tanımlar

        /// <summary>
        /// Must be set by the caller before Init, which passes it to every licence call.
        /// </summary>
        public static string AppName;
        /// <summary>
        /// Table name prefix that cUtils puts before its _USERS, _PARAMS and _TERMINAL table names;
        /// nothing in this class sets it.
        /// </summary>
        public static string AppDBPrefix;
        /// <summary>
        /// Filled by Init from the licence object when the check could be read, otherwise set to an
        /// empty string together with AppLastVersion.
        /// </summary>
        public static string AppDescription;
        public static string AppLastVersion;
        /// <summary>
        /// Passed to clsDataBase.Connect inside Init, so a change only takes effect if made before
        /// Init runs.
        /// </summary>
        public static clsDataBase.ConnectionType SqlConType = clsDataBase.ConnectionType.TCPIP;

        #endregion


        #region "Class Tanımları"
        /// <summary>
        /// Created by Init only after Config.cfg loads and the licence text is empty; null until
        /// then.
        /// </summary>
        public static clsDataBase cDB;
        /// <summary>
        /// Built by Init with the firm and period from Config.cfg, then replaced by
        /// cUtils.UserLogin with the firm and period the user chose.
        /// </summary>
        public static clsLogo cLogo;
        #endregion


        #region "Server Stinger Ramdaki Değişkenler"
        /// <summary>
        /// These backing fields get their values from LoadSettings, which decrypts them from
        /// Config.cfg, and SaveSettings writes them back; the properties have no setters.
        /// </summary>
        private static string _DBServerName;
        public static string DBServerName
        {
            get
            {
                return _DBServerName;
            }
        }

        /// <summary>
        /// Internal so cUtils.UserLogin can replace it with the chosen firm's database name after
        /// the terminal check.
        /// </summary>
        internal static string _DBName;
        public static string DBName
        {
            get
            {
                return _DBName;
            }
        }

        private static string _DBUserName;
        public static string DBUserName
        {
            get
            {
                return _DBUserName;
            }
        }

        private static string _DBPassword;
        public static string DBPassword
        {
            get
            {
                return _DBPassword;
            }

        }

        /// <summary>
        /// Loaded from Config.cfg, then overwritten at login with the firm number as three digits,
        /// e.g. 5 becomes 005.
        /// </summary>
        internal static string _LogoFirmNo;
        public static string LogoFirmNo
        {
            get
            {
                return _LogoFirmNo;
            }
        }

        /// <summary>
        /// Loaded from Config.cfg, then overwritten at login with two digits, e.g. 3 becomes 03.
        /// </summary>
        internal static string _LogoPeriodNo;
        public static string LogoPeriodNo
        {
            get
            {
                return _LogoPeriodNo;
            }
        }


        internal static string _LogoUserName;
        public static string LogoUserName
        {
            get
            {
                return _LogoUserName;
            }
        }

        internal static string _LogoPassword;
        public static string LogoPassword
        {
            get
            {
                return _LogoPassword;
            }
        }

        /// <summary>
        /// Set only by UserLogin as "(" + firm number + ") " followed by the NAME column of the
        /// firm table, e.g. (005) and the name.
        /// </summary>
        internal static string _LogoFirmDesc;
        public static string LogoFirmDesc
        {
            get
            {
                return _LogoFirmDesc;
            }
        }

        /// <summary>
        /// Set only by UserLogin to the formatted period text read from the period table.
        /// </summary>
        internal static string _LogoPeriodDesc;
        public static string LogoPeriodDesc
        {
            get
            {
                return _LogoPeriodDesc;
            }
        }

        /// <summary>
        /// Set by cUtils.CheckUserPass from LOGICALREF when the password matches; it stays 0 until
        /// a login succeeds, and the parameter queries in cUtils filter on it.
        /// </summary>
        internal static int _UserRef;
        public static int UserRef
        {
            get
            {
                return _UserRef;
            }
        }

        internal static string _UserName;
        public static string UserName
        {
            get
            {
                return _UserName;
            }
        }


        /// <summary>
        /// The web service fields have no setters here, so they only pass from LoadSettings back
        /// out through SaveSettings and the internal getters.
        /// </summary>
        private static string _WServiceFirmCode;
        internal static string WServiceFirmCode
        {
            get
            {
                return _WServiceFirmCode;
            }
        }
        private static string _WServiceUserName;
        internal static string WServiceUserName
        {
            get
            {
                return _WServiceUserName;
            }
        }
        private static string _WServicePassword;
        internal static string WServicePassword
        {
            get
            {
                return _WServicePassword;
            }
        }

        /// <summary>
        /// SaveSettings is the one place that takes this value from its caller; every other saved
        /// value comes from fields loaded earlier.
        /// </summary>
        private static string _LisansNumber;
        internal static string LicenseNumber
        {
            get
            {
                return _LisansNumber;
            }
        }

        /// <summary>
        /// The MySQL values are loaded and saved but have no getters, so nothing outside this class
        /// reads them.
        /// </summary>
        private static string _Mysql_ServerName;
        private static string _Mysql_DBName;
        private static string _Mysql_UserName;
        private static string _Mysql_Password;
        #endregion


        #region Ekstra Tanımlamalar
        /// <summary>
        /// These three strings feed key derivation and the IV in Encrypt and Decrypt. Changing any
        /// of them makes existing Config.cfg values and the PASSWORD_ column read by
        /// cUtils.CheckUserPass undecryptable. VIKey's ASCII bytes are used directly as the IV, so
        /// it must stay 16 characters to match the cipher's 16-byte block.
        /// </summary>
        private readonly static string PasswordHash = "PASSWORD_PLACEHOLDER";
        private readonly static string SaltKey = "SALT_PLACEHOLDER";
        private readonly static string VIKey = "IV_PLACEHOLDER16";
        /// <summary>
        /// Set once by the static constructor to the local application data folder.
        /// </summary>
        private static string _strTempFolder;
        public static string TempFolder
        {
            get
            {
                return _strTempFolder;
            }
        }
        #endregion


        #region Hata Class'ı
        /// <summary>
        /// One shared instance: every failing step overwrites ErrorOperation and ErrorText, so
        /// callers must read LastError right after a false result, before another call replaces it.
        /// </summary>
        private static clsErrorInfo _cErrorInfo = new clsErrorInfo();
        public static clsErrorInfo LastError
        {
            get
            {
                return _cErrorInfo;
            }
        }
        #endregion


        /// <summary>
        /// Runs once, before any member of the class is first used.
        /// </summary>
        static cSettings()
        {
            _strTempFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }


        /// <summary>
        /// Returns true only when Config.cfg loads, the licence text is empty, the database
        /// connects and the install query, if given, runs. On false, LastError names the failing
        /// step. A Logs folder that cannot be created throws instead of returning false.
        /// </summary>
        public static bool Init(string strInstallQuery = "")
        {
            bool blnReturn = false;
            bool IsLicenceReading = false;

            Configuration config;
            Section section;


            // A missing App.cfg is created holding only the Debug Config section with
            // MinDebugLevel set to Error, so a first run has a level to read below.
            if (!File.Exists("App.cfg"))
            {
                config = new Configuration();
                section = config["Debug Config"];

                section["MinDebugLevel"].SetValue<LogEventLevel>(LogEventLevel.Error);
                config.Save("App.cfg");
            }
            else
            {
                config = Configuration.LoadFromFile("App.cfg");
            }


            // Logs sits under the executable's folder, while App.cfg and Config.cfg are relative
            // paths resolved against the current working directory.
            if (!Directory.Exists(Application.StartupPath + "\\Logs"))
            {
                try
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Logs");
                }
                catch (Exception ex)
                {
                    // The error is rethrown with the folder path, so Init ends with an exception
                    // here rather than a false result.
                    throw new Exception(string.Format("{0} klasörü oluşturulamadı!", Application.StartupPath + "\\Logs"), ex);
                }
            }

            section = config["Debug Config"];

            // One file per date, named with the machine and Windows user names. The sink accepts
            // Verbose, so the MinDebugLevel from App.cfg alone decides which events are written.
            Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                    .Enrich.WithProcessId()
                    .Enrich.WithProperty("UserName", WindowsIdentity.GetCurrent().Name)
                    .WriteTo.RollingFile(Application.StartupPath + "\\Logs\\CNRLog_" + Environment.MachineName + "_" + Environment.UserName + "_{Date}.txt"
                        , LogEventLevel .Verbose, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level}] ({UserName})({ProcessId}) {Message}{NewLine}{Exception}")
                    .MinimumLevel.Is(section["MinDebugLevel"].GetValue<LogEventLevel>())
                    .CreateLogger();

            Serilog.Log.Information("Application started at {Now}", DateTime.Now);

            // If Config.cfg cannot be read, LoadSettings has already filled LastError and Init
            // returns false without connecting.
            if (LoadSettings())
            {
                clsLicence cLicence = new clsLicence(null);
                _cErrorInfo.ErrorOperation = "Lisans Kontrol";
                // A thrown licence check is treated as unreadable rather than failed: the error
                // text is cleared so startup continues, and only the description and version
                // fields end up empty.
                try
                {
                    _cErrorInfo.ErrorText = cLicence.GetAppLisansCheck(cSettings.AppName, cUtils.GetAppVersion());
                    IsLicenceReading = true;
                }
                catch
                {
                    _cErrorInfo.ErrorText = "";
                    IsLicenceReading = false;
                }

                // Empty text means the check passed or could not be performed; any non-empty text
                // stops Init here and stays in LastError as the reason.
                if (String.IsNullOrEmpty(_cErrorInfo.ErrorText))
                {
                    if (IsLicenceReading)
                    {
                        cSettings.AppDescription = cLicence.GetAppDesc(cSettings.AppName);
                        cSettings.AppLastVersion = cLicence.GetAppVersion(cSettings.AppName);
                    }
                    else
                    {
                        cSettings.AppDescription = "";
                        cSettings.AppLastVersion = "";
                    }

                    cDB = new clsDataBase();
                    _cErrorInfo.ErrorOperation = "Veritabanı Bağlantısı";
                    // Connect reports failure by returning a message; an empty string means the
                    // connection is open.
                    _cErrorInfo.ErrorText = cDB.Connect(_DBServerName, _DBName, _DBUserName, _DBPassword, SqlConType, "TERAPI");
                    if (_cErrorInfo.ErrorText == "")
                    {
                        // cUtils keeps its own reference, so its query methods work only after
                        // this point.
                        cUtils.SetDB(cDB);
                        // Uses the firm and period loaded from Config.cfg; UserLogin builds a new
                        // instance later.
                        cLogo = new clsLogo(cDB, _LogoFirmNo, _LogoPeriodNo);

                        if (!String.IsNullOrEmpty(strInstallQuery))
                        {
                            try
                            {
                                // A failed install query keeps the connection and cLogo in place
                                // but makes Init return false with the exception message in
                                // LastError.
                                cDB.ExecuteResult(strInstallQuery);
                                blnReturn = true;
                            }
                            catch (Exception ex)
                            {
                                _cErrorInfo.ErrorOperation = "Kurulum Sorgusu (InstallQuery)";
                                _cErrorInfo.ErrorText = ex.Message;
                                blnReturn = false;
                            }
                        }
                        else
                        {
                            blnReturn = true;
                        }
                    }
                }
            }

            return blnReturn;

        }


        #region Ayar Kaydetme ve Okuma

        /// <summary>
        /// Writes every settings field, each encrypted and Base64 encoded, into three groups under
        /// SETTINGS. The element names must match the cases in LoadSettings for values to be read
        /// back. A null field is saved as the encryption of an empty string, because Encrypt maps
        /// null to empty.
        /// </summary>
        internal static bool SaveSettings(string strLicenseNumber, string strFileName = "Config.cfg")
        {
            bool blnReturn = false;
            // Stored in the field even if writing the file fails below.
            _LisansNumber = strLicenseNumber;

            // The writer creates or overwrites the file before the try block, so a file that
            // cannot be opened surfaces as an exception instead of a false result.
            using (XmlTextWriter xmlDocument = new XmlTextWriter(strFileName, System.Text.Encoding.UTF8))
            {
                try
                {
                    xmlDocument.WriteStartDocument();
                    xmlDocument.WriteStartElement("SETTINGS");

                    xmlDocument.WriteStartElement("SERVER_AND_LOGO_SETTINGS");
                    xmlDocument.WriteElementString("SERVER", Encrypt(_DBServerName));
                    xmlDocument.WriteElementString("DATABASE", Encrypt(_DBName));
                    xmlDocument.WriteElementString("USER_NAME", Encrypt(_DBUserName));
                    xmlDocument.WriteElementString("PASSWORD", Encrypt(_DBPassword));

                    xmlDocument.WriteElementString("FIRM", Encrypt(_LogoFirmNo));
                    xmlDocument.WriteElementString("PERIOD", Encrypt(_LogoPeriodNo));
                    xmlDocument.WriteElementString("LOGO_USER_NAME", Encrypt(_LogoUserName));
                    xmlDocument.WriteElementString("LOGO_PASSWORD", Encrypt(_LogoPassword));
                    xmlDocument.WriteEndElement();

                    xmlDocument.WriteStartElement("OTHER_SETTINGS");
                    xmlDocument.WriteElementString("FIRMA_KOD", Encrypt(_WServiceFirmCode));
                    xmlDocument.WriteElementString("WSERVICE_USERNAME", Encrypt(_WServiceUserName));
                    xmlDocument.WriteElementString("WSERVICE_PASSWORD", Encrypt(_WServicePassword));
                    xmlDocument.WriteElementString("LISANS_NUMBER", Encrypt(_LisansNumber));
                    xmlDocument.WriteEndElement();

                    xmlDocument.WriteStartElement("MYSQL_SETTINGS");
                    xmlDocument.WriteElementString("MYSQL_SERVER", Encrypt(_Mysql_ServerName));
                    xmlDocument.WriteElementString("MYSQL_DATABASE", Encrypt(_Mysql_DBName));
                    xmlDocument.WriteElementString("MYSQL_USER_NAME", Encrypt(_Mysql_UserName));
                    xmlDocument.WriteElementString("MYSQL_PASSWORD", Encrypt(_Mysql_Password));
                    xmlDocument.WriteEndElement();

                    xmlDocument.WriteEndElement();
                    xmlDocument.WriteEndDocument();
                    xmlDocument.Close();

                    Serilog.Log.Debug("Writing XML Document {@xmlDocument}", xmlDocument);

                    blnReturn = true;
                }
                catch (Exception ex)
                {
                    blnReturn = false;
                    _cErrorInfo.ErrorOperation = "Konfigürasyon Yazma (" + strFileName + ")";
                    _cErrorInfo.ErrorText = ex.Message;
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// Reads the file as a flat stream of elements: grouping elements and unknown names are
        /// skipped and only the known leaf names are matched, so nesting and order do not matter. A
        /// name missing from the file leaves its field unchanged. An error while reading or
        /// decrypting returns false with LastError set, and fields decrypted before the error keep
        /// their new values.
        /// </summary>
        private static bool LoadSettings(string strFileName = "Config.cfg")
        {
            bool blnReturn = false;

            using (XmlTextReader xmlReader = new XmlTextReader(strFileName))
            {
                try
                {
                    // A null resolver keeps the reader from fetching external resources the
                    // document refers to.
                    xmlReader.XmlResolver = null;
                    while (xmlReader.Read())
                    {
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            switch (xmlReader.Name)
                            {
                                case "SERVER":
                                    {
                                        // ReadString returns the element's text content, which
                                        // Decrypt turns back into the plain value.
                                        _DBServerName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "DATABASE":
                                    {
                                        _DBName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "USER_NAME":
                                    {
                                        _DBUserName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "PASSWORD":
                                    {
                                        _DBPassword = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "FIRM":
                                    {
                                        _LogoFirmNo = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "PERIOD":
                                    {
                                        _LogoPeriodNo = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "LOGO_USER_NAME":
                                    {
                                        _LogoUserName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "LOGO_PASSWORD":
                                    {
                                        _LogoPassword = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }
                                case "FIRMA_KOD":
                                    {
                                        _WServiceFirmCode = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }
                                case "WSERVICE_USERNAME":
                                    {
                                        _WServiceUserName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }
                                case "WSERVICE_PASSWORD":
                                    {
                                        _WServicePassword = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }
                                case "LISANS_NUMBER":
                                    {
                                        _LisansNumber = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }
                                case "MYSQL_SERVER":
                                    {
                                        _Mysql_ServerName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "MYSQL_DATABASE":
                                    {
                                        _Mysql_DBName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "MYSQL_USER_NAME":
                                    {
                                        _Mysql_UserName = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                                case "MYSQL_PASSWORD":
                                    {
                                        _Mysql_Password = Decrypt(Convert.ToString(xmlReader.ReadString()));
                                        break;
                                    }

                            }
                        }
                    }
                    xmlReader.Close();

                    blnReturn = true;
                }
                catch (Exception ex)
                {
                    blnReturn = false;
                    Serilog.Log.Error("Konfigürasyon Okuma (" + strFileName + ") hatası.Detay:" + ex.Message);
                    _cErrorInfo.ErrorOperation = "Konfigürasyon Okuma (" + strFileName + ")";
                    _cErrorInfo.ErrorText = ex.Message;
                }
            }

            return blnReturn;
        }

        #endregion


        #region Şifreleme işlemleri
        /// <summary>
        /// Reverses Encrypt: Base64 decoding, a 32-byte key derived by Rfc2898DeriveBytes from the
        /// fixed password and salt, and CBC with the fixed IV. Padding is off because Encrypt pads
        /// with zero bytes, which TrimEnd removes instead. For example, 5 UTF-8 bytes come back as
        /// those 5 bytes plus 11 zeros, and the trim leaves the 5 characters. A value that really
        /// ends in '\0' loses those characters, and input that is not Base64 throws
        /// FormatException.
        /// </summary>
        internal static string Decrypt(string encryptedText)
        {
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
            byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));

            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // With no padding removed, the plaintext is exactly as long as the ciphertext, so this
            // buffer fits it.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);


            memoryStream.Close();
            cryptoStream.Close();

            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }

        /// <summary>
        /// Null is treated as an empty string. Zero padding rounds the UTF-8 bytes up to a multiple
        /// of 16, so a 20-byte value gives 32 bytes of ciphertext and 44 Base64 characters.
        /// </summary>
        internal static string Encrypt(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText ?? "");
            byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };

            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            byte[] cipherTextBytes;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // The array is taken after FlushFinalBlock so the last padded block is
                    // included.
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        #endregion



        #region Bilgisayar ve Network Bilgileri
        /// <summary>
        /// Returns the Windows account name of the current process in its domain- or
        /// machine-qualified form; cUtils matches it against the CODE column of the _TERMINAL
        /// table.
        /// </summary>
        public static string GetTerminal()
        {
            WindowsIdentity wi = WindowsIdentity.GetCurrent();
            return wi.Name.ToString();
        }



        #endregion
    }
}
