using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Connection.Controller
{
    /// <summary>
    /// Licence service settings of one caller and the facts about this computer that the licence
    /// service is told.
    /// </summary>
    public class clsSettings
    {
        public string WServiceUserName { get; set; }
        public string WServicePassword { get; set; }
        public string LicenseNumber { get; set; }
        public string FirmCode { get; set; }

        public string GetTerminal()
        {
            return Utils.cSettings.GetTerminal();
        }

        /// <summary>
        /// The licence number made for this application (see clsLicence.CreateLicenseNumber, which
        /// ends it with the application ref in three digits) among those in LicenseNumber,
        /// separated by ';'.
        /// </summary>
        public string GetLisansNumber(int dAppRef)
        {
            foreach (string strNumber in (LicenseNumber ?? "").Split(';'))
            {
                if (strNumber.Trim().EndsWith(dAppRef.ToString("000")))
                    return strNumber.Trim();
            }
            return "";
        }

        public string GetVolumeNumber()
        {
            try
            {
                return clsLicence.GetVolumeSerial();
            }
            catch (TypeLoadException)
            {
                // No kernel32 outside Windows: the volume has no serial to tell.
                return "";
            }
        }

        public string GetIpAdress()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip.Address))
                        return ip.Address.ToString();
                }
            }
            return "";
        }

        public string Encrypt(string strText)
        {
            return Utils.cSettings.Encrypt(strText);
        }
    }
}
