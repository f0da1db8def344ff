/*
 * Describes one connected USB device found during a scan, together with any error met while
 * reading it, and turns it into display text. A record with no error message counts as readable;
 * otherwise ToString shows the vendor and product IDs as four-digit hex instead of the product
 * details.
 */
using System;

namespace LMView
{
    public class ConnectedDeviceInfo
    {
        public string DevicePath { get; set; }
        public string InstanceId { get; set; }
        public string CompanyName { get; set; }
        public string ProductCode { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public int VendorId { get; set; }
        public int ProductId { get; set; }
        public string ErrorMessage { get; set; }

        public bool IsReadable => string.IsNullOrEmpty(ErrorMessage);

        public string FamilyName => string.IsNullOrWhiteSpace(ProductCode)
                ? "Unknown Device"
                : GetDisplayName(ProductCode) + FirmwareSuffix(Version);

        /// <summary>
        /// Looks only at the first run of digits: exactly 1 gives V1, any other number gives V2.
        /// Example: 1.05 gives V1, 2.0 and 10.1 give V2, and text with no digits gives nothing.
        /// </summary>
        internal static string FirmwareSuffix(string version)
        {
            if (string.IsNullOrWhiteSpace(version)) return string.Empty;
            var m = System.Text.RegularExpressions.Regex.Match(version, @"(\d+)");
            if (!m.Success) return string.Empty;
            return m.Value == "1" ? " V1" : " V2";
        }

        public override string ToString()
        {
            if (!IsReadable)
            {
                return $"VID:{VendorId:X4} PID:{ProductId:X4} | {InstanceId} | {ErrorMessage}";
            }

            string type = string.IsNullOrWhiteSpace(ProductCode) ? "Unknown Device" : GetDisplayName(ProductCode);
            string serial = string.IsNullOrWhiteSpace(SerialNumber) ? "No Serial" : SerialNumber;
            string firmware = FirmwareSuffix(Version).Trim();
            return $"{type}{(firmware.Length > 0 ? " " + firmware : "")} | Code:{ProductCode} | Serial:{serial}";
        }

        /// <summary>
        /// Maps known product codes to names; any unlisted code falls back to the same name as the
        /// last group.
        /// </summary>
        internal static string GetDisplayName(string productCode)
        {
            switch (productCode)
            {
                case "99962": return "E051/PQS Temperature";
                case "410040": return "E051 Temperature";
                case "411040": return "E051 Temperature/RH";
                case "400023": return "LM Pro";
                case "600361":
                case "600371": return "LM External";
                case "310030":
                case "311020":
                case "311030": return "LittleMaster";
                default: return "LittleMaster";
            }
        }
    }
}
