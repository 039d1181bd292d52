namespace AppLib.core
{
    /// <summary>
    /// The requests that a client program sends to the server program.
    /// </summary>
    public static class Client
    {
        public static string Client_RequestDBConfig()
        {
            return "CLIENT_REQUEST_DB_CONFIG";
        }

        public static string Client_GetServerDateTime()
        {
            return "CLIENT_GET_SERVER_DATETIME";
        }
    }
}
