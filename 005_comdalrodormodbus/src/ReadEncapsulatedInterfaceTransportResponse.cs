using System;
using System.Collections.Generic;


namespace com.dalrodor.modbus
{
    /// <summary>
    /// Parses an encapsulated interface response: six single-byte header fields (MEI type, read
    /// device id code, conformity level, more follows, next object id, object count), then that
    /// many id, length, value entries.
    /// </summary>
    public class ReadEncapsulatedInterfaceTransportResponse : ModbusResponse
    {
        private int iByteCount;
        private int[] iArrRegisterValue;
        private byte byteMEIType;
        private byte byteReadDeviceIdCode;
        private byte byteConformityLevel;
        private byte byteMoreFollows; // that specifies if more device identification objects are available (if so, the value is 255) or not (if so, the value is 0).
        private byte byteNextObjectId; // The client should send the value in Modbus message's objID field to obtain the rest of device identification objects available.
        private int iNumberOfObjects; // Number of objects returned in the response
        private IDictionary<byte, MEIObject> iobjDictionaryMEIObject;

        public ReadEncapsulatedInterfaceTransportResponse(byte[] byteArrResponseFrame)
        {
            this.SetFrame(byteArrResponseFrame);

            // Read the response
            byte[] byteArrData = new byte[this.objDataStream.Length];
            // This read moves the stream to its end; the Position reset below is required so the
            // header fields are read from the start.
            objDataStream.Read(byteArrData, 0, byteArrData.Length);

            objDataStream.Position = 0;

            // Read fields from the response
            byteMEIType = byte.Parse(objDataStream.ReadByteA().ToString());
            byteReadDeviceIdCode = objDataStream.ReadByteA();
            byteConformityLevel = objDataStream.ReadByteA();
            byteMoreFollows = objDataStream.ReadByteA();
            byteNextObjectId = objDataStream.ReadByteA();
            // The count comes from the response itself; if fewer entries arrive, parsing stops
            // early and this value can exceed the dictionary size.
            iNumberOfObjects = objDataStream.ReadByteA();

            // Create all the objects
            PopulateMEIObjects(iNumberOfObjects);
        }

        private void PopulateMEIObjects(int iNumberOfObjects)
        {
            // A fresh dictionary per parse; a duplicate object id in the response makes Add throw.
            iobjDictionaryMEIObject = new Dictionary<byte, MEIObject>();

            // Create all the objects
            for (int j = 0; j < iNumberOfObjects; j++)
            {
                // Check if we have reached the end of the stream. This can happen partially in connection oriented data is sent
                if (objDataStream.Position >= objDataStream.Length) // We are at the end of stream. Thus break the loop
                {
                    return;
                }

                // This has to be present
                int iObjectId = objDataStream.ReadByteA();

                // Check if we have reached the end of the stream. This can happen partially in connection oriented data is sent i.e wait for sometime to receive the complete rest of the data
                if (iObjectId == -1) // We are at the end of stream. Thus break the loop
                {
                    return;
                }

                byte byteObjectId = Convert.ToByte(iObjectId);

                // This has to be present
                int iObjectLength = objDataStream.ReadByte();

                // Check if we have reached the end of the stream. This can happen partially in connection oriented data is sent i.e wait for sometime to receive the complete rest of the data
                if (iObjectLength == -1) // We are at the end of stream. Thus break the loop
                {
                    return;
                }

                // The value length comes from the entry itself; e.g. a length of 4 reads 4 value
                // bytes and leaves the stream at the next object id.
                byte[] byteArrObjectValue = new byte[iObjectLength];
                objDataStream.Read(byteArrObjectValue, 0, iObjectLength);

                MEIObject objMEIObject = new MEIObject(byteObjectId, iObjectLength, byteArrObjectValue);
                // Entries are keyed by object id, so lookups go by id rather than by order in the
                // response.
                this.iobjDictionaryMEIObject.Add(byteObjectId, objMEIObject);
            }
        }

        public byte GetMEIType()
        {
            return this.byteMEIType;
        }
        public byte GetReadDeviceIdCode()
        {
            return this.byteReadDeviceIdCode;
        }

        public byte GetConformityLevel()
        {
            return this.byteConformityLevel;
        }
        public byte GetMoreFollows() // that specifies if more device identification objects are available (if so, the value is 255) or not (if so, the value is 0).
        {
            return this.byteMoreFollows;
        }
        public byte GetNextObjectId() // The client should send the value in Modbus message's objID field to obtain the rest of device identification objects available.
        {
            return this.byteNextObjectId;
        }
        public int GetNumberOfObjects()
        {
            return this.iNumberOfObjects;
        }
        /// <summary>
        /// Returns the live dictionary, which can hold fewer entries than GetNumberOfObjects when
        /// the response was cut short.
        /// </summary>
        public IDictionary<byte, MEIObject> GetAllMEIObject()
        {
            return this.iobjDictionaryMEIObject;
        }

        public int GetByteCount()
        {
            return this.iByteCount;
        }

        public int[] GetRegisterValues()
        {
            return this.iArrRegisterValue;
        }

        public int[] GetRegisterValues(int iOffset, int iNoOfRegisters)
        {
            int[] iArrRegisterValues = new int[iNoOfRegisters];

            for (int i = 0; i < iArrRegisterValues.Length; i++)
                iArrRegisterValues[i] = this.iArrRegisterValue[iOffset + i];

            return iArrRegisterValues;
        }

        public int GetRegisterValue(int iOffset)
        {
            return this.iArrRegisterValue[iOffset];
        }
    }
}
