// Stand-in for the server program IngressServer.Net: it answers the two requests that the login
// program sends, on 127.0.0.1 at the port it is given.
//   mono IngressServer.exe PORT ["CONNECTION STRING" DATABASETYPE]
// The database settings request gets the encrypted "<connection string>|-|database: <type>", or
// the empty code when no connection string is given; the date-time request gets its UTC time.
// Closing the connection ends each reply.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AppLib;
using AppLib.core;

namespace IngressServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string connectionString = args.Length > 1 ? args[1] : "";
            string databaseType = args.Length > 2 ? args[2] : "";
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("IngressServer stand-in listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[1024];
                    string request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    string reply = "";
                    if (request == Client.Client_RequestDBConfig())
                        reply = connectionString == ""
                            ? Convert.ToInt32(ServerResult.Client_ConnectionString_Is_Empty).ToString()
                            : DatabaseManagement.Encrypt(connectionString + "|-|database: " + databaseType);
                    else if (request == Client.Client_GetServerDateTime())
                        reply = "UTC_DT:[" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    byte[] data = Encoding.ASCII.GetBytes(reply);
                    stream.Write(data, 0, data.Length);
                }
                catch (IOException ex)
                {
                    Console.WriteLine("Client dropped: " + ex.Message);
                }
                finally
                {
                    client.Close();
                }
            }
        }
    }
}
