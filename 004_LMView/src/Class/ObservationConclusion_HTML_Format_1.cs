using System.Net;
using iTextSharp.text;

namespace LMView.Class
{
    /// <summary>
    /// End of the HTML report: the observation and the conclusion, then the page end.
    /// </summary>
    internal class ObservationConclusion_HTML_Format_1 : ObservationConclusion
    {
        internal override void Generate(Document document)
        {
        }

        internal override string Generate()
        {
            return "<h2>Observation</h2>\n<p>" + WebUtility.HtmlEncode(Observation ?? "") + "</p>\n"
                + "<h2>Conclusion</h2>\n<p>" + WebUtility.HtmlEncode(Conclusion ?? "") + "</p>\n"
                + "</body>\n</html>\n";
        }
    }
}
