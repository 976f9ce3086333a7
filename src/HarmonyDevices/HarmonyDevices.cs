/*
 * Model classes that read and write a Harmony unit over the shared serial port and fill the form's
 * controls from what it holds. HarmonyBaseType keeps the firmware version state and the static
 * framing routines: IssueRead sends a five-byte header and returns the reply with the data
 * starting at index 5, and each IssueWrite frames its data, writes it, then reads the same offset
 * back. Harmony1p0Type encodes a rear cog as a number with bit 7 marking a belt-compatible choice.
 * Harmony2p0Type uses plain numbers and also reads and writes back the part and serial numbers.
 * SetVersionInfo should run before the version-dependent checks, which read linearVersion and the
 * version fields.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HarmonyDevices
{
    abstract class HarmonyBaseType
    {
        /// <summary>
        /// The high byte holds the major part and the low byte the minor part; GetVersionString and
        /// ChangedCogDropbox split it this way.
        /// </summary>
        protected ushort firmwareVersion;
        protected ushort firmwareVersionExtended;
        protected ushort CANfirmwareVersion;
        protected ushort CANfirmwareVersionExtended;

        //combined firmware version that can be easily used to test greater than
        protected UInt32 linearVersion;

        /// <summary>
        /// The last cog text the user was allowed to keep; ChangedCogDropbox restores it when a
        /// selection is rejected. Each derived constructor replaces this placeholder with its
        /// default.
        /// </summary>
        protected string prevRearCog = "abstract";
        /// <summary>
        /// A slider position is an index into this array, so the slider range is 0 to 9 and
        /// position 9 carries 0xFF.
        /// </summary>
        public int[] GEMValues = new int[] { 5, 6, 7, 8, 9, 10, 12, 14, 16, 0xFF };
        /// <summary>
        /// Read only by Harmony1p0Type.ChangedCogDropbox, where it decides between a one-time
        /// warning and rejecting a belt selection.
        /// </summary>
        public Boolean isBeltCompatible;

        /// <summary>
        /// Per-model hooks, overridden by Harmony1p0Type and Harmony2p0Type.
        /// </summary>
        public abstract void LoadCogDropbox(ComboBox thisDropBox);
        public abstract void ChangedCogDropbox(ComboBox thisDropBox);
        public abstract void SetCogDropbox(ComboBox thisDropBox, byte newSelection, Boolean supressWarnings = false);
        public abstract string ParseCogValue(string inString);
        public abstract byte GetSelectedCogByte(ComboBox thisDropBox);
        public abstract string GetDefaultCogValue();
        public abstract void GetOtherData();
        public abstract void SendOtherData();
        public abstract void SetHarmonyLogoVisibility(PictureBox theLogo);
        public abstract void SetHSyncLogoVisibility(PictureBox theLogo);
        public abstract bool GetCANversionVisibility();
        public abstract bool GetGEMVisibility();
        public abstract void GetGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl);
        public abstract void SendGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl);
        public abstract void ParseGEMData(string newData, EConTech.Windows.MACUI.MACTrackBar theSlideControl);
        public abstract string GetGEMString(EConTech.Windows.MACUI.MACTrackBar theSlideControl);



        public void SetVersionInfo(ushort newFW, ushort newFWX)
        {
            this.firmwareVersion = newFW;
            this.firmwareVersionExtended = newFWX;
            // The uint cast keeps a major byte of 0x80 or more from turning the shifted value
            // negative.
            this.linearVersion = ((uint)this.firmwareVersion << 16) + this.firmwareVersionExtended;
        }

        public void SetCANVersionInfo(ushort newCANFW, ushort newCANFWX)
        {
            this.CANfirmwareVersion = newCANFW;
            this.CANfirmwareVersionExtended = newCANFWX;
        }

        public string GetVersionString()
        {
            int fwMajor = (this.firmwareVersion >> 8) & 0x00FF;
            int fwMinor = this.firmwareVersion & 0x00FF;
            int fwExtMajor = (this.firmwareVersionExtended >> 8) & 0x00FF;
            int fwExtMinor = this.firmwareVersionExtended & 0x00FF;

            return fwMajor + "." + fwMinor + "." + fwExtMajor + "." + fwExtMinor;
        }

        /// <summary>
        /// Calculate the header checksum of the command packet. Return the packet with the checksum set. 
        /// </summary>
        /// <param name="command">the command packet</param>
        /// <returns></returns>
        private static byte[] SetHeaderChecksum(byte[] command)
        {
            // Bytes 0 to 3 are added with end-around carry, so any carry past eight bits is folded
            // back into the sum. The result goes into byte 4, and the same array is returned. For
            // {0x02,0x52,0x40,0x01} the steps are 0x54, 0x94, 0x95, which matches the 0x95 in
            // IssueRead's template.
            int check = 0;                         // Used to add up all of the data packet bytes
            check = command[0] + command[1];
            check += (check >> 8);
            check += command[2];
            check += (check >> 8);
            check += command[3];
            check += (check >> 8);
            command[4] = Convert.ToByte(check);	            // Calculate the checksum from the 4 bytes
            return command;
        }


        /// <summary>
        /// Records a failed exchange the way SendData records a failed 0x83 write, so the form's
        /// DisplayErrors reports the lost connection.
        /// </summary>
        private static void AddSerialError(string action, HarmonyInterface.Harmony.DeviceData command_offset, Exception exp)
        {
            // The message is appended rather than assigned, so several failures in one operation
            // all appear in the report.
            HarmonyInterface.Harmony.GlobalErrors += "There was a problem with the Serial " + action + " on Offset: 0x"
                + ((byte)command_offset).ToString("X") + "\n" + exp.Message;
        }


        // Declare a static function to read from the Harmony
        public static byte[] IssueRead(HarmonyInterface.Harmony.DeviceData command_offset, byte result_length)
        {
            // The frame is a start byte, a command byte (0x52 here, 0x57 in IssueWrite), the
            // offset, the length and the header checksum.
            byte[] command = new byte[] { 0x02, 0x52, 0x40, 0x01, 0x95 };              // Create a byte string to be sent
            // Callers take the data from index 5 on. The reply is therefore read as five leading
            // bytes, result_length data bytes and one trailing byte, and the four spare bytes stay
            // zero.
            byte[] buffer = new byte[10 + result_length];              // Create a buffer, equal to the length of the response plus 10

            // The offset travels as one byte, so each DeviceData value used here must fit in 0 to
            // 255.
            command[2] = (byte)command_offset;                               //The address to read from
            command[3] = result_length;                                      // How many bytes to read
            // A failure is added to GlobalErrors, and the caller gets the buffer with unread
            // positions still zero.
            try
            {
                command = SetHeaderChecksum(command);       // set the checksum
                HarmonyInterface.Harmony._serialPort.Write(command, 0, command.Length);   // Write to The  serial port
                // This fixed pause comes before reading; the loop below still waits for a slower
                // reply, up to the read timeout.
                System.Threading.Thread.Sleep(50);
                // Read returns what has arrived so far, so it is called until the whole reply is
                // in; a reply that stops short ends in the port's read timeout.
                for (int read = 0; read < result_length + 6; )
                    read += HarmonyInterface.Harmony._serialPort.Read(buffer, read, result_length + 6 - read);  //Read from the serial port
            }
            catch (Exception Exp)
            {
                AddSerialError("read", command_offset, Exp);
            }
            return buffer;    // Return the result.
        }


        // Declare a static function to write to the Harmony - 1 byte
        public static void IssueWrite(HarmonyInterface.Harmony.DeviceData command_offset, byte data)
        {
            // The frame is five header bytes, the data byte and a checksum byte. Only seven of the
            // eight bytes are written.
            byte[] command = new byte[] { 0x02, 0x57, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00 };   // First we create a byte string to be sent

            command[2] = (byte)command_offset;// set the command offset. 
            // The header checksum covers only bytes 0 to 3, so it can be set before the data is
            // placed.
            command = SetHeaderChecksum(command);   // calculate the header checksum, 
            command[5] = data;                      // The data to be sent is in the 5th position.  
            // The one-byte checksum that the multi-byte IssueWrite would compute equals the byte
            // itself, so the second copy serves as the data checksum.
            command[6] = data;                      // The data must be sent twice

            try
            {
                HarmonyInterface.Harmony._serialPort.Write(command, 0, 7);   // Write to The  serial port.  There are seven data bytes
                System.Threading.Thread.Sleep(50);
            }
            catch (Exception Exp)
            {
                AddSerialError("write", command_offset, Exp);
                // Returning here skips the readback, so a failed write adds only one entry to
                // GlobalErrors.
                return;
            }
            // The readback runs through IssueRead, so a failed exchange here is also recorded in
            // GlobalErrors.
            IssueRead(command_offset, 1);     // Read the data we have just written
        }


        // Declare a static function to write to the Harmony - Multiple bytes
        public static void IssueWrite(HarmonyInterface.Harmony.DeviceData command_offset, byte[] data)
        {
            // data must be at most 255 bytes, because byte 3 carries the length in one byte.
            int length = data.Length;           // set the number of bytes to send
            int check = 0;                     // integer to do checksum

            // The frame is five header bytes, the data and one checksum byte (6 + length); the
            // other two bytes are never sent.
            byte[] command = new byte[8 + length];		// Command

            command[0] = 0x02;
            command[1] = 0x57;			// Write command
            command[2] = (byte)command_offset;		// Command offset
            command[3] = (byte)length;		// Command length
            command = SetHeaderChecksum(command);

            // The data checksum is an end-around-carry sum kept within one byte. For {0xF0,0x20}:
            // 0xF0, then 0xF0+0x20=0x110, the carry brings it to 0x111, and masking gives 0x11.
            // The mask keeps check at or below 255 for Convert.ToByte.
            for (int i = 0; i < length; i++)	// Add up all the bytes in the command and calculate checksum
            {
                command[5 + i] = data[i];
                check += data[i];
                check += (check >> 8);
                check &= 0xFF;
            }
            command[5 + length] = Convert.ToByte(check);

            try
            {
                // Write to The  serial port.  There are as many data bytes as indicated by the length
                HarmonyInterface.Harmony._serialPort.Write(command, 0, 6 + length);
                System.Threading.Thread.Sleep(50);
            }
            catch (Exception Exp)
            {
                AddSerialError("write", command_offset, Exp);
                return;
            }



            //### CHECK WRITE ####
            IssueRead(command_offset, (byte)length);       // Read the result we have just written

        }


        /// <summary>
        /// File.AppendAllLines creates the file if it is missing and otherwise adds to its end.
        /// Overrides call this first, so these two lines come before any model-specific lines.
        /// </summary>
        public virtual void WriteDataToFile(string path)
        {
            int i = 0;
            string[] lines = new string[10];
            lines[i++] = "[HarmonyDesktop]=3.0";
            lines[i++] = "[FirmwareVersion]=" + GetVersionString();
            string[] toWrite = new string[i];
            // Only the i filled entries are copied, so the unused nulls in lines are not written.
            Array.Copy(lines, 0, toWrite, 0, toWrite.LongLength);
            System.IO.File.AppendAllLines(path, toWrite);
        }



    }

    /// <summary>
    /// Cog texts read "NN Chain Only" or "NN Belt Compatible", and the device byte sets bit 7 for
    /// the belt form.
    /// </summary>
    class Harmony1p0Type : HarmonyBaseType
    {
        /// <summary>
        /// Ensures the belt warning appears at most once per instance. SetCogDropbox with
        /// supressWarnings also sets it, so a belt value loaded from elsewhere does not prompt
        /// later.
        /// </summary>
        Boolean beltCompatibilityWarned;

        public Harmony1p0Type()
        {
            prevRearCog = GetDefaultCogValue();
        }


        public override string GetDefaultCogValue()
        {
            return "18 Chain Only";
        }


        public override void LoadCogDropbox(ComboBox thisDropBox)
        {
            thisDropBox.Items.Clear();
            // Index 5 is the separator. ChangedCogDropbox treats every index above 5 as a belt
            // choice, so the chain items must stay first and the separator must stay at index 5.
            thisDropBox.Items.AddRange(new object[] {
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
            thisDropBox.SelectedItem = GetDefaultCogValue();
        }


        public override void ChangedCogDropbox(ComboBox thisDropBox)
        {
            // The separator cannot stay selected; the previous choice comes back.
            if (thisDropBox.SelectedIndex == 5)
            {
                thisDropBox.SelectedItem = prevRearCog;
                return;
            }

            // A belt-compatible unit keeps a belt choice and warns only the first time. Any other
            // unit shows its version and reverts the choice.
            if (isBeltCompatible)
            {
                if ((thisDropBox.SelectedIndex > 5) && (!beltCompatibilityWarned))
                {
                    beltCompatibilityWarned = true;
                    MessageBox.Show("\"Belt Compatible\" selections are not compatible with \"Chain Only\" systems.  If you are unsure of the system, visit the website http://support.example/ for further information.");
                }
            }
            else if (thisDropBox.SelectedIndex > 5)
            {
                int fwMajor = (this.firmwareVersion >> 8) & 0x00FF;
                int fwMinor = this.firmwareVersion & 0x00FF;
                int fwExtMajor = (this.firmwareVersionExtended >> 8) & 0x00FF;
                int fwExtMinor = this.firmwareVersionExtended & 0x00FF;

                MessageBox.Show("You have firmware version " + fwMajor + "." + fwMinor + "." + fwExtMajor + "." + fwExtMinor + ".  Only versions 3.0.0.0 and newer support belt compatible systems.");
                thisDropBox.SelectedItem = prevRearCog;
            }

            // After a revert this stores the restored item, so prevRearCog always holds the last
            // accepted text.
            prevRearCog = (string)thisDropBox.SelectedItem;
        }


        // Given a single byte from the device, set the drop box to the correct value
        public override void SetCogDropbox(ComboBox thisDropBox, byte newSelection, Boolean supressWarnings = false)
        {
            // Bit 7 chooses the suffix and the low seven bits give the number: 0x92 gives "18 Belt
            // Compatible" and 0x12 gives "18 Chain Only".
            string tempstring;

            if (newSelection >= 128)
            {
                tempstring = " Belt Compatible";
                if (supressWarnings)
                {
                    // Marks the warning as already given, so a belt value set from the device or a
                    // file is not followed by a warning.
                    beltCompatibilityWarned = true;
                }
            }
            else
            {
                tempstring = " Chain Only";
            }
            tempstring = ((byte)(newSelection & 0x7F)).ToString() + tempstring;
            thisDropBox.SelectedItem = tempstring;

            // A number with no matching item, such as 0x0A for "10 Chain Only", leaves no
            // selection, so the default is used.
            if (thisDropBox.SelectedItem == null)
            {
                thisDropBox.SelectedItem = GetDefaultCogValue();
            }
        }


        /// <summary>
        /// A bare number such as "18" becomes "18 Chain Only". Text containing a space, such as "18
        /// Belt Compatible", is returned unchanged.
        /// </summary>
        public override string ParseCogValue(string inString)
        {
            string outstring = inString;
            string[] parseString = inString.Split(' ');
            if (parseString.Length == 1)
            {
                outstring += " Chain Only";
            }
            return outstring;
        }


        /// <summary>
        /// The first two characters are parsed as the number, so every item must begin with two
        /// digits. A 'B' at index 3 adds bit 7: "18 Belt Compatible" gives 0x92 and "18 Chain Only"
        /// gives 0x12.
        /// </summary>
        public override byte GetSelectedCogByte(ComboBox thisDropBox)
        {
            string tempString = thisDropBox.SelectedItem.ToString();
            byte output = Convert.ToByte(tempString.Substring(0, 2));

            if (tempString.Length >= 4)
            {
                if (tempString.Substring(3, 1).Equals("B"))
                {
                    output |= 0x80;
                }
            }
            return output;
        }


        /// <summary>
        /// This model reads and sends nothing beyond the cog and GEM values, so both hooks are
        /// empty.
        /// </summary>
        public override void GetOtherData()
        {
        }


        public override void SendOtherData()
        {
        }


        public override void WriteDataToFile(string path)
        {
            base.WriteDataToFile(path);
        }

        public override void SetHarmonyLogoVisibility(PictureBox theLogo)
        {
            theLogo.Visible = true;
        }

        public override void SetHSyncLogoVisibility(PictureBox theLogo)
        {
            theLogo.Visible = false;
        }

       public override Boolean GetCANversionVisibility()
       {
           return false;
        }

       public override Boolean GetGEMVisibility()
       {
           if(linearVersion < 0x01030000)
           {
               return false;
           }

           return true;
       }

       public override void GetGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           // The first entry at or above the device byte is chosen, so values between entries
           // round up. 11 selects index 6 (12), and anything from 17 to 255 selects index 9. A
           // failed read leaves the byte at 0, which selects index 0.
           byte[] buffer = HarmonyBaseType.IssueRead(HarmonyInterface.Harmony.DeviceData.gear_emulation, 1);
           for (int i = 0; i < GEMValues.Length; i++)
           {
               if (buffer[5] <= GEMValues[i])
               {
                   theSlideControl.Value = i;
                   break;
               }
           }
       }

       public override void SendGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           // The slider's Value indexes GEMValues directly, so it must stay within 0 to 9.
           HarmonyBaseType.IssueWrite(HarmonyInterface.Harmony.DeviceData.gear_emulation, (byte)GEMValues[theSlideControl.Value]);
       }

       public override void ParseGEMData(string newGEMString, EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           // Only an exact match moves the slider; any other number leaves it where it was. "255"
           // matches index 9. Text that is not a number makes Convert.ToInt16 throw.
           int newVal = Convert.ToInt16(newGEMString);
           for (int i = 0; i < GEMValues.Length; i++)
           {
               if (newVal == GEMValues[i])
               {
                   theSlideControl.Value = i;
               }
           }
       }

       /// <summary>
       /// This is the reverse of ParseGEMData: position 9 gives "255".
       /// </summary>
       public override string GetGEMString(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           return GEMValues[theSlideControl.Value].ToString();
       }
   }

    /// <summary>
    /// Cogs are the plain numbers 16 to 28 with no belt bit. This model also carries the part and
    /// serial numbers between the device and a file.
    /// </summary>
    class Harmony2p0Type : HarmonyBaseType
    {
        //Creating the variables that are allocated for each class
        private Boolean part_number_was_read = false;
        /// <summary>
        /// These flags keep SendOtherData from writing the zero defaults back before GetOtherData
        /// has filled them.
        /// </summary>
        private Boolean serial_number_was_read = false;

        private byte[] minimum_desktop_version = new byte[4] { 0, 0, 0, 0 };
        private ushort[] part_number = new ushort[3] { 0, 0, 0 };
        private ushort[] serial_number = new ushort[4] { 0, 0, 0, 0 };



        public Harmony2p0Type()
        {
            prevRearCog = GetDefaultCogValue();
        }


        public override string GetDefaultCogValue()
        {
            // Must match one of the item texts exactly, or assigning it as SelectedItem selects
            // nothing.
            return "18";
        }


        public override void LoadCogDropbox(ComboBox thisDropBox)
        {
            thisDropBox.Items.Clear();
            thisDropBox.Items.AddRange(new object[] {
                "16",
                "17",
                "18",
                "19",
                "20",
                "21",
                "22",
                "23",
                "24",
                "25",
                "26",
                "27",
                "28"});
            thisDropBox.SelectedItem = GetDefaultCogValue();
        }


        /// <summary>
        /// Every item here is a valid cog, so any selection is accepted without checks.
        /// </summary>
        public override void ChangedCogDropbox(ComboBox thisDropBox)
        {
            prevRearCog = (string)thisDropBox.SelectedItem;
        }


        public override void SetCogDropbox(ComboBox thisDropBox, byte newSelection, Boolean supressWarnings = false)
        {
            // Bit 7 is masked off, so a 1p0-style byte such as 0x92 selects "18".
            thisDropBox.SelectedItem = ((byte)(newSelection & 0x7F)).ToString();

            if (thisDropBox.SelectedItem == null)
            {
                thisDropBox.SelectedItem = GetDefaultCogValue();
            }
        }


        /// <summary>
        /// Keeps the text before the first space, so "18 Belt Compatible" and "18 Chain Only" both
        /// become "18" and fit this list.
        /// </summary>
        public override string ParseCogValue(string inString)
        {
            string outstring;

            string[] parseString = inString.Split(' ');
            outstring = parseString[0];

            return outstring;
         }


        /// <summary>
        /// Every item is two digits, and masking with 0x7F ensures bit 7 is never set: "18" gives
        /// 0x12.
        /// </summary>
        public override byte GetSelectedCogByte(ComboBox thisDropBox)
        {
            string tempString = thisDropBox.SelectedItem.ToString();
            byte output = Convert.ToByte(tempString.Substring(0, 2));
            output &= 0x7F;
            return output;
        }


        public override void GetOtherData()
        {
            // Each reply holds its data from index 5. Pairs are joined high byte first, so bytes
            // 0x12 and 0x34 give 0x1234.
            byte[] buffer = HarmonyBaseType.IssueRead(HarmonyInterface.Harmony.DeviceData.minimum_desktop_version, 4);       // Read the minimumum version of the desktop software in the harmony
            minimum_desktop_version[0] = buffer[5];
            minimum_desktop_version[1] = buffer[6];
            minimum_desktop_version[2] = buffer[7];
            minimum_desktop_version[3] = buffer[8];

            buffer = HarmonyBaseType.IssueRead(HarmonyInterface.Harmony.DeviceData.part_number, 6);     // Read the part number
            part_number[0] = (ushort)(buffer[5] << 8 | buffer[6]);
            part_number[1] = (ushort)(buffer[7] << 8 | buffer[8]);
            part_number[2] = (ushort)(buffer[9] << 8 | buffer[10]);
        
            part_number_was_read = true;			// set to indicate that the part number has been read and stored

            buffer = HarmonyBaseType.IssueRead(HarmonyInterface.Harmony.DeviceData.serial_number, 8);      // Read the serial number
            serial_number[0] = (ushort)(buffer[5] << 8 | buffer[6]);
            serial_number[1] = (ushort)(buffer[7] << 8 | buffer[8]);
            serial_number[2] = (ushort)(buffer[9] << 8 | buffer[10]);
            serial_number[3] = (ushort)(buffer[11] << 8 | buffer[12]);
            serial_number_was_read = true;
        }


        public override void SendOtherData()
        {
        
            // Values go to the separate *_write offsets, not the offsets they were read from.
            if (part_number_was_read == true)				// only write if it has been read
            {
                byte[] partnumber_write = new byte[6];

                // This splits each word high byte first, the reverse of the joining in
                // GetOtherData.
                partnumber_write[0] = (byte)((part_number[0] >> 8) & 0x00FF);
                partnumber_write[1] = (byte)(part_number[0] & 0x00FF);
                partnumber_write[2] = (byte)((part_number[1] >> 8) & 0x00FF);
                partnumber_write[3] = (byte)(part_number[1] & 0x00FF);
                partnumber_write[4] = (byte)((part_number[2] >> 8) & 0x00FF);
                partnumber_write[5] = (byte)(part_number[2] & 0x00FF);

                HarmonyBaseType.IssueWrite(HarmonyInterface.Harmony.DeviceData.part_number_write, partnumber_write);      // Write the part number to the harmony
            }

            if (serial_number_was_read == true)				// only write if it has been read
            {
                byte[] serialnumber_write = new byte[8];

                serialnumber_write[0] = (byte)((serial_number[0] >> 8) & 0x00FF);
                serialnumber_write[1] = (byte)(serial_number[0] & 0x00FF);
                serialnumber_write[2] = (byte)((serial_number[1] >> 8) & 0x00FF);
                serialnumber_write[3] = (byte)(serial_number[1] & 0x00FF);
                serialnumber_write[4] = (byte)((serial_number[2] >> 8) & 0x00FF);
                serialnumber_write[5] = (byte)(serial_number[2] & 0x00FF);
                serialnumber_write[6] = (byte)((serial_number[3] >> 8) & 0x00FF);
                serialnumber_write[7] = (byte)(serial_number[3] & 0x00FF);

                HarmonyBaseType.IssueWrite(HarmonyInterface.Harmony.DeviceData.serial_number_write, serialnumber_write);       // Write the serial number to the harmony
            }

        }


        /// <summary>
        /// The model lines follow the base lines, with each word written in decimal and joined by
        /// '-': part words {1,2,3} give "[PartNumber]=1-2-3". Before GetOtherData has run, these
        /// are zeros.
        /// </summary>
        public override void WriteDataToFile(string path)
        {
            base.WriteDataToFile(path);

            int i = 0;
            string[] lines = new string[10];
            lines[i++] = "[PartNumber]=" + part_number[0] + "-" + part_number[1] + "-" + part_number[2];
            lines[i++] = "[SerialNumber]=" + serial_number[0] + "-" + serial_number[1] + "-" + serial_number[2] + "-" + serial_number[3];
            string[] toWrite = new string[i];
            Array.Copy(lines, 0, toWrite, 0, toWrite.LongLength);
            System.IO.File.AppendAllLines(path, toWrite);
        }


        public override void SetHarmonyLogoVisibility(PictureBox theLogo)
        {
            theLogo.Visible = true;
        }

        public override void SetHSyncLogoVisibility(PictureBox theLogo)
        {
            theLogo.Visible = false;
        }

        public override Boolean GetCANversionVisibility()
        {
            return false;
        }

        public override Boolean GetGEMVisibility()
        {
            if (linearVersion > 0x04000100)
            {
                return false;
            }

            return true;
       }

       /// <summary>
       /// Uses the same round-up mapping as Harmony1p0Type.GetGEMData: a byte between entries
       /// selects the next higher one.
       /// </summary>
       public override void GetGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           byte[] buffer = HarmonyBaseType.IssueRead(HarmonyInterface.Harmony.DeviceData.gear_emulation, 1);
           for (int i = 0; i < GEMValues.Length; i++)
           {
               if (buffer[5] <= GEMValues[i])
               {
                   theSlideControl.Value = i;
                   break;
               }
           }            
       }

       public override void SendGEMData(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           HarmonyBaseType.IssueWrite(HarmonyInterface.Harmony.DeviceData.gear_emulation, (byte)GEMValues[theSlideControl.Value]);
       }

       /// <summary>
       /// Only an exact match moves the slider, and non-numeric text throws, as in Harmony1p0Type.
       /// </summary>
       public override void ParseGEMData(string newGEMString, EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           int newVal = Convert.ToInt16(newGEMString);
           for (int i = 0; i < GEMValues.Length; i++)
           {
               if (newVal == GEMValues[i])
               {
                   theSlideControl.Value = i;
               }
           }
       }

       public override string GetGEMString(EConTech.Windows.MACUI.MACTrackBar theSlideControl)
       {
           return GEMValues[theSlideControl.Value].ToString();
       }
   }
}
