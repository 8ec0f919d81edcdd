/*
 * Wraps a native USB host-adapter library through P/Invoke, exposing each exported function as an
 * instance method that returns an MPResult status. Most wrappers pass their arguments straight
 * through. The open, close and count methods keep an isConnected flag per instance number. The two
 * I2C helpers check that flag before touching the bus, so unless isConnected is set directly,
 * OpenUSBPort must succeed for an instance first. GetDeviceCount resizes the flag array whenever
 * the native device count changes, and Ping decodes a fixed-layout reply into FWInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace WrapperQSFPPassiveHost
{
    public class WrapperQSFPPassiveHost
    {
        #region API metody
        #region Open
        /// <summary>
        /// Every import names the same native library; an MPResult return is marshalled as the
        /// enum's underlying int.
        /// </summary>
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "OpenUSBPort")]
        static extern MPResult apiOpenUSBPort(ushort Instance);

        /// <summary>
        /// Returns a bool rather than MPResult; CloseUSBPort treats true as success.
        /// </summary>
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "CloseUSBPort")]
        static extern bool apiCloseUSBPort(ushort Instance);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "About")]
        static extern void apiAbout();


        [DllImport(@"Dll\ML4021.dll", EntryPoint = "GetDeviceCount")]
        static extern uint apiGetDeviceCount();

        /// <summary>
        /// Last device count seen by GetDeviceCount; starting at 0 means the array is only resized
        /// once a non-zero count differs from it.
        /// </summary>
        private uint devicesChange = 0;
        #endregion

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Ping")]
        static extern MPResult apiPing(ushort Instance, byte[] inBuff);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Reset_MCU")]
        static extern MPResult apiReset_MCU(ushort Instance);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Reset_MCU_Boot")]
        static extern MPResult apiReset_MCU_Boot(ushort Instance);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "SetDeviceID")]
        static extern MPResult apiSetDeviceID(ushort Instance, byte D_ID);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "SetPort")]
        static extern MPResult apiSetPort(ushort Instance, byte t_Port, byte Val);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "GetPort")]
        static extern MPResult apiGetPort(ushort Instance, byte t_Port, ref byte inBuff);


        [DllImport(@"Dll\ML4021.dll", EntryPoint = "I2C_Write")]
        static extern MPResult apiI2C_Write(ushort Instance, byte SlaveAddress, byte[] DtBuff, byte Length, byte I2CStart, byte I2CStop);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "I2C_Read")]
        static extern MPResult apiI2C_Read(ushort Instance, byte SlaveAddress, byte Length, byte[] DtBuff, byte I2CStart, byte I2CStop);


        [DllImport(@"Dll\ML4021.dll", EntryPoint = "SetPE")]
        static extern MPResult apiSetPE(Int32 Instance, byte SlaveAdd, byte Val);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "GetPE")]
        static extern MPResult apiGetPE(Int32 Instance, byte SlaveAdd, ref byte Val);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "EEPROM_Write")]
        static extern MPResult apiEEPROM_Write(Int32 Instance, byte block, byte Address, byte Data);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "EEPROM_Read")]
        static extern MPResult apiEEPROM_Read(Int32 Instance, byte block, byte Address, ref byte Data);

        [DllImport(@"Dll\ML4021.dll", EntryPoint = "GetIntADC")]
        static extern MPResult apiGetIntADC(int Instance, byte ADCchannel, ref byte receive_buffer);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "SetPower")]
        static extern MPResult apiSetPower(int Instance, byte rate);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "SetFan_ON_OFF")]
        static extern MPResult apiSetFan_ON_OFF(int Instance, byte Enable);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Set_PWM")]
        static extern MPResult apiSet_PWM(int Instance, byte channel, byte value);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "GetCurrent_sens")]
        static extern MPResult apiGetCurrent_sens(int Instance, UInt16 Address, ref double Data);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Get_VCC")]
        static extern MPResult apiGet_VCC(int Instance, ref double Data);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Get_VCCTX")]
        static extern MPResult apiGet_VCCTX(int Instance, ref double Data);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Get_VCCRX")]
        static extern MPResult apiGet_VCCRX(int Instance, ref double Data);
        [DllImport(@"Dll\ML4021.dll", EntryPoint = "Get_temperature")]
        static extern MPResult apiGet_temperature(int Instance, ref double Data);
        #endregion

        private static bool printAPIMessage = true;

        public bool PrintAPIMessage
        {
            get { return printAPIMessage; }
            set { printAPIMessage = value; }
        }

        private string apiMsg;

        /// <summary>
        /// Indexed by instance number and sized by GetDeviceCount; it stays null until a count
        /// differing from devicesChange is first read.
        /// </summary>
        public bool[] isConnected;

        public string APIMsg
        {
            get { return apiMsg; }
            set { apiMsg = value; }
        }

        /// <summary>
        /// A null array or out-of-range index throws inside the try and is reported as false, so an
        /// instance never opened reads as disconnected.
        /// </summary>
        public bool IsConnected(ushort ClassInstance)
        {
            try
            {
                return isConnected[ClassInstance];
            }
            catch (Exception)
            {
                return false;
            }
        }

        public MPResult OpenUSBPort(ushort ClassInstance)
        {
            MPResult Statut = apiOpenUSBPort(ClassInstance);
            if (Statut == MPResult.MPUSB_SUCCES)
            {
                // If the array is missing or too short, the count is refreshed to grow it; if the
                // new count still does not exceed ClassInstance, the assignment below throws, and
                // nothing here catches it.
                if (isConnected == null || ClassInstance >= isConnected.Length) GetDeviceCount();
                isConnected[ClassInstance] = true;
            }
            return Statut;
        }

        public MPResult CloseUSBPort(ushort ClassInstance)
        {
            // The native call returns true on success, so the flag becomes false after a
            // successful close and stays true after a failed one.
            bool err = false;
            err = apiCloseUSBPort(ClassInstance);
            if (isConnected != null && ClassInstance < isConnected.Length)
                isConnected[ClassInstance] = !err;

            if (err == false)
                return MPResult.MPUSB_FAIL;
            else
                return MPResult.MPUSB_SUCCES;
        }

        public uint GetDeviceCount()
        {
            uint Count = apiGetDeviceCount();
            if (Count != devicesChange)
            {
                // Array.Resize keeps existing flags up to the new length and fills new slots with
                // false; for example a count going from 2 to 3 turns [true,false] into
                // [true,false,false], while shrinking drops the flags of higher instances.
                Array.Resize(ref isConnected, (int)Count);
                devicesChange = Count;
            }
            return (Count);
        }

        public MPResult Ping(ushort ClassInstance, ref FWInfo PingInfo)
        {
            MPResult Status = MPResult.MPUSB_FAIL;
            try
            {
                // The reply layout used below is byte 0 device ID, byte 1 revision, and bytes 2 to
                // 20 (19 bytes) copied one char each into DateAndTime; bytes 21 to 24 are not
                // read.
                byte[] PingBuff = new byte[25];

                Status = apiPing(ClassInstance, PingBuff);
                // On any status other than MPUSB_SUCCES, PingInfo is left as the caller passed it.
                if (Status == MPResult.MPUSB_SUCCES)
                {
                    PingInfo.FWDeviceID = PingBuff[0];
                    PingInfo.FWRev = PingBuff[1];
                    PingInfo.DateAndTime = "";
                    for (int i = 2; i < 21; i++)
                        PingInfo.DateAndTime += ((char)PingBuff[i]).ToString();
                }
            }
            catch
            {
            }
            // Any exception is swallowed, and the status reached so far is returned, which is
            // MPUSB_FAIL if the native call itself threw.
            return Status;
        }

        public MPResult Reset_MCU_Boot(ushort ClassInstance)
        {
            return (apiReset_MCU_Boot(ClassInstance));
        }

        public MPResult Reset_MCU(ushort ClassInstance)
        {
            return (apiReset_MCU(ClassInstance));
        }

        public MPResult SetDeviceID(ushort ClassInstance, byte D_ID)
        {
            return (apiSetDeviceID(ClassInstance, D_ID));
        }

        public MPResult SetPort(ushort ClassInstance, byte t_port, byte val)
        {
            return (apiSetPort(ClassInstance, t_port, val));
        }

        public MPResult GetPort(ushort ClassInstance, byte t_port, ref byte val)
        {
            return (apiGetPort(ClassInstance, t_port, ref val));
        }

        public MPResult I2C_write(ushort ClassInstance, byte SlaveAddress, byte Register, byte Val)
        {
            if (!IsConnected(ClassInstance))
                return MPResult.MPUSB_FAIL;
            MPResult Status;

            // The payload is the register followed by the value, sent with both the start and stop
            // arguments set to 1.
            byte[] OutBuff = new byte[2];
            OutBuff[0] = Register;
            OutBuff[1] = Val;
            Status = apiI2C_Write(ClassInstance, SlaveAddress, OutBuff, (byte)OutBuff.Length, 1, 1);
            // The 5 ms pause runs after every write attempt, whether it succeeded or not.
            System.Threading.Thread.Sleep(5);

            return Status;
        }

        public MPResult I2C_Read(ushort ClassInstance, byte SlaveAddress, byte registerAddress, ref byte[] ReadBuff)
        {
            if (!IsConnected(ClassInstance))
                return MPResult.MPUSB_FAIL;
            MPResult Status;

            // Only the first byte of this 32-byte buffer is sent, because the length argument
            // below is 1.
            byte[] OutBuff = new byte[32];

            OutBuff[0] = registerAddress;

            // The register address is written with the stop argument 0, and the read follows only
            // if that write returns MPUSB_SUCCES.
            Status = apiI2C_Write(ClassInstance, SlaveAddress, OutBuff, 1, 1, 0);

            if (Status == MPResult.MPUSB_SUCCES)
                Status = apiI2C_Read(ClassInstance, SlaveAddress, (byte)ReadBuff.Length, ReadBuff, 1, 1);
            System.Threading.Thread.Sleep(5);

            return Status;
        }

        /// <summary>
        /// Calls the native About and always returns an empty string.
        /// </summary>
        public string About()
        {
            apiAbout();
            return "";
        }


        /// <summary>
        /// From here on the wrappers skip the IsConnected check and take the instance as Int32,
        /// passing it to the native library unchanged.
        /// </summary>
        public MPResult SetPE(Int32 Instance, byte SlaveAdd, byte Val)
        {
            return (apiSetPE(Instance, SlaveAdd, Val));
        }

        public MPResult GetPE(Int32 Instance, byte SlaveAdd, ref byte Val)
        {
            return (apiGetPE(Instance, SlaveAdd, ref Val));
        }

        public MPResult EEPROM_Write(Int32 Instance, byte block, byte Address, byte Data)
        {
            return apiEEPROM_Write(Instance, block, Address, Data);
        }

        public MPResult  EEPROM_Read(Int32 Instance, byte block, byte Address, ref byte Data)
        {
            return apiEEPROM_Read(Instance, block, Address, ref Data);
        }

        public MPResult GetIntADC(int Instance, byte ADCchannel, ref byte receive_buffer)
        {
            return apiGetIntADC(Instance, ADCchannel, ref receive_buffer);
        }

        public MPResult SetPower(int Instance, byte rate)
        {
            return apiSetPower(Instance, rate);
        }
        public MPResult SetFan_ON_OFF(int Instance, byte Enable)
        {
            return apiSetFan_ON_OFF(Instance, Enable);
        }
        public MPResult Set_PWM(int Instance, byte channel, byte value)
        {
            return apiSet_PWM(Instance, channel, value);
        }
        /// <summary>
        /// The measured value is written back through the ref double, and the status says whether
        /// it is valid; the same holds for the voltage and temperature reads below.
        /// </summary>
        public MPResult GetCurrent_sens(int Instance, UInt16 Address, ref double Data)
        {
            return apiGetCurrent_sens(Instance, Address, ref Data);
        }
        public MPResult Get_VCC(int Instance, ref double Data)
        {
            return apiGet_VCC(Instance, ref Data);
        }
        public MPResult Get_VCCTX(int Instance, ref double Data)
        {
            return apiGet_VCCTX(Instance, ref Data);
        }
        public MPResult Get_VCCRX(int Instance, ref double Data)
        {
            return apiGet_VCCRX(Instance, ref Data);
        }

        public MPResult Get_temperature(int Instance, ref double Data)
        {
            return apiGet_temperature(Instance, ref Data);
        }
    }

    /// <summary>
    /// Filled by Ping from the device's reply buffer.
    /// </summary>
    public struct FWInfo
    {
        public int FWDeviceID;
        public int FWRev;
        public string DateAndTime;
    }

    /// <summary>
    /// Ping and I2C_Read only continue on MPUSB_SUCCES, so MPUSB_SUCCESS_LESS_DATA is returned to
    /// the caller but counts as a failure in those checks.
    /// </summary>
    public enum MPResult
    {
        MPUSB_FAIL = 0,
        MPUSB_SUCCES = 1,
        MPUSB_SUCCESS_LESS_DATA = 2
    }
}
