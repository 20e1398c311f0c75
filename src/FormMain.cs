/*
 * Runs one feed-reader instance as a window: for each board ID in a grid it polls a social-post
 * feed API and mirrors the posts into MySQL topic rows. Settings come in through Settings and go
 * out through GetInstance, and FormMain_Load copies them into the controls. FormMain_Load then
 * starts a background database check, whose result drives ToggleDBStatus and ToggleEnabledStatus.
 * A UI timer counts down the interval; at zero the grid's IDs go to bgWorkerDatafeed, which opens
 * its own connection, wraps ReadFeed in BEGIN/COMMIT and passes its outcome through errMsg to the
 * completion handler, which restarts the countdown. ReadFeed turns posts into entries, SetTopicID
 * finds or creates the topic and loads its stored rows, and the entries are then inserted,
 * reprioritised or deleted.
 */
namespace dummyReader {
    using BLSoft;
    using MySql.Data.MySqlClient;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using ReaderUtils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class FormMain : Form {
        /// <summary>
        /// The {0} slot takes one board ID from the grid; ReadFeed fills a FEED_URL value the same
        /// way when that variable is set.
        /// </summary>
        private const string URL = "https://api.tagboard.com/v0.2/featured/{0}?format=json";
        /// <summary>
        /// Both header templates produce one "name:value" string, the form that
        /// WebHeaderCollection.Add(string) splits into a header name and a value.
        /// </summary>
        private const string API_KEY_HEADER = "tgb-api-key:{0}";
        private const string USER_KEY_HEADER = "tgb-user-key:{0}";

        /// <summary>
        /// These settings are only read and written under locker, because bgWorkerDatafeed reads
        /// most of them on its own thread while UI handlers change them.
        /// </summary>
        private bool textOnly {
            get { lock (locker) { return _textOnly; } }
            set { lock (locker) { _textOnly = value; } }
        }
        private bool photos {
            get { lock (locker) { return _photos; } }
            set { lock (locker) { _photos = value; } }
        }
        private bool videos {
            get { lock (locker) { return _videos; } }
            set { lock (locker) { _videos = value; } }
        }
        private string hubClause {
            get { lock (locker) { return _hubClause; } }
            set { lock (locker) { _hubClause = value; } }
        }
        private string apiKey {
            get { lock (locker) { return _apiKey; } }
            set { lock (locker) { _apiKey = value; } }
        }
        private string userKey {
            get { lock (locker) { return _userKey; } }
            set { lock (locker) { _userKey = value; } }
        }
        private string tagboardID {
            get { lock (locker) { return _tagboardID; } }
            set { lock (locker) { _tagboardID = value; } }
        }
        private string MySQLServer {
            get { lock (locker) { return _MySQLServer; } }
            set { lock (locker) { _MySQLServer = value; } }
        }
        private string MySQLUserid {
            get { lock (locker) { return _MySQLUserid; } }
            set { lock (locker) { _MySQLUserid = value; } }
        }
        private string MySQLPassword {
            get { lock (locker) { return _MySQLPassword; } }
            set { lock (locker) { _MySQLPassword = value; } }
        }
        private string DatabaseName {
            get { lock (locker) { return _DatabaseName; } }
            set { lock (locker) { _DatabaseName = value; } }
        }
        private int MySQLPort {
            get { lock (locker) { return _MySQLPort; } }
            set { lock (locker) { _MySQLPort = value; } }
        }

        /// <summary>
        /// Hub of the selected content group; null for "Global" or for a name missing from
        /// contentGroups. SetTopicID writes it into new custom_topic rows.
        /// </summary>
        private int? hubID;
        /// <summary>
        /// True while FormMain_Load pushes stored values into controls, so the change handlers
        /// neither copy them straight back nor reset the countdown.
        /// </summary>
        private bool ignoreEvents;
        /// <summary>
        /// Maps each content-group name in the combo box to its hub ID, with "Global" mapped to
        /// null; rebuilt from sr_users_hub every time the database check succeeds.
        /// </summary>
        private Dictionary<string, int?> contentGroups = new Dictionary<string, int?>();
        /// <summary>
        /// Name of the chosen content group as saved in an Instance; ToggleDBStatus reselects it
        /// after rebuilding the list.
        /// </summary>
        private string contentGroup = "Global";

        private bool _textOnly = true;
        private bool _photos = true;
        private bool _videos = true;
        private string _hubClause = string.Empty;
        private string _apiKey = string.Empty;
        private string _userKey = string.Empty;
        private string _tagboardID = string.Empty;
        private string instanceName = string.Empty;
        private string originalInstanceName = string.Empty;
        /// <summary>
        /// Created only when a database check succeeds, which is why every HeartBeat call is
        /// guarded by dbOK.
        /// </summary>
        private AgentStatus agentStatus;
        /// <summary>
        /// Whether the feed runs on its timer; the Play/Pause button flips it and an Instance
        /// carries it.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// Result of the last database check, at load or from the Test button; together with
        /// enabled it gates the timer and Read Now.
        /// </summary>
        private bool dbOK;
        private string _MySQLServer = "localhost";
        private string _MySQLUserid = "Updater";
        private string _MySQLPassword = "CHANGE_ME";
        private string _DatabaseName = "superticker";
        private int _MySQLPort = 3306;
        /// <summary>
        /// This pair belongs to the datafeed worker; DBInit replaces the connection on each run but
        /// keeps the same command object.
        /// </summary>
        private MySqlConnection dbConn;
        private MySqlCommand dbCommand;
        /// <summary>
        /// The GUI pair serves the load-time check, the Test button and the queries in
        /// ToggleDBStatus, which run while this connection is still open.
        /// </summary>
        private MySqlConnection dbConnGUI;
        private MySqlCommand dbCommandGUI;
        /// <summary>
        /// Source row ID from SourceTracking, written into each new custom row; it stays 0 when
        /// that lookup throws.
        /// </summary>
        private int dataSourceID;
        private string flowURL = "localhost/chameleon";
        /// <summary>
        /// Read interval in minutes; multiplied by 60 to seed the countdown in clockSeconds.
        /// </summary>
        private int clockInterval = 15;
        private int _clockSeconds = 300;
        /// <summary>
        /// Carries a read's outcome from the worker to its completion handler: empty means success,
        /// otherwise it holds the last error recorded anywhere in that run.
        /// </summary>
        private string errMsg = string.Empty;
        private readonly object locker = new object();

        private IContainer components;
        private GroupBox groupBox3;
        private TextBox textBoxMysqlDatabase;
        private Label label8;
        public TextBox textBoxMysqlPassword;
        public TextBox textBoxMysqlUserid;
        private TextBox textBoxMysqlServer;
        private Label label4;
        private Label label6;
        private Label label7;
        private Label label10;
        private PictureBox pictureBoxDBStatus;
        private Timer timerDatafeed;
        private TextBox textBoxStatus;
        private TextBox textBoxClock;
        private BackgroundWorker bgWorkerDatafeed;
        private BackgroundWorker bgWorkerLoading;
        private ToolTip toolTip;
        private GroupBox groupBox5;
        private TextBox textBoxInstance;
        private Label label1;
        private RadPageView radPageViewMain;
        private RadPageViewPage radPageRun;
        private RadPageViewPage radPageSetup;
        private RadButton radButtonTestDBConnect;
        private RadButton radButtonReadNow;
        private RadButton radButtonPlayPause;
        private ImageList imageListControls;
        private ImageList imageListStatus;
        private RadGroupBox radGroupBox2;
        private RadGroupBox radGroupBox1;
        private RadButton radButtonGetDBInfo;
        private TextBox textBoxFlowURL;
        private Label label2;
        private RadPageViewPage radPageTagboard;
        private TextBox textBoxApiKey;
        private Label label3;
        private TextBox textBoxUserKey;
        private Label label9;
        private Label label15;
        private Label label16;
        private NumericUpDown numericUpDownDatafeedInterval;
        private GroupBox groupBox1;
        private ComboBox comboBoxContentGroup;
        private Label label11;
        private GroupBox groupBox2;
        private CheckBox checkBoxVideos;
        private CheckBox checkBoxPhotos;
        private CheckBox checkBoxTextOnly;
        private RadGridView gridTagboardIDs;
        private NumericUpDown numericUpDownMySQLPort;
        private Label label5;

        /// <summary>
        /// One entry to write: a text post, or one video or photo of a post. The defaults give text
        /// posts the type "text" and aspect ratio "1", and leave empty strings for fields the feed
        /// omits or sets to null.
        /// </summary>
        private class Tagboard {
            public string network = string.Empty;
            public string id = string.Empty;
            public string post = string.Empty;
            public string account = string.Empty;
            public string name = string.Empty;
            public string avatar = string.Empty;
            public string media = string.Empty;
            public string mediaLarge = string.Empty;
            public string posttype = "text";
            public string aspectRatio = "1";
        }
        /// <summary>
        /// A stored custom row of a topic, found by its datafeedChar; keep is set when the current
        /// read still contains that entry, and rows left unkept are deleted.
        /// </summary>
        private class CustomRecord {
            public int id;
            public int priority;
            public bool keep;
        }
        /// <summary>
        /// Remaining countdown, redrawn as minutes:seconds on every set, so 900 shows "15:00" and
        /// 61 shows "1:01". It touches a control and is only set from UI-thread handlers.
        /// </summary>
        private int clockSeconds {
            get { return _clockSeconds; }
            set {
                _clockSeconds = value;
                textBoxClock.Text = string.Format("{0}:{1:00}", _clockSeconds / 60, _clockSeconds % 60);
            }
        }

        public FormMain() {
            InitializeComponent();
        }

        /// <summary>
        /// Values passed to Settings before the form loads are copied into the controls here. Then
        /// bgWorkerLoading tests the database off the UI thread, and its result arrives in
        /// bgWorkerLoading_RunWorkerCompleted.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e) {
            this.originalInstanceName = this.Text;
            // The MySQL boxes below are filled after this flag is cleared, so their handlers do
            // run and write the same values back.
            this.ignoreEvents = true;
            this.clockSeconds = this.clockInterval * 60;
            this.numericUpDownDatafeedInterval.Value = this.clockInterval;
            this.textBoxApiKey.Text = this.apiKey;
            this.textBoxUserKey.Text = this.userKey;
            this.checkBoxTextOnly.Checked = this.textOnly;
            this.checkBoxPhotos.Checked = this.photos;
            this.checkBoxVideos.Checked = this.videos;
            this.ignoreEvents = false;

            // These give the fields objects before the first database call; DBInit and DBInitGUI
            // later replace the connections with configured ones and attach them to these same
            // commands.
            this.dbConn = new MySqlConnection();
            this.dbCommand = new MySqlCommand();
            this.dbConnGUI = new MySqlConnection();
            this.dbCommandGUI = new MySqlCommand();

            this.textBoxMysqlServer.Text = this.MySQLServer;
            this.textBoxMysqlDatabase.Text = this.DatabaseName;
            this.textBoxMysqlUserid.Text = this.MySQLUserid;
            this.textBoxMysqlPassword.Text = this.MySQLPassword;
            this.numericUpDownMySQLPort.Value = this.MySQLPort;

            this.textBoxFlowURL.Text = this.flowURL;

            // Rebuilds the grid rows from the pipe-joined tagboardID string.
            this.PopulateGrid();

            this.bgWorkerLoading.RunWorkerAsync();
        }
        /// <summary>
        /// Sends a final failed heartbeat only when an AgentStatus exists, which dbOK guarantees.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e) {
            if (this.dbOK) {
                this.agentStatus.HeartBeat(false, "Application Closed");
            }
        }
        /// <summary>
        /// Splits the stored IDs on '|' and adds one row per non-empty piece: "a||b" gives rows a
        /// and b, and an empty string gives none.
        /// </summary>
        private void PopulateGrid() {
            foreach (string id in this.tagboardID.Split('|')) {
                if (id.Length > 0) {
                    this.gridTagboardIDs.Rows.Add(id);
                }
            }
        }
        /// <summary>
        /// Joins the trimmed, non-empty grid cells back into tagboardID. Each ID is prefixed with
        /// '|' and the first bar is removed at the end, so rows " a ", "" and "b" give "|a|b" and
        /// then "a|b"; an empty grid leaves an empty string.
        /// </summary>
        private void FormatTagboardID() {
            this.tagboardID = string.Empty;
            for (int i = 0; i < this.gridTagboardIDs.Rows.Count; i++) {
                string id = Convert.ToString(this.gridTagboardIDs.Rows[i].Cells[0].Value).Trim();
                if (id.Length > 0) {
                    this.tagboardID += "|" + id;
                }
            }
            if (this.tagboardID.Length > 0) {
                this.tagboardID = this.tagboardID.Remove(0, 1);
            }
        }
        /// <summary>
        /// Snapshots the current settings. It first rewrites tagboardID from the grid, so grid
        /// edits are saved and the field changes as a side effect.
        /// </summary>
        public Instance GetInstance() {
            // instanceName is property instance
            Instance settings = new Instance {
                name = this.instanceName,
                MySQLServer = this.MySQLServer,
                MySQLUserid = this.MySQLUserid,
                MySQLPassword = this.MySQLPassword,
                DatabaseName = this.DatabaseName,
                MySQLPort = this.MySQLPort,
                clockInterval = this.clockInterval,
                enabled = this.enabled,
                flowURL = this.flowURL,
                apiKey = this.apiKey,
                userKey = this.userKey,
            };
            this.FormatTagboardID();
            settings.tagboardID = this.tagboardID;
            settings.contentGroup = this.contentGroup;
            settings.textOnly = this.textOnly;
            settings.photos = this.photos;
            settings.videos = this.videos;
            return settings;
        }
        /// <summary>
        /// Loads stored settings into the fields. Apart from the instance name no control is
        /// updated here; FormMain_Load copies the fields into the controls, so values set after
        /// load reach the screen only for the name.
        /// </summary>
        public void Settings(Instance instance) {
            // instanceName is property instance
            this.instance = instance.name;
            this.MySQLServer = instance.MySQLServer;
            this.MySQLUserid = instance.MySQLUserid;
            this.MySQLPassword = instance.MySQLPassword;
            this.DatabaseName = instance.DatabaseName;
            this.MySQLPort = instance.MySQLPort;
            this.clockInterval = instance.clockInterval;
            this.enabled = instance.enabled;
            this.flowURL = instance.flowURL;
            this.apiKey = instance.apiKey;
            this.userKey = instance.userKey;
            this.tagboardID = instance.tagboardID;
            this.contentGroup = instance.contentGroup;
            this.textOnly = instance.textOnly;
            this.photos = instance.photos;
            this.videos = instance.videos;
        }
        /// <summary>
        /// Write-only; sets the name box, the window title and instanceName at once. Setting the
        /// box also fires textBoxInstance_TextChanged, which assigns the same values again.
        /// </summary>
        public string instance {
            set { this.textBoxInstance.Text = this.Text = this.instanceName = value; }
        }

        #region Database Functions
        /// <summary>
        /// Builds a fresh connection from the locked settings on every read and attaches it to the
        /// reused dbCommand. The utf8mb4 charset lets posts with four-byte characters such as emoji
        /// be stored.
        /// </summary>
        private void DBInit() {
            string connectionString = string.Format("data source={0};user id={1};password={2};database={3};port={4};" +
                "Connect Timeout=30;Default Command Timeout=60;CharSet=utf8mb4;SSL Mode=None",
                this.MySQLServer, this.MySQLUserid, this.MySQLPassword, this.DatabaseName, this.MySQLPort);
            this.dbConn = new MySqlConnection(connectionString);
            this.dbCommand.CommandType = CommandType.Text;
            this.dbCommand.Connection = this.dbConn;
        }
        /// <summary>
        /// Opens only when the connection is not already open; a failure is logged with the
        /// instance name and returned as false instead of being thrown.
        /// </summary>
        private bool DBConnect() {
            try {
                if (this.dbConn.State != ConnectionState.Open) {
                    this.dbConn.Open();
                }
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: Error connecting to the database: {1}", this.instanceName, e.Message));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Closes the worker connection; an error is logged and returned as false.
        /// </summary>
        public bool DBDisconnect() {
            try {
                this.dbConn.Close();
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: Error disconnecting to the database: {1}", this.instanceName, e.Message));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the same connection string as DBInit, but for the GUI pair, so a check at load or
        /// from the setup page never replaces the worker's connection during a read.
        /// </summary>
        private void DBInitGUI() {
            string connectionString = string.Format("data source={0};user id={1};password={2};database={3};port={4};" +
                "Connect Timeout=30;Default Command Timeout=60;CharSet=utf8mb4;SSL Mode=None",
                this.MySQLServer, this.MySQLUserid, this.MySQLPassword, this.DatabaseName, this.MySQLPort);
            this.dbConnGUI = new MySqlConnection(connectionString);
            this.dbCommandGUI.CommandType = CommandType.Text;
            this.dbCommandGUI.Connection = this.dbConnGUI;
        }
        /// <summary>
        /// bgWorkerLoading_DoWork ignores this result; its completion handler reads dbConnGUI.State
        /// instead.
        /// </summary>
        private bool DBConnectGUI() {
            try {
                if (this.dbConnGUI.State != ConnectionState.Open) {
                    this.dbConnGUI.Open();
                }
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: Error connecting to the database: {1}", this.instanceName, e.Message));
                return false;
            }
            return true;
        }
        public bool DBDisconnectGUI() {
            try {
                this.dbConnGUI.Close();
            } catch (Exception e) {
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: Error disconnecting to the database: {1}", this.instanceName, e.Message));
                return false;
            }
            return true;
        }
        #endregion        
        /// <summary>
        /// Sets the run state, swaps the button image (index 3 while running, 0 while stopped) and
        /// reports the state by heartbeat. The timer and Read Now come on only when the database is
        /// also OK. Turning the feed back on resumes the countdown from its current value, since
        /// clockSeconds is not reset here.
        /// </summary>
        private void ToggleEnabledStatus(bool ok) {
            this.enabled = ok;
            if (ok) {
                this.radButtonPlayPause.ImageIndex = 3;
                if (this.dbOK) {
                    this.agentStatus.HeartBeat(true, "Datafeed Active", this.clockInterval);
                }
            } else {
                this.radButtonPlayPause.ImageIndex = 0;
                if (this.dbOK) {
                    this.agentStatus.HeartBeat(true, "Datafeed Inactive", this.clockInterval);
                }
            }
            this.timerDatafeed.Enabled = this.radButtonReadNow.Enabled = this.dbOK && this.enabled;
        }
        /// <summary>
        /// On success this needs dbConnGUI open, because SourceTracking and the hub query run on
        /// it; both callers call it before closing that connection. It creates AgentStatus,
        /// resolves the source ID and then rebuilds the content-group list.
        /// </summary>
        private void ToggleDBStatus(bool ok) {
            this.dbOK = ok;
            if (ok) {
                agentStatus = new AgentStatus(this.MySQLServer, this.MySQLPort, this.DatabaseName, this.MySQLUserid, this.MySQLPassword);
                agentStatus.ModuleName = "Custom";
                pictureBoxDBStatus.Image = imageListStatus.Images[0];
                if (this.enabled) {
                    agentStatus.HeartBeat(true, "Datafeed Active", this.clockInterval);
                } else {
                    agentStatus.HeartBeat(true, "Datafeed Inactive", this.clockInterval);
                }
                // Reset first, so a failed lookup leaves 0 instead of a value from an earlier
                // check.
                this.dataSourceID = 0;
                try {
                    SourceTracking sourceTracking = new SourceTracking(this.dbConnGUI, "");
                    this.dataSourceID = sourceTracking.GetSourceId("#tagboard", "#tagboard", SourceTracking.SourceType.Custom, "https://tagboard.com/", null);
                } catch (Exception e) {
                    ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, e.Message));
                }
                // The list is rebuilt from scratch on every success, with "Global" first and
                // mapped to a null hub.
                this.comboBoxContentGroup.Items.Clear();
                this.contentGroups.Clear();
                this.comboBoxContentGroup.Items.Add("Global");
                this.contentGroups.Add("Global", null);
                this.dbCommandGUI.CommandText = "SELECT ID, hub_name FROM sr_users_hub";
                // A repeated hub_name would make contentGroups.Add throw here.
                MySqlDataReader rdr = this.dbCommandGUI.ExecuteReader();
                if (rdr.HasRows) {
                    while (rdr.Read()) {
                        string contentGroup = rdr.GetString(1);
                        this.contentGroups.Add(contentGroup, rdr.GetInt32(0));
                        this.comboBoxContentGroup.Items.Add(contentGroup);
                    }
                }
                rdr.Close();
                // Setting Text to a listed name selects it and fires SelectedIndexChanged, which
                // sets hubID and hubClause. A saved group that is no longer listed leaves
                // SelectedIndex at -1, so "Global" is chosen instead.
                this.comboBoxContentGroup.Text = this.contentGroup;
                if (this.comboBoxContentGroup.SelectedIndex < 0) {
                    this.comboBoxContentGroup.Text = "Global";
                }
            } else {
                // Failure only swaps the status image; the old agentStatus and content-group list
                // stay, and the combo box is disabled below.
                pictureBoxDBStatus.Image = imageListStatus.Images[1];
            }
            this.comboBoxContentGroup.Enabled = this.dbOK;
            // While a read runs, its completion handler turns the timer and Read Now back on.
            this.timerDatafeed.Enabled = this.radButtonReadNow.Enabled = this.dbOK && this.enabled && !this.bgWorkerDatafeed.IsBusy;
        }
        /// <summary>
        /// Copies the boxes into the settings directly, so the test uses what is shown even if a
        /// change handler was suppressed. ToggleDBStatus(true) runs before DBDisconnectGUI because
        /// it queries through the open connection.
        /// </summary>
        private void buttonTestDBConnect_Click(object sender, EventArgs e) {
            this.Cursor = Cursors.WaitCursor;
            this.MySQLServer = this.textBoxMysqlServer.Text;
            this.DatabaseName = this.textBoxMysqlDatabase.Text;
            this.MySQLUserid = this.textBoxMysqlUserid.Text;
            this.MySQLPassword = this.textBoxMysqlPassword.Text;
            this.MySQLPort = (int)this.numericUpDownMySQLPort.Value;
            this.DBInitGUI();
            if (!this.DBConnectGUI()) {
                this.ToggleDBStatus(false);
                MessageBox.Show("Could not connect to database.");
            } else {
                this.ToggleDBStatus(true);
                MessageBox.Show("Successful connection to database.");
                this.DBDisconnectGUI();
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Each tick takes one from clockSeconds, which the display treats as seconds. At zero the
        /// timer stops and both buttons are disabled, so a second read cannot start while
        /// bgWorkerDatafeed is busy; RunWorkerAsync throws when the worker is already running.
        /// </summary>
        private void timerDatafeed_Tick(object sender, EventArgs e) {
            this.clockSeconds--;
            if (this.clockSeconds == 0) {
                this.timerDatafeed.Stop();
                this.radButtonPlayPause.Enabled = this.radButtonReadNow.Enabled = false;
                this.errMsg = "Reading Feed";
                this.textBoxStatus.Text = string.Format("{0}  {1}", DateTime.Now.ToLongTimeString(), this.errMsg);
                // Cleared after it is shown, because the completion handler treats an empty errMsg
                // as success.
                this.errMsg = string.Empty;
                //read grid
                List<string> tagboardIDs = new List<string>();
                // The IDs are collected here on the UI thread and handed over as the worker's
                // argument, so the worker never reads the grid control.
                for (int i = 0; i < this.gridTagboardIDs.Rows.Count; i++) {
                    string id = Convert.ToString(this.gridTagboardIDs.Rows[i].Cells[0].Value).Trim();
                    if (id.Length > 0) {
                        tagboardIDs.Add(id);
                    }
                }
                // DoWork receives this list as e.Argument.
                this.bgWorkerDatafeed.RunWorkerAsync(tagboardIDs);
            }
        }
        /// <summary>
        /// Runs on the UI thread after DoWork. The countdown restarts at the full interval only
        /// while the database is OK and the feed is enabled; Play/Pause is re-enabled either way,
        /// so a feed paused before this point stays stopped after its last read.
        /// </summary>
        private void backgroundWorkerDatafeed_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (this.errMsg.Length == 0) {
                this.errMsg = "Feed read successfully.";
                if (this.dbOK) {
                    this.agentStatus.HeartBeat(true, this.errMsg, this.clockInterval);
                }
            } else {
                if (this.dbOK) {
                    this.agentStatus.HeartBeat(false, this.errMsg, this.clockInterval);
                }
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, this.errMsg));
            }
            this.textBoxStatus.Text = string.Format("{0}  {1}", DateTime.Now.ToLongTimeString(), this.errMsg);
            if (this.dbOK && this.enabled) {
                this.clockSeconds = this.clockInterval * 60;
                this.timerDatafeed.Start();
                this.radButtonReadNow.Enabled = true;
            }
            this.radButtonPlayPause.Enabled = true;
        }
        /// <summary>
        /// Runs on the worker thread with its own connection. All writes from ReadFeed sit between
        /// BEGIN and COMMIT on that connection, and ReadFeed catches its own exceptions, so COMMIT
        /// is reached and rows written before an error are kept. A failed BEGIN is recorded, but
        /// the read still goes ahead.
        /// </summary>
        private void backgroundWorkerDatafeed_DoWork(object sender, DoWorkEventArgs e) {
            this.DBInit();
            if (!this.DBConnect()) {
                // The early return skips ReadFeed entirely, and the completion handler reports
                // this message.
                this.errMsg = "Could not connect to database.";
                return;
            }
            try {
                this.dbCommand.CommandText = "BEGIN";
                this.dbCommand.ExecuteNonQuery();
            } catch (Exception ex) {
                this.errMsg = ex.Message;
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, ex.Message));
            }
            List<string> tagboardIDs = (List<string>)e.Argument;
            this.ReadFeed(tagboardIDs);
            try {
                this.dbCommand.CommandText = "COMMIT";
                this.dbCommand.ExecuteNonQuery();
            } catch (Exception ex) {
                this.errMsg = ex.Message;
                ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, ex.Message));
            }
            this.DBDisconnect();
        }
        /// <summary>
        /// For each board it fetches the JSON, turns the posts into Tagboard entries, gets the
        /// topic and its stored rows from SetTopicID, then inserts, reprioritises or deletes custom
        /// rows. An exception during the fetch or parse lands in the outer catch and skips the
        /// whole board, so that board's stored rows stay as they were.
        /// </summary>
        private void ReadFeed(List<string> tagboardIDs) {
            foreach (string tagboardID in tagboardIDs) {
                try {
                    //get tagboard json
                    string hashTags = string.Empty;
                    List<Tagboard> tagboards = new List<Tagboard>();
                    // FEED_URL points the reader at another feed API, such as the stand-in on this machine.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format(Environment.GetEnvironmentVariable("FEED_URL") ?? URL, tagboardID));
                    request.Headers.Add(string.Format(API_KEY_HEADER, this.apiKey));
                    request.Headers.Add(string.Format(USER_KEY_HEADER, this.userKey));
                    // The using blocks close the response and its stream even when parsing throws.
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                        using (Stream responseStream = response.GetResponseStream()) {
                            JObject obj = JObject.Parse(new StreamReader(responseStream, true).ReadToEnd());
                            // The board title becomes the topic's broadcast name when SetTopicID
                            // creates the topic.
                            hashTags = (string)obj["tagboard"]["title"];
                            // The key that exists picks the post type: "videos" wins over
                            // "photos", and a post with neither key is text. A disabled type skips
                            // the whole post through continue; it does not fall back to another
                            // type.
                            foreach (JObject tag in (JArray)obj["posts"]) {
                                try {
                                    if (tag["videos"] != null) {
                                        if (!this.videos) continue;
                                        JArray vidArray = (JArray)tag["videos"];
                                        // count numbers only the videos that are kept. Post "123"
                                        // with three videos, the second lacking both "s" and "m",
                                        // yields the IDs "123-0" and "123-1".
                                        int count = 0;
                                        foreach (JObject vid in vidArray) {
                                            Tagboard tbVid = new Tagboard();
                                            tbVid.network = (string)tag["network"];
                                            tbVid.id = (string)tag["post_id"];
                                            // Optional fields keep their empty default when the
                                            // key is missing or holds JSON null; network and
                                            // post_id are copied without that check.
                                            if (tag["text"] != null && tag["text"].Type != JTokenType.Null) {
                                                tbVid.post = (string)tag["text"];
                                            }
                                            if (tag["user_name"] != null && tag["user_name"].Type != JTokenType.Null) {
                                                tbVid.account = (string)tag["user_name"];
                                            }
                                            if (tag["user_real_name"] != null && tag["user_real_name"].Type != JTokenType.Null) {
                                                tbVid.name = (string)tag["user_real_name"];
                                            }
                                            if (tag["user_profile_image_url"] != null && tag["user_profile_image_url"].Type != JTokenType.Null) {
                                                tbVid.avatar = (string)tag["user_profile_image_url"];
                                            }
                                            // Without an "a" value the entry keeps the default
                                            // aspect ratio "1".
                                            if (vid["a"] != null) {
                                                tbVid.aspectRatio = (string)vid["a"];
                                            }
                                            tbVid.media = (string)vid["s"];
                                            tbVid.mediaLarge = (string)vid["m"];
                                            // A video needs at least one of its two URLs; a
                                            // missing one is filled from the other, so both media
                                            // fields end up set.
                                            if (tbVid.media != null || tbVid.mediaLarge != null) {
                                                if (tbVid.media == null) {
                                                    tbVid.media = tbVid.mediaLarge;
                                                }
                                                if (tbVid.mediaLarge == null) {
                                                    tbVid.mediaLarge = tbVid.media;
                                                }
                                                tbVid.posttype = "video";
                                                tbVid.id += "-" + count;
                                                tagboards.Add(tbVid);
                                                count++;
                                            }
                                        }
                                    } else if (tag["photos"] != null) {
                                        if (!this.photos) continue;
                                        JArray photoArray = (JArray)tag["photos"];
                                        int count = 0;
                                        // lastImgUrl holds the media URL of the last kept photo,
                                        // so back-to-back repeats are dropped. URLs A, A, B on
                                        // post "p" give "p-0" for A and "p-1" for B. Only the
                                        // photo just before is compared, so A, B, A keeps all
                                        // three.
                                        string lastImgUrl = string.Empty;
                                        foreach (JObject img in photoArray) {
                                            Tagboard tbImg = new Tagboard();
                                            tbImg.network = (string)tag["network"];
                                            tbImg.id = (string)tag["post_id"];
                                            if (tag["text"] != null && tag["text"].Type != JTokenType.Null) {
                                                tbImg.post = (string)tag["text"];
                                            }
                                            if (tag["user_name"] != null && tag["user_name"].Type != JTokenType.Null) {
                                                tbImg.account = (string)tag["user_name"];
                                            }
                                            if (tag["user_real_name"] != null && tag["user_real_name"].Type != JTokenType.Null) {
                                                tbImg.name = (string)tag["user_real_name"];
                                            }
                                            if (tag["user_profile_image_url"] != null && tag["user_profile_image_url"].Type != JTokenType.Null) {
                                                tbImg.avatar = (string)tag["user_profile_image_url"];
                                            }
                                            if (img["a"] != null) {
                                                tbImg.aspectRatio = (string)img["a"];
                                            }
                                            // Photos take their URLs from "m" and "l", while
                                            // videos use "s" and "m".
                                            tbImg.media = (string)img["m"];
                                            if (tbImg.media == lastImgUrl) continue;
                                            tbImg.mediaLarge = (string)img["l"];
                                            if (tbImg.media != null || tbImg.mediaLarge != null) {
                                                if (tbImg.media == null) {
                                                    tbImg.media = tbImg.mediaLarge;
                                                }
                                                if (tbImg.mediaLarge == null) {
                                                    tbImg.mediaLarge = tbImg.media;
                                                }
                                                tbImg.id += "-" + count;
                                                tbImg.posttype = "photo";
                                                tagboards.Add(tbImg);
                                                lastImgUrl = tbImg.media;
                                                count++;
                                            }
                                        }
                                    } else {
                                        // Text posts keep the bare post_id with no suffix, so
                                        // their datafeedChar is the feed's own ID.
                                        if (!this.textOnly) continue;
                                        Tagboard tbTxt = new Tagboard();
                                        tbTxt.network = (string)tag["network"];
                                        tbTxt.id = (string)tag["post_id"];
                                        if (tag["text"] != null && tag["text"].Type != JTokenType.Null) {
                                            tbTxt.post = (string)tag["text"];
                                        }
                                        if (tag["user_name"] != null && tag["user_name"].Type != JTokenType.Null) {
                                            tbTxt.account = (string)tag["user_name"];
                                        }
                                        if (tag["user_real_name"] != null && tag["user_real_name"].Type != JTokenType.Null) {
                                            tbTxt.name = (string)tag["user_real_name"];
                                        }
                                        if (tag["user_profile_image_url"] != null && tag["user_profile_image_url"].Type != JTokenType.Null) {
                                            tbTxt.avatar = (string)tag["user_profile_image_url"];
                                        }
                                        tagboards.Add(tbTxt);
                                    }
                                } catch (Exception ex) {
                                    // A faulty post is logged and recorded in errMsg, and the loop
                                    // moves on to the next post.
                                    this.errMsg = ex.Message;
                                    ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, ex.Message));
                                }
                            }
                        }
                    }
                    //find topic id
                    Dictionary<string, CustomRecord> customIDs;
                    // customIDs maps datafeedChar to the topic's stored rows. A topicID of 0 means
                    // the lookup or the insert failed, and the board is skipped without touching
                    // its rows.
                    int topicID = this.SetTopicID(hashTags, tagboardID, out customIDs);
                    if (topicID == 0) continue;

                    // Priority falls from the entry count down to 1 in feed order, so with three
                    // entries the first gets 3 and the last 1. An entry that throws skips the
                    // decrement, and the next entry gets the same value.
                    int priority = tagboards.Count;
                    foreach (Tagboard tb in tagboards) {
                        try {
                            CustomRecord customRec;
                            // An entry that is already stored is marked kept and written only when
                            // its priority has moved, so unchanged rows get no UPDATE.
                            if (customIDs.TryGetValue(tb.id, out customRec)) {
                                customRec.keep = true;
                                if (priority != customRec.priority) {
                                    this.dbCommand.CommandText = string.Format("UPDATE custom SET priority={0} WHERE ID={1}", priority, customRec.id);
                                    this.dbCommand.ExecuteNonQuery();
                                }
                            } else {
                                // Cleared because SetTopicID and earlier inserts leave parameters
                                // on the shared command; the ID goes in as a parameter, the
                                // numbers through string.Format.
                                this.dbCommand.Parameters.Clear();
                                this.dbCommand.CommandText = string.Format("INSERT INTO custom (topicID, output, priority, datafeedChar, sourceID) " +
                                    "VALUES({0}, 1, {1}, @datafeedChar, {2})",
                                    topicID,
                                    priority,
                                    this.dataSourceID);
                                this.dbCommand.Parameters.AddWithValue("@datafeedChar", tb.id ?? string.Empty);
                                this.dbCommand.ExecuteNonQuery();
                                // LastInsertedId of this INSERT links the tag rows below to the
                                // new custom row.
                                int rowID = (int)this.dbCommand.LastInsertedId;

                                var values = new Dictionary<string, string>();
                                values.Add("network", tb.network);
                                values.Add("post", tb.post);
                                values.Add("account", tb.account);
                                values.Add("name", tb.name);
                                values.Add("avatar", tb.avatar);
                                values.Add("posttype", tb.posttype);
                                values.Add("media", tb.media);
                                values.Add("mediaLarge", tb.mediaLarge);
                                values.Add("aspectRatio", tb.aspectRatio);

                                // Each field becomes one custom_tag row: aspectRatio is typed
                                // "number", every other key "text", and null values are stored as
                                // empty strings.
                                foreach (var insertField in values) {
                                    string type = "text";
                                    if (insertField.Key == "aspectRatio") {
                                        type = "number";
                                    }
                                    this.dbCommand.Parameters.Clear();
                                    this.dbCommand.CommandText = string.Format("INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES ({0}, @key, @value, @type)",
                                        rowID);
                                    this.dbCommand.Parameters.AddWithValue("@key", insertField.Key);
                                    this.dbCommand.Parameters.AddWithValue("@value", insertField.Value ?? string.Empty);
                                    this.dbCommand.Parameters.AddWithValue("@type", type);
                                    this.dbCommand.ExecuteNonQuery();
                                }
                                this.dbCommand.Parameters.Clear();
                            }
                            priority--;
                        } catch (Exception ex) {
                            this.errMsg = ex.Message;
                            ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, ex.Message));
                        }
                    }
                    //clear old rows
                    foreach (CustomRecord customRec in customIDs.Values) {
                        // Any stored row whose datafeedChar is missing from this read is deleted,
                        // including entries of a type that has been switched off since the last
                        // read.
                        if (customRec.keep == false) {
                            this.dbCommand.CommandText = string.Format("DELETE FROM custom WHERE ID={0}", customRec.id);
                            this.dbCommand.ExecuteNonQuery();
                        }
                    }
                } catch (Exception ex) {
                    this.errMsg = ex.Message;
                    ErrorLog.Log(ErrorLogType.Error, string.Format("{0}: {1}", this.instanceName, ex.Message));
                }
            }
        }
        /// <summary>
        /// Setting the count to 1 makes the direct Tick call drop it to 0, so a read starts at once
        /// through the same path the timer uses.
        /// </summary>
        private void buttonReadNow_Click(object sender, EventArgs e) {
            this.clockSeconds = 1;
            this.timerDatafeed_Tick(null, null);
        }

        /// <summary>
        /// Opens the GUI connection off the UI thread at start-up; the completion handler then
        /// judges the result from the connection state.
        /// </summary>
        private void bgWorkerLoading_DoWork(object sender, DoWorkEventArgs e) {
            this.DBInitGUI();
            this.DBConnectGUI();
        }
        /// <summary>
        /// ToggleDBStatus(true) runs while the connection is still open, and the connection is
        /// closed afterwards. ToggleEnabledStatus comes last, so the stored enabled flag takes
        /// effect once dbOK is known.
        /// </summary>
        private void bgWorkerLoading_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (this.dbConnGUI.State == ConnectionState.Open) {
                this.ToggleDBStatus(true);
                this.DBDisconnectGUI();
            } else {
                this.ToggleDBStatus(false);
            }
            this.ToggleEnabledStatus(this.enabled);
        }
        /// <summary>
        /// Finds the topic named "Tagboard &lt;id&gt;" within the selected hub, or creates it, then
        /// loads that topic's custom rows keyed by datafeedChar. It returns 0 when the topic step
        /// fails; customIDs is never null because it is assigned before any query.
        /// </summary>
        private int SetTopicID(string hashtag, string tagboardID, out Dictionary<string, CustomRecord> customIDs) {
            int topicID = 0;
            customIDs = new Dictionary<string, CustomRecord>();

            try {
                string name = string.Format("Tagboard {0}", tagboardID).Trim();
                // A board with an empty title uses this name as its broadcast name too. A null
                // title makes the Length check throw, so the catch logs it and 0 is returned.
                if (hashtag.Length == 0) {
                    hashtag = name;
                }
                this.dbCommand.Parameters.Clear();
                this.dbCommand.Parameters.AddWithValue("@name", name);
                // hubClause limits the lookup to the current hub: with hubID 5 the query ends
                // "name = @name AND hubID=5", and with Global it ends "AND hubID IS NULL". Until a
                // content group is selected the clause is empty and the name alone decides.
                this.dbCommand.CommandText = string.Format("SELECT id FROM custom_topic WHERE name = @name{0}", this.hubClause);
                MySqlDataReader rdr = this.dbCommand.ExecuteReader();
                if (rdr.HasRows) {
                    // Only the first matching topic is used.
                    rdr.Read();
                    topicID = rdr.GetInt32(0);
                    rdr.Close();
                } else {
                    rdr.Close();
                    // @name is still on the command, so the INSERT reuses it. hubID is written
                    // only when a hub is selected, which matches the IS NULL lookup for Global.
                    this.dbCommand.Parameters.AddWithValue("@broadcastName", hashtag);
                    if (!this.hubID.HasValue) {
                        this.dbCommand.CommandText = "INSERT INTO custom_topic (name, broadcastName) VALUES (@name, @broadcastName)";
                    } else {
                        this.dbCommand.CommandText = string.Format("INSERT INTO custom_topic (name, broadcastName, hubID) VALUES (@name, @broadcastName, {0})", this.hubID);
                    }
                    this.dbCommand.ExecuteNonQuery();
                    topicID = (int)this.dbCommand.LastInsertedId;
                }
            } catch (Exception ex) {
                this.errMsg = ex.Message;
                ErrorLog.Log(this.errMsg);
            }
            // Removes the topic parameters before the rows query.
            this.dbCommand.Parameters.Clear();
            try {
                if (topicID > 0) {
                    this.dbCommand.CommandText = string.Format("SELECT id, datafeedChar, priority FROM custom WHERE topicID={0}", topicID);
                    MySqlDataReader rdr = this.dbCommand.ExecuteReader();
                    if (rdr.HasRows) {
                        while (rdr.Read()) {
                            // Rows with a NULL datafeedChar are left out, and for a repeated key
                            // only the first row is kept; the others are neither matched nor
                            // deleted by ReadFeed.
                            if (!rdr.IsDBNull(1)) {
                                CustomRecord rec = new CustomRecord();
                                rec.id = rdr.GetInt32(0);
                                rec.priority = rdr.GetInt32(2);
                                string key = rdr.GetString(1);
                                if (!customIDs.ContainsKey(key)) {
                                    customIDs.Add(key, rec);
                                }
                            }
                        }
                    }
                    rdr.Close();
                }
            } catch (Exception ex) {
                this.errMsg = ex.Message;
                ErrorLog.Log(this.errMsg);
            }
            return topicID;
        }

        /// <summary>
        /// Restarts the countdown at the new length at once, so choosing 5 sets 300 seconds, shown
        /// as "5:00".
        /// </summary>
        private void numericUpDownDatafeedInterval_ValueChanged(object sender, EventArgs e) {
            if (this.ignoreEvents) return;
            this.clockInterval = (int)numericUpDownDatafeedInterval.Value;
            this.clockSeconds = this.clockInterval * 60;
        }
        /// <summary>
        /// TryGetValue leaves hubID null for "Global" and for any name not in the map, which gives
        /// the IS NULL clause. The clause goes through the locked property because the worker reads
        /// it.
        /// </summary>
        private void comboBoxContentGroup_SelectedIndexChanged(object sender, EventArgs e) {
            this.contentGroup = this.comboBoxContentGroup.Text;
            this.contentGroups.TryGetValue(this.contentGroup, out this.hubID);
            if (this.hubID.HasValue) {
                this.hubClause = string.Format(" AND hubID={0}", this.hubID);
            } else {
                this.hubClause = " AND hubID IS NULL";
            }
        }
        /// <summary>
        /// Keeps instanceName, which appears in every log line, and the window title in step with
        /// the name box.
        /// </summary>
        private void textBoxInstance_TextChanged(object sender, EventArgs e) {
            this.instanceName = this.Text = this.textBoxInstance.Text;
        }
        /// <summary>
        /// Reads the database location from the preferences behind the Flow URL. Server, database
        /// and a numeric port must all be present. The boxes are then filled, their change handlers
        /// update the settings, and a Test click connects with those values.
        /// </summary>
        private void radButtonGetDBInfo_Click(object sender, EventArgs e) {
            if (this.textBoxFlowURL.Text.Length == 0) {
                MessageBox.Show("Please enter a Flow URL");
                return;
            }
            this.flowURL = this.textBoxFlowURL.Text;
            FlowConnect flow = new FlowConnect(this.flowURL);
            if (flow != null) {
                var preferences = flow.GetPreferences();
                string server = preferences.GetValue("DBLocation");
                string database = preferences.GetValue("DBName");
                int port = 3306;
                string portStr = preferences.GetValue("DBPort");

                if (server.Length > 0 && database.Length > 0 && Int32.TryParse(portStr, out port)) {
                    this.textBoxMysqlServer.Text = server;
                    this.textBoxMysqlDatabase.Text = database;
                    this.numericUpDownMySQLPort.Value = port;
                    // PerformClick runs buttonTestDBConnect_Click, which also rebuilds the content
                    // groups when the connection succeeds.
                    this.radButtonTestDBConnect.PerformClick();
                } else {
                    MessageBox.Show("Couldn't get attributes from that url");
                }
            } else {
                MessageBox.Show("Couldn't get attributes from that url");
            }
        }
        
        /// <summary>
        /// This handler and the ones below copy each edit into its locked setting, except while
        /// FormMain_Load fills the controls.
        /// </summary>
        private void textBoxApiKey_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.apiKey = this.textBoxApiKey.Text;
            }
        }

        private void textBoxUserKey_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.userKey = this.textBoxUserKey.Text;
            }
        }

        private void checkBoxTextOnly_CheckedChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.textOnly = this.checkBoxTextOnly.Checked;
            }
        }

        private void checkBoxPhotos_CheckedChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.photos = this.checkBoxPhotos.Checked;
            }
        }

        private void checkBoxVideos_CheckedChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.videos = this.checkBoxVideos.Checked;
            }
        }
        /// <summary>
        /// A new port takes effect at the next DBInit or DBInitGUI, since both build their
        /// connections from the settings each time.
        /// </summary>
        private void numericUpDownMySQLPort_ValueChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.MySQLPort = (int)this.numericUpDownMySQLPort.Value;
            }
        }
        private void textBoxMysqlServer_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.MySQLServer = this.textBoxMysqlServer.Text;
            }
        }

        private void textBoxMysqlDatabase_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.DatabaseName = this.textBoxMysqlDatabase.Text;
            }
        }

        private void textBoxMysqlUserid_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.MySQLUserid = this.textBoxMysqlUserid.Text;
            }
        }

        private void textBoxMysqlPassword_TextChanged(object sender, EventArgs e) {
            if (!this.ignoreEvents) {
                this.MySQLPassword = this.textBoxMysqlPassword.Text;
            }
        }

        /// <summary>
        /// Closing this window counts as deleting the instance, so the user must confirm it; when
        /// Globals.exit is set the form closes without asking.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
            if (Globals.exit) return;
            if (MessageBox.Show("Are you sure you want to delete this instance?", "Delete Instance", 
                MessageBoxButtons.YesNo) == DialogResult.No) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Flips the run state. This button is disabled while a read runs, so the state cannot
        /// change in the middle of a read.
        /// </summary>
        private void radButtonPlayPause_Click(object sender, EventArgs e) {
            this.ToggleEnabledStatus(!this.enabled);
        }

        /// <summary>
        /// Releases the designer-created components before the form itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
