/*
 * Carries one outgoing request from the device method that builds it to the sender thread: device
 * address, function code and payload bytes, plus a serial number and an identifier, each set
 * through internal setters. GetRequestFrame joins the first three into one byte array, and the
 * serial number and identifier stay outside that array.
 */
using log4net;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    public class DalrodorModbusPDU
    {
        private byte byteDeviceAddress;
        private byte byteFunctionCode;
        private byte[] byteArrData;
        private string strSerialNumber;
        private int iIdentifier;
        
        internal DalrodorModbusPDU()
        {
        }

        internal void Create()
        {
        }

        

        internal void SetDeviceAddress(byte byteDeviceAddress)
        {
            this.byteDeviceAddress = byteDeviceAddress;
        }

        internal byte GetDeviceAddress()
        {
            return byteDeviceAddress;
        }

        internal void SetFunctionCode(byte byteFunctionCode)
        {
            this.byteFunctionCode = byteFunctionCode;
        }

        internal byte GetFunctionCode()
        {
            return byteFunctionCode;
        }

        internal void SetData(byte[] byteArrData)
        {
            this.byteArrData = byteArrData;
        }

        internal byte[] GetData()
        {
            return byteArrData;
        }

        internal void SetSerialNumber(string strSerialNumber)
        {
            this.strSerialNumber = strSerialNumber;
        }

        internal string GetSerialNumber()
        {
            return strSerialNumber;
        }

        internal void SetIdentifier(int iIdentifier)
        {
            this.iIdentifier = iIdentifier;
        }

        internal int GetIdentifier()
        {
            return iIdentifier;
        }

        public byte[] GetRequestFrame()
        {
            byte[] byteArrDeviceAddress = new byte[] { byteDeviceAddress };
            byte[] byteArrFunctionCode = new byte[] { byteFunctionCode };
            byte[] byteArrReturn = null;
            // The array is address, function code, then payload, in that order: address 0x01,
            // function 0x03 and payload 00 10 00 02 give 01 03 00 10 00 02. The payload is still
            // null if SetData was never called.
            byteArrReturn = ByteUtility.Combine(byteArrDeviceAddress, byteArrFunctionCode,byteArrData);
            return byteArrReturn;
        }
    }
}
