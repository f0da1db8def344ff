/*
 * Draws the batch data as a multi-series ZedGraph image and places it in the PDF. SetMargins runs
 * first to set landscape A4 and, for a combined report, possibly portrait plus a title. Generate
 * picks an image size that also depends on the current header type, builds the graph with markers
 * when requested and falls back to a plain graph if that fails. It then adds the PNG image
 * directly or inside an indented chapter.
 */
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text;
using System;
using System.Data;
using ZedGraph;

namespace LMView.Class
{
    class DataGraph_PDF_Format_2 : DataGraph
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
                if (BatchDataTable.Columns.Count - 1 <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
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

                // Three sizes: 700 by 400 by default, 550 by 400 in a combined report, and 700 by
                // 375 when the header type is IMAGE. The else-if means a combined report keeps 550
                // by 400 whatever the header type.
                int ImageHeight = 400;
                int ImageWidth = 700;

                if (ReportInputs.IsCombineReport)
                {
                    ImageHeight = 400;
                    ImageWidth = 550;
                }
                else if(ReportConstants.CurrentHeaderType == ReportConstants.HeaderType.IMAGE)
                {
                    ImageHeight = 375;
                    ImageWidth = 700;
                }

                /****** Generation of Graph Starts *********/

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

                /****** Generation of Graph Ends *********/


                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;

                Section section = chapter.AddSection("", 0);


                Chapter testChapter = new Chapter("", 1);
                testChapter.NumberDepth = 0;

                Section testSection = testChapter.AddSection("", 0);


                // A combined report adds the image right after the title; otherwise it goes into
                // an unnumbered chapter section indented by 50.
                if (ReportInputs.IsCombineReport == true)
                {
                    document.Add(graphImage);
                }
                else
                {
                    section.Add(graphImage);
                    section.Indentation = 50;

                    document.Add(chapter);
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and not rethrown, so the document carries on without the
                // graph.
                ReportLogger.Write("Graph Generation Failed : " + e.ToString());
            }
        }

        internal override string Generate()
        {
            throw new NotImplementedException();
        }

    }
}
