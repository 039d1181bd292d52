namespace AppLib
{
    /// <summary>
    /// Settings shared by every program of the suite for the running session.
    /// </summary>
    public static class IngressLib
    {
        public static bool IsWindowServices;

        public static class SystemSettings
        {
            public static string StartupPath = string.Empty;
            public static string SoftwareName = string.Empty;
            public static string AppVersion = string.Empty;
            public static string ConnectionString = string.Empty;
            public static DatabaseType Database = DatabaseType.none;
            public static string LanguageCode = string.Empty;
            public static int SystemUserID;
            public static string ModuleName = string.Empty;
        }
    }

    public enum DatabaseType
    {
        none,
        MicrosoftSQLServer,
        MicrosoftSQLExpress,
        MySql,
        Firebird,
        SQLite
    }

    /// <summary>
    /// Status codes that the server program sends alone instead of a reply.
    /// </summary>
    public enum ServerResult
    {
        Client_ConnectionString_Is_Empty = 100
    }

    public static class clsConst
    {
        public static string Application_NameServer = string.Empty;
        public static string Application_FullVersion = string.Empty;
        public static string Application_Name = string.Empty;
        public static string Application_DBName = string.Empty;
        public static string Application_Version = string.Empty;
        public static string Application_Version_Display = string.Empty;

        // Column names of the SystemUser table.
        public const string EmpRetire = "EmpRetire";
        public const string RolesID = "RolesID";
        public const string EmpID = "EmpID";

        // The text of a true boolean column, as DataRow values print it.
        public const string StrTrue = "True";
    }
}
