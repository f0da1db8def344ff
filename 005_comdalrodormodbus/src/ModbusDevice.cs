using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using com.dalrodor.comm;
using com.dalrodor.util;
using com.dalrodor.modbus;
using log4net;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// This class has responsibility to forward device specific modbus request to modbus transport service.
    /// </summary>
    public class ModbusDevice
    {
        private static readonly ILog modbusTransportServiceLogger = LogManager.GetLogger("ModbusTransportServiceLogger");

        /// <summary>
        /// Device address of remote modbus device
        /// </summary>
        private byte byteDeviceAddress = 0x3C;

        private ConnectionInfo objConnectionInfo;
        private string strDeviceSerialNumber;
        private int iIdentifier;
        private BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection;
        private ModbusSender objSender = null;


        /// <summary>
        /// Builds a device with its own request queue and starts a dedicated sender thread on it;
        /// each instance made this way owns a background thread until ShutdownSenderThread is
        /// called.
        /// </summary>
        public ModbusDevice(byte byteDeviceAddress, ConnectionInfo objConnectionInfo, int iCharDelay, int iLineDelay, string strDeviceSerialNumber = "", int iIdentifier = 77)
        {
            this.byteDeviceAddress = byteDeviceAddress;
            this.objConnectionInfo = objConnectionInfo;
            this.strDeviceSerialNumber = strDeviceSerialNumber;
            this.iIdentifier = iIdentifier;
            objRequestBlockingCollection = new BlockingCollection<ModbusRequestConnectionResponseInfo>();
            // The sender is chosen by the connection's communication type and drains
            // objRequestBlockingCollection, so the queue must exist before this call.
            objSender = ModbusSender.CreateSender(objConnectionInfo.GetCommunicationType(), objRequestBlockingCollection, iCharDelay, iLineDelay);
            // Starting here means requests submitted right after construction are picked up
            // without a separate start step.
            objSender.StartThread();

            ModbusDevice.modbusTransportServiceLogger.Info("@GetInstance, Instance of ModbusDevice created, " +
                "enumCommunicationType: " + objConnectionInfo.GetCommunicationType() + ", " +
                "iCharDelay: " + iCharDelay + ", " +
                "iLineDelay: " + iLineDelay +
                " create new modbusSender");
        }

        /// <summary>
        /// Shares a queue and sender supplied by the caller, so several devices on one link can
        /// feed one sender thread; no thread is started here, and shutting it down from one device
        /// stops it for all that share it.
        /// </summary>
        public ModbusDevice(byte byteDeviceAddress, ConnectionInfo objConnectionInfo, int iCharDelay, int iLineDelay,
           BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection, ModbusSender objSender, string strDeviceSerialNumber = "", int iIdentifier = 77)
        {
            this.byteDeviceAddress = byteDeviceAddress;
            this.objConnectionInfo = objConnectionInfo;
            this.strDeviceSerialNumber = strDeviceSerialNumber;
            this.iIdentifier = iIdentifier;
            this.objRequestBlockingCollection = objRequestBlockingCollection;
            // This reference may be null; ShutdownSenderThread checks for that.
            this.objSender = objSender;

            ModbusDevice.modbusTransportServiceLogger.Info("@GetInstance, Instance of ModbusDevice created, " +
                "enumCommunicationType: " + objConnectionInfo.GetCommunicationType() + ", " +
                "iCharDelay: " + iCharDelay + ", " +
                "iLineDelay: " + iLineDelay +
                ", use existing modbusSender");
        }

        ///<summary>
        /// Get Sender instance from Modbus Device
        /// return Sender instance
        /// parameter void
        /// </summary>
        public ModbusSender GetModbusSender()
        {
            return objSender;
        }
        ///<summary>
        /// Get BlockingCollection instance from Modbus Device
        /// return BlockingCollection<ModbusRequestConnectionResponseInfo> instance
        /// parameter void
        /// </summary>
        public BlockingCollection<ModbusRequestConnectionResponseInfo> GetBlockingCollection()
        {
            return objRequestBlockingCollection;
        }
        /// <summary>
        /// Get current device address after set operation
        /// </summary>
        public byte GetDeviceAddress()
        {
            return byteDeviceAddress;
        }

        /// <summary>
        /// Set new device address, so that remote modbus device can entertain on this address
        /// </summary>
        /// <param name="byteDeviceAddress"></param>
        public void SetDeviceAddres(byte byteDeviceAddress)
        {
            // Only requests built after this call use the new address; requests already queued
            // keep the address they were built with.
            this.byteDeviceAddress = byteDeviceAddress;
        }

        /// <summary>
        /// Read input register(3X) of modbus device based on register address and register count (Function code: 0x04)
        /// </summary>
        /// <param name="usRegisterAddress">Register address from where its required to read value</param>
        /// <param name="usRegisterCount">No. of register required to read</param>
        /// <returns>FutureResponse instance through which modbus response resides</returns>
        public FutureResponse ReadInputRegister(ushort usRegisterAddress, ushort usRegisterCount)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x04;
            // Only this method refuses to build a request while the connection is busy; the other
            // request builders queue regardless of state.
            if(objConnectionInfo.GetState() == enumState.BUSY)
                throw new Exception("Connection is busy");

            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // convert register address to byte array

            byte[] byteArrRegisterAddress = BitConverter.GetBytes(usRegisterAddress);

            // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterAddress = ByteUtility.ReverseBytes(byteArrRegisterAddress);

            // convert register count to byte array
            byte[] byteArrRegisterCount = BitConverter.GetBytes(usRegisterCount);

            // convert bytAE array of register count to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterCount = ByteUtility.ReverseBytes(byteArrRegisterCount);

            // combine register address n register count bAE array
            byte[] byteArrData = ByteUtility.Combine(byteArrRegisterAddress, byteArrRegisterCount);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            // The connection is marked busy before queuing, so a second ReadInputRegister on the
            // same connection throws until something outside this class resets the state.
            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request
            
            return objFutureResponse;
        }
        


        /// <summary>
        /// Read multiple register of modbus device based on register address and register count (Function code: 0x03)
        /// </summary>
        /// <param name="usRegisterAddress">Register address from where its required to read value</param>
        /// <param name="usRegisterCount">No. of register required to read</param>
        /// <returns>FutureResponse instance through which modbus response resides</returns>
        public FutureResponse ReadMultipleRegister(ushort usRegisterAddress, ushort usRegisterCount)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x03;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // convert register address to byte array
            byte[] byteArrRegisterAddress = BitConverter.GetBytes(usRegisterAddress);

            // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterAddress = ByteUtility.ReverseBytes(byteArrRegisterAddress);

            // convert register count to byte array
            byte[] byteArrRegisterCount = BitConverter.GetBytes(usRegisterCount);

            // convert bytAE array of register count to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterCount = ByteUtility.ReverseBytes(byteArrRegisterCount);


            // combine register address n register count bAE array
            byte[] byteArrData = ByteUtility.Combine(byteArrRegisterAddress, byteArrRegisterCount);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request
           
            return objFutureResponse;
        }

        /// <summary>
        /// Write multiple register of modbus device based on register address and register count (Function code: 0x10)
        /// </summary>
        /// <param name="usRegisterAddress">Register address from where its required to write value</param>
        /// <param name="usRegisterCount">No. of register required to write</param>
        /// <param name="byteArrRegisterValues">Values which to be written to corresponding register address and count</param>
        /// <returns>FutureResponse instance through which modbus response resides</returns>
        public FutureResponse WriteMultipleRegister(ushort usRegisterAddress, ushort usRegisterCount, byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x10;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // Register address as Byte Array
            byte[] byteArrRegisterAddress = BitConverter.GetBytes(usRegisterAddress);

            // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterAddress = ByteUtility.ReverseBytes(byteArrRegisterAddress);

            // convert register count to byte array
            byte[] byteArrRegisterCount = BitConverter.GetBytes(usRegisterCount);

            // convert bytAE array of register count to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                byteArrRegisterCount = ByteUtility.ReverseBytes(byteArrRegisterCount);

            // convert bytAE array of register values to reverse order if Ab is in big endian
            //bcoz that's how register values stored in device. 
            if (ModbusConstants.bBigEndian)
            {
                // Values are swapped per register only for the big endian setting; unlike the
                // address and count, MODBUS_IP alone does not trigger this swap here.
                byteArrRegisterValues = ByteUtility.ReverseBytesRegisterWise(byteArrRegisterValues);
            }

             // The byte count is a single byte, so usRegisterCount above 127 wraps, e.g. 128
             // registers gives 256, stored as 0. It is computed from the count, not from the
             // length of byteArrRegisterValues, so the two must agree (count 2 needs 4 value
             // bytes).
             byte byteLength = (byte) (usRegisterCount * 2);

            // convert a single length to byte array
            byte[] byteArrRegisterLength = { byteLength };

            // combine register address n count bAE array
            byte[] byteArrDataPart1 = ByteUtility.Combine(byteArrRegisterAddress, byteArrRegisterCount);

            // combine length n register values bAE array
            byte[] byteArrDataPart2 = ByteUtility.Combine(byteArrRegisterLength, byteArrRegisterValues);

            // combine byteArrDataPart1 n byteArrDataPart2 to get whole data array
            byte[] byteArrData = ByteUtility.Combine(byteArrDataPart1, byteArrDataPart2);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData); 

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request
            
            return objFutureResponse;
        }


        /// <summary>
        /// Write single register of modbus device based on register address (Function code: 0x06)
        /// </summary>
        /// <param name="usRegisterAddress">Register address to which value is to be written</param>
        /// <param name="byteArrRegisterValues">Values which to be written to corresponding register address</param>
        /// <returns>FutureResponse instance through which modbus response resides</returns>
        public FutureResponse WriteSingleRegister(ushort usRegisterAddress, byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x06;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // Register address as Byte Array
            byte[] byteArrRegisterAddress = BitConverter.GetBytes(usRegisterAddress);

            // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
            {
                byteArrRegisterAddress = ByteUtility.ReverseBytes(byteArrRegisterAddress);
                // Here the values are swapped together with the address, so for MODBUS_IP they are
                // swapped as well, unlike in WriteMultipleRegister.
                byteArrRegisterValues = ByteUtility.ReverseBytesRegisterWise(byteArrRegisterValues);
            }

            // combine register address n register values bAE array
            byte[] byteArrData = ByteUtility.Combine(byteArrRegisterAddress, byteArrRegisterValues);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request
            

            return objFutureResponse;
        }

        /// <summary>
        /// Read Encapsulated Interface Transport Device object id from external modbus device
        /// </summary>
        /// <param name="byteMeiType">MEI type of the request</param>
        /// <param name="byteReadDeviceIdCode">Different data access mechanisms</param>
        /// <param name="byteObjectId">hex value of device object number</param>
        /// <returns></returns>
        public FutureResponse ReadEncapsulatedInterfaceTransport(byte byteMeiType, byte byteReadDeviceIdCode, byte byteObjectId)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            // Function 0x2B carries the MEI type, read device id code and object id as single
            // bytes, so no byte order conversion applies.
            byte byteFunctionCode = 0x2B;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            byte[] byteArrMEIType = { byteMeiType };
            byte[] byteArrReadDeviceIdCode = { byteReadDeviceIdCode };
            byte[] byteArrObjectId = { byteObjectId };

            // combine MEI type, read device id code n object id bAE array
            byte[] byteArrData = ByteUtility.Combine(byteArrMEIType, byteArrReadDeviceIdCode, byteArrObjectId);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request 
        

            return objFutureResponse;
        }

        /// <summary>
        /// Read file record(s) from external modbus device
        /// </summary>
        /// <param name="byteReferenceType">The reference type of the file to be read, in this case always 0x06</param>
        /// <param name="usFileNumber">The file to be read, numbered 0x0000 - 0x270F</param>
        /// <param name="usRecordNumber">The record number within the file, 0 to 9999</param>
        /// <param name="usRecordLength">The length of the record, in this case always 125</param>
        /// <returns></returns>
        public FutureResponse ReadFileRecord(byte byteReferenceType, ushort usFileNumber, ushort usRecordNumber, ushort usRecordLength)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x14;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // 0x07 is the per-request byte count: 1 reference type byte plus three 2-byte fields
            // (file number, record number, record length).
            byte byteReferenceLength = 0x07;
            byte[] byteArrReferenceLength = { byteReferenceLength };
            byte[] byteArrReferenceType = { byteReferenceType };

            // Register address as Byte Array
            byte[] byteArrFileNumber = BitConverter.GetBytes(usFileNumber);
            byte[] byteArrRecordNumber = BitConverter.GetBytes(usRecordNumber);
            byte[] byteArrRecordLength = BitConverter.GetBytes(usRecordLength);

            // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
            //bcoz modbusip or modbustcp only works on big endian format
            // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
            if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
            {
                byteArrFileNumber = ByteUtility.ReverseBytes(byteArrFileNumber);
                byteArrRecordNumber = ByteUtility.ReverseBytes(byteArrRecordNumber);
                byteArrRecordLength = ByteUtility.ReverseBytes(byteArrRecordLength);
            }

            // combine reference length, reference type n file number bAE array
            byte[] byteArrDataPart1 = ByteUtility.Combine(byteArrReferenceLength, byteArrReferenceType, byteArrFileNumber);

            // combine record number n record length bAE array
            byte[] byteArrDataPart2 = ByteUtility.Combine(byteArrRecordNumber, byteArrRecordLength);

            // combine byteArrDataPart1 n byteArrDataPart2 to get whole data array
            byte[] byteArrData = ByteUtility.Combine(byteArrDataPart1, byteArrDataPart2);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request 
            
            return objFutureResponse;
        }

        /// <summary>
        /// Read file record(s) from external modbus device
        /// </summary>
        /// <param name="lstFileRecordRequest">File record requests, each with reference type, file number, record number and record length</param>
        /// <returns></returns>
        public FutureResponse ReadFileRecord(List<FileRecordRequest> lstFileRecordRequest)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            byte byteFunctionCode = 0x14;
            
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);

            // Placeholder for the total byte count, filled after the loop once every sub request
            // is known.
            byte[] byteArrDataLength = { 0x00 };


            byte[] byteArrData = null;
            int iDataLength = 0;
            // Each sub request adds 7 bytes, e.g. 3 requests give a byte count of 21.
            for (int iCounter = 0; iCounter < lstFileRecordRequest.Count; iCounter++)
            {
                FileRecordRequest objFileRecordRequest = lstFileRecordRequest[iCounter];

                byte[] byteArrReferenceType = { objFileRecordRequest.GetReferenceType() };

                // Register address as Byte Array
                byte[] byteArrFileNumber = BitConverter.GetBytes(objFileRecordRequest.GetFileNumber());
                byte[] byteArrRecordNumber = BitConverter.GetBytes(objFileRecordRequest.GetRecordNumber());
                byte[] byteArrRecordLength = BitConverter.GetBytes(objFileRecordRequest.GetRecordLength());

                // convert bytAE array of register address to reverse order if Ab is in big endian or device communi tion is in modbus_ip or ModbusTCP 
                //bcoz modbusip or modbustcp only works on big endian format
                // Bytes and bits are indexed conventionally from LSB (lowest value or least significant bit) to MSB (highest value or most significant bit).
                if (ModbusConstants.bBigEndian || objConnectionInfo.GetCommunicationType() == enumCommunicationType.MODBUS_IP)
                {
                    byteArrFileNumber = ByteUtility.ReverseBytes(byteArrFileNumber);
                    byteArrRecordNumber = ByteUtility.ReverseBytes(byteArrRecordNumber);
                    byteArrRecordLength = ByteUtility.ReverseBytes(byteArrRecordLength);
                }

                // combine reference type n file number bAE array
                byte[] byteArrDataPart1 = ByteUtility.Combine(byteArrReferenceType, byteArrFileNumber);

                // combine record number n record length bAE array
                byte[] byteArrDataPart2 = ByteUtility.Combine(byteArrRecordNumber, byteArrRecordLength);

                // combine byteArrDataPart1 n byteArrDataPart2 to get whole data array
                byte[] byteArrDataPart3 = ByteUtility.Combine(byteArrDataPart1, byteArrDataPart2);

                // add length of this sub request to total data length
                iDataLength += byteArrDataPart3.Length;

                // append this sub request to whole data array
                if (byteArrData == null)
                    byteArrData = byteArrDataPart3;
                else
                    byteArrData = ByteUtility.Combine(byteArrData, byteArrDataPart3);
            }

            // The count is cast to one byte, so more than 36 sub requests (37 × 7 = 259) wrap. An
            // empty list leaves byteArrData null before this Combine.
            byteArrDataLength[0] = (byte)iDataLength;
            // combine byteArrDataLength n byteArrData to get whole data array
            byteArrData = ByteUtility.Combine(byteArrDataLength, byteArrData);

            // set data in DalrodorModbusPDU
            objDalrodorModbusPDU.SetData(byteArrData);

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request 
           
            return objFutureResponse;
        }

        /// <summary>
        /// method to send user defined function 
        /// </summary>
        /// <param name="byteFunctionCode"></param>
        /// <param name="byteArrRegisterValues"></param>
        /// <returns></returns>
        public FutureResponse UserDefinedFunction(byte byteFunctionCode, byte[] byteArrRegisterValues)
        {
            DalrodorModbusPDU objDalrodorModbusPDU = new DalrodorModbusPDU();
            objDalrodorModbusPDU.SetDeviceAddress(byteDeviceAddress);
            objDalrodorModbusPDU.SetFunctionCode(byteFunctionCode);
            objDalrodorModbusPDU.SetSerialNumber(strDeviceSerialNumber);
            objDalrodorModbusPDU.SetIdentifier(iIdentifier);
            // Null or empty data leaves the PDU data unset, so only the function code is sent.
            if (byteArrRegisterValues != null && byteArrRegisterValues.Length > 0)
            {
                objDalrodorModbusPDU.SetData(byteArrRegisterValues);
            }

            // set state of connection busy for getting access multiple threads
            objConnectionInfo.SetState(enumState.BUSY);

            FutureResponse objFutureResponse = Submit(objDalrodorModbusPDU, objConnectionInfo); // submit request 
            
            return objFutureResponse;
        }

        /// <summary>
        /// Submit modbus request to the sender queue of this device
        /// </summary>
        /// <param name="objDalrodorModbusPDU">DalrodorModbusPDU to made from modbus request</param>
        /// <param name="objConnectionInfo">Connection parameter information for modbus device</param>
        /// <returns>FutureResponse for modbus response</returns>
        private FutureResponse Submit(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            // Logging reads the connection's IpAddress even on serial links, where it may be
            // empty.
            ModbusDevice.modbusTransportServiceLogger.Info("@Submit, Enter, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
            FutureResponse objFutureResponse = FutureResponse.Create(objDalrodorModbusPDU, objConnectionInfo);
            ModbusRequestConnectionResponseInfo objModbusRequestConnectionResponseInfo = new ModbusRequestConnectionResponseInfo();
            objModbusRequestConnectionResponseInfo.SetDalrodorModbusPDU(objDalrodorModbusPDU);
            objModbusRequestConnectionResponseInfo.SetModbusFutureResponse(objFutureResponse);
            objModbusRequestConnectionResponseInfo.SetConnectionInfo(objConnectionInfo);

            // A timeout of -1 waits without limit, so this blocks while the queue is bounded and
            // full, or fails once adding has been completed.
            objRequestBlockingCollection.TryAdd(objModbusRequestConnectionResponseInfo, -1);
            ModbusDevice.modbusTransportServiceLogger.Info("@Submit, Exit, After TryAdd, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress());
            return objFutureResponse;
        }

        /// <summary>
        /// Method make responsible to shutdown sender thread.
        /// </summary>
        /// <returns></returns>
        public void ShutdownSenderThread()
        {
            // Null when the sharing constructor was given no sender.
            if (objSender != null)
            {
                ModbusDevice.modbusTransportServiceLogger.Info("@ShutdownSenderThread() .....");
                objSender.ShutdownThread();
            }
        }
    }
}
