/*
 * Builds a 480 by 480 form tiled with four 240-pixel charts in a two-by-two grid, each placed by
 * its Location, and runs it as the application's message loop. The bar and line charts share one
 * series, compare it with a second series of the same length, and mark a target at 30.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelmeBex.MG.Example
{
	/// <summary>
	/// Shows the four charts of the library on one form, each made from a few points of made-up data.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			double[] x = {1, 2, 3, 4, 5};
			double[] y = {12, 30, 22, 41, 35};
			double[] lastYear = {18, 25, 28, 33, 40};
			// Five consecutive days, one for each y value; the tests show the dated chart refusing
			// arrays of unequal length.
			DateTime[] days = new DateTime[5];
			for(int i = 0; i < days.Length; i++)
			{
				days[i] = new DateTime(2024, 1, 1).AddDays(i);
			}

			PieGraph pie = new PieGraph(new double[] {40, 25, 20, 15}, new string[] {"North", "East", "South", "West"}, 240, 240);
			BarGraph bar = new BarGraph(x, y, 240, 240);
			bar.CompareBars(lastYear, "Last year");
			bar.addTargetLineAt(30);
			bar.Location = new Point(240, 0);
			LineGraph line = new LineGraph(x, y, 240, 240);
			line.CompareLines(lastYear, "Last year");
			line.addTargetLineAt(30);
			line.Location = new Point(0, 240);
			LineGraphForDateTime dates = new LineGraphForDateTime(days, y, 240, 240);
			dates.DateTimeFormatStringForXValues = "MM-dd";
			dates.Location = new Point(240, 240);

			Form form = new Form();
			form.Text = "Micro Graphs";
			form.ClientSize = new Size(480, 480);
			form.Controls.AddRange(new Control[] {pie, bar, line, dates});
			Application.Run(form);
		}
	}
}
