/*
 * Opens a session on an external COM application object and turns errors from its data objects
 * into readable text. Connect creates the application object and logs in with the given user, firm
 * and period numbers, then returns an empty string on success or the error message. GetError joins
 * a data object's error code, descriptions and validation errors into one message.
 */
using System;
using System.Windows.Forms;

namespace Connection.Controller
{
    public class clsLobject
    {
        private UnityObjects.UnityApplication doUnityApp;

        public string Connect(int dFirmNo, int dPeriodNo, string strUserName, string strPassword)
        {
            string strErr = "";

            try
            {
                doUnityApp = new UnityObjects.UnityApplication();

                // Versiyon bilgisi aliniyor
                int iVersion = Convert.ToInt32(doUnityApp.Version().Replace("Logo Objects", ""));
                // The version text has a fixed prefix removed and is parsed as an integer; if
                // parsing fails, Convert throws and that message is returned. Both branches run
                // the same Login call.
                if (iVersion < 21200)
                {
                    if (doUnityApp.Login(strUserName, strPassword, dFirmNo, dPeriodNo) == false)
                    {
                        throw new Exception("Logo Bağlantı Hatası! Detay : " + doUnityApp.GetLastError().ToString() + " " + doUnityApp.GetLastErrorString());
                    }
                }
                else
                {
                    if (doUnityApp.Login(strUserName, strPassword, dFirmNo, dPeriodNo) == false)
                    {
                        throw new Exception("Logo Bağlantı Hatası! Detay : " + doUnityApp.GetLastError().ToString() + " " + doUnityApp.GetLastErrorString());
                    }
                }
                strErr = "";
            }
            catch (Exception e)
            {
                strErr = e.Message;
            }

            return strErr;
        }

        public string GetError(UnityObjects.Data doUnityObjectData)
        {
            string strErr = "";
            // The database error line appears only for a non-zero ErrorCode.
            if (doUnityObjectData.ErrorCode != 0)
                strErr = String.Format("DataBase Hatası:{0}. Detay:{1} - {2}", doUnityObjectData.ErrorCode, doUnityObjectData.ErrorDesc, doUnityObjectData.DBErrorDesc);

            // Each validation error is appended on its own line after the database error; an empty
            // result means no error was reported.
            if (doUnityObjectData.ValidateErrors.Count > 0)
            {
                for (int i = 0; i < doUnityObjectData.ValidateErrors.Count; i++)
                {
                    strErr += "Hata : " + doUnityObjectData.ValidateErrors[i].ID.ToString() + ". Detay :" + doUnityObjectData.ValidateErrors[i].Error + "." + Environment.NewLine;
                }
            }
            return strErr;
        }
    }
}
