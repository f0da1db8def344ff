/*
 * Computes summary statistics over the readings in a LittleMasterDataTable and writes a CSV report
 * from ready-made tables. setLittleMasterTableModel must be called first: it stores the model and
 * derives stopDateTime, which the statistics methods read. getMinimum, getMaximum, getAverage and
 * calculateMKT each scan the model's rows. They keep only rows whose column 0 timestamp lies,
 * inclusively, between the model's filterMinDateTime and filterMaxDateTime, and read the chosen
 * column as a double. getMinimum and getMaximum also record the timestamp of the extreme in a
 * shared field returned by minmaxDateTime, so that field has to be read right after the matching
 * call.
 */
namespace LMView;

using System;
using System.Data;
using System.IO;

public class LittleMasterTableGridView
{
    LittleMasterDataTable littleMasterTableModel;
    /// <summary>
    /// Fallback timestamp in ticks, used for minDateTime when no filtered row sets it.
    /// </summary>
    long stopDateTime;
    /// <summary>
    /// Timestamp in ticks of the latest extreme found by getMinimum or getMaximum; both methods
    /// overwrite it.
    /// </summary>
    long minDateTime;

    public LittleMasterTableGridView()
    {
    }

    public void setLittleMasterTableModel(LittleMasterDataTable lmTableMode)
    {
        this.littleMasterTableModel = lmTableMode;
        // Scales getEndDate by 10,000 and adds a fixed tick offset, giving a value in DateTime
        // ticks.
        stopDateTime = (long)littleMasterTableModel.getEndDate() * 10000L + 621356166000000000L;

    }

    //writes the batch, alarm configuration, data and min/max tables to a csv file;
    //null values are left empty
    public void exportToCSV(DataTable TempAlarmdataTable, DataTable RHAlarmdataTable, DataTable batchTable, DataTable dataTable, DataTable minmaxTable, double activationEnergy, string csvFileName, Boolean isExternalOrTransit)
    {   
        try
        {
            // Any existing file of that name is truncated; the writer is closed after the min/max
            // section.
            StreamWriter writer = new StreamWriter(csvFileName, false);
            //Add batchtable to csv.
            int count1 = batchTable.Columns.Count;

            foreach (DataRow dr in batchTable.Rows)
            {
                for (int n = 0; n < count1; n++)
                {
                    if (!Convert.IsDBNull(dr[n]))
                    {
                        // Batch values pass through CsvValue, while the alarm, data and min/max
                        // values below are written with ToString as they stand. DBNull cells leave
                        // an empty field between the commas.
                        writer.Write(com.dalrodor.util.GeneralUtility.CsvValue(dr[n]));
                    }
                    if (n < count1 - 1)
                    {
                        writer.Write(",");
                    }
                }
                writer.Write(writer.NewLine);
            }
            writer.Write(writer.NewLine);
            // External or transit exports leave out both alarm sections and the unit note.
            if (!isExternalOrTransit) {
                int noOfColumnsTempAlarm = TempAlarmdataTable.Columns.Count;
                //A column header can hold several lines separated by a new line;
                //each line is written to a separate row in the csv file
                int noOfRowsTempAlarm = 0;
                // Each header line is followed by a comma and a space, so every header row ends
                // with a trailing separator.
                noOfRowsTempAlarm = TempAlarmdataTable.Columns[noOfColumnsTempAlarm - 1].ColumnName.Split("\n".ToCharArray()).Length;
                writer.Write("Temperature Alarm Config");
                writer.Write(writer.NewLine);
                for (int indexRows = 0; indexRows < noOfRowsTempAlarm; indexRows++)
                {
                    for (int indexColumns = 0; indexColumns < noOfColumnsTempAlarm; indexColumns++)
                    {
                        string value = "";
                        string[] columnHeaders = TempAlarmdataTable.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                        if (columnHeaders.Length > indexRows)
                            value = columnHeaders[indexRows];
                        writer.Write(value);
                        writer.Write(", ");
                    }
                    writer.Write(writer.NewLine);
                }
                int countTem = TempAlarmdataTable.Columns.Count;

                foreach (DataRow dr in TempAlarmdataTable.Rows)
                {
                    for (int n = 0; n < countTem; n++)
                    {
                        if (!Convert.IsDBNull(dr[n]))
                        {
                            writer.Write(dr[n].ToString());
                        }
                        if (n < countTem - 1)
                        {
                            writer.Write(",");
                        }
                    }
                    writer.Write(writer.NewLine);
                }
                writer.Write(writer.NewLine);
                // A null humidity table skips this section.
                if (RHAlarmdataTable != null)
                {
                    int noOfColumnsRHAlarm = RHAlarmdataTable.Columns.Count;
                    int noOfRowsRHAlarm = 0;
                    noOfRowsRHAlarm = RHAlarmdataTable.Columns[noOfColumnsRHAlarm - 1].ColumnName.Split("\n".ToCharArray()).Length;
                    writer.Write("Humidity Alarm Config");
                    writer.Write(writer.NewLine);
                    for (int indexRows = 0; indexRows < noOfRowsRHAlarm; indexRows++)
                    {
                        for (int indexColumns = 0; indexColumns < noOfColumnsRHAlarm; indexColumns++)
                        {
                            string value = "";
                            string[] columnHeaders = RHAlarmdataTable.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                            if (columnHeaders.Length > indexRows)
                                value = columnHeaders[indexRows];
                            writer.Write(value);
                            writer.Write(", ");
                        }
                        writer.Write(writer.NewLine);
                    }
                    int countRH = RHAlarmdataTable.Columns.Count;

                    foreach (DataRow dr in RHAlarmdataTable.Rows)
                    {
                        for (int n = 0; n < countRH; n++)
                        {
                            if (!Convert.IsDBNull(dr[n]))
                            {
                                writer.Write(dr[n].ToString());
                            }
                            if (n < countRH - 1)
                            {
                                writer.Write(",");
                            }
                        }
                        writer.Write(writer.NewLine);
                    }
                    writer.Write(writer.NewLine);
                }
                writer.Write("Note: Irrespective of Unit(s) selected for report. Configuration is always reported in Deg C for Temperature and %RH for humidity.");
                writer.Write(writer.NewLine);
                writer.Write(writer.NewLine);
            }
            //Add datatable to csv.

            int noOfColumns = dataTable.Columns.Count;
            int noOfRows = 0;
            noOfRows = dataTable.Columns[noOfColumns - 1].ColumnName.Split("\n".ToCharArray()).Length;

            for (int indexRows = 0; indexRows < noOfRows; indexRows++)
            {
                for (int indexColumns = 0; indexColumns < noOfColumns; indexColumns++)
                {
                    string value = "";
                    string[] columnHeaders = dataTable.Columns[indexColumns].ColumnName.Split("\n".ToCharArray());
                    if (columnHeaders.Length > indexRows)
                        value = columnHeaders[indexRows];
                    writer.Write(value);
                    writer.Write(", ");
                }
                writer.Write(writer.NewLine);
            }

            writer.Write(writer.NewLine);

            count1 = dataTable.Columns.Count;

            foreach (DataRow dr in dataTable.Rows)
            {
                for (int n = 0; n < count1; n++)
                {

                    // For exports that are not external or transit, the column 1 value gets a
                    // leading apostrophe.
                    if ((n == 1) && (!isExternalOrTransit))
                    {
                        if (!Convert.IsDBNull(dr[n]))
                        {
                            writer.Write("'" + dr[n].ToString());
                        }
                    }
                    else
                    {
                        if (!Convert.IsDBNull(dr[n]))
                        {
                            writer.Write(dr[n].ToString());
                        }
                    }
                    if (n < count1 - 1)
                    {
                        writer.Write(",");
                    }
                }
                writer.Write(writer.NewLine);
            }

            //Add MINMAX

            writer.WriteLine();

            count1 = minmaxTable.Columns.Count;

            // Together with the WriteLine just before it, this leaves two empty lines between the
            // data rows and the min/max section.
            writer.Write(writer.NewLine);

            int mmIndex = 0;
            foreach (DataRow dr in minmaxTable.Rows)
            {
                // Only the first six rows get a label from getRowHeader plus a separator; any
                // further row starts one field further left.
                if (mmIndex < 6)
                {
                    writer.Write(getRowHeader(mmIndex));
                    writer.Write(",");
                }
                for (int n = 0; n < count1; n++)
                {
                    if (!Convert.IsDBNull(dr[n]))
                    {
                        // Non-null min/max values get a leading apostrophe unless the export is
                        // external or transit.
                        writer.Write((isExternalOrTransit? "" : "'"));
                        writer.Write(dr[n].ToString());
                    }
                    if (n < count1 - 1)
                    {
                        writer.Write(",");
                    }
                }
                writer.Write(writer.NewLine);
                mmIndex++;
            }
            
            writer.Close();
            MyMessageBox.ShowBox(csvFileName + " \ncsv File Created.", "CSV Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            // After a successful write, the user is told and an audit entry is saved with the
            // logged-in user's id and name.
            AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 14, "CSV report generated by " + AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
        }
        catch (IOException e)
        {
            // Only IOException is handled here: it is logged and reported in a message box.
            Logger.Log(e.Message);
            MyMessageBox.ShowBox("CSV report is not generated due to Error.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
        }
    }

    /// <summary>
    /// Gives the same labels as LittleMasterReport.getRowHeader: Minimum, Maximum, Average and MKT
    /// at rows 0, 2, 4 and 5.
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

    /// <summary>
    /// Mean kinetic temperature in Celsius over the filtered rows of the given column. Each reading
    /// is turned into kelvin, exp(-deltaH / (TU * T)) is averaged, and the result is inverted as
    /// (-deltaH / TU) / ln(mean) - 273.15. A single reading of 25 gives ln(mean) = -deltaH / (TU *
    /// 298.15), so the result is 298.15 - 273.15 = 25.
    /// </summary>
    public double calculateMKT(double activationEnergy, int column)
    {
        double deltaH = activationEnergy;
        // TU is the constant paired with deltaH in every exponent, so activationEnergy has to be
        // in units consistent with it.
        double TU = 0.0083144;
        int totalEntries = littleMasterTableModel.getRowCount();

        //integral of e raised to -deltaH / R*T
        int count = 0;
        double beforeIntegral = ((-deltaH) / (TU));
        double temporary = 0f;

        for (int i = 0; i < totalEntries; i++)
        {
            System.DateTime date = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
            if (date.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks && date.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
            {
                // The cell must hold a boxed double; any other type makes this cast throw.
                double tempDec = (double)littleMasterTableModel.getValueAt(i, column);

                //degrees C to kelvin
                double temp = (tempDec + 273.15) * TU;

                double denominPlus = (-deltaH);
                double decVal = denominPlus / temp;
                double preExponential = Math.Exp(decVal);
                temporary = temporary + preExponential;
                count++;

            }
        }        
        
        double temporaryA = temporary / count;
        double divider = Math.Log(temporaryA);
        double mktValue = beforeIntegral / divider - 273.15;

        // Formatting with "F" keeps the current culture's default number of decimals, typically
        // two, and the value is parsed back with that same culture.
        mktValue = double.Parse(String.Format("{0:F}", mktValue));

        return mktValue;
    }


    public double getMinimum(int column)
    {

        // An empty model returns 0 and leaves minDateTime unchanged. If rows exist but none passes
        // the filter, Double.MaxValue is returned and minDateTime stays at stopDateTime.
        if (littleMasterTableModel.getRowCount() == 0)
        {
            return 0;
        }
        double val = Double.MaxValue;
        minDateTime = stopDateTime;

        for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
        {
            System.DateTime date = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
            if (date.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks && date.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
            {
                double temp = (double)littleMasterTableModel.getValueAt(i, column);
                // The strict comparison keeps the earliest row among equal minima.
                if (temp < val)
                {
                    val = temp;
                    System.DateTime dateTime = date;
                    minDateTime = dateTime.Ticks;
                }
            }
        }
        return val;
    }

    public double getMaximum(int column)
    {

        if (littleMasterTableModel.getRowCount() == 0)
        {
            return 0;
        }
        // Mirrors getMinimum, starting from Double.MinValue. Ties keep the earliest row, and the
        // timestamp is stored in minDateTime too.
        double val = Double.MinValue;
        minDateTime = stopDateTime;
        for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
        {
            System.DateTime date = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
            if (date.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks && date.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
            {
                double temp = (double)littleMasterTableModel.getValueAt(i, column);
                if (temp > val)
                {
                    val = temp;
                    System.DateTime dateTime = date;
                    minDateTime = dateTime.Ticks;
                }
            }
        }
        return val;
    }

    public double getAverage(int column)
    {
        int count = 0;
        if (littleMasterTableModel.getRowCount() == 0)
        {
            return 0;
        }
        double val = 0;
        for (int i = 0; i < littleMasterTableModel.getRowCount(); i++)
        {
            System.DateTime date = ((DateTime)littleMasterTableModel.getValueAt(i, 0));
            if (date.Ticks >= littleMasterTableModel.filterMinDateTime.Ticks && date.Ticks <= littleMasterTableModel.filterMaxDateTime.Ticks)
            {
                double temp = (double)littleMasterTableModel.getValueAt(i, column);
                val += temp;
                count++;
            }
        }
        // count is the number of filtered rows, not the model's row count.
        val = val / count;
        return double.Parse(String.Format("{0:F}", val));
    }
    /// <summary>
    /// Returns the timestamp stored by the most recent getMinimum or getMaximum call.
    /// </summary>
    public System.DateTime minmaxDateTime()
    {
        return new System.DateTime(minDateTime);
    }

}
