/*
 * Fills the shared static settings in clsConst and SystemSettings when the application starts. The
 * version text comes from the product version. The database server's host and port come from a
 * two-line key=value file, found through the DatabaseFile entry of App.Config and read by
 * ReadKeyValueFile. LoadDatabaseConfigFromServer and FetchServerDateTime each open one TCP
 * connection to that host, send one request and read until the server closes the connection, while
 * IsServerMachine only compares the host with the local addresses. The mapped App.Config path is
 * built from SystemSettings.StartupPath, so that value needs to be set first. The other methods
 * map category names to indices and back, pad messages for known forms, and read a shared file and
 * a config flag.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using AppLib;
using AppLib.lib;
using static AppLib.IngressLib;
using DevExpress.XtraEditors;

namespace StartupConfiguration
{
    /// <summary>
    /// Holds only static methods, and the state they share lives in clsConst and SystemSettings.
    /// </summary>
    internal class StartupHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeVersionSettings()
        {
            try
            {
                string version = Application.ProductVersion;

                clsConst.Application_NameServer = "IngressServer.Net";
                clsConst.Application_FullVersion = version;
                clsConst.Application_Name = "Ingress";
                clsConst.Application_DBName = "Sql045";

                // At least three dot-separated parts are needed. With fewer, the indexing below
                // throws and the empty catch swallows it, so only the clsConst fields assigned
                // above keep their new values and SystemSettings is not touched.
                string[] ver = version.Split('.');
                clsConst.Application_Version = "APPTEST" + ver[0] + ".0." + ver[1];
                clsConst.Application_Version_Display = "3E5 Version " + ver[0] + "." + ver[1] + "." + ver[2];

                SystemSettings.SoftwareName = clsConst.Application_Name + " - " + clsConst.Application_Version_Display;
                SystemSettings.AppVersion = version;
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the text after the first '=' on each of the first two lines of the file, as
        /// entries [0] and [1]. The callers in this class use them as host and port. Both are empty
        /// strings when the file is missing or any of those lines fails to parse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string[] ReadKeyValueFile(string fileName)
        {
            FileStream FS = null;
            StreamReader sr = null;

            string[] ret = new string[2];
            try
            {
                if (File.Exists(fileName))
                {
                    // FileShare.ReadWrite lets the file be opened while another process holds it
                    // open for writing.
                    FS = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(FS);

                    string line;
                    int i = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines after the second are still read but ignored, and a file with only
                        // one line leaves ret[1] null.
                        if (i < 2)
                        {
                            string[] l = line.Split('=');
                            // Only l[1] is kept, so "host=a=b" yields "a". A line with no '='
                            // throws IndexOutOfRangeException, which the catch turns into two
                            // empty strings.
                            ret[i] = l[1];
                        }

                        i++;
                    }
                }
                else
                {
                    ret[0] = "";
                    ret[1] = "";

                    clsFuncs.WriteErrorDebugFile("File Not Found : File Location = ");
                }

                return ret;
            }
            catch (Exception ex)
            {
                clsFuncs.WriteErrorDebugFile("Error: " + Environment.NewLine + ex.ToString());
                ret[0] = "";
                ret[1] = "";
                return ret;
            }
            finally
            {
                // Runs after either return, and closes the reader before the stream it wraps.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (FS != null)
                {
                    FS.Close();
                    FS.Dispose();
                }
            }
        }

        /// <summary>
        /// Asks the configured server for the database connection string and type, and stores them
        /// in SystemSettings.ConnectionString and SystemSettings.Database. If the ping check fails
        /// or any exception occurs, it logs and returns with both settings unchanged. bDoesServerCS
        /// is only ever set to true and never reset, so the caller's value survives when the host
        /// is not local.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadDatabaseConfigFromServer(ref bool bDoesServerCS)
        {
            TcpClient tcpClient = null;
            NetworkStream networkStream = null;

            string sIPAddress = string.Empty;
            int iServicePort = 0;
            try
            {
                ExeConfigurationFileMap config = new ExeConfigurationFileMap();
                config.ExeConfigFilename = SystemSettings.StartupPath + "\\App.Config"; 
                Configuration oConfig = ConfigurationManager.OpenMappedExeConfiguration(config, ConfigurationUserLevel.None);

                // A missing DatabaseFile or SetCheckIpAddress key makes .Value throw, which ends
                // in the catch.
                string[] hostport = ReadKeyValueFile(oConfig.AppSettings.Settings["DatabaseFile"].Value);
                sIPAddress = hostport[0];
                iServicePort = clsCommon.ToInt(hostport[1]);

                // Host names are resolved to an address first because IPAddress.Parse below
                // accepts only literal addresses.
                if (!clsCommon.IsIP(sIPAddress))
                    sIPAddress = clsCommon.GetIpAddressByURL(sIPAddress);

                if (clsCommon.ToBoolean(oConfig.AppSettings.Settings["SetCheckIpAddress"].Value))
                    if (!clsFuncs.IsDeviceConnected_ping(sIPAddress))
                    {
                        clsFuncs.WriteErrorDebugFile("DataSource Server " + sIPAddress + " Busy");
                        return;
                    }

                string[] arrPCIPAddress = clsFuncs.GetCurrentPCIPAddress();
                // This check runs before connecting, so bDoesServerCS is already true even when
                // the connection later fails. Indexing arrPCIPAddress[1] expects at least two
                // local addresses; with fewer, a host that matches neither earlier test throws
                // into the catch.
                if ((sIPAddress == "localhost") || (sIPAddress.ToUpper().Equals("LOCAL HOST")) || (sIPAddress == arrPCIPAddress[0]) || (sIPAddress == arrPCIPAddress[1]))
                    bDoesServerCS = true;

                tcpClient = new TcpClient();
                // IPAddress.Parse throws for text that is not an address, such as the empty host
                // returned for a missing file. An out-of-range port makes IPEndPoint throw. Both
                // cases end in the catch.
                IPEndPoint iPEndpoint = new IPEndPoint(IPAddress.Parse(sIPAddress), iServicePort);
                tcpClient.Connect(iPEndpoint);

                networkStream = tcpClient.GetStream();
                if (networkStream != null)
                {
                    string data = AppLib.core.Client.Client_RequestDBConfig();
                    // The request is sent as ASCII, so any non-ASCII character in it is replaced
                    // with '?'.
                    byte[] writeBuffer = new ASCIIEncoding().GetBytes(data);
                    networkStream.Write(writeBuffer, 0, writeBuffer.Length);
                    networkStream.Flush();

                    if (networkStream.CanRead)
                    {
                        byte[] readBuffer = new byte[1024];

                        StringBuilder myCompleteMessage = new StringBuilder();
                        int numberOfBytesRead = 0;
                        // Reads go on until the server closes the connection, so a reply that
                        // comes in several packets is read whole, in 1024-byte chunks, with a
                        // 30-second timeout on each read.
                        do
                        {
                            networkStream.ReadTimeout = 30000;
                            numberOfBytesRead = networkStream.Read(readBuffer, 0, readBuffer.Length);
                            myCompleteMessage.AppendFormat("{0}", Encoding.ASCII.GetString(readBuffer, 0, numberOfBytesRead));

                        }
                        while (numberOfBytesRead > 0);

                        // A reply that parses as the numeric code for an empty connection string
                        // is stored as that code's text in ConnectionString, and Database is set
                        // to none.
                        if (clsCommon.ToInt(myCompleteMessage.ToString()) == Convert.ToInt32(ServerResult.Client_ConnectionString_Is_Empty))
                        {
                            SystemSettings.ConnectionString = Convert.ToInt32(ServerResult.Client_ConnectionString_Is_Empty).ToString();
                            SystemSettings.Database = DatabaseType.none;
                            return;
                        }

                        // Otherwise the decrypted reply is "<connection string>|-|database:
                        // <type>". A reply without the separator makes sText[1] throw before
                        // either setting changes, which is caught and logged.
                        string[] sText = AppLib.core.DatabaseManagement.Decrypt(myCompleteMessage.ToString()).Split(new string[] { "|-|" }, StringSplitOptions.None);
                        string sType = sText[1];
                        SystemSettings.ConnectionString = sText[0];
                        // Matching is exact and case-sensitive on the whole second segment. An
                        // unknown type also clears the connection string set just above, leaving
                        // an empty string paired with none.
                        switch (sType)
                        {
                            case "database: MicrosoftSQLServer":
                                SystemSettings.Database = DatabaseType.MicrosoftSQLServer;
                                break;
                            case "database: MicrosoftSQLExpress":
                                SystemSettings.Database = DatabaseType.MicrosoftSQLExpress;
                                break;
                            case "database: MySql":
                                SystemSettings.Database = DatabaseType.MySql;
                                break;
                            case "database: Firebird":
                                SystemSettings.Database = DatabaseType.Firebird;
                                break;
                            case "database: SQLite":
                                SystemSettings.Database = DatabaseType.SQLite;
                                break;
                            default:
                                SystemSettings.ConnectionString = "";
                                SystemSettings.Database = DatabaseType.none;
                                break;
                        }
                    }
                }
                return;
            }
            catch
            {
                clsFuncs.WriteErrorDebugFile("Unable to connect to server " + sIPAddress);
                return;
            }
            finally
            {
                // Cleanup runs on every path, including the early returns after the ping check and
                // after the empty-string code.
                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }

                if (networkStream != null)
                {
                    networkStream.Close();
                    networkStream.Dispose();
                    networkStream = null;
                }
            }
        }

        /// <summary>
        /// Requests the server's current time, using the same host file and ping check as
        /// LoadDatabaseConfigFromServer, and returns it. DateTime.MinValue comes back when the ping
        /// check fails, the reply is blank or any exception occurs, so that value marks failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime FetchServerDateTime()
        {
            DateTime dt = DateTime.MinValue;
            TcpClient tcpClient = null;
            NetworkStream networkStream = null;

            string sIPAddress = string.Empty;
            int iServicePort = 0;
            try
            {
                ExeConfigurationFileMap config = new ExeConfigurationFileMap();
                config.ExeConfigFilename = SystemSettings.StartupPath + "\\App.Config";
                Configuration oConfig = ConfigurationManager.OpenMappedExeConfiguration(config, ConfigurationUserLevel.None);

                string[] hostport = ReadKeyValueFile(oConfig.AppSettings.Settings["DatabaseFile"].Value);
                sIPAddress = hostport[0];
                iServicePort = clsCommon.ToInt(hostport[1]);

                if (!clsCommon.IsIP(sIPAddress))
                    sIPAddress = clsCommon.GetIpAddressByURL(sIPAddress);

                if (clsCommon.ToBoolean(oConfig.AppSettings.Settings["SetCheckIpAddress"].Value))
                    if (!clsFuncs.IsDeviceConnected_ping(sIPAddress))
                    {
                        clsFuncs.WriteErrorDebugFile("DataSource Server " + sIPAddress + " Busy");
                        return dt;
                    }

                tcpClient = new TcpClient();
                IPEndPoint iPEndpoint = new IPEndPoint(IPAddress.Parse(sIPAddress), iServicePort);
                tcpClient.Connect(iPEndpoint);

                networkStream = tcpClient.GetStream();
                if (networkStream != null)
                {
                    string data = AppLib.core.Client.Client_GetServerDateTime();
                    byte[] writeBuffer = new ASCIIEncoding().GetBytes(data);
                    networkStream.Write(writeBuffer, 0, writeBuffer.Length);
                    networkStream.Flush();

                    if (networkStream.CanRead)
                    {
                        byte[] readBuffer = new byte[1024];

                        StringBuilder myCompleteMessage = new StringBuilder();
                        int numberOfBytesRead = 0;
                        do
                        {
                            networkStream.ReadTimeout = 30000;
                            numberOfBytesRead = networkStream.Read(readBuffer, 0, readBuffer.Length);
                            myCompleteMessage.AppendFormat("{0}", Encoding.ASCII.GetString(readBuffer, 0, numberOfBytesRead));

                        }
                        while (numberOfBytesRead > 0);

                        // The "UTC_DT:[" prefix is removed and the rest is passed to
                        // clsCommon.ToDateTime. A whitespace-only reply skips parsing and returns
                        // MinValue.
                        if (myCompleteMessage.ToString().Trim() != string.Empty)
                        {
                            dt = clsCommon.ToDateTime(myCompleteMessage.ToString().Replace("UTC_DT:[", ""));
                            return dt;
                        }
                    }
                }
                return dt;
            }
            catch
            {
                clsFuncs.WriteErrorDebugFile("Unable to connect to server " + sIPAddress);
                return dt;
            }
            finally
            {
                // Same cleanup as in LoadDatabaseConfigFromServer, reached on every return path.
                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }

                if (networkStream != null)
                {
                    networkStream.Close();
                    networkStream.Dispose();
                    networkStream = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetLiteralText()
        {
            return "";
        }

        /// <summary>
        /// Reports whether the configured database host is this machine. It uses the same host-file
        /// lookup and local-address comparison as LoadDatabaseConfigFromServer, but with no ping
        /// and no connection. Any exception, such as a missing config key or fewer than two local
        /// addresses, gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsServerMachine()
        {
            string sIPAddress = string.Empty;
            try
            {
                ExeConfigurationFileMap config = new ExeConfigurationFileMap();
                config.ExeConfigFilename = SystemSettings.StartupPath + "\\App.Config";
                Configuration oConfig = ConfigurationManager.OpenMappedExeConfiguration(config, ConfigurationUserLevel.None);

                string[] hostport = ReadKeyValueFile(oConfig.AppSettings.Settings["DatabaseFile"].Value);
                sIPAddress = hostport[0];

                if (!clsCommon.IsIP(sIPAddress))
                    sIPAddress = clsCommon.GetIpAddressByURL(sIPAddress);                    

                string[] arrPCIPAddress = clsFuncs.GetCurrentPCIPAddress();
                if ((sIPAddress == "localhost") || (sIPAddress.ToUpper().Equals("LOCAL HOST")) || (sIPAddress == arrPCIPAddress[0]) || (sIPAddress == arrPCIPAddress[1]))
                    return true;
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Returns the whole content of a text file in the common application data folder with
        /// every "\r\n" pair removed. It returns an empty string if the file is missing or cannot
        /// be read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadSharedDataFile()
        {
            try
            {   
                string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\tkn.txt";
                if (File.Exists(path))
                {
                    // FileShare.ReadWrite allows the read while another process has the file open
                    // for writing.
                    using (FileStream FS = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        StreamReader sr = new StreamReader(FS);
                        // Only CRLF pairs are stripped, so a file saved with bare "\n" line
                        // endings keeps them.
                        string line = sr.ReadToEnd().Replace("\r\n", "");
                        sr.Close();

                        return line;
                    }                
                }                
            }
            catch
            { }
        
            return string.Empty;
        }

        /// <summary>
        /// Maps a category name to its index. GetCategoryName below is its inverse for indices 0 to
        /// 18, so the two switches have to change together. Matching is exact and case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCategoryIndex(string m)
        {
            switch (m)
            {
                case "CashAdvance": return 0;
                case "CashFlow Management": return 1;
                case "Cash Release": return 2;
                case "Expenses": return 3;
                case "Payment Voucher": return 4;
                case "OB Encode Wizard": return 5;
                case "S-46 Distribution Wizard": return 6;
                case "Income Statement": return 7;
                case "Balance Sheet": return 8;
                case "General Ledger": return 9;
                case "Subsidiary Ledger": return 10;
                case "OS vs AD Comparison": return 11;
                case "Daily Position Report": return 12;
                case "In-House OB Report": return 13;
                case "Revolving OB Report": return 14;
                case "Payroll Report": return 15;
                case "Non-In-House OB Report": return 16;
                case "Canvass": return 17;
                case "Manage Subsidiary Ledger": return 18;
            }         

            // Unknown names fall back to 3, the index of "Expenses". This matches the default in
            // GetCategoryName, so an unknown name round-trips to "Expenses".
            return 3;
        }

        /// <summary>
        /// Returns the name for an index. Any index outside 0 to 18, negative ones included, gives
        /// "Expenses".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCategoryName(int i)
        {
            switch (i)
            {
                case 0:
                    return "CashAdvance";
                case 1:
                    return "CashFlow Management";
                case 2:
                    return "Cash Release";
                case 3:
                    return "Expenses";
                case 4:
                    return "Payment Voucher";
                case 5:
                    return "OB Encode Wizard";
                case 6:
                    return "S-46 Distribution Wizard";
                case 7:
                    return "Income Statement";
                case 8:
                    return "Balance Sheet";
                case 9:
                    return "General Ledger";
                case 10:
                    return "Subsidiary Ledger";
                case 11:
                    return "OS vs AD Comparison";
                case 12:
                    return "Daily Position Report";
                case 13:
                    return "In-House OB Report";
                case 14:
                    return "Revolving OB Report";
                case 15:
                    return "Payroll Report";
                case 16:
                    return "Non-In-House OB Report";
                case 17:
                    return "Canvass";
                case 18:
                    return "Manage Subsidiary Ledger";
                default:
                    return "Expenses";
            }
        }

        /// <summary>
        /// Prefixes the trimmed message with spaces so that it starts at a horizontal pixel offset
        /// chosen by form name, measured with the form's font. Forms not listed get no padding,
        /// only the trim.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PadMessageForForm(string msg, XtraForm frm)
        {
            Graphics g = frm.CreateGraphics();
            double strw = g.MeasureString(msg.Trim(), frm.Font).Width;
            double widthSumInPixel = 0;

            double spaceInPixel;
            string appendString;
            double i;

            switch (frm.Name)
            {
                case "FORM_CashReleaseTransaction":
                    // Integer division applies here: a form 801 pixels wide gives 801/2/2 = 200,
                    // plus half the text width.
                    widthSumInPixel = (frm.Width / 2 / 2) + (strw / 2);
                    break;
                case "FORM_REVLExpenseTransaction":
                    // Works out to half the form width, minus the text width, minus 20.
                    widthSumInPixel = (frm.Width / 2) - (strw * 2) + strw - 20;
                    break;
                case "FORM_FCMExpenseTransaction":
                    widthSumInPixel = (frm.Width / 2) - (strw * 2) + strw - 30;
                    break;
                case "FORM_PaymentVoucherTransaction":
                    // Both this form and FORM_BillingEntryTransaction use half the form width
                    // minus the text width.
                    widthSumInPixel = (frm.Width / 2) - strw;
                    break;
                case "FORM_BillingEntryTransaction":
                    widthSumInPixel = (frm.Width / 2) - strw;
                    break;
                case "FORM_OtherTransaction":
                    widthSumInPixel = (frm.Width / 2) - (strw * 2) + strw - 30;
                    break;
                default:
                    break;
            }
            
            // The space width has to be measured before the Graphics object is disposed on the
            // next line.
            strw = g.MeasureString(" ", frm.Font).Width;
            g.Dispose();
            spaceInPixel = strw;
            appendString = "";
            // Adds spaces while one more still fits inside the target. For example, a target of
            // 200 with a space 4 pixels wide appends spaces for i = 0, 4, ..., 192, which is 49 in
            // all. A zero or negative target appends none.
            for (i = 0; i + spaceInPixel < widthSumInPixel; i += spaceInPixel)
            {
                appendString += " ";
            }
            msg = appendString + msg.Trim();

            return msg;
        }

        /// <summary>
        /// Reads isWindowsAuthentication from the application's default configuration, not the
        /// mapped App.Config used above. Only the exact text "1" returns false; a missing key, any
        /// other value or an exception returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFeatureEnabled()
        {
            try
            {                
                var isWindowsAuthentication = ConfigurationManager.AppSettings["isWindowsAuthentication"];
                if (isWindowsAuthentication == "1")
                {
                    return false;
                }
                
                return true;
            }
            catch
            {
                return true;
            }
        }
    }
}
