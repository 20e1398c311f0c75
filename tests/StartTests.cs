/*
 * Checks how an instance window starts, connects, turns its feed on and off, and is saved or
 * dropped, using the Harness helpers. Results are read back from the form's private fields and
 * controls, from the agent_status, sources and sr_users_hub tables, and from
 * FormInstances.SaveFile. Most tests end with Stop, which sets Globals.exit around closing the
 * main window. The exit test instead closes through the menu and opens a new FormInstances, which
 * restores the instances from the file the first window wrote.
 */
namespace dummyReader.Tests {
    using ReaderUtils;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class StartTests : Harness {
        [Fact]
        public void StartFillsTheSavedSettingsConnectsAndSelectsTheContentGroup() {
            // With two hubs the combo box is expected to list Global first, then the hubs in the
            // order shown.
            Sql("INSERT INTO sr_users_hub (hub_name) VALUES ('News'), ('Sports')");
            // tagboardID "a||b" has an empty middle entry; GetInstance is expected to return "a|b"
            // without it.
            var main = Start(new Instance {
                name = "Evening", MySQLServer = "localhost", MySQLUserid = "Updater", MySQLPassword = "CHANGE_ME", DatabaseName = "superticker",
                clockInterval = 5, enabled = true, flowURL = "localhost/flow", apiKey = "api", userKey = "user", tagboardID = "a||b",
                contentGroup = "Sports", textOnly = false, photos = true, videos = false,
            });
            var form = Only(main);
            Assert.Equal("Evening", form.Text);
            Assert.Equal("api", Get<TextBox>(form, "textBoxApiKey").Text);
            Assert.Equal(5, Get<NumericUpDown>(form, "numericUpDownDatafeedInterval").Value);
            Assert.False(Get<CheckBox>(form, "checkBoxTextOnly").Checked);
            Assert.Equal("localhost/flow", Get<TextBox>(form, "textBoxFlowURL").Text);
            Assert.Equal("a|b", form.GetInstance().tagboardID);
            Assert.True(Get<bool>(form, "dbOK"));
            Assert.True(Status(form, 0));
            var groups = Get<ComboBox>(form, "comboBoxContentGroup");
            Assert.Equal(new[] { "Global", "News", "Sports" }, groups.Items.Cast<string>());
            Assert.Equal("Sports", groups.Text);
            // hubClause is a SQL fragment built from the chosen hub's ID: if Sports has ID 2, it
            // reads " AND hubID=2".
            Assert.Equal(" AND hubID=" + Sql("SELECT ID FROM sr_users_hub WHERE hub_name='Sports'")[0], Get<string>(form, "hubClause"));
            // The constructor empties sources, so this #tagboard row was put there while the
            // instance started.
            Assert.Equal(Sql("SELECT id FROM sources WHERE name='#tagboard'")[0], Get<int>(form, "dataSourceID").ToString());
            // Sql joins each row's columns with |, so this row means ok 1, "Datafeed Active" and
            // an interval of 5 minutes, taken from the saved clockInterval.
            Assert.Equal(new[] { "1|Datafeed Active|5" }, Sql("SELECT ok, message, interval_minutes FROM agent_status WHERE module='Custom'"));
            Assert.True(Get<Timer>(form, "timerDatafeed").Enabled);
            Stop(main);
        }

        [Fact]
        public void TestConnectionConnectsWithTheFieldsAndFailsWithAWrongPassword() {
            // Even with no saved instances, Start yields exactly one window, which Only requires
            // because it calls Single.
            var main = Start();
            var form = Only(main);
            var password = Get<TextBox>(form, "textBoxMysqlPassword");
            var test = Get<Button>(form, "radButtonTestDBConnect");
            var play = Get<Button>(form, "radButtonPlayPause");
            var timer = Get<Timer>(form, "timerDatafeed");
            Page(form, "radPageSetup");
            // With a wrong password the connection test fails, status image 1 is shown, and while
            // dbOK is false Play neither starts the timer nor enables Read Now.
            password.Text = "wrong";
            Assert.Equal("Could not connect to database.", Answer(DialogResult.OK, test.PerformClick));
            Assert.False(Get<bool>(form, "dbOK"));
            Assert.True(Status(form, 1));
            Page(form, "radPageRun");
            play.PerformClick();
            Assert.False(timer.Enabled);
            Assert.False(Get<Button>(form, "radButtonReadNow").Enabled);

            Page(form, "radPageSetup");
            password.Text = "CHANGE_ME";
            // Clearing agent_status and adding a hub first shows that a successful test reloads
            // the content groups, writes a new "Datafeed Active" row and starts the timer.
            Sql("DELETE FROM agent_status");
            Sql("INSERT INTO sr_users_hub (hub_name) VALUES ('News')");
            Assert.Equal("Successful connection to database.", Answer(DialogResult.OK, test.PerformClick));
            Assert.True(Get<bool>(form, "dbOK"));
            Assert.Equal(new[] { "Global", "News" }, Get<ComboBox>(form, "comboBoxContentGroup").Items.Cast<string>());
            Assert.Equal(new[] { "Datafeed Active" }, Sql("SELECT message FROM agent_status"));
            Assert.True(timer.Enabled);
            Stop(main);
        }

        [Fact]
        public void PlayPauseTurnsTheFeedOnAndOff() {
            var main = Start();
            var form = Only(main);
            var play = Get<Button>(form, "radButtonPlayPause");
            // A default instance starts with its feed inactive.
            Assert.Equal(new[] { "Datafeed Inactive" }, Sql("SELECT message FROM agent_status"));
            play.PerformClick();
            // The button shows image 3 while the feed runs and image 0 while it is paused; each
            // press also rewrites the agent_status message.
            Assert.Equal(3, play.ImageIndex);
            Assert.True(Get<Timer>(form, "timerDatafeed").Enabled);
            Assert.True(Get<Button>(form, "radButtonReadNow").Enabled);
            Assert.Equal(new[] { "Datafeed Active" }, Sql("SELECT message FROM agent_status"));
            play.PerformClick();
            Assert.Equal(0, play.ImageIndex);
            Assert.False(Get<Timer>(form, "timerDatafeed").Enabled);
            Assert.False(Get<Button>(form, "radButtonReadNow").Enabled);
            Assert.Equal(new[] { "Datafeed Inactive" }, Sql("SELECT message FROM agent_status"));
            Stop(main);
        }

        [Fact]
        public void ExitSavesEveryInstanceAndTheNextStartRestoresThem() {
            var main = Start();
            // Until waits for the second window to appear and for both windows to finish loading.
            Menu(main, "New Instance");
            Until(() => main.MdiChildren.Length == 2 && main.MdiChildren.All(Loaded));
            Get<TextBox>(main.MdiChildren[0], "textBoxInstance").Text = "First";
            Get<TextBox>(main.MdiChildren[1], "textBoxInstance").Text = "Second";
            // Answer returns null, so Exit shows no message box here; it still sets Globals.exit
            // and disposes the main window.
            Assert.Null(Answer(DialogResult.No, () => Menu(main, "Exit")));
            Assert.True(Globals.exit);
            Assert.True(main.IsDisposed);

            // Resets the flag before opening a new window, as Start does.
            Globals.exit = false;
            main = new FormInstances();
            main.Show();
            Until(() => main.MdiChildren.Length == 2 && main.MdiChildren.All(Loaded));
            // The restored windows may come back in any order, so their names are sorted before
            // comparing.
            Assert.Equal(new[] { "First", "Second" }, main.MdiChildren.Select(form => form.Text).OrderBy(text => text));
            Stop(main);
        }

        [Fact]
        public void ClosingAnInstanceAsksAndYesDropsItFromWhatIsSaved() {
            var main = Start(Saved("Keep"), Saved("Drop"));
            var drop = main.MdiChildren.Single(form => form.Text == "Drop");
            // Closing asks for confirmation first; answering No keeps both windows.
            Assert.Equal("Are you sure you want to delete this instance?", Answer(DialogResult.No, drop.Close));
            Assert.Equal(2, main.MdiChildren.Length);
            Answer(DialogResult.Yes, drop.Close);
            Assert.Equal(new[] { "Keep" }, main.MdiChildren.Select(form => form.Text));
            // After Yes, the only agent_status row left reads "Application Closed", and SaveFile
            // is rewritten to hold just Keep.
            Assert.Equal(new[] { "Application Closed" }, Sql("SELECT message FROM agent_status"));
            Assert.Equal(new[] { "Keep" }, Newtonsoft.Json.JsonConvert.DeserializeObject<Instance[]>(System.IO.File.ReadAllText(FormInstances.SaveFile)).Select(i => i.name));
            Stop(main);
        }
    }
}
