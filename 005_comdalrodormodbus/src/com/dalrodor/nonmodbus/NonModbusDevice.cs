/*
 * Builds request PDUs for one device address and queues them to a sender thread chosen by the
 * connection's communication type, handing back a FutureResponse at once. Each request method
 * fills a DalrodorModbusPDU and swaps its 16-bit fields when ModbusConstants.bBigEndian is set or
 * the link is File. It then marks the connection CONNECTION_BUSY and calls Submit. Submit bundles
 * the PDU, its FutureResponse and the connection, and adds them to a blocking queue shared with
 * the sender, whose thread the constructor starts. The sender takes items in the order they were
 * added and sets the connection back to IDEAL after each one. Only ReadInputRegister refuses to
 * queue while the connection is busy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using com.dalrodor.util;

namespace com.dalrodor.nonmodbus
{
    public class NonModbusDevice
    {
        private ConnectionInfo objConnectionInfo;
        private byte byteDeviceAddress = 0x3C;
        private NonModbusSender objSender = null;
        /// <summary>
        /// Unbounded queue shared with the sender thread; requests leave it in the order they are
        /// added.
        /// </summary>
        private BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection = new BlockingCollection<ModbusRequestConnectionResponseInfo>();

        /// <summary>
        /// iCharDelay and iLineDelay reach only the ASCII sender.
        /// </summary>
        public NonModbusDevice(byte byteDeviceAddress, ConnectionInfo objConnectionInfo,int iCharDelay, int iLineDelay)
        {
            this.byteDeviceAddress = byteDeviceAddress;
            this.objConnectionInfo = objConnectionInfo;
            // A communication type CreateSender does not list yields null, and StartThread then
            // throws NullReferenceException out of this constructor.
            objSender = NonModbusSender.CreateSender(objConnectionInfo.GetCommunicationType(), objRequestBlockingCollection, iCharDelay,iLineDelay);
            objSender.StartThread();
        }

        public byte GetDeviceAddress()
        {
            return byteDeviceAddress;
        }

        public void SetDeviceAddres(byte byteDeviceAddress)
        {
            this.byteDeviceAddress = byteDeviceAddress;
        }

        public FutureResponse ReadInputRegister(ushort usRegisterAddress, ushort usRegisterCount)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.ReadInputRegisters;
            // No other request method has this check; the others queue even while the connection
            // is busy and set the state themselves.
            if (objConnectionInfo.GetState() == enumState.CONNECTION_BUSY)
                throw new Exception("Connection is busy");

            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            //READ INPUT REGISTER
            byte[] byteArrAddress = BitConverter.GetBytes(usRegisterAddress);
            byte[] byteArrCount = BitConverter.GetBytes(usRegisterCount);
            // BitConverter gives host byte order, so on a little-endian host 0x0010 becomes 10 00
            // and the swap turns it into 00 10; File links are always swapped.
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
            {
                byteArrAddress = ByteUtility.ReverseBytes(byteArrAddress);
                byteArrCount = ByteUtility.ReverseBytes(byteArrCount);
            }
            // Data is address then count, two bytes each: address 0x0010 and count 2 give 00 10 00
            // 02 when swapped.
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrAddress, byteArrCount);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            // The state is set before queueing, and the sender thread returns it to IDEAL once it
            // has handled the request.
            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }


        /// <summary>
        /// Builds the same four data bytes as ReadInputRegister under function code 0x03, without
        /// the busy check.
        /// </summary>
        public FutureResponse ReadMultipleRegister(ushort usRegisterAddress, ushort usRegisterCount)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.ReadMultipleRegister;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            byte[] byteArrAddress = BitConverter.GetBytes(usRegisterAddress);
            byte[] byteArrCount = BitConverter.GetBytes(usRegisterCount);
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
            {
                byteArrAddress = ByteUtility.ReverseBytes(byteArrAddress);
                byteArrCount = ByteUtility.ReverseBytes(byteArrCount);
            }
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrAddress, byteArrCount);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);

            return objModbusFutureResponse;
        }

        /// <summary>
        /// The register count fills the count and byte-count fields by itself; the length of
        /// byteArrRegisterValues is never compared with it.
        /// </summary>
        public FutureResponse WriteMultipleRegister(ushort usRegisterAddress, ushort usRegisterCount, byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.WriteMultipleRegister;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            byte[] byteArrAddress = BitConverter.GetBytes(usRegisterAddress);
            byte[] byteArrCount = BitConverter.GetBytes(usRegisterCount);
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
            {
                byteArrAddress = ByteUtility.ReverseBytes(byteArrAddress);
                byteArrCount = ByteUtility.ReverseBytes(byteArrCount);
            }

            // Register values are swapped pair by pair only for bBigEndian, not for File links,
            // unlike the address and count above.
            if (ModbusConstants.bBigEndian)
            {
                byteArrRegisterValues = ByteUtility.ReverseBytesRegisterWise(byteArrRegisterValues);
            }
            // The byte count is cut to one byte: 100 registers give 200, but 128 give 256, which
            // becomes 0.
            byte bytes = (byte)(usRegisterCount * 2);
            byte[] byteArrByteCount = new byte[] { bytes };
            byte[] byteArrAddressAndCount = ByteUtility.Combine(byteArrAddress, byteArrCount);
            byte[] byteArrData = ByteUtility.Combine(byteArrByteCount, byteArrRegisterValues);
            // Data layout is address (2), count (2), byte count (1), then values: address 1 and
            // two registers, swapped, give 00 01 00 02 04 followed by the four value bytes.
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrAddressAndCount, byteArrData);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }

        /// <summary>
        /// byteArrRegisterValues is sent as given apart from the optional pair swap, so its length
        /// sets the data length.
        /// </summary>
        public FutureResponse WriteSingleRegister(ushort usRegisterAddress, byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.WriteSingleRegister;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            byte[] byteArrAddress = BitConverter.GetBytes(usRegisterAddress);
            // Here the address and the value bytes swap under the same condition, File links
            // included, and the data has no count field.
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
            {
                byteArrAddress = ByteUtility.ReverseBytes(byteArrAddress);
                byteArrRegisterValues = ByteUtility.ReverseBytesRegisterWise(byteArrRegisterValues);
            }
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrAddress, byteArrRegisterValues);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }

        public FutureResponse ReadEncapsulatedInterfaceTransport(byte byteMeiType, byte byteReadDeviceIdCode, byte byteObjectId)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.ReadEncapsulatedInterfaceTransport;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            byte[] byteArrMeiType = new byte[] { byteMeiType };
            byte[] byteArrReadDeviceIdCode = new byte[] { byteReadDeviceIdCode };
            byte[] byteArrObjectId = new byte[] { byteObjectId };
            // Three single bytes with no byte-order handling.
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrMeiType, byteArrReadDeviceIdCode, byteArrObjectId);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }


        public FutureResponse ReadFileRecord(byte byteReferenceType, ushort usFileNumber, ushort usRecordNumber, ushort usRecordLength)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.ReadFileRecord;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);

            // 7 is the length of the one sub-request that follows: reference type 1 byte plus file
            // number, record number and record length at 2 bytes each.
            byte[] byteArrReadByteCount = new byte[] { 7 };
            byte[] byteArrReferenceType = new byte[] { byteReferenceType };
            byte[] byteArrFileNumber = BitConverter.GetBytes(usFileNumber);
            byte[] byteArrRecordNumber = BitConverter.GetBytes(usRecordNumber);
            byte[] byteArrRecordLength = BitConverter.GetBytes(usRecordLength);

            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
            {
                byteArrFileNumber = ByteUtility.ReverseBytes(byteArrFileNumber);
                byteArrRecordNumber = ByteUtility.ReverseBytes(byteArrRecordNumber);
                byteArrRecordLength = ByteUtility.ReverseBytes(byteArrRecordLength);
            }

            byte[] byteArrCombine1 = ByteUtility.Combine(byteArrReadByteCount, byteArrReferenceType, byteArrFileNumber);
            byte[] byteArrCombine2 = ByteUtility.Combine(byteArrRecordNumber, byteArrRecordLength);
            // Data layout is 07, reference type, file number, record number, record length.
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrCombine1, byteArrCombine2);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }

        public FutureResponse ReadFileRecord(List<FileRecordRequest> lstFileRecordRequest)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = (byte)ModbusConstants.FunctionCode.ReadFileRecord;

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            byte[] byteArrReadByteCount = new byte[] { 0 };
            byte[] byteArrDataAppend = null;
            int iByteCount = 0;
            // Each entry adds the same seven bytes as the single-request form, with one shared
            // count byte in front: three entries give a count of 21 followed by 21 bytes. An empty
            // list leaves the appended data null and the count 0.
            for (int iIndx = 0; iIndx < lstFileRecordRequest.Count; iIndx++)
            {
                FileRecordRequest objFileRecordRequest = lstFileRecordRequest[iIndx];
                byte[] byteArrReferenceType = new byte[] { objFileRecordRequest.GetReferenceType() };
                byte[] byteArrFileNumber = BitConverter.GetBytes(objFileRecordRequest.GetFileNumber());
                byte[] byteArrRecordNumber = BitConverter.GetBytes(objFileRecordRequest.GetRecordNumber());
                byte[] byteArrRecordLength = BitConverter.GetBytes(objFileRecordRequest.GetRecordLength());

                if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.File)
                {
                    byteArrFileNumber = ByteUtility.ReverseBytes(byteArrFileNumber);
                    byteArrRecordNumber = ByteUtility.ReverseBytes(byteArrRecordNumber);
                    byteArrRecordLength = ByteUtility.ReverseBytes(byteArrRecordLength);
                }

                byte[] byteArrCombine1 = ByteUtility.Combine(byteArrReferenceType, byteArrFileNumber);
                byte[] byteArrCombine2 = ByteUtility.Combine(byteArrRecordNumber, byteArrRecordLength);
                byte[] byteArrCombine3 = ByteUtility.Combine(byteArrCombine1, byteArrCombine2);

                iByteCount = iByteCount + byteArrCombine3.Length;
                if (byteArrDataAppend == null)
                    byteArrDataAppend = byteArrCombine3;
                else
                    byteArrDataAppend = ByteUtility.Combine(byteArrDataAppend, byteArrCombine3);
            }
            // The count is cut to one byte, so 37 entries (259 bytes) give 3.
            byteArrReadByteCount[0] = (byte)iByteCount;
            byte[] byteArrDataToSend = ByteUtility.Combine(byteArrReadByteCount, byteArrDataAppend);
            objDalrodorModbusPDU.SetData(byteArrDataToSend);

            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }

        public FutureResponse UserDefinedFunction(byte byteFunctionCode,byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
           
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            // An empty or null payload leaves the PDU data null; the bytes and function code are
            // passed as given, with no byte-order handling or range check.
            if (byteArrRegisterValues != null && byteArrRegisterValues.Length > 0)
            {
                objDalrodorModbusPDU.SetData(byteArrRegisterValues);
            }
            objConnectionInfo.SetState(enumState.CONNECTION_BUSY);
            FutureResponse objModbusFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo);
            return objModbusFutureResponse;
        }

        private FutureResponse Submit(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            // The FutureResponse goes back to the caller at once and is filled later by the sender
            // thread.
            FutureResponse objModbusFurureResponse = FutureResponse.Create(objDalrodorModbusPDU, objConnectionInfo);
            ModbusRequestConnectionResponseInfo objModbusRequestConnectionResponseInfo = new ModbusRequestConnectionResponseInfo();
            objModbusRequestConnectionResponseInfo.SetDalrodorModbusPDU(objDalrodorModbusPDU);
            objModbusRequestConnectionResponseInfo.SetModbusFutureResponse(objModbusFurureResponse);
            objModbusRequestConnectionResponseInfo.SetConnectionInfo(objConnectionInfo);
            // TryAdd with timeout -1 waits without limit, and on this unbounded collection it adds
            // at once.
            objRequestBlockingCollection.TryAdd(objModbusRequestConnectionResponseInfo, -1);
            return objModbusFurureResponse;
        }

    }
}
