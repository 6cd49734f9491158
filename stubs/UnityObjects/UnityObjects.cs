// Plain stand-in for the ERP's object library (its UnityObjects COM server), for this project:
// the ERP host program is not rebuilt here. Only the members clsLobject calls. It reports a
// version number, takes a login with a user name as the ERP would let clsLobject go on, refuses
// one without, and tells why through GetLastError / GetLastErrorString.
using System.Collections.Generic;

namespace UnityObjects
{
    public class UnityApplication
    {
        private int dLastError;
        private string strLastError = "";

        public string Version()
        {
            return "21200";
        }

        public bool Login(string strUserName, string strPassword, int dFirmNo, int dPeriodNo)
        {
            if (string.IsNullOrEmpty(strUserName))
            {
                dLastError = 1;
                strLastError = "Kullanıcı adı boş.";
                return false;
            }
            dLastError = 0;
            strLastError = "";
            return true;
        }

        public int GetLastError()
        {
            return dLastError;
        }

        public string GetLastErrorString()
        {
            return strLastError;
        }
    }

    public class Data
    {
        public int ErrorCode { get; set; }
        public string ErrorDesc { get; set; }
        public string DBErrorDesc { get; set; }
        public List<ValidateError> ValidateErrors { get; } = new List<ValidateError>();
    }

    public class ValidateError
    {
        public int ID { get; set; }
        public string Error { get; set; }
    }
}
