/*
 * Keeps one USB host wrapper and passes each USB, port, I2C, EEPROM, power, fan, PWM and sensor
 * call to it along with a device instance number. Every wrapper result is turned into a bool or
 * value, and counts as success only when it equals MPUSB_SUCCES. Connect must open an instance
 * before the other calls are made on it. The I2C methods share the slave address held in this
 * object, and GetPort and I2CRead reuse fields as receive buffers.
 */
using System;

namespace QSFPuserGUI.app_code.Connection
{
    class ConnectionManager
    {
        
        /// <summary>
        /// Created once in the constructor, and every method forwards to it.
        /// </summary>
        WrapperQSFPPassiveHost.WrapperQSFPPassiveHost wrapper;
        /// <summary>
        /// Receives the byte read by GetPort, and each GetPort call overwrites it.
        /// </summary>
        byte tempValue;
        /// <summary>
        /// I2C slave address passed to I2CRead, I2CReadd and I2CWrite, and changeable through
        /// SlaveAddress.
        /// </summary>
        byte slaveAddress = 0xa0;
        /// <summary>
        /// Filled by I2C_Read in I2CRead and reused on each call, so I2CRead hands back a clone
        /// rather than this array.
        /// </summary>
        byte[] ReadBuff = new byte[32];
        public UInt16 conUSBinstance = 0;
       

        public ConnectionManager()
        {
            wrapper = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
        }
        public bool IsConnected(UInt16 ClassInstance)
        {
            return wrapper.IsConnected(ClassInstance);
        }
        public uint GetDeviceCount()
        {
            return wrapper.GetDeviceCount();
        }

        public byte SlaveAddress
        {
            get { return slaveAddress; }
            set { slaveAddress = value; }
        }
        /// <summary>
        /// Closes an instance that is already connected before reopening it, so each call starts
        /// from a fresh open.
        /// </summary>
        public bool Connect(UInt16 Instance)
        {
            if (wrapper.IsConnected(Instance))
            {
                Disconnect(Instance);
            }
            if (wrapper.OpenUSBPort(Instance) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES)
            {
                return true;
            }
            else
                return false;
        }

        public bool Ping(UInt16 instance, ref WrapperQSFPPassiveHost.FWInfo PingInfo)
        {
            return wrapper.Ping(instance, ref PingInfo) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Disconnect(UInt16 Instance)
        {
            if (wrapper.CloseUSBPort(Instance) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES)
            {
                return true;
            }
            else
                return false;
        }
        public string About()
        {
            return wrapper.About();
        }


        public bool SetPort(UInt16 Instance, byte port, byte value)
        {
            // Success needs both a good wrapper result and IsConnected afterwards, and the wrapper
            // write runs first because && evaluates left to right.
            if (wrapper.SetPort(Instance,port, value) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES && IsConnected(Instance))
            {
                return true;
            }
            else
                return false;
        }
        public byte GetPort(UInt16 Instance, byte port)
        {
            
            // If the read fails or the instance is not connected, 0x08 is returned in place of the
            // port value.
            if (wrapper.GetPort(Instance,port, ref tempValue) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES && IsConnected(Instance))
            {
                return tempValue;
            }
            else
                return 0x08;
            
        }
        /// <summary>
        /// The register address is cast to byte, so 256 becomes 0 and 300 becomes 44. On failure a
        /// new all-zero 32-byte array is returned.
        /// </summary>
        public byte[] I2CRead(UInt16 Instance, int registerAdress)
        {
            
            if(wrapper.I2C_Read(Instance, slaveAddress, (byte)registerAdress, ref ReadBuff) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES && IsConnected(Instance))
            {
                return (byte[])ReadBuff.Clone();
            }
            else
                return new byte[32];
        }

        /// <summary>
        /// The caller's array is replaced by a new 32-byte array before the read, so ReadBfr refers
        /// to the wrapper's buffer even when the read fails. The return value is a clone, or zeros
        /// on failure.
        /// </summary>
        public byte[] I2CReadd(UInt16 Instance, int registerAdress, ref byte[] ReadBfr)
        {
            ReadBfr = new byte[32];
            if(wrapper.I2C_Read(Instance, slaveAddress, (byte)registerAdress, ref ReadBfr) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES && IsConnected(Instance))
            {
                return (byte[])ReadBfr.Clone();
            }
            else
                return new byte[32];
        }

        /// <summary>
        /// Both the address and the value are cast to byte, so a value of 0x1FF is written as 0xFF.
        /// True needs both the wrapper's success and a live connection.
        /// </summary>
        public bool I2CWrite(UInt16 Instance, int registerAdress, int registerValue)
        {
            if(wrapper.I2C_write(Instance, slaveAddress, (byte)registerAdress, (byte)registerValue) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES && IsConnected(Instance))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// This call and those below take an int instance, report only the wrapper result, and do
        /// not check IsConnected.
        /// </summary>
        public bool SetPE( int instance, byte SlaveAdd, byte Val)
        {
            return wrapper.SetPE(instance, SlaveAdd, Val) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool GetPE( int instance, byte SlaveAdd, ref byte Val)
        {
            return wrapper.GetPE(instance,SlaveAdd, ref Val) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool EEPROM_Write( int instance, byte block, byte Address, byte Data)
        {
            return wrapper.EEPROM_Write(instance,block, Address, Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool EEPROM_Read(int instance, byte block, byte Address,ref byte Data)
        {
            return wrapper.EEPROM_Read(instance,block, Address, ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool GetIntADC(int instance, byte ADCchannel, ref byte receive_buffer)
        {
            return wrapper.GetIntADC(instance,ADCchannel,ref receive_buffer) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool SetPower(int instance, byte rate)
        {
            return wrapper.SetPower(instance,rate) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool SetFan_ON_OFF(int instance, byte Enable)
        {
            return wrapper.SetFan_ON_OFF(instance,Enable) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Set_PWM(int instance, byte channel, byte value)
        {
            return wrapper.Set_PWM(instance,channel,value) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool GetCurrent_sens(int instance, ushort Address, ref double Data)
        {
            return wrapper.GetCurrent_sens(instance,Address,ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Get_VCC(int instance, ref double Data)
        {
            return wrapper.Get_VCC(instance,ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Get_VCCTX(int instance, ref double Data)
        {
            return wrapper.Get_VCCTX(instance,ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Get_VCCRX(int instance, ref double Data)
        {
            return wrapper.Get_VCCRX(instance,ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
        public bool Get_temperature(int instance, ref double Data)
        {
            return wrapper.Get_temperature(instance, ref Data) == WrapperQSFPPassiveHost.MPResult.MPUSB_SUCCES;
        }
    }
}
