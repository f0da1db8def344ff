using System;
using System.IO;
using System.Security.Cryptography;

namespace LMView
{
    /// <summary>
    /// Random-access file in the manner of Java's RandomAccessFile: numbers are written and read
    /// big-endian, and every write goes straight to the file. Mode "r" opens an existing file for
    /// reading, "rw" opens or creates it for reading and writing. The batch file keeps the MD5 of
    /// bytes 16 to the end in bytes 0 to 15 (writeMD5 / checkMD5).
    /// </summary>
    public class LittleMasterFile
    {
        private FileStream fileStream;

        public LittleMasterFile(string path, string mode)
        {
            if (mode == "r")
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            else
                fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        public void seek(long position)
        {
            fileStream.Seek(position, SeekOrigin.Begin);
        }

        public long getLength()
        {
            return fileStream.Length;
        }

        public void setLength(long length)
        {
            fileStream.SetLength(length);
        }

        public short readShort()
        {
            byte[] bytes = readFully(2);
            return (short)((bytes[0] << 8) | bytes[1]);
        }

        public void writeShort(short value)
        {
            writeBigEndian(value, 2);
        }

        public void writeChar(char value)
        {
            writeBigEndian(value, 2);
        }

        public void writeLong(long value)
        {
            writeBigEndian(value, 8);
        }

        public void writeDouble(double value)
        {
            writeBigEndian(BitConverter.DoubleToInt64Bits(value), 8);
        }

        public void write(byte[] bytes)
        {
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Flush();
        }

        //stores the MD5 of bytes 16..end at bytes 0..15
        public void writeMD5()
        {
            byte[] hash = computeMD5();
            seek(Constants.MD5_OFFSET);
            write(hash);
        }

        //recomputes the MD5 of bytes 16..end and compares it with bytes 0..15
        public bool checkMD5()
        {
            if (getLength() < Constants.MD5_SIZE)
                return false;
            seek(Constants.MD5_OFFSET);
            byte[] stored = readFully(Constants.MD5_SIZE);
            return BitConverter.ToString(stored).Equals(BitConverter.ToString(computeMD5()));
        }

        public void close()
        {
            fileStream.Close();
        }

        private byte[] computeMD5()
        {
            seek(Constants.MD5_SIZE);
            byte[] content = readFully((int)(getLength() - Constants.MD5_SIZE));
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(content);
            }
        }

        private byte[] readFully(int count)
        {
            byte[] bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = fileStream.Read(bytes, read, count - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return bytes;
        }

        private void writeBigEndian(long value, int size)
        {
            byte[] bytes = new byte[size];
            for (int i = size - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            write(bytes);
        }
    }
}
