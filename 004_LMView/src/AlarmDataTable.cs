using System.Collections.Generic;
using System.Data;

namespace LMView
{
    /// <summary>
    /// Alarm limits of each device column: row 0 the lower limit, row 1 the upper limit, in the
    /// column's unit. Temperature columns take the device's temperature alarms, the humidity
    /// column its RH alarms; a High alarm (type 0) gives the upper limit, the first other alarm
    /// the lower one. A limit with no alarm is 0.
    /// </summary>
    public class AlarmDataTable : LittleMasterDataTable
    {
        public AlarmDataTable(LittleMasterFileData lmFileData) : base(lmFileData)
        {
        }

        public void loadDataTable()
        {
            this.Clear();
            DataRow drLow = this.NewRow();
            DataRow drHigh = this.NewRow();

            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                for (int column = TEMPERATURE_DEGC_FIELD; column <= DEW_POINT_DEGF_FIELD; column++)
                {
                    string name = getDeviceColumn(lmDevice, column);
                    if (name == null)
                        continue;

                    List<AlarmConfiguration> alarms = column == HUMIDITY_FIELD
                        ? lmDevice.BatchConfiguration.getlstRHAlarmConfig()
                        : lmDevice.BatchConfiguration.getlstTempAlarmConfig();
                    double low = 0, high = 0;
                    bool lowFound = false, highFound = false;
                    foreach (AlarmConfiguration alarm in alarms)
                    {
                        if (alarm.getAlarmType() == Constants.ALARM_TYPE.HIGH && !highFound)
                        {
                            high = alarm.getSetPoint();
                            highFound = true;
                        }
                        else if (alarm.getAlarmType() != Constants.ALARM_TYPE.HIGH && !lowFound)
                        {
                            low = alarm.getSetPoint();
                            lowFound = true;
                        }
                    }

                    // Dew point limits are the temperature limits in the same scale.
                    Constants.enumDataUnit unit = getDataUnit(column);
                    if (unit == Constants.enumDataUnit.Dew_Point_C)
                        unit = Constants.enumDataUnit.Temp_C;
                    else if (unit == Constants.enumDataUnit.Dew_Point_F)
                        unit = Constants.enumDataUnit.Temp_F;
                    drLow[name] = Constants.ConvertToUnit(low, low, unit).ToString();
                    drHigh[name] = Constants.ConvertToUnit(high, high, unit).ToString();
                }
            }
            this.Rows.Add(drLow);
            this.Rows.Add(drHigh);
        }
    }
}
