namespace HarmonyInterface
{
    partial class Harmony
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Harmony));
            this.Circumference_drop = new System.Windows.Forms.ComboBox();
            this.BasicCadenceLow_drop = new System.Windows.Forms.ComboBox();
            this.BasicCadenceMed_drop = new System.Windows.Forms.ComboBox();
            this.BasicCadenceHigh_drop = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.LED_Brightness_drop = new System.Windows.Forms.ComboBox();
            this.MaxCadence_drop = new System.Windows.Forms.ComboBox();
            this.MinCadence_drop = new System.Windows.Forms.ComboBox();
            this.Crankteeth_drop = new System.Windows.Forms.ComboBox();
            this.comboBox_FreqSelect = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.FTI_UpdateWorker = new System.ComponentModel.BackgroundWorker();
            this.btn_Advance = new System.Windows.Forms.Button();
            this.connect_backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.SplashPanel = new System.Windows.Forms.Panel();
            this.Copyright1 = new System.Windows.Forms.Label();
            this.Copyright2 = new System.Windows.Forms.Label();
            this.HsyncLogo1 = new System.Windows.Forms.PictureBox();
            this.textStat2 = new System.Windows.Forms.RichTextBox();
            this.textStat3 = new System.Windows.Forms.RichTextBox();
            this.textStat4 = new System.Windows.Forms.RichTextBox();
            this.SplashVersion = new System.Windows.Forms.RichTextBox();
            this.HarmonyLogo1 = new System.Windows.Forms.PictureBox();
            this.Update_btn = new System.Windows.Forms.PictureBox();
            this.LanreZoLogo1 = new System.Windows.Forms.PictureBox();
            this.Load_btn = new System.Windows.Forms.PictureBox();
            this.Proceed_btn = new System.Windows.Forms.PictureBox();
            this.textBoxCANVersion = new System.Windows.Forms.TextBox();
            this.SplashInfo = new System.Windows.Forms.TextBox();
            this.AttachCable_btn = new System.Windows.Forms.PictureBox();
            this.lbl_Gear_Emulation = new System.Windows.Forms.Label();
            this.CogTeeth_drop = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelGearSliderVal = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.GEMPanel = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.GearTrackBar = new EConTech.Windows.MACUI.MACTrackBar();
            this.labelTimeToSleepVal = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Panel_Advanced = new System.Windows.Forms.Panel();
            this.groupAdvancedBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.labelCAN_Select = new System.Windows.Forms.Label();
            this.lbl_PktName6 = new System.Windows.Forms.Label();
            this.lbl_PktName5 = new System.Windows.Forms.Label();
            this.lbl_PktName4 = new System.Windows.Forms.Label();
            this.lbl_PktName3 = new System.Windows.Forms.Label();
            this.textBox_CAN_ID6 = new System.Windows.Forms.TextBox();
            this.textBox_CAN_ID5 = new System.Windows.Forms.TextBox();
            this.textBox_CAN_ID3 = new System.Windows.Forms.TextBox();
            this.textBox_CAN_ID4 = new System.Windows.Forms.TextBox();
            this.textBox_CAN_ID2 = new System.Windows.Forms.TextBox();
            this.textBox_CAN_ID1 = new System.Windows.Forms.TextBox();
            this.lbl_PktName2 = new System.Windows.Forms.Label();
            this.comboPktGroup = new System.Windows.Forms.ComboBox();
            this.lbl_PktName1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupAdvancedBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label_LocalizedDecimal = new System.Windows.Forms.Label();
            this.txbox_LimpHomeRatio = new System.Windows.Forms.TextBox();
            this.txbox_LimpHomeVoltage = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_Advanced_Cancel = new System.Windows.Forms.Button();
            this.btn_Advanced_Ok = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.YmodemWorker = new System.ComponentModel.BackgroundWorker();
            this.Exit_btn = new System.Windows.Forms.PictureBox();
            this.SendData_btn = new System.Windows.Forms.PictureBox();
            this.Save_btn = new System.Windows.Forms.PictureBox();
            this.Load_Setting_btn = new System.Windows.Forms.PictureBox();
            this.HarmonyLogo2 = new System.Windows.Forms.PictureBox();
            this.HsyncLogo2 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.SleepTrackBar = new EConTech.Windows.MACUI.MACTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SplashPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HsyncLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HarmonyLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanreZoLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Load_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Proceed_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttachCable_btn)).BeginInit();
            this.GEMPanel.SuspendLayout();
            this.Panel_Advanced.SuspendLayout();
            this.groupAdvancedBox2.SuspendLayout();
            this.groupAdvancedBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Exit_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendData_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Save_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Load_Setting_btn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HarmonyLogo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HsyncLogo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.SuspendLayout();
            // 
            // Circumference_drop
            // 
            this.Circumference_drop.BackColor = System.Drawing.Color.Black;
            this.Circumference_drop.DisplayMember = "1";
            this.Circumference_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Circumference_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Circumference_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Circumference_drop.ForeColor = System.Drawing.Color.White;
            this.Circumference_drop.FormattingEnabled = true;
            this.Circumference_drop.Items.AddRange(new object[] {
            "1000",
            "1050",
            "1100",
            "1150",
            "1200",
            "1250",
            "1300",
            "1350",
            "1400",
            "1450",
            "1500",
            "1550",
            "1600",
            "1650",
            "1700",
            "1750",
            "1800",
            "1850",
            "1900",
            "1950",
            "2000",
            "2050",
            "2100",
            "2150",
            "2200",
            "2250",
            "2300",
            "2350",
            "2400"});
            this.Circumference_drop.Location = new System.Drawing.Point(37, 85);
            this.Circumference_drop.Name = "Circumference_drop";
            this.Circumference_drop.Size = new System.Drawing.Size(75, 28);
            this.Circumference_drop.TabIndex = 0;
            this.toolTip1.SetToolTip(this.Circumference_drop, "Wheel Circumference");
            this.Circumference_drop.ValueMember = "15";
            this.Circumference_drop.Visible = false;
            // 
            // BasicCadenceLow_drop
            // 
            this.BasicCadenceLow_drop.BackColor = System.Drawing.Color.Black;
            this.BasicCadenceLow_drop.DisplayMember = "0";
            this.BasicCadenceLow_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BasicCadenceLow_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BasicCadenceLow_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.BasicCadenceLow_drop.ForeColor = System.Drawing.Color.White;
            this.BasicCadenceLow_drop.FormattingEnabled = true;
            this.BasicCadenceLow_drop.Items.AddRange(new object[] {
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65",
            "70",
            "75",
            "80",
            "85",
            "90",
            "95",
            "100",
            "105",
            "110",
            "115"});
            this.BasicCadenceLow_drop.Location = new System.Drawing.Point(634, 253);
            this.BasicCadenceLow_drop.Name = "BasicCadenceLow_drop";
            this.BasicCadenceLow_drop.Size = new System.Drawing.Size(65, 28);
            this.BasicCadenceLow_drop.TabIndex = 8;
            this.toolTip1.SetToolTip(this.BasicCadenceLow_drop, "Basic Cadence Low");
            this.BasicCadenceLow_drop.ValueMember = "15";
            this.BasicCadenceLow_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // BasicCadenceMed_drop
            // 
            this.BasicCadenceMed_drop.BackColor = System.Drawing.Color.Black;
            this.BasicCadenceMed_drop.DisplayMember = "0";
            this.BasicCadenceMed_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BasicCadenceMed_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BasicCadenceMed_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.BasicCadenceMed_drop.ForeColor = System.Drawing.Color.White;
            this.BasicCadenceMed_drop.FormattingEnabled = true;
            this.BasicCadenceMed_drop.Items.AddRange(new object[] {
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65",
            "70",
            "75",
            "80",
            "85",
            "90",
            "95",
            "100",
            "105",
            "110",
            "115"});
            this.BasicCadenceMed_drop.Location = new System.Drawing.Point(634, 186);
            this.BasicCadenceMed_drop.Name = "BasicCadenceMed_drop";
            this.BasicCadenceMed_drop.Size = new System.Drawing.Size(65, 28);
            this.BasicCadenceMed_drop.TabIndex = 7;
            this.toolTip1.SetToolTip(this.BasicCadenceMed_drop, "Basic Cadence Medium");
            this.BasicCadenceMed_drop.ValueMember = "15";
            this.BasicCadenceMed_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // BasicCadenceHigh_drop
            // 
            this.BasicCadenceHigh_drop.BackColor = System.Drawing.Color.Black;
            this.BasicCadenceHigh_drop.DisplayMember = "0";
            this.BasicCadenceHigh_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BasicCadenceHigh_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BasicCadenceHigh_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.BasicCadenceHigh_drop.ForeColor = System.Drawing.Color.White;
            this.BasicCadenceHigh_drop.FormattingEnabled = true;
            this.BasicCadenceHigh_drop.Items.AddRange(new object[] {
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65",
            "70",
            "75",
            "80",
            "85",
            "90",
            "95",
            "100",
            "105",
            "110",
            "115"});
            this.BasicCadenceHigh_drop.Location = new System.Drawing.Point(634, 119);
            this.BasicCadenceHigh_drop.Name = "BasicCadenceHigh_drop";
            this.BasicCadenceHigh_drop.Size = new System.Drawing.Size(65, 28);
            this.BasicCadenceHigh_drop.TabIndex = 6;
            this.toolTip1.SetToolTip(this.BasicCadenceHigh_drop, "Basic Cadence High");
            this.BasicCadenceHigh_drop.ValueMember = "15";
            this.BasicCadenceHigh_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // LED_Brightness_drop
            // 
            this.LED_Brightness_drop.BackColor = System.Drawing.Color.Black;
            this.LED_Brightness_drop.DisplayMember = "0";
            this.LED_Brightness_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LED_Brightness_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.LED_Brightness_drop.ForeColor = System.Drawing.Color.White;
            this.LED_Brightness_drop.FormattingEnabled = true;
            this.LED_Brightness_drop.Items.AddRange(new object[] {
            "20",
            "30",
            "40",
            "50",
            "60",
            "70",
            "80",
            "90",
            "100"});
            this.LED_Brightness_drop.Location = new System.Drawing.Point(461, 95);
            this.LED_Brightness_drop.Name = "LED_Brightness_drop";
            this.LED_Brightness_drop.Size = new System.Drawing.Size(65, 28);
            this.LED_Brightness_drop.TabIndex = 3;
            this.toolTip1.SetToolTip(this.LED_Brightness_drop, "LED Brightness Percent");
            this.LED_Brightness_drop.ValueMember = "15";
            this.LED_Brightness_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // MaxCadence_drop
            // 
            this.MaxCadence_drop.BackColor = System.Drawing.Color.Black;
            this.MaxCadence_drop.DisplayMember = "0";
            this.MaxCadence_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MaxCadence_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.MaxCadence_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.MaxCadence_drop.ForeColor = System.Drawing.Color.White;
            this.MaxCadence_drop.FormattingEnabled = true;
            this.MaxCadence_drop.Items.AddRange(new object[] {
            "65",
            "70",
            "75",
            "80",
            "85",
            "90",
            "95",
            "100",
            "105",
            "110",
            "115"});
            this.MaxCadence_drop.Location = new System.Drawing.Point(554, 145);
            this.MaxCadence_drop.Name = "MaxCadence_drop";
            this.MaxCadence_drop.Size = new System.Drawing.Size(65, 28);
            this.MaxCadence_drop.TabIndex = 4;
            this.toolTip1.SetToolTip(this.MaxCadence_drop, "Max Cadence Setpoint");
            this.MaxCadence_drop.ValueMember = "15";
            this.MaxCadence_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // MinCadence_drop
            // 
            this.MinCadence_drop.BackColor = System.Drawing.Color.Black;
            this.MinCadence_drop.DisplayMember = "0";
            this.MinCadence_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MinCadence_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.MinCadence_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.MinCadence_drop.ForeColor = System.Drawing.Color.White;
            this.MinCadence_drop.FormattingEnabled = true;
            this.MinCadence_drop.Items.AddRange(new object[] {
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65"});
            this.MinCadence_drop.Location = new System.Drawing.Point(414, 251);
            this.MinCadence_drop.Name = "MinCadence_drop";
            this.MinCadence_drop.Size = new System.Drawing.Size(55, 28);
            this.MinCadence_drop.TabIndex = 5;
            this.toolTip1.SetToolTip(this.MinCadence_drop, "Min Cadence Setpoint");
            this.MinCadence_drop.ValueMember = "15";
            this.MinCadence_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // Crankteeth_drop
            // 
            this.Crankteeth_drop.BackColor = System.Drawing.Color.Black;
            this.Crankteeth_drop.DisplayMember = "0";
            this.Crankteeth_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Crankteeth_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Crankteeth_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Crankteeth_drop.ForeColor = System.Drawing.Color.White;
            this.Crankteeth_drop.FormattingEnabled = true;
            this.Crankteeth_drop.Items.AddRange(new object[] {
            "30",
            "31",
            "32",
            "33",
            "34",
            "35 (Bosch geared 14)",
            "36",
            "37",
            "38 (Bosch geared 15)",
            "39",
            "40 (Bosch geared 16)",
            "41",
            "42",
            "43 (Bosch geared 17)",
            "44",
            "45 (Bosch geared 18)",
            "46",
            "47",
            "48 (Bosch geared 19)",
            "49",
            "50 (Bosch geared 20)",
            "51",
            "52",
            "53 (Bosch geared 21)",
            "54",
            "55 (Bosch geared 22)",
            "56",
            "57",
            "58 (Bosch geared 23)",
            "59",
            "60 (Bosch geared 24)",
            "61",
            "62",
            "63 (Bosch geared 25)",
            "64",
            "65 (Bosch geared 26)"});
            this.Crankteeth_drop.Location = new System.Drawing.Point(205, 270);
            this.Crankteeth_drop.Name = "Crankteeth_drop";
            this.Crankteeth_drop.Size = new System.Drawing.Size(184, 28);
            this.Crankteeth_drop.TabIndex = 2;
            this.toolTip1.SetToolTip(this.Crankteeth_drop, "Crank Teeth Count");
            this.Crankteeth_drop.ValueMember = "15";
            this.Crankteeth_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // comboBox_FreqSelect
            // 
            this.comboBox_FreqSelect.BackColor = System.Drawing.Color.White;
            this.comboBox_FreqSelect.DisplayMember = "0";
            this.comboBox_FreqSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FreqSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBox_FreqSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.comboBox_FreqSelect.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBox_FreqSelect.FormattingEnabled = true;
            this.comboBox_FreqSelect.Items.AddRange(new object[] {
            "125 kHz",
            "250 kHz",
            "500 kHz"});
            this.comboBox_FreqSelect.Location = new System.Drawing.Point(171, 173);
            this.comboBox_FreqSelect.Name = "comboBox_FreqSelect";
            this.comboBox_FreqSelect.Size = new System.Drawing.Size(83, 28);
            this.comboBox_FreqSelect.TabIndex = 24;
            this.toolTip1.SetToolTip(this.comboBox_FreqSelect, "CAN Frequency");
            this.comboBox_FreqSelect.ValueMember = "15";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(17, 382);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(183, 24);
            this.label2.TabIndex = 22;
            this.label2.Text = "Time To Sleep (min)";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "HC";
            this.openFileDialog1.Filter = "calrefenConfigs|*.HC";
            this.openFileDialog1.Title = "Open calrefen Automatic Configuration";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "HC";
            this.saveFileDialog1.Filter = "calrefenConfigs|*.HC";
            // 
            // FTI_UpdateWorker
            // 
            this.FTI_UpdateWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FTI_UpdateWorker_DoWork);
            this.FTI_UpdateWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FTI_UpdateWorker_RunWorkerCompleted);
            // 
            // btn_Advance
            // 
            this.btn_Advance.Location = new System.Drawing.Point(290, 78);
            this.btn_Advance.Name = "btn_Advance";
            this.btn_Advance.Size = new System.Drawing.Size(113, 30);
            this.btn_Advance.TabIndex = 9;
            this.btn_Advance.Text = "Advanced Options";
            this.btn_Advance.UseVisualStyleBackColor = true;
            this.btn_Advance.Click += new System.EventHandler(this.btn_Advance_Click);
            // 
            // connect_backgroundWorker1
            // 
            this.connect_backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.connect_backgroundWorker1_DoWork);
            this.connect_backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.connect_backgroundWorker1_RunWorkerCompleted);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SplashPanel
            // 
            this.SplashPanel.AutoSize = true;
            this.SplashPanel.BackColor = System.Drawing.Color.Black;
            this.SplashPanel.BackgroundImage = global::HarmonyInterface.Properties.Resources.background_crop26;
            this.SplashPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SplashPanel.Controls.Add(this.Copyright1);
            this.SplashPanel.Controls.Add(this.Copyright2);
            this.SplashPanel.Controls.Add(this.HsyncLogo1);
            this.SplashPanel.Controls.Add(this.textStat2);
            this.SplashPanel.Controls.Add(this.textStat3);
            this.SplashPanel.Controls.Add(this.textStat4);
            this.SplashPanel.Controls.Add(this.SplashVersion);
            this.SplashPanel.Controls.Add(this.HarmonyLogo1);
            this.SplashPanel.Controls.Add(this.Update_btn);
            this.SplashPanel.Controls.Add(this.LanreZoLogo1);
            this.SplashPanel.Controls.Add(this.Load_btn);
            this.SplashPanel.Controls.Add(this.Proceed_btn);
            this.SplashPanel.Controls.Add(this.textBoxCANVersion);
            this.SplashPanel.Controls.Add(this.SplashInfo);
            this.SplashPanel.Controls.Add(this.AttachCable_btn);
            this.SplashPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.errorProvider1.SetIconAlignment(this.SplashPanel, System.Windows.Forms.ErrorIconAlignment.TopRight);
            this.SplashPanel.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.SplashPanel.Location = new System.Drawing.Point(0, 0);
            this.SplashPanel.Name = "SplashPanel";
            this.SplashPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SplashPanel.Size = new System.Drawing.Size(800, 562);
            this.SplashPanel.TabIndex = 31;
            // 
            // Copyright1
            // 
            this.Copyright1.AutoSize = true;
            this.Copyright1.BackColor = System.Drawing.Color.Transparent;
            this.Copyright1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Copyright1.ForeColor = System.Drawing.Color.Black;
            this.Copyright1.Location = new System.Drawing.Point(641, 542);
            this.Copyright1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.Copyright1.Name = "Copyright1";
            this.Copyright1.Size = new System.Drawing.Size(16, 16);
            this.Copyright1.TabIndex = 47;
            this.Copyright1.Text = "©";
            // 
            // Copyright2
            // 
            this.Copyright2.AutoSize = true;
            this.Copyright2.BackColor = System.Drawing.Color.Transparent;
            this.Copyright2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Copyright2.ForeColor = System.Drawing.Color.Black;
            this.Copyright2.Location = new System.Drawing.Point(655, 543);
            this.Copyright2.Name = "Copyright2";
            this.Copyright2.Size = new System.Drawing.Size(139, 12);
            this.Copyright2.TabIndex = 46;
            this.Copyright2.Text = "2018 Dorveno Technologies Inc.";
            // 
            // HsyncLogo1
            // 
            this.HsyncLogo1.BackColor = System.Drawing.Color.Transparent;
            this.HsyncLogo1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HsyncLogo1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HsyncLogo1.Image = global::HarmonyInterface.Properties.Resources.HSYNC_NO_BG;
            this.HsyncLogo1.Location = new System.Drawing.Point(300, 0);
            this.HsyncLogo1.Name = "HsyncLogo1";
            this.HsyncLogo1.Size = new System.Drawing.Size(160, 70);
            this.HsyncLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HsyncLogo1.TabIndex = 45;
            this.HsyncLogo1.TabStop = false;
            this.HsyncLogo1.Visible = false;
            this.HsyncLogo1.Click += new System.EventHandler(this.SplashLogo_Click);
            // 
            // textStat2
            // 
            this.textStat2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textStat2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textStat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textStat2.ForeColor = System.Drawing.Color.White;
            this.textStat2.Location = new System.Drawing.Point(415, 201);
            this.textStat2.Name = "textStat2";
            this.textStat2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textStat2.ShortcutsEnabled = false;
            this.textStat2.Size = new System.Drawing.Size(166, 31);
            this.textStat2.TabIndex = 34;
            this.textStat2.Text = "Text";
            // 
            // textStat3
            // 
            this.textStat3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textStat3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textStat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textStat3.ForeColor = System.Drawing.Color.White;
            this.textStat3.Location = new System.Drawing.Point(415, 230);
            this.textStat3.Name = "textStat3";
            this.textStat3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textStat3.ShortcutsEnabled = false;
            this.textStat3.Size = new System.Drawing.Size(166, 31);
            this.textStat3.TabIndex = 34;
            this.textStat3.Text = "Text";
            // 
            // textStat4
            // 
            this.textStat4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textStat4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textStat4.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textStat4.ForeColor = System.Drawing.Color.White;
            this.textStat4.Location = new System.Drawing.Point(415, 259);
            this.textStat4.Name = "textStat4";
            this.textStat4.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textStat4.ShortcutsEnabled = false;
            this.textStat4.Size = new System.Drawing.Size(166, 31);
            this.textStat4.TabIndex = 34;
            this.textStat4.Text = "Text";
            // 
            // SplashVersion
            // 
            this.SplashVersion.BackColor = System.Drawing.Color.Black;
            this.SplashVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SplashVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SplashVersion.ForeColor = System.Drawing.Color.White;
            this.SplashVersion.Location = new System.Drawing.Point(198, 533);
            this.SplashVersion.Name = "SplashVersion";
            this.SplashVersion.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.SplashVersion.ShortcutsEnabled = false;
            this.SplashVersion.Size = new System.Drawing.Size(400, 22);
            this.SplashVersion.TabIndex = 34;
            this.SplashVersion.Text = "";
            // 
            // HarmonyLogo1
            // 
            this.HarmonyLogo1.BackColor = System.Drawing.Color.Transparent;
            this.HarmonyLogo1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HarmonyLogo1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HarmonyLogo1.Image = global::HarmonyInterface.Properties.Resources.nvo;
            this.HarmonyLogo1.Location = new System.Drawing.Point(20, 15);
            this.HarmonyLogo1.Name = "HarmonyLogo1";
            this.HarmonyLogo1.Size = new System.Drawing.Size(74, 61);
            this.HarmonyLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.HarmonyLogo1.TabIndex = 44;
            this.HarmonyLogo1.TabStop = false;
            this.HarmonyLogo1.Click += new System.EventHandler(this.SplashLogo_Click);
            // 
            // Update_btn
            // 
            this.Update_btn.BackColor = System.Drawing.Color.Transparent;
            this.Update_btn.BackgroundImage = global::HarmonyInterface.Properties.Resources.button_update;
            this.Update_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Update_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Update_btn.Location = new System.Drawing.Point(469, 372);
            this.Update_btn.Name = "Update_btn";
            this.Update_btn.Size = new System.Drawing.Size(134, 134);
            this.Update_btn.TabIndex = 7;
            this.Update_btn.TabStop = false;
            this.Update_btn.Visible = false;
            this.Update_btn.Click += new System.EventHandler(this.Update_btn_Click);
            // 
            // LanreZoLogo1
            // 
            this.LanreZoLogo1.BackColor = System.Drawing.Color.Transparent;
            this.LanreZoLogo1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.LanreZoLogo1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LanreZoLogo1.Image = global::HarmonyInterface.Properties.Resources.calrefen;
            this.LanreZoLogo1.Location = new System.Drawing.Point(578, 15);
            this.LanreZoLogo1.Name = "LanreZoLogo1";
            this.LanreZoLogo1.Size = new System.Drawing.Size(202, 61);
            this.LanreZoLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LanreZoLogo1.TabIndex = 43;
            this.LanreZoLogo1.TabStop = false;
            this.LanreZoLogo1.Click += new System.EventHandler(this.SplashLogo_Click);
            // 
            // Load_btn
            // 
            this.Load_btn.BackColor = System.Drawing.Color.Transparent;
            this.Load_btn.BackgroundImage = global::HarmonyInterface.Properties.Resources.button_load_setup;
            this.Load_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Load_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Load_btn.Location = new System.Drawing.Point(333, 372);
            this.Load_btn.Name = "Load_btn";
            this.Load_btn.Size = new System.Drawing.Size(134, 134);
            this.Load_btn.TabIndex = 5;
            this.Load_btn.TabStop = false;
            this.Load_btn.Visible = false;
            this.Load_btn.Click += new System.EventHandler(this.Load_btn_Click);
            // 
            // Proceed_btn
            // 
            this.Proceed_btn.BackColor = System.Drawing.Color.Transparent;
            this.Proceed_btn.BackgroundImage = global::HarmonyInterface.Properties.Resources.button_setup;
            this.Proceed_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Proceed_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Proceed_btn.Location = new System.Drawing.Point(197, 372);
            this.Proceed_btn.Name = "Proceed_btn";
            this.Proceed_btn.Size = new System.Drawing.Size(134, 134);
            this.Proceed_btn.TabIndex = 5;
            this.Proceed_btn.TabStop = false;
            this.Proceed_btn.Visible = false;
            this.Proceed_btn.Click += new System.EventHandler(this.Proceed_btn_Click);
            // 
            // textBoxCANVersion
            // 
            this.textBoxCANVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(172)))), ((int)(((byte)(198)))));
            this.textBoxCANVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCANVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCANVersion.ForeColor = System.Drawing.Color.White;
            this.textBoxCANVersion.Location = new System.Drawing.Point(128, 533);
            this.textBoxCANVersion.Name = "textBoxCANVersion";
            this.textBoxCANVersion.ReadOnly = true;
            this.textBoxCANVersion.Size = new System.Drawing.Size(540, 21);
            this.textBoxCANVersion.TabIndex = 3;
            this.textBoxCANVersion.Text = "Text Place Holder";
            this.textBoxCANVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxCANVersion.Visible = false;
            // 
            // SplashInfo
            // 
            this.SplashInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.SplashInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SplashInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SplashInfo.ForeColor = System.Drawing.Color.White;
            this.SplashInfo.Location = new System.Drawing.Point(107, 101);
            this.SplashInfo.Multiline = true;
            this.SplashInfo.Name = "SplashInfo";
            this.SplashInfo.ReadOnly = true;
            this.SplashInfo.Size = new System.Drawing.Size(581, 205);
            this.SplashInfo.TabIndex = 3;
            this.SplashInfo.Text = "Text Place Holder\r\n\r\n\r\n";
            this.SplashInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.SplashInfo.Visible = false;
            // 
            // AttachCable_btn
            // 
            this.AttachCable_btn.BackColor = System.Drawing.Color.Transparent;
            this.AttachCable_btn.BackgroundImage = global::HarmonyInterface.Properties.Resources.button_attach;
            this.AttachCable_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.AttachCable_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AttachCable_btn.Location = new System.Drawing.Point(267, 268);
            this.AttachCable_btn.Name = "AttachCable_btn";
            this.AttachCable_btn.Size = new System.Drawing.Size(264, 143);
            this.AttachCable_btn.TabIndex = 1;
            this.AttachCable_btn.TabStop = false;
            this.AttachCable_btn.Click += new System.EventHandler(this.AttachCable_btn_Click);
            // 
            // lbl_Gear_Emulation
            // 
            this.lbl_Gear_Emulation.AutoSize = true;
            this.lbl_Gear_Emulation.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Gear_Emulation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Gear_Emulation.ForeColor = System.Drawing.Color.Red;
            this.lbl_Gear_Emulation.Location = new System.Drawing.Point(170, 312);
            this.lbl_Gear_Emulation.Name = "lbl_Gear_Emulation";
            this.lbl_Gear_Emulation.Size = new System.Drawing.Size(11, 16);
            this.lbl_Gear_Emulation.TabIndex = 44;
            this.lbl_Gear_Emulation.Text = " ";
            this.lbl_Gear_Emulation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl_Gear_Emulation.Visible = false;
            // 
            // CogTeeth_drop
            // 
            this.CogTeeth_drop.BackColor = System.Drawing.Color.Black;
            this.CogTeeth_drop.DisplayMember = "0";
            this.CogTeeth_drop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CogTeeth_drop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CogTeeth_drop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.CogTeeth_drop.ForeColor = System.Drawing.Color.White;
            this.CogTeeth_drop.FormattingEnabled = true;
            this.CogTeeth_drop.Items.AddRange(new object[] {
            "16 Chain Only",
            "17 Chain Only",
            "18 Chain Only",
            "19 Chain Only",
            "20 Chain Only",
            "-------------------",
            "16 Belt Compatible",
            "17 Belt Compatible",
            "18 Belt Compatible",
            "19 Belt Compatible",
            "20 Belt Compatible",
            "21 Belt Compatible",
            "22 Belt Compatible",
            "23 Belt Compatible",
            "24 Belt Compatible",
            "26 Belt Compatible",
            "28 Belt Compatible"});
            this.CogTeeth_drop.Location = new System.Drawing.Point(21, 270);
            this.CogTeeth_drop.Name = "CogTeeth_drop";
            this.CogTeeth_drop.Size = new System.Drawing.Size(160, 28);
            this.CogTeeth_drop.TabIndex = 1;
            this.CogTeeth_drop.ValueMember = "15";
            this.CogTeeth_drop.SelectedIndexChanged += new System.EventHandler(this.CogTeeth_drop_SelectedIndexChanged);
            this.CogTeeth_drop.SelectedValueChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(716, 411);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "Value:";
            this.label7.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(676, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 25);
            this.label4.TabIndex = 35;
            this.label4.Text = "∞";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(225, 418);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 24);
            this.label3.TabIndex = 33;
            this.label3.Text = "5";
            // 
            // labelGearSliderVal
            // 
            this.labelGearSliderVal.AutoSize = true;
            this.labelGearSliderVal.BackColor = System.Drawing.Color.Transparent;
            this.labelGearSliderVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGearSliderVal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelGearSliderVal.Location = new System.Drawing.Point(717, 9);
            this.labelGearSliderVal.Name = "labelGearSliderVal";
            this.labelGearSliderVal.Size = new System.Drawing.Size(24, 25);
            this.labelGearSliderVal.TabIndex = 32;
            this.labelGearSliderVal.Text = "0";
            this.labelGearSliderVal.TextChanged += new System.EventHandler(this.Gear_Value_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(9, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 24);
            this.label1.TabIndex = 31;
            this.label1.Text = "Gear Emulation";
            // 
            // GEMPanel
            // 
            this.GEMPanel.BackColor = System.Drawing.Color.Transparent;
            this.GEMPanel.Controls.Add(this.label8);
            this.GEMPanel.Controls.Add(this.label4);
            this.GEMPanel.Controls.Add(this.label5);
            this.GEMPanel.Controls.Add(this.label1);
            this.GEMPanel.Controls.Add(this.GearTrackBar);
            this.GEMPanel.Controls.Add(this.labelGearSliderVal);
            this.GEMPanel.Location = new System.Drawing.Point(7, 308);
            this.GEMPanel.Name = "GEMPanel";
            this.GEMPanel.Size = new System.Drawing.Size(774, 66);
            this.GEMPanel.TabIndex = 46;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(709, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Value:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(218, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 24);
            this.label5.TabIndex = 25;
            this.label5.Text = "5";
            // 
            // GearTrackBar
            // 
            this.GearTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.GearTrackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.GearTrackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GearTrackBar.ForeColor = System.Drawing.Color.Transparent;
            this.GearTrackBar.IndentHeight = 6;
            this.GearTrackBar.Location = new System.Drawing.Point(211, 5);
            this.GearTrackBar.Maximum = 9;
            this.GearTrackBar.Minimum = 0;
            this.GearTrackBar.Name = "GearTrackBar";
            this.GearTrackBar.Size = new System.Drawing.Size(491, 51);
            this.GearTrackBar.TabIndex = 30;
            this.GearTrackBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.GearTrackBar.TickHeight = 4;
            this.GearTrackBar.TrackerColor = System.Drawing.Color.Black;
            this.GearTrackBar.TrackerSize = new System.Drawing.Size(20, 20);
            this.GearTrackBar.TrackLineColor = System.Drawing.Color.Black;
            this.GearTrackBar.TrackLineHeight = 6;
            this.GearTrackBar.Value = 5;
            this.GearTrackBar.ValueChanged += new EConTech.Windows.MACUI.ValueChangedHandler(this.GearTrackBar_ValueChanged);
            // 
            // labelTimeToSleepVal
            // 
            this.labelTimeToSleepVal.AutoSize = true;
            this.labelTimeToSleepVal.BackColor = System.Drawing.Color.Transparent;
            this.labelTimeToSleepVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTimeToSleepVal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelTimeToSleepVal.Location = new System.Drawing.Point(723, 382);
            this.labelTimeToSleepVal.Name = "labelTimeToSleepVal";
            this.labelTimeToSleepVal.Size = new System.Drawing.Size(24, 25);
            this.labelTimeToSleepVal.TabIndex = 21;
            this.labelTimeToSleepVal.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label6.Location = new System.Drawing.Point(670, 418);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 24);
            this.label6.TabIndex = 26;
            this.label6.Text = "120";
            // 
            // Panel_Advanced
            // 
            this.Panel_Advanced.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Panel_Advanced.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Panel_Advanced.Controls.Add(this.groupAdvancedBox2);
            this.Panel_Advanced.Controls.Add(this.groupAdvancedBox1);
            this.Panel_Advanced.Controls.Add(this.btn_Advanced_Cancel);
            this.Panel_Advanced.Controls.Add(this.btn_Advanced_Ok);
            this.Panel_Advanced.Controls.Add(this.label11);
            this.Panel_Advanced.Location = new System.Drawing.Point(241, 19);
            this.Panel_Advanced.Name = "Panel_Advanced";
            this.Panel_Advanced.Size = new System.Drawing.Size(315, 410);
            this.Panel_Advanced.TabIndex = 34;
            this.Panel_Advanced.Visible = false;
            // 
            // groupAdvancedBox2
            // 
            this.groupAdvancedBox2.Controls.Add(this.comboBox_FreqSelect);
            this.groupAdvancedBox2.Controls.Add(this.label12);
            this.groupAdvancedBox2.Controls.Add(this.labelCAN_Select);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName6);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName5);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName4);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName3);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID6);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID5);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID3);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID4);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID2);
            this.groupAdvancedBox2.Controls.Add(this.textBox_CAN_ID1);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName2);
            this.groupAdvancedBox2.Controls.Add(this.comboPktGroup);
            this.groupAdvancedBox2.Controls.Add(this.lbl_PktName1);
            this.groupAdvancedBox2.Controls.Add(this.label13);
            this.groupAdvancedBox2.Location = new System.Drawing.Point(19, 144);
            this.groupAdvancedBox2.Name = "groupAdvancedBox2";
            this.groupAdvancedBox2.Size = new System.Drawing.Size(274, 208);
            this.groupAdvancedBox2.TabIndex = 35;
            this.groupAdvancedBox2.TabStop = false;
            this.groupAdvancedBox2.Text = "CAN Set Up";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(13, 180);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 16);
            this.label12.TabIndex = 21;
            this.label12.Text = "Entries in Hex";
            // 
            // labelCAN_Select
            // 
            this.labelCAN_Select.AutoSize = true;
            this.labelCAN_Select.BackColor = System.Drawing.Color.Transparent;
            this.labelCAN_Select.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCAN_Select.Location = new System.Drawing.Point(174, 154);
            this.labelCAN_Select.Name = "labelCAN_Select";
            this.labelCAN_Select.Size = new System.Drawing.Size(67, 16);
            this.labelCAN_Select.TabIndex = 21;
            this.labelCAN_Select.Text = "CAN Freq";
            // 
            // lbl_PktName6
            // 
            this.lbl_PktName6.AutoSize = true;
            this.lbl_PktName6.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName6.Location = new System.Drawing.Point(122, 129);
            this.lbl_PktName6.Name = "lbl_PktName6";
            this.lbl_PktName6.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName6.TabIndex = 21;
            this.lbl_PktName6.Text = "Pkt1";
            this.lbl_PktName6.Visible = false;
            // 
            // lbl_PktName5
            // 
            this.lbl_PktName5.AutoSize = true;
            this.lbl_PktName5.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName5.Location = new System.Drawing.Point(122, 87);
            this.lbl_PktName5.Name = "lbl_PktName5";
            this.lbl_PktName5.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName5.TabIndex = 21;
            this.lbl_PktName5.Text = "Pkt1";
            this.lbl_PktName5.Visible = false;
            // 
            // lbl_PktName4
            // 
            this.lbl_PktName4.AutoSize = true;
            this.lbl_PktName4.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName4.Location = new System.Drawing.Point(122, 47);
            this.lbl_PktName4.Name = "lbl_PktName4";
            this.lbl_PktName4.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName4.TabIndex = 21;
            this.lbl_PktName4.Text = "Pkt1";
            // 
            // lbl_PktName3
            // 
            this.lbl_PktName3.AutoSize = true;
            this.lbl_PktName3.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName3.Location = new System.Drawing.Point(7, 130);
            this.lbl_PktName3.Name = "lbl_PktName3";
            this.lbl_PktName3.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName3.TabIndex = 21;
            this.lbl_PktName3.Text = "Pkt1";
            // 
            // textBox_CAN_ID6
            // 
            this.textBox_CAN_ID6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID6.Enabled = false;
            this.textBox_CAN_ID6.Location = new System.Drawing.Point(125, 145);
            this.textBox_CAN_ID6.MaxLength = 3;
            this.textBox_CAN_ID6.Name = "textBox_CAN_ID6";
            this.textBox_CAN_ID6.Size = new System.Drawing.Size(36, 20);
            this.textBox_CAN_ID6.TabIndex = 23;
            this.textBox_CAN_ID6.Text = "FFFA";
            this.textBox_CAN_ID6.Visible = false;
            this.textBox_CAN_ID6.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            // 
            // textBox_CAN_ID5
            // 
            this.textBox_CAN_ID5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID5.Location = new System.Drawing.Point(125, 103);
            this.textBox_CAN_ID5.MaxLength = 3;
            this.textBox_CAN_ID5.Name = "textBox_CAN_ID5";
            this.textBox_CAN_ID5.Size = new System.Drawing.Size(37, 20);
            this.textBox_CAN_ID5.TabIndex = 23;
            this.textBox_CAN_ID5.Text = "FFFB";
            this.textBox_CAN_ID5.Visible = false;
            this.textBox_CAN_ID5.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            // 
            // textBox_CAN_ID3
            // 
            this.textBox_CAN_ID3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID3.Enabled = false;
            this.textBox_CAN_ID3.Location = new System.Drawing.Point(9, 145);
            this.textBox_CAN_ID3.MaxLength = 3;
            this.textBox_CAN_ID3.Name = "textBox_CAN_ID3";
            this.textBox_CAN_ID3.Size = new System.Drawing.Size(37, 20);
            this.textBox_CAN_ID3.TabIndex = 23;
            this.textBox_CAN_ID3.Text = "FFFD";
            this.textBox_CAN_ID3.Visible = false;
            this.textBox_CAN_ID3.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            // 
            // textBox_CAN_ID4
            // 
            this.textBox_CAN_ID4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID4.Location = new System.Drawing.Point(124, 62);
            this.textBox_CAN_ID4.MaxLength = 3;
            this.textBox_CAN_ID4.Name = "textBox_CAN_ID4";
            this.textBox_CAN_ID4.Size = new System.Drawing.Size(37, 20);
            this.textBox_CAN_ID4.TabIndex = 23;
            this.textBox_CAN_ID4.Text = "FFFC";
            this.textBox_CAN_ID4.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            // 
            // textBox_CAN_ID2
            // 
            this.textBox_CAN_ID2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID2.Location = new System.Drawing.Point(9, 103);
            this.textBox_CAN_ID2.MaxLength = 3;
            this.textBox_CAN_ID2.Name = "textBox_CAN_ID2";
            this.textBox_CAN_ID2.Size = new System.Drawing.Size(37, 20);
            this.textBox_CAN_ID2.TabIndex = 23;
            this.textBox_CAN_ID2.Text = "FFFE";
            this.textBox_CAN_ID2.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            // 
            // textBox_CAN_ID1
            // 
            this.textBox_CAN_ID1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_CAN_ID1.Location = new System.Drawing.Point(9, 62);
            this.textBox_CAN_ID1.MaxLength = 3;
            this.textBox_CAN_ID1.Name = "textBox_CAN_ID1";
            this.textBox_CAN_ID1.Size = new System.Drawing.Size(37, 20);
            this.textBox_CAN_ID1.TabIndex = 23;
            this.textBox_CAN_ID1.Text = "FFFF";
            this.textBox_CAN_ID1.TextChanged += new System.EventHandler(this.shouldEnableOK);
            this.textBox_CAN_ID1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CAN_ID_KeyPress);
            this.textBox_CAN_ID1.Validated += new System.EventHandler(this.textBox_CAN_ID1_Validated);
            // 
            // lbl_PktName2
            // 
            this.lbl_PktName2.AutoSize = true;
            this.lbl_PktName2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName2.Location = new System.Drawing.Point(6, 88);
            this.lbl_PktName2.Name = "lbl_PktName2";
            this.lbl_PktName2.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName2.TabIndex = 21;
            this.lbl_PktName2.Text = "Pkt1";
            // 
            // comboPktGroup
            // 
            this.comboPktGroup.FormattingEnabled = true;
            this.comboPktGroup.Items.AddRange(new object[] {
            "Dorveno",
            "Bosch",
            "EnergyBus"});
            this.comboPktGroup.Location = new System.Drawing.Point(85, 20);
            this.comboPktGroup.Name = "comboPktGroup";
            this.comboPktGroup.Size = new System.Drawing.Size(121, 21);
            this.comboPktGroup.TabIndex = 22;
            this.comboPktGroup.SelectedIndexChanged += new System.EventHandler(this.comboPktGroup_SelectedIndexChanged);
            // 
            // lbl_PktName1
            // 
            this.lbl_PktName1.AutoSize = true;
            this.lbl_PktName1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PktName1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PktName1.Location = new System.Drawing.Point(6, 47);
            this.lbl_PktName1.Name = "lbl_PktName1";
            this.lbl_PktName1.Size = new System.Drawing.Size(29, 13);
            this.lbl_PktName1.TabIndex = 21;
            this.lbl_PktName1.Text = "Pkt1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(9, 19);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(66, 24);
            this.label13.TabIndex = 21;
            this.label13.Text = "Dialect";
            // 
            // groupAdvancedBox1
            // 
            this.groupAdvancedBox1.Controls.Add(this.label10);
            this.groupAdvancedBox1.Controls.Add(this.label_LocalizedDecimal);
            this.groupAdvancedBox1.Controls.Add(this.txbox_LimpHomeRatio);
            this.groupAdvancedBox1.Controls.Add(this.txbox_LimpHomeVoltage);
            this.groupAdvancedBox1.Controls.Add(this.label9);
            this.groupAdvancedBox1.Location = new System.Drawing.Point(19, 37);
            this.groupAdvancedBox1.Name = "groupAdvancedBox1";
            this.groupAdvancedBox1.Size = new System.Drawing.Size(274, 100);
            this.groupAdvancedBox1.TabIndex = 35;
            this.groupAdvancedBox1.TabStop = false;
            this.groupAdvancedBox1.Text = "Limp Home Settings";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(109, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 24);
            this.label10.TabIndex = 21;
            this.label10.Text = "Ratio";
            // 
            // label_LocalizedDecimal
            // 
            this.label_LocalizedDecimal.AutoSize = true;
            this.label_LocalizedDecimal.BackColor = System.Drawing.Color.Transparent;
            this.label_LocalizedDecimal.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LocalizedDecimal.Location = new System.Drawing.Point(7, 73);
            this.label_LocalizedDecimal.Name = "label_LocalizedDecimal";
            this.label_LocalizedDecimal.Size = new System.Drawing.Size(12, 12);
            this.label_LocalizedDecimal.TabIndex = 21;
            this.label_LocalizedDecimal.Text = " ";
            // 
            // txbox_LimpHomeRatio
            // 
            this.txbox_LimpHomeRatio.BackColor = System.Drawing.Color.White;
            this.txbox_LimpHomeRatio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbox_LimpHomeRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbox_LimpHomeRatio.Location = new System.Drawing.Point(113, 41);
            this.txbox_LimpHomeRatio.MaxLength = 4;
            this.txbox_LimpHomeRatio.Name = "txbox_LimpHomeRatio";
            this.txbox_LimpHomeRatio.Size = new System.Drawing.Size(55, 26);
            this.txbox_LimpHomeRatio.TabIndex = 33;
            this.txbox_LimpHomeRatio.Text = "0.00";
            this.txbox_LimpHomeRatio.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbox_LimpHomeRatio.WordWrap = false;
            this.txbox_LimpHomeRatio.Leave += new System.EventHandler(this.txbox_LimpHomeRatio_Leave);
            this.txbox_LimpHomeRatio.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txbox_LimpHomeRatio_PreviewKeyDown);
            // 
            // txbox_LimpHomeVoltage
            // 
            this.txbox_LimpHomeVoltage.BackColor = System.Drawing.Color.White;
            this.txbox_LimpHomeVoltage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbox_LimpHomeVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbox_LimpHomeVoltage.Location = new System.Drawing.Point(20, 41);
            this.txbox_LimpHomeVoltage.MaxLength = 4;
            this.txbox_LimpHomeVoltage.Name = "txbox_LimpHomeVoltage";
            this.txbox_LimpHomeVoltage.Size = new System.Drawing.Size(55, 26);
            this.txbox_LimpHomeVoltage.TabIndex = 33;
            this.txbox_LimpHomeVoltage.Text = "00.0";
            this.txbox_LimpHomeVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbox_LimpHomeVoltage.WordWrap = false;
            this.txbox_LimpHomeVoltage.Leave += new System.EventHandler(this.txbox_LimpHomeVoltage_Leave);
            this.txbox_LimpHomeVoltage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txbox_LimpHomeVoltage_PreviewKeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(15, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 24);
            this.label9.TabIndex = 21;
            this.label9.Text = "Voltage";
            // 
            // btn_Advanced_Cancel
            // 
            this.btn_Advanced_Cancel.Location = new System.Drawing.Point(19, 370);
            this.btn_Advanced_Cancel.Name = "btn_Advanced_Cancel";
            this.btn_Advanced_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Advanced_Cancel.TabIndex = 34;
            this.btn_Advanced_Cancel.Text = "Cancel";
            this.btn_Advanced_Cancel.UseVisualStyleBackColor = true;
            this.btn_Advanced_Cancel.Click += new System.EventHandler(this.btn_Advanced_Cancel_Click);
            // 
            // btn_Advanced_Ok
            // 
            this.btn_Advanced_Ok.Location = new System.Drawing.Point(218, 370);
            this.btn_Advanced_Ok.Name = "btn_Advanced_Ok";
            this.btn_Advanced_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Advanced_Ok.TabIndex = 34;
            this.btn_Advanced_Ok.Text = "OK";
            this.btn_Advanced_Ok.UseVisualStyleBackColor = true;
            this.btn_Advanced_Ok.Click += new System.EventHandler(this.btn_Advanced_ok_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(56, 10);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 24);
            this.label11.TabIndex = 21;
            this.label11.Text = "Advanced Settings";
            // 
            // YmodemWorker
            // 
            this.YmodemWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.YmodemWorker_DoWork);
            this.YmodemWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.YmodemWorker_RunWorkerCompleted);
            // 
            // Exit_btn
            // 
            this.Exit_btn.BackColor = System.Drawing.Color.Transparent;
            this.Exit_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Exit_btn.Image = global::HarmonyInterface.Properties.Resources.button_exit;
            this.Exit_btn.Location = new System.Drawing.Point(663, 478);
            this.Exit_btn.Name = "Exit_btn";
            this.Exit_btn.Size = new System.Drawing.Size(118, 82);
            this.Exit_btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Exit_btn.TabIndex = 14;
            this.Exit_btn.TabStop = false;
            this.Exit_btn.Click += new System.EventHandler(this.Exit_btn_Click);
            // 
            // SendData_btn
            // 
            this.SendData_btn.BackColor = System.Drawing.Color.Transparent;
            this.SendData_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SendData_btn.Image = global::HarmonyInterface.Properties.Resources.button_send;
            this.SendData_btn.Location = new System.Drawing.Point(319, 425);
            this.SendData_btn.Name = "SendData_btn";
            this.SendData_btn.Size = new System.Drawing.Size(272, 127);
            this.SendData_btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SendData_btn.TabIndex = 13;
            this.SendData_btn.TabStop = false;
            this.SendData_btn.Click += new System.EventHandler(this.SendData_btn_Click);
            // 
            // Save_btn
            // 
            this.Save_btn.BackColor = System.Drawing.Color.Transparent;
            this.Save_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Save_btn.Image = global::HarmonyInterface.Properties.Resources.button_save;
            this.Save_btn.Location = new System.Drawing.Point(150, 478);
            this.Save_btn.Name = "Save_btn";
            this.Save_btn.Size = new System.Drawing.Size(127, 82);
            this.Save_btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Save_btn.TabIndex = 14;
            this.Save_btn.TabStop = false;
            this.Save_btn.Click += new System.EventHandler(this.Save_btn_Click);
            // 
            // Load_Setting_btn
            // 
            this.Load_Setting_btn.BackColor = System.Drawing.Color.Transparent;
            this.Load_Setting_btn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Load_Setting_btn.Image = global::HarmonyInterface.Properties.Resources.button_load;
            this.Load_Setting_btn.Location = new System.Drawing.Point(20, 478);
            this.Load_Setting_btn.Name = "Load_Setting_btn";
            this.Load_Setting_btn.Size = new System.Drawing.Size(127, 82);
            this.Load_Setting_btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Load_Setting_btn.TabIndex = 14;
            this.Load_Setting_btn.TabStop = false;
            this.Load_Setting_btn.Click += new System.EventHandler(this.Load_Setting_btn_Click);
            // 
            // HarmonyLogo2
            // 
            this.HarmonyLogo2.BackColor = System.Drawing.Color.Transparent;
            this.HarmonyLogo2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.HarmonyLogo2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HarmonyLogo2.Image = global::HarmonyInterface.Properties.Resources.nvo;
            this.HarmonyLogo2.Location = new System.Drawing.Point(20, 15);
            this.HarmonyLogo2.Name = "HarmonyLogo2";
            this.HarmonyLogo2.Size = new System.Drawing.Size(74, 61);
            this.HarmonyLogo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.HarmonyLogo2.TabIndex = 41;
            this.HarmonyLogo2.TabStop = false;
            this.HarmonyLogo2.Click += new System.EventHandler(this.Logopic_Click);
            // 
            // HsyncLogo2
            // 
            this.HsyncLogo2.BackColor = System.Drawing.Color.Transparent;
            this.HsyncLogo2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HsyncLogo2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HsyncLogo2.Image = global::HarmonyInterface.Properties.Resources.HSYNC_NO_BG;
            this.HsyncLogo2.Location = new System.Drawing.Point(300, 0);
            this.HsyncLogo2.Name = "HsyncLogo2";
            this.HsyncLogo2.Size = new System.Drawing.Size(160, 70);
            this.HsyncLogo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HsyncLogo2.TabIndex = 42;
            this.HsyncLogo2.TabStop = false;
            this.HsyncLogo2.Visible = false;
            this.HsyncLogo2.Click += new System.EventHandler(this.Logopic_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox6.Image = global::HarmonyInterface.Properties.Resources.calrefen;
            this.pictureBox6.Location = new System.Drawing.Point(578, 15);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(202, 61);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox6.TabIndex = 40;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Click += new System.EventHandler(this.Logopic_Click);
            // 
            // SleepTrackBar
            // 
            this.SleepTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.SleepTrackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.SleepTrackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SleepTrackBar.ForeColor = System.Drawing.Color.Transparent;
            this.SleepTrackBar.IndentHeight = 6;
            this.SleepTrackBar.Location = new System.Drawing.Point(217, 379);
            this.SleepTrackBar.Maximum = 5;
            this.SleepTrackBar.Minimum = 0;
            this.SleepTrackBar.Name = "SleepTrackBar";
            this.SleepTrackBar.Size = new System.Drawing.Size(491, 51);
            this.SleepTrackBar.TabIndex = 1;
            this.SleepTrackBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.SleepTrackBar.TickHeight = 4;
            this.SleepTrackBar.TrackerColor = System.Drawing.Color.Black;
            this.SleepTrackBar.TrackerSize = new System.Drawing.Size(20, 20);
            this.SleepTrackBar.TrackLineColor = System.Drawing.Color.Black;
            this.SleepTrackBar.TrackLineHeight = 6;
            this.SleepTrackBar.Value = 3;
            this.SleepTrackBar.ValueChanged += new EConTech.Windows.MACUI.ValueChangedHandler(this.SleepTrackBar_ValueChanged);
            // 
            // Harmony
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::HarmonyInterface.Properties.Resources.setting_BG_562;
            this.ClientSize = new System.Drawing.Size(800, 562);
            this.Controls.Add(this.SplashPanel);
            this.Controls.Add(this.Panel_Advanced);
            this.Controls.Add(this.Exit_btn);
            this.Controls.Add(this.SendData_btn);
            this.Controls.Add(this.Save_btn);
            this.Controls.Add(this.Load_Setting_btn);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.GEMPanel);
            this.Controls.Add(this.lbl_Gear_Emulation);
            this.Controls.Add(this.labelTimeToSleepVal);
            this.Controls.Add(this.HarmonyLogo2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.HsyncLogo2);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.BasicCadenceHigh_drop);
            this.Controls.Add(this.BasicCadenceMed_drop);
            this.Controls.Add(this.BasicCadenceLow_drop);
            this.Controls.Add(this.Crankteeth_drop);
            this.Controls.Add(this.LED_Brightness_drop);
            this.Controls.Add(this.CogTeeth_drop);
            this.Controls.Add(this.Circumference_drop);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SleepTrackBar);
            this.Controls.Add(this.btn_Advance);
            this.Controls.Add(this.MinCadence_drop);
            this.Controls.Add(this.MaxCadence_drop);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1600, 618);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(798, 518);
            this.Name = "Harmony";
            this.Text = "calrefen Automatic Desktop Software";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Harmony_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.SplashPanel.ResumeLayout(false);
            this.SplashPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HsyncLogo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HarmonyLogo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanreZoLogo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Load_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Proceed_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttachCable_btn)).EndInit();
            this.GEMPanel.ResumeLayout(false);
            this.GEMPanel.PerformLayout();
            this.Panel_Advanced.ResumeLayout(false);
            this.Panel_Advanced.PerformLayout();
            this.groupAdvancedBox2.ResumeLayout(false);
            this.groupAdvancedBox2.PerformLayout();
            this.groupAdvancedBox1.ResumeLayout(false);
            this.groupAdvancedBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Exit_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendData_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Save_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Load_Setting_btn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HarmonyLogo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HsyncLogo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
