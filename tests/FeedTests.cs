/*
 * These tests drive the reader window end to end. They write Tagboard feed JSON through WriteWeb,
 * start the program from a saved instance and trigger reads. They then check the rows left in
 * custom_topic, custom, custom_tag and agent_status, plus the status text, clock, buttons and
 * timer. Each test writes its feeds first, reads, asserts and then calls Stop.
 */
namespace dummyReader.Tests {
    using BLSoft;
    using MySql.Data.MySqlClient;
    using System.IO;
    using System.Windows.Forms;
    using Xunit;

    public class FeedTests : Harness {
        /// <summary>
        /// The posts use relaxed JSON (single quotes, unquoted keys), which Newtonsoft's parser
        /// accepts.
        /// </summary>
        private const string Text = "{post_id:'t1',network:'twitter',text:'hello',user_name:'ann',user_real_name:'Ann',user_profile_image_url:'ann.png'}";
        /// <summary>
        /// There are four photo entries. One is usable, one repeats m1, one has only l, and one is
        /// empty. The tests expect rows p1-0 (m1/l1) and p1-1 (l2 as both media and mediaLarge), so
        /// the repeat and the empty entry give no row.
        /// </summary>
        private const string Photo = "{post_id:'p1',network:'instagram',text:null,user_name:'bob',photos:[{m:'m1',l:'l1',a:'1.5'},{m:'m1',l:'l1b'},{l:'l2'},{}]}";
        private const string Video = "{post_id:'v1',network:'twitter',videos:[{m:'vm',a:'1.78'},{}]}";
        /// <summary>
        /// This post has both videos and a photo. It gives the single row vp-0 and disappears
        /// entirely when videos are unchecked, so its photo is never taken on its own.
        /// </summary>
        private const string VideoAndPhoto = "{post_id:'vp',network:'twitter',videos:[{s:'vs',m:'vm2'}],photos:[{m:'pm'}]}";

        private static void Feed(string id, string title, params string[] posts) {
            WriteWeb("feeds/" + id + ".json", "{tagboard:{title:'" + title + "'},posts:[" + string.Join(",", posts) + "]}");
        }

        [Fact]
        public void ReadNowAndTheCountdownWriteEachFeedAsATopicWithRowsAndTags() {
            Feed("f1", "#one", Text, Photo);
            Feed("f2", "#two", Video);
            var main = Start(Saved("Reader", "f1|f2"));
            var form = Only(main);
            // This adds a row with a null cell. The read still succeeds, so an empty ID cell is
            // expected to be passed over.
            Get<DataGridView>(form, "gridTagboardIDs").Rows.Add();
            Assert.EndsWith("Feed read successfully.", ReadNow(form));
            Assert.Equal(new[] { "Tagboard f1|#one|", "Tagboard f2|#two|" }, Sql("SELECT name, broadcastName, hubID FROM custom_topic ORDER BY name"));
            string source = Sql("SELECT id FROM sources")[0];
            // Priority counts down within each feed from its row count. Feed f1 yields three rows,
            // so t1, p1-0 and p1-1 get 3, 2 and 1, while f2's single video row gets 1.
            Assert.Equal(new[] { "Tagboard f1|t1|3|1|" + source, "Tagboard f1|p1-0|2|1|" + source, "Tagboard f1|p1-1|1|1|" + source, "Tagboard f2|v1-0|1|1|" + source },
                Sql("SELECT t.name, c.datafeedChar, c.priority, c.output, c.sourceID FROM custom c JOIN custom_topic t ON t.id=c.topicID ORDER BY t.name, c.priority DESC"));
            Assert.Equal(new[] { "Feed read successfully." }, Sql("SELECT message FROM agent_status"));
            Assert.Equal("15:00", Get<TextBox>(form, "textBoxClock").Text);

            Sql("DELETE FROM custom");
            // Setting the private countdown to 2 seconds makes the timer start a read on its own,
            // which the Until waits for by seeing the four rows return.
            form.GetType().GetProperty("clockSeconds", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, 2);
            Until(() => Sql("SELECT id FROM custom").Count == 4);
            Stop(main);
        }

        [Fact]
        public void MediaPostsGetAKeyAndTagsForEachUsableEntry() {
            Feed("f1", "#one", Text, Photo, Video);
            var main = Start(Saved("Reader", "f1"));
            ReadNow(Only(main));
            string tags = "SELECT `key`, `value`, `type` FROM custom_tag g JOIN custom c ON c.ID=g.customID WHERE c.datafeedChar=@0 ORDER BY g.id";
            Assert.Equal(new[] { "network|twitter|text", "post|hello|text", "account|ann|text", "name|Ann|text", "avatar|ann.png|text",
                "posttype|text|text", "media||text", "mediaLarge||text", "aspectRatio|1|number" }, Sql(tags, "t1"));
            // With text null and no real name or avatar in the post, those tags are written as
            // empty strings.
            Assert.Equal(new[] { "network|instagram|text", "post||text", "account|bob|text", "name||text", "avatar||text",
                "posttype|photo|text", "media|m1|text", "mediaLarge|l1|text", "aspectRatio|1.5|number" }, Sql(tags, "p1-0"));
            Assert.Contains("media|l2|text", Sql(tags, "p1-1"));
            Assert.Contains("mediaLarge|l2|text", Sql(tags, "p1-1"));
            Assert.Equal(new[] { "network|twitter|text", "post||text", "account||text", "name||text", "avatar||text",
                "posttype|video|text", "media|vm|text", "mediaLarge|vm|text", "aspectRatio|1.78|number" }, Sql(tags, "v1-0"));
            Assert.Equal(new[] { "p1-0", "p1-1", "t1", "v1-0" }, Sql("SELECT datafeedChar FROM custom ORDER BY datafeedChar"));
            Stop(main);
        }

        [Fact]
        public void TheContentBoxesChooseWhichPostsAreTaken() {
            Feed("f1", "#one", Text, Photo, Video, VideoAndPhoto);
            var main = Start(Saved("Reader", "f1"));
            var form = Only(main);
            ReadNow(form);
            Assert.Equal(new[] { "p1-0", "p1-1", "t1", "v1-0", "vp-0" }, Sql("SELECT datafeedChar FROM custom ORDER BY datafeedChar"));
            Page(form, "radPageTagboard");
            Get<CheckBox>(form, "checkBoxVideos").Checked = false;
            ReadNow(form);
            Assert.Equal(new[] { "p1-0", "p1-1", "t1" }, Sql("SELECT datafeedChar FROM custom ORDER BY datafeedChar"));
            Page(form, "radPageTagboard");
            Get<CheckBox>(form, "checkBoxVideos").Checked = true;
            Get<CheckBox>(form, "checkBoxPhotos").Checked = false;
            Get<CheckBox>(form, "checkBoxTextOnly").Checked = false;
            ReadNow(form);
            Assert.Equal(new[] { "v1-0", "vp-0" }, Sql("SELECT datafeedChar FROM custom ORDER BY datafeedChar"));
            Stop(main);
        }

        [Fact]
        public void ASecondReadKeepsReprioritisesAndDeletesRows() {
            Feed("f1", "#one", Text, Photo);
            var main = Start(Saved("Reader", "f1"));
            var form = Only(main);
            ReadNow(form);
            string kept = Sql("SELECT ID FROM custom WHERE datafeedChar='t1'")[0];
            // The feed now lists t2 before t1, and the photo post is gone.
            Feed("f1", "#one", Text.Replace("t1", "t2"), Text);
            ReadNow(form);
            // t1 keeps its row ID, so an existing post is updated in place rather than reinserted.
            // Its priority falls from 3 to 1 because it is now second of two.
            Assert.Equal(new[] { "t1|1|" + kept }, Sql("SELECT datafeedChar, priority, ID FROM custom WHERE datafeedChar='t1'"));
            Assert.Equal(new[] { "t1|1", "t2|2" }, Sql("SELECT datafeedChar, priority FROM custom ORDER BY datafeedChar"));
            // Deleting p1-0 and p1-1 must also remove their tags, leaving no tag without its row.
            Assert.Empty(Sql("SELECT id FROM custom_tag WHERE customID NOT IN (SELECT ID FROM custom)"));
            Stop(main);
        }

        [Fact]
        public void TheTopicIsFoundOrMadeWithinTheSelectedContentGroup() {
            Feed("f1", "#one", Text);
            Sql("INSERT INTO sr_users_hub (hub_name) VALUES ('Sports')");
            Sql("INSERT INTO custom_topic (name, broadcastName) VALUES ('Tagboard f1', 'old')");
            string hub = Sql("SELECT ID FROM sr_users_hub")[0];
            var main = Start(Saved("Reader", "f1", "Sports"));
            var form = Only(main);
            ReadNow(form);
            // The existing hub-less 'Tagboard f1' topic is not reused under the Sports group. A
            // second topic with the same name is made with Sports' hub ID.
            Assert.Equal(new[] { "Tagboard f1|old|", "Tagboard f1|#one|" + hub }, Sql("SELECT name, broadcastName, hubID FROM custom_topic ORDER BY id"));
            Assert.Equal(Sql("SELECT id FROM custom_topic WHERE hubID IS NOT NULL"), Sql("SELECT topicID FROM custom"));
            Page(form, "radPageSetup");
            Get<ComboBox>(form, "comboBoxContentGroup").Text = "Global";
            ReadNow(form);
            // Under Global, the hub-less topic is reused, so no third topic appears. The Sports
            // topic's rows stay, giving two distinct topic IDs.
            Assert.Equal(2, Sql("SELECT id FROM custom_topic").Count);
            Assert.Equal(2, Sql("SELECT DISTINCT topicID FROM custom").Count);
            Stop(main);
        }

        [Fact]
        public void AFeedThatFailsIsReportedAndTheNextIsStillRead() {
            Feed("f1", "#one", Text);
            var main = Start(Saved("Reader", "missing|f1"));
            // The log is cleared so that the later check finds only this run's 404.
            File.Delete(ErrorLog.FileName);
            string status = ReadNow(Only(main));
            // The missing feed's 404 reaches the status text and sets ok to 0. The next ID, f1, is
            // still read.
            Assert.Contains("404", status);
            Assert.DoesNotContain("successfully", status);
            Assert.Equal(new[] { "t1" }, Sql("SELECT datafeedChar FROM custom"));
            Assert.Equal(new[] { "0" }, Sql("SELECT ok FROM agent_status"));
            Assert.Contains("404", File.ReadAllText(ErrorLog.FileName));

            var form = Only(main);
            Page(form, "radPageSetup");
            Get<TextBox>(form, "textBoxMysqlPassword").Text = "wrong";
            Assert.EndsWith("Could not connect to database.", ReadNow(form));
            Assert.Equal(new[] { "0" }, Sql("SELECT ok FROM agent_status"));
            Stop(main);
        }

        [Fact]
        public void TestConnectionDuringAReadLeavesTheCountdownToTheRead() {
            Feed("f1", "#one", Text);
            var main = Start(Saved("Reader", "f1"));
            var form = Only(main);
            var readNow = Get<Button>(form, "radButtonReadNow");
            var timer = Get<Timer>(form, "timerDatafeed");
            // The table is locked on a separate, unpooled connection so that the read blocks.
            // Disposing that connection then ends the session and releases the lock.
            using (var conn = new MySqlConnection(Database + ";Pooling=false")) {
                conn.Open();
                new MySqlCommand("LOCK TABLES custom_topic WRITE", conn).ExecuteNonQuery();
                Page(form, "radPageRun");
                readNow.PerformClick();
                Page(form, "radPageSetup");
                // Test Connection succeeds while the read waits, but it must leave Read Now and
                // the timer disabled until the read itself finishes.
                Assert.Equal("Successful connection to database.", Answer(DialogResult.OK, Get<Button>(form, "radButtonTestDBConnect").PerformClick));
                Assert.False(readNow.Enabled);
                Assert.False(timer.Enabled);
            }
            Until(() => Get<Button>(form, "radButtonPlayPause").Enabled);
            Assert.Equal(new[] { "t1" }, Sql("SELECT datafeedChar FROM custom"));
            Assert.True(readNow.Enabled);
            Assert.True(timer.Enabled);
            Stop(main);
        }
    }
}
