/*
 * Holds the four values of one file record request (reference type, file number, record number and
 * record length). The constructor sets them once and the getters return them unchanged.
 */
namespace com.dalrodor.modbus
{
    public class FileRecordRequest
    {
        /// <summary>
        /// The fields are private and have no setters, so an instance cannot change after it is
        /// constructed.
        /// </summary>
        private byte byteReferenceType;
        private ushort usFileNumber;
        private ushort usRecordNumber;
        private ushort usRecordLength;

        public FileRecordRequest(byte byteReferenceType, ushort usFileNumber,
                                  ushort usRecordNumber, ushort usRecordLength)
        {
            this.byteReferenceType = byteReferenceType;
            this.usFileNumber = usFileNumber;
            this.usRecordNumber = usRecordNumber;
            this.usRecordLength = usRecordLength;
        }
        public byte GetReferenceType()
        {
            return byteReferenceType;
        }
        public ushort GetFileNumber()
         {
             return usFileNumber;
         }
        public ushort GetRecordNumber()
        {
            return usRecordNumber;
        }
        public ushort GetRecordLength()
        {
            return usRecordLength;
         }
    }
}
