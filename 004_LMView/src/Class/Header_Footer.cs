using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using iTextSharp.text;

namespace LMView.Class
{
    /// <summary>
    /// Page header and footer of the PDF report (one instance for the process). The header shows
    /// the company, the report title and the section name, or the header logo; the footer shows
    /// the footer text, or the page number.
    /// </summary>
    public class Header_Footer
    {
        private static Header_Footer objHeaderFooter;

        private Header_Footer()
        {
            StageNote = "Default";
            ReportName = "";
        }

        public static Header_Footer GetInstance()
        {
            if (objHeaderFooter == null)
                objHeaderFooter = new Header_Footer();
            return objHeaderFooter;
        }

        public DataTable BatchDataTable { get; set; }
        public BatchInfo BatchInfo { get; set; }
        public List<DeviceInfo> GetDeviceInfo { get; set; }
        public ReportInputs ReportInputs { get; set; }
        public AuditTrailInfo AuditTrailInfo { get; set; }
        public string ReportName { get; set; }
        public string StageNote { get; set; }
        public bool IsFixedPageFooterWithReportInfo { get; set; }
        public ReportConstants.ReportInfoOn ReportInfoOnPage { get; set; }

        /// <summary>
        /// Sets the header of the pages that follow: the logo at ReportConstants.HEADER when the
        /// header type is IMAGE, else company, report title and section name (with the stage note
        /// unless it is "Default").
        /// </summary>
        public void SetHeader(Document document)
        {
            Phrase phrase = new Phrase();
            if (ReportConstants.CurrentHeaderType == ReportConstants.HeaderType.IMAGE && !string.IsNullOrEmpty(ReportConstants.HEADER) && File.Exists(ReportConstants.HEADER))
            {
                Image logo = Image.GetInstance(File.ReadAllBytes(ReportConstants.HEADER));
                logo.ScaleToFit(document.PageSize.Width / 2, 40f);
                phrase.Add(new Chunk(logo, 0, 0));
                phrase.Add(new Chunk("\n" + SectionName(), ReportConstants.PAGE_HEADER_TEXT_FONT));
            }
            else
            {
                string sCompany = ReportInputs != null && ReportInputs.CompanyName != "" ? ReportInputs.CompanyName : ReportConstants.COMPANY_NAME;
                string sTitle = ReportInputs != null && ReportInputs.ReportTitle != "" ? ReportInputs.ReportTitle : ReportConstants.REPORT_TITLE;
                if (!string.IsNullOrEmpty(sCompany))
                    phrase.Add(new Chunk(sCompany + "\n", ReportConstants.PAGE_HEADER_TITLE_FONT));
                if (!string.IsNullOrEmpty(sTitle))
                    phrase.Add(new Chunk(sTitle + "\n", ReportConstants.PAGE_HEADER_TEXT_FONT));
                phrase.Add(new Chunk(SectionName(), ReportConstants.PAGE_HEADER_TEXT_FONT));
            }
            iTextSharp.text.HeaderFooter header = new iTextSharp.text.HeaderFooter(phrase, false);
            header.Alignment = Element.ALIGN_CENTER;
            header.Border = Rectangle.BOTTOM_BORDER;
            document.Header = header;
        }

        /// <summary>
        /// Sets the footer of the pages that follow: the footer text when there is one, else
        /// "Page n".
        /// </summary>
        public void SetFooter(Document document)
        {
            iTextSharp.text.HeaderFooter footer;
            if (!string.IsNullOrEmpty(ReportConstants.FOOTER))
                footer = new iTextSharp.text.HeaderFooter(new Phrase(ReportConstants.FOOTER, ReportConstants.PAGE_FOOTER_FONT), false);
            else
                footer = new iTextSharp.text.HeaderFooter(new Phrase("Page ", ReportConstants.PAGE_FOOTER_FONT), true);
            footer.Alignment = Element.ALIGN_CENTER;
            footer.Border = Rectangle.TOP_BORDER;
            document.Footer = footer;
        }

        private string SectionName()
        {
            if (string.IsNullOrEmpty(StageNote) || StageNote == "Default")
                return ReportName ?? "";
            return ReportName + " - " + StageNote;
        }
    }
}
