/*
 * Backs up and restores a local MySQL database from a Windows Forms UI by running the mysqldump
 * and mysql command-line clients as child processes. The public DatabaseBackup and DatabaseRestore
 * methods ask for a file in a common dialog and pass it to a private overload of the same name,
 * which does the process work. After that overload returns, they write an audit record through the
 * AuditTrailADO singleton and report the outcome in a message box. The client executables are
 * found through a MySQL Windows service's registry entry, then by a search under Program Files,
 * and otherwise by bare name. The _Old variants start cmd.exe with no arguments and wait for it to
 * exit before auditing.
 */
using com.dalrodor.audittrail;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AuditTrail
{
    public class DatabaseADO
    {
        /**
         * backup activity with Save File dialog box
         */
        public void DatabaseBackup()
        {
            // The activity time is stamped before the login check, so even a call with nobody
            // logged in counts as activity.
            ApplicationSystem.getCurrentStatus().saveLastActivityTime(DateTime.Now.Ticks);
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                // With no logged-in user the method returns without a dialog, message or audit
                // record; the audit call below reads the user's uid and relies on this check.
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // An OK result with an empty name leads to nothing being run, shown or audited.
                if (saveFileDialog.FileName != "")
                {
                    try
                    {
                        DatabaseBackup(saveFileDialog.FileName);
                        // The audit row is written only after the private overload returns without
                        // throwing, so a failed backup produces the error box but no audit entry.
                        AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), enumActivity.DATABASE_BACKUP, "attempt to backup database to : " + saveFileDialog.FileName, "-", "");
                        MessageBox.Show("Database backup completed!!", "Database Backup", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Database backup not completed!!" + e.ToString(), "Database Backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Runs mysqldump against the local server and writes its standard output to fileName; a
        /// nonzero exit code becomes an exception carrying the client's stderr text, which the
        /// public caller displays.
        /// </summary>
        private void DatabaseBackup(string fileName)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                string arg = "";

                arg = @"-h127.0.0.1 -P3307 -ulmaudittrailmd --no-tablespaces lmaudittrailmd";

                // Resolves to a full path to mysqldump.exe when one is found, otherwise to the
                // bare name.
                psi.FileName = getMySqlDumpPath();
                // The password goes in the child's environment, not on its command line.
                psi.EnvironmentVariables["MYSQL_PWD"] = "YOUR_DB_PASSWORD";
                psi.RedirectStandardInput = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.Arguments = arg;
                // UseShellExecute must be false, otherwise the stream redirection and the
                // environment variable set above are not allowed.
                psi.UseShellExecute = false;
                psi.WindowStyle = ProcessWindowStyle.Normal;

                // Creating the StreamWriter creates or truncates the target file right after the
                // process starts, before any output is read.
                using (Process process = Process.Start(psi))
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    // Stderr is read asynchronously before the blocking read of stdout, so neither
                    // pipe can fill and stall the child while the other is being drained.
                    var error = process.StandardError.ReadToEndAsync();
                    // The whole dump is held in memory as one string before it is written.
                    string output = process.StandardOutput.ReadToEnd();
                    // WriteLine adds one trailing newline; the text is written before the exit
                    // code is checked, so a run that exits nonzero still leaves its stdout in the
                    // file.
                    sw.WriteLine(output);
                    process.WaitForExit();
                    // error.Result is read only after WaitForExit, by which point the stderr task
                    // has finished.
                    if (process.ExitCode != 0)
                        throw new Exception("mysqldump failed: " + error.Result);

                    sw.Close();
                    process.Close();
                }
            }
            catch (Exception e)
            {
                // The exception goes back to the public method, which turns it into an error
                // message box.
                throw e;
            }
        }

        /// <summary>
        /// Same activity stamp, login check, dialog and audit as DatabaseBackup, but the process
        /// step is cmd.exe with no arguments, and the method waits for it to exit.
        /// </summary>
        public void DatabaseBackup_Old()
        {
            ApplicationSystem.getCurrentStatus().saveLastActivityTime(DateTime.Now.Ticks);
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveFileDialog.FileName != "")
                {
                    try
                    {
                        ProcessStartInfo psi = new ProcessStartInfo();

                        psi.CreateNoWindow = false;
                        psi.UseShellExecute = false;
                        psi.FileName = "cmd.exe";
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        using (Process proc = Process.Start(psi))
                        {
                            proc.WaitForExit();
                            proc.Close();
                        }
                        AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), enumActivity.DATABASE_BACKUP, "attempt to backup database to : " + saveFileDialog.FileName, "-", "");
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Database backup not completed!! \nex: " + e.ToString(), "Database Backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                MessageBox.Show("Database backup completed!!", "Database Backup", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /**
         * restore database with open file dialog box
         */
        public void DatabaseRestore()
        {
            // There is no activity-time stamp or login check here; the audit call after the
            // restore reads the logged-in user's uid.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            // common dialog box open.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog.FileName != "")
                {
                    try
                    {
                        DatabaseRestore(openFileDialog.FileName);

                        // Reached only when the private restore returned without throwing.
                        AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), enumActivity.DATABASE_RESTORE, "attempt to restore database from : " + openFileDialog.FileName, "-", "");
                        MessageBox.Show("Database restore completed!!", "Database Restore", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Database restore not completed!!\r\n" + e.ToString(), "Database Restore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Feeds the whole of fileName to the mysql client's standard input, using the same server,
        /// port, user and schema as the backup, so a file written by DatabaseBackup can be
        /// replayed.
        /// </summary>
        private void DatabaseRestore(string fileName)
        {
            // The file is read fully into memory as text before the client starts; a missing or
            // unreadable file throws here before any process runs.
            string inStmt = File.ReadAllText(fileName);

            ProcessStartInfo psi = new ProcessStartInfo();
            string arg = "";

            arg = @"-h127.0.0.1 -P3307 -ulmaudittrailmd lmaudittrailmd";

            // Resolves to a full path to mysql.exe when one is found, otherwise to the bare name.
            psi.FileName = getMySqlPath();
            psi.EnvironmentVariables["MYSQL_PWD"] = "YOUR_DB_PASSWORD";
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.Arguments = arg;
            psi.UseShellExecute = false;

            using (Process process = Process.Start(psi))
            {
                // Stderr draining starts before input is written, so error output cannot fill its
                // pipe and block the client while stdin is still being fed.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(inStmt);
                // Closing stdin signals end of input; without it the client would keep waiting for
                // statements and WaitForExit would not return.
                process.StandardInput.Close();
                // Stdout is read and discarded only to keep its pipe from filling.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit becomes an exception with the client's stderr text, which the
                // public method shows.
                if (process.ExitCode != 0)
                    throw new Exception("mysql failed: " + error.Result);
                process.Close();
            }
        }

        /// <summary>
        /// Same dialog and audit as DatabaseRestore, but the process step is cmd.exe with no
        /// arguments, and the method waits for it to exit.
        /// </summary>
        public void DatabaseRestore_Old()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            // common dialog box open.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog.FileName != "")
                {
                    try
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.CreateNoWindow = false;
                        info.UseShellExecute = false;
                        info.FileName = "cmd.exe";
                        info.WindowStyle = ProcessWindowStyle.Hidden;

                        using (Process proc = Process.Start(info))
                        {
                            proc.WaitForExit();
                            proc.Close();
                        }
                        AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), enumActivity.DATABASE_RESTORE, "attempt to restore database from : " + openFileDialog.FileName, "-", "");
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Database restore not completed!!\r\n" + e.ToString(), "Database Restore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                MessageBox.Show("Database restore completed!!", "Database Restore", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private string getProgramFilesPath()
        {
            return @"C:\Program Files (x86)";
        }

        /// <summary>
        /// Tries the service entry and the Program Files search for mysqldump.exe; an empty result
        /// falls through to the bare name.
        /// </summary>
        private string getMySqlDumpPath()
        {
            string path = getMySqlBinPathFromService("mysqldump.exe");
            if (!string.IsNullOrEmpty(path))
                return path;
            // Neither the service nor Program Files names it (as on Linux): the client comes from PATH.
            return "mysqldump";
        }

        /// <summary>
        /// Returns a full path to exeName found beside a MySQL service's executable or under a
        /// MySQL folder in Program Files, or "" when neither yields an existing file.
        /// </summary>
        private string getMySqlBinPathFromService(string exeName)
        {
            // Service names are tried in this order and the first whose directory holds exeName
            // wins; a missing key gives null, which key?. turns into a skipped entry.
            foreach (var svc in new[] { "MySQLCust80", "MySQL80", "MySQL84", "MySQL" })
            {
                // Any exception while reading the key or building the path, such as denied
                // registry access or a malformed ImagePath, moves on to the next service name.
                try
                {
                    using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + svc))
                    {
                        var imagePath = key?.GetValue("ImagePath") as string;
                        if (!string.IsNullOrEmpty(imagePath))
                        {
                            // ImagePath may contain a quoted path followed by arguments
                            var quoteOpen = imagePath.IndexOf('"');
                            var quoteClose = quoteOpen >= 0 ? imagePath.IndexOf('"', quoteOpen + 1) : -1;
                            // For "\"C:\db\bin\mysqld.exe\" --defaults-file=x" the text between
                            // the quotes gives C:\db\bin\mysqld.exe; for an unquoted
                            // "C:\db\bin\mysqld.exe --x" the first space-separated token is used.
                            var exePath = quoteOpen >= 0 && quoteClose > quoteOpen
                                ? imagePath.Substring(quoteOpen + 1, quoteClose - quoteOpen - 1)
                                : imagePath.Split(' ')[0];
                            // Continuing the example, the directory is C:\db\bin and the candidate
                            // is C:\db\bin\mysqldump.exe, returned only if that file exists.
                            var mysqlBinDir = System.IO.Path.GetDirectoryName(exePath);
                            var candidate = System.IO.Path.Combine(mysqlBinDir, exeName);
                            if (File.Exists(candidate))
                                return candidate;
                        }
                    }
                }
                catch { }
            }

            // Fallback: search common install locations
            var searchRoots = new[] {
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\MySQL",
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\MySQL"
            };
            foreach (var root in searchRoots)
            {
                try
                {
                    if (System.IO.Directory.Exists(root))
                    {
                        // Searches recursively; when several copies exist, for instance under more
                        // than one server version, found[0] is whichever GetFiles lists first, and
                        // an exception anywhere in the tree abandons that root for the next.
                        var found = System.IO.Directory.GetFiles(root, exeName, System.IO.SearchOption.AllDirectories);
                        if (found.Length > 0)
                            return found[0];
                    }
                }
                catch { }
            }
            // The empty string tells the callers to fall back to the bare executable name.
            return "";
        }

        /// <summary>
        /// Same lookup as getMySqlDumpPath, for the mysql client used by the restore.
        /// </summary>
        private string getMySqlPath()
        {
            string path = getMySqlBinPathFromService("mysql.exe");
            if (!string.IsNullOrEmpty(path))
                return path;
            // Neither the service nor Program Files names it (as on Linux): the client comes from PATH.
            return "mysql";
        }
    }
}
