/*
 * Writes a 1041-byte 001.bin into a fresh temporary folder, holding the MD5 of "right-one" at
 * bytes 1025 to 1040. It then makes that folder the working directory and checks that the dialog
 * rejects a wrong or empty password and accepts the right one. The finally block restores the
 * previous working directory before deleting the folder.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests.DeviceDialogs
{
    /// <summary>
    /// Calibrate LM's gate reads 001.bin from the working directory, so these tests change it.
    /// </summary>
    [Collection("DeviceDialogs")]
    public class CalibrationPasswordTests
    {
        [Fact]
        public void WrongPasswordIsRefusedAndTheFilesPasswordAccepted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "calpw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Directory.GetCurrentDirectory();
            try
            {
                // 001.bin as CreatePasswordFile lays it out: the password's MD5 at 1025..1040.
                byte[] file = new byte[1041];
                // Bytes 0 to 1024 stay zero; only the 16 hash bytes are filled in.
                using (MD5 md5 = MD5.Create())
                    Array.Copy(md5.ComputeHash(Encoding.UTF8.GetBytes("right-one")), 0, file, 1025, 16);
                File.WriteAllBytes(Path.Combine(folder, "001.bin"), file);
                Directory.SetCurrentDirectory(folder);

                // The password is changed through the txtPassword text box between calls, so the
                // same form is checked three times.
                using (CalibrationPassword form = new CalibrationPassword(null))
                {
                    TextBox txtPassword = (TextBox)form.Controls.Find("txtPassword", true)[0];
                    txtPassword.Text = "wrong-one";
                    Assert.False(form.passwordAccepted());
                    txtPassword.Text = "";
                    Assert.False(form.passwordAccepted());
                    txtPassword.Text = "right-one";
                    Assert.True(form.passwordAccepted());
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(folder, true);
            }
        }
    }
}
