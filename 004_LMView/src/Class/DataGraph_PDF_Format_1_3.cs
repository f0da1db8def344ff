/*
 * Renders the batch data as a multi-series ZedGraph image on a landscape A4 page and also builds a
 * five-column table from the annotation data. SetMargins must run first to set page size, margins
 * and, for a combined report, the title. Generate sizes and builds the graph, falling back to a
 * marker-free graph when the marker version fails. It then fills the table from each annotation's
 * multi-line text. A combined report gets only the image; otherwise the image and, when
 * annotations exist, the table are added as separate chapters.
 */
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using ZedGraph;

namespace LMView.Class
{
    class DataGraph_PDF_Format_1_3 : DataGraph
    {        
        /// <summary>
        /// Landscape A4 is the default, with margins scaled from the page size read at the start.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
            document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (ReportInputs.IsCombineReport)
            {
                // With a portrait limit of N, up to N + 1 batch columns switch a combined report
                // to portrait, and Width and Height become 550 by 350.
                if ((BatchDataTable.Columns.Count - 1) <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(iTextSharp.text.PageSize.A4);
                    document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                        pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

                    Width = 550;
                    Height = 350;
                }

                document.Add(new Paragraph("\n"));

                Paragraph titlePharagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                titlePharagraph.SetAlignment("CENTER");
                document.Add(titlePharagraph);

                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                // The control's size sets the image size: 700 by 375 normally, 550 by 400 in a
                // combined report.
                int ImageHeight = 375;
                int ImageWidth = 700;

                if (ReportInputs.IsCombineReport)
                {
                    ImageHeight = 400;
                    ImageWidth = 550;
                }

                #region [ Generation of ZedGraph Starts ]
                GraphicsUtility.CLASS.Graph graphHandler = new GraphicsUtility.CLASS.Graph();

                ZedGraphControl grafik = null;

                // Sanitize a COPY of BatchDataTable for ZedGraph, replacing only non-time cells with NaN
                DataTable graphData = DataGraph.SanitizeForGraph(BatchDataTable);

                // Markers are drawn only when a marker table exists and IsGraphWithMarker is set;
                // a failure is logged and the graph is rebuilt without markers.
                if (MarkerDataTable == null || IsGraphWithMarker == false)
                {
                    grafik = graphHandler.getGraph(graphData, this.AlarmDataTable, null, "", GraphConstants.ChartType.MULTIPLE_GRAPH, false);
                }
                else
                {
                    try
                    {
                        grafik = graphHandler.getGraph(graphData, this.AlarmDataTable, MarkerDataTable, "", GraphConstants.ChartType.MULTIPLE_GRAPH, true);
                    }
                    catch (Exception e)
                    {
                        ReportLogger.Write("Marker Graph Failed : " + e.ToString());
                        grafik = graphHandler.getGraph(graphData, this.AlarmDataTable, null, "", GraphConstants.ChartType.MULTIPLE_GRAPH, false);
                    }
                }

                // Sizing the control before GetImage decides the pixel size of the PNG.
                grafik.Height = ImageHeight;
                grafik.Width = ImageWidth;

                // The PNG is encoded in memory and handed to iText as a byte array.
                System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
                grafik.GetImage().Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                Image graphImage = iTextSharp.text.Image.GetInstance(pngStream.ToArray());
                #endregion

                #region [ Generation of ZedGraph Ends ]

                #region [ Generation of Chapter & sections ]
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;

                Section section = chapter.AddSection("", 0);


                Chapter testChapter = new Chapter("", 1);
                testChapter.NumberDepth = 0;

                Section testSection = testChapter.AddSection("", 0);
                #endregion

                #region [ Generation of Table starts ]
                // rowCounts later decides whether the annotation table is added at all.
                int rowCounts = AnnotationDataTable.Rows.Count;
                // The table always has five columns, matching the five header slots filled below.
                int columnCounts = 5;

                PdfPTable customDataTable = new PdfPTable(columnCounts);

                customDataTable.WidthPercentage = 65;
                customDataTable.HorizontalAlignment = 1;
                customDataTable.SpacingBefore = 3.0f;
                customDataTable.HeaderRows = 1;

                string[] headers = new String[columnCounts];
                int index = 0;
                // Header labels come from each PickReportParameter value in declaration order,
                // turned into text by getPickReportLabel.
                foreach (ReportConstants.PickReportParameter enumItem in Enum.GetValues(typeof(ReportConstants.PickReportParameter)))
                {
                    headers[index++] = ReportConstants.getPickReportLabel(enumItem);
                }

                ReportFormat.createTableHeaders(customDataTable, headers);

                for (int rowIndex = 0; rowIndex < AnnotationDataTable.Rows.Count; rowIndex++)
                {
                    // The annotation text sits in column 2 of each row and is split at every CR or
                    // LF character; piece i goes to table column i. Missing pieces become empty
                    // cells and pieces past the fifth are dropped, so each annotation fills
                    // exactly one table row. Example: "a\nb\nc" gives a, b, c, "", "".
                    string[] rowData = AnnotationDataTable.Rows[rowIndex][2].ToString().Split("\r\n".ToCharArray());

                    for (int columnIndex = 0; columnIndex < columnCounts; columnIndex++)
                    {
                        if (rowData.Length >= columnIndex + 1)
                            ReportFormat.createCell(customDataTable, rowData[columnIndex], false, ReportConstants.DATA_TABLE_TEXT_FONT, null,
                                                    ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN, 5, 8f);
                        else
                            ReportFormat.createCell(customDataTable, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, null,
                                                    ReportConstants.NO_BORDER, ReportConstants.SINGLE_COL_SPAN, 5, 8f);
                    }
                }
                #endregion 

                
                // The annotation table gets its own chapter so that it follows the graph's
                // chapter.
                Chapter testChapter2 = new Chapter("", 1);
                testChapter2.NumberDepth = 0;

                Section testSection2 = testChapter2.AddSection("", 0);

                // A combined report adds only the graph image; the annotation table is built but
                // not placed.
                if (ReportInputs.IsCombineReport == true)
                {
                    document.Add(graphImage);
                }
                else
                {
                    // A blank paragraph comes before the image inside the section, which is
                    // indented by 50.
                    section.Add(new Paragraph(" "));
                    section.Add(graphImage);
                    section.Indentation = 50;

                    testSection2.Add(new Paragraph("\n"));
                    testSection2.Add(customDataTable);

                    document.Add(chapter);
                    // Without annotation rows the table chapter is skipped, so no header-only
                    // table appears.
                    if (rowCounts > 0)
                        document.Add(testChapter2);
                }

                #endregion 
            }
            catch (Exception ex)
            {
                // Any exception, in the graph or the table, is logged and not rethrown.
                ReportLogger.Write("Graph Report Generation Failed : " + ex.ToString());
            }
        }

        internal override string Generate()
        {
            throw new NotImplementedException();
        }

    }
}
