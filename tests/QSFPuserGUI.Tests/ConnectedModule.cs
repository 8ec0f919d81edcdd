using System;
using QSFPuserGUI.app_code.MSA;

namespace QSFPuserGUI.Tests
{
    /// <summary>
    /// An MSAManager joined to adapter 0 of the ML4021 stand-in as MainWindow joins it: GetDeviceCount, MSAUsbInstance,
    /// Connect, SelectModule. The module's bytes are written through MSAManager.I2CWrite.
    /// </summary>
    public abstract class ConnectedModule : IDisposable
    {
        internal readonly MSAManager msa = new MSAManager();

        protected ConnectedModule()
        {
            msa.GetDeviceCount();
            msa.MSAUsbInstance = 0;
            if (!msa.Connect())
            {
                throw new InvalidOperationException("adapter 0 of the stand-in did not connect");
            }
            msa.SelectModule();
        }

        protected void Write(int page, int address, params byte[] bytes)
        {
            // Address 127 selects the upper page, so the page is chosen before the data; bytes at
            // 128 and above then land on that page.
            msa.I2CWrite(127, page);
            for (int i = 0; i < bytes.Length; i++)
            {
                msa.I2CWrite(address + i, bytes[i]);
            }
        }

        protected byte Read(int page, int address)
        {
            // Read also leaves its page selected, so the page in effect afterwards is whichever
            // the last Write or Read chose.
            msa.I2CWrite(127, page);
            return msa.I2CRead(address)[0];
        }

        public void Dispose()
        {
            msa.Disconnect();
        }
    }
}
