using System;

namespace LMView
{
    public class ReportFunctions
    {
        /// <summary>
        /// Start year of the fiscal year (April to March) holding today: this year from April on,
        /// last year in January to March.
        /// </summary>
        public static int GetYear()
        {
            DateTime now = DateTime.Now;
            return now.Month >= 4 ? now.Year : now.Year - 1;
        }
    }
}
