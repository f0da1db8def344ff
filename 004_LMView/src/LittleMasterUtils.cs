/*
 * Checks and replaces the password by comparing an MD5 hash of its UTF-8 bytes with 16 bytes
 * stored at offset 1025 of 001.bin, a file opened by relative path from the current working
 * directory. authenticatePassword reads the stored bytes and compares; updatePassword writes the
 * new hash at the same offset through LittleMasterFile.
 */
namespace LMView;

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class LittleMasterUtils
{

    //authenticates password: hashes the password and compares the hash
    //with the 16 byte hash read from file 001.bin, returns bool
    public static Boolean authenticatePassword(String password)
    {
	    FileStream fIn = null;
        BinaryReader dIn = null;
        try
	    {
		    // If the file cannot be opened, the error is shown and logged, and the method returns
		    // false.
		    fIn = File.OpenRead("001.bin");
            dIn = new BinaryReader(fIn);
        }
	    catch (FileNotFoundException e)
	    {
		    MyMessageBox.ShowBox(e.Message,"Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            Logger.Log(e.Message);
        }
	    catch (IOException e)
	    {
		    MyMessageBox.ShowBox(e.Message,"Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            Logger.Log(e.StackTrace);
        }

	    if (fIn == null)
		    return false;

	    byte[] inBytes = new byte[16];
	    byte[] hashBytes = new byte[16];

	    try
	    {
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
		    inBytes = Encoding.UTF8.GetBytes(password);
		    inBytes = md5Provider.ComputeHash(inBytes);
		    fIn.Seek(1025L, SeekOrigin.Begin);
		    hashBytes = dIn.ReadBytes(16);
	    }
	    catch (IOException e)
	    {
            Logger.Log(e.StackTrace);
	    }
	    try
	    {
		    fIn.Close();
	    }
	    catch (IOException e)
	    {
            Logger.Log(e.Message);
	    }    
	    // The arrays are compared as hyphenated hex strings, so a short read of fewer than 16
	    // bytes never matches.
	    return (BitConverter.ToString(inBytes, 0).Equals(BitConverter.ToString(hashBytes, 0)));

    }

    //updatePassword(newPassword) hashes the newPassword and
    //writes the hash to offset 1025 in 001.bin
    public static void updatePassword(String newPassword)
    {
	    LittleMasterFile lmFile = null;
	    try
	    {
		    lmFile = new LittleMasterFile("001.bin","rw");
	    }
	    catch (FileNotFoundException e)
	    {
            Logger.Log(e.Message);
        }
        catch (IOException e)
	    {
            Logger.Log(e.Message);
        }

	    // Open failures are only logged above; here they surface as a single IOException.
	    if (lmFile == null) throw new IOException("001.bin could not be opened.");
	    Exception failure = null;
	    byte[] inBytes = new byte[16];
	    try
	    {
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            inBytes = Encoding.UTF8.GetBytes(newPassword);
		    inBytes = md5Provider.ComputeHash(inBytes);
		    lmFile.seek(1025L);
		    lmFile.write(inBytes);
	    }
        catch (IOException e)
	    {
            Logger.Log(e.Message);
            failure = e;
        }
	    catch (Exception e)
	    {
            Logger.Log(e.Message);
            failure = e;
        }
	    try
	    {
		    lmFile.close();
	    }
        catch (IOException e)
	    {
            Logger.Log(e.Message);
        }
	    // The file is closed before any hashing or write error is rethrown, wrapped in an
	    // IOException.
	    if (failure != null) throw new IOException(failure.Message, failure);

    }

}
