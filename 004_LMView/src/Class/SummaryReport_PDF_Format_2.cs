/*
 * Produces a landscape PDF table with one summary row per device. Each row starts with the serial
 * number, followed by temperature minimum and maximum with their times, average, mean ± standard
 * deviation and mean kinetic temperature. When any enabled device records humidity and
 * IncludeHumidity is set, the same figures minus MKT follow for humidity. Generate walks the
 * channel columns and groups them by device serial. For each device it filters the stored readings
 * to the report's date range, converts them to the user's units, and computes the figures with
 * computeStdDev and calculateMKT. Generate logs its exceptions instead of throwing them, so a
 * failure before the final Add leaves the summary out of the document.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    class SummaryReport_PDF_Format_2 : SummaryReport
    {
        Chapter dataChapter = null;
        Section dataSection = null;
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private void SetMargins(iTextSharp.text.Document document)
        {
            // Writes a static on ReportConstants, so any code that reads MAXIMUM_CHANNELS_FOR_PAGE
            // afterwards sees 20.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Margins are fractions of the page size on entry, read before the page is switched to
            // landscape A4.
            float DOCUMENT_WIDTH = document.PageSize.Width;
            float DOCUMENT_HEIGHT = document.PageSize.Height;


            maxRecordPerPage = 43;
            document.SetPageSize(PageSize.A4.Rotate());

            document.SetMargins(DOCUMENT_WIDTH * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], DOCUMENT_WIDTH * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                               DOCUMENT_HEIGHT * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], DOCUMENT_HEIGHT * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

        }

        internal override void Generate(iTextSharp.text.Document document)
        {
            try
            {
                ReportLogger.Write("SummmaryReport_PDF_Format_2 @ Generate() ------------------------ ");

                SetMargins(document);
                Paragraph tempParagraph = new Paragraph("  ");
                Chapter dataChapter = new Chapter("", 1);
                dataChapter.NumberDepth = 0;             

                // With no enabled devices, an empty chapter is still added to the document.
                if (lstEnabledDevices != null && lstEnabledDevices.Count > 0)
                {

                    string deviceProductCode = lstEnabledDevices[0].ProductCode;
                    string strTemperatureUnit = Constants.GetEnumDescription(strTempUnitType);
                    string strRHUnit = Constants.GetEnumDescription(strRHUnitType);
                    var headerFirst = new string[] { "Serial No.", "Minimum\n" + strTemperatureUnit, "Time of Min.", "Maximum\n" + strTemperatureUnit, "Time of Max.", "Average\n" + strTemperatureUnit, "Mean±Std Dev\n" + strTemperatureUnit, "MKT\n" + strTemperatureUnit };
                    var headerSecond = new string[] { "Minimum\n" + strRHUnit, "Time of Min.", "Maximum\n" + strRHUnit, "Time of Max.", "Average\n" + strRHUnit, "Mean±Std Dev\n" + strRHUnit };

                    // Eight columns are the serial plus seven temperature cells; humidity adds six
                    // more, for 14.
                    int columns = 8;
                    string[] firstHeaderColumns = headerFirst;
                    string[] secondHeaderColumns = new string[] { };

                    // The table has humidity columns when any enabled device records humidity.
                    if (lstEnabledDevices.Any(x => !Constants.IsTemperatureOnlyProduct(x.ProductCode)) && IncludeHumidity == true)
                    {
                        // Even in the 14-column layout, temperature-only devices fill their
                        // humidity cells with "-".
                        columns = 14;
                        firstHeaderColumns = headerFirst;
                        secondHeaderColumns = headerSecond;
                    }

                    Paragraph topic = new Paragraph("Summary data:", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section summarySection = dataChapter.AddSection(topic, 0);
                    summarySection.Add(tempParagraph);
                    PdfPTable dataTable = new PdfPTable(columns);
                    dataTable.WidthPercentage = 100;
                    dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.SpacingBefore = 3;
                    this.ReportFormat.createTableHeadersWithTwoCOlor(dataTable, firstHeaderColumns, secondHeaderColumns);
                    string deviceSerialNo = "";

                    // Column clm of BatchAlarmDataTable maps to column clm - 1 of
                    // ChannelDataTable. A row is started only when the serial differs from the
                    // previous column's, so a device's channels must be adjacent to get one row;
                    // serials A, A, B, A give rows A, B, A.
                    for (int clm = 1; clm < this.BatchAlarmDataTable.Columns.Count; clm++)
                    {
                        string sDeviceName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][clm - 1].ToString();
                        // FirstOrDefault yields null for a serial with no enabled device.
                        // device.SerialNumber then throws, the outer catch logs it, and the
                        // chapter is not added.
                        LMDevice device = lstEnabledDevices.Where(x => x.SerialNumber == sDeviceName).FirstOrDefault();

                        string comPort = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][clm - 1].ToString();
                        if (sDeviceName != deviceSerialNo)
                        {
                            deviceSerialNo = sDeviceName;                           
                            this.ReportFormat.createCell(dataTable, device.SerialNumber.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);

                            // Copies device.BatchData1, then keeps readings with DataTime between
                            // dtFilterMinDateTime and dtFilterMaxDateTime inclusive, oldest first.
                            var lstBatchData = new List<BatchData>(device.BatchData1);
                            var lstBatchDataFiltered = lstBatchData.Where(x => (x.DataTime >= this.dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime)).OrderBy(x => x.DataTime).ToList();

                            List<BatchData> lstBatchDataWithAlarmUnitWise = new List<BatchData>();
                            foreach (var item in lstBatchDataFiltered)
                            {
                                BatchData itemD = new BatchData();
                                itemD.DataTime = item.DataTime;

                                // ConvertToUnit gets 0 as its second argument for temperature, but
                                // gets the raw temperature and humidity together for RH. For
                                // temperature-only products HumValue is left unset.
                                if (Constants.IsTemperatureOnlyProduct(device.ProductCode))
                                {
                                    itemD.TempValue = Constants.ConvertToUnit(item.TempValue, 0, this.strTempUnitType); // Convert To User SelectedUnit for Temperature
                                }
                                else
                                {
                                    itemD.TempValue = Constants.ConvertToUnit(item.TempValue, 0, this.strTempUnitType); // Convert To User SelectedUnit for Temperature
                                    itemD.HumValue = Constants.ConvertToUnit(item.TempValue, item.HumValue, this.strRHUnitType); // Convert To User SelectedUnit for RH
                                }
                                lstBatchDataWithAlarmUnitWise.Add(itemD);
                            }

                            string data11 = "-", data12 = "-", data13 = "-", data14 = "-", data15 = "-";
                            BatchData d1 = new BatchData(), d2 = new BatchData();
                            // Temperature figures need a column whose name contains "Temperature"
                            // (case-sensitive) and at least one reading in range; otherwise all
                            // five stay "-".
                            bool isTempDataHeaderExists = (from c in this.BatchAlarmDataTable.Columns.Cast<DataColumn>() where c.ColumnName.Contains("Temperature") select c).Any();
                            if (isTempDataHeaderExists)
                            {

                                if (lstBatchDataWithAlarmUnitWise.Any())
                                {
                                    // Because the list is sorted by time and FirstOrDefault takes
                                    // the first match, d1 and d2 are the earliest readings at the
                                    // minimum and maximum.
                                    d1 = lstBatchDataWithAlarmUnitWise.Where(x => x.TempValue == lstBatchDataWithAlarmUnitWise.Min(y => y.TempValue)).FirstOrDefault();
                                    d2 = lstBatchDataWithAlarmUnitWise.Where(x => x.TempValue == lstBatchDataWithAlarmUnitWise.Max(y => y.TempValue)).FirstOrDefault();
                                    data11 = Constants.GetFormatedValue(Convert.ToString(d1.TempValue));
                                    data12 = Constants.GetFormatedValue(Convert.ToString(d2.TempValue));
                                    data13 = Constants.GetFormatedValue(Convert.ToString(lstBatchDataWithAlarmUnitWise.Average(x => x.TempValue)));
                                    // Mean, " ± ", then the population standard deviation and "
                                    // Σ". Readings 20, 22, 24 give a mean of 22 and a deviation of
                                    // about 1.633 before GetFormatedValue formats them.
                                    data14 = data13 + " ± " + Constants.GetFormatedValue(Convert.ToString(computeStdDev(lstBatchDataWithAlarmUnitWise, lstBatchDataWithAlarmUnitWise.Average(x => x.TempValue)))) + " Σ";
                                    // ActivityEnergy is the activation energy for calculateMKT, in
                                    // the units its gas constant implies.
                                    data15 = Constants.GetFormatedValue(Convert.ToString(calculateMKT(lstBatchDataWithAlarmUnitWise, ReportInputs.ActivityEnergy)));
                                }
                            }
                            this.ReportFormat.createCell(dataTable, data11, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            // "-" replaces the time whenever the chosen reading's DataTime is
                            // DateTime.MinValue.
                            this.ReportFormat.createCell(dataTable, d1.DataTime != DateTime.MinValue ? d1.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT) : "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data12, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, d2.DataTime != DateTime.MinValue ? d2.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT) : "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data13, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data14, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data15, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);

                            // Skips the humidity cells when the table has no humidity columns.
                            if (columns == 8)// It should not display humidity table
                                continue;
                            
                            // Humidity figures need a "Humidity" column, a product that is not
                            // temperature-only, and data; otherwise six "-" cells still complete
                            // the 14-column row.
                            string data21 = "-", data22 = "-", data23 = "-", data24 = "-", data25 = "-";
                            BatchData d3 = new BatchData(), d4 = new BatchData();
                            bool isHumDataHeaderExists = (from c in this.BatchAlarmDataTable.Columns.Cast<DataColumn>() where c.ColumnName.Contains("Humidity") select c).Any();                           
                            if (isHumDataHeaderExists && !Constants.IsTemperatureOnlyProduct(device.ProductCode))
                            {
                               
                                if (lstBatchDataWithAlarmUnitWise.Any())
                                {
                                    d3 = lstBatchDataWithAlarmUnitWise.Where(x => x.HumValue == lstBatchDataWithAlarmUnitWise.Min(y => y.HumValue)).FirstOrDefault();
                                    d4 = lstBatchDataWithAlarmUnitWise.Where(x => x.HumValue == lstBatchDataWithAlarmUnitWise.Max(y => y.HumValue)).FirstOrDefault();
                                    data21 = Constants.GetFormatedValue(Convert.ToString(d3.HumValue));
                                    data22 = Constants.GetFormatedValue(Convert.ToString(d4.HumValue));
                                    data23 = Constants.GetFormatedValue(Convert.ToString(lstBatchDataWithAlarmUnitWise.Average(x => x.HumValue)));
                                    // isHumidity true makes computeStdDev read HumValue; humidity
                                    // has no MKT column.
                                    data24 = data23 + " ± " + Constants.GetFormatedValue(Convert.ToString(computeStdDev(lstBatchDataWithAlarmUnitWise, lstBatchDataWithAlarmUnitWise.Average(x => x.HumValue), true))) + " Σ";
                                }
                            }

                            this.ReportFormat.createCell(dataTable, data21, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1,1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, d3.DataTime != DateTime.MinValue ? d3.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT) : "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data22, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, d4.DataTime != DateTime.MinValue ? d4.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT) : "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data23, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                            this.ReportFormat.createCell(dataTable, data24, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Color?(), 1, 1, 5, 10, 3);
                        }
                    }
                    // The table is placed in the "Summary data:" section, and the chapter holding
                    // it is added to the document once.
                    summarySection.Add(dataTable);
                }                              
                document.Add(dataChapter);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller carries on without this
                // summary.
                ReportLogger.Write("SummaryReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Mean kinetic temperature in kelvin is (Ae/R) / -ln(mean of exp(-Ae/(R·T))), with T =
        /// TempValue + 273.15, so TempValue is taken as °C and the result is converted back. NaN
        /// readings are skipped. For a single 25 °C reading: T = 298.15, the log equals
        /// -Ae/(R·298.15), core/log = 298.15, and the result is 25.00.
        /// </summary>
        public static double calculateMKT(List<BatchData> lstBatchDataWithAlarm, double activationEnergy)
        {
            double mkt = 0;
            try
            {
                double AeVal = activationEnergy;
                // Gas constant in kJ/(mol·K), so activationEnergy is expected in kJ/mol.
                double R = 0.0083144;
                int totalMarks = lstBatchDataWithAlarm.Count;
                int numberOfMarks = 0;
                double core = -AeVal / R;
                double exponentialSummation = 0;
                for (int i = 0; i < totalMarks; i++)
                {
                    double markValue = lstBatchDataWithAlarm[i].TempValue;
                    if (double.IsNaN(markValue))
                    {
                        continue;
                    }
                    else
                    {
                        markValue = markValue + 273.15;
                        double divisor = markValue * R;
                        double devidend = -AeVal;
                        double exponential = devidend / divisor;
                        double exponentialRaised = Math.Exp(exponential);
                        exponentialSummation = exponentialSummation + exponentialRaised;
                        numberOfMarks = numberOfMarks + 1;
                    }
                }
                // With no non-NaN readings numberOfMarks is 0, so this is 0/0 and NaN carries
                // through Log and the division.
                double exponentialMean = exponentialSummation / numberOfMarks;
                double log = Math.Log(exponentialMean);
                // For positive energy and kelvin temperatures each exponential is below 1, so log
                // is negative and, with core also negative, mkt is a positive kelvin value.
                mkt = core / log;
                mkt = mkt - 273.15;
                // Rounds to two decimals by formatting and parsing again, both in the current
                // culture.
                mkt = double.Parse(String.Format("{0:0.00}", mkt));
            }
            catch (Exception ex)
            {
                // On an exception this logs and returns whatever mkt held, which is 0 if it had
                // not been computed yet.
                Logger.Log("PDFReport @ calculateMKT Exception : " + ex.ToString());
            }
            return mkt;
        }

        /// <summary>
        /// Population standard deviation (divides by n, not n - 1) around the caller's average,
        /// skipping NaN values. For 20, 22, 24 with average 22: (4 + 0 + 4) / 3 ≈ 2.667, and its
        /// square root ≈ 1.633. With no usable values n is 0 and the result is NaN.
        /// </summary>
        private double computeStdDev(List<BatchData> lstBatchDataWithAlarm, double average, bool isHumidity = false)
        {
            double StdDev = 0;
            double sgSqr = 0;
            int n = 0;
            try
            {
                for (int i = 0; i < lstBatchDataWithAlarm.Count; i++)
                {
                    double val = isHumidity ? lstBatchDataWithAlarm[i].HumValue : lstBatchDataWithAlarm[i].TempValue;
                    if (double.IsNaN(val)) { continue; }
                    ++n;
                    sgSqr += (val - average) * (val - average);
                }
                StdDev = Math.Sqrt(sgSqr / n);

            }
            catch (Exception ex)
            {
                Logger.Log("PDFReport @ computeStdDev Exception : " + ex.ToString());
            }
            return StdDev;
        }
    }
}
