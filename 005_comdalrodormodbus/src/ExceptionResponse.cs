/*
 * Builds the response for a device exception reply: SetFrame splits the frame, the first data byte
 * becomes the exception code, and the code is logged as an error with the connection's IP address
 * and the request's device address. The code can be read back raw or cast to
 * ModbusConstants.ExceptionCode.
 */
using log4net;
using com.dalrodor.comm;

namespace com.dalrodor.modbus
{
    public class ExceptionResponse : ModbusResponse
    {
        private static readonly ILog senderLogger = LogManager.GetLogger("SenderLogger");
        private byte byteExceptionCode;

        internal ExceptionResponse(byte[] byteArrResponseFrame, DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            SetFrame(byteArrResponseFrame);
            byteExceptionCode = (byte)objDataStream.ReadByte();
            senderLogger.Error("@ExceptionResponse, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", ExceptionCode: " + ((ModbusConstants.ExceptionCode)byteExceptionCode));
        }

        public byte GetExceptioncode()
        {
            return byteExceptionCode;
        }

        public ModbusConstants.ExceptionCode GetEnumExceptionCode()
        {
            return (ModbusConstants.ExceptionCode)byteExceptionCode;
        }

        public bool LogResponse()
        {
            return true;
        }
    }
}
