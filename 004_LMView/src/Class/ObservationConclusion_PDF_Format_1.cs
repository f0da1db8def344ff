/*
 * Writes the observation and conclusion texts into an iTextSharp PDF as two headed paragraphs.
 * Generate stores the document in a field, checks that there is text to show, and sets an A4 page
 * with portrait margins before laying out the section. Any exception is logged and swallowed, so
 * the caller's document simply lacks the section.
 */
using System;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace LMView.Class
{
    class ObservationConclusion_PDF_Format_1 : ObservationConclusion
    {
        /// <summary>
        /// Set by Generate before SetMargins and GenerateObservationConclusion run, because both
        /// read this field instead of taking a parameter.
        /// </summary>
        private Document document;

        #region "CLASS FUNCTIONS"

        /// <summary>
        /// Set The Margins To The Document
        /// </summary>
        private void SetMargins()
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            document.SetPageSize(PageSize.A4);
            document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph paragraph_PageTitle = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                paragraph_PageTitle.SetAlignment("CENTER");
                document.Add(paragraph_PageTitle);
                document.Add(new Paragraph("\n"));
            }
        }

        #endregion

        #region "ALL FUNCTIONS"

        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("ObservationConclusion_PDF_Format_1 @ Generate() ------------------------ ");

                this.document = document;

                // Nothing is written when both texts are null or both are empty strings. Any other
                // mix, such as one null and the other empty, still writes the section.
                if (Observation != null || Conclusion != null)
                {
                    if (Observation != "" || Conclusion != "")
                    {
                        SetMargins();
                        GenerateObservationConclusion();
                    }
                }
            }
            catch (Exception e)
            {
                ReportLogger.Write("ObservationConclusion_PDF_Format_1 @ Generate() Exception : " + e.ToString());
            }
        }

        private void GenerateObservationConclusion()
        {
            // The chapter has an empty title and NumberDepth 0, so iTextSharp shows no number or
            // heading for it.
            Chapter oChapter = new Chapter("", 1);
            Section oSession;

            oChapter.NumberDepth = 0;
            oSession = oChapter.AddSection("", 0);

            // The same blank paragraph is reused for spacing: once before the observation, and
            // twice between the observation and the conclusion.
            Paragraph lineBreak = new Paragraph("      ");
            oSession.Add(lineBreak);
            Paragraph observation = new Paragraph("Observation :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
            oSession.Add(observation);
            Paragraph observationValue = new Paragraph(Observation, ReportConstants.TITLE_PAGE_TEXT_FONT);
            oSession.Add(observationValue);
            oSession.Add(lineBreak);
            oSession.Add(lineBreak);
            Paragraph conclusion = new Paragraph("Conclusion :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
            oSession.Add(conclusion);
            Paragraph conclusionValue = new Paragraph(Conclusion, ReportConstants.TITLE_PAGE_TEXT_FONT);
            oSession.Add(conclusionValue);

            // A combined report adds only the section, under the title from SetMargins; a
            // standalone report adds the whole chapter.
            if (ReportInputs.IsCombineReport)
                document.Add(oSession);
            else
                document.Add(oChapter);
        }

        /// <summary>
        /// This class only writes into a PDF Document, so the string overload is not supported.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
