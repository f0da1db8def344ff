/*
 * Wraps one HID Modbus link to an LM device and exposes register, file-record,
 * device-identification and custom-function requests on it. The constructor binds the shared HID
 * transport and a connection to an optional device path, then builds the ModbusDevice that every
 * request goes through. Most request methods submit through that device, wait on the
 * FutureResponse with a timeout, and retry timeouts and exception replies until iTotalRetry
 * attempts are used, then throw. GetMEIInfo issues two identification reads and parses both into
 * the shared di struct, which is then copied to structDeciceId_1. closeCommPort tears down the
 * transport, sender thread and connection that the constructor set up.
 */
namespace LMView {
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using com.dalrodor.comm;
    using com.dalrodor.modbus;
    using com.dalrodor.util;

    public class modbus {

        // Serializes the locked ModbusDevice reads on this instance (background poll + UI reads)
        private readonly object _modbusLock = new object();

        /// <summary>
        /// Decodes the ASCII strings in identification replies and encodes SetMEI's text fields.
        /// </summary>
        ASCIIEncoding ascii = new ASCIIEncoding();
        /// <summary>
        /// Set only by GetMEIInfo and returned by getDeviceAddress; requests use the unit id fixed
        /// in the constructor, not this value.
        /// </summary>
        private string deviceAddress;

        // When the active device is HID, this holds its explicit path.
        // Empty means transport will auto-pick the first/single matching device (legacy behavior).
        private readonly string devicePath;

        /// <summary>
        /// Milliseconds each request waits for its reply, except WriteMultipleRegisters, which
        /// waits 300000.
        /// </summary>
        private int iQueryReadTimeOut = 5000;
        private int requestCount = 0;
        /// <summary>
        /// Retry count and read/write timeouts handed to ConnectionInfo in the constructor,
        /// separate from the request-level attempt loop driven by iTotalRetry.
        /// </summary>
        private int iRetry = 1;
        private int iReadTimeOut = 1000;
        private int iWriteTimeOut = 1000;
        private bool bKeepAlive = true;
        private int ifilecount = 0;
        /// <summary>
        /// Attempts allowed per request; timeouts and exception replies both count, so with 3 a
        /// request is sent at most three times before an exception is thrown.
        /// </summary>
        private int iTotalRetry = 3;
        private ModbusTransportService objModbusTransportService;
        private ConnectionInfo connectionInfo;
        private ModbusDevice modbusDevice;
        /// <summary>
        /// Holds a parsed Read Device Identification reply; header bytes are kept as decimal
        /// strings, e.g. a byte 0x0E is stored as "14".
        /// </summary>
        public struct deviceIdentification {
            public string DeviceAddress;
            public string FunctionCode;
            public string MEIType;
            public string ReadDevIdCode;
            public string ConformityLevel;
            public string MoreFollows;
            public string NextObjectId;
            public int NoOfObjects;
            public string CompanyName;
            public string ProductCode;
            public string Version;
            public string SerialNumber;
            public int MaxChannel;
            public int MemorySize;
            public int BatteryVoltageLow;
            public int BatteryVoltageMedium;
            public int BatteryVoltageHigh;
            public double TemperatureLow;
            public double TemperatureHigh;
            public double RhLow;
            public double RhHigh;
			
        }
        /// <summary>
        /// Struct copy of di taken at the end of each byte-array parse; later changes to di do not
        /// reach it until the next parse.
        /// </summary>
        public deviceIdentification structDeciceId_1;
        public deviceIdentification di;

        /// <summary>
        /// Chains with a null path, so the transport picks the device itself.
        /// </summary>
        public modbus()
            : this(null) {
        }

        // When a HID device path is provided, the ModbusDevice explicitly connects to that one;
        // empty/null keeps legacy auto-pick behavior.
        public modbus(string hidDevicePath) {
            // Null becomes empty so both the IsNullOrEmpty check and ConnectionInfo see one value
            // meaning no explicit path.
            devicePath = hidDevicePath ?? string.Empty;
            // Shared HID transport for the given delays; when a path is given it is flushed below
            // before the new connection is made.
            objModbusTransportService = ModbusTransportService
                .GetInstance(com.dalrodor.comm.enumCommunicationType.HID_DEVICE, Constants.CHAR_DELAY, Constants.LINE_DELAY);
            // Dispose the shared HID transport so no stale manager (created with a
            // previous device's path) is reused — otherwise the wrong device gets opened.
            if (!string.IsNullOrEmpty(devicePath)) {
                try { objModbusTransportService.FlushInstance(); }
                catch (Exception fex) { Logger.Log("Flush previous device transport failed (ignored) : " + fex.Message); }
            }
            // The connection carries the vendor and product ids, the optional path, and the
            // link-level retry and timeouts.
            connectionInfo = ConnectionInfo
               .GetInstance(com.dalrodor.comm.enumCommunicationType.HID_DEVICE, Constants.VID, Constants.PID, devicePath, iRetry,
                   iReadTimeOut, iWriteTimeOut, bKeepAlive);

            // Unit id 96 (0x60) is the slave address used for every request sent through this
            // instance.
            modbusDevice = new ModbusDevice((byte)96, connectionInfo, Constants.CHAR_DELAY, Constants.LINE_DELAY, string.Empty, 0);
        }


        /// <summary>
        /// Custome Modbus Function Execution Code.
        /// </summary>
        /// <param name="byteArrQuery"></param>
        /// <returns></returns>
        public string UserDefinedFunction(byte[] byteArrQuery) {
            string str = "";
            byte byteDeviceId = byteArrQuery[1]; // 1 byte - device id
            byte[] byteValues = null; // Total No. of function code bytes

            // Byte 0 of the query is skipped and byte 1 is the device id; everything from index 2
            // is the payload, e.g. a 6-byte query gives a 4-byte payload. The query needs at least
            // two bytes.
            byteValues = new byte[byteArrQuery.Length - 2];
            Array.Copy(byteArrQuery, 2, byteValues, 0, byteValues.Length);

            FutureResponse response = modbusDevice.UserDefinedFunction(byteDeviceId, byteValues); // Read Data
            ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(iQueryReadTimeOut);

            // There is no retry here: a timeout, an incomplete response or any other response type
            // leaves the result as an empty string.
            if ((modbusResponse != null) && response.IsCompleted()) {
                if (modbusResponse.GetType() == typeof(UserDefinedFunctionResponse)) {
                    byte[] byteArray = modbusResponse.GetData();
                    str = ByteUtility.ByteArrayToString(byteArray);
                }
            }

            return str;
        }


        /// <summary>
        /// Read Device Identification. - 43 Modbus Function Code.
        /// </summary>
        /// <param name="deviceAddress"></param>
        public void GetMEIInfo(string deviceAddress) {
            this.deviceAddress = deviceAddress;
            byte[] byteArray = null;

            // di is reset once here, not between the two reads, so fields absent from the second
            // reply keep the first reply's values while the header fields are overwritten.
            di = new deviceIdentification();

            try {
                // Read device id code 0x01 from object 0 asks for the basic objects; code 0x03
                // from object 0x80 asks for the extended objects starting at the first private id,
                // which the parser maps to serial, battery and temperature fields.
                byteArray = readDeviceIdentification(0x01, 0x00);
                getDeviceidentification(byteArray);

                byteArray = readDeviceIdentification(0x03, 0x80);
                getDeviceidentification(byteArray);
            }
            catch (Exception ex) {
                Logger.Log("Error : ModbusDevice \r" + ex.ToString());
                // Rethrown with only the message; the full exception text was logged just above.
                throw new Exception(ex.Message);
            }
        }





        /// <summary>
        /// Parses a hex-string form of the reply into a new struct and returns it without touching
        /// di; the private byte-array overload performs the same walk into di.
        /// </summary>
        public deviceIdentification getDeviceidentification(string hexstr) {
            // Get bytes [string] to hexstr
            int index = 0;
            int bytelen;
            // bytelen is filled by the decoder, but the walk below follows the object count and
            // length bytes in the data instead.
            byte[] bytebuffer = HexEncoding.GetBytes(hexstr, out bytelen);

            // Mapping
            deviceIdentification deviceid = new deviceIdentification();

            // The reply starts with six single bytes (MEI type, device id code, conformity level,
            // more-follows, next object id, object count); after them, each object is a type byte
            // followed by its data.
            deviceid.MEIType = bytebuffer[index++].ToString();
            deviceid.ReadDevIdCode = bytebuffer[index++].ToString();
            deviceid.ConformityLevel = bytebuffer[index++].ToString();
            deviceid.MoreFollows = bytebuffer[index++].ToString();
            deviceid.NextObjectId = bytebuffer[index++].ToString();
            deviceid.NoOfObjects = Convert.ToInt32(bytebuffer[index++]);

            for (int i = 0; i < deviceid.NoOfObjects; i++) {
                int objectType = Convert.ToInt32(bytebuffer[index++]);
                int objLenth;

                // Object types not listed match no case and consume only their type byte.
                switch (objectType) {
                    case 0x00: //Company Name
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        // GetString reads objLenth bytes from index; index++ plus objLenth - 1
                        // moves index just past the string, e.g. length 5 at index 10 reads bytes
                        // 10-14 and leaves index at 15.
                        deviceid.CompanyName = ascii.GetString(bytebuffer, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x01: //Product Code
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        deviceid.ProductCode = ascii.GetString(bytebuffer, index++, objLenth);
                        // Codes starting with "999" are cut to their first five characters; this
                        // needs a code of at least three characters, and at least five when it
                        // starts with "999".
                        string prod = deviceid.ProductCode.Substring(0, 3);
                        if (prod == "999") {
                            deviceid.ProductCode = deviceid.ProductCode.Substring(0, 5);
                        }
                        index += (objLenth - 1);
                        break;

                    case 0x02: //Version
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        deviceid.Version = ascii.GetString(bytebuffer, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x80: //Manufacturing details
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        deviceid.SerialNumber = ascii.GetString(bytebuffer, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x81: //Max channel memory
                        // Only the type byte is consumed for this object; no length byte is read.
                        break;

                    case 0x82: //Min sampling rate
                        // The value is skipped: one length byte, then objLenth bytes.
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        index += (objLenth - 1);
                        break;

                    case 0x83: //Battery voltage details
                        objLenth = Convert.ToInt32(bytebuffer[index++]);
                        // Three 16-bit values read with BitConverter in machine byte order, each
                        // advancing index by two for six bytes in total; the length byte is read
                        // but not used for the step.
                        deviceid.BatteryVoltageLow = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                        index++;
                        deviceid.BatteryVoltageMedium = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                        index++;
                        deviceid.BatteryVoltageHigh = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                        index++;
                        break;

                    case 0x84: //Temperature details
                        {
                            objLenth = Convert.ToInt32(bytebuffer[index++]);
                            // Four 16-bit values, stored in the double fields as whole numbers.
                            deviceid.TemperatureLow = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                            index++;
                            deviceid.TemperatureHigh = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                            index++;
                            deviceid.RhLow = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                            index++;
                            deviceid.RhHigh = Convert.ToInt16(BitConverter.ToInt16(bytebuffer, index++));
                            index += (objLenth - 1);
                            break;
                        }
                }
            }

            return deviceid;
        }




        /// <summary>
        /// Same walk as the string overload, but it reads the raw reply bytes and writes into the
        /// shared di, so consecutive calls layer their results.
        /// </summary>
        private void getDeviceidentification(byte[] byteArray) {
            // Get bytes [string] to hexstr
            int index = 0;
            string hexstr = ascii.GetString(byteArray);

            // Mapping
            di.MEIType = byteArray[index++].ToString();
            di.ReadDevIdCode = byteArray[index++].ToString();
            di.ConformityLevel = byteArray[index++].ToString();
            di.MoreFollows = byteArray[index++].ToString();
            di.NextObjectId = byteArray[index++].ToString();
            di.NoOfObjects = Convert.ToInt32(byteArray[index++]);

            for (int i = 0; i < di.NoOfObjects; i++) {
                int objectType = Convert.ToInt32(byteArray[index++]);
                int objLenth;

                switch (objectType) {
                    case 0x00: //Company Name
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        di.CompanyName = ascii.GetString(byteArray, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x01: //Product Code
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        di.ProductCode = ascii.GetString(byteArray, index++, objLenth);
                        string prod = di.ProductCode.Substring(0, 3);
                        if (prod == "999") {
                            di.ProductCode = di.ProductCode.Substring(0, 5);
                        }
                        index += (objLenth - 1);
                        break;

                    case 0x02: //Version
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        di.Version = ascii.GetString(byteArray, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x80: //Manufacturing details
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        di.SerialNumber = ascii.GetString(byteArray, index++, objLenth);
                        index += (objLenth - 1);
                        break;

                    case 0x81: //Max channel memory
                        break;

                    case 0x82: //Min sampling rate
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        index += (objLenth - 1);
                        break;

                    case 0x83: //Battery voltage details
                        objLenth = Convert.ToInt32(byteArray[index++]);
                        di.BatteryVoltageLow = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                        index++;
                        di.BatteryVoltageMedium = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                        index++;
                        di.BatteryVoltageHigh = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                        index++;
                        break;

                    case 0x84: //Temperature details
                        {
                            objLenth = Convert.ToInt32(byteArray[index++]);
                            di.TemperatureLow = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                            index++;
                            di.TemperatureHigh = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                            index++;
                            di.RhLow = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                            index++;
                            di.RhHigh = Convert.ToInt16(BitConverter.ToInt16(byteArray, index++));
                            index += (objLenth - 1);
                            break;
                        }
                }
            }
            // Copies the finished struct out for callers that read structDeciceId_1.
            structDeciceId_1 = di;
        }

        /// <summary>
        /// Read Device Identification. - 43 Modbus Function Code.
        /// </summary>
        /// <param name="byteDeviceIdCode">Device Id Code</param>
        /// <param name="byteObjectId">Object Id</param>
        /// <returns></returns>
        public byte[] readDeviceIdentification(byte byteDeviceIdCode, byte byteObjectId) {
            Logger.Log(">>>>> Read Device Identification -> 43");
            byte[] byteArrayValues = null;
            string str = "";
            int attempt = 0;

            while (true) {
                // 0x0E is the Modbus MEI type for Read Device Identification.
                FutureResponse response = modbusDevice.ReadEncapsulatedInterfaceTransport((byte)0x0E, byteDeviceIdCode, byteObjectId);
                ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(iQueryReadTimeOut);

                if ((modbusResponse == null) || !response.IsCompleted()) {
                    // Timeouts and incomplete responses use the same attempt budget as exception
                    // replies; with iTotalRetry at 3, the third failure throws.
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus timeout - no response from device.");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                if ((modbusResponse != null) && response.IsCompleted()) {
                    if (modbusResponse.GetType() == typeof(ReadEncapsulatedInterfaceTransportResponse)) {
                        byteArrayValues = modbusResponse.GetData();
                        str = ByteUtility.ByteArrayToString(byteArrayValues);
                        Logger.Log("Response : " + str);
                        break;
                    }

                    // Any completed reply of another type is treated as an exception reply: its
                    // code is logged, and the request is resent after 100 ms until attempts run
                    // out.
                    ExceptionResponse exceptionResponse = (ExceptionResponse)modbusResponse;
                    byte exCode = exceptionResponse.GetExceptioncode();
                    Logger.Log("Response : ExceptionCode : " + exCode.ToString());
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus Exception");
                    System.Threading.Thread.Sleep(100);
                }
            }

            return byteArrayValues;
        }


        /// <summary>
        /// Read Muliple Registers. - 3 Modbus Function Code.
        /// </summary>
        /// <param name="usRegisterAddress"></param>
        /// <param name="usRegisterCount"></param>
        /// <returns></returns>
        public byte[] readMultipleRegisters(ushort usRegisterAddress, ushort usRegisterCount) {
            Logger.Log(">>>>> Read Holding Registers -> 3");
            string str = "";
            byte[] byteArrayValues = null;
            int attempt = 0;

            while (true) {
                FutureResponse response;
                // Only the submit call is under the lock; the wait for the reply happens outside
                // it, so the lock orders sends, not whole round trips.
                lock (_modbusLock) {
                    response = modbusDevice.ReadMultipleRegister(usRegisterAddress, usRegisterCount);
                }
                ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(iQueryReadTimeOut);

                if ((modbusResponse == null) || !response.IsCompleted()) {
                     //If response is null or request not completed response will be false.
                    // This can happen when usb got unplugged and immediately plugged or no reply received from LM
                // If response is null, retry the read until total retry equals to 0.
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus timeout - no response from device.");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                if ((modbusResponse != null) && response.IsCompleted()) {
                    if (modbusResponse.GetType() == typeof(ReadMultipleRegisterResponse)) {
                        ReadMultipleRegisterResponse response1 = (ReadMultipleRegisterResponse)modbusResponse;
                        // Register data as raw bytes, two per register; getErrorData reads it back
                        // two bytes at a time.
                        byteArrayValues = response1.GetByteValues();

                         str = ByteUtility.ByteArrayToString(byteArrayValues);
                        Logger.Log("Response : " + str);
                        break; // Validated response, exit retry loop
                    }

                    ExceptionResponse exceptionResponse = (ExceptionResponse)modbusResponse;
                    byte byteExceptionCode = exceptionResponse.GetExceptioncode();
                    Logger.Log("Response : ExceptionCode : " + byteExceptionCode.ToString());
                
                    // Unlike the timeout path, an exception reply is resent at once without the
                    // 100 ms pause.
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus Exception");
               }
            }

            return byteArrayValues;
        }

        /// <summary>
        /// Write single register. - 6 Modbus Function Code.
        /// </summary>
        /// <param name="usRegisterAddress"></param>
        /// <param name="byteArrRegisterValues"></param>
        public void WriteSingleRegister(ushort usRegisterAddress, byte[] byteArrRegisterValues) {
            Logger.Log(">>>>> Write Single Registers -> 3");
            byte[] byteArrayValues = null;
            string str = "";
            int attempt = 0;

            while (true) {
                // The loop ends only by returning after a WriteSingleRegisterResponse or by
                // throwing once attempts run out.
                FutureResponse response = modbusDevice.WriteSingleRegister(usRegisterAddress, byteArrRegisterValues);
                ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(iQueryReadTimeOut);

                if ((modbusResponse == null) || !response.IsCompleted()) {
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus timeout - no response from device.");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                if ((modbusResponse != null) && response.IsCompleted()) {
                    if (modbusResponse.GetType() == typeof(WriteSingleRegisterResponse)) {
                        WriteSingleRegisterResponse writeSingleRegisterResponse = (WriteSingleRegisterResponse)modbusResponse;
                        byteArrayValues = writeSingleRegisterResponse.GetData();
                        str = ByteUtility.ByteArrayToString(byteArrayValues);

                        Logger.Log("Response : " + str);
                        return;
                    }

                    

                    ExceptionResponse exceptionResponse = (ExceptionResponse)modbusResponse;
                    byte byteExceptionCode = exceptionResponse.GetExceptioncode();
                    
                    Logger.Log("Response : ExceptionCode : " + byteExceptionCode.ToString());
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus Exception");
                }
            }
        }


        /// <summary>
        /// Write Multiple Register name. - 16 Modbus Function Code.
        /// </summary>
        /// <param name="usRegisterAddress"></param>
        /// <param name="bytearrRegisterValues"></param>
        /// <returns></returns>
        public string WriteMultipleRegisters(ushort usRegisterAddress, byte[] bytearrRegisterValues) {
            Logger.Log(">>>>> Preset Multiple Registers -> 16");
            string str = "";
            int attempt = 0;

            // The register count is half the byte count, e.g. 10 bytes write 5 registers; a
            // trailing odd byte is not counted.
            ushort bytecount = (ushort)(bytearrRegisterValues.Length / 2);


            while (true) {
                FutureResponse response = modbusDevice.WriteMultipleRegister(usRegisterAddress, bytecount, bytearrRegisterValues);
                // Waits up to 300000 ms (five minutes) for the reply, far longer than the other
                // requests.
                ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(300000);

                if ((modbusResponse != null) && response.IsCompleted()) {
                    if (modbusResponse.GetType() == typeof(WriteMultipleRegisterResponse)) {
                        byte[] arrResponseBytes = modbusResponse.GetData();
                        str = ByteUtility.ByteArrayToString(arrResponseBytes);
                        Logger.Log("Response : " + str);
                        break;
                    }

                    ExceptionResponse exceptionResponse = (ExceptionResponse)modbusResponse;
                    byte byteExceptionCode = exceptionResponse.GetExceptioncode();
                    Logger.Log("Response : ExceptionCode : " + byteExceptionCode.ToString());
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus Exception");
                    // Exception replies and timeouts share one attempt budget, and neither path
                    // pauses before resending.
                    continue;
                }

                if (++attempt >= iTotalRetry) throw new Exception("Modbus write timeout");
            }

            return str;
        }


        /// <summary>
        /// Use this function to read data online from (running LM).
        /// </summary>
        /// <param name="usFileNumber"></param>
        /// <param name="usRecordNumber"></param>
        /// <param name="usRecordLength"></param>
        /// <returns>byte array include status and data.</returns>
        public byte[] readFileRecord(ushort usFileNumber, ushort usRecordNumber, ushort usRecordLength) {
            Logger.Log(">>>>> Read File Record (FileNumber : " + usFileNumber.ToString() + ", RecordNumber : " + usRecordNumber.ToString() + ", RecordLength : " + usRecordLength.ToString() + ")");
            byte[] byteArrayValues = null;
            string str = "";
            int attempt = 0;

            while (true) {
                FutureResponse response;
                lock (_modbusLock) {
                    // Reference type 0x06 is the value Modbus requires in each file record
                    // sub-request.
                    response = modbusDevice.ReadFileRecord(0x06, usFileNumber, usRecordNumber, usRecordLength);
                }
                ModbusResponse modbusResponse = (ModbusResponse)response.GetModbusResponseWithTimeout(iQueryReadTimeOut);

                if ((modbusResponse == null) || !response.IsCompleted()) {
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus timeout - no response from device.");
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                if ((modbusResponse != null) && response.IsCompleted()) {
                    if (modbusResponse.GetType() == typeof(ReadFileRecordResponse)) {
                        byteArrayValues = modbusResponse.GetData();
                        str = ByteUtility.ByteArrayToString(byteArrayValues);
                        Logger.Log("Response : " + str);
                        break;
                    }

                    ExceptionResponse exceptionResponse = (ExceptionResponse)modbusResponse;
                    byte byteExceptionCode = exceptionResponse.GetExceptioncode();
                    Logger.Log("Response : ExceptionCode : " + byteExceptionCode.ToString());
                    // Exception code 0x02 (Illegal Data Address) throws ModbusEndOfDataException
                    // at once, without using the remaining attempts, so the caller sees end of
                    // data rather than a generic failure.
                    if (byteExceptionCode == 0x02)
                        throw new ModbusEndOfDataException();
                    if (++attempt >= iTotalRetry) throw new Exception("Modbus Exception");
                    System.Threading.Thread.Sleep(100);
                }
            }

            return byteArrayValues;
        }


        /// <summary>
        /// Lets callers tell the end-of-data reply apart from timeouts and other Modbus errors,
        /// which surface as plain Exception.
        /// </summary>
        public class ModbusEndOfDataException : Exception
        {
            public ModbusEndOfDataException() : base("Modbus end of data (Illegal Data Address).") { }
        }


        /// <summary>
        /// Closing HID Device (Hold USB Device)
        /// </summary>
        public void closeCommPort() {
            // Flushes the shared transport first, then stops this instance's own sender thread and
            // releases its connection.
            objModbusTransportService.FlushInstance(); // Relaase Port (Transport)
            // This instance's own sender thread and HID link are closed too.
            modbusDevice.ShutdownSenderThread();
            connectionInfo.ReleaseConnection();
        }

        /// <summary>
        /// Read InputRegisters. - 4 Modbus Function Code.
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="noOfRegister"></param>
        /// <returns></returns>
        public byte[] readInputRegisters(int startAddress, int noOfRegister) {
            Logger.Log(">>>>> Read Input Registers -> 4");
            byte[] values = null;

            return values;
        }


        public int[] getErrorData() {
            int[] values = new int[4];

            try {
                // Four registers from address 0x0010 give eight bytes; each readInt consumes two,
                // so values[0..3] map to the four registers in order.
                byte[] buffer = this.readMultipleRegisters(0x0010, 0x0004);

                Stream dur = new MemoryStream(buffer);

                values[0] = this.readInt(dur);
                values[1] = this.readInt(dur);
                values[2] = this.readInt(dur);
                values[3] = this.readInt(dur);
            }
            catch (Exception _ex) {
                Logger.Log("Error : " + _ex.Message);
                // A bare throw keeps the original exception and its stack trace after logging.
                throw;
            }

            return (values);
        }

        public String RampTest() {
            String str = "";

            String strQuery = "6044444542554700010000";

            Logger.Log("--------------------------------------------------------------");
            Logger.Log("Request : " + strQuery);
            // Sends through a new modbus built with no device path, so the transport picks its own
            // device rather than reusing this instance's link.
            modbus objModbus = new modbus();
            byte[] byteArrQuery = CommonFunctions.ToByteArray(strQuery);
            str = objModbus.UserDefinedFunction(byteArrQuery);
            Logger.Log("Response : " + str);
            Logger.Log("--------------------------------------------------------------");

            return str;
        }

        /// <summary>
        /// Builds an identification query string from the product name, version and serial number,
        /// ending in a checksum byte; productnm needs at least five characters.
        /// </summary>
        public void SetMEI(String productnm, string version, string serialno) {
            // Function code Read Device Identification MODBUS 43 - 0x2B

            int bytecnt = 0xe3;

            string strAvlDuration;
            // The fifth character of productnm picks the duration field and its checksum share:
            // "B" gives 02 and adds 2, anything else gives 01 and adds 1.
            if (productnm.Substring(4, 1) == "B") {
                strAvlDuration = "02";
                bytecnt += 2;
            }
            else {
                strAvlDuration = "01";
                bytecnt++;
            }

            // Characters two and three select the probe-type field and its checksum share; an
            // unlisted value keeps the two characters and adds nothing.
            string strProbeType = productnm.Substring(1, 2);

            switch (strProbeType) {
                case "04":
                    strProbeType = "1FFF1E";
                    bytecnt += 316;
                    break;
                case "08":
                    strProbeType = "3FFF1E";
                    bytecnt += 348;
                    break;
                case "16":
                    strProbeType = "7FFF1E";
                    bytecnt += 412;
                    break;
                case "32":
                    strProbeType = "FFFF1E";
                    bytecnt += 540;
                    break;
            }

            string strReqQry = ":6044000000152A";
            byte[] byteArr = ascii.GetBytes(productnm + version + serialno);

            int arrLength = byteArr.Length;
            string[] arrHex = new string[arrLength];

            // Each ASCII byte is appended as unpadded hex and added to the running sum; printable
            // characters give two hex digits each.
            for (int i = 0; i < byteArr.Length; i++) {
                arrHex[i] = byteArr[i].ToString("X");
                strReqQry += arrHex[i];
                bytecnt += byteArr[i];
            }

            // Two's complement of the sum's low byte, so the sum plus the checksum is 0 mod 256,
            // e.g. a low byte of 0x2C gives ~ 0xD3, then 0xD4.
            bytecnt = (byte)~bytecnt;
            bytecnt++;

            strReqQry += strAvlDuration + strProbeType + bytecnt.ToString("X2");
        }

        /// <summary>
        /// Returns the address last passed to GetMEIInfo, or null before the first call.
        /// </summary>
        public String getDeviceAddress() {
            return deviceAddress;
        }

        public bool resetDevice() {
            return false;
        }

        /// <summary>
        /// Reads only two bytes into a four-byte buffer whose upper bytes stay zero, so on a
        /// little-endian machine the result is an unsigned 16-bit value, e.g. 0x34 0x12 gives 4660;
        /// bytes missing at the end of the stream stay zero.
        /// </summary>
        private int readInt(Stream s) {
            byte[] data = new byte[4];
            s.Read(data, 0, 2);
            return (BitConverter.ToInt32(data, 0));
        }
    }
}
