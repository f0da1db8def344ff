/*
 * Renders the custom data table into an iText PDF document as one or more tables. Each table goes
 * straight into the document for a combined report, or inside an unnumbered chapter otherwise.
 * Generate sends the "Data with Tags" report to GenerateDataTagReport, which splits wide data
 * column-wise into several tables; each repeats the first two columns and inserts a date row
 * whenever the day changes. Every other report becomes a single table. Both paths call SetMargins
 * first, which picks portrait or landscape A4 from the column count, writes the static per-page
 * column limit and, in a combined report, adds the title. Failures are logged, not rethrown.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Drawing;
using System.Globalization;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    class CustomReport_PDF_Format_3 : CustomReport
    {
        /// <summary>
        /// Chooses page size and margins for the content that follows, and adds the title block for
        /// combined reports. Margins are fractions from ReportConstants multiplied by the page
        /// width and height read at the start of this method.
        /// </summary>
        private void SetMargins(Document document)
        {
            // This static limit is shared state: GenerateDataTagReport uses it to decide how many
            // parameter columns go in each table, and every call here resets it to 20.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;

            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            // The count includes every column, the tag and date-time columns too; above the
            // portrait limit the page turns to landscape A4 so the table has room.
            if (CustomDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // In a combined report the table is added straight to the document without a chapter,
            // so each table gets its own centered title between blank lines here.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph titlePharagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                titlePharagraph.SetAlignment("CENTER");
                document.Add(titlePharagraph);

                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Builds one table holding every row and column of CustomDataTable, or hands the tag
        /// report to GenerateDataTagReport. Any exception is caught and logged, and whatever was
        /// already added to the document stays there.
        /// </summary>
        internal override void Generate(Document document)
        {
            // An exact, case-sensitive match on the report name selects the split, date-grouped
            // layout.
            if (ReportName == "Data with Tags")
            {
                GenerateDataTagReport(document); return;
            }

            try
            {
                SetMargins(document);

                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;

                Section section = chapter.AddSection("", 0);

                int rowCounts = CustomDataTable.Rows.Count;
                int columnCounts = CustomDataTable.Columns.Count;

                // One PDF column per data column; a data table with no columns makes this
                // constructor throw, which the catch below logs.
                PdfPTable customDataTable = new PdfPTable(columnCounts);

                customDataTable.WidthPercentage = 98f;
                customDataTable.HorizontalAlignment = 1;
                customDataTable.SpacingBefore = 3.0f;
                // Marking the first row as the header makes iText repeat it at the top of each
                // page the table runs onto.
                customDataTable.HeaderRows = 1;

                // Two-column tables get relative widths of 15 and 85, so the second column takes
                // 85% of the table width; wider tables keep equal widths.
                if (columnCounts == 2) customDataTable.SetWidths(new int[] { 15, 85 });

                // Header text comes from each column's Caption, not its ColumnName.
                string[] headers = new String[columnCounts];
                for ( int parameterHeadersIndex = 0; parameterHeadersIndex < columnCounts; parameterHeadersIndex++ )
                {
                    headers[parameterHeadersIndex] = CustomDataTable.Columns[parameterHeadersIndex].Caption;
                }
                ReportFormat.createTableHeaders(customDataTable, headers);

                if (rowCounts > 0)
                {
                    int blockCounter = 1;

                    for (int rowIndex = 0; rowIndex < rowCounts; rowIndex++)
                    {
                        // A row whose first cell is exactly "TAG" is shaded gray and does not
                        // advance blockCounter. Other rows count 1, 2, 3, and so on, and the row
                        // that reaches a multiple of 5 gets BLOCK_CELL_BACKGROUND. Example: data,
                        // TAG, data, data, data, data shades the TAG row gray and the sixth row,
                        // the fifth non-tag row, with the block color.
                        Nullable<Color> customTableRowColor = null;
                        if (CustomDataTable.Rows[rowIndex][0].ToString() == "TAG")
                            customTableRowColor = Color.Gray;
                        else
                            customTableRowColor = ((blockCounter++ % 5) != 0) ? (Nullable<Color>) null : ReportConstants.BLOCK_CELL_BACKGROUND;

                        for (int columnIndex = 0; columnIndex < columnCounts; columnIndex++)
                        {
                            // A DBNull cell prints as an empty string through ToString.
                            string cellDataContent = CustomDataTable.Rows[rowIndex][columnIndex].ToString();
                        
                            ReportFormat.createCell(customDataTable, cellDataContent, false, ReportConstants.DATA_TABLE_TEXT_FONT, customTableRowColor, 
                                                    ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN, 
                                                    5, 8f);
                        }
                    }
                }
                else
                {
                    // With no data rows, a single row of "-" cells keeps the table from showing
                    // only its header.
                    for (int columnIndex = 0; columnIndex < columnCounts; columnIndex++)
                    {
                        ReportFormat.createCell(customDataTable, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 
                                                ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN, 
                                                5, 8f);
                    }
                }

                // A combined report places the table right after the title written by SetMargins;
                // otherwise the table goes inside the unnumbered chapter and section.
                if(ReportInputs.IsCombineReport == true)
                {
                    document.Add(customDataTable);
                }
                else
                {
                    section.Add(customDataTable);
                    document.Add(chapter);
                }
            }
            catch(Exception ex)
            {
                ReportLogger.Write("CustomReport_PDF_Format_3 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the tag report as a series of tables. Each table holds the two fixed columns,
        /// column 0 (printed as-is and checked for "TAG") and column 1 (a date-time string), plus
        /// the next slice of parameter columns. Every table repeats all rows, so each slice shows
        /// the whole time range.
        /// </summary>
        private void GenerateDataTagReport(Document document)
        {
            try
            {
                int rest = 0;

                // The table count is the parameter-column count divided by the per-page limit,
                // rounded up. Example with 45 columns and a limit of 20: 43 parameters, DivRem
                // gives 2 remainder 3, so 3 tables. With only the two fixed columns the count is 0
                // and nothing is written.
                int tbl_count = Math.DivRem((int)(CustomDataTable.Columns.Count - 2 ), ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out rest);
                if (rest > 0) tbl_count++; // remaining parameters will be placed in a new table

                int col_start_index = 2; // since 2 columns are already present in the table for DateTime and Event for this report

                for (int i = 0; i < tbl_count; i++)
                {
                    // Called once per table, so in a combined report every table gets its own
                    // title and its own page-size choice.
                    SetMargins(document);

                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;

                    Section section = chapter.AddSection("", 0);

                    int rowCounts = CustomDataTable.Rows.Count;
                    int columnCounts = CustomDataTable.Columns.Count;

                    // Picks this table's parameter count. With 43 parameters and a limit of 20,
                    // 43/20 = 2 > 0, so tables 1 and 2 get 20 and table 3 gets 43 - 2*20 = 3.
                    // Exactly 20 parameters gives one table of 20 - 0 = 20; fewer than 20 takes
                    // the else branch and all of them share one table.
                    if ((CustomDataTable.Columns.Count - 2) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if (i + 1 == tbl_count) columnCounts = (CustomDataTable.Columns.Count - 2) - (i * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else columnCounts = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else // only one table, because all parameters can be accomodated on a single page
                    {
                        columnCounts -= 2;
                    }                   

                    // Two extra columns for the fixed tag and date-time columns.
                    PdfPTable customDataTable = new PdfPTable(columnCounts + 2);

                    customDataTable.WidthPercentage = 98f;
                    customDataTable.HorizontalAlignment = 1;
                    customDataTable.SpacingBefore = 3.0f; 
                    customDataTable.HeaderRows = 1;

                    string[] headers = new String[columnCounts + 2];
                    for (int parameterHeadersIndex = 0; parameterHeadersIndex < 2; parameterHeadersIndex++)
                    {
                        headers[parameterHeadersIndex] = CustomDataTable.Columns[parameterHeadersIndex].Caption;
                    }

                    // Copies the captions of this table's slice, columns col_start_index through
                    // col_start_index + columnCounts - 1, after the two fixed headers.
                    int extra_start_index = 2;
                    for (int parameterHeadersIndex = col_start_index; parameterHeadersIndex < columnCounts + col_start_index; parameterHeadersIndex++)
                    {
                        headers[extra_start_index++] = CustomDataTable.Columns[parameterHeadersIndex].Caption;
                    }

                    ReportFormat.createTableHeaders(customDataTable, headers);

                    // currentDay and blockCounter are reset for each table, so every table opens
                    // with its own date row and restarts its shading count.
                    DateTime currentDateTime = new DateTime();
                    int currentDay = -1, blockCounter = 1;

                    for (int rowIndex = 0; rowIndex < rowCounts; rowIndex++)
                    {
                        // Column 1 must match DATE_TIME_FORMAT exactly; a value that doesn't
                        // throws here, and the outer catch then abandons all remaining rows and
                        // tables.
                        currentDateTime = DateTime.ParseExact(CustomDataTable.Rows[rowIndex][1].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        string cellDataContent = null;

                        // A full-width date row goes in whenever a
                        // row's date differs from the previous row's, and the first row always
                        // gets one because currentDay starts at -1.
                        if ((int)(currentDateTime.Ticks / TimeSpan.TicksPerDay) != currentDay)
                        {
                            cellDataContent = currentDateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                            Chunk clientNameChunk = new Chunk(cellDataContent, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase clientNamePhrase = new Phrase(clientNameChunk);
                            PdfPCell cell = new PdfPCell(clientNamePhrase);
                            cell.BackgroundColor = (iTextSharp.text.BaseColor)new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                            cell.Border = ReportConstants.NO_BORDER;
                            cell.HorizontalAlignment = ReportConstants.ALIGNED_CENTER;
                            // The date row spans all columnCounts + 2 columns, so it adds exactly
                            // one full table row.
                            cell.Colspan = columnCounts + 2;
                            customDataTable.AddCell(cell);
                            // The day number is whole days since 0001-01-01 taken from the tick
                            // count, so any two times on the same calendar day compare equal.
                            currentDay = (int)(currentDateTime.Ticks / TimeSpan.TicksPerDay);
                        }

                        // Only the time of day goes into the data row because the date row above
                        // carries the date; this ToString uses the current culture, unlike the
                        // date stamp.
                        cellDataContent = currentDateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);

                        Nullable<Color> customTableRowColor = null;
                        if (CustomDataTable.Rows[rowIndex][0].ToString() == "TAG")
                            customTableRowColor = Color.Gray;
                        else
                            customTableRowColor = ((blockCounter++ % 5) != 0) ? (Nullable<Color>)null : ReportConstants.BLOCK_CELL_BACKGROUND;

                        // Cell order matches the headers: column 0 text, then the time, then the
                        // slice's parameter values.
                        ReportFormat.createCell(customDataTable, CustomDataTable.Rows[rowIndex][0].ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, customTableRowColor,
                                                ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN,
                                                5, 8f);

                        ReportFormat.createCell(customDataTable, cellDataContent, false, ReportConstants.DATA_TABLE_TEXT_FONT, customTableRowColor,
                                                ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN,
                                                5, 8f);

                        for (int clientCount = col_start_index; clientCount < columnCounts + col_start_index; clientCount++)
                        {
                            string data = CustomDataTable.Rows[rowIndex][clientCount].ToString();

                            ReportFormat.createCell(customDataTable, data, false, ReportConstants.DATA_TABLE_TEXT_FONT, customTableRowColor,
                                                    ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN,
                                                    5, 8f);
                        }
                    }



                    if (ReportInputs.IsCombineReport == true)
                    {
                        document.Add(customDataTable);
                    }
                    else
                    {
                        section.Add(customDataTable);
                        document.Add(chapter);
                    }

                    // Advances the slice by the limit, so with a limit of 20 the next tables start
                    // at columns 22, 42, and so on.
                    col_start_index += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
                
            }
            catch (Exception ex)
            {
                ReportLogger.Write("CustomReport_PDF_Format_3 @ GenerateDataTagReport() Exception : " + ex.ToString());
            }
        }

        internal override string Generate()
        {
            throw new NotImplementedException();
        }
    }
}
