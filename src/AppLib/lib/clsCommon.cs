using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AppLib.Data;

namespace AppLib.lib
{
    /// <summary>
    /// Conversions of text to values; a text that does not convert gives the type's empty value.
    /// </summary>
    public static class clsCommon
    {
        public static int ToInt(string sValue)
        {
            int.TryParse(sValue, out int iValue);
            return iValue;
        }

        public static bool ToBoolean(string sValue)
        {
            bool.TryParse(sValue, out bool bValue);
            return bValue;
        }

        public static DateTime ToDateTime(string sValue)
        {
            return DateTime.TryParse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dtValue) ? dtValue : DateTime.MinValue;
        }

        public static bool IsIP(string sValue)
        {
            return IPAddress.TryParse(sValue, out _);
        }

        /// <summary>
        /// The first IPv4 address of the host name, as text.
        /// </summary>
        public static string GetIpAddressByURL(string sURL)
        {
            return Dns.GetHostAddresses(sURL).First(ip => ip.AddressFamily == AddressFamily.InterNetwork).ToString();
        }

        /// <summary>
        /// The first column of the first row as text; empty when there is no row.
        /// </summary>
        public static string SQLGetSingleRecord(string sSQL, params object[] values)
        {
            using (DataTable dtbResult = Function.GetDataTable(sSQL, values))
            {
                return dtbResult.Rows.Count > 0 ? dtbResult.Rows[0][0].ToString() : string.Empty;
            }
        }
    }
}
