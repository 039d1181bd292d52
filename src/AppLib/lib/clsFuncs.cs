using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using AppLib.Data;
using static AppLib.IngressLib;

namespace AppLib.lib
{
    public static class clsFuncs
    {
        /// <summary>
        /// The text of the code in the language that SystemSettings.LanguageCode names.
        /// </summary>
        public static string PopulateMultilangual(string sCode)
        {
            return clsCommon.SQLGetSingleRecord("SELECT Caption FROM Multilangual WHERE Code=@p0 AND Language=@p1", sCode, SystemSettings.LanguageCode);
        }

        public static string PopulateMultilangual_Original(string sCode)
        {
            return PopulateMultilangual(sCode);
        }

        /// <summary>
        /// The texts of two codes, one to a line.
        /// </summary>
        public static string PopulateMultilangual_Original(string sCode1, string sCode2)
        {
            return PopulateMultilangual(sCode1) + Environment.NewLine + PopulateMultilangual(sCode2);
        }

        /// <summary>
        /// A new key each time the login screen opens.
        /// </summary>
        public static string GetLoginTemporaryKey()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>
        /// The account whose code and password both match, with its EmpID, EmpRetire and RolesID.
        /// </summary>
        public static DataTable GetSystemUserInfo(string sEmpCode, string sPassword)
        {
            return Function.GetDataTable("SELECT EmpID, EmpRetire, RolesID FROM SystemUser WHERE Code=@p0 AND Password=@p1", sEmpCode, sPassword);
        }

        public static bool IsUserRolesCanLoginBRASARIX(string sRolesID)
        {
            return clsCommon.ToBoolean(clsCommon.SQLGetSingleRecord("SELECT CanLoginBRASARIX FROM SystemRoles WHERE RolesID=@p0", sRolesID));
        }

        public static void WriteErrorLog(string sModuleName, string sFormName, string sKey, string sMessage)
        {
            AppendLog("ErrorLog.txt", sModuleName + "\t" + sFormName + "\t" + sKey + "\t" + sMessage);
        }

        public static void WriteErrorDebugFile(string sMessage)
        {
            AppendLog("ErrorDebug.txt", sMessage);
        }

        // Appends a dated line to a log file in the program's folder. A log that cannot be written
        // is skipped, so that logging never stops the caller.
        private static void AppendLog(string sFileName, string sLine)
        {
            try
            {
                File.AppendAllText(Path.Combine(SystemSettings.StartupPath, sFileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + sLine + Environment.NewLine);
            }
            catch { }
        }

        public static bool IsDeviceConnected_ping(string sIPAddress)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(sIPAddress, 1000).Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This PC's IPv4 addresses, loopback first; always at least two entries.
        /// </summary>
        public static string[] GetCurrentPCIPAddress()
        {
            List<string> lstAddress = new List<string> { IPAddress.Loopback.ToString() };
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    lstAddress.Add(ip.ToString());
            }
            if (lstAddress.Count < 2)
                lstAddress.Add(lstAddress[0]);
            return lstAddress.ToArray();
        }
    }
}
