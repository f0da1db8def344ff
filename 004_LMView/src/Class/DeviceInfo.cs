/*
 * Holds the identity and calibration details of one logging device, all as plain settable
 * properties. Only the sensor type has a default and a derived text form.
 */
namespace LMView.Class
{
    public class DeviceInfo
    {
        public DeviceInfo()
        {

        }

        public string DeviceName
        {
            get; set;
        }

        public string CompanyName
        {
            get; set;
        }

        public string ProductCode
        {
            get; set;
        }

        public string SerialNumber
        {
            get; set;
        }

        public string VersionNumber
        {
            get; set;
        }

        public char DataFormat
        {
            get; set;
        }

        public string Accuracy
        {
            get; set;
        }
        public string CalibrationCertificateNumber
        {
            get; set;
        }
        public string CalibrationCertificateValidityUpto
        {
            get; set;
        }
        public string CalibratedBy
        {
            get; set;
        }

        /// <summary>
        /// An unset sensor type reads as TYPE_UNIVERSAL.
        /// </summary>
        private ReportConstants.enumSensorType enumSensorType = ReportConstants.enumSensorType.TYPE_UNIVERSAL;
        public ReportConstants.enumSensorType SensorType { get => enumSensorType; set => enumSensorType = value; }
        /// <summary>
        /// Display text for SensorType, taken from the enum member's description through
        /// ReportConstants.GetEnumDescription and recomputed on each read.
        /// </summary>
        internal string GetSensorType { get => ReportConstants.GetEnumDescription(SensorType); }
    }
}
