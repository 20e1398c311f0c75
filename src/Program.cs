/*
 * Runs the reader as an MDI window with one FormMain child per instance, keeping the instance list
 * in instances.json beside the program. On load, each saved entry is opened. A missing file, a
 * file holding JSON null or an empty list opens one blank instance instead. When a child closes
 * outside of exit, the settings of the children that remain are written back.
 */
namespace dummyReader {
    using Newtonsoft.Json;
    using ReaderUtils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: it holds one FormMain per instance, saved as JSON beside the program.
    /// </summary>
    public class FormInstances : Form {
        public static readonly string SaveFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "instances.json");

        public FormInstances() {
            this.Text = "dummyReader";
            this.IsMdiContainer = true;
            this.ClientSize = new System.Drawing.Size(1000, 720);
            this.MainMenuStrip = new MenuStrip();
            this.MainMenuStrip.Items.Add("New Instance", null, (sender, e) => this.Open(null));
            this.MainMenuStrip.Items.Add("Exit", null, (sender, e) => this.Exit());
            this.Controls.Add(this.MainMenuStrip);
            this.Load += (sender, e) => {
                // JSON null deserializes to null, so such a file is handled here like a missing
                // one.
                var saved = File.Exists(SaveFile) ? JsonConvert.DeserializeObject<List<Instance>>(File.ReadAllText(SaveFile)) : null;
                if (saved == null || saved.Count == 0) {
                    this.Open(null);
                } else {
                    saved.ForEach(this.Open);
                }
            };
        }
        private void Open(Instance instance) {
            var form = new FormMain { MdiParent = this };
            if (instance != null) {
                form.Settings(instance);
            }
            // A window closed while the program runs was confirmed deleted, so it is dropped.
            form.FormClosed += (sender, e) => { if (!Globals.exit) this.Save(form); };
            form.Show();
        }
        private void Save(Form closed) {
            var instances = new List<Instance>();
            foreach (Form form in this.MdiChildren) {
                // The closing window is passed in and left out, so its settings are not saved.
                if (form != closed) {
                    instances.Add(((FormMain)form).GetInstance());
                }
            }
            File.WriteAllText(SaveFile, JsonConvert.SerializeObject(instances, Formatting.Indented));
        }
        private void Exit() {
            // This is set before Close so that the FormClosed handlers of the children, which run
            // as the MDI parent closes, skip their saves. The file this Save writes then keeps
            // every instance.
            Globals.exit = true;
            this.Save(null);
            this.Close();
        }

        [STAThread]
        private static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormInstances());
        }
    }
}
