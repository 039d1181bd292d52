using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using AppLib.lib;
using MySqlConnector;
using static AppLib.IngressLib;

namespace AppLib.Data
{
    /// <summary>
    /// Reads the database that SystemSettings.Database and SystemSettings.ConnectionString name.
    /// </summary>
    public static class Function
    {
        /// <summary>
        /// Every row with its code and both fingerprint columns; a failed query gives an empty
        /// table, not null.
        /// </summary>
        public static DataTable SystemUser_Get()
        {
            return GetDataTable("SELECT Code, FingerPrint1, FingerPrint2 FROM SystemUser");
        }

        /// <summary>
        /// The connection comes back unopened and the caller owns it. Firebird and SQLite are
        /// looked up by provider name, so that provider must be registered or GetFactory throws.
        /// </summary>
        private static DbConnection CreateConnection()
        {
            DbConnection conn;
            switch (SystemSettings.Database)
            {
                case DatabaseType.MySql:
                    conn = new MySqlConnection();
                    break;
                case DatabaseType.MicrosoftSQLServer:
                case DatabaseType.MicrosoftSQLExpress:
                    conn = new SqlConnection();
                    break;
                case DatabaseType.Firebird:
                    conn = DbProviderFactories.GetFactory("FirebirdSql.Data.FirebirdClient").CreateConnection();
                    break;
                case DatabaseType.SQLite:
                    conn = DbProviderFactories.GetFactory("System.Data.SQLite").CreateConnection();
                    break;
                default:
                    // DatabaseType.none lands here; a reply with an unknown type label leaves the
                    // settings on none.
                    throw new InvalidOperationException("No database is set.");
            }
            conn.ConnectionString = SystemSettings.ConnectionString;
            return conn;
        }

        /// <summary>
        /// Runs the query with the values as @p0, @p1, ... A failure is logged and gives an empty
        /// table.
        /// </summary>
        internal static DataTable GetDataTable(string sSQL, params object[] values)
        {
            // The table is made before the try, so every path returns a table and never null.
            DataTable dtbResult = new DataTable();
            try
            {
                using (DbConnection conn = CreateConnection())
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sSQL;
                    // The SQL must name its values @p0, @p1, ... in the order given, as
                    // ProgramFixture.Execute does.
                    for (int i = 0; i < values.Length; i++)
                    {
                        DbParameter param = cmd.CreateParameter();
                        param.ParameterName = "@p" + i;
                        param.Value = values[i];
                        cmd.Parameters.Add(param);
                    }
                    // Opened inside the using, so the connection is closed on every exit, the
                    // failing one too.
                    conn.Open();
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        dtbResult.Load(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; a caller cannot tell a failed query from one that
                // found no rows.
                clsFuncs.WriteErrorLog(SystemSettings.ModuleName, "", "GetDataTable", ex.Message);
            }
            return dtbResult;
        }
    }
}
