namespace ReaderUtils {
    /// <summary>
    /// One reader instance's saved settings, as FormMain.GetInstance() gives them and
    /// FormMain.Settings() takes them.
    /// </summary>
    public class Instance {
        public string name;
        public string MySQLServer;
        public string MySQLUserid;
        public string MySQLPassword;
        public string DatabaseName;
        public int MySQLPort = 3306;
        public int clockInterval;
        public bool enabled;
        public string flowURL;
        public string apiKey;
        public string userKey;
        public string tagboardID;
        public string contentGroup;
        public bool textOnly;
        public bool photos;
        public bool videos;
    }
    public static class Globals {
        /// <summary>
        /// Set while the program exits, so that closing the instance windows deletes none.
        /// </summary>
        public static bool exit;
    }
}
