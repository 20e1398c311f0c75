namespace dummyReader {
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    partial class FormMain {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            // There is no art: each image is a placeholder of one flat colour.
            System.Func<Color, Bitmap> placeholder = colour => {
                Bitmap bitmap = new Bitmap(24, 24);
                using (Graphics graphics = Graphics.FromImage(bitmap)) {
                    graphics.Clear(colour);
                }
                return bitmap;
            };
            this.radPageViewMain = new RadPageView();
            this.radPageRun = new RadPageViewPage();
            this.radPageSetup = new RadPageViewPage();
            this.radPageTagboard = new RadPageViewPage();
            this.radButtonPlayPause = new RadButton();
            this.radButtonReadNow = new RadButton();
            this.radButtonTestDBConnect = new RadButton();
            this.radButtonGetDBInfo = new RadButton();
            this.radGroupBox1 = new RadGroupBox();
            this.radGroupBox2 = new RadGroupBox();
            this.gridTagboardIDs = new RadGridView();
            this.imageListControls = new ImageList(this.components);
            this.imageListStatus = new ImageList(this.components);
            this.timerDatafeed = new Timer(this.components);
            this.toolTip = new ToolTip(this.components);
            this.bgWorkerDatafeed = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerLoading = new System.ComponentModel.BackgroundWorker();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.groupBox5 = new GroupBox();
            this.textBoxMysqlServer = new TextBox();
            this.textBoxMysqlDatabase = new TextBox();
            this.textBoxMysqlUserid = new TextBox();
            this.textBoxMysqlPassword = new TextBox();
            this.textBoxStatus = new TextBox();
            this.textBoxClock = new TextBox();
            this.textBoxInstance = new TextBox();
            this.textBoxFlowURL = new TextBox();
            this.textBoxApiKey = new TextBox();
            this.textBoxUserKey = new TextBox();
            this.numericUpDownMySQLPort = new NumericUpDown();
            this.numericUpDownDatafeedInterval = new NumericUpDown();
            this.comboBoxContentGroup = new ComboBox();
            this.checkBoxTextOnly = new CheckBox();
            this.checkBoxPhotos = new CheckBox();
            this.checkBoxVideos = new CheckBox();
            this.pictureBoxDBStatus = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            // 
            // imageListControls: 0 play, 1 play pressed, 2 pause pressed, 3 pause
            // 
            this.imageListControls.ImageSize = new Size(24, 24);
            this.imageListControls.Images.Add(placeholder(Color.ForestGreen));
            this.imageListControls.Images.Add(placeholder(Color.DarkGreen));
            this.imageListControls.Images.Add(placeholder(Color.DarkOrange));
            this.imageListControls.Images.Add(placeholder(Color.Orange));
            // 
            // imageListStatus: 0 connected, 1 failed
            // 
            this.imageListStatus.ImageSize = new Size(24, 24);
            this.imageListStatus.Images.Add(placeholder(Color.LimeGreen));
            this.imageListStatus.Images.Add(placeholder(Color.Red));
            // 
            // radPageViewMain
            // 
            this.radPageViewMain.Controls.Add(this.radPageRun);
            this.radPageViewMain.Controls.Add(this.radPageSetup);
            this.radPageViewMain.Controls.Add(this.radPageTagboard);
            this.radPageViewMain.Dock = DockStyle.Fill;
            // 
            // radPageRun
            // 
            this.radPageRun.Text = "Run";
            this.radPageRun.Controls.Add(this.radButtonPlayPause);
            this.radPageRun.Controls.Add(this.radButtonReadNow);
            this.radPageRun.Controls.Add(this.label10);
            this.radPageRun.Controls.Add(this.textBoxClock);
            this.radPageRun.Controls.Add(this.pictureBoxDBStatus);
            this.radPageRun.Controls.Add(this.textBoxStatus);
            this.radButtonPlayPause.ImageList = this.imageListControls;
            this.radButtonPlayPause.ImageIndex = 0;
            this.radButtonPlayPause.Location = new Point(12, 12);
            this.radButtonPlayPause.Size = new Size(48, 48);
            this.toolTip.SetToolTip(this.radButtonPlayPause, "Play/Pause");
            this.radButtonReadNow.Text = "Read Now";
            this.radButtonReadNow.Enabled = false;
            this.radButtonReadNow.Location = new Point(70, 12);
            this.radButtonReadNow.Size = new Size(100, 48);
            this.label10.Text = "Next read";
            this.label10.Location = new Point(186, 12);
            this.label10.AutoSize = true;
            this.textBoxClock.ReadOnly = true;
            this.textBoxClock.Location = new Point(186, 34);
            this.textBoxClock.Size = new Size(60, 20);
            this.pictureBoxDBStatus.Location = new Point(262, 32);
            this.pictureBoxDBStatus.Size = new Size(24, 24);
            this.toolTip.SetToolTip(this.pictureBoxDBStatus, "Database status");
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Location = new Point(12, 72);
            this.textBoxStatus.Size = new Size(460, 20);
            // 
            // radPageSetup
            // 
            this.radPageSetup.Text = "Setup";
            this.radPageSetup.Controls.Add(this.groupBox5);
            this.radPageSetup.Controls.Add(this.groupBox3);
            this.radPageSetup.Controls.Add(this.radGroupBox2);
            this.radPageSetup.Controls.Add(this.groupBox1);
            this.groupBox5.Text = "Instance";
            this.groupBox5.Location = new Point(8, 6);
            this.groupBox5.Size = new Size(464, 48);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.textBoxInstance);
            this.label1.Text = "Name";
            this.label1.Location = new Point(8, 22);
            this.label1.AutoSize = true;
            this.textBoxInstance.Location = new Point(90, 19);
            this.textBoxInstance.Size = new Size(200, 20);
            this.groupBox3.Text = "MySQL";
            this.groupBox3.Location = new Point(8, 58);
            this.groupBox3.Size = new Size(464, 128);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.textBoxMysqlServer);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.numericUpDownMySQLPort);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.textBoxMysqlDatabase);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBoxMysqlUserid);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.textBoxMysqlPassword);
            this.groupBox3.Controls.Add(this.radButtonTestDBConnect);
            this.label4.Text = "Server";
            this.label4.Location = new Point(8, 22);
            this.label4.AutoSize = true;
            this.textBoxMysqlServer.Location = new Point(90, 19);
            this.textBoxMysqlServer.Size = new Size(160, 20);
            this.label5.Text = "Port";
            this.label5.Location = new Point(262, 22);
            this.label5.AutoSize = true;
            this.numericUpDownMySQLPort.Minimum = 1;
            this.numericUpDownMySQLPort.Maximum = 65535;
            this.numericUpDownMySQLPort.Value = 3306;
            this.numericUpDownMySQLPort.Location = new Point(300, 19);
            this.numericUpDownMySQLPort.Size = new Size(70, 20);
            this.label8.Text = "Database";
            this.label8.Location = new Point(8, 48);
            this.label8.AutoSize = true;
            this.textBoxMysqlDatabase.Location = new Point(90, 45);
            this.textBoxMysqlDatabase.Size = new Size(160, 20);
            this.label6.Text = "User";
            this.label6.Location = new Point(8, 74);
            this.label6.AutoSize = true;
            this.textBoxMysqlUserid.Location = new Point(90, 71);
            this.textBoxMysqlUserid.Size = new Size(160, 20);
            this.label7.Text = "Password";
            this.label7.Location = new Point(8, 100);
            this.label7.AutoSize = true;
            this.textBoxMysqlPassword.PasswordChar = '*';
            this.textBoxMysqlPassword.Location = new Point(90, 97);
            this.textBoxMysqlPassword.Size = new Size(160, 20);
            this.radButtonTestDBConnect.Text = "Test Connection";
            this.radButtonTestDBConnect.Location = new Point(300, 90);
            this.radButtonTestDBConnect.Size = new Size(120, 28);
            this.radGroupBox2.Text = "Flow";
            this.radGroupBox2.Location = new Point(8, 190);
            this.radGroupBox2.Size = new Size(464, 48);
            this.radGroupBox2.Controls.Add(this.label2);
            this.radGroupBox2.Controls.Add(this.textBoxFlowURL);
            this.radGroupBox2.Controls.Add(this.radButtonGetDBInfo);
            this.label2.Text = "Flow URL";
            this.label2.Location = new Point(8, 22);
            this.label2.AutoSize = true;
            this.textBoxFlowURL.Location = new Point(90, 19);
            this.textBoxFlowURL.Size = new Size(200, 20);
            this.radButtonGetDBInfo.Text = "Get DB Info";
            this.radButtonGetDBInfo.Location = new Point(300, 15);
            this.radButtonGetDBInfo.Size = new Size(120, 26);
            this.toolTip.SetToolTip(this.radButtonGetDBInfo, "Read the database settings from Flow");
            this.groupBox1.Text = "Content Group";
            this.groupBox1.Location = new Point(8, 242);
            this.groupBox1.Size = new Size(464, 48);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.comboBoxContentGroup);
            this.label11.Text = "Group";
            this.label11.Location = new Point(8, 22);
            this.label11.AutoSize = true;
            this.comboBoxContentGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxContentGroup.Enabled = false;
            this.comboBoxContentGroup.Location = new Point(90, 19);
            this.comboBoxContentGroup.Size = new Size(200, 21);
            // 
            // radPageTagboard
            // 
            this.radPageTagboard.Text = "Tagboard";
            this.radPageTagboard.Controls.Add(this.radGroupBox1);
            this.radPageTagboard.Controls.Add(this.groupBox2);
            this.radPageTagboard.Controls.Add(this.gridTagboardIDs);
            this.radGroupBox1.Text = "Feed";
            this.radGroupBox1.Location = new Point(8, 6);
            this.radGroupBox1.Size = new Size(464, 100);
            this.radGroupBox1.Controls.Add(this.label3);
            this.radGroupBox1.Controls.Add(this.textBoxApiKey);
            this.radGroupBox1.Controls.Add(this.label9);
            this.radGroupBox1.Controls.Add(this.textBoxUserKey);
            this.radGroupBox1.Controls.Add(this.label15);
            this.radGroupBox1.Controls.Add(this.numericUpDownDatafeedInterval);
            this.radGroupBox1.Controls.Add(this.label16);
            this.label3.Text = "API Key";
            this.label3.Location = new Point(8, 22);
            this.label3.AutoSize = true;
            this.textBoxApiKey.Location = new Point(90, 19);
            this.textBoxApiKey.Size = new Size(360, 20);
            this.label9.Text = "User Key";
            this.label9.Location = new Point(8, 48);
            this.label9.AutoSize = true;
            this.textBoxUserKey.Location = new Point(90, 45);
            this.textBoxUserKey.Size = new Size(360, 20);
            this.label15.Text = "Interval";
            this.label15.Location = new Point(8, 74);
            this.label15.AutoSize = true;
            this.numericUpDownDatafeedInterval.Minimum = 1;
            this.numericUpDownDatafeedInterval.Maximum = 1440;
            this.numericUpDownDatafeedInterval.Value = 1;
            this.numericUpDownDatafeedInterval.Location = new Point(90, 71);
            this.numericUpDownDatafeedInterval.Size = new Size(60, 20);
            this.label16.Text = "minutes";
            this.label16.Location = new Point(156, 74);
            this.label16.AutoSize = true;
            this.groupBox2.Text = "Content";
            this.groupBox2.Location = new Point(8, 110);
            this.groupBox2.Size = new Size(464, 44);
            this.groupBox2.Controls.Add(this.checkBoxTextOnly);
            this.groupBox2.Controls.Add(this.checkBoxPhotos);
            this.groupBox2.Controls.Add(this.checkBoxVideos);
            this.checkBoxTextOnly.Text = "Text only";
            this.checkBoxTextOnly.Location = new Point(8, 18);
            this.checkBoxPhotos.Text = "Photos";
            this.checkBoxPhotos.Location = new Point(140, 18);
            this.checkBoxVideos.Text = "Videos";
            this.checkBoxVideos.Location = new Point(272, 18);
            this.gridTagboardIDs.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Feed IDs", Width = 300 });
            this.gridTagboardIDs.AllowUserToAddRows = true;
            this.gridTagboardIDs.AllowUserToDeleteRows = true;
            this.gridTagboardIDs.Location = new Point(8, 160);
            this.gridTagboardIDs.Size = new Size(464, 140);
            // 
            // timerDatafeed
            // 
            this.timerDatafeed.Interval = 1000;
            this.timerDatafeed.Tick += new System.EventHandler(this.timerDatafeed_Tick);
            // 
            // bgWorkerDatafeed, bgWorkerLoading
            // 
            this.bgWorkerDatafeed.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDatafeed_DoWork);
            this.bgWorkerDatafeed.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDatafeed_RunWorkerCompleted);
            this.bgWorkerLoading.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerLoading_DoWork);
            this.bgWorkerLoading.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerLoading_RunWorkerCompleted);
            // 
            // the controls' handlers
            // 
            this.radButtonPlayPause.Click += new System.EventHandler(this.radButtonPlayPause_Click);
            this.radButtonReadNow.Click += new System.EventHandler(this.buttonReadNow_Click);
            this.radButtonTestDBConnect.Click += new System.EventHandler(this.buttonTestDBConnect_Click);
            this.radButtonGetDBInfo.Click += new System.EventHandler(this.radButtonGetDBInfo_Click);
            this.textBoxInstance.TextChanged += new System.EventHandler(this.textBoxInstance_TextChanged);
            this.textBoxMysqlServer.TextChanged += new System.EventHandler(this.textBoxMysqlServer_TextChanged);
            this.textBoxMysqlDatabase.TextChanged += new System.EventHandler(this.textBoxMysqlDatabase_TextChanged);
            this.textBoxMysqlUserid.TextChanged += new System.EventHandler(this.textBoxMysqlUserid_TextChanged);
            this.textBoxMysqlPassword.TextChanged += new System.EventHandler(this.textBoxMysqlPassword_TextChanged);
            this.numericUpDownMySQLPort.ValueChanged += new System.EventHandler(this.numericUpDownMySQLPort_ValueChanged);
            this.comboBoxContentGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxContentGroup_SelectedIndexChanged);
            this.textBoxApiKey.TextChanged += new System.EventHandler(this.textBoxApiKey_TextChanged);
            this.textBoxUserKey.TextChanged += new System.EventHandler(this.textBoxUserKey_TextChanged);
            this.numericUpDownDatafeedInterval.ValueChanged += new System.EventHandler(this.numericUpDownDatafeedInterval_ValueChanged);
            this.checkBoxTextOnly.CheckedChanged += new System.EventHandler(this.checkBoxTextOnly_CheckedChanged);
            this.checkBoxPhotos.CheckedChanged += new System.EventHandler(this.checkBoxPhotos_CheckedChanged);
            this.checkBoxVideos.CheckedChanged += new System.EventHandler(this.checkBoxVideos_CheckedChanged);
            // 
            // FormMain
            // 
            this.ClientSize = new Size(488, 340);
            this.Controls.Add(this.radPageViewMain);
            this.Text = "Tagboard Reader";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormMain_FormClosed);
        }
    }
}
