/*
 * Lists the kinds of user, device and database activity the application can name, such as logins,
 * batch control, calibration and backup.
 */
namespace LMView
{
    public enum enumActivity
    {
        ADD_USER,
        EDIT_USER,
        DELETE_USER,
        LOGIN,
        LOGOUT,
        EXIT,
        CHANGE_PASSWORD,
        DEVICE_CONNECTION,
        BATCH_START_ON_DEVICE,
        BATCH_STOP_ON_DEVICE,
        DOWNLOAD_BATCH,
        VIEW_OFFLINE_DATA,
        CHANGE_DATA_FORMATS,
        CALIBRATE_DEVICE,
        REPORT_GENERATED,
        VIEW_AUDIT_TRAIL,
        DATABASE_BACKUP,
        DATABASE_RESTORE,
        COMM_FAILURE,
        DATA_MODIFIED,
        USER_ACTIVATION,
        USER_DEACTIVATION,
        SUMMARY_DOWNLOAD,
        /// <summary>
        /// Values are implicit and run from ADD_USER at 0 to this member at 23; inserting a member
        /// earlier shifts every later value.
        /// </summary>
        DEVICE_DISCONNECTION,
    }
}
