/*
 * Wraps a generic HID device, chosen by vendor id, product id and device path, as a transport
 * whose input and output streams both come from the HID helper's file stream. Connect looks the
 * device up and fills both streams under a lock. GetOutputStream reconnects when no stream exists
 * yet or keep-alive is off. ReleaseOutputStream closes both streams only when keep-alive is off,
 * while ReleaseConnection always closes them.
 */
using com.dalrodor.comm.util;
using System;
using System.IO;
using uPLibrary.Networking.M2Mqtt;
using usbGenericHidCommunications;

namespace com.dalrodor.comm
{
    public class UsbTransport : ConnectionInfo
    {
        usbGenericHidCommunication objUsbHID = null;
        /// <summary>
        /// Serialises Connect and the two release methods, so streams are not replaced and closed
        /// at the same moment.
        /// </summary>
        private readonly object _syncLock = new object();
        int iVid = 0;
        int iPid = 0;
        string strDevicePath = "";
        int iReadTimeout = 10, iWriteTimeout = 500;
        string strNewLine = "\r\n";
        bool bConnected = false;
        byte[] byteArrReceived = null;
        public UsbTransport(enumCommunicationType objEnumCommunicationType, int iVid, int iPid, string devicePath, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
           : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive, "")
        {
            this.iVid = iVid;
            this.iPid = iPid;
            this.strDevicePath = devicePath;
            this.DevicePath = devicePath;
            // The HID helper is built once here, and every later Connect call reuses it instead of
            // making a new one.
            objUsbHID = new usbGenericHidCommunication(this.iVid, this.iPid, strDevicePath);
        }

        public override bool Connect()
        {
            lock (_syncLock)
            {
                try
                {
                    // If the device lookup throws, the exception reaches the caller and the
                    // connected flag keeps its previous value.
                    objUsbHID.findTargetDevice();
                    bConnected = true;

                    objInputStream = objUsbHID.getFileStream();
                    objOutputStream = objUsbHID.getFileStream();
                }
                catch
                {
                    throw;
                }

                return bConnected;
            }
        }

        public override bool GetConnectionStatus()
        {
            return bConnected;
        }

        public override void DisConnect()
        {
            // Only the flag is cleared here; the streams stay open until a release method closes
            // them.
            bConnected = false;
        }

        public override Stream GetInputStream()
        {
            return objInputStream;
        }

        public override Stream GetOutputStream()
        {
            // A missing stream (first use or after a release) triggers a fresh Connect, and so
            // does keep-alive being off, so with keep-alive off every call fetches both streams
            // again.
            if (objOutputStream == null)
            {
                bConnected = Connect();
                return objOutputStream;
            }
            else if (!this.GetKeepAlive())
            {
                bConnected = Connect();
                return objOutputStream;
            }

            return objOutputStream;
        }

        public override void ReleaseOutputStream()
        {
            lock (_syncLock)
            {
                // With keep-alive on, the streams survive between requests and only
                // ReleaseConnection closes them.
                if (!GetKeepAlive())
                {
                    if (objOutputStream != null)
                    {
                        objOutputStream.Close();
                        objOutputStream = null;
                    }

                    if (objInputStream != null)
                    {
                        objInputStream.Close();
                        objInputStream = null;
                    }
                    bConnected = false;
                }
            }
        }
        public override void ReleaseConnection()
        {
            lock (_syncLock)
            {
                try
                {
                    if (objInputStream != null)
                    {
                        objInputStream.Close();
                        objInputStream = null;
                    }
                    if (objOutputStream != null)
                    {
                        objOutputStream.Close();
                        objOutputStream = null;
                    }
                    bConnected = false;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Appends one line to a fixed log file through GeneralUtility; if that throws, the message
        /// goes to debug output instead.
        /// </summary>
        private void TraceService(string content)
        {
            try
            {
                GeneralUtility.TraceService("MAINSTCPLOG.txt", content);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error writing file : " + e.ToString());
            }
        }

        /// <summary>
        /// Command byte 129, 130, 131 or 132 maps to 1, 2, 3 or 4, and any other value returns 0;
        /// for example, 131 gives 3 and 128 gives 0.
        /// </summary>
        public int getNumberOfReports(byte bCommand)
        {
            int intNumeberOfReports = 0;
            if (bCommand == 129) intNumeberOfReports = 1;
            if (bCommand == 130)
                intNumeberOfReports = 2;
            if (bCommand == 131) intNumeberOfReports = 3;
            if (bCommand == 132)
                intNumeberOfReports = 4;
            return intNumeberOfReports;
        }

        public override MqttClient GetMqttClient()
        {
            throw new NotImplementedException();
        }
    }
}
