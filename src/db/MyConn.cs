/*
 * Builds a new, unopened MySqlConnection from the catalog_db connection string in the application
 * configuration; callers open and close it themselves.
 */
using MySql.Data.MySqlClient;

namespace QBTools.db
{
    class MyConn
    {                                          
        private const string MyConString = "SERVER=203.0.113.10;" +
        "DATABASE=catalog_db;" +
        "UID=<DB_USER>;" +
        "PASSWORD=<DB_PASSWORD>;";
        


        public MySqlConnection connect()
        {            
            return new MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["catalog_db"].ConnectionString);

        }
    }
}
