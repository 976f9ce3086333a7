using System;
using System.IO;
using System.IO.Ports;
using System.Threading;


namespace QualeNo
{
    /// <summary>
    /// Receives the progress of send_ymodem as percentage text, e.g. "42%".
    /// </summary>
    public delegate void YmodemUpdateCallbackType(string status);

    /// <summary>
    /// Sends one file to a boot loader over YModem, using 1024-byte packets and a 16-bit CRC.
    /// send_ymodem is the only public entry point. It opens the port itself and closes it on every
    /// return after that, an error included.
    /// </summary>
    public class Send_File
    {
	    private const int Pkt_1024_len = 1024;				// 1024 byte packet length for data packets
	    private const int Pkt_128_len = 128;				// 128 byte packet length for the header packet
	    private const int ymodem_header_len = 3;			// YModem header length
	    private const int ymodem_crc_len = 2;				// YModem CRC length
	    private const int ymodem_eot_len = 1;				// YModem end of transfer length

	    private const byte ymodem_SOH = 0x01;				// Start of 128 byte Header
	    private const byte ymodem_STX = 0x02;				// Start of 1024 byte Packet
	    private const byte ymodem_EOT = 0x04;				// End of Transfer
	    private const byte ymodem_ACK = 0x06;				// Acknowledge character
	    private const byte ymodem_NAK = 0x15;				// Negative Acknowledge character
	    private const byte ymodem_CA = 0x18;				// Cancel character
	    private const byte ymodem_CRC16 = 0x43;				// Indicates that it is using 16 bit CRC transfer mode (ascii 'C')

	    /// <summary>
	    /// Filled by CRC_Init. send_ymodem fills it before building the first packet, and CRC_Calc
	    /// gives wrong values until that has happened.
	    /// </summary>
	    private ushort[] table = new ushort[256];			// Table used for CRC Calculation



    // Serial Init ***********************************************************************************

	    private SerialPort serialOutPort;

	    /// <summary>
	    /// Opens at 115200 baud, 8 data bits, even parity, one stop bit. Makes 4 tries with a 1
	    /// second pause after each failure. Returns 0 once the port is open and 1 if every try
	    /// failed.
	    /// </summary>
	    private int send_serial_init(string comport)
	    {
		    int return_error = 1;
		    int retries = 4;

		    serialOutPort = new SerialPort();
		    serialOutPort.PortName = comport;
		    serialOutPort.BaudRate = 115200;
		    serialOutPort.Parity = Parity.Even;
		    serialOutPort.DataBits = 8;
		    serialOutPort.StopBits = StopBits.One;
		    serialOutPort.Handshake = Handshake.None;
		    // A read that gets nothing for 10 seconds throws. Every wait for a device byte below
		    // is bounded by this and turns into an error code.
		    serialOutPort.ReadTimeout = 10000;
		    serialOutPort.WriteTimeout = 1000;

		    while(retries > 0)
		    {
			    try
			    {
				    if(serialOutPort.IsOpen == false)
						    serialOutPort.Open();

				    return_error = 0;
			    }
			    catch
			    {
				    Thread.Sleep(1000);
			    }

			    if(return_error == 0)
				    break;
			    else
				    retries--;
		    }

		    return return_error;
	    }


	    /// <summary>
	    /// Close and Dispose are guarded separately, so a failure in one still lets the other run.
	    /// Always returns 0.
	    /// </summary>
	    private int send_serial_close()
	    {
		    try
		    {
			    if(serialOutPort.IsOpen == true)
				    serialOutPort.Close();
		    }
		    catch
		    { }

		    try
		    {
			    serialOutPort.Dispose();
		    }
		    catch
		    { }

		    return 0;
	    }
    // *************************************************************************************************

    // Serial Send ***********************************************************************************
	    private int send_serial(byte[] header, byte[] data, byte[] crc)
	    {
		    // Sends one frame: the 3 header bytes, always the full 1024 data bytes, then the 2 CRC
		    // bytes. Any byte other than ACK is skipped, so only an ACK or the read timeout ends
		    // the wait. Returns 0 on ACK, 1 if the port is closed, 2 on any exception.
		    try
		    {
			    if(serialOutPort.IsOpen)
			    {
			    // Send the header
			    serialOutPort.Write(header, 0, ymodem_header_len);

			    // Send the data
			    serialOutPort.Write(data, 0, Pkt_1024_len);

			    // Send the crc
			    serialOutPort.Write(crc, 0, ymodem_crc_len);

			    // Wait for the written data to clear
			    while(serialOutPort.BytesToWrite > 0)
			    { }

			    // Wait for data to be received
			    while(serialOutPort.ReadByte() != ymodem_ACK)
			    { }
			    }
			    else
			    return 1;
		    }
		    catch
		    {
			    // Callers add this to their own base code, e.g. 113 + 2 = 115 for a timeout while
			    // sending packet 0.
			    return 2;
		    }

		    return 0;
	    }
    // *************************************************************************************************

    //*************************************************************************************************
	    public int send_ymodem(string fpath, string comport, YmodemUpdateCallbackType statupdate)
	    {
		    // Each packet number goes out as one byte plus its complement. Packet 0 carries the
		    // name and size, and file data starts at 1.
		    int package_num = 0x00;								// Init starting packet number to zero
		    long package_completion = 0;							// Init package completion to zero
		    byte[] serial_header = new byte[ymodem_header_len];	// Create byte array for serial header
		    byte[] serial_data = new byte[Pkt_1024_len];			// Create byte array for serial data
		    byte[] serial_crc = new byte[ymodem_crc_len];			// Create byte array for serial crc
		    byte[] YModem_responce = new byte[ymodem_eot_len];		// Create byte array for serial eot
		    byte received_serial_data = 0x00;					// Create byte for serial data that is being received
		    int retval;											// Create interger for error checking return value

		    // Create the file info object
		    FileInfo sourceFile = new FileInfo(fpath);

		    long fileSize = sourceFile.Length;						// Get file size
		    long totalNumberOfBytesRead = 0;						// Create variable for the number of bytes read
		    // 106496 is 104 packets of 1024 bytes. Larger files return 1000 before the port is
		    // opened.
		    if (fileSize > 106496)							// Check if file is to large!!
		    {
                    return 1000;
		    }        
		   
		    FileStream file_stream = null;

		    // Setup serial port
		    CRC_Init();												// Initialize CRC Calculation

		    // A port that cannot be opened gives 102, i.e. 101 + 1.
		    if((retval = send_serial_init(comport)) != 0)           // Initialize serial port for Y-Modem file transfer - if there is an error then exit
			    return (101 + retval);

		    try
		    {
		    try
		    {
			    // Whatever the device sends back during the 1 second pause is discarded, so it
			    // cannot be read later as a 'C'.
			    serialOutPort.Write("\r\n");							// Write carriage return and line feed serial port
			    Thread.Sleep(1000);									// Wait for update started
			    serialOutPort.DiscardInBuffer();					// Discard any received characters
                    }
		    catch
		    {
			    return 110;
		    }


		    // Send '1' characters until the boot loader answers with 'C'
		    do
		    {
                    received_serial_data = 0x00;
			    // Each '1' waits up to the 10 second read timeout for a reply. A timeout returns
			    // 111 instead of sending another '1'.
			    try
			    {										// Write '1' via serial port to trigger YModem start
				    serialOutPort.Write("1");						// The Boot loader is expecting a '1' to begin the download.
				    received_serial_data = (byte)serialOutPort.ReadByte();		// and if we get a 'C' it means that the client can see the '1' sent to it.!
			    }
			    catch
			    {
				    return (111);
                    }
		    } while (received_serial_data != ymodem_CRC16);


		    try
		    {													// Discard any received characters
			    // The 'C' that answered the '1' is thrown away. Packet 0 is only sent after a
			    // fresh 'C' shows the receiver is asking for CRC mode.
			    serialOutPort.DiscardInBuffer();
		    }
		    catch
		    {
			    return 112;
		    }


		    do
		    {
                    received_serial_data = 0x00;
			    try										// Receive 'C' via serial port (the device requests a YModem CRC transfer)
			    {
				    received_serial_data = (byte)serialOutPort.ReadByte();
			    }
			    catch
			    {
				    return 113;
			    }
		    } while (received_serial_data != ymodem_CRC16);
            
            // The callback receives percentage text, not a number.
            statupdate("0%");

                // Set Header for 'packet 0'
            serial_header[0] = ymodem_STX;				    // STX for 1k header
            // Packet 0 is numbered 0 with complement 0xFF.
            serial_header[1] = (byte)package_num;		    // set the package number
            serial_header[2] = (byte)(package_num ^ 0xFF);	    // set the ~package number

            // Set and transmit serial data for 'packet 0'
            for(retval = 0; retval < sourceFile.Name.Length && sourceFile.Name.ToCharArray()[retval] != 0x00; retval++)
            {
                // Only the file name goes in, without the directory. The (byte) cast keeps the low
                // 8 bits of each char.
                serial_data[retval] = (byte)sourceFile.Name.ToCharArray()[retval];
            }

            // The zero ends the name. retval then steps past it to where the size digits start.
            serial_data[retval] = 0x00;
            retval++;

            // The size is written as decimal ASCII. A 53248-byte "fw.bin" gives "fw.bin", 0,
            // "53248", then zeros.
            for (int i = 0; i<fileSize.ToString().Length && (sourceFile.Length.ToString().ToCharArray()[i] != 0x00); i++)
            {
                    serial_data[retval] = (byte)fileSize.ToString().ToCharArray()[i];
                retval++;
            }

            serial_data[retval] = 0x00;


            // The CRC covers all 1024 bytes, so the padding must be zero-filled each time.
            for (; retval < Pkt_1024_len; retval++)
            {
                serial_data[retval] = 0x00;
            }

            // Calculate CCITT 16bit crc for the data contents.
            ushort crc_rval = CRC_Calc(serial_data);
            // The CRC is sent high byte first.
            serial_crc[0] = (byte)((crc_rval >> 8) & 0xFF);			// Set the CRC data
            serial_crc[1] = (byte)(crc_rval & 0xFF);					// Set the CRC data

            // Send
            if ((retval = send_serial(serial_header, serial_data, serial_crc)) != 0)		// Send serial data
                    return (113 + retval); 				

            // Receive 'C' via serial port
            try
		    {
			    // After ACKing packet 0, the receiver has to send another 'C' before data starts.
			    // Any other byte gives 120, and silence gives 121.
			    if((byte)serialOutPort.ReadByte() != ymodem_CRC16)
			    {
				    return (120);
			    }
		    }
		    catch
		    {
			    return (121);
            }
            #region loop

            //Start sending the file 
            // open the file. 
            try
		    {
			    file_stream = new FileStream( fpath, FileMode.Open, FileAccess.Read);

                // Send all of the packets.  (As long as we reach the end of the file)    
                int SoFar = 0;
                int bCount=0;

                // The loop stops after the first short read. If the size is an exact multiple of
                // 1024, the next Read returns 0 and breaks, so no empty data packet is sent.
                do
                {
                    // if we are at the end of the file - bCount is 0 and no more packets are sent
                    if ((bCount = file_stream.Read(serial_data, 0, Pkt_1024_len)) == 0)
                        break;
                    // send_serial always sends 1024 bytes, so the tail of the last packet is
                    // zeroed. Only the size in packet 0 marks where the real data ends.
                    for (SoFar = bCount; SoFar < Pkt_1024_len; SoFar++) // if it is the end of the file, we need to make the rest of the data packet a zero. 
						serial_data[SoFar] = 0x00;
                    
                    // package num gets incremented. 
                    package_num++;

                    // update package completion
                    package_completion = ((package_num) * Pkt_1024_len * 100) / (fileSize + Pkt_1024_len);
                    statupdate( package_completion + "%" );

                    // Set header for 'packet X'
                    serial_header[0] = ymodem_STX;
                    serial_header[1] = (byte)package_num;
                    serial_header[2] = (byte)(package_num ^ 0xFF);

                    // Calculate CCITT 16bit crc for the data contents
                    crc_rval = CRC_Calc(serial_data);
                    serial_crc[0] = (byte)((crc_rval >> 8) & 0xFF);
                    serial_crc[1] = (byte)(crc_rval & 0xFF);

                    // Send
                    if ((retval = send_serial(serial_header, serial_data, serial_crc)) != 0)
                        return (122 + retval); 

                } while (bCount == Pkt_1024_len); // This is finding the end of transmission.  The transmission is completed when the last packet is received
                                                    // bcount is the return of filestream.read.  When there is no more data to be read it = 0
                }
                finally
                {
                    // Runs on every exit from the block, including the early return after a failed
                    // send.
                    if (file_stream != null)
                        file_stream.Close();
                }
            #endregion
            // Send 'EOT'
		    YModem_responce[0] = ymodem_EOT;
		    // EOT is sent once and must be answered by a single ACK. Any other byte gives 131, and
		    // silence gives 132.
		    try
		    {
			    serialOutPort.Write(YModem_responce, 0, ymodem_eot_len);
		    }
		    catch
		    {
			    return (130);
                }

            // Receive data
		    try
		    {
			    if((byte)serialOutPort.ReadByte() != ymodem_ACK)
			    {
				    return (131);
			    }
		    }
		    catch
		    {
			    return (132);
                }

            statupdate( "100%" );

            // Ending the update process
            // Send by the last empty (terminator) message for ymodem
            package_num = 0x00; // We need to reset the package number

            // Set Header for 'packet X'
            serial_header[0] = ymodem_STX;
            // A packet numbered 0 with all-zero data ends the YModem batch.
            serial_header[1] = (byte)package_num;
            serial_header[2] = (byte)(package_num ^ 0xFF);

            // Set and transmit serial data for '<terminating> packet X'
            for (int i = 0; i<serial_data.Length; i++)
            {
                serial_data[i] = 0x00;
            }

            // Calculate CCITT 16bit crc for the data contents
            crc_rval = CRC_Calc(serial_data);
            serial_crc[0] = (byte)((crc_rval >> 8) & 0xFF);
            serial_crc[1] = (byte)(crc_rval & 0xFF);

            // Send
            if ((retval = send_serial(serial_header, serial_data, serial_crc)) != 0)
                return (132 + retval); 
                
		    Thread.Sleep(1000);

            // Send the closing character
		    YModem_responce[0] = 0x32;
		    // No reply is awaited for this final byte.
		    try
		    {
			    serialOutPort.Write(YModem_responce, 0, ymodem_eot_len);
		    }
		    catch
		    {
			    return (140);
			    }

		    return (0);
		    }
		    finally
		    {
			    // Close the serial port on every return, an error included; one left open fails
			    // a later open of it.
			    send_serial_close();
		    }


	    }
    //*************************************************************************************************

    // CRC calculations ******************************************************************************
	    private void CRC_Init()
	    {
		    // Builds the table for CRC-16 with polynomial 0x1021, most significant bit first.
		    // Entry bc is the CRC contribution of byte bc pushed through 8 shifts.
		    ushort m;
		    ushort k;

		    for(int bc=0; bc<256; bc++)
		    {
			    m = 0;
			    k = (ushort)(bc << 8);

			    for(int i=0; i<8; i++)
			    {
				    if(((m ^ k) & 0x8000) != 0)
					    m = (ushort)((m << 1) ^ 0x1021);
				    else
					    m <<= 1;

				    k <<= 1;
			    }

			    table[bc] = m;
		    }
	    }

	    /// <summary>
	    /// Starts at 0 with no final XOR, the CRC-16/XMODEM form that YModem uses; "123456789"
	    /// gives 0x31C3. Covers the whole array, so callers pass exactly the 1024 bytes they send.
	    /// </summary>
	    private ushort CRC_Calc(byte[] _data)
	    {
		    ushort m = 0x0000;

		    for(int i=0; i<_data.Length; i++)
		    {
			    // The top byte of m XORed with the next data byte picks the table entry. The
			    // ushort cast drops the byte shifted out.
			    m = (ushort)((m << 8) ^ (table[((m >> 8) ^ _data[i]) & 0xFF]));
		    }
		    return m;
        }
    // *************************************************************************************************
    }
}
