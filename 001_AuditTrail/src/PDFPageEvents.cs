/*
 * Draws a footer on every page of a PDF report: the generation time on the left, "Page N of"
 * followed by a placeholder on the right, and a rule above both. The placeholder is a template
 * created when the document opens and written only when it closes, which lets every page show the
 * final page count.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;

namespace AuditTrail
{
    internal class PDFPageEvents : PdfPageEventHelper
    {
        private PdfTemplate totalPages;
        private BaseFont baseFont;

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // A 50 by 50 point template reserved for the total. It is placed on each page as that
            // page ends but only filled in when the document closes.
            totalPages = writer.DirectContent.CreateTemplate(50, 50);
            baseFont = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            PdfContentByte cb = writer.DirectContent;
            Rectangle pageSize = document.PageSize;

            string pageFooterText = "Generated On : " + DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT);
            string text = "Page " + writer.PageNumber.ToString() + " of ";
            float bottom = pageSize.GetBottom(20);

            cb.BeginText();
            cb.SetFontAndSize(baseFont, 8);
            cb.SetTextMatrix(document.LeftMargin, bottom);
            cb.ShowText(pageFooterText);
            cb.EndText();

            float textSize = baseFont.GetWidthPoint(text, 8);
            // Right-aligns the text and leaves 20 extra points for the total. For example, a page
            // width of 595, a right margin of 36 and a text width of 30 give 509, and the template
            // is then drawn at 539.
            var textStartLocation = pageSize.Width - document.RightMargin - textSize - 20;

            cb.BeginText();
            cb.SetFontAndSize(baseFont, 8);
            cb.SetTextMatrix(textStartLocation, bottom);
            cb.ShowText(text);
            cb.EndText();
            cb.AddTemplate(totalPages, textStartLocation + textSize, bottom);

            cb.MoveTo(document.LeftMargin, pageSize.GetBottom(30));
            cb.LineTo(pageSize.Width - document.RightMargin, pageSize.GetBottom(30));
            cb.Stroke();
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            totalPages.BeginText();
            totalPages.SetFontAndSize(baseFont, 8);
            totalPages.SetTextMatrix(0, 0);
            // By the time the document closes, the page number has moved one past the last page.
            // Three pages therefore give 4 - 1 = 3.
            totalPages.ShowText("" + (writer.PageNumber - 1).ToString());
            totalPages.EndText();
        }
    }
}
