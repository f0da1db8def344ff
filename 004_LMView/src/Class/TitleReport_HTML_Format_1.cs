/*
 * Builds the opening of the HTML report as one string: the html and body elements, a centred
 * company heading, the title, and a bordered table of batch fields. Those elements stay open here
 * and are closed by the text that ObservationConclusion_HTML_Format_1 returns, so these two
 * sections must bracket the others. Title and company fall back to ReportConstants when the inputs
 * hold an empty string.
 */
using System;
using System.Net;
using System.Text;

namespace LMView.Class
{
    /// <summary>
    /// Start of the HTML report: the page head and title, the company, and the batch details.
    /// </summary>
    internal class TitleReport_HTML_Format_1 : TitleReport
    {
        /// <summary>
        /// The PDF form writes nothing; only the HTML form produces output.
        /// </summary>
        internal override void Generate(iTextSharp.text.Document document)
        {
        }

        internal override string Generate()
        {
            // The ?? binds to the constant only, so ReportInputs itself must be set before this
            // runs.
            string sTitle = WebUtility.HtmlEncode(ReportInputs.ReportTitle != "" ? ReportInputs.ReportTitle : ReportConstants.REPORT_TITLE ?? "");
            string sCompany = WebUtility.HtmlEncode(ReportInputs.CompanyName != "" ? ReportInputs.CompanyName : ReportConstants.COMPANY_NAME ?? "");
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html>");
            html.AppendLine("<head><meta charset=\"utf-8\"><title>" + sTitle + "</title></head>");
            html.AppendLine("<body>");
            html.AppendLine("<center><h1>" + sCompany + "</h1></center>");
            html.AppendLine("<h2>" + sTitle + "</h2>");
            html.AppendLine("<table border = 1>");
            AddRow(html, "Batch Name", BatchInfo.BatchName);
            AddRow(html, "Operator Name", BatchInfo.OperatorName);
            // The batch holds its start and stop times as ticks, which is why a DateTime is built
            // from them here.
            AddRow(html, "Start Time", new DateTime(BatchInfo.BatchStartTime).ToString(ReportConstants.DATE_TIME_FORMAT));
            AddRow(html, "Stop Time", new DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT));
            // DeviceInfo must be set; an empty list simply gives no device rows.
            foreach (DeviceInfo deviceInfo in DeviceInfo)
                AddRow(html, "Device", deviceInfo.SerialNumber + " " + deviceInfo.ProductCode);
            html.AppendLine("</table>");
            return html.ToString();
        }

        private static void AddRow(StringBuilder html, string sName, string sValue)
        {
            // Only the value is encoded; the row names passed in are fixed literals.
            html.AppendLine("<tr><td>" + sName + "</td><td>" + WebUtility.HtmlEncode(sValue ?? "") + "</td></tr>");
        }
    }
}
