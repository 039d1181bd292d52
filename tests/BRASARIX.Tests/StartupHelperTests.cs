using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AppLib;
using AppLib.core;
using DevExpress.XtraEditors;
using StartupConfiguration;
using Xunit;
using static AppLib.IngressLib;

namespace BRASARIX.Tests
{
    [Collection("Program")]
    public class StartupHelperTests
    {
        /// <summary>
        /// Runs the action with a new program folder whose database file has the given text, then
        /// puts the program's folder and database settings back.
        /// </summary>
        private static string WithProgramFolder(string databaseFileText, Action action)
        {
            // LoadDatabaseConfigFromServer overwrites these statics. The finally puts them back
            // even when an assertion fails, so later tests keep the fixture's database.
            string startupPath = SystemSettings.StartupPath, connectionString = SystemSettings.ConnectionString;
            DatabaseType database = SystemSettings.Database;
            try
            {
                SystemSettings.StartupPath = ProgramFixture.WriteServerConfig(databaseFileText);
                action();
                // Returns the new folder, so the caller can read files the start wrote there.
                return SystemSettings.StartupPath;
            }
            finally
            {
                SystemSettings.StartupPath = startupPath;
                SystemSettings.ConnectionString = connectionString;
                SystemSettings.Database = database;
            }
        }

        /// <summary>
        /// The database settings that the start takes from a server that sends this reply, in two
        /// parts with a short pause between them.
        /// </summary>
        private static (string, DatabaseType) LoadFrom(string reply)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task serve = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // The request is read once, up to 1024 bytes, and not checked.
                    stream.Read(new byte[1024], 0, 1024);
                    byte[] data = Encoding.ASCII.GetBytes(reply);
                    // Sent in two parts, so the start passes only if it reads until the reply
                    // ends. Example: 45 bytes go as 22, then 23.
                    stream.Write(data, 0, data.Length / 2);
                    Thread.Sleep(100);
                    stream.Write(data, data.Length / 2, data.Length - data.Length / 2);
                }
            });
            (string, DatabaseType) result = default;
            // The listener is already started, so the connect cannot come before it.
            WithProgramFolder("host=127.0.0.1\nport=" + ((IPEndPoint)listener.LocalEndpoint).Port, () =>
            {
                bool bDoesServerCS = false;
                StartupHelper.LoadDatabaseConfigFromServer(ref bDoesServerCS);
                result = (SystemSettings.ConnectionString, SystemSettings.Database);
            });
            // A failure in the server task comes out here, wrapped in an AggregateException.
            serve.Wait();
            listener.Stop();
            return result;
        }

        [Fact]
        public void StartTakesTheDatabaseSettingsFromTheServer()
        {
            // Set by the fixture's start from the server process.
            Assert.Equal(ProgramFixture.ConnectionString, SystemSettings.ConnectionString);
            Assert.Equal(DatabaseType.MySql, SystemSettings.Database);
        }

        [Theory]
        [InlineData("MicrosoftSQLServer", DatabaseType.MicrosoftSQLServer, "cs")]
        [InlineData("MicrosoftSQLExpress", DatabaseType.MicrosoftSQLExpress, "cs")]
        [InlineData("MySql", DatabaseType.MySql, "cs")]
        [InlineData("Firebird", DatabaseType.Firebird, "cs")]
        [InlineData("SQLite", DatabaseType.SQLite, "cs")]
        [InlineData("Oracle", DatabaseType.none, "")]
        public void ReplyTypeLabelSetsTheDatabaseType(string label, DatabaseType database, string connectionString)
        {
            // The plain reply is "connection|-|database: label". An unknown label gives type none
            // and an empty connection string.
            Assert.Equal((connectionString, database), LoadFrom(DatabaseManagement.Encrypt("cs|-|database: " + label)));
        }

        [Fact]
        public void EmptyCodeReplyIsKeptWithNoDatabaseType()
        {
            // A bare result code is not decrypted; its number, 100 here, becomes the connection
            // string with type none.
            Assert.Equal(("100", DatabaseType.none), LoadFrom(Convert.ToInt32(ServerResult.Client_ConnectionString_Is_Empty).ToString()));
        }

        [Fact]
        public void StoppedServerIsLoggedAndLeavesTheSettings()
        {
            // FreePort returns a port that nothing listens on, so the connect fails.
            string folder = WithProgramFolder("host=127.0.0.1\nport=" + ProgramFixture.FreePort(), () =>
            {
                bool bDoesServerCS = false;
                StartupHelper.LoadDatabaseConfigFromServer(ref bDoesServerCS);
                Assert.Equal(ProgramFixture.ConnectionString, SystemSettings.ConnectionString);
                Assert.Equal(DateTime.MinValue, StartupHelper.FetchServerDateTime());
            });
            // The failure goes to ErrorDebug.txt in the program's folder.
            Assert.Contains("Unable to connect to server 127.0.0.1", File.ReadAllText(Path.Combine(folder, "ErrorDebug.txt")));
        }

        [Fact]
        public void DatabaseFileGivesTheFirstTwoValues()
        {
            // Only the values of the first two lines count, in order; a missing second gives null,
            // a missing file two empty strings.
            string folder = ProgramFixture.WriteServerConfig("host=dbhost\nport=8500\nhost=other\n");
            Assert.Equal(new[] { "dbhost", "8500" }, StartupHelper.ReadKeyValueFile(Path.Combine(folder, "DatabaseServer.txt")));
            folder = ProgramFixture.WriteServerConfig("host=dbhost");
            Assert.Equal(new[] { "dbhost", null }, StartupHelper.ReadKeyValueFile(Path.Combine(folder, "DatabaseServer.txt")));
            Assert.Equal(new[] { "", "" }, StartupHelper.ReadKeyValueFile(Path.Combine(folder, "missing.txt")));
        }

        [Fact]
        public void ServerDateTimeIsTheServersUtcTime()
        {
            // One minute either side allows for clock difference and the round trip.
            Assert.InRange(StartupHelper.FetchServerDateTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void ServerMachineIsTheOneTheDatabaseFileNames()
        {
            Assert.True(StartupHelper.IsServerMachine());
            WithProgramFolder("host=0.0.0.0\nport=1", () => Assert.False(StartupHelper.IsServerMachine()));
        }

        [Fact]
        public void SharedDataFileComesBackAsOneLine()
        {
            // A file shared by all users of the machine; its line breaks are dropped, so
            // "ab\r\ncd\r\n" gives "abcd".
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "tkn.txt");
            File.WriteAllText(path, "ab\r\ncd\r\n");
            try
            {
                Assert.Equal("abcd", StartupHelper.ReadSharedDataFile());
            }
            finally
            {
                // Deleted in finally so a failure leaves no file; a missing file then gives "".
                File.Delete(path);
            }
            Assert.Equal("", StartupHelper.ReadSharedDataFile());
        }

        [Fact]
        public void ModuleNamesAndIndexesMapBothWays()
        {
            // Indexes 0 to 18 map both ways; 19 only one way; an unknown name gives 3.
            for (int i = 0; i <= 18; i++)
                Assert.Equal(i, StartupHelper.GetCategoryIndex(StartupHelper.GetCategoryName(i)));
            Assert.Equal("Expenses", StartupHelper.GetCategoryName(19));
            Assert.Equal(3, StartupHelper.GetCategoryIndex("Unknown"));
        }

        [Fact]
        public void MessageIsPaddedToTheCentreOfItsForm()
        {
            using (XtraForm form = new XtraForm { Width = 800 })
            using (Graphics g = form.CreateGraphics())
            {
                double space = g.MeasureString(" ", form.Font).Width;
                // A quarter of the form's width plus half the text's width. Example: 800 / 2 / 2 =
                // 200, so with "Saved" 40 wide the target is 220.
                double target = 800 / 2 / 2 + g.MeasureString("Saved", form.Font).Width / 2;
                form.Name = "FORM_CashReleaseTransaction";
                string padded = StartupHelper.PadMessageForForm(" Saved ", form);
                Assert.EndsWith(" Saved", padded);
                // The leading spaces reach within one space below the target, never past it.
                Assert.InRange((padded.Length - 5) * space, target - space, target);
                form.Name = "FORM_Other";
                // Only the form named FORM_CashReleaseTransaction is padded; others get the
                // trimmed text.
                Assert.Equal("Saved", StartupHelper.PadMessageForForm(" Saved ", form));
            }
        }

        [Fact]
        public void FeatureIsOffWhenTheConfigSaysWindowsAuthentication()
        {
            Assert.False(StartupHelper.IsFeatureEnabled());
        }
    }
}
