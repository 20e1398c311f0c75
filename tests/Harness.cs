[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace dummyReader.Tests {
    using MySql.Data.MySqlClient;
    using Newtonsoft.Json;
    using ReaderUtils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Starts the program's main window as Program does, against the database that setup.sh makes,
    /// and serves a folder of feed and Flow files on localhost with python3 -m http.server. Each
    /// test starts with empty tables.
    /// </summary>
    public class Harness {
        public static readonly string Web = Path.Combine(Path.GetTempPath(), "dummyReader-web-" + Process.GetCurrentProcess().Id);
        public static readonly string WebAddress;
        public const string Database = "server=localhost;user id=Updater;password=CHANGE_ME;database=superticker;SSL Mode=None";

        static Harness() {
            Directory.CreateDirectory(Path.Combine(Web, "feeds"));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("python3", string.Format("-m http.server {0} --bind 127.0.0.1 --directory {1}", port, Web)) {
                UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
            });
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Kill();
            WebAddress = "localhost:" + port;
            Environment.SetEnvironmentVariable("FEED_URL", "http://" + WebAddress + "/feeds/{0}.json");
            for (int i = 0; i < 100; i++) {
                try {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                } catch (SocketException) {
                    Thread.Sleep(100);
                }
            }
        }

        public Harness() {
            Sql("DELETE FROM custom_tag; DELETE FROM custom; DELETE FROM custom_topic; DELETE FROM sr_users_hub; DELETE FROM agent_status; DELETE FROM sources");
        }

        /// <summary>
        /// Serves the JSON (written loosely, with single quotes) at the path, as strict JSON.
        /// </summary>
        public static void WriteWeb(string path, string json) {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Web, path)));
            File.WriteAllText(Path.Combine(Web, path), Newtonsoft.Json.Linq.JObject.Parse(json).ToString());
        }

        /// <summary>
        /// A saved instance with the database that setup.sh makes.
        /// </summary>
        public static Instance Saved(string name, string tagboardID = "", string contentGroup = "Global", bool enabled = true) {
            return new Instance {
                name = name, MySQLServer = "localhost", MySQLUserid = "Updater", MySQLPassword = "CHANGE_ME", DatabaseName = "superticker",
                clockInterval = 15, enabled = enabled, tagboardID = tagboardID, contentGroup = contentGroup, textOnly = true, photos = true, videos = true,
            };
        }

        /// <summary>
        /// Presses Read Now on the Run page and waits for the read to finish; returns the status line.
        /// </summary>
        public static string ReadNow(Form form) {
            Page(form, "radPageRun");
            Get<Button>(form, "radButtonReadNow").PerformClick();
            Until(() => Get<Button>(form, "radButtonPlayPause").Enabled);
            return Get<TextBox>(form, "textBoxStatus").Text;
        }

        public static List<string> Sql(string sql, params object[] values) {
            var rows = new List<string>();
            using (var conn = new MySqlConnection(Database)) {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) {
                    cmd.Parameters.AddWithValue("@" + i, values[i]);
                }
                using (var rdr = cmd.ExecuteReader()) {
                    while (rdr.Read()) {
                        rows.Add(string.Join("|", Enumerable.Range(0, rdr.FieldCount).Select(i => Convert.ToString(rdr.GetValue(i)))));
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Saves the given instances and opens the main window as Program does,
        /// returning once every instance has finished connecting.
        /// </summary>
        public static FormInstances Start(params Instance[] saved) {
            File.WriteAllText(FormInstances.SaveFile, JsonConvert.SerializeObject(saved));
            Globals.exit = false;
            var main = new FormInstances();
            main.Show();
            Until(() => main.MdiChildren.Length > 0 && main.MdiChildren.All(Loaded));
            return main;
        }

        public static bool Loaded(Form form) {
            return Get<PictureBox>(form, "pictureBoxDBStatus").Image != null && !Get<System.ComponentModel.BackgroundWorker>(form, "bgWorkerLoading").IsBusy;
        }

        public static void Stop(FormInstances main) {
            Globals.exit = true;
            main.Close();
            main.Dispose();
            Globals.exit = false;
        }

        public static FormMain Only(FormInstances main) {
            return (FormMain)main.MdiChildren.Single();
        }

        /// <summary>
        /// Shows the page, as a user does before clicking its buttons.
        /// </summary>
        public static void Page(Form form, string page) {
            Get<TabControl>(form, "radPageViewMain").SelectedTab = Get<TabPage>(form, page);
        }

        /// <summary>
        /// Whether the status image is the image list's connected (0) or failed (1) one.
        /// </summary>
        public static bool Status(Form form, int index) {
            var image = (Bitmap)Get<PictureBox>(form, "pictureBoxDBStatus").Image;
            return image.GetPixel(1, 1) == ((Bitmap)Get<ImageList>(form, "imageListStatus").Images[index]).GetPixel(1, 1);
        }

        public static void Menu(FormInstances main, string text) {
            main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, so that background workers complete.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 30) {
            var watch = Stopwatch.StartNew();
            while (!condition()) {
                if (watch.Elapsed.TotalSeconds > seconds) {
                    throw new TimeoutException("condition not met");
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object target, string name) {
            var type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var field = type.GetField(name, flags);
            return (T)(field != null ? field.GetValue(target) : type.GetProperty(name, flags).GetValue(target));
        }

        /// <summary>
        /// Runs the action, answering the message box that it shows with the result, and returns the
        /// box's text (null when none was shown).
        /// </summary>
        public static string Answer(DialogResult result, Action action) {
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) => {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
                    if (form.GetType().Name == "MessageBoxForm") {
                        text = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        form.DialogResult = result;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            timer.Dispose();
            return text;
        }
    }
}
