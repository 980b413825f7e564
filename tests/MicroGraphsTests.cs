/*
 * xUnit tests for the four chart controls, driven through reflection. Draw renders a control to a
 * bitmap and HasColor scans it pixel by pixel. Tap calls the protected OnMouseUp, Field reads
 * private fields, and PaintsInTime runs a named paint handler on another thread with a ten-second
 * limit. The tests check that each chart draws its series in its colours and refuses mismatched
 * data while keeping the last valid set. They also check that taps select bars and nodes, that
 * axes reach every compare value, that a later size is used, and that painting ends when the plot
 * has no width.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelmeBex.MG;
using Xunit;

namespace Tests
{
	public class MicroGraphsTests
	{
		static readonly double[] X = {1, 2, 3, 4, 5};
		static readonly double[] Y = {12, 30, 22, 41, 35};
		static readonly double[] LastYear = {18, 25, 28, 33, 40};

		internal static Bitmap Draw(Control control)
		{
			// The bitmap matches the control's current size, and DrawToBitmap renders the control
			// without showing it on a form, so a size set later in a test is what gets drawn.
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		internal static bool HasColor(Bitmap bitmap, Color color)
		{
			// Returns at the first matching pixel; colours are compared as ARGB values because
			// Color equality also compares names, so a named colour would not equal the same
			// unnamed pixel colour.
			for(int x = 0; x < bitmap.Width; x++)
			{
				for(int y = 0; y < bitmap.Height; y++)
				{
					if(bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
				}
			}
			return false;
		}

		// Raises MouseUp as a stylus tap does, so the control's own handler runs.
		static void Tap(Control control, int x, int y)
		{
			// OnMouseUp is protected, so it is found on Control by reflection; the event carries
			// the left button, one click and no wheel delta.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] {new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)});
		}

		internal static T Field<T>(object target, string name)
		{
			// The field is looked up on the runtime type only, so a private field declared in a
			// base class would not be found and GetValue would fail on null.
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		// Runs the control's own paint handler on another thread and tells whether it ended in time.
		static bool PaintsInTime(Control control, string handler)
		{
			MethodInfo paint = control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			// Wait returns false after ten seconds if painting has not ended, and the task keeps
			// running; an exception inside the handler makes Wait throw instead.
			return System.Threading.Tasks.Task.Run(() =>
			{
				using(Bitmap bitmap = new Bitmap(240, 240))
				using(Graphics g = Graphics.FromImage(bitmap))
				{
					paint.Invoke(control, new object[] {control, new PaintEventArgs(g, new Rectangle(0, 0, 240, 240))});
				}
			}).Wait(10000);
		}

		static DateTime[] Days(int count)
		{
			DateTime[] days = new DateTime[count];
			for(int i = 0; i < count; i++) days[i] = new DateTime(2024, 1, 1).AddDays(i);
			return days;
		}

		[Fact]
		public void EachChartDrawsItsData()
		{
			Bitmap pie = Draw(new PieGraph(new double[] {40, 25, 20, 15}, new[] {"N", "E", "S", "W"}, 240, 240));
			foreach(Color slice in new[] {Color.Red, Color.DarkKhaki, Color.Aqua, Color.DarkBlue})
			{
				Assert.True(HasColor(pie, slice), "pie slice " + slice.Name);
			}

			BarGraph bar = new BarGraph(X, Y, 240, 240);
			bar.CompareBars(LastYear, "Last year");
			bar.addTargetLineAt(30);
			Bitmap bars = Draw(bar);
			Assert.True(HasColor(bars, Color.BurlyWood), "main bars");
			Assert.True(HasColor(bars, Color.Chocolate), "compare bars");
			Assert.True(HasColor(bars, Color.DarkViolet), "target line");

			LineGraph line = new LineGraph(X, Y, 240, 240);
			line.CompareLines(LastYear, "Last year");
			line.addTargetLineAt(30);
			Bitmap lines = Draw(line);
			Assert.True(HasColor(lines, Color.Red), "nodes");
			Assert.True(HasColor(lines, Color.Coral), "compare line");
			Assert.True(HasColor(lines, Color.DarkViolet), "target line");

			Assert.True(HasColor(Draw(new LineGraphForDateTime(Days(5), Y, 240, 240)), Color.Red), "date nodes");
		}

		[Fact]
		public void PieGraphRefusesBadDataAndKeepsTheLastValid()
		{
			PieGraph pie = new PieGraph(new double[] {1, 2}, new[] {"a", "b"}, 240, 240);
			// A negative value and a count that differs from the labels are both refused, as is a
			// label array of the wrong length.
			Assert.Throws<PieDataException>(() => pie.Data = new double[] {1, -2});
			Assert.Throws<PieDataException>(() => pie.Data = new double[] {1, 2, 3});
			Assert.Throws<PieDataException>(() => pie.Labels = new[] {"a"});
			// Each refused set left the previous arrays in place.
			Assert.Equal(new double[] {1, 2}, pie.Data);
			Assert.Equal(new[] {"a", "b"}, pie.Labels);
			Assert.Throws<PieDataException>(() => new PieGraph(new double[] {-1}, new[] {"a"}, 240, 240));

			// Clearing Data lets the slice count change.
			pie.Data = null;
			// With Data cleared, labels of a new length are accepted, and data matching them can
			// follow.
			pie.Labels = new[] {"a", "b", "c"};
			pie.Data = new double[] {1, 2, 3};
			Assert.Equal(3, pie.Labels.Length);
		}

		[Fact]
		public void BarGraphRefusesMismatchedSeries()
		{
			BarGraph bar = new BarGraph(X, Y, 240, 240);
			Assert.Throws<IncompatibleDataException>(() => bar.YValues = new double[] {1, 2});
			// Null is refused like a length mismatch, and so is a compare series on a chart
			// without main data.
			Assert.Throws<IncompatibleDataException>(() => bar.XValues = null);
			Assert.Throws<IncompatibleDataException>(() => bar.CompareBars(new double[] {1}, "short"));
			Assert.Throws<IncompatibleDataException>(() => bar.CompareBars(null, "none"));
			Assert.Throws<IncompatibleDataException>(() => new BarGraph(240, 240).CompareBars(LastYear, "no main set"));
			// The same array objects are still held, so the setters keep references rather than
			// copies.
			Assert.Same(Y, bar.YValues);
			Assert.Same(X, bar.XValues);
		}

		[Fact]
		public void LineGraphsRefuseMismatchedSeries()
		{
			LineGraph line = new LineGraph(X, Y, 240, 240);
			Assert.Throws<IncompatibleDataException>(() => line.YValues = new double[] {1, 2});
			Assert.Throws<IncompatibleDataException>(() => line.XValues = new double[0]);
			Assert.Throws<IncompatibleDataException>(() => line.CompareLines(new double[] {1}, "short"));
			Assert.Throws<IncompatibleDataException>(() => new LineGraph(X, new double[] {1}, 240, 240));
			Assert.Same(Y, line.YValues);
			Assert.Same(X, line.XValues);

			LineGraphForDateTime dates = new LineGraphForDateTime(Days(5), Y, 240, 240);
			Assert.Throws<IncompatibleDataException>(() => dates.YValues = new double[] {1, 2});
			Assert.Throws<IncompatibleDataException>(() => dates.XValuesInDateTime = Days(2));
			Assert.Throws<IncompatibleDataException>(() => dates.CompareLines(null, "none"));
			Assert.Same(Y, dates.YValues);
			Assert.Throws<IncompatibleDataException>(() => new LineGraphForDateTime(Days(5), new double[] {1, 2}, 240, 240));
		}

		[Fact]
		public void TapOnABarSelectsItAndShowsItsValue()
		{
			BarGraph bar = new BarGraph(X, Y, 240, 240);
			bar.CompareBars(LastYear, null);
			// Red is the colour of the selection drop line, so it must be absent before any tap.
			Assert.False(HasColor(Draw(bar), Color.Red));
			// Bar 3 starts at 30 + 4 + 3*36 = 142 and is 16 wide; its compare bar follows at 158.
			Tap(bar, 150, 205);
			Assert.True(Field<bool>(bar, "showBarValue"));
			Assert.Equal(41, Field<double>(bar, "selectedYValue"));
			Assert.True(HasColor(Draw(bar), Color.Red), "drop line of the selected bar");

			// A second tap on the same bar clears the selection again.
			Tap(bar, 150, 205);
			Assert.False(Field<bool>(bar, "showBarValue"));

			// x 166 falls in the compare bar of bar 3, from 158 to 174, so the value is
			// LastYear[3], 33.
			Tap(bar, 166, 205);
			Assert.True(Field<bool>(bar, "showBarValue"));
			Assert.Equal(33, Field<double>(bar, "selectedYValue"));
			Assert.Equal(1, Field<int>(bar, "selectedCompareBar"));
			// The readout stands over the tapped compare bar, not over the main bar at 142.
			Assert.Equal(158, Field<double>(bar, "selectedBarXLocation"));
			Draw(bar);
		}

		[Fact]
		public void AxesReachEveryCompareValue()
		{
			double[] main = {10, 20, 30};
			// The compare series reaches -5, below every main value, so the y axis must extend
			// beyond the main data to include it.
			double[] compare = {5, -5, 15};
			BarGraph bar = new BarGraph(new double[] {1, 2, 3}, main, 240, 240);
			bar.CompareBars(compare, "Last year");
			LineGraph line = new LineGraph(new double[] {1, 2, 3}, main, 240, 240);
			line.CompareLines(compare, "Last year");
			LineGraphForDateTime dates = new LineGraphForDateTime(Days(3), main, 240, 240);
			dates.CompareLines(compare, "Last year");
			foreach(Control graph in new Control[] {bar, line, dates})
			{
				Draw(graph);
				// minY sits one unit below the lowest compare value; the loop then checks that
				// each compare value, shifted by 6 and divided by the scaling ratio, lands inside
				// the plot, so -5 gives 1 / yScalingRatio.
				Assert.Equal(-6, Field<double>(graph, "minY"), 6);
				foreach(double value in compare)
				{
					// Pixels above the bottom of the 180-pixel plot.
					Assert.InRange((value + 6) / Field<double>(graph, "yScalingRatio"), 0, 180);
				}
			}
		}

		[Fact]
		public void ChartsPaintBeforeTheirDataAndFollowTheSizeGivenLater()
		{
			PieGraph pie = new PieGraph();
			BarGraph bar = new BarGraph();
			LineGraph line = new LineGraph();
			// The date chart is built at 100 by 100 with data and the others empty, and all are
			// resized to 240 before their first paint.
			Control[] graphs = {pie, bar, line, new LineGraphForDateTime(Days(5), Y, 100, 100)};
			foreach(Control graph in graphs)
			{
				graph.Size = new Size(240, 240);
				Draw(graph);
			}
			// Data arrives only after the first paint, so the later paint must use both the new
			// data and the new size.
			pie.Data = new double[] {1, 2};
			pie.Labels = new[] {"a", "b"};
			bar.XValues = line.XValues = X;
			bar.YValues = line.YValues = Y;
			foreach(Control graph in graphs)
			{
				// (235, 120) lies in the right margin, outside each chart's first size.
				Color background = (Color)graph.GetType().GetProperty("BackgroundColor").GetValue(graph);
				Assert.Equal(background.ToArgb(), Draw(graph).GetPixel(235, 120).ToArgb());
			}
		}

		[Fact]
		public void LineGraphsFinishPaintingATooNarrowPlot()
		{
			// At 60 pixels wide the plot has no width left between its 30-pixel insets.
			Assert.True(PaintsInTime(new LineGraph(X, Y, 60, 240), "PaintLineGraph"));
			Assert.True(PaintsInTime(new LineGraphForDateTime(Days(5), Y, 60, 240), "PaintLineGraph"));
		}

		[Fact]
		public void LineGraphsPaintWithTheColoursSetAfterConstruction()
		{
			Control[] graphs = {new LineGraph(X, Y, 240, 240), new LineGraphForDateTime(Days(5), Y, 240, 240)};
			foreach(Control graph in graphs)
			{
				// The colours are set after construction, so the paint must read the current
				// property values.
				graph.GetType().GetProperty("BackgroundColor").SetValue(graph, Color.Yellow);
				graph.GetType().GetProperty("GraphBgColor").SetValue(graph, Color.Pink);
				Bitmap bitmap = Draw(graph);
				Assert.True(HasColor(bitmap, Color.Yellow), graph.GetType().Name + " background");
				Assert.True(HasColor(bitmap, Color.Pink), graph.GetType().Name + " graph background");
			}
		}

		[Fact]
		public void TapOnANodeSelectsItAndShowsItsValue()
		{
			Control[] graphs = {new LineGraph(X, Y, 240, 240), new LineGraphForDateTime(Days(5), Y, 240, 240)};
			foreach(Control graph in graphs)
			{
				// CompareLines is called by name so that one loop serves both chart classes; a
				// null description is allowed here.
				graph.GetType().GetMethod("CompareLines").Invoke(graph, new object[] {LastYear, null});
				// Drawn first so that the device coordinates read next match a paint at this size.
				Draw(graph);
				int node = 3;
				Tap(graph, (int)Field<double[]>(graph, "xDeviceValues")[node], (int)Field<double[]>(graph, "yDeviceValues")[node]);
				Assert.True(Field<bool>(graph, "showNodeValue"), graph.GetType().Name);
				Assert.Equal(41, Field<double>(graph, "selectedYValue"));
				Assert.Equal(node, Field<int>(graph, "selectedNode"));

				// The node of a compare line without a description shows its value too.
				double y = 240 - 30 - (LastYear[node] - Field<double>(graph, "minY")) / Field<double>(graph, "yScalingRatio");
				Tap(graph, (int)Field<double[]>(graph, "xDeviceValues")[node], (int)y);
				// selectedLine 1 means the tap picked the compare line, not the main one.
				Assert.Equal(1, Field<int>(graph, "selectedLine"));
				Draw(graph);
			}
		}

		[Fact]
		public void TapsOnTheEdgesToggleFeaturesAndAreIgnoredWhileEventsAreOff()
		{
			BarGraph bar = new BarGraph(X, Y, 240, 240);
			Draw(bar);
			// The x axis runs along y = 30 + 180 = 210.
			Tap(bar, 100, 210);
			Assert.False(bar.XAxisOn);
			// With events off, neither the axis tap nor the bar tap at x 150 changes anything.
			bar.EventsEnabled = false;
			Tap(bar, 100, 210);
			Tap(bar, 150, 205);
			Assert.False(bar.XAxisOn);
			Assert.False(Field<bool>(bar, "showBarValue"));
		}

		[Fact]
		public void TapOutsideThePieCyclesValuesPercentagesAndBoth()
		{
			PieGraph pie = new PieGraph(new double[] {40, 25, 20, 15}, new[] {"N", "E", "S", "W"}, 240, 240);
			Draw(pie);
			// Each tap outside the circle advances one step: percentages only, then both, then
			// values only.
			bool[][] expected = {new[] {false, true}, new[] {true, true}, new[] {true, false}};
			foreach(bool[] valuesAndPercentage in expected)
			{
				// (35,35) lies in the plot but 120 pixels from the centre, outside the 72-pixel radius.
				Tap(pie, 35, 35);
				Assert.Equal(valuesAndPercentage[0], Field<bool>(pie, "showValues"));
				Assert.Equal(valuesAndPercentage[1], Field<bool>(pie, "showPercentage"));
			}
		}
	}
}
