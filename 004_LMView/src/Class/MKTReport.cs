/*
 * Base class for MKT reports. It chooses a PDF template implementation and supplies the report
 * name and type. It also computes the mean kinetic temperature of one channel column, which
 * subclasses use to fill their tables.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    public abstract class MKTReport : ReportTypes
    {
        /// <summary>
        /// Four page-margin fractions exposed through Margins.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        private string strReportName = "MKT Calculations";
        //Function for generation of report
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Returns the PDF class for the configured template; FORMAT_3 and FORMAT_4 share one
        /// class. Any other format or template returns null.
        /// </summary>
        internal static MKTReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new MKTReport_PDF_Format_1();
                else 
                    if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new MKTReport_PDF_Format_2();
               else 
                    if ((ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3) || (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4))
                      return new MKTReport_PDF_Format_3();
            }
            return null;
        }
        //Function for generation of report

        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }
        //User selectable report name to be included in report as caption
        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.MKT_REPORT; }
        }

        /// <summary>
        /// Mean kinetic temperature of one MKTDataTable column. Each Celsius reading becomes Kelvin
        /// and contributes exp(-ΔH/(R·T)); the sum is averaged; and MKT = (-ΔH/R) / ln(average),
        /// converted back to Celsius. A constant 25 °C gives ln(average) = -ΔH/(R·298.15), so MKT
        /// is 298.15 K, which is 25.00 °C.
        /// </summary>
        internal double calculateMKT(int iColumn)
        {
            //activity energy DeltaH
            double dActiveEnergy = this.ReportInputs.ActivityEnergy;

            //The Gas Constant R(8.3144)J/K-mol
            double dGasConstant = 0.0083144;
            
            int iRecords = this.MKTDataTable.Rows.Count;

            int iAverageTemp = 0;

            // ΔH and R appear only as a ratio, so the activation energy must use the same energy
            // unit as this constant.
            double dToppreDuneDegree=-dActiveEnergy/dGasConstant;

            double dSigmaPART = 0.00;

            for (int j = 0; j < iRecords; j++)
            {
                //Convert celsius reading to degree kelvin reading
                Double dReadingKelvin = Convert.ToDouble(this.MKTDataTable.Rows[j][iColumn]) + 273.15;

                //GasCon (Unit: J/(K.mol))
                double dGasCon = dReadingKelvin * dGasConstant;

                double dBottomExpPOW1 = -dActiveEnergy;

                double dBottomExpPOW = dBottomExpPOW1 / dGasCon;

                double dBottomExp = Math.Exp(dBottomExpPOW);
                
                dSigmaPART = dSigmaPART + dBottomExp;

                iAverageTemp = iAverageTemp + 1;
            }

            // iAverageTemp counts the rows, so this is the mean of the exponential terms.
            double dDevidedBottom = dSigmaPART / iAverageTemp;

            // Each term lies between 0 and 1 for positive ΔH, so the log is negative and the
            // quotient below is a positive Kelvin temperature.
            double dLoglnValue = Math.Log(dDevidedBottom);

            double dFinalMKT = dToppreDuneDegree / dLoglnValue;

            dFinalMKT = dFinalMKT - 273.15;
            //Rounding off
            dFinalMKT = double.Parse(String.Format("{0:F}", dFinalMKT));

            return dFinalMKT;
        }
    }
}
