/*
 * Holds library-wide settings and codes: the byte-order flag and the registers-per-file count as
 * static fields, the function and exception codes, and the bounds for user-defined function codes.
 * GetInstance loads both settings from a dictionary on the first call only; later calls return the
 * same object and ignore their argument.
 */
using System;
using System.Collections.Generic;

using log4net;

namespace com.dalrodor.modbus
{
    public class ModbusConstants
    {
        private static ModbusConstants objModbusConstants;
        private static ILog modbusTransportServiceLogger = LogManager.GetLogger("ModbusTransportServiceLogger");
        /// <summary>
        /// These defaults stay in force until the first GetInstance call, and the request builders
        /// read bBigEndian directly.
        /// </summary>
        public static bool bBigEndian = true;
        public static ushort usNoOfRegisterPerFile = 10000;

        public static ModbusConstants GetInstance(Dictionary<string, object> objDictionary)
        {
            if (objModbusConstants == null)
            {
                // The instance is stored before the settings load, so if LoadVariables throws,
                // later calls return it without loading again.
                objModbusConstants = new ModbusConstants();
                LoadVariables(objDictionary);

            }
            return objModbusConstants;
        }

        private static void LoadVariables(Dictionary<string, object> objDictionary)
        {
            // Both keys must be present and convertible; a missing key throws KeyNotFoundException
            // from the indexer.
            bBigEndian = Convert.ToBoolean(objDictionary["IsBigEndian"]);
            usNoOfRegisterPerFile = Convert.ToUInt16(objDictionary["NoOfRegisterPerFile"]);
            modbusTransportServiceLogger.Info("@ModbusConstants, LoadVariables, bBigEndian: " + bBigEndian + ", usNoOfRegisterPerFile: " + usNoOfRegisterPerFile);
        }

        public enum ModbusByteOrder { BigEndian, LittleEndian, ModbusBigEndian, ModbusLittleEndian };

        public enum FunctionCode : byte
        {
            ReadMultipleRegister = 0x03,
            ReadInputRegisters = 0x04,
            WriteSingleRegister = 0x06,
            WriteMultipleRegister = 0x10,
            ReadEncapsulatedInterfaceTransport = 0x2B,
            ReadFileRecord = 0x14
        };

        /// <summary>
        /// NonModbusDevice.UserDefinedFunction takes any function code, so these bounds are not
        /// checked there.
        /// </summary>
        public const byte bUserDefinedFunctionStartFrom_0 = 0x41;
        public const byte bUserDefinedFunctionEndTo_0 = 0x48;
        public const byte bUserDefinedFunctionStartFrom_1 = 0x64;
        public const byte bUserDefinedFunctionEndTo_1 = 0x6e;

        public enum ExceptionCode : byte
        {
            IllegalFunctionCode = 0x01,
            IllegalDataAddress = 0x02,
            IllegalDataValue = 0x03,
            SlaveDeviceFailure = 0x04,
            Acknowledge = 0x05,
            SlaveDeviceBusy = 0x06,
            MemoryParityError = 0x08,
            GetwayPathUnavailable = 0x0A,
            GetwayTargetDeviceFailedToResponse = 0x0B,
            ColonNotPresent = 0x51,
            LRCError = 0x52,
            CRCError = 0x53,
            TransactionIndentifierError = 0x54,
            WrongFunctionCode = 0x55,
            PDULengthInvalid = 0x56,
            SerialNumberError = 0x57,
            NoResponse = 0x58,
            /// <summary>
            /// The reply came from another device address; a local code, so it is not read as a
            /// device's own IllegalDataAddress (0x02).
            /// </summary>
            DeviceAddressMissMatch = 0x59,
            /// <summary>
            /// These aliases share values with the codes above, so converting such a value to text,
            /// as ExceptionResponse does when logging, may print any of the names for that value.
            /// </summary>
            ASCII_FRAME_ERROR = ColonNotPresent,
            LRCColonMissMatch = ColonNotPresent,
            ASCII_CHECKSUM_ERROR = LRCError,
            LRCMissMatch = LRCError,
            RTU_CHECKSUM_ERROR = CRCError,
            RtuCRC16MissMatch = CRCError,
            TransactionIdentifierMissMatch = TransactionIndentifierError
        };
    }
}
