namespace QSFPuserGUI.app_code.MSA
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;


    /// <summary>
    /// Wraps one ConnectionManager and passes MSAUsbInstance to every call. Many methods share the
    /// temp fields below, so one instance must not run two reads at once from different threads.
    /// Paged reads first write the page number to register 127.
    /// </summary>
    class MSAManager
    {
        #region Variables

        private QSFPuserGUI.app_code.Connection.ConnectionManager cn;

        private int tempPort = 0;
        private string tempReadString;
        private byte[] tempReadBuff1 = new byte[32];
        private byte[] tempReadBuff2 = new byte[32];
        private int tempInterval;
        private float tempFloat;
        private int tempInt;
        private string ReadString = "";
        private string asciiResult = "";
        /// <summary>
        /// Every call reads this at call time, so a change affects the very next transfer.
        /// </summary>
        public UInt16 MSAUsbInstance = 0;
        #endregion

        #region Constructor

        public MSAManager()
        {
            cn = new QSFPuserGUI.app_code.Connection.ConnectionManager();
        }
        #endregion

        #region Functions
   

        public bool IsConnected()
        {
            return cn.IsConnected(MSAUsbInstance);
        }
        public uint GetDeviceCount()
        {
            return cn.GetDeviceCount();
        }
        public bool Connect()
        {
            return cn.Connect(MSAUsbInstance);
        }
        public bool Disconnect()
        {
            return cn.Disconnect(MSAUsbInstance);
        }

        public bool Ping(ref WrapperQSFPPassiveHost.FWInfo PingInfo)
        {
            return cn.Ping(MSAUsbInstance,ref PingInfo);
        }
        public bool SetPort(byte port, byte value)
        {
            return cn.SetPort(MSAUsbInstance,port, value);
        }
        public byte GetPort(byte port)
        {
            return cn.GetPort(MSAUsbInstance,port);
        }
         public byte[] I2CRead(int registerAdress)
        {
            return cn.I2CRead(MSAUsbInstance,registerAdress);
        }
         public bool I2CWrite(int registerAdress, int registerValue)
        {
            return cn.I2CWrite(MSAUsbInstance,registerAdress,registerValue);
        }
        public bool SetPE(byte SlaveAdd, byte Val)
        {
            return cn.SetPE(MSAUsbInstance,SlaveAdd, Val);
        }
        public bool GetPE(byte SlaveAdd, ref byte Val)
        {
            return cn.GetPE(MSAUsbInstance,SlaveAdd,ref Val);
        }
        public bool EEPROM_Write(byte block, byte Address, byte Data)
        {
            return cn.EEPROM_Write(MSAUsbInstance,block, Address, Data);
        }
        public bool EEPROM_Read(byte block, byte Address,ref byte Data)
        {
            return cn.EEPROM_Read(MSAUsbInstance, block, Address,ref Data);
        }
        public bool GetIntADC(byte ADCchannel,ref byte receive_buffer)
        {
            return cn.GetIntADC(MSAUsbInstance,ADCchannel,ref receive_buffer);
        }
        public bool SetPower(byte rate)
        {
            return cn.SetPower(MSAUsbInstance,rate);
        }
        public bool SetFan_ON_OFF(byte Enable)
        {
            return cn.SetFan_ON_OFF(MSAUsbInstance,Enable);
        }
        public bool Set_PWM(byte channel, byte value)
        {
            return cn.Set_PWM(MSAUsbInstance,channel, value);
        }
        public bool GetCurrent_sens(UInt16 Address, ref double Data)
        {
            return cn.GetCurrent_sens(MSAUsbInstance,Address, ref Data);
        }
        public bool Get_VCC(ref double Data)
        {
            return cn.Get_VCC(MSAUsbInstance,ref Data);
        }
        public bool Get_VCCTX(ref double Data)
        {
            return cn.Get_VCCTX(MSAUsbInstance,ref Data);
        }
        public bool Get_VCCRX(ref double Data)
        {
            return cn.Get_VCCRX(MSAUsbInstance,ref Data);
        }
        public bool Get_temperature(ref double Data)
        {
            return cn.Get_temperature(MSAUsbInstance,ref Data);
        }
 

        //Extract the decimel value from the given cell of a byte array returned by the I2CRead method
        public int ReadBuffer(byte[] tempReadBuff, int index)
        {
            // Round-trips the byte through a two-digit hex string, so the result is the byte value
            // 0..255. index must be below the buffer length (32) or it throws.
            tempReadString = tempReadBuff[index].ToString("X2");
            return StringIntoValue(tempReadString);
        }

        //This method is required to convert a hex number string into decimel format integer. 
        public int StringIntoValue(String textvalue)
        {
            // Throws on empty or non-hex text; "1F" gives 31.
            return int.Parse(textvalue, NumberStyles.HexNumber);    
        }

        //bit is set using the or operator

        public void SetBit(ref int val, BITS bitToSet)
        {
            // BITS is a uint, and the byte cast keeps only its low eight bits, so only BIT0..BIT7
            // have an effect in these helpers.
            val = val | (byte)bitToSet;
        }

        public void ClearBit(ref int val, BITS bitToClr)
        {
            // ~ works on the promoted int, so ~0x04 is ...FFFB and only that bit is cleared while
            // higher bits of val are kept.
            val = val & ~((byte)bitToClr);     //bitwise AND following with the bitwise NOT
        }

        public Boolean IsBitSet(int val, BITS bitToCheck)
        {
            // True only when every bit of the mask is set in val.
            if ((val & (byte)bitToCheck) == (byte)bitToCheck)
            {
                return true;
            }
            return false;
        }

        //function takes a hex value and convertes it into the binary string for use in Logic flags and other evaluations
        public string hex2binary(string hexvalue)
        {
            // No leading zeros: "0A" gives "1010", not "00001010". Throws on non-hex text.
            tempReadString = Convert.ToString(Convert.ToInt32(hexvalue, 16), 2);
            return tempReadString;
        }
        //To Verify the String length and condition on the string
        public bool VerifyAddress(ref string textEntry)
        {
            int i = 0;
            // Accepts only decimal text from 0 to 255; "1F" and "0x1F" are rejected. textEntry
            // itself is never changed.
            if (textEntry.Length < 1)
            {
                return false;
            }
            else
            {
                if (!int.TryParse(textEntry, out i) || i < 0 || i > 255)
                {
                    return false;
                }
                return true;
            }
        }

        //Return the String with specific Length
        public string ReturnStringWithSpecificLength(string str, int length)
        {
            // Cuts from the right and pads zeros on the left: ("ABC", 2) gives "AB" and ("A", 2)
            // gives "0A".
            if (str.Length > length)
            {
                str = str.Remove(length, str.Length - length);
            }
            else if (str.Length < length)
            {
                for (int i = str.Length; i < length; i++)
                {
                    str = str.Insert(0, "0");
                }
            }
            return str;
        }

        public string HexString(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (!Uri.IsHexDigit(str[i]))
                {
                    // Replace swaps every copy of that character at once, so "G1G" becomes "010".
                    // The length never changes, so the loop index stays valid.
                    str = str.Replace(str[i], '0');
                }
            }
            return str;
        }
 
        //This method will Check if the SFF Module is present
        public bool IsModulePresent()
        {
            // A clear bit 0 on port 1 means the module is present, and a set bit means it is
            // absent.
            tempPort = cn.GetPort(MSAUsbInstance,1);
            if (IsBitSet(tempPort, BITS.BIT0))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        //This method will select the SFF module
        public void SelectModule()
        {
            cn.SetPort(MSAUsbInstance,3, 2);
        }
        public bool SWInterrupt()
        {
            tempPort = cn.GetPort(MSAUsbInstance,1);
            if (IsBitSet(tempPort, BITS.BIT1))
            {
                // The 10 ms pause happens only when the interrupt bit is seen.
                Thread.Sleep(10);
                return true;
            }
            return false;
        }
        public bool HWInterrupt()
        {
            // Tests bit 1 of the first byte read from register 2, on whatever page was last
            // selected.
            tempReadBuff1 = cn.I2CRead(MSAUsbInstance,2);
            tempReadString = tempReadBuff1[0].ToString("X2");
            tempInterval = StringIntoValue(tempReadString);
            if (IsBitSet(tempInterval, BITS.BIT1))
            {
                Thread.Sleep(10);
                return true;
            }
            return false;
        }

        public bool NoRateSelected()
        {
            // Page 0 must be selected before register 195 is read, or the byte comes from another
            // page.
            cn.I2CWrite(MSAUsbInstance,127, 0x00);  //we are choosing the register of page 0
            if (IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,195), 0), BITS.BIT5))
            {
                return true;
            }
            return false;
        }
        public bool ExtendedRateSelected()
        {
            // Register 221 is read twice. && short-circuits, so the later reads are skipped once
            // one test fails. No page is written here, so the reads use the page last selected.
            if (!IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,221), 0), BITS.BIT2) && IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,221), 0), BITS.BIT3) && IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,141), 0), BITS.BIT0))
            {
                return true;
            }
            return false;
        }

        public bool RateByApplicationSelected()
        {
            if (IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,221), 0), BITS.BIT2) && !IsBitSet(ReadBuffer(cn.I2CRead(MSAUsbInstance,221), 0), BITS.BIT3))
            {
                return true;
            }
            return false;
        }

        public int ReadAddress(int address, int index)
        {
            return ReadBuffer(cn.I2CRead(MSAUsbInstance, address), index);
        }

        public int ReadAddresses(int address, int index, ref byte[] ReadBuff)
        {
            return ReadBuffer(cn.I2CReadd(MSAUsbInstance,address,ref ReadBuff), index);
        }

        public ushort ReadXBuffer(int address, int length)
        {
           byte Value1 = 0, Value2 = 0;
            // Big-endian: the byte at address is the high byte and the next one is the low byte,
            // so [0x12, 0x34] gives 0x1234 = 4660.
            tempReadBuff1 = cn.I2CRead(MSAUsbInstance,address);

            Value1 = tempReadBuff1[1];
            Value2 = tempReadBuff1[0];

           ushort twoByteValue = (ushort)((Value2 << 8) | Value1);
            return twoByteValue;
        }

        public float TemperatureMeasurement()
        {
            tempInt = ReadXBuffer(22, 2);
            // Signed value in 1/256 steps: 0x1980 gives 6528 / 256 = 25.5, and 0xFF00 gives -256 /
            // 256 = -1.0.
            return (Calculate2sComplement16((ushort)tempInt) / 256.00f);
        }

        public int Calculate2sComplement16(UInt16 value)
        {
            bool isNegative = (value & 0x8000) != 0;        //check for the 16th bit. if the bit is set then perform the two's complement calculation
            // The value is promoted to int before ~, and the ushort cast trims it back: 0xFFFE
            // gives -2 and 0x8000 gives -32768.
            if (isNegative) return -((ushort)((~value) + 1));
            else return value;
        }
        public float SuplyVoltageMeasurements()
        {
            tempInt = ReadXBuffer(26, 2);
            // Unsigned value in steps of 1/10000: 33000 (0x80E8) gives 3.3.
            return (tempInt / 10000.00f);
        }
        public int ReadSquelch(UInt16 address)
        {
            cn.I2CWrite(MSAUsbInstance,127, 0x00);     //Selecting the page 0x00
            return ReadBuffer(cn.I2CRead(MSAUsbInstance,address), 0);
        }
        public void RxTxTempVccCheckBox(int Address , BITS bit, bool cbChecked)
        {
                    // Read-modify-write of one bit; all other bits of the register are written
                    // back as read, on the page last selected.
                    tempInt = ReadAddress(Address, 0);
                    if (cbChecked)
                    {
                        SetBit(ref tempInt, bit);
                        I2CWrite(Address, tempInt);
                    }
                    else
                    {
                        ClearBit(ref tempInt, bit);
                        I2CWrite(Address, tempInt);
                    }
        }
        public void RxTxTempVccCheckBox(int Address, BITS bit, bool cbChecked, int page)
        {
             // Page 127 is written first and stays selected after this method returns.
             I2CWrite(127, page);
            tempInt = ReadAddress(Address, 0);
            if (cbChecked)
            {
                SetBit(ref tempInt, bit);
                I2CWrite(Address, tempInt);
            }
            else
            {
                ClearBit(ref tempInt, bit);
                I2CWrite(Address, tempInt);
            }
        }
        public void LimitedPower(int Address,BITS bit1,BITS bit2, bool cbChecked)
        {
            tempInt = ReadAddress(Address, 0);

            if (cbChecked)     //setting bit 1 for 1.5 W power
            {
                SetBit(ref tempInt, bit1);
                SetBit(ref tempInt, bit2);
                I2CWrite(Address, tempInt);
            }
            else              //setting bit 0 for 1 W power
            {
                ClearBit(ref tempInt, bit1);
                SetBit(ref tempInt, bit2);
                I2CWrite(Address, tempInt);
            }
        }
        public void FullPower(int Address, BITS bit1, BITS bit2, bool cbChecked)
        {
            tempInt = ReadAddress(Address, 0);

            if (cbChecked)     //24 W Full power
            {
                SetBit(ref tempInt, bit1);
                ClearBit(ref tempInt, bit2);
                I2CWrite(Address, tempInt);
            }
            else              //28.5 W 
            {
                SetBit(ref tempInt, bit1);
                SetBit(ref tempInt, bit2);
                I2CWrite(Address, tempInt);
            }
        }
        public void RxApplicationSelect(int Address, string str)
        {
            // The order matters: first length, then hex cleanup. "1A3" gives "1A" = 26, and "G"
            // gives "0G", then "00".
            str = ReturnStringWithSpecificLength(str, 2);
            str = HexString(str);
            I2CWrite(Address, int.Parse(str, NumberStyles.HexNumber));
        }
        public string AscciiDisplay(int Address, int length, int page)
        {
            ReadString = "";
            asciiResult = "";
            I2CWrite(127, page);
            tempReadBuff1 = I2CRead(Address);
            // length must be at most 32. Each byte becomes the char with that code, so zero
            // padding and control bytes stay in the result.
            for (int i = 0; i < length; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");                              //this will convert the byte array into hex string
                tempInt = StringIntoValue(tempReadBuff1[i].ToString("X2"));
                asciiResult += Convert.ToChar(tempInt);
            }
            return asciiResult;
        }
        public string vendorOUI()
        {
            ReadString = "";
            I2CWrite(127,0x00);
            tempReadBuff1 = I2CRead(165);
            // Three bytes from register 165 on page 0 as six hex digits: 00 17 6A gives "00176A".
            for (int i = 0; i < 3; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");      //this will convert the byte array into hex string
            }
            return ReadString;
        }
        public string CenteredWavelength()
        {
            ReadString = "";
            I2CWrite(127, 0x00);
            tempReadBuff1 = I2CRead(186);
            for (int i = 0; i < 2; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");
            }
            // Two bytes read big-endian, then integer division: 0x3F48 = 16200 gives 810. Any
            // remainder is dropped.
            tempInt = StringIntoValue(ReadString);
            tempInt /= 20;      //value gieven in 186 and 187 registers must be divided by 20
            return tempInt.ToString();
        }
        public string WavelengthTolerance()
        {
            ReadString = "";
            I2CWrite(127, 0x00);
            tempReadBuff1 = I2CRead(188);
            for (int i = 0; i < 2; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");
            }
            tempInt = StringIntoValue(ReadString);
            // Integer division: 0x1388 = 5000 gives 25, and the fraction is dropped.
            tempInt /= 200;     //value given in 188 and 189 registers must be divided by 200
            return tempInt.ToString();
        }
        public string CheckSum128190Val()
        {
            int tempheaderResult = 0;
            string result = "";
            I2CWrite(127, 0x00);        //select page 00 through register 127
            tempReadBuff1 = I2CRead(128);      //read all registers starting from 128
            I2CWrite(127, 0x00);              //write on the register 127 choosing page still 00
            tempReadBuff2 = I2CRead(160); //read all the registers starting from 160
            tempInt = 0;
            tempInterval = 0;
            // Sums 32 + 31 bytes. The maximum, 63 * 255 = 16065 = 0x3EC1, fits in four hex digits,
            // so characters 2..3 are the low byte: a sum of 0x1234 gives "34".
            for (int i = 0; i < 32; i++)
            {
                tempInt = tempInt + StringIntoValue(tempReadBuff1[i].ToString("X2"));           //take all hex value from 128 to 159 and add them to tempInt
            }
            for (int i = 0; i < 31; i++)
            {
                tempInterval = tempInterval + StringIntoValue(tempReadBuff2[i].ToString("X2"));     //take all hex value from 160 to 190 and add backs them to tempInterval
            }
            tempheaderResult = tempInterval + tempInt;
            result = tempheaderResult.ToString("X4");
            return result.Substring(2,2); //Extracts the two digits startig from index number 2
        }
        public string VendorSpecific()
        {
            ReadString = "";
            I2CWrite(127, 0x00);
            tempReadBuff1 = I2CRead(224);    //read all registers starting from 224
            for (int i = 0; i < 32; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");          //collect all hex values from 224 to 255 registers in ReadString starting from Rx Amp A Adj. 
            }
            return ReadString;
        }
        public string CheckSum192222val()
        {
            string result = "";
            I2CWrite(127, 0x00);    //write to select register 127 and page
            tempReadBuff1 = I2CRead(192);   //read all registers starting from 192
            tempInt = 0;
            // At most 31 * 255 = 7905, so the two returned digits are the sum modulo 256.
            for (int i = 0; i < 31; i++)
            {
                tempInt = tempInt + StringIntoValue(tempReadBuff1[i].ToString("X2"));               // take all hex values from 192 to 222 and add it to tempInt
            }
            result = tempInt.ToString("X4");
            return result.Substring(2, 2);      //Extracts the two digits startig from index number 2
        }
        public string ModuleID()
        {
            I2CWrite(127, 0x00);        //select register 127
            tempInt = ReadAddress(128, 0);      //return the first byte value of the buffer which is the value of register 128
            Identifier id = (Identifier)((byte)tempInt);
            // Values 0x13..0x7F map to RESERVED and 0x80..0xFF map to VENDOR_SPECIFIC. Lower
            // values use the enum name, or the bare number if no member matches.
            if (tempInt >= 0x13 && tempInt <= 127)
            {
                return Identifier.RESERVED.ToString();
            }
            else if (tempInt >= 0x80 && tempInt <= 255)
            {
                return Identifier.VENDOR_SPECIFIC.ToString();
            }
            else
            {
                return id.ToString();
            }
        }
        public string ConnectorID()
        {
            I2CWrite(127, 0x00);  //select the register 127
            tempInt = ReadAddress(130, 0);   //return the first value of the buffer which is the value at register 130
            Connector connector = (Connector)((byte)tempInt);
            // Values 14..31 and 37..127 map to Reserved, and 0x80 and above map to
            // Vendor_specific. Only 0x00..0x0D and 0x20..0x24 reach the named members.
            if ((tempInt >= 14 && tempInt <= 31) || (tempInt >= 37 && tempInt <= 127))
            {
                return Connector.Reserved.ToString();
            }
            else if (tempInt >= 0x80 && tempInt <= 255)
            {
                return Connector.Vendor_specific.ToString();
            }
            else
            {
                return connector.ToString();
            }
        }

        public string BitrateVal()
        {
            I2CWrite(127, 0x00);     //select the register 127
            tempInt = ReadAddress(140, 0);      //take the first byte value from the buffer returned from the register 140 
            // Extended example: register 222 = 100 gives 25000. Otherwise register 140 = 103 gives
            // 10300. Register 140 is read again in the else branch.
            if (tempInt == 0xff)      //check if the value of register 140 is 255 then extend the rate selection is used
            {
                tempFloat = ReadAddress(222, 0);        //return the first value of the buffer which is the value at register 222
                return (tempFloat * 250).ToString();            //multiply it by 250
            }
            else                    //if not then just take the value at register 140 and multiply it by 100 
            {
                tempFloat = ReadAddress(140, 0);        //return the first value of the buffer which is the value at register 140
                return (tempFloat * 100).ToString();            //multiply it by 100
            }
        }
        public string ReadxByte(int address, int page, int bytenumber)
        {
            ReadString = "";
            I2CWrite(127, page);        //write to register 127 the page value
            tempReadBuff1 = I2CRead(address);
            for (int i = 0; i < bytenumber; i++)
            {
                ReadString += tempReadBuff1[i].ToString("X2");      //take all hex values and collect them ReadString
            }
            // bytenumber must be at least 2 or Substring throws, and only the first two bytes
            // reach the result.
            return ReadString.Substring(0, 2) + ReadString.Substring(2, 2);     //Extracts the first four digits
        }
       
        #endregion

    }
}
