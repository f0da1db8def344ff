/*
 * Writes a report as an A4 PDF through iTextSharp. print opens the document and adds the header
 * sections, then the data table, then a graph page when importGraph is set; each later part starts
 * on a new page. Text, alarm, MKT and table values come from fields of the base report class. The
 * footer is built once at print time from the review and approval fields, so the footer setters
 * must be called before print. Every table row goes through addRow, and the observations and data
 * tables get their multi-line column headers from addColumnHeaders.
 */
namespace LMView;

using System;
using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

/// <summary>
/// LittleMasterReport written as PDF, driven by the PDFReport dialog: device, batch and alarm
/// sections, observations (min/max), MKT, the data table and the graph, with the reviewed and
/// approved footer on every page.
/// </summary>
public class LittleMasterPDFReport : LittleMasterReport
{
    /// <summary>
    /// Static, so every report shares these font objects; textFont is used for cells and the
    /// footer, and boldFont for header rows.
    /// </summary>
    private static readonly Font titleFont = FontFactory.GetFont("Helvetica", 18, Font.BOLD);
    private static readonly Font sectionFont = FontFactory.GetFont("Helvetica", 13, Font.BOLD);
    private static readonly Font textFont = FontFactory.GetFont("Helvetica", 9, Font.NORMAL);
    private static readonly Font boldFont = FontFactory.GetFont("Helvetica", 9, Font.BOLD);
    private static readonly Font mktFont = FontFactory.GetFont("Helvetica", 10, Font.BOLD, BaseColor.Red);

    /// <summary>
    /// Target file; FileMode.Create in print replaces any existing file with this name.
    /// </summary>
    private string pdfPath;
    /// <summary>
    /// The footer lines carry the reviewer and approver names and dates only when this is true;
    /// otherwise only the labels are printed.
    /// </summary>
    private bool editFooter;
    private string reviewedBy = "";
    private DateTime reviewedDate;
    private string approvedBy = "";
    private DateTime approvedDate;

    public LittleMasterPDFReport(string pdfPath, LMView lmView) : base(lmView)
    {
        this.pdfPath = pdfPath;
    }

    //print writes the sections, the data table and the graph into the PDF file
    public override void print()
    {
        // A4 with 36-point margins on each side; the 72 that printChart subtracts from the page
        // width is these two margins.
        Document document = new Document(PageSize.A4, 36, 36, 36, 36);
        using (FileStream stream = new FileStream(pdfPath, FileMode.Create))
        {
            PdfWriter.GetInstance(document, stream);
            // The writer is bound before Open, and the footer is set before Open so that it
            // applies from the first page.
            document.Footer = getPageFooter();
            document.Open();
            printReportHeader(document);
            printReportDetails(document);
            // printChart logs a graph failure itself, so the document is still closed with the
            // earlier parts.
            if (importGraph)
                printChart(document);
            // Close writes the remaining content to the stream, so it must run before the using
            // block disposes the stream.
            document.Close();
        }
    }

    //printReportHeader writes the device, batch, alarm, observation and MKT sections
    private void printReportHeader(Document document)
    {
        Paragraph company = new Paragraph(companyName, titleFont);
        company.Alignment = Element.ALIGN_CENTER;
        document.Add(company);
        document.Add(new Paragraph(reportTitle, sectionFont));
        // The summary paragraph is left out when it is null or empty.
        if (!string.IsNullOrEmpty(summary))
            document.Add(new Paragraph(summary, textFont));

        addSection(document, "Device Information");
        PdfPTable device = new PdfPTable(2);
        addRow(device, "Product Code", littleMasterFileData.getProductCode());
        addRow(device, "Serial Number", littleMasterFileData.getSerialNumber());
        addRow(device, "Version", littleMasterFileData.getVersionNumber());
        // The three calibration rows appear only when a certificate number is set.
        if (calibrationCertificateNumber != null)
        {
            addRow(device, "Calibration Certificate Number", calibrationCertificateNumber);
            addRow(device, "Calibration Due On", calibrationDueDate.ToString(Constants.DATE_FORMAT));
            addRow(device, "Calibrated By", calibratedBy);
        }
        document.Add(device);

        addSection(document, "Batch Parameters");
        PdfPTable batch = new PdfPTable(2);
        addRow(batch, "Batch Name", littleMasterFileData.getBatchName());
        addRow(batch, "Operator Name", littleMasterFileData.getOperatorName());
        addRow(batch, "Start Time", littleMasterFileData.getsStartTime());
        addRow(batch, "Stop Time", littleMasterFileData.getsStopTime());
        // The interval is read as seconds and turned into ticks (1 s = 10,000,000 ticks) so it can
        // be formatted as a time of day. The long cast keeps the product from overflowing int: 300
        // s gives 3,000,000,000 ticks, which is 00:05:00 on DateTime's first day. An interval of a
        // day or more carries into the date part.
        addRow(batch, "Store Interval", new DateTime(((long)littleMasterFileData.getInterval()) * 1000L * 10000L).ToString(Constants.INTERVAL_FORMAT));
        document.Add(batch);

        addSection(document, "Alarm Set Points");
        // Four columns; the first row added is the heading row, and it uses the normal text font.
        PdfPTable alarm = new PdfPTable(4);
        addRow(alarm, "Parameter", "Alarm High", "Alarm Low", "Unit");
        addRow(alarm, "Temperature", littleMasterFileData.getAlarmTempHigh().ToString(), littleMasterFileData.getAlarmTempLow().ToString(),
            Constants.GetUnitLabel(littleMasterFileData.getUnit()));
        // Humidity set points are printed only for the sensor codes 'R' and 'B'.
        char supportedSensors = littleMasterFileData.getSupportedSensors();
        if (supportedSensors == 'R' || supportedSensors == 'B')
            addRow(alarm, "Humidity", littleMasterFileData.getAlarmHumHigh().ToString(), littleMasterFileData.getAlarmHumLow().ToString(), "%RH");
        document.Add(alarm);

        document.NewPage();
        addSection(document, "Observations");
        // The table width comes from the model's columns. Column 0 is headed Parameter and holds
        // each row's header.
        int noOfColumns = littleMasterTableModel.Columns.Count;
        PdfPTable observations = new PdfPTable(noOfColumns);
        addColumnHeaders(observations, 1, "Parameter");
        // Six statistic rows are read from minMaxTable. Each cell array is as wide as minMaxTable,
        // and cell 0 holds getRowHeader's name for that row instead of table data.
        for (int row = 0; row < 6; row++)
        {
            string[] cells = new string[minMaxTable.Columns.Count];
            cells[0] = getRowHeader(row);
            for (int column = 1; column < minMaxTable.Columns.Count; column++)
                cells[column] = minMaxTable.Rows[row][column].ToString();
            addRow(observations, cells);
        }
        document.Add(observations);

        // Added only when isMkt is set; each line uses the red bold MKT font.
        if (isMkt)
        {
            addSection(document, "Mean Kinetic Temperature");
            document.Add(new Paragraph("Activation Energy : " + activationEnergy.ToString() + " KCal/mol", mktFont));
            document.Add(new Paragraph("MKT : " + mktC.ToString() + " Deg C", mktFont));
            document.Add(new Paragraph("MKT : " + mktF.ToString() + " Deg F", mktFont));
            document.Add(new Paragraph("MKT : " + mktK.ToString() + " Deg K", mktFont));
        }

        // Only the heading is written, with no text after it.
        addSection(document, "Conclusion : ");
    }

    //printReportDetails writes the data table; its header rows repeat on each page
    private void printReportDetails(Document document)
    {
        document.NewPage();
        addSection(document, "Data Table");
        // colCount counts the data table's own columns, including Sr.No at index 0, while the PDF
        // table width comes from the model.
        int colCount = littleMasterTable.Columns.Count;
        PdfPTable table = new PdfPTable(littleMasterTableModel.Columns.Count);
        // addColumnHeaders returns how many header rows it added, for example 2 for column names
        // with one '\n', and that count becomes the table's repeated header.
        table.HeaderRows = addColumnHeaders(table, 0, null);
        //the first column of the data table (Sr.No) is not printed
        for (int row = 0; row < littleMasterTable.Rows.Count; row++)
        {
            // Source column index is copied to cell index - 1, so column 1 lands in cell 0 and
            // each row has colCount - 1 cells.
            string[] cells = new string[colCount - 1];
            for (int index = 1; index < colCount; index++)
                cells[index - 1] = littleMasterTable.Rows[row][index].ToString();
            addRow(table, cells);
        }
        document.Add(table);
    }

    private void printChart(Document document)
    {
        byte[] png;
        try
        {
            // The graph is built off screen from the same model as the data table and sized to 640
            // × 460 pixels before it is rendered.
            LMGraph lmGraph = new LMGraph(littleMasterMain, littleMasterTableModel);
            lmGraph.chartLoad();
            ZedGraph.ZedGraphControl chart = lmGraph.getChart();
            chart.Width = 640;
            chart.Height = 460;
            MemoryStream image = new MemoryStream();
            chart.GetImage().Save(image, ImageFormat.Png);
            png = image.ToArray();
            // The PNG is also written to chartPath; a failure here, like any render failure, is
            // logged and skips the graph page.
            File.WriteAllBytes(chartPath, png);
        }
        catch (Exception e)
        {
            Logger.Log("LittleMasterPDFReport chart : " + e.Message);
            return;
        }
        // The page is started only after the image exists, so a failed render leaves no empty Data
        // Graph page.
        document.NewPage();
        addSection(document, "Data Graph");
        Image chartImage = Image.GetInstance(png);
        // The fit box is the page minus 72 points in width and 144 in height. On A4 (595 × 842
        // points) that is 523 × 698, so a 640 × 460 image is scaled by about 0.82 to roughly 523 ×
        // 376.
        chartImage.ScaleToFit(document.PageSize.Width - 72, document.PageSize.Height - 144);
        document.Add(chartImage);
    }

    //the reviewed and approved lines, the generator and company, and the page number
    private iTextSharp.text.HeaderFooter getPageFooter()
    {
        // With editFooter false, both lines keep only their labels, for example "Reviewed By : ".
        string reviewed = "Reviewed By : " + (editFooter ? reviewedBy + "    Date : " + reviewedDate.ToString(Constants.DATE_FORMAT) : "");
        string approved = "Approved By : " + (editFooter ? approvedBy + "    Date : " + approvedDate.ToString(Constants.DATE_FORMAT) : "");
        Phrase phrase = new Phrase(reviewed + "\n" + approved + "\nGenerated by LMView    " + companyName + "    Page ", textFont);
        // The true argument numbers the footer, and iTextSharp appends the page number after the
        // phrase; that is why the phrase ends with "Page ".
        iTextSharp.text.HeaderFooter footer = new iTextSharp.text.HeaderFooter(phrase, true);
        // Only a top border, drawn as a rule between the page body and the footer.
        footer.Border = Rectangle.TOP_BORDER;
        return footer;
    }

    private static void addSection(Document document, string title)
    {
        Paragraph section = new Paragraph(title, sectionFont);
        // Ten points before and five after separate each heading from the block above and the
        // content below.
        section.SpacingBefore = 10f;
        section.SpacingAfter = 5f;
        document.Add(section);
    }

    //adds the header rows made of the model's column names split at "\n"; returns their count
    private int addColumnHeaders(PdfPTable table, int firstColumn, string firstHeader)
    {
        int noOfColumns = littleMasterTableModel.Columns.Count;
        // The header height is the number of '\n'-separated parts in the last column's name; for
        // example, "1234\nTemperature (C)" gives two header rows.
        int noOfRows = littleMasterTableModel.Columns[noOfColumns - 1].ColumnName.Split("\n".ToCharArray()).Length;
        for (int indexRows = 0; indexRows < noOfRows; indexRows++)
        {
            string[] cells = new string[noOfColumns];
            // Cell 0 carries firstHeader on the first header row only. When firstColumn is 0, the
            // loop below overwrites it with the model's own column 0 name.
            cells[0] = indexRows == 0 && firstHeader != null ? firstHeader : "";
            for (int indexColumns = firstColumn; indexColumns < noOfColumns; indexColumns++)
            {
                string[] columnHeaders = littleMasterTableModel.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                // A column whose name has fewer parts than the header height gets blank cells in
                // the lower header rows.
                cells[indexColumns] = columnHeaders.Length > indexRows ? columnHeaders[indexRows] : "";
            }
            addRow(table, boldFont, cells);
        }
        return noOfRows;
    }

    private static void addRow(PdfPTable table, params string[] cells)
    {
        addRow(table, textFont, cells);
    }

    /// <summary>
    /// PdfPTable fills cells left to right and starts a new row after as many cells as it has
    /// columns; a null cell becomes an empty phrase.
    /// </summary>
    private static void addRow(PdfPTable table, Font font, params string[] cells)
    {
        foreach (string cell in cells)
            table.AddCell(new Phrase(cell ?? "", font));
    }

    //getters and setters of the footer below this line

    public void isEditFooter(bool editFooter)
    {
        // Footer values take effect only in a later print, because getPageFooter reads them when
        // print runs.
        this.editFooter = editFooter;
    }
    public void setReviewedBy(string reviewedBy)
    {
        this.reviewedBy = reviewedBy;
    }
    public void setReviewedDate(DateTime reviewedDate)
    {
        this.reviewedDate = reviewedDate;
    }
    public void setApprovedBy(string approvedBy)
    {
        this.approvedBy = approvedBy;
    }
    public void setApprovedDate(DateTime approvedDate)
    {
        this.approvedDate = approvedDate;
    }
}
