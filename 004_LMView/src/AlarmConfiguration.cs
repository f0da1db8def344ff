/*
 * Holds the settings of one alarm as plain private fields with get and set pairs: its number,
 * type, event type, set point, and a delay split into hours and minutes. Batch configuration keeps
 * separate lists of these for temperature and for humidity, and the batch setup class hands both
 * lists to the device together. No setter checks its value.
 */
namespace LMView
{
    public class AlarmConfiguration
    {
        private int iAlarmNo;
        private int iAlarmType;
        private int iEventType;
        private double dSetPoint;
        /// <summary>
        /// The delay is kept as two separate parts, whole hours here and minutes below; nothing
        /// converts or normalises them.
        /// </summary>
        private int iAlarmDelayHR;
        private int iAlarmDelayMN;

        public int getAlarmNo()
        {
            return iAlarmNo;
        }

        public int getAlarmType()
        {
            return iAlarmType;
        }

        public int getEventType()
        {
            return iEventType;
        }

        public double getSetPoint()
        {
            return dSetPoint;
        }

        public int getAlarmDelayHR()
        {
            return iAlarmDelayHR;
        }

        public int getAlarmDelayMN()
        {
            return iAlarmDelayMN;
        }

        public void setAlarmNo(int iAlarmNo)
        {
            this.iAlarmNo = iAlarmNo;
        }

        public void setAlarmType(int iAlarmType)
        {
            this.iAlarmType = iAlarmType;
        }

        public void setEventType(int iEventType)
        {
            this.iEventType = iEventType;
        }

        public void setSetPoint(double dSetPoint)
        {
            this.dSetPoint = dSetPoint;
        }

        public void setAlarmDelayHR(int iAlarmDelayHR)
        {
            this.iAlarmDelayHR = iAlarmDelayHR;
        }

        public void setAlarmDelayMN(int iAlarmDelayMN)
        {
            this.iAlarmDelayMN = iAlarmDelayMN;
        }
    }
}
