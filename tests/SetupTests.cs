/*
 * Drives the Setup and Tagboard pages of one instance window through the Harness helpers and
 * checks what reaches the fields, the dbOK flag, the status image and GetInstance. Each test
 * starts the main window with saved instances, sets controls or presses buttons through
 * reflection, answers any message box with Answer, and ends with Stop so the next test gets a new
 * window and emptied tables. Two tests start offline, pointed at database "nothing" on port 3307,
 * so any working connection afterwards has to come from the values the Flow lookup fills in.
 */
namespace dummyReader.Tests {
    using System.Windows.Forms;
    using Xunit;

    public class SetupTests : Harness {
        /// <summary>
        /// Saves a database name and port that differ from what setup.sh makes, so dbOK starts
        /// false. Returns the single child window with the Setup page shown, and hands back main so
        /// the caller can Stop it.
        /// </summary>
        private static FormMain StartOffline(out FormInstances main) {
            var saved = Saved("Setup");
            saved.DatabaseName = "nothing";
            saved.MySQLPort = 3307;
            main = Start(saved);
            var form = Only(main);
            Page(form, "radPageSetup");
            return form;
        }

        [Fact]
        public void GetDbInfoFillsTheFieldsFromFlowAndTestsTheConnection() {
            // The file sits under flow/, and the form is later given WebAddress + "/flow", so the
            // lookup is expected to find these preferences under that base.
            WriteWeb("flow/preferences", "{DBLocation:'localhost',DBName:'superticker',DBPort:'3306'}");
            FormInstances main;
            var form = StartOffline(out main);
            Assert.False(Get<bool>(form, "dbOK"));
            Get<TextBox>(form, "textBoxFlowURL").Text = WebAddress + "/flow";
            // The success message shows that the lookup also tests the connection with the fields
            // it has just filled.
            Assert.Equal("Successful connection to database.", Answer(DialogResult.OK, Get<Button>(form, "radButtonGetDBInfo").PerformClick));
            Assert.Equal("superticker", Get<TextBox>(form, "textBoxMysqlDatabase").Text);
            Assert.Equal("localhost", Get<TextBox>(form, "textBoxMysqlServer").Text);
            // DBPort is served as the string '3306' and is expected in the port control as the
            // number 3306.
            Assert.Equal(3306, Get<NumericUpDown>(form, "numericUpDownMySQLPort").Value);
            Assert.True(Get<bool>(form, "dbOK"));
            Assert.True(Status(form, 0));
            Stop(main);
        }

        [Fact]
        public void GetDbInfoWithoutAnAddressOrAValueChangesNothing() {
            // Each of the three addresses fails differently: partial lacks DBName, badport has a
            // non-numeric DBPort, and nowhere is served no file at all; all three give the same
            // message.
            WriteWeb("partial/preferences", "{DBLocation:'localhost',DBPort:'3306'}");
            WriteWeb("badport/preferences", "{DBLocation:'localhost',DBName:'superticker',DBPort:'port'}");
            FormInstances main;
            var form = StartOffline(out main);
            var url = Get<TextBox>(form, "textBoxFlowURL");
            var button = Get<Button>(form, "radButtonGetDBInfo");
            // An empty Flow URL gets its own message.
            url.Text = "";
            Assert.Equal("Please enter a Flow URL", Answer(DialogResult.OK, button.PerformClick));
            foreach (string flow in new[] { "partial", "badport", "nowhere" }) {
                url.Text = WebAddress + "/" + flow;
                Assert.Equal("Couldn't get attributes from that url", Answer(DialogResult.OK, button.PerformClick));
            }
            // After the four failures the offline values remain, so even the port from the partial
            // file was not applied.
            Assert.Equal("nothing", Get<TextBox>(form, "textBoxMysqlDatabase").Text);
            Assert.Equal(3307, Get<NumericUpDown>(form, "numericUpDownMySQLPort").Value);
            Assert.False(Get<bool>(form, "dbOK"));
            Stop(main);
        }

        [Fact]
        public void SettingsEditedOnThePagesComeBackFromGetInstance() {
            // The hub row is needed before "Sports" can be chosen as the content group.
            Sql("INSERT INTO sr_users_hub (hub_name) VALUES ('Sports')");
            var main = Start(Saved("Setup", "a", enabled: false));
            var form = Only(main);
            Page(form, "radPageSetup");
            Get<TextBox>(form, "textBoxInstance").Text = "Renamed";
            Get<ComboBox>(form, "comboBoxContentGroup").Text = "Sports";
            Get<TextBox>(form, "textBoxMysqlServer").Text = "db.local";
            Get<TextBox>(form, "textBoxMysqlDatabase").Text = "other";
            Get<TextBox>(form, "textBoxMysqlUserid").Text = "me";
            Get<TextBox>(form, "textBoxMysqlPassword").Text = "secret";
            Get<NumericUpDown>(form, "numericUpDownMySQLPort").Value = 3307;
            Page(form, "radPageTagboard");
            Get<NumericUpDown>(form, "numericUpDownDatafeedInterval").Value = 7;
            Get<TextBox>(form, "textBoxApiKey").Text = "api";
            Get<TextBox>(form, "textBoxUserKey").Text = "user";
            Get<CheckBox>(form, "checkBoxTextOnly").Checked = false;
            Get<CheckBox>(form, "checkBoxPhotos").Checked = false;
            var grid = Get<DataGridView>(form, "gridTagboardIDs");
            // Together with the saved "a" these rows are expected back as "a|b|c": " b " trimmed,
            // the empty row dropped, and the values joined by |.
            grid.Rows.Add(" b ");
            grid.Rows.Add();
            grid.Rows.Add("c");

            // GetInstance also renames the window and refreshes the clock text, so an interval of
            // 7 reads "7:00".
            var saved = form.GetInstance();
            Assert.Equal("Renamed", form.Text);
            Assert.Equal("7:00", Get<TextBox>(form, "textBoxClock").Text);
            // videos stays true because only the text-only and photos boxes were cleared.
            Assert.Equal(new object[] { "Renamed", "Sports", "db.local", "other", "me", "secret", 3307, 7, "api", "user", false, false, true, "a|b|c" },
                new object[] { saved.name, saved.contentGroup, saved.MySQLServer, saved.DatabaseName, saved.MySQLUserid, saved.MySQLPassword, saved.MySQLPort,
                    saved.clockInterval, saved.apiKey, saved.userKey, saved.textOnly, saved.photos, saved.videos, saved.tagboardID });
            Stop(main);
        }
    }
}
