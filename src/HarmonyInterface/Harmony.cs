/*
 * Configures a serial-attached device from a desktop form and updates its firmware. Connecting
 * runs connect_backgroundWorker1, which finds the device through WMI, either as a serial port with
 * a known description or as a USB hub presenting a bootloader. Its completion handler opens
 * _serialPort, reads the firmware version and picks AttachState and an AttachedDevice helper. Only
 * after that can Proceed_btn read settings into the controls, SendData_btn write them back,
 * Save_btn and LoadSetUpFromFile move them through "[Key]=value" text files, or Update_btn flash
 * firmware through FTI_UpdateWorker or YmodemWorker. Any serial error left in GlobalErrors makes
 * DisplayErrors release the port and return to the attach screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Management;
using System.IO.Ports;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using HarmonyDevices;
using System.Linq;


namespace HarmonyInterface
{
    public partial class Harmony : System.Windows.Forms.Form
    {
        /// <summary>
        /// Appended to the splash version line that the constructor builds.
        /// </summary>
        public const string App_version = "3.0";
        /// <summary>
        /// Matched exactly against the WMI Description of serial ports. This happens both when
        /// connecting and when waiting for the second-family bootloader to reappear. The matching
        /// port's DeviceID becomes comport.
        /// </summary>
        const string Device = "LanreZo CVP HUB";
        /// <summary>
        /// Matched exactly against the WMI Description of USB hubs. A match means a first-family
        /// device is sitting in its bootloader, with no serial application to talk to.
        /// </summary>
        const string BootLoader = "Dorveno Technologies, Harmony Bootloader";
        /// <summary>
        /// Crank tooth counts become Crankteeth_drop indexes by subtracting CRANKTEETH_MIN. The
        /// list must therefore run from 30 to 65 in steps of one with no gaps, as the designer list
        /// does: 36 entries, where index 0 is 30 and index 35 is 65.
        /// </summary>
        const int CRANKTEETH_MIN = 30;
        const int CRANKTEETH_MAX = 65;

        /// <summary>
        /// Records where the connection stands. AttachCable_btn_Click resets it to no_connection,
        /// and the connect worker and its completion handler set it. Update_btn_Click uses it to
        /// choose the firmware file type and the flashing path; after sending trigger_boot it moves
        /// the application states to their bootloader states.
        /// </summary>
        enum BootAppStates
        {
            no_connection,
            unknown,
            USB_unknown,
            Serial_unknown,
            H10_forceboot,
            H20_forceboot,
            H10_bootloader,
            H10_application,
            H20_bootloader,
            H20_application,
        };

        /// <summary>
        /// Device memory offsets passed to HarmonyBaseType.IssueRead and IssueWrite. The code moves
        /// firmware_version, the firmware extensions, wheel_circumference, limp_home_voltage and
        /// the six can_packet_id entries as two bytes, high byte first. For each of these, the next
        /// entry sits at least two offsets further on. The remaining entries are single bytes.
        /// </summary>
        public enum DeviceData : byte
        {
            firmware_version = 0,
            firmware_version_ext = 10,
            can_fw_version = 12,
            can_fw_version_ext = 14,
            cog_teeth_count = 64,
            crank_teeth_count = 65,
            wheel_circumference = 66,
            gear_emulation = 68,
            brc_cadence_high = 69,
            brc_cadence_med = 70,
            brc_cadence_low = 71,
            sleep_time = 72,
            cadence_setpoint_min = 74,
            cadence_setpoint_max = 75,
            led_brightness = 76,
            limp_home_voltage = 79,
            limp_home_ratio = 81,
            can_packet_id_1 = 88,
            can_packet_id_2 = 90,
            can_packet_id_3 = 92,
            can_packet_id_4 = 94,
            can_packet_id_5 = 96,
            can_packet_id_6 = 98,
            can_frequency = 100,
            can_dialect = 101,
            serial_number = 129,
            part_number = 141,
            minimum_desktop_version = 148,
            // Write-only addresses whose data the hub stores in part_number and serial_number.
            part_number_write = 152,
            serial_number_write = 158,
        }

        /// <summary>
        /// Holds the WMI DeviceID of the matched serial port, or the sentinel "undefined". The
        /// connect completion handler treats any other value as a port to open. The sentinel must
        /// therefore be restored before each new search, as AttachCable_btn_Click and the
        /// second-family bootloader poll do.
        /// </summary>
        string comport = "undefined";

        private BootAppStates AttachState = BootAppStates.no_connection;

        private PictureBox SendData_btn;
        private ToolTip toolTip1;
        private PictureBox Save_btn;
        /// <summary>
        /// The family-specific helper, chosen from the firmware version or from the bootloader
        /// found. It fills and reads the cog, gear emulation and other family-specific controls. It
        /// stays null until the first connection classifies a device;
        /// CogTeeth_drop_SelectedIndexChanged and the last line of the connect completion handler
        /// check for that.
        /// </summary>
        private HarmonyDevices.HarmonyBaseType AttachedDevice;
        /// <summary>
        /// Opened in connect_backgroundWorker1_RunWorkerCompleted. It is closed and disposed on
        /// errors, after loading from the splash screen, on exit, on close and before flashing. It
        /// is null until a port is first found, and the empty catch blocks around Close and Dispose
        /// absorb that case.
        /// </summary>
        public static SerialPort _serialPort;
        private Label label2;
        private EConTech.Windows.MACUI.MACTrackBar SleepTrackBar;
        private ComboBox Circumference_drop;
        private ComboBox BasicCadenceLow_drop;
        private ComboBox BasicCadenceMed_drop;
        private ComboBox BasicCadenceHigh_drop;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ComboBox LED_Brightness_drop;
        private ComboBox MaxCadence_drop;
        private ComboBox MinCadence_drop;
        private ComboBox Crankteeth_drop;
        private PictureBox Exit_btn;
        private PictureBox Load_Setting_btn;
        private System.ComponentModel.BackgroundWorker FTI_UpdateWorker;
        private Button btn_Advance;
        private System.ComponentModel.BackgroundWorker connect_backgroundWorker1;
        private ErrorProvider errorProvider1;
        private PictureBox HsyncLogo2;
        private PictureBox HarmonyLogo2;
        private PictureBox pictureBox6;
        private Label lbl_Gear_Emulation;
        private ComboBox CogTeeth_drop;
        private Label label7;
        private Label label4;
        private Label label3;
        private Label labelGearSliderVal;
        private Label label1;
        private EConTech.Windows.MACUI.MACTrackBar GearTrackBar;
        private Panel GEMPanel;
        private Label label8;
        private Panel Panel_Advanced;
        private Panel SplashPanel;
        private PictureBox HsyncLogo1;
        private RichTextBox textStat2;
        private RichTextBox textStat3;
        private RichTextBox textStat4;
        private RichTextBox SplashVersion;
        private PictureBox HarmonyLogo1;
        private PictureBox Update_btn;
        private PictureBox LanreZoLogo1;
        private PictureBox Load_btn;
        private PictureBox Proceed_btn;
        private TextBox textBoxCANVersion;
        private TextBox SplashInfo;
        private PictureBox AttachCable_btn;
        private GroupBox groupAdvancedBox2;
        private ComboBox comboBox_FreqSelect;
        private Label label12;
        private Label labelCAN_Select;
        private Label lbl_PktName6;
        private Label lbl_PktName5;
        private Label lbl_PktName4;
        private Label lbl_PktName3;
        private TextBox textBox_CAN_ID6;
        private TextBox textBox_CAN_ID5;
        private TextBox textBox_CAN_ID3;
        private TextBox textBox_CAN_ID4;
        private TextBox textBox_CAN_ID2;
        private TextBox textBox_CAN_ID1;
        private Label lbl_PktName2;
        private ComboBox comboPktGroup;
        private Label lbl_PktName1;
        private Label label13;
        private GroupBox groupAdvancedBox1;
        private Label label10;
        private Label label_LocalizedDecimal;
        private TextBox txbox_LimpHomeRatio;
        private TextBox txbox_LimpHomeVoltage;
        private Label label9;
        private Button btn_Advanced_Cancel;
        private Button btn_Advanced_Ok;
        private Label label11;
        private Label label5;
        private Label labelTimeToSleepVal;
        private Label label6;
        private System.ComponentModel.BackgroundWorker YmodemWorker;
        /// <summary>
        /// Its last byte is the header checksum that Set_Header_Checksum computes from the first
        /// four: 0x02 + 0x52 + 0x40 + 0x01 = 0x95.
        /// </summary>
        private byte[] read_command = new byte[] { 0x02, 0x52, 0x40, 0x01, 0x95 };
        private Label Copyright1;
        private Label Copyright2;
        /// <summary>
        /// Update_btn_Click writes this to a running application just before closing the port. From
        /// then on the code treats the device as being in its bootloader.
        /// </summary>
        private byte[] trigger_boot = new byte[] { 0x02, 0x57, 0x20, 0x04, 0x7D, 0x54, 0x6F, 0x6F, 0x42, 0x75, 0x03 };

        /// <summary>
        /// ProgramString holds the current address or YMODEM message, and ProgramStatus the growing
        /// stage log. The PrintProgramStatus methods copy them into the splash boxes on the UI
        /// thread. Workers fill them and then call Invoke, which waits, so each update is painted
        /// before the worker continues.
        /// </summary>
        StringBuilder ProgramString = new StringBuilder(256);
        StringBuilder ProgramStatus = new StringBuilder(1024);
        StringBuilder ProgramStatus2 = new StringBuilder(128);
        StringBuilder ProgramStatus3 = new StringBuilder(128);
        StringBuilder ProgramStatus4 = new StringBuilder(128);
        /// <summary>
        /// Set by Selection_Changed and SleepTrackBar_ValueChanged. It is cleared after the
        /// device's settings are read and after a send, and Exit_btn_Click asks for confirmation
        /// while it is true. Setting a watched combo box from code also sets it, so loading a file
        /// counts as a change.
        /// </summary>
        bool something_changed = false;
        /// <summary>
        /// Labels for the six CAN ID boxes, in order. The third and sixth are blank, matching the
        /// boxes the designer hides.
        /// </summary>
        string[] CAN_PktNames = new string[] { "Properties 1", "Properties 2", "", "Config", "Control", ""};
        /// <summary>
        /// Defaults that SetDefaults applies before a file is read, by position: 1 crank, 2
        /// circumference, 3 gear value, 4 to 6 basic cadence high, medium and low, 7 sleep minutes,
        /// 8 and 9 cadence min and max, 10 LED percent, 11 limp ratio, 12 limp voltage, 13 CAN
        /// frequency, 14 to 19 CAN IDs, 20 the dialect text. Index 0 is not read, because the cog
        /// default comes from AttachedDevice. The constructor fills 11 and 12 so they use the local
        /// decimal separator.
        /// </summary>
        string[] DefaultSettings = new string[] { "18 Chain Only", "38 (Bosch geared 15)", "1000", "255", "65", "50", "35", "30", "35", "85", "100", "", "", "500 kHz", "250", "251", "300", "301", "000", "001","Bosch" };

        
        /// <summary>
        /// Result of a flashing run, read by the RunWorkerCompleted handlers after the worker ends.
        /// 0 means success. FTI_UpdateWorker uses 1 for a failed stage and 2 for a failed resume.
        /// YmodemWorker stores the sender's return code, where 1000 reports an oversized file.
        /// </summary>
        int flash_error = 0;
        /// <summary>
        /// Major version in the high byte and minor in the low, as read from firmware_version. For
        /// example, 512 is 0x200 (2.0), 517 is 0x205 (2.5) and 1024 is 0x400 (4.0). These
        /// thresholds gate the limp home fields, the CAN reads and the final write in
        /// SendData_btn_Click.
        /// </summary>
        UInt16 FirmwareVersion = 0;
        UInt16 FirmwareVersionExtended = 0;
        UInt16 CAN_FirmwareVersion = 0;
        UInt16 CAN_FirmwareVersionExtended = 0;
        /// <summary>
        /// True when the device reports a nonzero CAN firmware version, and always true for
        /// firmware 0x400 and later. It gates whether the CAN group is shown, read, saved, sent and
        /// restored on cancel.
        /// </summary>
        bool Can_Available = false;
        /// <summary>
        /// Values restored when a limp home entry cannot be parsed or Cancel is pressed.
        /// btn_Advance_Click captures them each time the panel opens. The constructor seeds them
        /// with 12 and 0.9 in the local format.
        /// </summary>
        string old_LimpHomeVoltage;
        string old_LimpHomeRatio;
        /// <summary>
        /// Running 16-bit sum of firmware data bytes; being a ushort, it wraps past 0xFFFF.
        /// bootloader_program zeroes it. bootloader_verify restarts it from the device's value and
        /// compares the total with the device's checksum.
        /// </summary>
        ushort ProgramCheckSum;

        /// <summary>
        /// Indexed by GearTrackBar.Value (0 to 9), so its length must equal the slider's Maximum +
        /// 1. Gear_Value_TextChanged shows 255 as the ∞ sign. Example: slider position 6 shows 12.
        /// </summary>
        int[] GearValues = new int[] { 5, 6, 7, 8, 9, 10, 12, 14, 16, 255 };
        /// <summary>
        /// Index into comboBox_FreqSelect that Cancel restores; 2 selects "500 kHz".
        /// </summary>
        byte old_CAN_Freq_Sel = 2;
        /// <summary>
        /// Indexed by SleepTrackBar.Value to give the minutes shown and sent. Reads and file loads
        /// search it for the stored value and leave the slider unchanged when nothing matches.
        /// Example: a stored 30 moves the slider to 3.
        /// </summary>
        int[] SleepValues = new int[] { 5, 10, 20, 30, 60, 120, 255};
        bool beltCompatWarningShown = false;
        string previousRearCog;
        /// <summary>
        /// Snapshot of the six CAN ID texts, taken when the advanced panel opens and written back
        /// by Cancel.
        /// </summary>
        string[] old_CAN_PktIDMap = new string[] { "", "", "", "", "", ""};
        /// <summary>
        /// Error text shared with code outside the form; any content means a serial operation
        /// failed. Proceed, Load, Send and the connect handler pass it to DisplayErrors.
        /// DisplayErrors treats any content as a lost connection and clears it.
        /// </summary>
        public static string GlobalErrors = "";

        /// <summary>
        /// These are indexes of comboPktGroup items and also the byte written to can_dialect. Only
        /// dialect 0 has its packet IDs sent and its ID boxes shown.
        /// </summary>
        byte CONST_DIALECT_FTI = 0;
        byte CONST_DIALECT_BOSCH = 1;
        byte CONST_DIALECT_ENERGY_BUS = 2;
        /// <summary>
        /// Dialect index that Cancel restores.
        /// </summary>
        int old_Dialect = 0;
        /// <summary>
        /// Set by the string overload of Set_Dropbox when a file value matches no list item.
        /// DisplayInvalidValueError reports it once and then clears it.
        /// </summary>
        bool InvalidValueError = false;
        /// <summary>
        /// Config file path. LoadSetUpFromFile prompts only while it is null, and sets it back to
        /// null when it finishes or rejects a file.
        /// </summary>
        private string cfg_file = null;
        /// <summary>
        /// Firmware file chosen in Update_btn_Click and read by both flashing paths.
        /// </summary>
        private string program_file = null;
        /// <summary>
        /// The current culture's decimal separator, found in the constructor. Files store values
        /// with '.', and loading converts them to this separator.
        /// </summary>
        private string DecimalSeparator;
        private bool allowBeltCompatibility = false;

        /// <summary>
        /// Selecting the first item of every combo box gives each one a selection, so
        /// SelectedItem.ToString in Save and Send has a value to read. These assignments run after
        /// InitializeComponent has wired Selection_Changed, which is why something_changed is reset
        /// further down.
        /// </summary>
        public Harmony()
        {
            InitializeComponent();
            CogTeeth_drop.SelectedIndex = 0;
            Crankteeth_drop.SelectedIndex = 0;
            Circumference_drop.SelectedIndex = 0;
            GearTrackBar.Value = 3;
            BasicCadenceHigh_drop.SelectedIndex = 0;
            BasicCadenceMed_drop.SelectedIndex = 0;
            BasicCadenceLow_drop.SelectedIndex = 0;
            SleepTrackBar.Value = 0;
            MinCadence_drop.SelectedIndex = 0;
            MaxCadence_drop.SelectedIndex = 0;
            LED_Brightness_drop.SelectedIndex = 0;
            // The three address boxes stay hidden until a flashing stage turns them on through
            // SetStatText.
            textStat2.Visible = textStat3.Visible = textStat4.Visible = false;
            // Text is appended through SelectedText, so each SelectionFont applies only to the
            // text written after it. The first phrase is italic and the version part regular.
            SplashVersion.SelectionAlignment = HorizontalAlignment.Center;
            SplashVersion.SelectionFont = new Font("Calibri", 12, FontStyle.Italic);
            SplashVersion.SelectedText = "calrefen Automatic Desktop";
            SplashVersion.SelectionFont = new Font("Calibri", 12, FontStyle.Regular);
            SplashVersion.SelectedText = " Software - Version " + App_version;

            something_changed = false;
            // float.ToString uses the current culture, so these become "12" and "0.9" or "0,9".
            // That matches how the limp home boxes are later filled and parsed.
            old_LimpHomeVoltage = (12.0F).ToString();
            old_LimpHomeRatio = (0.90F).ToString();
            DefaultSettings[11] = (0.99F).ToString();
            DefaultSettings[12] = (10.01F).ToString();
            previousRearCog = CogTeeth_drop.SelectedItem.ToString();
            // Formatting 111.1 in the current culture gives "111.1" or "111,1"; removing every '1'
            // leaves only the separator. The integer part is too short for a group separator to
            // appear.
            DecimalSeparator = ((float)111.1).ToString().Replace("1", "");
            label_LocalizedDecimal.Text = "Use the '" + DecimalSeparator + "' for the decimal";
        }

        /// <summary>
        /// The device helper shows or hides each logo and the CAN version box. A null device leaves
        /// them as they are.
        /// </summary>
        private void SetItemVisiblity(HarmonyBaseType theDevice)
        {
            if (theDevice != null )
            {
                theDevice.SetHarmonyLogoVisibility(HarmonyLogo1);
                theDevice.SetHarmonyLogoVisibility(HarmonyLogo2);
                theDevice.SetHSyncLogoVisibility(HsyncLogo1);
                theDevice.SetHSyncLogoVisibility(HsyncLogo2);
                textBoxCANVersion.Visible = theDevice.GetCANversionVisibility();
            }

        }


        /// <summary>
        /// Fills byte 4 of a command with a header checksum over bytes 0 to 3. After adding each
        /// byte, it also adds back the bits above the low eight. The array is changed in place and
        /// also returned. Example, a write to 0x83 with length 0: 0x02 + 0x57 = 0x59, + 0x83 =
        /// 0xDC, + 0x00 = 0xDC, so byte 4 becomes 0xDC.
        /// </summary>
        public byte[] Set_Header_Checksum(byte[] command)
        {
            int num = command[0] + command[1];
            num = num + (num >> 8);
            num = num + command[2];
            num = num + (num >> 8);
            num = num + command[3];
            num = num + (num >> 8);
            command[4] = System.Convert.ToByte(num);

            return command;
        }

        /// <summary>
        /// Updates the minutes shown and marks the settings as changed. SendData_btn_Click writes
        /// this label's text to sleep_time.
        /// </summary>
        private void SleepTrackBar_ValueChanged(object sender, decimal value)
        {
            labelTimeToSleepVal.Text = SleepValues[(int)SleepTrackBar.Value].ToString();
            something_changed = true;
        }

        /// <summary>
        /// Only the label changes here; the slider position itself is sent and saved through
        /// AttachedDevice. This handler does not set something_changed, so moving the gear slider
        /// alone does not trigger the exit warning.
        /// </summary>
        private void GearTrackBar_ValueChanged(object sender, decimal value)
        {
            labelGearSliderVal.Text = GearValues[(int)GearTrackBar.Value].ToString();
        }
        
        /// <summary>
        /// Opens a fixed web address through the shell, which hands it to the default browser.
        /// </summary>
        private void Logopic_Click(object sender, EventArgs e)
        {
                const string FTI_URL = "http://www.hubmaker.example/";
                ProcessStartInfo sInfo = new ProcessStartInfo(FTI_URL);
                System.Diagnostics.Process.Start(sInfo);
        }
        
        /// <summary>
        /// Reads every setting from the device into the controls, then hides the splash panel to
        /// reveal them. Each IssueRead covers one offset; the value is taken from index 5 of the
        /// reply, plus index 6 for two-byte values. Fields added in later firmware are read only
        /// past version checks. The handler ends with DisplayErrors, so a failed read sends the
        /// user back to the attach screen with the controls partly filled.
        /// </summary>
        private void Proceed_btn_Click(object sender, EventArgs e)
        {
            byte[] command_array = new byte[10];
            
            this.Cursor = Cursors.Default;

            AttachedDevice.GetOtherData();

            command_array = HarmonyBaseType.IssueRead(DeviceData.cog_teeth_count, 1);

            // Prevent belt messages from popping up when setting initial states
            bool originalWarningState = beltCompatWarningShown;
            beltCompatWarningShown = true;
            AttachedDevice.SetCogDropbox(CogTeeth_drop, command_array[5], true);
            previousRearCog = CogTeeth_drop.SelectedItem.ToString();
            // A stored cog byte of 0x80 or more leaves beltCompatWarningShown true after this
            // handler, instead of restoring its earlier value.
            if (command_array[5] >= 0x80)
            {
                originalWarningState = true;
            }
            beltCompatWarningShown = originalWarningState;

            command_array = HarmonyBaseType.IssueRead(DeviceData.crank_teeth_count, 1);
            // Converts the stored tooth count to a list index: 38 gives index 8. A count outside
            // 30..65, such as an unset 0xFF, takes the nearest end of the list.
            command_array[5] = (command_array[5] < CRANKTEETH_MIN) ? (byte)0 : (byte)(command_array[5] - CRANKTEETH_MIN);
            // Worked trace: a raw 0xFF first becomes 255 - 30 = 225, which is over 35, so index
            // 35, the item for 65, is selected.
            command_array[5] = (command_array[5] > CRANKTEETH_MAX - CRANKTEETH_MIN) ? (byte)(CRANKTEETH_MAX - CRANKTEETH_MIN) : command_array[5];
            Crankteeth_drop.SelectedIndex = command_array[5];

            // Circumference_drop is never read from desktop

            AttachedDevice.GetGEMData(GearTrackBar);

            // Set_Dropbox compares the decimal value with the item text. A value not in the list
            // leaves the current selection in place.
            command_array = HarmonyBaseType.IssueRead(DeviceData.brc_cadence_high, 1);
            Set_Dropbox(command_array, 1, BasicCadenceHigh_drop);

            command_array = HarmonyBaseType.IssueRead(DeviceData.brc_cadence_med, 1);
            Set_Dropbox(command_array, 1, BasicCadenceMed_drop);

            command_array = HarmonyBaseType.IssueRead(DeviceData.brc_cadence_low, 1);
            Set_Dropbox(command_array, 1, BasicCadenceLow_drop);

            command_array = HarmonyBaseType.IssueRead(DeviceData.sleep_time, 1);
            for (int i = 0; i < SleepValues.Length; i++)
            {
                if (command_array[5] == SleepValues[i])
                {
                    SleepTrackBar.Value = i;
                }
            }

            command_array = HarmonyBaseType.IssueRead(DeviceData.cadence_setpoint_min, 1);
            Set_Dropbox(command_array, 1, MinCadence_drop);
            command_array = HarmonyBaseType.IssueRead(DeviceData.cadence_setpoint_max, 1);
            Set_Dropbox(command_array, 1, MaxCadence_drop);

            command_array = HarmonyBaseType.IssueRead(DeviceData.led_brightness, 1);
            Set_Dropbox(command_array, 1, LED_Brightness_drop);
            btn_Advance.Visible = false;

            // 512 is firmware 2.0. The ratio is stored as hundredths in one byte, and the voltage
            // as tenths in two bytes, high byte first. A ratio byte of 90 shows as 0.9, and a
            // voltage of 0x0078 = 120 shows as 12 in the current culture.
            if (FirmwareVersion >= 512)
            {
                btn_Advance.Visible = true;


                command_array = HarmonyBaseType.IssueRead(DeviceData.limp_home_ratio, 1);
                uint ratio = convert_read_byte_to_int(command_array, 1);
                float fratio = (float)ratio/ 100;

                txbox_LimpHomeRatio.Text = fratio.ToString();

                command_array = HarmonyBaseType.IssueRead(DeviceData.limp_home_voltage, 2);
                ushort volts = (ushort)convert_read_byte_to_int(command_array, 2);
                float fv       = ((float)volts) / 10;

                txbox_LimpHomeVoltage.Text = fv.ToString(); 

            }

            /* If a newer firmware is loaded, select CAN rate */
            if (FirmwareVersion >= 517 && Can_Available == true)
            {
                // This block needs firmware 2.5 (517) and CAN. The frequency byte is used directly
                // as the combo index: 0 to 2 for 125, 250 and 500 kHz.
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_frequency, 1);
                comboBox_FreqSelect.SelectedIndex = command_array[5];

                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_1, 2);
                // Each ID is two bytes, high byte first, shown as lower-case hex without leading
                // zeros. For example, bytes 0x02 0x50 show as 250.
                textBox_CAN_ID1.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_2, 2);
                textBox_CAN_ID2.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_3, 2);
                textBox_CAN_ID3.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_4, 2);
                textBox_CAN_ID4.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_5, 2);
                textBox_CAN_ID5.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);
                command_array = HarmonyBaseType.IssueRead(DeviceData.can_packet_id_6, 2);
                textBox_CAN_ID6.Text = System.Convert.ToString((ushort)(command_array[5] << 8) + command_array[6], 16);

                command_array = HarmonyBaseType.IssueRead(DeviceData.can_dialect, 1);
                // While disabled, the combo's SelectedIndexChanged handler returns early as the
                // index is set. Once it is enabled again, the handler is called directly so the ID
                // boxes' visibility follows the dialect that was read.
                comboPktGroup.Enabled = false;
                 try
                 {
                     // A stored dialect beyond the three items throws ArgumentOutOfRangeException.
                     // The catch then selects the item FindString returns, which is the first in
                     // the designer's list.
                     comboPktGroup.SelectedIndex = command_array[5];
                 }
                 catch (System.ArgumentOutOfRangeException)
                 {
                     comboPktGroup.SelectedIndex = comboPktGroup.FindString("Dorveno");
                 }
                 comboPktGroup.Enabled = true;
                 comboPktGroup_SelectedIndexChanged(sender, e);

            }
            

            // Hiding the splash reveals the settings controls. something_changed is cleared last
            // because filling the combo boxes above set it.
            SplashPanel.Visible = false;
            lbl_Gear_Emulation.Visible = true;
            something_changed = false;
            DisplayErrors();
 
        }
        /**
         * Set a CB to a value read from data
         * 
         * @param data: Presumably already read from the device the data we wish to set.
         * @param length: number of bytes in data
         * @param Box: The dropbox to select an option for
         */
        private void Set_Dropbox(byte[] data, int length, ComboBox Box)
        {
            // Builds the value high byte first from index 5, or from 5 and 6, and compares its
            // decimal text exactly with each item; the last equal item wins. Items whose text
            // carries more than the number never match. A length other than 1 or 2 compares 0.
            // Unlike the string overload, a missing value is not flagged.
            int to_compare = 0;
            if (length == 2)
            {
                to_compare = (data[5] << 8) + data[6];
            }
            else if (length == 1)
            {
                to_compare = data[5];
            }
            string int_as_string = to_compare.ToString();
            for (int i = 0; i < Box.Items.Count; i++)
            {
                if (int_as_string.Equals(Box.Items[i].ToString()))
                {
                    Box.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Reads one or two data bytes from the reply, starting at index 5, high byte first. Other
        /// lengths give 0. Example: bytes 0x01 0x2C give 300.
        /// </summary>
        private uint convert_read_byte_to_int(byte[] data, int length)
        {
            uint to_return = 0;
            if (length == 2)
            {
                to_return = ((uint)data[5] << 8) + data[6];
            }
            else if (length == 1)
            {
                to_return = data[5];
            }
            return (to_return);
        }

        /**
         * Set a CB to a value read from a string
         * 
         * @param data: The text of the option to select
         * @param Box: The dropbox to select an option for
         * @param name: The settings key the value belongs to
         */
        private void Set_Dropbox(String data, ComboBox Box, string name)
        {
            // By default, assume it won't be there.
            bool Found = false;
            // Exact, case-sensitive match against each item's text. When nothing matches, the
            // selection stays as it was, which after SetDefaults is the default value.
            // InvalidValueError is then raised so the user is told.
            for (int i = 0; i < Box.Items.Count; i++)
            {
                if (data.Equals(Box.Items[i].ToString()))
                {
                    Box.SelectedIndex = i;
                    Found = true;
                }
            }
            if (Found == false)
            {
                InvalidValueError = true;
            }
        }

        /// <summary>
        /// Starts device discovery off the UI thread. A click while discovery is still running is
        /// ignored. The completion handler clears the wait cursor.
        /// </summary>
        private void AttachCable_btn_Click(object sender, EventArgs e)
        {
            comport = "undefined";
            this.UseWaitCursor = true;

            AttachState = BootAppStates.no_connection;
            if (!connect_backgroundWorker1.IsBusy)
                connect_backgroundWorker1.RunWorkerAsync();

        }

        /// <summary>
        /// Applies a settings file and sends it at once, then disconnects and returns to the attach
        /// screen whatever the outcome. A cancelled or rejected file returns nonzero, and nothing
        /// is sent. SendData_btn_Click shows its own success or failure message before the errors
        /// are shown here.
        /// </summary>
        private void Load_btn_Click(object sender, EventArgs e)
        {
            InvalidValueError = false;
            int result = LoadSetUpFromFile();

            if (GlobalErrors == "" && result == 0)
            {
                SendData_btn_Click(sender, e);
            }
            DisplayErrors();
            DisplayInvalidValueError();
           
             GlobalErrors = "";
             try
             {
                 // Closing the port here means the next attach creates a fresh SerialPort. The
                 // catch absorbs a port that is null or already disposed.
                 if (_serialPort.IsOpen) { _serialPort.Close(); }
                 _serialPort.Dispose();
             }
             catch { }


            SplashPanel.Visible = true;
            Proceed_btn.Visible = false;
            Load_btn.Visible = false;
            Update_btn.Visible = false;
            AttachCable_btn.Visible = true;
            SplashVersion.Visible = true;
            SplashInfo.Visible = false;
            cfg_file = null;           

        }

        /// <summary>
        /// Treats any text in GlobalErrors as a lost connection. It shows a fixed message rather
        /// than the collected text, releases the port and returns the splash to the attach step. It
        /// clears GlobalErrors, so callers must check it before calling.
        /// </summary>
        private void DisplayErrors()
        {
            if (GlobalErrors != "")
            {
                MessageBox.Show("The calrefen Automatic System Does not appear to be connected.");
                GlobalErrors = "";
                try
                {
                    if (_serialPort.IsOpen) { _serialPort.Close(); }
                    _serialPort.Dispose();
                }
                catch { }


                SplashPanel.Visible = true;
                Proceed_btn.Visible = false;
                Load_btn.Visible = false;
                Update_btn.Visible = false;
                AttachCable_btn.Visible = true;
                SplashVersion.Visible = true;
                SplashInfo.Visible = false;
            }
        }
        /// <summary>
        /// Reports file values that matched no list item, then clears the flag for the next load.
        /// </summary>
        private void DisplayInvalidValueError()
        {
            if (InvalidValueError == true)
            {
                MessageBox.Show("Some settings were invalid for this device\r\nand have been set to default values");
            }
            InvalidValueError = false;
        }

        /// <summary>
        /// Writes one "[Key]=value" line per setting, using each control's shown text, in the
        /// format LoadSetUpFromFile reads. Limp home lines are written only past firmware 0x103,
        /// and CAN lines only when CAN is available. At most 21 of the 25 slots are used, and only
        /// the filled ones are copied out. The limp home decimal is always written as '.', which
        /// the loader converts to the local separator.
        /// </summary>
        private void Save_btn_Click(object sender, EventArgs e)
        {
            int array_index = 0;
            string[] output_array = new string[25];
            string startPath = System.Windows.Forms.Application.StartupPath + "\\configs\\";
            saveFileDialog1.InitialDirectory = startPath;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                array_index = 0;
                output_array[array_index++] = "[CogTeethCount]=" + CogTeeth_drop.SelectedItem.ToString();
                output_array[array_index++] = "[CrankTeethCount]=" + Crankteeth_drop.SelectedItem.ToString();
                output_array[array_index++] = "[WheelCircumference]=" + Circumference_drop.SelectedItem.ToString();
                output_array[array_index++] = "[GearValue]=" + AttachedDevice.GetGEMString(GearTrackBar);
                output_array[array_index++] = "[BasicCadenceHigh]=" + BasicCadenceHigh_drop.SelectedItem.ToString();
                output_array[array_index++] = "[BasicCadenceMed]=" + BasicCadenceMed_drop.SelectedItem.ToString();
                output_array[array_index++] = "[BasicCadenceLow]=" + BasicCadenceLow_drop.SelectedItem.ToString();
                // The sleep line stores minutes, not the slider index; the loader searches
                // SleepValues for the value.
                output_array[array_index++] = "[SleepValue]=" + SleepValues[SleepTrackBar.Value];
                output_array[array_index++] = "[MinCadenceSetpoint]=" + MinCadence_drop.SelectedItem.ToString();
                output_array[array_index++] = "[MaxCadenceSetpoint]=" + MaxCadence_drop.SelectedItem.ToString();
                output_array[array_index++] = "[LEDBrightness]=" + LED_Brightness_drop.SelectedItem.ToString();
                if (FirmwareVersion > 0x103)
                {
                    output_array[array_index++] = "[LimpHomeRatio]=" + txbox_LimpHomeRatio.Text.Replace(",",".");
                    output_array[array_index++] = "[LimpHomeVoltage]=" + txbox_LimpHomeVoltage.Text.Replace(",", ".");
                }
                if (Can_Available == true)
                {
                    output_array[array_index++] = "[CANFrequency]=" + comboBox_FreqSelect.SelectedItem.ToString();
                    output_array[array_index++] = "[CAN_PktID1]=" + textBox_CAN_ID1.Text;
                    output_array[array_index++] = "[CAN_PktID2]=" + textBox_CAN_ID2.Text;
                    output_array[array_index++] = "[CAN_PktID3]=" + textBox_CAN_ID3.Text;
                    output_array[array_index++] = "[CAN_PktID4]=" + textBox_CAN_ID4.Text;
                    output_array[array_index++] = "[CAN_PktID5]=" + textBox_CAN_ID5.Text;
                    output_array[array_index++] = "[CAN_PktID6]=" + textBox_CAN_ID6.Text;
                    output_array[array_index++] = "[Can Dialect]=" + comboPktGroup.Text;
                }
                string[] outArray = new string[array_index];
                Array.Copy(output_array, 0, outArray, 0, outArray.LongLength);
                File.WriteAllLines(saveFileDialog1.FileName, outArray); 
                
                // The lines are written first; the file name is then passed to the device helper.
                AttachedDevice.WriteDataToFile(saveFileDialog1.FileName);
 
            }
        }

        /// <summary>
        /// Chooses a firmware file and, if the device is running its application, switches it to
        /// the bootloader. It then waits for the bootloader to enumerate and hands flashing to a
        /// worker: FTI_UpdateWorker over USB for the first family, YmodemWorker over the serial
        /// port for the second. A cancelled dialog leaves the state untouched. The waits run on the
        /// UI thread.
        /// </summary>
        private void Update_btn_Click(object sender, EventArgs e)
        {
            int bootloader_found = 0;
            int tries = 0;

            OpenFileDialog myDialog = new OpenFileDialog();
            String startPath = System.Windows.Forms.Application.StartupPath;

            myDialog.Title = "Choose calrefen Automatic Firmware File";
            startPath += "\\firmware\\";

            myDialog.InitialDirectory = startPath;
            // The file type follows the family: S-record .s19 files for the first, .bin images for
            // the second. In any other state the dialog has no filter.
            if (AttachState == BootAppStates.H10_bootloader || AttachState == BootAppStates.H10_application)
                myDialog.Filter = "Firmware(*.s19)|*.s19";
            else if (AttachState == BootAppStates.H20_bootloader || AttachState == BootAppStates.H20_application)
                myDialog.Filter = "Firmware(*.bin)|*.bin";


            myDialog.RestoreDirectory = true;
            if (myDialog.ShowDialog() == DialogResult.OK)
            {
                program_file = myDialog.FileName;
            }
            else
            {
                return;
            }

            ProgramStatus.Clear();
            ProgramString.Clear();

            // In the second-family bootloader the port is only released; the YMODEM sender is
            // later given the port name.
            if (AttachState == BootAppStates.H20_bootloader)
            {
                try
                {
                    if (_serialPort.IsOpen) { _serialPort.Close(); }
                    _serialPort.Dispose();
                }
                catch { }
            }
            else if (AttachState == BootAppStates.H10_application)
            {
                try
                {
                    // The trigger is written before the port closes, and write errors are ignored.
                    // The state moves to bootloader whether or not the device received it.
                    _serialPort.Write(trigger_boot, 0, trigger_boot.Length);
                }
                catch { }

                // Now jump to bootloader
                try
                {
                    if (_serialPort.IsOpen) { _serialPort.Close(); }
                }
                catch { }
                try { _serialPort.Dispose(); }
                catch { }
                AttachState = BootAppStates.H10_bootloader;
                AttachedDevice = new Harmony1p0Type();
            }
            else if (AttachState == BootAppStates.H20_application)
            {

                try
                {
                    _serialPort.Write(trigger_boot, 0, trigger_boot.Length);
                }
                catch { }
                try
                {
                    if (_serialPort.IsOpen) { _serialPort.Close(); }
                }
                catch { }
                try { _serialPort.Dispose(); }
                catch { }

                // Gives the device two seconds to restart into its bootloader before the serial
                // port search below.
                System.Threading.Thread.Sleep(2000);
                AttachState = BootAppStates.H20_bootloader;
                AttachedDevice = new Harmony2p0Type();
            }

            if (AttachState == BootAppStates.H10_bootloader)
            {
                this.Cursor = Cursors.WaitCursor;
           
                        // After a 400 ms pause, WMI is polled for the bootloader hub once a
                        // second, giving up after 8 misses, about 8 s in all. The result is not
                        // checked after the loop, so flashing starts even when the hub was not
                        // found. bootloader_init then ends the run at the open stage.
                        tries = 0;
                        System.Threading.Thread.Sleep(400);
                        while (bootloader_found == 0)
                        {
                            ManagementObjectSearcher HarmonySearch = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_USBHub");
                            foreach (ManagementObject queryObj in HarmonySearch.Get())
                            {
                                if (BootLoader.Equals(queryObj["Description"].ToString()))
                                {
                                    bootloader_found = 1;
                                }
                            }
                            if (bootloader_found == 0)
                            {
                                System.Threading.Thread.Sleep(1000);
                                tries++;
                            }
                            if (tries >= 8)
                            {
                                this.Cursor = Cursors.Default;
                                break;
                            }
                        }
                        Proceed_btn.Hide();
                        Load_btn.Hide();
                        SplashInfo.Clear();
                        SplashInfo.Refresh();
                        SplashInfo.TextAlign = HorizontalAlignment.Left;
                        Update_btn.Hide();

                        // Now close the serial port so the USB port can be opened
                        try
                        {
                            if (_serialPort.IsOpen)
                            {
                                _serialPort.Close();
                            }
                            _serialPort.Dispose();
                        }
                        catch { }
                        SplashInfo.Clear();
                        SplashInfo.Refresh();
                        SplashInfo.TextAlign = HorizontalAlignment.Left;
                        // Update begins here
                        this.UseWaitCursor = true;
                        // The worker's completion handler clears UseWaitCursor.
                        FTI_UpdateWorker.RunWorkerAsync();
            }
            else if (AttachState == BootAppStates.H20_bootloader)
            {
                this.Cursor = Cursors.WaitCursor;

                        tries = 0;

                        // comport is reset before each pass. It ends as the DeviceID of the last
                        // matching port, or as "undefined" after eight misses, and YmodemWorker is
                        // given that value.
                        while (bootloader_found == 0)
                        {
                            ManagementObjectSearcher serialSearch = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_SerialPort");
                            comport = "undefined";
                            foreach (ManagementObject queryObj in serialSearch.Get())
                            {

                                if (Device.Equals(queryObj["Description"].ToString()))
                                {
                                    comport = queryObj["DeviceID"].ToString();
                                }

                            }
                            if (comport != "undefined")
                                bootloader_found = 1;

                       
                            if (bootloader_found == 0)
                            {
                                System.Threading.Thread.Sleep(1000);
                                tries++;
                            }
                            if (tries >= 8)
                            {
                                this.Cursor = Cursors.Default;
                                break;
                            }
                        }


                        Proceed_btn.Hide();
                        Load_btn.Hide();
                        SplashInfo.Clear();
                        SplashInfo.Refresh();
                        SplashInfo.TextAlign = HorizontalAlignment.Left;
                        Update_btn.Hide();

                        this.UseWaitCursor = true;
                        YmodemWorker.RunWorkerAsync();

             }

        }

        /// <summary>
        /// Runs on the UI thread through Invoke and shows the stage log followed by the current
        /// line. The immediate Refresh paints it while the worker keeps the message loop busy.
        /// </summary>
        public void PrintProgramStatus()
        {
            SplashInfo.Text = ProgramStatus.ToString() + ProgramString.ToString();
            SplashInfo.Refresh();
        }
        /// <summary>
        /// Shows only the current line in the first of three side boxes, used by erase and by
        /// YMODEM progress. PrintProgramStatus3 serves programming and PrintProgramStatus4
        /// verifying.
        /// </summary>
        public void PrintProgramStatus2()
        {
            textStat2.Text = ProgramString.ToString();
            textStat2.Refresh();
        }
        public void PrintProgramStatus3()
        {
            textStat3.Text = ProgramString.ToString();
            textStat3.Refresh();
        }
        public void PrintProgramStatus4()
        {
            textStat4.Text = ProgramString.ToString();
            textStat4.Refresh();
        }

        public void PrintProgramStatusPart()
        {
        }
        private void Back_btn_Click(object sender, EventArgs e)
        {
            SplashPanel.Visible = true;
        }

        /// <summary>
        /// Same action as Logopic_Click, for the splash screen's logos.
        /// </summary>
        private void SplashLogo_Click(object sender, EventArgs e)
        {
            const string FTI_URL  = "http://www.hubmaker.example/";
            ProcessStartInfo sInfo = new ProcessStartInfo(FTI_URL);
            System.Diagnostics.Process.Start(sInfo);
        }

        /// <summary>
        /// Opens the port unless it is already open and returns whether it is usable. On failure it
        /// shows the reason; the false result leaves the caller on the attach screen with the
        /// attach button still shown.
        /// </summary>
        private bool Port_Open(SerialPort port)
        {
            try
            {
                if (!port.IsOpen)
                    port.Open();
                return true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Could not open SerialPort on: " + _serialPort.PortName + "\r\n" + e.Message);
                return false;
            }

        }
        [DllImport("user32", EntryPoint="HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Releases the port when the form closes. The empty catch covers a port that was never
        /// created.
        /// </summary>
        private void Harmony_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {

                if (_serialPort.IsOpen) { _serialPort.Close(); }
                _serialPort.Dispose();
            }
            catch { }


        }

        /// <summary>
        /// Checks the cadence pair, then writes each setting with IssueWrite in a fixed order. It
        /// reports success only if GlobalErrors stayed empty through all the writes. Only the first
        /// write is checked on its own; after that, every remaining write runs before any error is
        /// shown.
        /// </summary>
        private void SendData_btn_Click(object sender, EventArgs e)
        { 
            this.Cursor = Cursors.WaitCursor;

            // Max minus min must be at least 30 RPM. For example, 85 and 35 pass with 50, while 65
            // and 50 fail with 15.
            if ((Int16.Parse(MaxCadence_drop.SelectedItem.ToString()) - Int16.Parse(MinCadence_drop.SelectedItem.ToString())) < 30)
            {
                MessageBox.Show("There must be a 30 RPM Difference between the Minimum Cadence setpoint and the Maximum.");
                MaxCadence_drop.Select();
                this.Cursor = Cursors.Default;
                return;

            }

            HarmonyBaseType.IssueWrite(DeviceData.cadence_setpoint_min, Convert.ToByte(MinCadence_drop.SelectedItem));
            // If the first write left an error, nothing else is sent and the lost connection is
            // reported.
            if (GlobalErrors != "")
            {
                DisplayErrors();
                this.Cursor = Cursors.Default;
                return;
            }
            HarmonyBaseType.IssueWrite(DeviceData.cadence_setpoint_max, Convert.ToByte(MaxCadence_drop.SelectedItem));
            HarmonyBaseType.IssueWrite(DeviceData.led_brightness, Convert.ToByte(LED_Brightness_drop.SelectedItem));

            HarmonyBaseType.IssueWrite(DeviceData.brc_cadence_high, Convert.ToByte(BasicCadenceHigh_drop.SelectedItem));
            HarmonyBaseType.IssueWrite(DeviceData.brc_cadence_med, Convert.ToByte(BasicCadenceMed_drop.SelectedItem));
            HarmonyBaseType.IssueWrite(DeviceData.brc_cadence_low, Convert.ToByte(BasicCadenceLow_drop.SelectedItem));

            // Set cog, and possibly belt compatibility
            HarmonyBaseType.IssueWrite(DeviceData.cog_teeth_count, AttachedDevice.GetSelectedCogByte(CogTeeth_drop));

            // Turns the list index back into a tooth count: index 8 is 38.
            HarmonyBaseType.IssueWrite(DeviceData.crank_teeth_count, Convert.ToByte((Crankteeth_drop.SelectedIndex)+CRANKTEETH_MIN));
            byte[] circum_value = new byte[2];
            // The circumference is split high byte first. For 2150 (0x0866), temp is 8, temp2 is
            // 2150 - 2048 = 102, and the bytes are 0x08 0x66.
            int temp = Convert.ToInt16(Circumference_drop.SelectedItem) >> 8;
            circum_value[0] = Convert.ToByte(temp);
            int temp2 = Convert.ToInt16(Circumference_drop.SelectedItem) - (temp << 8);
            circum_value[1] = Convert.ToByte(temp2);
            HarmonyBaseType.IssueWrite(DeviceData.wheel_circumference, circum_value);

            AttachedDevice.SendGEMData(GearTrackBar);
                         
            // The label holds minutes from SleepValues, so the byte sent is, for example, 30
            // rather than the slider index 3.
            HarmonyBaseType.IssueWrite(DeviceData.sleep_time, Convert.ToByte(labelTimeToSleepVal.Text));

            
            if (Can_Available == true)
            {
                byte[] CANValue = new byte[2];
                
                // Frequency and dialect are sent as combo indexes, the same encoding
                // Proceed_btn_Click reads back.
                HarmonyBaseType.IssueWrite(DeviceData.can_frequency, (byte)comboBox_FreqSelect.SelectedIndex);

                HarmonyBaseType.IssueWrite(DeviceData.can_dialect, (byte)comboPktGroup.SelectedIndex);

                // Packet IDs are sent only for dialect 0, and only from enabled boxes. The
                // designer disables the third and sixth boxes.
                if (comboPktGroup.SelectedIndex == this.CONST_DIALECT_FTI)
                {
                    // CAN ID 1
                    if (textBox_CAN_ID1.Enabled == true)
                    {
                        // The text is parsed as hex and sent high byte first: "2A0" becomes 0x02
                        // 0xA0.
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID1.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_1, CANValue);
                    }
                    // CAN ID 2
                    if (textBox_CAN_ID2.Enabled == true)
                    {
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID2.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_2, CANValue);
                    }
                    // CAN ID 3
                    if (textBox_CAN_ID3.Enabled == true)
                    {
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID3.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_3, CANValue);
                    }
                    // CAN ID 4
                    if (textBox_CAN_ID4.Enabled == true)
                    {
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID4.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_4, CANValue);
                    }
                    // CAN ID 5
                    if (textBox_CAN_ID5.Enabled == true)
                    {
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID5.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_5, CANValue);
                    }
                    // CAN ID 6
                    if (textBox_CAN_ID6.Enabled == true)
                    {
                        UInt16 Can_temp = (UInt16)System.Int32.Parse(textBox_CAN_ID6.Text, System.Globalization.NumberStyles.HexNumber);
                        CANValue[0] = (byte)((Can_temp >> 8) & 0xFF);
                        CANValue[1] = (byte)(Can_temp & 0xFF);
                        HarmonyBaseType.IssueWrite(DeviceData.can_packet_id_6, CANValue);
                    }
                }

            }

            // Voltage is sent as tenths in two bytes, and the ratio as hundredths in one.
            // Double.Parse uses the current culture, matching how the boxes are filled. Example:
            // 12.5 V becomes 125, bytes 0x00 0x7D, and a ratio of 0.9 becomes 90.
            if (FirmwareVersion >= 512)
            {
                byte[] algorithmValue = new byte[2];
                UInt16 algorithmV;
                algorithmV = Convert.ToUInt16(10.0 * Double.Parse(txbox_LimpHomeVoltage.Text));
                temp = algorithmV  >> 8;
                algorithmValue[0] = Convert.ToByte(temp);
                temp2  = algorithmV - (temp << 8);
                algorithmValue[1] = Convert.ToByte(temp2);
                HarmonyBaseType.IssueWrite(DeviceData.limp_home_voltage, algorithmValue);
                HarmonyBaseType.IssueWrite(DeviceData.limp_home_ratio, Convert.ToByte(100.0*Double.Parse(txbox_LimpHomeRatio.Text))); 
            }

            AttachedDevice.SendOtherData();

            // Firmware 4.0 and later gets one more write, to offset 0x83, after all the settings.
            // Only the six bytes from stx to the null data byte are sent, followed by the 50 ms
            // pause.
            if (FirmwareVersion >= 1024)
            {
                byte[] message = new byte[8];
                byte eeprom_location = 0x83;

                message[0] = 0x2;		// <stx>
                message[1] = 0x57;	// "W"
                message[2] = eeprom_location;	// Dispatch on offset
                message[3] = 0x00;		// Write len - ignored
                message = Set_Header_Checksum(message);
                message[5] = 0x00;		// Null when writing

                try
                {
                    _serialPort.Write(message, 0, 6);

                    // 50mS Delay
                    System.Threading.Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    // The failure is appended rather than replacing earlier text, so the check
                    // below sees it along with any earlier write error.
                    GlobalErrors += "There was a problem with the Serial write on Offset: 0x"
                        + eeprom_location.ToString("X")
                        + "\n" + ex.Message;
                }
            }

            if (GlobalErrors == "")
            {
                MessageBox.Show("calrefen Automatic System Programmed Successfully!");
            }
            else
            {
                DisplayErrors();
            }
            something_changed = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Numbers are shown in Calibri; 255 is replaced with the ∞ sign in Candara.
        /// </summary>
        private void Gear_Value_TextChanged(object sender, EventArgs e)
        {
            if (labelGearSliderVal.Text != "255")
            {
                labelGearSliderVal.Font = new Font("Calibri", 18);
            }
            else if (labelGearSliderVal.Text == "255")
            {
                // The text is set first, since the change re-enters this handler and sets Calibri.
                labelGearSliderVal.Text = "∞";
                labelGearSliderVal.Font = new Font("Candara", 18, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Returns the splash screen to the attach step without touching the port.
        /// </summary>
        private void Back_Btn2_Click(object sender, EventArgs e)
        {
            Proceed_btn.Visible = false;
            Load_btn.Visible = false;
            Update_btn.Visible = false;
            AttachCable_btn.Visible = true;
            SplashVersion.Visible = true;
            SplashInfo.Visible = false;
            SplashInfo.TextAlign = HorizontalAlignment.Center;
        }
        /// <summary>
        /// Asks before closing when changes have not been sent; answering No keeps the form open.
        /// The port is released here before Close, and Harmony_FormClosed releases it again, which
        /// its catch blocks allow.
        /// </summary>
        private void Exit_btn_Click(object sender, EventArgs e)
        {
            const string warning_text = "Some settings have changed and have not been sent to the calrefen Automatic.\nDo you still want to exit?";
            if (something_changed == true)
            {
                DialogResult warning_quit = MessageBox.Show(warning_text,"Close calrefen Automatic Desktop", MessageBoxButtons.YesNo);
                if (warning_quit == DialogResult.No)
                {
                    return;
                }
            }
            try
            {
                if (_serialPort.IsOpen) { _serialPort.Close(); }
                _serialPort.Dispose();
            }
            catch { }
            this.Close();
            
        }

        /// <summary>
        /// Loads a file into the controls without sending it; the user then sends it with
        /// SendData_btn.
        /// </summary>
        private void Load_Setting_btn_Click(object sender, EventArgs e)
        {
            InvalidValueError = false;
            LoadSetUpFromFile();
            DisplayErrors();
            DisplayInvalidValueError();
        }

        /// <summary>
        /// Flashes a first-family device over USB in stages: open, erase, program, verify and
        /// resume. Each stage runs only while flash_error is still 0. Each appends its outcome to
        /// ProgramStatus and shows it through Invoke, so the log lists the stages and ends at the
        /// first failure. A failed resume is recorded as 2, which the completion handler reports as
        /// programmed but needing a power cycle.
        /// </summary>
        private void FTI_UpdateWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool result;
            WinUSBDevice MyUsb = new WinUSBDevice();

            // The device handle is closed however the stages end, an exception included.
            try
            {
            flash_error = 0;

            ProgramStatus.Clear();
            ProgramString.Clear();

            ProgramStatus.Append("calrefen Automatic firmware programming started. \r\nDo NOT disconnect USB cable until completed.\r\n");

            ProgramStatus.Append("\r\nOpening Device..................   ");
            result = bootloader_init(MyUsb);

            if (result == false)
            {
                ProgramStatus.Append("Open Failed");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                flash_error = 1;
                
           }
            else
            {
                ProgramStatus.Append("Open OK");            
                this.Invoke(new MethodInvoker(PrintProgramStatus));
            }

            if (flash_error == 0)
            {
                ProgramStatus.Append("\r\nErasing...............................  ");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                // The address box is shown for the erase and hidden again once the erase returns.
                SetStatText2("",true);
                
                result = bootloader_erase(MyUsb);
                SetStatText2("",false);
                
                ProgramString.Clear();
                if (result == false)
                {
                    ProgramStatus.Append(" Erase Failed");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                    flash_error = 1;
                }
                else
                {
                    ProgramStatus.Append(" Erase OK");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                }

            }

            if (flash_error == 0)
            {
                ProgramStatus.Append("\r\nProgramming.....................  ");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                result = bootloader_program(MyUsb);
                ProgramString.Clear();

                if (result == false)
                {
                    ProgramStatus.Append(" Program Failed");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                    flash_error = 1;
                }
                else
                {
                    ProgramStatus.Append(" Program OK");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                }
            }

            if (flash_error == 0)
            {
                ProgramStatus.Append("\r\nVerifying............................  ");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                result = bootloader_verify(MyUsb);
                ProgramString.Clear();
                
                if (result == false)
                {
                    ProgramStatus.Append(" Verify Failed");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                    flash_error = 1;
                }
                else
                {
                    ProgramStatus.Append(" Verify OK");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                }

            }


            if (flash_error == 0)
            {
                // The resume stage does not call Invoke before running, so its line appears
                // together with the outcome.
                ProgramStatus.Append("\r\nResume.............................. ");

                result = bootloader_exit(MyUsb);
               ProgramString.Clear();
                
                if (result == false)
                {
                    ProgramStatus.Append(" Failed");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                    flash_error = 2;
                }
                else
                {
                    ProgramStatus.Append(" OK");
                    this.Invoke(new MethodInvoker(PrintProgramStatus));
                }

            }
            }
            finally
            {
                MyUsb.CloseDeviceHandle();
            }

        }

        private void FTI_UpdateWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor=false;
            // flash_error is 0 for success, 2 for programmed but needing a power cycle, and any
            // other value for failure. A stage that threw, e.g. on a file line it cannot parse,
            // failed too.
            if (flash_error == 0 && e.Error == null)
            {
                MessageBox.Show("calrefen Automatic Firmware Updated Successfully!");
            }
            else if (flash_error == 2)
            {
                MessageBox.Show("calrefen Automatic Programed, But needs to be power cycled.  Please disconnect and reconnect calrefen Automatic now");
            }
            else
            {
                MessageBox.Show("Firmware Failed To Load. Please Reprogram.");
            }
            // Whatever the outcome, the splash returns to the attach step, so the device must be
            // attached again before anything else.
            Proceed_btn.Visible = false;
            Load_btn.Visible = false;
            Update_btn.Visible = false;
            AttachCable_btn.Visible = true;
            SplashVersion.Visible = true;
            SplashInfo.Visible = false;
            SplashInfo.TextAlign = HorizontalAlignment.Center;

        }

        /// <summary>
        /// Shared by every settings combo box except wheel circumference, CAN frequency and
        /// dialect. It only marks the settings as unsent.
        /// </summary>
        private void Selection_Changed(object sender, EventArgs e)
        {
            something_changed = true;
        }

        private void btn_test_Click(object sender, EventArgs e)
        {
 
        }

        //the guts are here
        private bool bootloader_init(WinUSBDevice MyUsb)
        {
            // A false result ends the run at the open stage.
            return MyUsb.FindDevice();
        }

        private bool bootloader_exit(WinUSBDevice MyUsb)
        {
            // Always returns true; the exit call gives no result here.
            MyUsb.ExitBootloader();
            
            return true;
        }


        /// <summary>
        /// Erases 0xF800 first, then each 0x200 step from 0x8000 while below 0xFA00: 0x8000, 0x8200
        /// and so on up to 0xF800. That is 61 sectors, so 0xF800 is erased twice. Each address is
        /// shown before it is erased. The first failure stops the erase and hides the address box.
        /// </summary>
        private bool bootloader_erase(WinUSBDevice MyUsb)
        {
            bool results;
            ushort addr = 0x8000;
            ushort step = 0x200;

            results = MyUsb.EraseSector(0xF800);
            if (results == false)
            {
                return false;
            }

            while (addr < 0xFA00)
            {
                String temp = String.Format("0x{0:X4}", addr);
                ProgramString.Clear();
                ProgramString.AppendLine(temp);
                this.Invoke(new MethodInvoker(PrintProgramStatus2));

                results = MyUsb.EraseSector(addr);
                if (results == false)
                {
                    SetStatText2("",false);
                    return false;
                }

                addr += step;
            }
            SetStatText2("",false);
            return true;
        }


        /// <summary>
        /// Walks the same S1 records as bootloader_program and asks the device to compare each
        /// chunk of up to 8 bytes, stopping before address 63992 (64000 - 8). A mismatch, a result
        /// whose low byte is not 1, or a final checksum difference erases 0xF800 and fails. The
        /// device checksum is compared after swapping its two bytes, so a reading of 0x3412 is
        /// compared as 0x1234.
        /// </summary>
        private bool bootloader_verify(WinUSBDevice MyUsb)
        {
            string c;
            int count;
            int addr;
            string hexdata;
            string verify_hex;
            int result = 0;
            ushort rom_checksum = 0;

            // ClearCheckSum's return value is overwritten at once; the sum starts from the value
            // read after the clear.
            ProgramCheckSum = MyUsb.ClearCheckSum();
            ProgramCheckSum = MyUsb.GetCheckSum();

            string[] buf = File.ReadAllLines(program_file);

            foreach (string u in buf)
            {
                c = u.Substring(0, 2);

                if (c.Equals("S1"))
                {
                    // An S1 record's count byte covers the two address bytes and the one checksum
                    // byte as well as the data, hence the minus 3. In "S1130000…", 0x13 = 19 gives
                    // 16 data bytes at address 0x0000, taken from the 32 hex digits starting at
                    // position 8.
                    count = Convert.ToInt32(u.Substring(2, 2), 16) - 3;
                    addr = Convert.ToInt32(u.Substring(4, 4), 16);
                    hexdata = u.Substring(8, count * 2);
                    Convert.ToInt32(u.Substring((count * 2) + 8, 2), 16);

                    SetStatText4("",true);

                    // The loop advances by the chunk size, so a 16-byte record is checked as two
                    // chunks of 8, at addr and at addr + 8.
                    for (int i = 0; i < count && addr < 63992; )
                    {
                        String temp = String.Format("0x{0:X4}", addr);
                        ProgramString.Clear();
                        ProgramString.AppendLine(temp);
                        this.Invoke(new MethodInvoker(PrintProgramStatus4));


                        //for each program request make 8 or less bytes write ts via programbytes
                        int j = Math.Min((count - i), 8);
                        int k = 0;
                        verify_hex = null;
                        for (; k < j; k++)
                        {
                            byte b = (Convert.ToByte(hexdata.Substring((i + k) * 2, 2), 16));

                            ProgramCheckSum += b;
                            verify_hex += String.Format("{0:x2}", b);
                        }

                        if (!MyUsb.VerifyBytes(addr,verify_hex))
                        {   
                            MyUsb.EraseSector(0xF800);
                            SetStatText4("",false);
                            return false;
                        }
                        
                        result = MyUsb.GetResults();
                        if ((result & 0xFF) != 1)
                        {
                            MyUsb.EraseSector(0xF800);
                            SetStatText4("",false);
                            MessageBox.Show(String.Format("Verify Failed at address: {0:x4}.", addr));
                            return false;
                        }
                        i += j;
                        addr += j;
                      }

                }//end if line it a data line
                SetStatText4("",false);
            }

            rom_checksum = MyUsb.GetCheckSum();
            rom_checksum = (ushort)((((rom_checksum << 8) & 0xFF00) | ((rom_checksum >> 8) & 0xFF)));

            if (ProgramCheckSum != rom_checksum)
            {
                //erase the flash
                MyUsb.EraseSector(0xF800);
                return false;
            }

            return true;
        }

            //program the devices
            bool bootloader_program(WinUSBDevice MyUsb)
            {
                // Sends each S1 record's data to the device in chunks of up to 8 bytes, written as
                // hex text. Lines other than S1 records are skipped. Chunks starting at 64000
                // (0xFA00) or above are not sent; that address is the top of the erased range. The
                // first refused write ends programming with false.
                string c;
                int count;
                int addr;
                string hexdata;

                string program_hex = null;

                ProgramCheckSum = 0;

                SetStatText3("", true);

                string[] buf = File.ReadAllLines(program_file);

                
                foreach (string u in buf)
                {
                    c = u.Substring(0, 2);

                    if (c.Equals("S1"))
                    {
                        // Same record parsing as in bootloader_verify.
                        count = Convert.ToInt32(u.Substring(2, 2), 16) - 3;
                        addr = Convert.ToInt32(u.Substring(4, 4), 16);
                        hexdata = u.Substring(8, count * 2);
                        Convert.ToInt32(u.Substring((count * 2) + 8, 2), 16);

                        // Example: a record with 19 data bytes at 0x9000 is sent as 8 bytes at
                        // 0x9000, 8 at 0x9008 and 3 at 0x9010.
                        for (int i = 0; i < count && addr < 64000; )
                        {


                            String temp = String.Format("0x{0:X4}", addr);
                            ProgramString.Clear();
                            ProgramString.AppendLine(temp);
                            this.Invoke(new MethodInvoker(PrintProgramStatus3));

                            //for each program request make 8 or less bytes write ts via programbytes
                            int j = Math.Min((count - i), 8);
                            int k = 0;
                            program_hex = null;
                            for (; k < j; k++)
                            {
                                byte b = (Convert.ToByte(hexdata.Substring((i + k) * 2, 2), 16));


                                ProgramCheckSum += b;
                                // {0:x2} gives two lower-case hex digits per byte, so 8 bytes make
                                // a 16-character string.
                                program_hex += String.Format("{0:x2}", b);
                            }

                            if (!MyUsb.ProgramBytes(addr, program_hex))
                            {
                                SetStatText3("", false);
                                return false; 
                            }

                            i += j;
                            addr += j;
                        }

                    }//end if line it a data line
                } //end encoding of file
                SetStatText3("",false);

               
                return true;
            }

            /// <summary>
            /// Opens the advanced panel and snapshots every field it can change, so Cancel can
            /// restore them. The snapshot is retaken each time the panel opens, so Cancel undoes
            /// only the current visit.
            /// </summary>
            private void btn_Advance_Click(object sender, EventArgs e)
            {
                Panel_Advanced.Visible = true;

                // Save setting for cancel
                old_LimpHomeVoltage = txbox_LimpHomeVoltage.Text;
                old_LimpHomeRatio = txbox_LimpHomeRatio.Text;
                lbl_PktName1.Text = CAN_PktNames[0];
                lbl_PktName2.Text = CAN_PktNames[1];
                lbl_PktName3.Text = CAN_PktNames[2];
                lbl_PktName4.Text = CAN_PktNames[3];
                lbl_PktName5.Text = CAN_PktNames[4];
                lbl_PktName6.Text = CAN_PktNames[5];

                // Log this value 
                old_CAN_PktIDMap[0] = textBox_CAN_ID1.Text;
                old_CAN_PktIDMap[1] = textBox_CAN_ID2.Text;
                old_CAN_PktIDMap[2] = textBox_CAN_ID3.Text;
                old_CAN_PktIDMap[3] = textBox_CAN_ID4.Text;
                old_CAN_PktIDMap[4] = textBox_CAN_ID5.Text;
                old_CAN_PktIDMap[5] = textBox_CAN_ID6.Text;

                old_CAN_Freq_Sel = (byte)comboBox_FreqSelect.SelectedIndex;
                old_Dialect = comboPktGroup.SelectedIndex;
            }

        /// <summary>
        /// Closes the panel and clamps the limp home values: voltage to 10 to 48, ratio to 0.50 to
        /// 1.80. A value that does not parse in the current culture reverts to the snapshot taken
        /// when the panel opened. Example: 60 becomes 48. CAN entries are kept as typed;
        /// shouldEnableOK disables this button while IDs repeat.
        /// </summary>
        private void btn_Advanced_ok_Click(object sender, EventArgs e)
            {
                Panel_Advanced.Visible = false;
                float fltValue;
                bool success = float.TryParse(txbox_LimpHomeVoltage.Text,out fltValue);
                if (success)
                {
                    if (fltValue > 48.0)
                        fltValue = (float)48.0;
                    if (fltValue < 10.0)
                        fltValue = (float)10.0;
                    txbox_LimpHomeVoltage.Text = fltValue.ToString();
                }
                else
                {
                    txbox_LimpHomeVoltage.Text = old_LimpHomeVoltage;
                }
                success = float.TryParse(txbox_LimpHomeRatio.Text, out fltValue);

                if (success)
                {
                    if (fltValue > (float)1.80)
                        fltValue = (float)1.80;
                    if (fltValue < (float)0.50)
                        fltValue = (float)0.50;
                    txbox_LimpHomeRatio.Text = fltValue.ToString();
                }
                else
                {
                    txbox_LimpHomeRatio.Text = old_LimpHomeRatio;
                }
            }

        private void txbox_LimpHomeVoltage_Leave(object sender, EventArgs e)
        {
            CheckLimpHomeVoltage();
        }

        private void txbox_LimpHomeRatio_Leave(object sender, EventArgs e)
        {
            CheckLimpHomeRatio();
        }

        /// <summary>
        /// Applies the same 10 to 48 voltage clamp as the OK button when the box loses focus or
        /// Enter is pressed. Text that does not parse reverts to old_LimpHomeVoltage.
        /// </summary>
        void CheckLimpHomeVoltage()
        {
            float fltValue;
            bool success = float.TryParse(txbox_LimpHomeVoltage.Text, out fltValue);
            if (success)
            {
                if (fltValue > (float)48.0)
                    fltValue = (float)48.0;
                else if (fltValue < (float)10.0)
                    fltValue = (float)10.0;
                txbox_LimpHomeVoltage.Text = fltValue.ToString();
            }
            else
            {
                txbox_LimpHomeVoltage.Text = old_LimpHomeVoltage;
            }

        }

        /// <summary>
        /// Sets every control to its default from DefaultSettings before a file is read, so keys
        /// the file lacks keep known values. The gear default 255 selects slider index 9, and the
        /// sleep default 30 selects index 3. A default that matches no list item raises
        /// InvalidValueError, just as a file value would.
        /// </summary>
        void SetDefaults()
        {
             // Prevent belt messages from popping up when setting initial states
            bool originalWarningState = beltCompatWarningShown;
            beltCompatWarningShown = true;
	        Set_Dropbox(AttachedDevice.GetDefaultCogValue(), CogTeeth_drop, "[CogTeethCount]");
	        Set_Dropbox(DefaultSettings[1], Crankteeth_drop, "[CrankTeethCount]");
	        // GearValue 
            for (int i = 0; i < GearValues.Length; i++)
	        {
                if ((Convert.ToInt16(DefaultSettings[3])) == GearValues[i])
		        {
			        GearTrackBar.Value = i;
		        }
            }
	        Set_Dropbox(DefaultSettings[2], Circumference_drop, "[WheelCircumference]");


	        Set_Dropbox(DefaultSettings[4],BasicCadenceHigh_drop,"[BasicCadenceHigh]");
	        Set_Dropbox(DefaultSettings[5],BasicCadenceMed_drop,"[BasicCadenceMed]");
	        Set_Dropbox(DefaultSettings[6],BasicCadenceLow_drop,"[BasicCadenceLow]");
	        // Sleep Value
            for (int i = 0; i < (SleepValues.Length); i++)
	        {
		        if ((Convert.ToInt16(DefaultSettings[7])) == SleepValues[i])
		        {
			        SleepTrackBar.Value = i;
		        }
            }
	        Set_Dropbox(DefaultSettings[8],MinCadence_drop,"[MinCadenceSetpoint]");
	        Set_Dropbox(DefaultSettings[9],MaxCadence_drop,"[MaxCadenceSetpoint]");
	        Set_Dropbox(DefaultSettings[10],LED_Brightness_drop,"[LEDBrightness]");
	        // [LimpHomeRatio] and [LimpHomeVoltage] must come after reading the firmware version
	        txbox_LimpHomeRatio.Text = DefaultSettings[11];
	        txbox_LimpHomeVoltage.Text = DefaultSettings[12];
	        // [CANFrequency] via [CAN_PktIDx] must come after reading the firmware version
	        comboBox_FreqSelect.SelectedItem = DefaultSettings[13];
	        textBox_CAN_ID1.Text = DefaultSettings[14];
	        textBox_CAN_ID2.Text = DefaultSettings[15];
	        textBox_CAN_ID3.Text = DefaultSettings[16];
	        textBox_CAN_ID4.Text = DefaultSettings[17];
	        textBox_CAN_ID5.Text = DefaultSettings[18];
	        textBox_CAN_ID6.Text = DefaultSettings[19];
	        comboPktGroup.Text = DefaultSettings[20];
            beltCompatWarningShown = originalWarningState;
        }

        /// <summary>
        /// Clamps the ratio to 0.50 to 1.50 when the box loses focus or Enter is pressed; the top
        /// is lower than the OK button's 1.80. Example: 1.7 becomes 1.5. Text that does not parse
        /// reverts to old_LimpHomeRatio.
        /// </summary>
        void CheckLimpHomeRatio()
        {
            float fltValue;
            bool success = float.TryParse(txbox_LimpHomeRatio.Text, out fltValue);

            if (success)
            {
                if (fltValue > (float)1.50)
                    fltValue = (float)1.50;
                else if (fltValue < (float)0.50)
                    fltValue = (float)0.50;
                txbox_LimpHomeRatio.Text = fltValue.ToString();
            }
            else
            {
                txbox_LimpHomeRatio.Text = old_LimpHomeRatio;
            }

        }

        private void txbox_LimpHomeRatio_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter runs the same check as leaving the box.
            if (e.KeyCode == Keys.Enter)
            {
                CheckLimpHomeRatio();
            }
        }
        /// <summary>
        /// Same Enter handling as the ratio box, for the voltage.
        /// </summary>
        private void txbox_LimpHomeVoltage_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CheckLimpHomeVoltage();
            }
        }

        /// <summary>
        /// Runs on a worker thread and only records what it finds in comport, AttachState and
        /// AttachedDevice; the completion handler on the UI thread acts on them. Each attempt first
        /// looks for a serial port with the device's description, then for a USB hub with the
        /// first-family bootloader's description. The first miss waits 5 s and tries again; the
        /// second shows a message.
        /// </summary>
        private void connect_backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            
            try
            {
                ManagementObjectSearcher serialSearch = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_SerialPort");
                // Look twice, giving the device time to enumerate in between
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    foreach (ManagementObject queryObj in serialSearch.Get())
                    {

                        if (Device.Equals(queryObj["Description"].ToString()))
                        {

                            // When several ports match, the last one listed wins.
                            comport = queryObj["DeviceID"].ToString();

                        }

                    }
                    if (comport.Equals("undefined"))
                    {

                        ManagementObjectSearcher HarmonySearch = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_USBHub");
                        AttachState = BootAppStates.unknown;

                        foreach (ManagementObject queryObj in HarmonySearch.Get())
                        {
                            if (BootLoader.Equals(queryObj["Description"].ToString()))
                            {
                                AttachState = BootAppStates.H10_bootloader;
                                AttachedDevice = new Harmony1p0Type();
                                return;
                            }
                        }

                        if (AttachState == BootAppStates.unknown)
                        {
                            if (attempt == 0)
                            {
                                System.Threading.Thread.Sleep(5000);
                            }
                            else
                            {
                                MessageBox.Show("Unable to find calrefen Automatic Device. Please make sure it is attached correctly");
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A serial match ends the search. The state stays Serial_unknown until the
                        // completion handler reads the firmware version.
                        AttachState = BootAppStates.Serial_unknown;
                        return;
                    }
                }
            }
            catch (ManagementException err)
            {
                // A WMI failure leaves comport and AttachState as they were when it was thrown.
                // The completion handler then only reloads the cog list, and only for an already
                // known device.
                System.Windows.Forms.MessageBox.Show("An error occurred while querying for Serial WMI data: " + err.Message);
            }

            return;

        }
        /**
         * Try to identify whether the 2.0 bootloader answers on the open serial port
         * @return 
         *      true    - Port established with the bootloader
         *      false   - Port not reading recognized bootloader
         */
        private bool isBootLoader2()
        {
            // Sends the byte 0x30 twice and collects whatever arrives for up to 500 ms. It
            // succeeds as soon as the text contains "Version:", whitespace and a digit.digit.digit
            // number. A silent port, a different answer or any exception gives false, which the
            // caller treats as the application running.
            Byte[] boot2_command = new Byte[2];
            boot2_command[0] = (Byte)0x30;
            Regex bootloader_response_regex;
            string input;
            DateTime timeout;
            Match match;


            try
            {
                // Setup match
                bootloader_response_regex = new Regex(@"Version:\s\d\.\d\.\d");
                _serialPort.Write(boot2_command, 0, 1);
                _serialPort.Write(boot2_command, 0, 1);


                // Empty Buffer
                input = string.Empty;
                // Setup the timeout to read
                timeout = DateTime.Now.AddMilliseconds(500);
                do
                {
                    input += _serialPort.ReadExisting();
                    match = bootloader_response_regex.Match(input);
                }
                while ((DateTime.Now < timeout) && !match.Success);
                return match.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on the UI thread after discovery. With a serial port, it opens it at 9600 baud, 8
        /// data bits, no parity and one stop bit, then tells the second-family bootloader apart
        /// from a running application. For an application, it reads the firmware version to pick
        /// the family, CAN support and version text, then offers Proceed, Load and Update. If only
        /// the first-family bootloader was found, only Update is offered.
        /// </summary>
        private void connect_backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
  
            if (!(comport.Equals("undefined")))
            {
                Byte[] command_value = new Byte[11];
                // have a port, let's talk
                _serialPort = new SerialPort();
                _serialPort.PortName = comport;
                _serialPort.BaudRate = 9600;
                _serialPort.Parity = Parity.None;
                _serialPort.DataBits = 8;
                _serialPort.StopBits = StopBits.One;
                _serialPort.Handshake = Handshake.None;
                _serialPort.ReadTimeout = 500;
                _serialPort.WriteTimeout = 500;

                if (Port_Open(_serialPort))
                {
                    if (isBootLoader2() == false) 
                    {
                        string display_text = "";

                        AttachCable_btn.Visible = false;
                        SplashVersion.Visible = false;
                        SplashInfo.Visible = true;
                        SplashInfo.Text = "\r\n\r\nCommunications Established...";

                        // Bytes left over from the bootloader probe are dropped before the first
                        // read.
                        _serialPort.DiscardInBuffer();
                        command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version, 2);
                        FirmwareVersion = (UInt16)(command_value[5] << 8 | command_value[6]);

                        // Version 0 and anything up to 0x104 are treated as first-family
                        // application firmware. Versions from 1 to 0x104 are raised by one major
                        // version for display and for all later tests: 0x0103 becomes 0x0203 and
                        // shows as 2.3.
                        if (FirmwareVersion == 0x00)
                        {
                            AttachState = BootAppStates.H10_application;
                            AttachedDevice = new Harmony1p0Type();
                        }
                        else if(FirmwareVersion <= 0x104)
                        {
                            AttachState = BootAppStates.H10_application;
                            AttachedDevice = new Harmony1p0Type();
                            command_value[5]++;
                            FirmwareVersion += 0x100;
                        }

                        display_text = command_value[5].ToString() + "." + command_value[6].ToString();


                        // 0x204 is first family. An error from its extended version read is
                        // cleared and the extension taken as 0, so that read alone does not end
                        // the connection.
                        if (FirmwareVersion == 0x204)
                        {
                            AttachState = BootAppStates.H10_application;
                            AttachedDevice = new Harmony1p0Type();
                            GlobalErrors = "";
                            command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version_ext, 2);
                            FirmwareVersionExtended = (UInt16)(command_value[5] << 8 | command_value[6]);
                            if (GlobalErrors != "")
                            {
                                FirmwareVersionExtended = 0x00;
                                GlobalErrors = "";
                            }

                        }
                        // Versions 0x205 to 0x3FF read the version again for display, plus the
                        // extension and the CAN firmware version and extension. CAN is available
                        // when either CAN value is nonzero. Example: CAN 0x0102 with extension
                        // 0x0304 shows as 1.2.3.4.
                        if ((FirmwareVersion >= 0x205) && (FirmwareVersion < 0x400))
                        {
                            AttachState = BootAppStates.H10_application;
                            AttachedDevice = new Harmony1p0Type();
                            command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version, 2);

                            display_text = command_value[5].ToString() + "." + command_value[6].ToString();

                            command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version_ext, 2);
                            FirmwareVersionExtended = (UInt16)(command_value[5] << 8 | command_value[6]);

                            command_value = HarmonyBaseType.IssueRead(DeviceData.can_fw_version, 2);
                            CAN_FirmwareVersion = (UInt16)(command_value[5] << 8 | command_value[6]);
                            command_value = HarmonyBaseType.IssueRead(DeviceData.can_fw_version_ext, 2);
                            CAN_FirmwareVersionExtended = (UInt16)(command_value[5] << 8 | command_value[6]);
                            Can_Available = (CAN_FirmwareVersion + CAN_FirmwareVersionExtended) > 0;
                            textBoxCANVersion.Text = (Can_Available == true) ? "CAN Firmware Version: " + (CAN_FirmwareVersion >> 8).ToString()
                                + "." + (byte)(CAN_FirmwareVersion & 0xFF) + "." + (CAN_FirmwareVersionExtended >> 8).ToString() + "."
                                + (byte)(CAN_FirmwareVersionExtended & 0xFF) : "";
                        }

                        else if (FirmwareVersion >= 0x400)
                        {
                            AttachState = BootAppStates.H20_application;
                            AttachedDevice = new Harmony2p0Type();

                            command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version, 2);


                            display_text = command_value[5].ToString() + "." + command_value[6].ToString();
    
                            command_value = HarmonyBaseType.IssueRead(DeviceData.firmware_version_ext, 2);
                            FirmwareVersionExtended = (UInt16)(command_value[5] << 8 | command_value[6]);

                            // Assume CAN is always present 
                            Can_Available = true;
                            textBoxCANVersion.Text = "CAN Enabled";
                        }



                        if (FirmwareVersionExtended > 0)
                        {
                            int temp = (FirmwareVersionExtended >> 8) & 0xFF;
                            display_text += ("." + temp.ToString());
                            temp = FirmwareVersionExtended & 0xFF;
                            display_text += (temp > 0 ?  "." + temp.ToString(): "");
                        }

                        {
                            // Version and extension are packed into one number and compared with
                            // 0x020C0008, meaning version 2.12 with extension 0x0008 or later. So
                            // 2.12 with extension 0x0007 is refused, while 2.13 with any extension
                            // is allowed.
                            UInt64 full_version = (UInt64)(FirmwareVersion << 16) | FirmwareVersionExtended;
                            allowBeltCompatibility = full_version >= 0x020C0008;
                            AttachedDevice.isBeltCompatible = allowBeltCompatibility;
                        }
                        AttachedDevice.SetVersionInfo(FirmwareVersion, FirmwareVersionExtended);
                        AttachedDevice.SetCANVersionInfo(CAN_FirmwareVersion, CAN_FirmwareVersionExtended);

                        SetItemVisiblity(AttachedDevice);
                        GEMPanel.Visible = AttachedDevice.GetGEMVisibility();
                        lbl_Gear_Emulation.Text = "";

                        SplashInfo.Text += "\r\n\r\ncalrefen Automatic Firmware Version: " + display_text;
                        if (Can_Available == false)
                        {
                            groupAdvancedBox2.Visible = false;
                        }
                        else
                        {
                            groupAdvancedBox2.Visible = true;
                        }
                        Proceed_btn.Visible = true;
                        Load_btn.Visible = true;
                        Update_btn.Visible = true;
                        DisplayErrors();
                    }
                    else
                    {
                        AttachState = BootAppStates.H20_bootloader;
                        AttachedDevice = new Harmony2p0Type();
                        AttachCable_btn.Visible = false;
                        SplashVersion.Visible = false;
                        SplashInfo.Visible = true;
                        SplashInfo.Text = "\r\n\r\nConnected to calrefen Automatic 2.0 Bootloader...";
                        SplashInfo.Text += "\r\n\r\nNo calrefen Automatic Firmware Found...";
                       
                        Update_btn.Visible = true;
                    }

                }


            }
            else if (AttachState == BootAppStates.H10_bootloader)
            {
                AttachCable_btn.Visible = false;
                SplashVersion.Visible = false;
                SplashInfo.Visible = true;
                SplashInfo.Text = "\r\n\r\nCommunications Established...";
                SplashInfo.Text += "\r\n\r\nNo calrefen Automatic Firmware Found...";
                                    Update_btn.Visible = true;
            }

            // Runs on every outcome and reloads the cog list for whichever family was found,
            // including the bootloader-only cases.
            if (AttachedDevice != null) AttachedDevice.LoadCogDropbox(CogTeeth_drop);
        }

        /// <summary>
        /// Filters typing in the CAN ID boxes. At four or more characters, only '.' and backspace
        /// pass the first test, and an empty box refuses both. Below four characters, anything that
        /// is not a number character, backspace or a to f in either case is refused. Example: in a
        /// box holding "2A", '5' and 'c' are accepted and 'g' is refused. MaxLength 3 stops typing
        /// sooner.
        /// </summary>
        private void textBox_CAN_ID_KeyPress(object sender, KeyPressEventArgs e)
        {
            String str;

            str = ((TextBox)sender).Text;

            // allow backspace/delete for this keypress
            bool mod_character = (e.KeyChar == '.') || (e.KeyChar == (char)8);

            // Check for four hex digits
            e.Handled = (str.Length >= 4) && !mod_character;

            // Don't allow leading spaces
            e.Handled |= (String.IsNullOrEmpty(str)) && mod_character;

            e.Handled = (e.Handled == true) ? true : ((str.Length < 4) && (!char.IsNumber(e.KeyChar)) && (e.KeyChar != (char)8)
                    && !(((e.KeyChar >= 'a') && (e.KeyChar <= 'f')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'F'))));

        }

        /// <summary>
        /// Undoes changes made since btn_Advance_Click took its snapshot, then hides the panel.
        /// Setting the dialect index runs its SelectedIndexChanged handler, which shows or hides
        /// the ID boxes to match.
        /// </summary>
        private void btn_Advanced_Cancel_Click(object sender, EventArgs e)
        {
            // CAN fields are restored only when they could have been edited: CAN present.
            if (Can_Available == true)
            {
                textBox_CAN_ID1.Text = old_CAN_PktIDMap[0];
                textBox_CAN_ID2.Text = old_CAN_PktIDMap[1];
                textBox_CAN_ID3.Text = old_CAN_PktIDMap[2];
                textBox_CAN_ID4.Text = old_CAN_PktIDMap[3];
                textBox_CAN_ID5.Text = old_CAN_PktIDMap[4];
                textBox_CAN_ID6.Text = old_CAN_PktIDMap[5];
                comboBox_FreqSelect.SelectedIndex = old_CAN_Freq_Sel;
                comboPktGroup.SelectedIndex = old_Dialect;

            }
            txbox_LimpHomeVoltage.Text = old_LimpHomeVoltage;
            txbox_LimpHomeRatio.Text = old_LimpHomeRatio;

            Panel_Advanced.Visible = false;


        }


        private void textBox_CAN_ID1_Validated(object sender, EventArgs e)
        {
            // Hex digits only, in either case as the hub's IDs are shown in lower case. The empty
            // string matches, so an empty box clears the error.
            string pattern = @"^[0-9A-Fa-f]*$";
            Match m = Regex.Match(textBox_CAN_ID1.Text, pattern);
            if (m.Success == false)
            {
                errorProvider1.SetError(textBox_CAN_ID1, "Only hex digits may be entered here");
            }
            else
            {
                errorProvider1.SetError(textBox_CAN_ID1, String.Empty);
            }

        }

        /// <summary>
        /// For dialect 0 only, shows the hex hint and the first, second, fourth and fifth labels
        /// and ID boxes. The third and sixth stay as the designer left them.
        /// </summary>
        private void comboPktGroup_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Prevent an initial wipe
            if (comboPktGroup.Enabled == false)
                return;

            label12.Visible = comboPktGroup.SelectedIndex == CONST_DIALECT_FTI;
            lbl_PktName1.Visible = lbl_PktName2.Visible = lbl_PktName4.Visible = lbl_PktName5.Visible = comboPktGroup.SelectedIndex == CONST_DIALECT_FTI;
            textBox_CAN_ID1.Visible = textBox_CAN_ID2.Visible = textBox_CAN_ID4.Visible = textBox_CAN_ID5.Visible = comboPktGroup.SelectedIndex == CONST_DIALECT_FTI;

        }

        /// <summary>
        /// Runs on every change to any of the six ID boxes. Comparison uses the exact text, so
        /// "250" and "0250" count as different. Example: 250, 251, 300, 250 gives one repeat and
        /// disables OK until one of them changes.
        /// </summary>
        private void shouldEnableOK(object sender, EventArgs e)
        {
            /* Disable the OK button if any two of the first four CAN ids share the same value */
            byte CAN_ID_Repeat = 0;

            CAN_ID_Repeat += (textBox_CAN_ID1.Text.Equals(textBox_CAN_ID2.Text)) ? (byte)1 : (byte)0;
            CAN_ID_Repeat += (textBox_CAN_ID1.Text.Equals(textBox_CAN_ID3.Text)) ? (byte)1 : (byte)0;
            CAN_ID_Repeat += (textBox_CAN_ID1.Text.Equals(textBox_CAN_ID4.Text)) ? (byte)1 : (byte)0;
            CAN_ID_Repeat += (textBox_CAN_ID2.Text.Equals(textBox_CAN_ID3.Text)) ? (byte)1 : (byte)0;
            CAN_ID_Repeat += (textBox_CAN_ID2.Text.Equals(textBox_CAN_ID4.Text)) ? (byte)1 : (byte)0;
            CAN_ID_Repeat += (textBox_CAN_ID3.Text.Equals(textBox_CAN_ID4.Text)) ? (byte)1 : (byte)0;
            btn_Advanced_Ok.Enabled = CAN_ID_Repeat == 0;
        }

        /// <summary>
        /// Returns -1 when the user cancels or the file has more than 36 lines; otherwise it
        /// applies the file and returns 0. Defaults are set first, then each "[Key]=value" line
        /// overwrites its control. Unknown keys are ignored, a repeated key keeps its last value,
        /// and text after a second '=' is dropped. The path is cleared at the end, so every call
        /// prompts again.
        /// </summary>
        private int LoadSetUpFromFile()
        {
            bool old_beltCompatWarningShown;
	        int slp_iter;
	        
            string startPath = System.Windows.Forms.Application.StartupPath + "\\configs\\";
            openFileDialog1.InitialDirectory = startPath;

            if (cfg_file == null)
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    cfg_file = openFileDialog1.FileName;
                    string[] input_config_loaded = File.ReadAllLines(openFileDialog1.FileName);
                    GlobalErrors = "";
                    // The line count is checked on this first read; the lines applied below come
                    // from a second read of the same path.
                    if (input_config_loaded.Count() > 36)
                    {
                        MessageBox.Show("The file you selected is NOT valid!");
                        cfg_file = null; // Reset
                        return -1;
                    }
                }
                else
                {

                    return -1;
                }
            }
            
            SetDefaults();

            // Prevent belt messages from popping up when setting initial states
            old_beltCompatWarningShown = beltCompatWarningShown;
            beltCompatWarningShown = true;
            string[] data_array = File.ReadAllLines(cfg_file);

            GlobalErrors = "";
            string[] trim_storage;


            foreach (string s in data_array)
            {
                trim_storage = s.Split('=');
                if (trim_storage[0].Equals("[CogTeethCount]"))
                {
                    // Unlike the other lists, the cog text is translated by the device helper
                    // before matching.
                    Set_Dropbox(AttachedDevice.ParseCogValue(trim_storage[1]), CogTeeth_drop, "[CogTeethCount]");
                }
                else if (trim_storage[0].Equals("[CrankTeethCount]"))
                {
                    Set_Dropbox(trim_storage[1], Crankteeth_drop, "[CrankTeethCount]");
                }
                else if (trim_storage[0].Equals("[GearValue]"))
                {
                    AttachedDevice.ParseGEMData(trim_storage[1], GearTrackBar);
                }
                else if (trim_storage[0].Equals("[WheelCircumference]"))
                {
                    Set_Dropbox(trim_storage[1], Circumference_drop, "[WheelCircumference]");
                }
                else if (trim_storage[0].Equals("[BasicCadenceHigh]"))
                {
                    Set_Dropbox(trim_storage[1], BasicCadenceHigh_drop, "[BasicCadenceHigh]");
                }
                else if (trim_storage[0].Equals("[BasicCadenceMed]"))
                {
                    Set_Dropbox(trim_storage[1], BasicCadenceMed_drop, "[BasicCadenceMed]");
                }
                else if (trim_storage[0].Equals("[BasicCadenceLow]"))
                {
                    Set_Dropbox(trim_storage[1], BasicCadenceLow_drop, "[BasicCadenceLow]");
                }
                else if (trim_storage[0].Equals("[SleepValue]"))
                {
                    for (slp_iter = 0; slp_iter < (SleepValues.Length); slp_iter++)
                    {
                        // Convert.ToInt16 needs a plain integer. The slider moves only if the
                        // value is one of SleepValues.
                        if ((Convert.ToInt16(trim_storage[1])) == SleepValues[slp_iter])
                        {
                            SleepTrackBar.Value = slp_iter;
                        }
                    }
                }
                else if (trim_storage[0].Equals("[MinCadenceSetpoint]"))
                {
                    Set_Dropbox(trim_storage[1], MinCadence_drop, "[MinCadenceSetpoint]");
                }
                else if (trim_storage[0].Equals("[MaxCadenceSetpoint]"))
                {
                    Set_Dropbox(trim_storage[1], MaxCadence_drop, "[MaxCadenceSetpoint]");
                }
                else if (trim_storage[0].Equals("[LEDBrightness]"))
                {
                    Set_Dropbox(trim_storage[1], LED_Brightness_drop, "[LEDBrightness]");
                }
                else if (trim_storage[0].Equals("[LimpHomeRatio]"))
                {
                    // Files hold '.', which is converted to the current separator: "0.9" becomes
                    // "0,9" where ',' is the separator. Values are not clamped here; the limp home
                    // checks run only from the advanced panel.
                    txbox_LimpHomeRatio.Text = (DecimalSeparator == ",") ? trim_storage[1].Replace(".", ",") : trim_storage[1].Replace(",", ".");
                    
                }
                else if (trim_storage[0].Equals("[LimpHomeVoltage]"))
                {
                    txbox_LimpHomeVoltage.Text = (DecimalSeparator == ",") ? trim_storage[1].Replace(".", ",") : trim_storage[1].Replace(",", ".");
                }
                else if (trim_storage[0].Equals("[CANFrequency]"))
                {
                    comboBox_FreqSelect.SelectedItem = trim_storage[1];
                }
                else if (trim_storage[0].Equals("[CAN_PktID1]"))
                {
                    textBox_CAN_ID1.Text = trim_storage[1];
                }

                else if (trim_storage[0].Equals("[CAN_PktID2]"))
                {
                    textBox_CAN_ID2.Text = trim_storage[1];
                }

                else if (trim_storage[0].Equals("[CAN_PktID3]"))
                {
                    textBox_CAN_ID3.Text = trim_storage[1];
                }

                else if (trim_storage[0].Equals("[CAN_PktID4]"))
                {
                    textBox_CAN_ID4.Text = trim_storage[1];
                }

                else if (trim_storage[0].Equals("[CAN_PktID5]"))
                {
                    textBox_CAN_ID5.Text = trim_storage[1];
                }
                else if (trim_storage[0].Equals("[CAN_PktID6]"))
                {
                    textBox_CAN_ID6.Text = trim_storage[1];
                }
                else if (trim_storage[0].Equals("[Can Dialect]"))
                {
                     comboPktGroup.Text = trim_storage[1];
                }
                
            }

            beltCompatWarningShown = old_beltCompatWarningShown;

            cfg_file = null; // Reset
            return 0;
        }


        private delegate void SetTextCallback2(string text, bool makeVisible);

        /// <summary>
        /// The flashing workers call this with true when a stage starts and false when it ends, so
        /// the stage's address box is visible only while the stage runs. The text argument is "" in
        /// every call.
        /// </summary>
        private void SetStatText2(string text, bool makeVisible)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                SetTextCallback2 d = new SetTextCallback2(SetStatText2);
                this.Invoke(d, new object[] { text,makeVisible });
            }
            else
            {
                textStat2.Text = text;
                textStat2.Visible = makeVisible;
            }
        }
        private delegate void SetTextCallback3(string text, bool makeVisible);

        /// <summary>
        /// Same as SetStatText2, for the programming stage's box.
        /// </summary>
        private void SetStatText3(string text, bool makeVisible)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                SetTextCallback3 d = new SetTextCallback3(SetStatText3);
                this.Invoke(d, new object[] { text, makeVisible });
            }
            else
            {
                textStat3.Text = text;
                textStat3.Visible = makeVisible;
            }
        }
        private delegate void SetTextCallback4(string text, bool makeVisible);

        /// <summary>
        /// Same as SetStatText2, for the verify stage's box.
        /// </summary>
        private void SetStatText4(string text, bool makeVisible)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                SetTextCallback4 d = new SetTextCallback4(SetStatText4);
                this.Invoke(d, new object[] { text, makeVisible });
            }
            else
            {
                textStat4.Text = text;
                textStat4.Visible = makeVisible;
            }
        }

        /// <summary>
        /// Lets the device helper react to every cog selection, including ones made from code.
        /// Before a device is known, the change is ignored.
        /// </summary>
        private void CogTeeth_drop_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AttachedDevice != null) AttachedDevice.ChangedCogDropbox(CogTeeth_drop);
        }

        /// <summary>
        /// Callback handed to the YMODEM sender. It runs on the worker thread, so the message is
        /// shown in the first side box through Invoke.
        /// </summary>
        private void YmodemStatusUpdate(string msgstring)
        {
            ProgramString.Clear();
            ProgramString.AppendLine(msgstring);
            this.Invoke(new MethodInvoker(PrintProgramStatus2));
        }

        /// <summary>
        /// Sends the chosen .bin file to the second-family bootloader on comport by YMODEM. The
        /// opening step only prints status. The sender's return value goes straight into
        /// flash_error for the completion handler, with 0 meaning success.
        /// </summary>
        private void YmodemWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            QualeNo.Send_File YmodemTransmitter = new QualeNo.Send_File(); 
            QualeNo.YmodemUpdateCallbackType TransmitCallback = new QualeNo.YmodemUpdateCallbackType(YmodemStatusUpdate);

            ProgramStatus.Clear();
            ProgramString.Clear();

            ProgramStatus.Append("calrefen Automatic firmware programming started. \r\nDo NOT disconnect USB cable until completed.\r\n");

            ProgramStatus.Append("\r\nOpening Device................   ");
            this.Invoke(new MethodInvoker(PrintProgramStatus));
            System.Threading.Thread.Sleep(100);
                ProgramStatus.Append(" Done");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                System.Threading.Thread.Sleep(100);

                ProgramStatus.Append("\r\nSending...........................   ");
                this.Invoke(new MethodInvoker(PrintProgramStatus));
                SetStatText2("", true);

                flash_error = YmodemTransmitter.send_ymodem(program_file, comport, TransmitCallback);
                SetStatText2("", false);

                ProgramString.Clear();
                System.Threading.Thread.Sleep(100);
                if (flash_error == 0)
                {
                    ProgramStatus.Append(" Done");
                }
                else
                {
                    ProgramStatus.Append(" Error");
                }

             this.Invoke(new MethodInvoker(PrintProgramStatus));
        }
        /// <summary>
        /// 1000 is reported as a file larger than the device's memory, and any other nonzero code
        /// is shown as a number. The splash then returns to the attach step.
        /// </summary>
        private void YmodemWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if (flash_error == 0)
            {
                MessageBox.Show("Programming Successful");
            }
            else if (flash_error == 1000)
            {
                MessageBox.Show("File size exceeds ROM size");
            }
            else
            {
                MessageBox.Show("USB Serial error (" + flash_error +")");
            }
            Proceed_btn.Visible = false;
            Load_btn.Visible = false;
            Update_btn.Visible = false;
            AttachCable_btn.Visible = true;
            SplashVersion.Visible = true;
            SplashInfo.Visible = false;
            SplashInfo.TextAlign = HorizontalAlignment.Center;

        }

    }
}
