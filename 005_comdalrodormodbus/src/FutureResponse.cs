using System;
using System.Threading;
using log4net;

using com.dalrodor.comm;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// Instance used to read modbus response. This instance is associated to request DalrodorModbusPDU and ConnectionInformation
    /// from which Instance has obtained via Submit method.
    /// FutureResponse Provide method to
    ///      - Get response (If response recieved)
    ///      - Get response with timeout if response not recieved
    ///      - Check request whether pending, timeout, successfull or failed.
    /// </summary>
    public class FutureResponse
    {
        private static readonly ILog modbusFutureResponseLogger = LogManager.GetLogger("ModbusFutureResponseLogger");
        /// <summary>
        /// enumResponseState that set by doRequest() in sender thread and retrieve in doProcess()
        /// </summary>
        private enumResponseState enumResponseStateValue;

        private ConnectionInfo objConnectionInfo;
        private DalrodorModbusPDU objDalrodorModbusPDU;
        private volatile bool bCompleted = false;
        private volatile Response objResponse = null;
        /// <summary>
        /// Default only; the constructor always replaces it with a value from the connection
        /// settings.
        /// </summary>
        private int monitorWaitTimeout = 120_000;
        private readonly object _responseLock = new object();

        internal FutureResponse(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            this.objConnectionInfo = objConnectionInfo;
            this.objDalrodorModbusPDU = objDalrodorModbusPDU;
            // Waiting time in milliseconds grows with the square of the retry count; e.g. retry 3,
            // read 1000, write 1000 gives 3 × 3 × (1000 + 1000 + 3000) = 45000. A retry of 0 gives
            // 0, which GetModbusResponseWithTimeout treats as 120000.
            monitorWaitTimeout = objConnectionInfo.GetRetry() * objConnectionInfo.GetRetry() * (objConnectionInfo.GetReadTimeout() + objConnectionInfo.GetWriteTimeout() + objConnectionInfo.GetRetry() * 2 * 500);
        }

        /// <summary>
        /// Create FutureResponse instance with DalrodorModbusPDU and ConnectionInformation
        /// </summary>
        /// <param name="objDalrodorModbusPDU">DalrodorModbus object</param>
        /// <param name="objConnectionInfo">ConnectionInformation</param>
        /// <returns>FutureResponse instance</returns>
        internal static FutureResponse Create(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            FutureResponse objFutureResponse = new FutureResponse(objDalrodorModbusPDU, objConnectionInfo);
            return objFutureResponse;
        }

        /// <summary>
        /// Get Response
        /// </summary>
        /// <returns>Response whether modbus or downloadresponse</returns>
        internal Response GetResponse()
        {
            lock (_responseLock)
            {
                return objResponse;
            }
        }

        /// <summary>
        /// Get modbus request instance
        /// return ModbusResponse
        /// </summary>
        internal ModbusResponse GetModbusResponse()
        {
            // Reads without the lock; objResponse is volatile so the latest value is seen, but a
            // null or non-ModbusResponse gives null.
            return objResponse as ModbusResponse;

        }

        /// <summary>
        /// Get download request instance
        /// return DownloadResponse
        /// </summary>
        internal DownloadResponse GetDownloadResponse()
        {
            return objResponse as DownloadResponse;

        }

        /// <summary>
        /// Check Response is Download Request or not
        /// </summary>
        private bool isDownloadResponse()
        {
            return objResponse?.GetType() == typeof(DownloadResponse);
        }

        /// <summary>
        /// Check Response is Modbus Request or not
        /// </summary>
        private bool isModbusResponse()
        {
            return objResponse?.GetType() == typeof(ModbusResponse);
        }

        /// <summary>
        /// Set Response. Can not set more than one time.
        /// </summary>
        /// <param name="objResponse">Response whether ModbusResponse or DownloadResponse</param>
        internal void SetResponse(Response objResponse)
        {
            modbusFutureResponseLogger.Info("@SetModbusResponse = SetModbusResponse is called, HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
            lock (_responseLock)
            {
                modbusFutureResponseLogger.Info("@SetModbusResponse = after lock (this), HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                try
                {
                    // A response may be set only once; a second call throws, but PulseAll in
                    // finally still wakes waiters.
                    if (this.objResponse != null)
                    {
                        modbusFutureResponseLogger.Info("@SetModbusResponse, throw new Exception, @SetModbusResponse, Response already set, HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                        throw new Exception("@SetModbusResponse, Response already set, HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                    }
                    if (objResponse != null)
                    {
                        this.objResponse = objResponse;
                        bCompleted = true;
                        modbusFutureResponseLogger.Info("@SetModbusResponse = Response is set, inside if (objResponse != null), HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                    }
                    // A null response leaves bCompleted false, so waiters keep waiting until their
                    // timeout after the pulse.
                    if (objResponse == null)
                        modbusFutureResponseLogger.Info("@SetModbusResponse = Response is NULL");
                }
                finally
                {
                    Monitor.PulseAll(_responseLock);
                    modbusFutureResponseLogger.Info("@SetModbusResponse = In finally, After Monitor.PulseAll(this), HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                }
            }
        }

        /// <summary>
        /// Get modbus response, waiting at most the timeout derived from the retry count and
        /// read/write timeouts of the connection.
        /// </summary>
        /// <returns>ModbusResponse after response, whether success, failed, exception etc...</returns>
        public Response GetModbusResponseWithoutTimeout()
        {
            return GetModbusResponseWithTimeout(monitorWaitTimeout);
        }

        /// <summary>
        /// Get modbus response or download response at most lTimeout milisecond. A timeout of zero or less waits at most 120000 milisecond.
        /// </summary>
        /// <returns>ModbusResponse instance due to recieved response or due to timeout occured.</returns>
        public Response GetModbusResponseWithTimeout(int lTimeOut)
        {
            modbusFutureResponseLogger.Info("@GetModbusResponseWithTimeout = Before Wait On FutureResponse(outside Lock), TimeOut: " + lTimeOut + ", HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
            lock (_responseLock)
            {
                modbusFutureResponseLogger.Info("@GetModbusResponseWithTimeout = Before Wait On FutureResponse, TimeOut: " + lTimeOut + ", HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                if (lTimeOut <= 0)
                {
                    lTimeOut = 120_000;
                }
                DateTime start = DateTime.Now;
                while (!bCompleted)
                {
                    // Wait in 500 ms slices so the timeout is checked even if a pulse is missed;
                    // the lock is released while waiting, letting SetResponse enter.
                    Monitor.Wait(_responseLock, 500);
                    if (bCompleted) break;
                    if ((DateTime.Now - start).TotalMilliseconds >= lTimeOut)
                        break;
                }
                modbusFutureResponseLogger.Info("@GetModbusResponseWithTimeout = After Wait On FutureResponse(inside Lock), TimeOut: " + lTimeOut + ", HashCode: " + GetHashCode() + ", IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
                // Marking complete after a timeout makes IsCompleted true even though objResponse
                // is still null, and a later SetResponse can still set it.
                bCompleted = true;
                // Null here means the wait timed out without a response.
                return objResponse;
            }
        }

        /// <summary>
        /// Check if modbus/download response has recieved or waiting for it has ended.
        /// </summary>
        /// <returns>True, if response has arrived or waiting has timed out. False otherwise. </returns>
        public bool IsCompleted()
        {
            return bCompleted;
        }

        /// <summary>
        /// Check Response state i.e. validation done or not, received successfully or failed
        /// </summary>
        /// <returns>enumResponseState like pending, timeout, failed, successfull</returns>
        public enumResponseState GetState()
        {
            lock (_responseLock)
            {
                return enumResponseStateValue;
            }
        }

        /// <summary>
        /// Set Response state. 
        /// </summary>
        /// <param name="enumResponseStateValue">enumResponseState like pending, timeout, failed, successfull</param>
        internal void SetState(enumResponseState enumResponseStateValue)
        {
            lock (_responseLock)
            {
                this.enumResponseStateValue = enumResponseStateValue;
            }
        }
    }
}
