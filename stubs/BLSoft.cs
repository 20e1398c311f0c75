// Stand-in for BLSoft, the maker's own library, which is not to be had: the error log, the agent
// heartbeat, the source tracking and the Flow preferences that FormMain uses, doing that work for
// real against a log file, the tables in stubs/schema.sql and the Flow address.
namespace BLSoft {
    using MySql.Data.MySqlClient;
    using Newtonsoft.Json.Linq;
    using System;
    using System.IO;
    using System.Net;

    public enum ErrorLogType { Error }

    /// <summary>
    /// Appends time-stamped lines to ErrorLog.txt beside the program.
    /// </summary>
    public static class ErrorLog {
        public static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");
        private static readonly object locker = new object();

        public static void Log(ErrorLogType type, string message) {
            lock (locker) {
                File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, type, message, Environment.NewLine));
            }
        }
        public static void Log(string message) {
            Log(ErrorLogType.Error, message);
        }
    }

    /// <summary>
    /// Writes the module's status to the agent_status table over a connection of its own, one row
    /// a module. A heartbeat that can't be written goes to the error log.
    /// </summary>
    public class AgentStatus {
        private readonly string connectionString;

        public string ModuleName { get; set; }

        public AgentStatus(string server, int port, string database, string user, string password) {
            this.connectionString = new MySqlConnectionStringBuilder {
                Server = server, Port = (uint)port, Database = database, UserID = user, Password = password, SslMode = MySqlSslMode.Disabled
            }.ConnectionString;
        }
        public void HeartBeat(bool ok, string message, int interval = 0) {
            try {
                using (var conn = new MySqlConnection(this.connectionString)) {
                    conn.Open();
                    var cmd = new MySqlCommand("INSERT INTO agent_status (module, ok, message, interval_minutes, updated) " +
                        "VALUES (@module, @ok, @message, @interval, NOW()) ON DUPLICATE KEY UPDATE ok=@ok, message=@message, " +
                        "interval_minutes=@interval, updated=NOW()", conn);
                    cmd.Parameters.AddWithValue("@module", this.ModuleName);
                    cmd.Parameters.AddWithValue("@ok", ok);
                    cmd.Parameters.AddWithValue("@message", message);
                    cmd.Parameters.AddWithValue("@interval", interval);
                    cmd.ExecuteNonQuery();
                }
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: heartbeat failed: {1}", this.ModuleName, e.Message));
            }
        }
    }

    /// <summary>
    /// Finds a data source in the {prefix}sources table over an open connection, adding it when
    /// it is not there, and returns its ID.
    /// </summary>
    public class SourceTracking {
        public enum SourceType { Custom }

        private readonly MySqlConnection conn;
        private readonly string prefix;

        public SourceTracking(MySqlConnection conn, string prefix) {
            this.conn = conn;
            this.prefix = prefix;
        }
        public int GetSourceId(string name, string displayName, SourceType type, string url, string description) {
            var cmd = new MySqlCommand(string.Format("SELECT id FROM {0}sources WHERE name=@name AND type=@type", this.prefix), this.conn);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@type", type.ToString());
            object id = cmd.ExecuteScalar();
            if (id != null) {
                return Convert.ToInt32(id);
            }
            cmd.CommandText = string.Format("INSERT INTO {0}sources (name, display_name, type, url, description) " +
                "VALUES (@name, @displayName, @type, @url, @description)", this.prefix);
            cmd.Parameters.AddWithValue("@displayName", displayName);
            cmd.Parameters.AddWithValue("@url", url);
            cmd.Parameters.AddWithValue("@description", description);
            cmd.ExecuteNonQuery();
            return (int)cmd.LastInsertedId;
        }
    }

    /// <summary>
    /// Reads the preferences that a Flow server serves as a JSON object at {url}/preferences.
    /// An address that can't be read gives no preferences, and the error goes to the log.
    /// </summary>
    public class FlowConnect {
        private readonly string url;

        public FlowConnect(string url) {
            this.url = url.Contains("://") ? url : "http://" + url;
        }
        public Preferences GetPreferences() {
            try {
                using (var client = new WebClient()) {
                    return new Preferences(JObject.Parse(client.DownloadString(this.url.TrimEnd('/') + "/preferences")));
                }
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("Flow {0}: {1}", this.url, e.Message));
                return new Preferences(new JObject());
            }
        }

        public class Preferences {
            private readonly JObject values;

            public Preferences(JObject values) {
                this.values = values;
            }
            /// <summary>
            /// "" for a key the server lacks.
            /// </summary>
            public string GetValue(string key) {
                return (string)this.values[key] ?? string.Empty;
            }
        }
    }
}
