/*
 * Handles the main form's user-management, utility and shutdown actions, with its audit logging,
 * auto-logout tracking and teardown of the device connection. Menu handlers open modal dialogs or
 * back up and restore the database. A message filter refreshes the logged-in user's last-activity
 * time, and a timer checks that time for auto-logout. Logout, closing, batch stop and returning to
 * device selection share the fields littleMasterMain, bw, saveOnlineData, onlineSW and
 * Constants.OFFLINE. Together they cancel the background worker, close the comm port and the
 * online data writer, and reset the display.
 */
using AuditTrail;
using com.dalrodor.audittrail;
using Framework.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Security.AccessControl;

namespace LMView
{
    public partial class LMView : Form, IMessageFilter
    {
        #region User Management
        //Manage User - All Users
        private void databaseBackupMenuItem_Click(object sender, EventArgs e)
        {
            // Each click builds its own DatabaseADO, so backup and restore keep no state on the
            // form.
            DatabaseADO dbAdo = new DatabaseADO();
            dbAdo.DatabaseBackup();
        }
        private void databaseRestoreMenuItem_Click(object sender, EventArgs e)
        {
            DatabaseADO dbAdo = new DatabaseADO();
            dbAdo.DatabaseRestore();
        }
        private void usersMenuItem_Click(object sender, EventArgs e)
        {
            using ManageUser manageUser = new ManageUser();
            manageUser.StartPosition = FormStartPosition.CenterParent;
            manageUser.ShowDialog();
        }

        private void activityMenuItem_Click(object sender, EventArgs e)
        {
            // Converts each configured activity by member name into the audittrail enum; a value
            // whose name has no match there is silently left out of the list.
            List<com.dalrodor.audittrail.enumActivity> audits = new List<com.dalrodor.audittrail.enumActivity>();
            foreach (var act in Constants.getAuditTrailActivitys())
            {
                if (Enum.TryParse<com.dalrodor.audittrail.enumActivity>(act.ToString(), out var audit))
                    audits.Add(audit);
            }

            using var activityAuth = new ActivityAuthorization(audits);
            activityAuth.StartPosition = FormStartPosition.CenterParent;
            activityAuth.ShowDialog();
        }

        private void changePasswordMenuItem_Click(object sender, EventArgs e)
        {
            using UpdatePassword updatePassword = new UpdatePassword();
            updatePassword.StartPosition = FormStartPosition.CenterParent;
            updatePassword.ShowDialog();
        }

        private void logoutMenuItem_Click(object sender, EventArgs e)
        {
            User user = null;
            // The user is read before logoff so that its uid and login ID are still at hand for
            // the LOGOUT audit record.
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
            {                
                user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
                ApplicationSystem.logoff();
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), (int)com.dalrodor.audittrail.enumActivity.LOGOUT, user.getLoginID() + " logged out.", "", "");
            }
            // The label is cleared and logoff called even when nobody was logged in, so the UI
            // always ends in the logged-out state.
            lblUserName.Text = "";
            ApplicationSystem.logoff();
            // Going offline and refreshing the data view only apply while a device connection
            // object exists.
            if (littleMasterMain != null)
            {
                goOffline();
                showSingleMEIData();
            }
            auditTrailControl();
        }

        private void autoLogoutTimer_Tick(object sender, EventArgs e)
        {
            
            try
            {
                // Nothing happens while no user is logged in.
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
                    return;
                else
                {
                    // When the expiry check passes, this resets the UI the same way as a manual
                    // logout, but writes no audit record and calls no logoff here.
                    if (ApplicationSystem.getCurrentStatus().isAutoLogoutTime(DateTime.Now.Ticks))
                    {
                        lblUserName.Text = "";
                        if (littleMasterMain != null)
                        {
                            goOffline();
                            showSingleMEIData();
                        }
                        auditTrailControl();
                    }
                    return;
                }
            }
            catch (Exception ew)
            {
                // The exception is logged and swallowed, so a failing tick does not escape the
                // timer's event handler.
                Logger.Log("autoLogoutTimer_Tick error : " + ew.ToString());
            }
        }
        #endregion

        #region Utility Function

        /// <summary>
        /// If no audittrail member has the same name, TryParse leaves the result at the enum's
        /// default value 0, and that is returned.
        /// </summary>
        private static com.dalrodor.audittrail.enumActivity ToAuditActivity(enumActivity act)
        {
            Enum.TryParse<com.dalrodor.audittrail.enumActivity>(act.ToString(), out var audit);
            return audit;
        }

        /// <summary>
        /// Win32 mouse messages: move, left, right and middle button down, and wheel.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x0200 || m.Msg == 0x0201
                || m.Msg == 0x0204 || m.Msg == 0x0207
                || m.Msg == 0x020A)
            {
                // Activity time is refreshed only while a user is logged in; returning false lets
                // every message go on to normal dispatch.
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                    ApplicationSystem.getCurrentStatus().setLastActivityTime(DateTime.Now);
            }
            return false;
        }
        #endregion

        #region Event Section
        private void exitMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void currentDataButton_Click(object sender, EventArgs e)
        {
            showCurrentData();
        }

        public List<DataRow> GetTagData(DateTime startTime, DateTime endTime)
        {
            List<DataRow> tDRList = new List<DataRow>();

            //Find all the tags between start and end time and store in temp List
            foreach (DataRow taggedRow in this.dtTagDataTable.Rows)
            {
                // Column 0 holds the timestamp as text in DATE_AND_TIME_FORMAT, and ParseExact
                // throws on any row that does not match. The window is half-open: a row at exactly
                // endTime is excluded.
                DateTime taggedRowTime = DateTime.ParseExact(taggedRow[0].ToString(),
                    Constants.DATE_AND_TIME_FORMAT, null);

                if (taggedRowTime >= startTime && taggedRowTime < endTime)
                {
                    tDRList.Add(taggedRow);
                }
            }

            //Sort tagList based on timestamp
            List<DataRow> sortedTDRList = new List<DataRow>();
            // A list of zero or one row is returned as is. Longer lists are ordered by the raw
            // column 0 value, not by the parsed DateTime.
            if (tDRList.Count > 1)
            {
                IEnumerable<DataRow> query = tDRList.OrderBy(taggedRow => taggedRow.ItemArray[0]);

                foreach (var taggedRow in query)
                {
                    sortedTDRList.Add(taggedRow);
                }
            }
            else
            {
                return tDRList;
            }
            return sortedTDRList;
        }
        #endregion
        #region Close Event
        private void LMView_FormClosing(object sender, FormClosingEventArgs e)
        {
            User user = null;
            // A logged-in user gets both LOGOUT and EXIT records. Otherwise EXIT is attributed to
            // the uid of the user whose login is "aqwire".
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
            {
                user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
                ApplicationSystem.getCurrentStatus().logoff();
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), (int)com.dalrodor.audittrail.enumActivity.LOGOUT, user.getLoginID() + " logged out.", "", "");
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), (int)com.dalrodor.audittrail.enumActivity.EXIT, "application closed by " + user.getLoginID(), "", "");
            }
            else
            {
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, UserADO.getInstance().getUser("aqwire").getUid(), (int)com.dalrodor.audittrail.enumActivity.EXIT, "application closed by unknown user", "", "");

            }
            // Without a device connection, the handler returns and the form closes normally.
            if (littleMasterMain == null)
                return;

            // OFFLINE is set before the teardown. Each teardown step has its own empty catch so
            // that one failure does not skip the rest.
            Constants.OFFLINE = true;
            try
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();
            }
            catch { }
            try { littleMasterMain.closeCommPort();}
            catch { }
            if (saveOnlineData)
            {
                try
                {
                    onlineSW.Close();
                   
                }
                catch { }
            }

            // Ends the process at once with exit code 0.
            Environment.Exit(0);
        }
        #endregion
        private void FileSystemAccess()
        {
            DirectoryInfo dInfo = new DirectoryInfo(Application.StartupPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            string username = Environment.UserDomainName + "\\" + Environment.UserName;
            dSecurity.AddAccessRule(new FileSystemAccessRule(username, FileSystemRights.Modify, AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
            MessageBox.Show("Permissions Altered Successfully");
        }

        private void dataGrid_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void dataGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // The two grids mirror each other's horizontal offset so their columns stay aligned.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) // this code is to handle scrolling with scroll bar or mouse wheel
                minMaxDataGrid.HorizontalScrollingOffset = e.NewValue;
        }

        private void minMaxDataGrid_Scroll(object sender, ScrollEventArgs e)
        {
            // The reverse direction of the same sync.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) // this code is to handle scrolling with scroll bar or mouse wheel
                dataGrid.HorizontalScrollingOffset = e.NewValue;
        }

        private void configurationMenuItem_Click(object sender, EventArgs e)
        {
            using var config = new UpdateConfiguration();
            // Unlike the other dialogs, this one is shown without centering on the form.
            config.ShowDialog();
        }

        public void StopBatch()
        {
            // Only acts while online. The order is: cancel the worker, close the online file,
            // refresh the display, then tell the device to stop the batch.
            if (!Constants.OFFLINE)
            {
                if (bw != null && bw.IsBusy)
                    bw.CancelAsync();                
                if (saveOnlineData)
                    onlineSW.Close();
                showSingleMEIData();
                littleMasterMain.stopBatch();
            }
        }

        private void StopBatchEnable(bool isEnable)
        {
            // Invoke marshals to the UI thread and blocks until the button is updated, so this can
            // be called from the worker thread.
            this.Invoke(new System.Windows.Forms.MethodInvoker(
            delegate {
                stopBatchButton.Enabled = isEnable;
            }));
        }

        public void ReturnToDeviceSelectionState()
        {
            try
            {
                // Teardown order: cancel the worker, close the port ignoring errors, and drop the
                // connection object so that other handlers see no device.
                if (bw != null && bw.IsBusy)
                {
                    bw.CancelAsync();
                }

                if (littleMasterMain != null)
                {
                    try
                    {
                        littleMasterMain.closeCommPort();
                    }
                    catch
                    {
                    }

                    littleMasterMain = null;
                }

                // Clears the selection and both panels before rebuilding the selector and
                // refreshing the device list, then marks the app offline.
                refObject.SelectedDevicePath = "";
                splitContainer2.Panel1.Controls.Clear();
                splitContainer2.Panel2.Controls.Clear();

                InitializeDeviceSelectorPanel();
                RefreshConnectedDeviceList(false);
                setVisibleProperty(true);
                Constants.OFFLINE = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged rather than thrown, which can leave the form partly reset.
                Logger.Log("ReturnToDeviceSelectionState : " + ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components before the base form cleanup.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
