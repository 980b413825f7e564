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
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		internal static bool HasColor(Bitmap bitmap, Color color)
		{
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
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] {new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)});
		}

		internal static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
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
			Assert.Throws<PieDataException>(() => pie.Data = null);
			Assert.Throws<PieDataException>(() => pie.Data = new double[] {1, -2});
			Assert.Throws<PieDataException>(() => pie.Data = new double[] {1, 2, 3});
			Assert.Throws<PieDataException>(() => pie.Labels = new[] {"a"});
			Assert.Equal(new double[] {1, 2}, pie.Data);
			Assert.Equal(new[] {"a", "b"}, pie.Labels);
			Assert.Throws<PieDataException>(() => new PieGraph(new double[] {-1}, new[] {"a"}, 240, 240));
		}

		[Fact]
		public void BarGraphRefusesMismatchedSeries()
		{
			BarGraph bar = new BarGraph(X, Y, 240, 240);
			Assert.Throws<IncompatibleDataException>(() => bar.YValues = new double[] {1, 2});
			Assert.Throws<IncompatibleDataException>(() => bar.XValues = null);
			Assert.Throws<IncompatibleDataException>(() => bar.CompareBars(new double[] {1}, "short"));
			Assert.Throws<IncompatibleDataException>(() => bar.CompareBars(null, "none"));
			Assert.Throws<IncompatibleDataException>(() => new BarGraph(240, 240).CompareBars(LastYear, "no main set"));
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
		}

		[Fact]
		public void TapOnABarSelectsItAndShowsItsValue()
		{
			BarGraph bar = new BarGraph(X, Y, 240, 240);
			bar.CompareBars(LastYear, "Last year");
			Assert.False(HasColor(Draw(bar), Color.Red));
			// Bar 3 starts at 30 + 4 + 3*36 = 142 and is 16 wide; its compare bar follows at 158.
			Tap(bar, 150, 205);
			Assert.True(Field<bool>(bar, "showBarValue"));
			Assert.Equal(41, Field<double>(bar, "selectedYValue"));
			Assert.True(HasColor(Draw(bar), Color.Red), "drop line of the selected bar");

			Tap(bar, 150, 205);
			Assert.False(Field<bool>(bar, "showBarValue"));

			Tap(bar, 166, 205);
			Assert.True(Field<bool>(bar, "showBarValue"));
			Assert.Equal(33, Field<double>(bar, "selectedYValue"));
			Assert.Equal(1, Field<int>(bar, "selectedCompareBar"));
			// The readout stands over the tapped compare bar, not over the main bar at 142.
			Assert.Equal(158, Field<double>(bar, "selectedBarXLocation"));
		}

		[Fact]
		public void BarGraphAxisReachesBelowTheLowestCompareValue()
		{
			BarGraph bar = new BarGraph(new double[] {1, 2, 3}, new double[] {10, 20, 30}, 240, 240);
			bar.CompareBars(new double[] {5, -5, 15}, "Last year");
			Draw(bar);
			Assert.Equal(-6, Field<double>(bar, "minY"), 6);
		}

		[Fact]
		public void LineGraphsPaintWithTheColoursSetAfterConstruction()
		{
			Control[] graphs = {new LineGraph(X, Y, 240, 240), new LineGraphForDateTime(Days(5), Y, 240, 240)};
			foreach(Control graph in graphs)
			{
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
				Draw(graph);
				int node = 3;
				Tap(graph, (int)Field<double[]>(graph, "xDeviceValues")[node], (int)Field<double[]>(graph, "yDeviceValues")[node]);
				Assert.True(Field<bool>(graph, "showNodeValue"), graph.GetType().Name);
				Assert.Equal(41, Field<double>(graph, "selectedYValue"));
				Assert.Equal(node, Field<int>(graph, "selectedNode"));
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
