/*
 * Holds connection settings and derives a connection string from them: an ODBC string for HANA,
 * otherwise a SQL Server string built with SqlConnectionStringBuilder. FromDatabaseEntry fills the
 * settings from a DatabaseEntry and maps its version text to a server type.
 */
using System;
using SAPbobsCOM;
using System.Data.SqlClient;
using System.Linq;

namespace FennoVia
{
    public class LWConnectionParams
    {
        private const int BoDataServerTypes_dst_MSSQL2016 = 10;
        private const int BoDataServerTypes_dst_MSSQL2017 = 11;
        public string Application { get; set; }
        public string ServerName { get; set; }
        public BoDataServerTypes ServerType { get; set; }
        public string Database { get; set; }
        public string DBUser { get; set; }
        public string DBPassword { get; set; }
        public string SBOUser { get; set; }
        public string SBOPassword { get; set; }
        public BoSuppLangs Language { get; set; }
        public bool IntegratedSecurity { get; set; }
        public int TimeOut { get; set; }
        public int ServerPort { get; set; }

        /// <summary>
        /// HANA is recognised by server type value 9, the same value FromDatabaseEntry assigns for
        /// "HANADB".
        /// </summary>
        public bool IsHana { get { return ServerType == (BoDataServerTypes)9; } }

        public string ConnectionString
        {
            get
            {
                if (IsHana)
                {
                    string result = string.Empty;

                    // The port is always appended, so an "@" can only come from ServerName.
                    var endpoint = ServerName + ":" + ServerPort;
                    var serverNode = endpoint;
                    string databaseName = null;

                    // IntPtr.Size is 8 in a 64-bit process, which selects the HDBODBC driver name;
                    // a 32-bit process gets HDBODBC32.
                    if (IntPtr.Size == 8)
                        result += "Driver={HDBODBC};";
                    else
                        result += "Driver={HDBODBC32};";

                    int atIndex = endpoint.IndexOf("@", StringComparison.InvariantCulture);
                    // The text before "@" becomes the database name and the text after it the
                    // server node: ServerName "TENANT@srv" with port 30015 gives
                    // ServerNode=srv:30015 and DATABASENAME=TENANT.
                    if (atIndex != -1 && endpoint.Length > atIndex)
                    {
                        /* (from https://help.sap.com/saphelp_hanasps02/helpdata/en/4f/c8c9b4b83c44b2aaecec9bb2e61be9/content.htm?frameset=/en/4f/c8c9b4b83c44b2aaecec9bb2e61be9/frameset.htm&current_toc=/en/33/b2a066f595452782880f57527fddff/plain.htm&node_id=1&show_children=false )
                        <server_node:instance_number[@<database_name>]> where 
                            • <server_node> specifies the name of the node on which the server resides
                            • <instance_number> specifies the unique instance number of the server
                            • <database_name> specifies the name of the database on the specified server instance (System Database, Tenant, ...) */
                        serverNode = endpoint.Substring(atIndex + 1);
                        databaseName = endpoint.Substring(0, atIndex);
                    }

                    // Values are concatenated into the string exactly as stored; Database is
                    // passed as CS.
                    result += "ServerNode=" + serverNode + ";";
                    result += "UID=" + DBUser + ";";
                    result += "PWD=" + DBPassword + ";";
                    result += "CS=" + Database + ";";

                    if (!string.IsNullOrEmpty(databaseName))
                    {
                        result += "DATABASENAME=" + databaseName + ";";
                    }

                    return result;
                }
                else
                {
                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
                    connectionStringBuilder.ApplicationName = Application;
                    // With integrated security the user and password are left out of the string
                    // entirely.
                    if (!IntegratedSecurity)
                    {
                        connectionStringBuilder.UserID = DBUser;
                        connectionStringBuilder.Password = DBPassword;
                    }
                    else
                    {
                        connectionStringBuilder.IntegratedSecurity = true;
                    }
                    // Only the server name is used here; ServerPort is not added on the SQL Server
                    // branch.
                    connectionStringBuilder.DataSource = ServerName;
                    connectionStringBuilder.InitialCatalog = Database;
                    return connectionStringBuilder.ToString();
                }
            }
        }

        /// <summary>
        /// IntegratedSecurity is always false for entries built here, so the SQL Server branch
        /// always uses DBUser and DBPassword.
        /// </summary>
        public static LWConnectionParams FromDatabaseEntry(DatabaseEntry dbEntry, string applicationName)
        {
            LWConnectionParams result = new LWConnectionParams();
            result.Application = applicationName;
            result.Database = dbEntry.DatabaseName;
            result.DBPassword = dbEntry.SQLPassword;
            result.DBUser = dbEntry.SQLUser;
            result.IntegratedSecurity = false;
            // Enum.Parse needs the language text to match a BoSuppLangs member name,
            // case-sensitively, or a number; anything else throws.
            result.Language = (BoSuppLangs)Enum.Parse(typeof(BoSuppLangs), dbEntry.Language);
            result.SBOPassword = dbEntry.SAPPassword;
            result.SBOUser = dbEntry.SAPUsername;
            result.ServerName = dbEntry.Server;
            result.ServerPort = dbEntry.Port;
            // Version text that matches no case leaves ServerType at its enum default, which
            // IsHana treats as not HANA, so a SQL Server string is produced.
            switch (dbEntry.SQLVersion)
            {
                case "MSSQL 2005":
                    result.ServerType = BoDataServerTypes.dst_MSSQL2005;
                    break;
                case "MSSQL 2008":
                    result.ServerType = BoDataServerTypes.dst_MSSQL2008;
                    break;
                case "MSSQL 2012":
                    result.ServerType = BoDataServerTypes.dst_MSSQL2012;
                    break;
                case "HANADB":
                    result.ServerType = (BoDataServerTypes)9;
                    break;
            }
            return result;
        }
    }
}
