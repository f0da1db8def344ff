/*
 * Holds a slope and constance pair; the constructor leaves both at zero.
 */
using System.Data;
namespace LMView.Class
{ 
    class LinearRegression
    {
        public double slope { get; set; }
        public double constance { get; set; }
        public LinearRegression(DataTable objDataTable)
        {
        }

    }
	}
