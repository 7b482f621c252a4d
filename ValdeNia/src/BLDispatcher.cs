/*
 * Keeps one connected BusinessLogic per company database in static, process-wide dictionaries.
 * Initialize parses the serialized entries and keeps only the active ones, and it must run before
 * GetBL. GetBL connects to a database the first time its name is requested and reuses the cached
 * instance on later calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FennoVia;

namespace ValdeNia {
    public class BLDispatcher {
        private static Dictionary<string, BusinessLogic> BLs { get; set; }
        private static Dictionary<string, DatabaseEntry> Databases { get; set; }

        public static void Initialize(string serializedDatabaseEntries) {
            // Each call to Initialize starts with an empty connection cache.
            BLs = new Dictionary<string, BusinessLogic>();

            var serviceDatabases = DatabaseEntry.ToList(serializedDatabaseEntries);

            Databases = new Dictionary<string, DatabaseEntry>();
            foreach (var serviceDatabase in serviceDatabases) {
                // Inactive entries are dropped, and a duplicate active database name makes
                // Dictionary.Add throw ArgumentException.
                if (serviceDatabase.Active) {
                    Databases.Add(serviceDatabase.DatabaseName, serviceDatabase);
                }
            }
        }

        public static BusinessLogic GetBL(string databaseName) {
            if (!BLs.ContainsKey(databaseName)) {
                if (!Databases.ContainsKey(databaseName))
                    throw new Exception("No entry found in this service for company database " + databaseName);

                var bl = new BusinessLogic();

                try {
                    bl.Connect(LWConnectionParams.FromDatabaseEntry(Databases[databaseName], bl.ModuleName), true, TraceLevel.Verbose);
                    // Only a successful connection is cached, so a database that failed to connect
                    // is tried again on the next call.
                    BLs.Add(databaseName, bl);
                }
                catch (Exception ex) {
                    // Errors while logging or disconnecting are swallowed, so the connection
                    // exception is the one rethrown, with its stack trace intact.
                    try {
                        bl.Logger.Error("Could not connect to database " + databaseName + ". Reason: " + ex.Message);
                        bl.Disconnect();
                    }
                    catch { }

                    throw;
                }

            }

            return BLs[databaseName];
        }
    }
}
