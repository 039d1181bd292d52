using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AppLib;
using MySqlConnector;
using StartupConfiguration;
using Xunit;

namespace BRASARIX.Tests
{
    /// <summary>
    /// Starts as the program does: the server stand-in on a free port of 127.0.0.1, App.Config and
    /// the database file in a folder of its own as the program's folder, then the version and the
    /// database settings from the server. Adds the test accounts to the MariaDB database.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        /// <summary>
        /// Needs a reachable MariaDB with database Sql045 and this account.
        /// </summary>
        public const string ConnectionString = "Server=127.0.0.1;Database=Sql045;User ID=ingress;Password=ingress";
        private readonly Process server;

        public ProgramFixture()
        {
            // INSERT IGNORE lets a run start after one that ended before Dispose, keeping the old
            // rows without error.
            Execute("INSERT IGNORE INTO SystemRoles VALUES (901, 't_may', TRUE), (902, 't_may_not', FALSE)");
            // EmpRetire TRUE is the active account for the login tests; t_role's role 902 may not
            // log in.
            Execute("INSERT IGNORE INTO SystemUser (Code, Password, EmpRetire, RolesID, FingerPrint1, FingerPrint2) VALUES " +
                    "('t_active', 'pw', TRUE, 901, 't-fp-1', 't-fp-2'), ('t_gone', 'pw', FALSE, 901, '', ''), ('t_role', 'pw', TRUE, 902, '', '')");
            ServerPort = FreePort();
            // The server gets the same connection string and type, so the start should take back
            // exactly these.
            server = Process.Start(new ProcessStartInfo("mono", $"IngressServer.exe {ServerPort} \"{ConnectionString}\" MySql")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Waits for the server's first output line before any client connects. If the server
            // exits first, ReadLine returns null and the start goes on.
            server.StandardOutput.ReadLine();

            // The same steps as Program.Main, against a database file naming the server started
            // here.
            StartupPath = WriteServerConfig("host=127.0.0.1\nport=" + ServerPort);
            IngressLib.SystemSettings.StartupPath = StartupPath;
            StartupHelper.InitializeVersionSettings();
            bool bDoesServerCS = false;
            StartupHelper.LoadDatabaseConfigFromServer(ref bDoesServerCS);
        }

        public int ServerPort { get; }

        public string StartupPath { get; }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A new program folder with App.Config naming a database file of the given text.
        /// </summary>
        public static string WriteServerConfig(string databaseFileText)
        {
            // A folder per call, named by a GUID, so tests never share files; the folders stay
            // behind.
            string folder = Path.Combine(Path.GetTempPath(), "brasarix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string databaseFile = Path.Combine(folder, "DatabaseServer.txt");
            File.WriteAllText(databaseFile, databaseFileText);
            File.WriteAllText(Path.Combine(folder, "App.Config"),
                "<configuration><appSettings><add key=\"DatabaseFile\" value=\"" + databaseFile + "\" />" +
                "<add key=\"SetCheckIpAddress\" value=\"false\" /></appSettings></configuration>");
            return folder;
        }

        public static object Execute(string sql, params object[] values)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            server.Kill();
            // In C# the pattern is t\_%, so the underscore is literal: every code starting with t_
            // goes, not only the three added here.
            Execute("DELETE FROM SystemUser WHERE Code LIKE 't\\_%'");
            Execute("DELETE FROM SystemRoles WHERE RolesID IN (901, 902)");
            Execute("DELETE FROM SystemConfig WHERE Code = 'KO740'");
        }
    }

    /// <summary>
    /// xUnit makes one ProgramFixture before the first test of this collection and disposes it
    /// after the last.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
