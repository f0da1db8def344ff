/*
 * Turns a raw response frame into a typed response by checking it against the request PDU. A null
 * or empty frame gives a plain FAILED response. A wrong device address or function code gives an
 * ExceptionResponse. User-defined codes and the six handled codes each map to their own response
 * class, and any other matching code gives a plain SUCCESSFULL response holding the frame. The
 * connection's register-swap flag goes only to the register read and write responses.
 */
using System;

using com.dalrodor.comm;

namespace com.dalrodor.modbus
{
    public class ModbusResponse : Response
    {
        public ModbusResponse()
        { }

        /// <summary>
        /// Get instance of ModbusResponse based on function class
        /// </summary>
        /// <param name="objDalrodorModbusPDU">Modbus PDU instance</param>
        /// <param name="byteArrResponseFrame">Byte array of response frame</param>
        /// <param name="_objConnectionInfo">Connection information, used for register swap setting</param>
        /// <returns>ModbusResponse instance based on function class</returns>
        public static ModbusResponse GetInsance(DalrodorModbusPDU objDalrodorModbusPDU, byte[] byteArrResponseFrame, ConnectionInfo _objConnectionInfo)
        {
            ModbusResponse objModbusResponse = new ModbusResponse();

            // This is read before the frame is checked, so a null connection info throws even when
            // the frame is empty.
            bool bRegisterSwap = _objConnectionInfo.IsRegisterSwap;

            if (byteArrResponseFrame != null && byteArrResponseFrame.Length > 0)
            {
                byte byteDeviceAddress = byteArrResponseFrame[0];

                if (byteDeviceAddress != objDalrodorModbusPDU.GetDeviceAddress())
                {
                    // Overwrites the third byte of the caller's frame with the
                    // device-address-mismatch code before building the exception response, so the
                    // passed array is changed in place.
                    byteArrResponseFrame[2] = (byte)ModbusConstants.ExceptionCode.DeviceAddressMissMatch;
                    return new ExceptionResponse(byteArrResponseFrame, objDalrodorModbusPDU, _objConnectionInfo);
                }

                byte byteFunctionCode = byteArrResponseFrame[1];

                if (byteFunctionCode < 0)
                    return new ExceptionResponse(byteArrResponseFrame, objDalrodorModbusPDU, _objConnectionInfo);
                else if (byteFunctionCode == (objDalrodorModbusPDU.GetFunctionCode() + 0x80))
                    return new ExceptionResponse(byteArrResponseFrame, objDalrodorModbusPDU, _objConnectionInfo);
                else if (byteFunctionCode != objDalrodorModbusPDU.GetFunctionCode())
                {
                    // Any other unexpected code also overwrites the caller's third byte, here with
                    // 0x55, before the exception response is built.
                    byteArrResponseFrame[2] = 0x55;
                    return new ExceptionResponse(byteArrResponseFrame, objDalrodorModbusPDU, _objConnectionInfo);
                }
                else if ((byteFunctionCode >= 0x41 && byteFunctionCode <= 0x48)
                    || (byteFunctionCode >= 0x64 && byteFunctionCode <= 0x6E)) // User defined function codes
                {
                    return new UserDefinedFunctionResponse(byteArrResponseFrame);
                }
                else
                {
                    switch (byteFunctionCode)
                    {
                        case (0x03):
                            return new ReadMultipleRegisterResponse(byteArrResponseFrame, bRegisterSwap);
                        case (0x04):
                            return new ReadInputRegisterResponse(byteArrResponseFrame, bRegisterSwap);
                        case (0x06):
                            return new WriteSingleRegisterResponse(byteArrResponseFrame, bRegisterSwap);
                        case (0x10):
                            return new WriteMultipleRegisterResponse(byteArrResponseFrame, bRegisterSwap);
                        case (0x2B):
                            return new ReadEncapsulatedInterfaceTransportResponse(byteArrResponseFrame);
                        case (0x14):
                            return new ReadFileRecordResponse(byteArrResponseFrame);
                        default:
                            {
                                objModbusResponse = new ModbusResponse();
                                objModbusResponse.SetFrame(byteArrResponseFrame);
                                objModbusResponse.SetState(enumResponseState.SUCCESSFULL);
                                return objModbusResponse;

                            }
                    }
                }
            }
            else
            {
                objModbusResponse = new ModbusResponse();
                objModbusResponse.SetState(enumResponseState.FAILED);
                return objModbusResponse;
            }
        }
    }
}
