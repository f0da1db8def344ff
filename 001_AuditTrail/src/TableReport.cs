/*
 * Exports audit trail rows to a CSV file or an A4 PDF, then tells the user in a message box where
 * the file was written. The CSV export walks an AuditTrailTableModel by row and column index. The
 * PDF export takes cell values from the DataTable of an AuditTrailDataTable but header names from
 * the model, and relies on PDFPageEvents for the page footer.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace AuditTrail
{
    internal class TableReport
    {
        public TableReport() { }

        /// <summary>
        /// Overwrites fileName. Heading names are joined with ", " and written as they are, while
        /// each row value passes through GeneralUtility.CsvValue. A line break comes before each
        /// row rather than after it, so the file has no trailing newline and, when printHeading is
        /// false, starts with an empty line.
        /// </summary>
        public static void exportToCSV(AuditTrailTableModel auditTrailTableModel, string fileName, bool printHeading)
        {
            int cols = auditTrailTableModel.getColumnCount();
            int rows = auditTrailTableModel.getRowCount();

            StreamWriter writer = new StreamWriter(fileName, false);
            if (printHeading)
            {
                for (int j = 0; j < cols; j++)
                {
                    writer.Write(auditTrailTableModel.getColumnName(j));
                    // Stops before the last separator so the heading line has no trailing ", ".
                    if (j == cols - 1)
                    {
                        break;
                    }
                    writer.Write(", ");
                }
            }
            for (int i = 0; i < rows; i++)
            {
                writer.Write(writer.NewLine);
                // Column 0 is written first so that the separator only goes between values.
                writer.Write(com.dalrodor.util.GeneralUtility.CsvValue(auditTrailTableModel.getValueAt(i, 0)));

                for (int j = 1; j < cols; j++)
                {
                    writer.Write(", ");
                    writer.Write(com.dalrodor.util.GeneralUtility.CsvValue(auditTrailTableModel.getValueAt(i, j)));
                }
            }
            writer.Flush();
            writer.Close();
            MessageBox.Show("Exported to " + fileName, "Report", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Writes pdfFileName, overwriting any existing file, with a centred title, the fromDate to
        /// toDate range and a generation time, followed by one table with a row for each DataTable
        /// row. An exception from opening the file or adding content is printed and rethrown with
        /// its stack trace intact.
        /// </summary>
        public static void exportToPDF(AuditTrailDataTable auditTrailDataTable, AuditTrailTableModel auditTrailTableModel, string pdfFileName, DateTime fromDate, DateTime toDate)
        {
            Document doc = new Document(PageSize.A4);
            DataTable data = auditTrailDataTable.getDataTable();

            try
            {
                /**
                * PdfWriter instance is created for creating pdf files.
                * FileStream instance is created to write pdf file to the specified filename directory
                */
                PdfWriter docwriter = PdfWriter.GetInstance(doc, new FileStream(pdfFileName, FileMode.Create));
                // Assigned before doc.Open so the handler's open callback creates its template and
                // font before any page ends.
                docwriter.PageEvent = new PDFPageEvents();

                /**
                 * Document is opened for write event
                 */
                doc.Open();

                /**
                 * Paragraphy is created then writes the sentences in pdf file.
                 * Paragraph instance is created to write some messages to the pdf file.
                 */
                iTextSharp.text.Font reportHeaderFont = FontFactory.GetFont("Helvetica-Bold", 16);
                iTextSharp.text.Font parameterHeaderFont = FontFactory.GetFont("Helvetica-Bold", 10);
                iTextSharp.text.Font pageFooterFont = FontFactory.GetFont("Helvetica", 8);

                iTextSharp.text.Paragraph reportHeaderText = new iTextSharp.text.Paragraph("Audit Trail Report", reportHeaderFont);
                reportHeaderText.Alignment = Element.ALIGN_CENTER;

                iTextSharp.text.Paragraph parameterHeaderText = new iTextSharp.text.Paragraph("Audit Trail Report From : " + fromDate.ToString(Constants.DATE_AND_TIME_FORMAT) + " To : " + toDate.ToString(Constants.DATE_AND_TIME_FORMAT), parameterHeaderFont);
                parameterHeaderText.Alignment = Element.ALIGN_CENTER;

                iTextSharp.text.Paragraph pageFooterText = new iTextSharp.text.Paragraph("Generated On : " + DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), pageFooterFont);
                pageFooterText.Alignment = Element.ALIGN_RIGHT;

                doc.Add(reportHeaderText);
                doc.Add(parameterHeaderText);
                doc.Add(pageFooterText);
                // A blank paragraph separates the heading block from the table.
                doc.Add(new iTextSharp.text.Paragraph(" "));
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }

            /**
             * Create an instance of the Table with the number of columns of the DataTable
             * 
             * Cell instance is the cell is the table which contains the text while writting
             * to the pdf file.
             */
            iTextSharp.text.Table datatable = null;
            iTextSharp.text.Cell cell = null;
            try
            {
                // The column count comes from the DataTable. The model must have at least as many
                // columns, because header names are read from it by the same index.
                datatable = new iTextSharp.text.Table(data.Columns.Count, data.Rows.Count);
                datatable.Padding = 3f;
                datatable.Width = 100;//in percent
            }
            catch (Exception e) { Console.WriteLine(e.Message); throw; }

            for (int i = 0; i < data.Columns.Count; i++)
            {
                cell = new iTextSharp.text.Cell(auditTrailTableModel.getColumnName(i));
                cell.Header = true;
                cell.BackgroundColor = BaseColor.Pink;
                cell.Border = 5;
                cell.SetHorizontalAlignment("CENTER");
                cell.SetVerticalAlignment("CENTER");
                datatable.AddCell(cell);
            }

            // Marks the cells added so far as the table's header row, separating them from the
            // data cells that follow.
            datatable.EndHeaders();

            for (int i = 0; i < data.Rows.Count; i++)
            {
                for (int j = 0; j < data.Columns.Count; j++)
                {
                    // A null value becomes an empty cell.
                    cell = new iTextSharp.text.Cell(data.Rows[i][j]?.ToString() ?? "");
                    cell.SetHorizontalAlignment("CENTER");
                    datatable.AddCell(cell);
                }
            }
            try
            {
                doc.Add(datatable);
            }
            catch (Exception e) { Console.WriteLine(e.Message); throw; }
            // Closing finishes the last page and triggers the close callback that writes the total
            // page count into every footer.
            doc.Close();

            MessageBox.Show("Exported to \n" + pdfFileName, "Export To PDF", MessageBoxButtons.OK);
        }
    }
}
