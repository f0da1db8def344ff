/*
 * Fits a least-squares straight line. Each humidity count and temperature pair becomes a corrected
 * capacitance X, paired with the matching standard humidity Y from the constants; the slope and
 * rounded intercept are stored in public fields.
 */
using System;
using System.Linq;

namespace LMView
{
    class Calibration
    {
        #region Variables
        double[] calculatedCapacitance_x = new double[JobCardConstants.CALIBRATION_DATA_COUNT];
        double ΣX = 0;
        double ΣY = 0;
        double ΣXY = 0;
        double NΣXY = 0;
        double Σ_X_squreroot = 0;
        double NΣ_X_squreroot = 0;
        public double slope_m = 0;
        public double intercept_c = 0;
        #endregion Variables

        #region Calibration
        public Calibration(double[] temperature, double[] RHcount)
        {
            for (int i = 0; i < JobCardConstants.CALIBRATION_DATA_COUNT; i++)
                calculatedCapacitance_x[i] = 714285714.3 / (RHcount[i] * 100) - 0.16 * (2500 - temperature[i] * 100);

            ΣX = calculatedCapacitance_x.Sum();
            ΣY = JobCardConstants.STANDAR_HUMIDITY_Y.Sum();

            for (int i = 0; i < temperature.Length; i++)
            {
                ΣXY += (calculatedCapacitance_x[i] * JobCardConstants.STANDAR_HUMIDITY_Y[i]);
            }
            NΣXY = JobCardConstants.CALIBRATION_DATA_COUNT * ΣXY;
            for (int i = 0; i < temperature.Length; i++)
            {
                Σ_X_squreroot += (calculatedCapacitance_x[i] * calculatedCapacitance_x[i]);
            }
            NΣ_X_squreroot = JobCardConstants.CALIBRATION_DATA_COUNT * Σ_X_squreroot;

            // Least-squares slope, (NΣXY − ΣXΣY) / (NΣX² − (ΣX)²); Σ_X_squreroot holds the sum of
            // squares of X.
            slope_m = (NΣXY - ΣX * ΣY) / (NΣ_X_squreroot - ΣX * ΣX);

            intercept_c = (ΣY - slope_m * ΣX) / JobCardConstants.CALIBRATION_DATA_COUNT;
            // Math.Round with no mode rounds halves to the nearest even number, so 12.5 becomes
            // 12; the slope stays unrounded.
            intercept_c = Math.Round(intercept_c);
        }
        #endregion Calibration
    }
}
