/*
 * Runs Tools and Help menu items through LMView's own handlers, each through AdminUi.Run with a
 * user, an action on the main window, and a handler for every dialog that opens. Unit conversion
 * is read from the converter's labels. Data formats are checked both in the process-wide Constants
 * and in the audit trail, and the test then writes the old formats back to the app settings. About
 * and Help are checked through the dialog texts that Run collects.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditTrail;
using Xunit;
using static LMView.Tests.AdminJobs.AdminUi;

namespace LMView.Tests.AdminJobs
{
    using enumActivity = com.dalrodor.audittrail.enumActivity;

    /// <summary>Tools and Help menus, run through LMView's handlers.</summary>
    [Collection("Database")]
    public class ToolsAndHelpTests
    {
        [Fact]
        public void ConvertsUnitsShowsCelsiusFahrenheitAndKelvin()
        {
            // This is filled inside the dialog handler before the form closes. If the converter
            // never opened, it stays null and the final assertion throws.
            string[] shown = null;
            Run(UserADO.getInstance().getUser("admin"), window => Click(window, "unitConversionButton_Click"), form =>
            {
                // Unit index 1 is the one for which 212 gives 100 °C: (212 − 32) × 5/9 = 100, and
                // 100 + 273.15 = 373.15 K.
                Fill(form, "valueTextBox", "212");
                Field<ComboBox>(form, "unitCombo").SelectedIndex = 1;
                Click(form, "btnConvert_Click");
                shown = new[] { "celsiusLabel", "fahrenheitLabel", "kelvinLabel" }.Select(l => Field<Label>(form, l).Text).ToArray();
                form.Close();
            });
            // Commas become dots, so the check holds under a culture with a decimal comma.
            Assert.Equal(new[] { "100 °C", "212 °F", "373.15 K" }, shown.Select(t => t.Replace(',', '.')));
        }

        [Fact]
        public void DataFormatsSavesTheChosenFormatsAndAuditsThem()
        {
            // The current formats are saved here; the finally block puts them back.
            string date = Constants.DATE_AND_TIME_FORMAT, number = Constants.DECIMAL_FORMAT;
            // A new operator is created whose only granted activity is changing data formats.
            User user = NewUser("OPERATOR", "Str0ng!pass");
            user.setActivitys(new System.Collections.Generic.List<enumActivity> { enumActivity.CHANGE_DATA_FORMATS });
            // Audit rows are looked up from this moment on, so rows from earlier runs are not
            // counted.
            DateTime start = DateTime.Now;
            try
            {
                Run(user, window => Click(window, "dateFormatsMenuItem_Click"), form =>
                {
                    // Message boxes are accepted and handled no further; any other form is the
                    // formats dialog.
                    if (IsMessageBox(form))
                    {
                        Accept(form);
                        return;
                    }
                    Field<ComboBox>(form, "dateFormatCombo").SelectedIndex = 1;
                    Field<ComboBox>(form, "decimalFormatCombo").SelectedIndex = 1;
                    Click(form, "btnOk_Click");
                });
                // The handler changes the static format in the running process, not only in the
                // settings.
                Assert.Equal(Constants.dateFormats[1], Constants.DATE_AND_TIME_FORMAT);
                // Exactly one audit row must be written, and its text is the date format, " / ",
                // and the decimal format.
                Assert.Equal(Constants.dateFormats[1] + " / " + Constants.decimalFormats[1], Assert.Single(AuditRows(user, enumActivity.CHANGE_DATA_FORMATS, start)));
            }
            finally
            {
                // The settings hold list indexes. If a saved format is not in its list, IndexOf
                // gives -1 and that is what gets stored.
                Constants.UpdateAppSettings(Constants.DATE_FORMAT_KEY, Array.IndexOf(Constants.dateFormats, date).ToString());
                Constants.UpdateAppSettings(Constants.DECIMAL_FORMAT_KEY, Array.IndexOf(Constants.decimalFormats, number).ToString());
                Constants.DATE_AND_TIME_FORMAT = date;
                Constants.DECIMAL_FORMAT = number;
            }
        }

        /// <summary>
        /// About shows the program's name and version; Help looks for the help PDF beside the
        /// running program (here the test host, so it says where it looked), which ships beside LMView.exe.
        /// </summary>
        [Fact]
        public void AboutAndHelpOpen()
        {
            string about = null;
            Form aboutBox = null;
            // No user is logged in for this run.
            var seen = Run(null, window =>
            {
                Click(window, "aboutLittleMasterMenuItem_Click");
                // Both items run in one action, About first. That makes the Help message the
                // second text collected.
                Click(window, "lmHelpButton_Click");
            }, form =>
            {
                if (form is LMAboutBox)
                {
                    aboutBox = form;
                    about = form.Text + " " + Field<Label>(form, "versionLabel").Text;
                }
                Accept(form);
            });
            Assert.StartsWith("About LMView Version ", about);
            // Accepting the About box must dispose it, not just hide it.
            Assert.True(aboutBox.IsDisposed);
            // The message is a fixed line, a blank line, and then the full path under the running
            // program's startup folder.
            Assert.Equal("Help file not found.\n\n" + Path.Combine(Application.StartupPath, "LMView Help File Secure.pdf"), seen[1]);
            // The CodeBase URI is turned into a local path, giving the folder of LMView's
            // assembly, where the PDF ships.
            string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(global::LMView.LMView).Assembly.CodeBase).LocalPath), "LMView Help File Secure.pdf");
            // Reading the text is enough to check the PDF header at the start of the file.
            Assert.StartsWith("%PDF", File.ReadAllText(shipped));
        }
    }
}
