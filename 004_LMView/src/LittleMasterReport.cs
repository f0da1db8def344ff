/*
 * Builds a printable HTML report for one logger file by writing markup to a StreamWriter supplied
 * by the caller. The caller fills the fields through the setters (writer, title, summary, company,
 * tables, flags and MKT values) and then calls print. print writes the header pages, the paged
 * data table, an optional chart page and an empty report footer, in that order. Each page ends
 * with printPageFooter, which advances pageNumber and forces lineNumber to its limit;
 * printReportDetails relies on that reset to stop its page loop. totalPages is fixed when the data
 * table is set and only feeds the "Page n of m" text.
 */
namespace LMView;

using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data;
using System.IO;

public class LittleMasterReport
{
    protected LittleMasterMain littleMasterMain;
    protected LittleMasterFileData littleMasterFileData;
    protected LittleMasterDataTable littleMasterTableModel;
    /// <summary>
    /// Caps the row counter per page. Because printReportDetails tests ++lineNumber &lt; 31, a full
    /// page holds 30 data rows, which is why setLittleMasterTable divides by maxEntriesPerPage - 1.
    /// </summary>
    private const int maxEntriesPerPage = 31;
    /// <summary>
    /// Page count shown in every footer; it is computed in setLittleMasterTable and not changed
    /// while printing.
    /// </summary>
    private int totalPages;
    /// <summary>
    /// Rows written on the current data page. printPageFooter sets it to maxEntriesPerPage, which
    /// ends the loop in printReportDetails unless a new page resets it to 0.
    /// </summary>
    private int lineNumber;
    /// <summary>
    /// Starts at 0 and is pre-incremented by each printPageFooter call, so the first footer reads
    /// page 1; nothing here resets it between print calls on the same object.
    /// </summary>
    private int pageNumber;
    /// <summary>
    /// Supplied by the caller through setPrintWriter before print, and not closed anywhere in this
    /// class.
    /// </summary>
    private StreamWriter printWriter;
    protected string reportTitle;
    protected string summary;
    protected string calibrationCertificateNumber;
    protected DateTime calibrationDueDate;
    protected string calibratedBy;
    protected string companyName;
    /// <summary>
    /// When true, the observations page adds the MKT block built from activationEnergy, mktC, mktF
    /// and mktK.
    /// </summary>
    protected Boolean isMkt;
    protected DataTable littleMasterTable;
    protected DataTable minMaxTable;
    protected double activationEnergy;
    protected double mktC;
    protected double mktF;
    protected double mktK;
    /// <summary>
    /// File the chart PNG is saved to; the HTML refers to it only by file name.
    /// </summary>
    protected string chartPath;
    /// <summary>
    /// Selects the chart page in print and the extra page in totalPages. It has to be set before
    /// setLittleMasterTable for the count to include that page.
    /// </summary>
    protected Boolean importGraph;

    /// <summary>
    /// Takes the main object, file data and table model from lmView once; the header sections and
    /// the chart read device details and column headers from these.
    /// </summary>
    public LittleMasterReport(LMView lmView)
    {
        this.littleMasterMain = lmView.littleMasterMain;
        this.littleMasterFileData = lmView.getLittleMasterFileData();
        this.littleMasterTableModel = lmView.getLittleMasterTableModel();
    }

    //print calls printReportHeader and printReportDetails
    public virtual void print()
    {
        // AutoFlush pushes each WriteLine through to the stream as it is written.
        printWriter.AutoFlush = true;
        // The call order gives the page sequence: two header pages, then the data pages, then the
        // chart page when importGraph is set.
        printReportHeader();
        printReportDetails();
        if(importGraph)
             printChart();
        printReportFooter();
}

    //printReportHeader prints the device, batch, alarm and observation sections
    private void printReportHeader()
    {
        printWriter.WriteLine("<html>");
        
        printWriter.WriteLine("<head>");
        
        printWriter.WriteLine("<title>" + reportTitle + "</title>");
        // Each page is wrapped in a DIV of class page, and this rule makes a browser start every
        // such DIV on a new printed page.
        printWriter.WriteLine("<style> DIV.page { page-break-before: always } </STYLE>");

        printWriter.WriteLine("</head>");

        printWriter.WriteLine("<body>");

        printWriter.WriteLine("<center><h1>" + companyName + "</h1></center>");

        printWriter.WriteLine("<h2>" + reportTitle + "</h2>");

        // summary must not be null here; an empty string skips the block, and the pre tag keeps
        // its line breaks.
        if (!summary.Equals(""))
        {
            printWriter.WriteLine("<h3><pre>" + summary + "</pre></h3>");
        }

        string productCodeStr = null;
        string serialNumStr = null;
        string versionNumStr = null;

        try
        {
            printWriter.WriteLine("<h2>Device Information</h2>");
            printWriter.WriteLine("<table border = 1>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Product Code</td>");
            productCodeStr = littleMasterFileData.getProductCode();
            printWriter.WriteLine("<td>" + productCodeStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Serial Number</td>");
            serialNumStr = littleMasterFileData.getSerialNumber();
            printWriter.WriteLine("<td>" + serialNumStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Version</td>");
            versionNumStr = littleMasterFileData.getVersionNumber();
            printWriter.WriteLine("<td>" + versionNumStr + "</td>");
            printWriter.WriteLine("</tr>");
            // The three calibration rows appear only when a certificate number was set. The due
            // date and calibrator are printed with it and are not checked on their own.
            if (calibrationCertificateNumber!=null)
            {
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Calibration Certificate Number</td>");
                printWriter.WriteLine("<td>" + calibrationCertificateNumber + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Calibration Due On</td>");
                printWriter.WriteLine("<td>" + calibrationDueDate.ToString(Constants.DATE_FORMAT) + "</td>");
                printWriter.WriteLine("</tr>");
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Calibrated By</td>");
                printWriter.WriteLine("<td>" + calibratedBy + "</td>");
                printWriter.WriteLine("</tr>");
            }
            printWriter.WriteLine("</table>");
            printWriter.Flush();

            printWriter.WriteLine("<h2>Batch Parameters</h2>");
            printWriter.WriteLine("<table border = 1>");

            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Batch Name : </td>");
            String batchNameStr = littleMasterFileData.getBatchName();
            printWriter.WriteLine("<td>" + batchNameStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Operator Name : </td>");
            string operatorNameStr = littleMasterFileData.getOperatorName();
            printWriter.WriteLine("<td>" + operatorNameStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Start Time: </td>");
            string startTimeStr = littleMasterFileData.getsStartTime();
            printWriter.WriteLine("<td>" + startTimeStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Stop Time: </td>");
            string stopTimeStr = littleMasterFileData.getsStopTime();
            printWriter.WriteLine("<td>" + stopTimeStr + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Store Interval: </td>");
            string strIntrvl;

            // getInterval is scaled by 1000 and then by 10,000 ticks, i.e. read as seconds, and
            // the ticks become a DateTime just past year one so the format can print it as a time;
            // an interval of 90 gives 900,000,000 ticks, 00:01:30.
            long intervalInLong = ((long)littleMasterFileData.getInterval()) * 1000L * 10000L;
            global::System.Console.Write("Interval In the Report Dialog = " + intervalInLong.ToString());
            DateTime intervalInDate = new DateTime(intervalInLong);
            global::System.Console.Write("Interval In the Report Dialog = " + intervalInDate.ToString(Constants.INTERVAL_FORMAT));
            strIntrvl = intervalInDate.ToString(Constants.INTERVAL_FORMAT);

            printWriter.WriteLine("<td>" + strIntrvl + "</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("</table>");
            printWriter.Flush();

            printWriter.WriteLine("<h2>Alarm Set Points</h2>");
            printWriter.WriteLine("<table border = 1>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Parameter</td>");
            printWriter.WriteLine("<td>Alarm High</td>");
            printWriter.WriteLine("<td>Alarm Low</td>");
            printWriter.WriteLine("<td>Unit</td>");
            printWriter.WriteLine("</tr>");
            printWriter.WriteLine("<tr>");
            printWriter.WriteLine("<td>Temperature</td>");
            double alarmTempHigh = littleMasterFileData.getAlarmTempHigh();
            printWriter.WriteLine("<td>" + alarmTempHigh.ToString() + "</td>");
            double alarmTempLow = littleMasterFileData.getAlarmTempLow();
            printWriter.WriteLine("<td>" + alarmTempLow.ToString() + "</td>");
            char tempUnit = littleMasterFileData.getUnit();
            printWriter.WriteLine("<td>" + Constants.GetUnitLabel(tempUnit) + "</td>");
            printWriter.WriteLine("</tr>");

            char supportedSensors = littleMasterFileData.getSupportedSensors();

            // The humidity alarm row is added only for sensor codes R and B; any other code gives
            // a temperature-only table.
            if (supportedSensors == 'R' ||
                supportedSensors == 'B')
            {
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>Humidity</td>");
                double humHigh = littleMasterFileData.getAlarmHumHigh();
                printWriter.WriteLine("<td>" + humHigh.ToString() + "</td>");
                double humLow = littleMasterFileData.getAlarmHumLow();
                printWriter.WriteLine("<td>" + humLow.ToString() + "</td>");
                printWriter.WriteLine("<td>%RH</td>");
                printWriter.WriteLine("</tr>");
            }
            printWriter.WriteLine("</table>");
            printWriter.Flush();
            // Closes the first page with a footer (page 1) and opens the observations page.
            printPageFooter();
            printPageHeader();

            int noOfColumns = littleMasterTableModel.Columns.Count;
            int noOfRows = 0;
            // The header-line count comes from the last column's name split on newline. A column
            // with fewer lines gets empty cells, and lines beyond the last column's count are
            // dropped.
            noOfRows = littleMasterTableModel.Columns[noOfColumns - 1].ColumnName.Split("\n".ToCharArray()).Length;

            printWriter.WriteLine("<h2>Observations</h2>");
            printWriter.WriteLine("<table border = 1>");
            for (int indexRows = 0; indexRows < noOfRows; indexRows++)
            {
                printWriter.WriteLine("<tr>");
                // Column 0 of the model is not copied: its cell becomes the label Parameter on the
                // first header line and stays blank below.
                if (indexRows == 0)
                    printWriter.WriteLine("<td>Parameter</td>");
                else
                    printWriter.WriteLine("<td></td>"); //First coulmn has to be set blank

                for (int indexColumns = 1; indexColumns < noOfColumns; indexColumns++)
                {
                    string value = "";
                    string[] columnHeaders = littleMasterTableModel.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                    if (columnHeaders.Length > indexRows)
                        value = columnHeaders[indexRows];
                    printWriter.WriteLine("<td>" + value + "</td>");
                }
                printWriter.WriteLine("</tr>");
            }

            // minMaxTable must have at least six rows. Each row is labelled by getRowHeader, so
            // rows 1 and 3 carry no label, and its column 0 is skipped.
            for (int row = 0; row < 6; row++)
            {
                printWriter.WriteLine("<tr>");
                printWriter.WriteLine("<td>" + getRowHeader(row) + "</td>");
                for (int column = 1; column < minMaxTable.Columns.Count; column++)
                {
                    printWriter.WriteLine("<td>" + minMaxTable.Rows[row][column].ToString() + "</td>");
                }
                printWriter.WriteLine("</tr>");
            }
            printWriter.WriteLine("</table>");
            printWriter.Flush();
           
            // Each MKT line places its value in bold red between spacer entities. The values come
            // from setActivationEnergy and setMkt.
            if (isMkt == true)
            {
                printWriter.WriteLine("<h2>Mean Kinetic Temperature</h2>");
                printWriter.WriteLine("<body>Activation Energy: </body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body><font color=red><b>" + activationEnergy.ToString() +"</b></font></body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body>KCal/mol</body><p><p>");

                printWriter.WriteLine("<body>MKT : </body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body><font color=red><b>" + mktC.ToString() + "</b></font></body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body>Deg C</body><p><p>");

                printWriter.WriteLine("<body>MKT : </body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body><font color=red><b>" + mktF.ToString() + "</b></font></body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body>Deg F</body><p><p>");

                printWriter.WriteLine("<body>MKT : </body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body><font color=red><b>" + mktK.ToString() + "</b></font></body>");
                printWriter.WriteLine("&nbsp&nbsp&nbsp&nbsp");
                printWriter.WriteLine("<body>Deg K</body><p><p>");
            }

            // The conclusion heading is followed by fifteen line breaks, leaving blank space
            // before the second footer (page 2).
            printWriter.WriteLine("<h2>Conclusion : </h2>");
            printWriter.WriteLine("</br></br></br></br></br>");
            printWriter.WriteLine("</br></br></br></br></br>");
            printWriter.WriteLine("</br></br></br></br></br>");
            printWriter.WriteLine("</table>");
            printWriter.Flush();
            printPageFooter();
        }
        catch (IOException e)
        {
            // An IOException from the writer is written to the console and the rest of the header
            // is skipped; print still goes on with the data pages.
            global::System.Console.Write(e.Message);
        }
    }

    //printReportDetails calls printTableHeader for printing data table
    //on each page of the report
    private void printReportDetails()
    {
        // Opens the first data page; the table header is repeated on every later page as well.
        printPageHeader();
        printWriter.WriteLine("<h2>Data Table</h2>");
        printTableHeader();
        int colCount = littleMasterTable.Columns.Count;
        int rowCount = littleMasterTable.Rows.Count;
        //prints report by each entry
        int currRow = -1;
        // currRow starts at -1 because the inner loop pre-increments it before reading a row.
        lineNumber = 0;

        //main loop concerned with printing each page
        while (lineNumber < maxEntriesPerPage)
        {
            //local loop concerned with printing entries per page
            //and restricted by 31 maxEntriesPerPage
            //when maxEntriesPerPage entries have been printed
            //moves on to printPageFooter
            while (++currRow < rowCount && ++lineNumber < maxEntriesPerPage)
            {
                // The row test runs first. When the data runs out, lineNumber is not incremented;
                // when the page is full, currRow has already moved past a row that was not
                // written.
                printWriter.WriteLine("<tr>");
                //prints line based on column size
                //ignores first column which is hidden
                for (int index = 1; index < colCount; index++)
                {
                    // Values are written right-aligned from column 1 of littleMasterTable; column
                    // 0 is left out.
                    printWriter.WriteLine("<td align=\"right\">" +
                     littleMasterTable.Rows[currRow][index] + "</td>");
                }

                printWriter.WriteLine("</tr>");
            }

            //end the table
            printWriter.WriteLine("</table>");
            //end of page and new page start
            printPageFooter();

            // Only a full page leaves currRow below rowCount. Then a fresh page opens, lineNumber
            // restarts and currRow steps back so the row taken by the failed page test is printed
            // first. Otherwise lineNumber stays at the limit set by printPageFooter and the outer
            // loop ends. With 31 rows, page one holds rows 0 to 29 and page two holds row 30.
            if (currRow < rowCount)
            {
                printPageHeader();
                printTableHeader();
                lineNumber = 0;
                currRow--;
            }
        }
    }

    /// <summary>
    /// Renders the graph with LMGraph at 640 by 460 pixels and saves it as PNG to chartPath before
    /// any HTML is written. Any exception while building or saving returns without writing the
    /// graph page.
    /// </summary>
    private void printChart()
    {
        try
        {
            ZedGraph.ZedGraphControl chart;
            
            LMGraph lmGraph = new LMGraph(littleMasterMain,littleMasterTableModel);
            lmGraph.chartLoad();
            chart = lmGraph.getChart();
            chart.Width = 640;
            chart.Height =  460;
            chart.GetImage().Save(chartPath, ImageFormat.Png);
        }
        catch (Exception e)
        {
            return;
        }
        printPageHeader();
        printWriter.WriteLine("<h2>Data Graph</h2>");

        // The image is referenced by file name relative to the report, so the PNG must sit in the
        // same folder as the HTML file for a browser to find it.
        printWriter.WriteLine("<img src=\".\\" + Path.GetFileName(chartPath) + "\" alt=\"Chart\" />");
        printPageFooter();
    }

    /// <summary>
    /// Opens a page DIV; the matching close tag is written at the end of printPageFooter.
    /// </summary>
    private void printPageHeader()
    {
        //start a new page for each page
        //css style for page already taken care of
        printWriter.WriteLine("<DIV class=page>");
    }

    /// <summary>
    /// Writes the signature block, the page number, the generated-by line and the company name,
    /// closes the page DIV, and then sets lineNumber to maxEntriesPerPage.
    /// </summary>
    private void printPageFooter()
    {
        printWriter.WriteLine("<p></p>");
        printWriter.WriteLine("<br></br>");
        printWriter.WriteLine("<p></p>");
        printWriter.WriteLine("<table border=0 width=100% cellspacing=0 cellpadding=0>");
        printWriter.WriteLine("<tr>");
        printWriter.WriteLine("<td width=75%> <font face=Verdana size=3><b>Reviewed By</b></font></td>");
        printWriter.WriteLine("<td width=25%> <p align=left><font face=Verdana size=3><b>Approved By</b></font></td></tr>");
        printWriter.WriteLine("<tr>");
        printWriter.WriteLine("<td width=75%> <font face=Verdana size=3><b>Date</b></font></td>");
        printWriter.WriteLine("<td width=25%> <p align=left><font face=Verdana size=3><b>Date</b></font></td></tr></table>");
        printWriter.WriteLine("<p style=margin-top: 0; margin-bottom: 0>");
        // pageNumber is incremented before it is printed, so footers count 1, 2, 3 and so on.
        printWriter.WriteLine("<font face=Verdana size=2>Page -" +
        ++pageNumber + " of " + totalPages + "</font></p>");
        printWriter.WriteLine("<hr color=#000000 size=1>");

        printWriter.WriteLine("<p style=margin-top: 0; margin-bottom: 0>");

        printWriter.WriteLine("<font face=Verdana size=2>");
        printWriter.WriteLine("<table border=0 width=100% cellspacing=0 cellpadding=0>");
        printWriter.WriteLine("<tr>");

        printWriter.WriteLine("<td width=50%> <font face=Verdana size=2>Generated by LMView G-Tek Corporation</font></td>");
        printWriter.WriteLine("<td width=50%> <p align=right><font face=Verdana size=3><b>" + companyName + "</b></font></td></tr></table></DIV>");

        //resets pages
        lineNumber = maxEntriesPerPage;
    }

    /// <summary>
    /// Opens a bordered table and writes the model's column names as header rows, one row per
    /// newline-separated line of the last column's name, with column 0 included; the caller closes
    /// the table.
    /// </summary>
    private void printTableHeader()
    {
        int noOfColumns = littleMasterTableModel.Columns.Count;

        int noOfRows = 0;
        noOfRows = littleMasterTableModel.Columns[noOfColumns - 1].ColumnName.Split("\n".ToCharArray()).Length;

        printWriter.WriteLine("<table border = 1>");

        for (int indexRows = 0; indexRows < noOfRows; indexRows++)
        {
            printWriter.WriteLine("<tr>");
            for (int indexColumns = 0; indexColumns < noOfColumns; indexColumns++)
            {
                string value = "";
                string[] columnHeaders = littleMasterTableModel.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                if (columnHeaders.Length > indexRows)
                    value = columnHeaders[indexRows];
                printWriter.WriteLine("<td>" + value + "</td>");
            }
            printWriter.WriteLine("</tr>");
        }
    }

    /// <summary>
    /// Writes nothing; print calls it last, after the final page footer.
    /// </summary>
    private void printReportFooter()
    {
    }

    //getters and setters below this line

    /// <summary>
    /// sets lineNumber
    /// </summary>
    /// <param name="lineNumber"></param>
    public void setLineNumber(int lineNumber)
    {
        this.lineNumber = lineNumber;
    }

    /// <summary>
    /// sets printWriter
    /// </summary>
    /// <param name="printWriter"></param>
    public void setPrintWriter(StreamWriter printWriter)
    {
        // Must be called before print, since every section writes through this writer.
        this.printWriter = printWriter;
    }

    /// <summary>
    /// sets reportTitle
    /// </summary>
    /// <param name="reportTitle"></param>
    public void setReportTitle(string reportTitle)
    {
        this.reportTitle = reportTitle;
    }
    public void setSummary(string summary)
    {
        this.summary = summary;
    }
    public void setCalibrationCertificateNumber(string calibrationCertificateNumber)
    {
        this.calibrationCertificateNumber = calibrationCertificateNumber;
    }
    public void setCalibrationDueDate(DateTime calibrationDueDate)
    {
        this.calibrationDueDate = calibrationDueDate;
    }
    public void setCalibratedBy(string calibratedBy)
    {
        this.calibratedBy = calibratedBy;
    }
    public void setCompanyName(string companyName)
    {
        this.companyName = companyName;
    }
    public void setMKT(Boolean isMkt)
    {
        this.isMkt = isMkt;
    }
    public void setImportGraph(Boolean flag)
    {
        this.importGraph = flag;
    }
   

    public void setLittleMasterTable(DataTable littleMasterTable)
    {
        this.littleMasterTable = littleMasterTable;

        // Data pages are the rows rounded up to 30 per page, at least 1, plus two header pages and
        // the chart page when importGraph is already set. For example, 65 rows give (65 + 29) / 30
        // = 3, so 5 pages, or 6 with the graph.
        if (importGraph)
            totalPages = Math.Max(1, (littleMasterTable.Rows.Count + maxEntriesPerPage - 2) / (maxEntriesPerPage - 1)) + 3;
        else
            totalPages = Math.Max(1, (littleMasterTable.Rows.Count + maxEntriesPerPage - 2) / (maxEntriesPerPage - 1)) + 2;
    }
    public void setMinMaxTable(DataTable minMaxTable)
    {
        this.minMaxTable = minMaxTable;
    }

    public double getActivationEnergy()
    {
        return activationEnergy;
    }
    public void setActivationEnergy(double activationEnergy)
    {
        this.activationEnergy = activationEnergy;
    }
    public void setChartPath(string path)
    {
        chartPath = path;
    }
    public void setMkt(double activationEnergy)
    { 
        // Computes MKT in Celsius from column 1 of the shared table model through
        // LittleMasterTableGridView, then derives Fahrenheit and Kelvin; a result of 25 gives 77
        // and 298.15. The activationEnergy passed here is not stored, so setActivationEnergy is
        // what supplies the printed value.
        LittleMasterTableGridView viewTable = new LittleMasterTableGridView();
        viewTable.setLittleMasterTableModel(littleMasterTableModel);
        double temp = viewTable.calculateMKT(activationEnergy,1);      
        mktC = temp;
        mktF = (temp * 1.8 ) + 32;
        mktK = ( temp + 273.15);     
    }
    /// <summary>
    /// Labels the six rows of the min/max table. Rows 1 and 3, and any index outside 0 to 5, give
    /// an empty string.
    /// </summary>
    public string getRowHeader(int row)
    {
        if (row == 0)
            return "Minimum";
        else if (row == 1)
            return "";
        else if (row == 2)
            return "Maximum";
        else if (row == 3)
            return "";
        else if (row == 4)
            return "Average";
        else if (row == 5)
            return "MKT";
        else
            return "";
    }
}
