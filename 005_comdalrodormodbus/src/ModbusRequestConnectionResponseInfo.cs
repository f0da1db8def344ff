using com.dalrodor.comm;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// Provide a wrapper class for DalrodorModbusPDU, ConnectionInformation and FutureResponse
    /// Because at sometime request has to made on multiple response, measn request has to distribute
    /// for decenteralised network within the same LAN.
    /// Modbus PDU fro request, Connection information from modbus device and FutureResponse
    /// to get response at last.
    /// </summary>
    public class ModbusRequestConnectionResponseInfo
    {
        /// <summary>
        /// One queue item: the request, the connection it goes to, and the FutureResponse the
        /// sender completes, so one sender can serve many connections.
        /// </summary>
        private DalrodorModbusPDU objDalrodorModbusPDU;
        private ConnectionInfo objConnectionInfo;
        private FutureResponse objModbusFutureResponse;

        /// <summary>
        /// default constructor to created ModbusRequestConnectionResponseInfo
        /// objectModbusRequestConnectionResponseInfo
        /// </summary>
        internal ModbusRequestConnectionResponseInfo()
        { }

        /// <summary>
        /// get CModbusRequestConnectionResponseInfo
        /// return DalrodorModbusPDU
        /// </summary>
        internal DalrodorModbusPDU GetDalrodorModbusPDU()
        {
            return objDalrodorModbusPDU;
        }

        ///<summary>
        /// set CModbusRequestConnectionResponseInfo with DalrodorModbusPDU
        ///return void
        /// </summary>
        internal void SetDalrodorModbusPDU(DalrodorModbusPDU objDalrodorModbusPDU)
        {
            this.objDalrodorModbusPDU = objDalrodorModbusPDU;
        }

        /// <summary>
        /// get ConnectionInfo instance from DalrodorModbusPDU
        /// return ConnectionInfo instance
        /// </summary>
        internal ConnectionInfo GetConnectionInfo()
        {
            return objConnectionInfo;
        }
        /// <summary>
        /// set Connection Inofrmation
        /// return void
        /// ConnectionInfo
        /// </summary>
        internal void SetConnectionInfo(ConnectionInfo objConnectionInfo)
        {
            this.objConnectionInfo = objConnectionInfo;
        }
        /// <summary>
        /// get FutureResponse instance from DalrodorModbusPDU
        /// return FutureResponse
        /// </summary>
        internal FutureResponse GetModbusFutureResponse()
        {
            return objModbusFutureResponse;
        }
        /// <summary>
        /// method to set FutureResponse in DalrodorModbusPDU
        /// return void
        /// parameter DalrodorModbusPDU
        /// </summary>
        internal void SetModbusFutureResponse(FutureResponse objModbusFutureResponse)
        {
            this.objModbusFutureResponse = objModbusFutureResponse;
        }
    }
}
