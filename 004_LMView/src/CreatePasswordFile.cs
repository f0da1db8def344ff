/*
 * Creates a 1024-byte file named 001.bin, writes three short header values at offsets 0x12, 0x14
 * and 0x16, and writes the MD5 hash of a fixed string starting at offset 0x401. All the work runs
 * in the constructor, which main only instantiates, and any exception is logged through Logger
 * instead of being rethrown.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

namespace LMView
{
    public class CreatePasswordFile
    {
        public CreatePasswordFile()
        {
            LittleMasterFile lmf = null;
            try
            {
                lmf = new LittleMasterFile("001.bin", "rw");
                lmf.setLength(1024);

                // position 18 - length of the file without password
                lmf.seek(0x12);
                lmf.writeShort(1024);

                // position 20 - length of the password
                lmf.seek(0x14);
                lmf.writeShort(0xA);

                // position 22 - validate counter
                lmf.seek(0x16);
                lmf.writeShort(0xA);

                // generating md5 hash
                MD5 md5 = new MD5CryptoServiceProvider();
                byte [] hash = new byte[16];

                // ComputeHash returns a new 16-byte array, so 16 bytes are written at 0x401; the
                // string is turned into bytes with Encoding.Default, so the hashed bytes depend on
                // the runtime's default encoding.
                hash = md5.ComputeHash(Encoding.Default.GetBytes("PASSWORD_PLACEHOLDER"));

                lmf.seek(0x401);
                lmf.write(hash);
                lmf.close();

            }
            catch (FileNotFoundException ex)
            {
                Logger.Log(ex.Message);
            }
            catch (IOException ex)
            {
                Logger.Log(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
            finally
            {
                // The finally block closes the file even when a write throws part way through.
                if (lmf != null)
                    lmf.close();
            }
        }
        public static void main(string[] args)
        {
            new CreatePasswordFile();
        }
    }
}
