/*
 * Exception that carries a response frame and, optionally, a Modbus exception code. The
 * single-argument constructor leaves the code at the enum's zero value, so GetMessage and
 * GetExceptionCode then report that value. No message is passed to the base Exception.
 */
using System;

namespace com.dalrodor.modbus
{
    internal class ModbusResponseCheckException : Exception
    {
        private ModbusConstants.ExceptionCode enumExceptionCode;
        private byte[] byteArrResponseFrame = null;
        internal ModbusResponseCheckException(byte[] byteArrResponseFrame, ModbusConstants.ExceptionCode exceptionCode)
        {
            this.byteArrResponseFrame = byteArrResponseFrame;
            this.enumExceptionCode = exceptionCode;
        }

        internal ModbusResponseCheckException(byte[] byteArrResponseFrame)
        {
            this.byteArrResponseFrame = byteArrResponseFrame;
        }

        internal byte[] GetResponseFrame()
        {
            return this.byteArrResponseFrame;
        }

        internal string GetMessage()
        {
            return enumExceptionCode.ToString();
        }

        internal ModbusConstants.ExceptionCode GetExceptionCode()
        {
            return enumExceptionCode;
        }
        /// <summary>
        /// Settable byte kept apart from the enum code and set by neither constructor.
        /// </summary>
        public byte GetExceptioncode { get; set; }
    }
}
