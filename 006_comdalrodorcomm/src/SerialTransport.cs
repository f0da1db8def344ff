/*
 * Drives a System.IO.Ports serial port as a transport whose input and output are both the port's
 * BaseStream. The constructor applies every port setting but does not open the port; Connect opens
 * it and DisConnect closes it. With keep-alive off, each GetOutputStream reopens the port and each
 * ReleaseOutputStream closes it, so those two calls have to alternate.
 */
using log4net;
using System;
using System.IO.Ports;
using System.IO;

namespace com.dalrodor.comm
{
    public class SerialTransport : ConnectionInfo
    {
        private static ILog serialTransportLogger = LogManager.GetLogger("SerialTransportLogger");

        private string strCommPortName;
        private SerialPort objSerialPort = null;

        /// <summary>
        /// Baud rate, parity and both timeouts here are replaced by the constructor; data bits,
        /// buffer sizes, RTS and the line ending keep these values.
        /// </summary>
        private int iBaudRate = 9600;
        private Parity objParity = Parity.None;
        private int iDataBits = 8;
        private int iReadBufferSize = 1024;
        private int iWriteBufferSize = 1024;
        private bool bRtsEnable = false;
        private int iReadTimeout = 10;
        private int iWriteTimeout = 500;
        private string strNewLine = "\r\n";

        private bool bConnected = false;
        public SerialTransport(enumCommunicationType objEnumCommunicationType, string strCommPortName, int iBaudRate, Parity objParity, Handshake objHandshake, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
            : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive)
        {
            this.strCommPortName = strCommPortName;
            this.iBaudRate = iBaudRate;
            this.objParity = objParity;
            // These copies, not the base class values, are what the port is configured with; they
            // are equal, since both come from the same arguments.
            this.iReadTimeout = iReadTimeout;
            this.iWriteTimeout = iWriteTimeout;

            objSerialPort = new SerialPort();
            objSerialPort.PortName = this.strCommPortName;
            objSerialPort.BaudRate = iBaudRate;
            objSerialPort.Parity = objParity;
            objSerialPort.DataBits = iDataBits;
            // With no parity a frame is 1 start, 8 data and 2 stop bits; with any other parity it
            // is 1 start, 8 data, 1 parity and 1 stop bit. Both come to 11 bits.
            objSerialPort.StopBits = (objParity == Parity.None) ? StopBits.Two : StopBits.One;
            objSerialPort.ReadBufferSize = iReadBufferSize;
            objSerialPort.WriteBufferSize = iWriteBufferSize;
            objSerialPort.RtsEnable = bRtsEnable;
            objSerialPort.ReadTimeout = iReadTimeout;
            objSerialPort.WriteTimeout = iWriteTimeout;
            objSerialPort.NewLine = strNewLine;
            objSerialPort.Handshake = objHandshake;
        }

        #region Implements of ConnectionInfo
        /// <summary>
        /// Open throws if the port is missing, busy or already open; the error is logged and
        /// rethrown, leaving bConnected as it was.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                objSerialPort.Open();
                bConnected = true;
                objInputStream = objSerialPort.BaseStream;
                objOutputStream = objSerialPort.BaseStream;
            }
            catch (Exception ex)
            {
                serialTransportLogger.Error("@Connect = Exception : " + ex.ToString());
                throw;
            }
            return bConnected;
        }

        public override bool GetConnectionStatus()
        {
            return this.bConnected;
        }

        /// <summary>
        /// Only closes the port and clears the flag; the stream fields keep their references.
        /// </summary>
        public override void DisConnect()
        {
            objSerialPort.Close();
            this.bConnected = false;
        }

        public override Stream GetInputStream()
        {
            return objInputStream;
        }

        public override Stream GetOutputStream()
        {
            if (this.objOutputStream == null)
            {
                this.bConnected = Connect();
                return this.objOutputStream;
            }
            else if (this.GetKeepAlive() == false)
            {
                this.bConnected = Connect();
                return this.objOutputStream;
            }
            else
            {
                return this.objOutputStream;
            }
        }

        public override void ReleaseOutputStream()
        {
            if (this.GetKeepAlive() == false)
            {
                DisConnect();
                objOutputStream.Close();

                serialTransportLogger.Info("@ReleaseOutputStream = Released the outputstream");
            }
        }

        public override void ReleaseConnection()
        {
            DisConnect();
            objOutputStream.Close();
        }

        private void TraceService(string content)
        {
            try
            {
                util.GeneralUtility.TraceService("MAINSTCPLOG.txt", content);
            }
            catch (Exception e)
            {
                serialTransportLogger.Error("Error writing file : " + e.ToString());
            }
        }

        public override uPLibrary.Networking.M2Mqtt.MqttClient GetMqttClient()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
