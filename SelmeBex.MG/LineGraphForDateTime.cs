/*
 * Draws a Windows Forms line graph whose x values are dates, stored as tick counts in doubles, and
 * handles taps that toggle parts of the chart or select a node. A paint pass computes the plot
 * area, draws the background, border, grid, axes and labels, then drawLineGraph scales the main
 * line, the compared lines and the target lines to pixels. The pixel coordinates, minimum and
 * scaling ratio that the paint pass computes are kept in fields, so StylusTap can hit-test against
 * the last drawn frame. Data must be set before the first paint, because painting throws
 * IncompatibleDataException when either value array is null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelmeBex.MG
{
	/// <summary>
	/// Summary description for LineGraphForDateTime.
	/// </summary>
	public class LineGraphForDateTime : System.Windows.Forms.Control
	{
		#region Member Variables
		
		/// <summary>
		/// Text for the axis labels and the title; they are drawn only while the matching xLabelOn,
		/// yLabelOn and titleOn flags are set.
		/// </summary>
		private string xLabel = "XLabel";
		private string yLabel = "YLabel";
		private string title = "Title";
		/// <summary>
		/// Format strings passed to DateTime.ToString for the x-axis ticks and for the selected
		/// node's value; a format that raises FormatException is replaced by "G".
		/// </summary>
		private string dateTimeFormatStringForxValues = "G";
		private string dateTimeFormatStringForNodalValues = "G";
			
		/// <summary>
		/// X values hold DateTime.Ticks as doubles, and each one pairs with yValues at the same
		/// index.
		/// </summary>
		private double[] xValues;
		private double[] yValues;
		/// <summary>
		/// Pixel positions of the main line's nodes, rebuilt on every paint; StylusTap reads them
		/// to find which node was tapped.
		/// </summary>
		private double[] xDeviceValues;
		private double[] yDeviceValues;
		/// <summary>
		/// Data and pixel coordinates of the selected node, captured at tap time and drawn by the
		/// next paint while showNodeValue is set.
		/// </summary>
		private double selectedXValue;
		private double selectedYValue;
		/// <summary>
		/// Data units per pixel, (max - min) / plot size, computed in drawLineGraph; dividing by
		/// them maps data to pixels.
		/// </summary>
		private double xScalingRatio;
		private double yScalingRatio;
		/// <summary>
		/// Padded minima from the last paint; StylusTap uses minY with yScalingRatio to rebuild
		/// compared-line node positions.
		/// </summary>
		private double minX;
		private double minY;
		
		/// <summary>
		/// Zero selects the main line; k selects the k-th compared line, counted from 1, which is
		/// why the description is read at index k - 1.
		/// </summary>
		private int selectedLine = 0;
		private int selectedXDeviceValue;
		private int selectedYDeviceValue;
		/// <summary>
		/// Number of x divisions; both grid spacings and the y-label step are graphWidth / xGrid.
		/// </summary>
		private int xGrid = 5;
		/// <summary>
		/// Margin in pixels between the control edge and the plot area on every side.
		/// </summary>
		private int insets;
		private int precision = 2;
		/// <summary>
		/// Offsets that move the plot area within the control; the XShift and YShift setters clamp
		/// them to plus or minus insets.
		/// </summary>
		private int xShift;
		private int yShift;
		/// <summary>
		/// Copies of Width and Height used for painting, clipping and the Insets limit.
		/// </summary>
		private int width;
		private int height;
		/// <summary>
		/// Size of the plot area, recomputed on each paint as the control size minus both insets.
		/// </summary>
		private int graphWidth;
		private int graphHeight;
		/// <summary>
		/// Radius in pixels of each node circle; hit-testing widens it by 2 pixels on each side.
		/// </summary>
		private int nodeSize = 2;
		private int selectedNode = 0;
		private int titleFontSize = 12;
		private int labelsFontSize = 10;
		private int valuesFontSize = 8;
		private int eventsButtonSize = 6;
		
		private bool borderOn = true;
		private bool xAxisOn = true;
		private bool yAxisOn = true;
		private bool titleOn = true;
		private bool xGridOn = true;
		private bool yGridOn = true;
		private bool showNodeValue = false;
		private bool showXDropLineForTheSelectedNode = true;
		private bool showYDropLineForTheSelectedNode = true;
		private bool nodesOn = true;
		private bool yLabelOn = true;
		private bool xLabelOn = true;
		private bool targetLinesOn = true;
		private bool eventsEnabled = true;
		private bool showLabelForTheSelectedLine = true;
		private bool highLightMainLine = true;
		
		private System.Drawing.Color borderColor = System.Drawing.Color.CornflowerBlue;
		private System.Drawing.Color axesColor = System.Drawing.Color.Black;
		private System.Drawing.Color xGridColor = System.Drawing.Color.CornflowerBlue;
		private System.Drawing.Color yGridColor = System.Drawing.Color.CornflowerBlue;
		private System.Drawing.Color graphBgColor = System.Drawing.Color.Honeydew;
		private System.Drawing.Color lineColor = System.Drawing.Color.Black;
		private System.Drawing.Color backgroundColor = System.Drawing.Color.CornflowerBlue;
		private System.Drawing.Color dropLinesColor = Color.Firebrick;
		private System.Drawing.Color nodeColor = System.Drawing.Color.Red;
		private System.Drawing.Color targetLinesColor = System.Drawing.Color.DarkViolet;
		
		private System.Drawing.Pen pen;
		private System.Drawing.SolidBrush backgroundBrush;
		private System.Drawing.SolidBrush nodeBrush;
		private System.Drawing.SolidBrush graphBgBrush;
		private System.Drawing.SolidBrush textBrush;
		private System.Drawing.SolidBrush nodalValuesBrush;
		
		private System.Drawing.Font labelFont;
		private System.Drawing.Font titleFont;
		private System.Drawing.Font valuesFont;
		private System.Drawing.Font nodalValuesFont;
		
		/// <summary>
		/// Y values of horizontal target lines, kept as boxed doubles.
		/// </summary>
		private ArrayList targetLineValues;
		
		string mainLineLabel="";
		
		/// <summary>
		/// Parallel lists: entry i of compareLines is a y array the length of xValues, and entry i
		/// of compareLineDescription is its label.
		/// </summary>
		private ArrayList compareLineDescription;
		private ArrayList compareLines;
		/// <summary>
		/// Colors picked by compared-line number modulo the array length.
		/// </summary>
		private System.Drawing.Color[] compareLineColors;
		#endregion
		#region	Constructors Destructors and Component Designer code
		/// <summary>
		/// Builds the shared drawing objects and hooks Paint and MouseUp; the public constructors
		/// chain through this one so every instance has its pens, brushes, fonts and lists before
		/// data is set.
		/// </summary>
		private LineGraphForDateTime()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			
			// Kept as fields for painting and clipping; OnResize keeps them at the live Width and
			// Height.
			width = Width;
			height = Height;

			Paint += new System.Windows.Forms.PaintEventHandler(PaintLineGraph);
		
			MouseUp += new MouseEventHandler(StylusTap);

			insets = 30;

			xShift = 0;
			yShift = 0;
			
			pen = new Pen(Color.Black);
			labelFont = new Font("Arial",labelsFontSize,FontStyle.Regular);
			titleFont = new Font("Arial",titleFontSize,FontStyle.Bold);
			valuesFont = new Font("Arial",valuesFontSize,FontStyle.Regular);
			nodalValuesFont = new Font("Arial",labelsFontSize,FontStyle.Bold);
			textBrush = new SolidBrush(Color.Black);
			backgroundBrush = new SolidBrush(backgroundColor);
			graphBgBrush = new SolidBrush(graphBgColor);
			nodeBrush = new SolidBrush(nodeColor);
			nodalValuesBrush = new SolidBrush(Color.DarkBlue);

			targetLineValues = new ArrayList();

			compareLines = new ArrayList();
			compareLineDescription = new ArrayList();
			// Ten colors; the drawing code reads them with a modulo on the line count, so more
			// than ten compared lines reuse colors.
			compareLineColors = new Color[10];
			compareLineColors[0]=Color.Blue;
			compareLineColors[1]=Color.Coral;
			compareLineColors[2]=Color.Crimson;
			compareLineColors[3]=Color.IndianRed;
			compareLineColors[4]=Color.Coral;
			compareLineColors[5]=Color.Crimson;
			compareLineColors[6]=Color.DarkOliveGreen;
			compareLineColors[7]=Color.Chocolate;
			compareLineColors[8]=Color.Coral;
			compareLineColors[9]=Color.DarkCyan;
		}
		/// <summary>
		/// Sets both the control size and the cached width and height, because painting reads the
		/// cached fields.
		/// </summary>
		private LineGraphForDateTime(int width,int height):this()
		{
			this.Width = width; 
			this.Height = height;
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// uses Ticks to Represent the time..use this constructor when you have the
		/// date time representation
		/// </summary>
		/// <param name="xValuesInDateTime"></param>
		/// <param name="yValues"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public LineGraphForDateTime(DateTime[] xValuesInDateTime,double[] yValues,int width,int height):this(width,height)
		{
			// YValues is assigned while xValues is still null, so its setter only rejects null;
			// the length check below compares the two arrays afterwards.
			YValues = yValues;

			xValues = new double[xValuesInDateTime.Length];
			for(int i=0;i<xValuesInDateTime.Length;i++)
			{
				// Ticks give a double per date, so dates can be scaled linearly like any number
				// and turned back with new DateTime((long)value).
				xValues[i] = xValuesInDateTime[i].Ticks;
			}
			if (xValues.Length != yValues.Length)
				throw new IncompatibleDataException(xValues,yValues);
		}
		/// <summary>
		/// date time format strings. If you do not supply this then G is assumed
		/// </summary>
		/// <param name="xValuesInDateTime"></param>
		/// <param name="yValues"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="dateTimeFormatStringForxValues"></param>
		/// <param name="dateTimeFormatStringForNodalValues"></param>
		public LineGraphForDateTime(DateTime[] xValuesInDateTime,double[] yValues,int width,int height,
			string dateTimeFormatStringForxValues,string dateTimeFormatStringForNodalValues):this(xValuesInDateTime,yValues,width,height)
		{
			// Each format is tried on the current time; a FormatException swaps in "G" before the
			// fields are assigned.
			DateTime dt = DateTime.Now;
			try
			{
				dt.ToString(dateTimeFormatStringForNodalValues);
			}
			catch(FormatException)
			{
				dateTimeFormatStringForNodalValues="G";
			}
			try
			{
				dt.ToString(dateTimeFormatStringForxValues);
			}
			catch(FormatException)
			{
				dateTimeFormatStringForxValues="G";
			}
			this.dateTimeFormatStringForxValues = dateTimeFormatStringForxValues;
			this.dateTimeFormatStringForNodalValues = dateTimeFormatStringForNodalValues;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the pen, brushes and fonts held in the fields at this moment, then lets the
			// base control dispose its own resources.
			if (disposing)
			{
				pen.Dispose();
				backgroundBrush.Dispose();
				nodeBrush.Dispose();
				graphBgBrush.Dispose();
				textBrush.Dispose();
				nodalValuesBrush.Dispose();
				labelFont.Dispose();
				titleFont.Dispose();
				valuesFont.Dispose();
				nodalValuesFont.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Keeps the cached width and height equal to the live size, so the next paint and the
		/// Insets setter use the new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			width = Width;
			height = Height;
		}
		private void InitializeComponent()
		{
		}
		#endregion

		#region Direct Drawing
		
		/// <summary>
		/// Draws with the shared pen and puts its previous color back, so later drawing is not
		/// affected by the border color.
		/// </summary>
		private void drawBorder(Graphics g,int x,int y,int w,int h)
		{
			Color prevColor = pen.Color;
			pen.Color = borderColor;
			g.DrawRectangle(pen,x,y,w,h);
			pen.Color = prevColor;
		}
		/// <summary>
		/// Vertical and horizontal grid lines share one pixel step, graphWidth / xGrid, so the
		/// cells are square. For example, graphWidth 240, xGrid 5 gives 48; with graphHeight 140
		/// the horizontal lines sit 0, 48 and 96 pixels above the bottom edge.
		/// </summary>
		private void drawGrid(Graphics g)
		{
			int spacing,i,j;
			// The cast truncates, so a plot narrower than xGrid pixels gives a spacing of 0 and
			// the method returns without drawing.
			spacing = (int) ((double) graphWidth/xGrid);
			// A zero or negative step would never reach the end of the loops below.
			if (spacing <= 0)
				return;
			// height - (insets - yShift) equals insets + yShift + graphHeight, the bottom edge of
			// the plot area, so i = 0 draws along the x axis.
			int ygrid = spacing;
			if (xGridOn)
			{
				Color prevColor = pen.Color;
				pen.Color = xGridColor;
				for(i=0;i*ygrid<graphHeight;i++)
				{
					g.DrawLine(pen,
						insets+xShift,
						height-(insets-yShift+i*ygrid),
						graphWidth+insets+xShift,
						height-(insets-yShift+i*ygrid));
				}
				pen.Color = prevColor;
			}
			if (yGridOn)
			{
				Color prevColor = pen.Color;
				pen.Color = yGridColor;
				for(j=0;j*spacing<graphWidth;j++)
				{
					g.DrawLine(pen,
						insets+xShift+j*spacing,
						insets+yShift+graphHeight,
						insets+xShift+j*spacing,
						insets+yShift);
				}
				pen.Color = prevColor;
			}
		}
		
		/// <summary>
		/// Paint handler that draws back to front: control background, plot background, border,
		/// grid, axes, text, then the lines on top, so later layers cover earlier ones.
		/// </summary>
		private void PaintLineGraph(object sender,System.Windows.Forms.PaintEventArgs args)
		{
			Graphics g = args.Graphics;
			if (args == null || g == null)
			{
				MessageBox.Show("Could not draw the LineGraph", "MicroGraphs");
				return;
			}

			// Painting needs both arrays; drawLineGraph reads element 0 of each.
			if (xValues == null || yValues == null)
				throw new IncompatibleDataException(xValues, yValues);

			//<clipping>
			using (Region clip = new Region(new Rectangle(0,0,width,height)))
			g.Clip = clip;
			// The whole control is filled with the background brush, which also gives the events
			// button its color while events are enabled.
			g.FillRectangle(backgroundBrush,0,0,width,height);
			//<clipping>
			graphWidth = width - 2*insets;
			// Sizes are refreshed before drawGrid, drawLineGraph and later taps read them. For
			// example, a 300 by 200 control with insets 30 gives a 240 by 140 plot area.
			graphHeight = height - 2* insets;
			g.FillRectangle(graphBgBrush,
				insets+xShift,insets+yShift,			// top left
				graphWidth,						// width
				graphHeight);					// height

			if (borderOn)
				drawBorder(g,insets+xShift,insets+yShift,graphWidth,graphHeight);
			if (xGridOn || yGridOn)
				drawGrid(g);
			if (xAxisOn)
			{
				// bottom line
				Color prevColor = pen.Color;
				// Each axis is drawn twice, one pixel apart, so it is two pixels thick.
				pen.Color = axesColor;
				g.DrawLine(pen,
					insets+xShift,insets+yShift+graphHeight,insets+xShift+graphWidth,insets+yShift+graphHeight);
				// again just to make x axis darker
				g.DrawLine(pen,
					insets+xShift,insets+yShift+graphHeight+1,insets+xShift+graphWidth,insets+yShift+graphHeight+1);
				pen.Color = prevColor;
			}
			if (yAxisOn)
			{
				// left line
				Color prevColor = pen.Color;
				pen.Color = axesColor;
				g.DrawLine(pen,
					insets+xShift,insets+yShift+graphHeight,insets+xShift,insets+yShift);
				// again just to make y axis darker
				g.DrawLine(pen,
					insets+xShift-1,insets+yShift+graphHeight,insets+xShift-1,insets+yShift);
				pen.Color = prevColor;
			}

			// The title starts at the horizontal middle of the plot area, so its left edge, not
			// its center, is at the midpoint.
			if (titleOn)
				g.DrawString(title,titleFont,textBrush,
					insets+xShift+graphWidth/2,yShift+2);

			if (xLabelOn)
				g.DrawString(xLabel,labelFont,textBrush,
					insets+xShift + 4,graphHeight + insets+yShift + labelsFontSize + 2);

			if (yLabelOn)
				g.DrawString(yLabel,labelFont,textBrush,
					xShift + 4,yShift + 4);

			//drawing the line-graph
			drawLineGraph(g);
		}

		/// <summary>
		/// Flag read on the next paint; setting it does not repaint.
		/// </summary>
		public bool BorderOn
		{
			set{	borderOn = value;}
			get{	return borderOn; }
		}

		/// <summary>
		/// Zero or negative values become 5, so the divisions by xGrid in drawGrid and
		/// drawLineGraph never divide by zero.
		/// </summary>
		public int XGrid
		{
			set{	
				if (value <= 0)
					value = 5;
	
				xGrid = value;
			}
			get{	return xGrid;	}
		}
		/// <summary>
		/// Clamps to the range from -insets to insets. For example, with insets 30, 45 becomes 30,
		/// -50 becomes -30 and 10 stays 10.
		/// </summary>
		public int XShift
		{
			set{ 
				if (value < insets && value > -1*insets)
					xShift = value;
				else
					if (value >= insets)
						xShift = insets;
					else
						if (value <= -1*insets)
							xShift = 0 - insets;
			}
			get{	return xShift; 	}
		}
		/// <summary>
		/// Same clamp as XShift, written as a separate if followed by an if-else chain; a value
		/// inside the range matches only the first test.
		/// </summary>
		public int YShift 
		{
			set{	
				if (value < insets && value > -1*insets)
					yShift = value;
				if (value >= insets)
					yShift = insets;
				else
					if (value <= -1*insets)
						yShift = 0 - insets;
			}
			get{ return yShift;	}
		}
		
		public string Title
		{
			set { title = value;	}
			get { return title; 	}
		}
		
		/// <summary>
		/// Linear scan that starts at element 0, so the array needs at least one element; an empty
		/// one raises IndexOutOfRangeException.
		/// </summary>
		private double getMaxValue(double[] array)
		{
			double max;
			max = array[0];
			foreach(double d in array)
			{
				if (d > max)
					max = d;
			}
			return max;
		}
		/// <summary>
		/// Finds the data range over the main line and every compared line, pads it, converts data
		/// to pixels, then draws target lines, compared lines, the main line, axis values, the
		/// selected node's value and the events button, in that order.
		/// </summary>
		private void drawLineGraph(Graphics g)
		{
			//Finding the Max and Min of X and Y
			double maxX = getMaxValue(xValues),maxY = getMaxValue(yValues);
			// The top of the y range covers the compared lines as well as the main line, so no
			// line is drawn above the plot area.
			double overallMaxY = maxY;
			double tempMaxY = maxY;
			foreach(double[] d in compareLines)
			{
				tempMaxY = getMaxValue(d);
				overallMaxY = (tempMaxY>overallMaxY)?tempMaxY:overallMaxY;
			}

			// Pads the top of all lines by 20% in the direction away from zero. For example, a
			// max of 50 becomes 60, and a max of -50 becomes -40.
			maxY = overallMaxY;
			// Pads the top by 20% away from zero; a maximum of exactly zero is left for the checks
			// below.
			if (overallMaxY > 0)
				maxY = overallMaxY * 1.2;
			else
				if (overallMaxY < 0)
					maxY = overallMaxY * 0.8;

			// The minimum is padded the other way, toward zero for positive values. For example,
			// 10 becomes 8 and -10 becomes -12.
			minX = getMinValue(xValues);
			minY = getMinValue(yValues);
			
			{
				double tempMinY = minY;
				foreach(double[] d in compareLines)
				{
					tempMinY = getMinValue(d);
					minY = (tempMinY<minY)?tempMinY:minY;
				}
			}

			if (minY > 0)
				minY *= 0.8;
			else
				if (minY < 0)
					minY *= 1.2;

			// A bound still at zero is set to 20% of the span. For example, maxY 60 and minY 0
			// give minY -12; minY -60 and maxY 0 give maxY 12.
			if (minY == 0)
				minY =  -(maxY - minY)*0.2 ;
			if (maxY == 0)
				maxY = (maxY - minY)*0.2 ;

			if (minY == 0 && maxY == 0)
			{
				minY = -2;maxY = 2;
			}

			//<bug name="zero-graph">
			if (maxX - minX == 0)
			{
				// With a single distinct x value the span is zero and the x scaling ratio would be
				// zero, so the range is widened around it.
				if (minX > 0)
				{
					maxX = maxX*1.2;
					minX = minX*0.8;
				}
				if (minX < 0)
				{
					maxX = maxX*0.8;
					minX = minX*1.2;
				}
				if (minX == 0)
				{
					maxX = 2; minX = -2;
				}
			}
			//</bug>
			xScalingRatio = (maxX - minX)/graphWidth;
			yScalingRatio = (maxY - minY)/graphHeight;
			// Arrays are rebuilt on each paint so their lengths follow the current xValues.
			xDeviceValues = new double[xValues.Length];
			yDeviceValues = new double[yValues.Length];
			for(int i=0;i<xDeviceValues.Length;i++)
			{
				xDeviceValues[i] = (xValues[i] - minX)/xScalingRatio;
				yDeviceValues[i] = (yValues[i] - minY)/yScalingRatio;

				//shift these values bu the insets so that they are drawn on the
				// right spot
				xDeviceValues[i] = xDeviceValues[i] + insets+xShift;
				// Screen y grows downward, so the pixel offset is subtracted from the bottom edge.
				// For example, height 200, insets 30, minY -12, maxY 60, graphHeight 140: y 24
				// maps to 70 pixels, giving 200 - 70 - 30 = 100.
				yDeviceValues[i] = height - yDeviceValues[i] - insets+yShift;
			}

			// Target lines outside the padded y range are skipped, so none is drawn outside the
			// plot area.
			foreach(double d in targetLineValues)
			{
				if (d >= minY && d <= maxY)
				{
					if(targetLinesOn)
					using (Pen targetPen = new Pen(targetLinesColor))
					g.DrawLine(targetPen,
						xShift + insets,
						(int)(height - insets+yShift - (d - minY)/yScalingRatio),
						xShift + insets + graphWidth,
						(int)(height - insets+yShift - (d - minY)/yScalingRatio));
				}
			}

			// Count starts at 1 for the first compared line, so that line takes
			// compareLineColors[1] and its nodes take compareLineColors[2].
			int count=0;					// keeping track of how many compared lines have been drawn

			foreach(double[] d in compareLines)
			{
				count++;
				Color prevColor = pen.Color;
				pen.Color = compareLineColors[count%compareLineColors.Length];
				double[] deviceValuesHolder  = new double[xDeviceValues.Length];
				// Only y is converted here; each compared line reuses the main line's x pixels,
				// which is why its length must match xValues.
				deviceValuesHolder[0] = (d[0] - minY)/yScalingRatio;
				deviceValuesHolder[0] = height - deviceValuesHolder[0] - insets+yShift;
				for(int i=1;i<xDeviceValues.Length;i++)
				{
					deviceValuesHolder[i] = d[i];
					deviceValuesHolder[i] = (deviceValuesHolder[i] - minY)/yScalingRatio;

					//shift these values bu the insets so that they are drawn on the
					// right spot
					deviceValuesHolder[i] = height - deviceValuesHolder[i] - insets+yShift;
					g.DrawLine(pen,
						(int)xDeviceValues[i-1],(int)deviceValuesHolder[i-1],
						(int)xDeviceValues[i],(int)deviceValuesHolder[i]);
				}
				pen.Color = prevColor;

				if (nodesOn)
				{
					nodeBrush.Color =
						compareLineColors[(count+1)%compareLineColors.Length];
					for(int i=0;i<xDeviceValues.Length;i++)
					{
						g.FillEllipse(nodeBrush,
							(int)xDeviceValues[i]-nodeSize,
							(int)deviceValuesHolder[i] - nodeSize,
							2*nodeSize,
							2*nodeSize);
					}
				}
			}

			// drawing the main line
			{
				// The main line is drawn after the compared lines so it stays on top where they
				// overlap.
				Color prevColor = pen.Color;
				pen.Color = lineColor;

				for(int i=0;i<xDeviceValues.Length-1;i++)
				{
					g.DrawLine(pen,
						(int)xDeviceValues[i],
						(int)yDeviceValues[i],
						(int)xDeviceValues[i+1],
						(int)yDeviceValues[i+1]);
					// A second copy one pixel higher makes the main line two pixels thick.
					if (highLightMainLine)
					{
						g.DrawLine(pen,
							(int)xDeviceValues[i],
							(int)yDeviceValues[i]-1,
							(int)xDeviceValues[i+1],
							(int)yDeviceValues[i+1]-1);
					}
				}
				pen.Color = prevColor;
				
				// drawing the nodes
				if(nodesOn)
				{
					nodeBrush.Color = nodeColor;
					for(int i=0;i<xDeviceValues.Length;i++)
					{
						g.FillEllipse(nodeBrush,
							(int)xDeviceValues[i]-nodeSize,
							(int)yDeviceValues[i] - nodeSize,
							2*nodeSize,
							2*nodeSize);
					}
				}
			}

			// x values
			{	
				// X ticks are spaced graphWidth / xGrid pixels apart and (maxX - minX) / xGrid
				// ticks apart in value, so every division gets a date label.
				double currentValue;
				double deltaX = (double)graphWidth/xGrid;
				double deltaVal = (maxX - minX)/xGrid;
				// Only even divisions get text. For example, xGrid 5 writes labels at divisions 0,
				// 2 and 4, so long date strings do not overlap.
				for(int i=0;i*deltaVal + minX <= maxX;i++)
				{
					currentValue = deltaVal*i + minX;
					//<ticks convertion>
					string t = (new DateTime((long)currentValue)).ToString(dateTimeFormatStringForxValues);
					//</ticks>
					if(i % 2 == 0)
						g.DrawString(t,valuesFont,textBrush,
							(float)deltaX*i+xShift+insets,
							insets+graphHeight+yShift);
				}
			}
			// target values if any
			if (targetLinesOn)
			{
				foreach(double d in targetLineValues)
				{
					if (d >= minY && d <= maxY)
					{
						// Each target value is written just right of the plot area, at the height
						// of its line.
						string t = LabelText.Cut(d,precision);
						g.DrawString(t,valuesFont,textBrush,
							insets+xShift+graphWidth+2,
							(int)(height - insets+yShift - (d - minY)/yScalingRatio));
					}
				}
			}
			// y values
			{
				double deltaVal;
				double currentValue;
				// The y-label step uses the same pixel spacing as the horizontal grid lines,
				// graphWidth / xGrid, so labels line up with them. The value step is that spacing
				// converted with (maxY - minY) / graphHeight.
				double deltaY = (double)graphWidth/xGrid;
				deltaVal = (maxY - minY) * deltaY/graphHeight;
				// The deltaVal > 0 guard stops the loop when the step is zero or negative, since i
				// * deltaVal would then never pass maxY.
				for(int i=0;deltaVal > 0 && i*deltaVal + minY <= maxY;i++)
				{
					currentValue = deltaVal*i + minY;
					string t = LabelText.Cut(currentValue,precision);
					// The text is shifted left by about three quarters of the font size per
					// character, so it ends near the y axis.
					g.DrawString(t,valuesFont,textBrush,
						(float)insets+ (float)xShift - (t.Length)*(valuesFont.Size)*3f/4f,
						height - insets+yShift - (float)deltaY*i - valuesFont.Size);
				}
			}

			//Show Node value
			if (nodesOn && showNodeValue)
			{
				// Label is the main line's label for selectedLine 0; otherwise it is the
				// description stored with the compared line.
				string label;
				if (selectedLine == 0)
					label = mainLineLabel;
				else
					label = Convert.ToString(compareLineDescription.ToArray()[selectedLine-1]);



				// Only the date form of the x value is shown.
				string s = "(" + (new DateTime((long)selectedXValue)).ToString(dateTimeFormatStringForNodalValues) + ",";
			
				// The y value is formatted with LabelText.Cut at the configured precision, and the
				// x ticks are turned back into a date.
				string t = LabelText.Cut(selectedYValue,precision);
				s = s + t + ")";
				if (showLabelForTheSelectedLine)
					g.DrawString(label,nodalValuesFont,nodalValuesBrush,
						(float)selectedXDeviceValue,
						selectedYDeviceValue - labelFont.Size*5);
				
				// If the value text would pass the right edge of the clip, it is moved left so its
				// right edge meets that edge.
				if (selectedXDeviceValue+g.MeasureString(s,nodalValuesFont).Width > g.ClipBounds.Right)
					g.DrawString(s,nodalValuesFont,nodalValuesBrush,
						g.ClipBounds.Right - g.MeasureString(s,nodalValuesFont).Width,
						selectedYDeviceValue - labelFont.Size*3);
				else				
				g.DrawString(s,nodalValuesFont,nodalValuesBrush,
					(float)selectedXDeviceValue,
					selectedYDeviceValue - labelFont.Size*3);


				Color prevColor = pen.Color;
				pen.Color = dropLinesColor;

				//drawing line to x
				if(showXDropLineForTheSelectedNode)
					g.DrawLine(pen,selectedXDeviceValue, selectedYDeviceValue,
						selectedXDeviceValue, insets+yShift+graphHeight);
				if(showYDropLineForTheSelectedNode)
					g.DrawLine(pen,selectedXDeviceValue,
						selectedYDeviceValue,insets+xShift,selectedYDeviceValue);
				pen.Color = prevColor;
			}

			//drawing Events Button
			if(eventsEnabled)
				g.FillEllipse(this.backgroundBrush,
					Width -eventsButtonSize - 1,
					Height - eventsButtonSize - 1,
					eventsButtonSize,
					eventsButtonSize);
			else
				g.FillEllipse(System.Drawing.Brushes.Red,
					Width -eventsButtonSize - 1,
					Height - eventsButtonSize - 1,
					eventsButtonSize,
					eventsButtonSize);
			// The outline is drawn in both states; the fill is the background color when events
			// are on and red when they are off, so the button shows the current state.
			g.DrawEllipse(Pens.Black,
				Width -eventsButtonSize - 1,
				Height - eventsButtonSize - 1,
				eventsButtonSize,
				eventsButtonSize);
		}
		
		private double getMinValue(double[] array)
		{
			double min;
			min = array[0];
			foreach(double d in array)
			{
				if (d < min)
					min = d;
			}
			return min;
		}
		//Event Handlers
		//--------------
		private void StylusTap(object sender, MouseEventArgs e)
		{
			// Checks tap zones in a fixed order and acts on the first match, ending with a
			// repaint: the events button, the four edges of the plot area, its four corners, then
			// main-line nodes and compared-line nodes.
			int x = e.X,y = e.Y;

			// events button
			if (x > Width -eventsButtonSize - 1 && y > Height - eventsButtonSize - 1)
			{
				// The events button is checked before eventsEnabled, so it can turn events back on
				// while every other zone is ignored.
				eventsEnabled = !eventsEnabled;
				if (eventsEnabled)
				{
					MessageBox.Show("Events are enabled","MicroGraphs");
					this.Refresh();
				}
				else
				{
					MessageBox.Show("Events are disabled","MicroGraphs");
					this.Refresh();
				}
				return;
			}

			// With events off, taps do nothing apart from the button above.
			if(!eventsEnabled)
				return;

			// underline xValues axis
			if(x > insets+xShift+4 && x < insets+xShift+graphWidth-4 &&
				y > insets+yShift+graphHeight-2 && y < insets+yShift+graphHeight+2)
			{
				// Edge bands are 4 pixels wide and stop 4 pixels short of each corner, so corner
				// taps reach the corner zones below; the bottom edge toggles the x axis, the left
				// edge the y axis, the right edge the x grid and the top edge the y grid.
				xAxisOn = !xAxisOn;
				this.Refresh();
				return;
			}
			//underline yValues axis
			if(x > insets+xShift-2 && x < insets+xShift+2 &&
				y > insets+yShift+4 && y < insets+yShift+graphHeight-4)
			{
				yAxisOn = !yAxisOn;
				this.Refresh();
				return;
			}
			//right xvalues axis
			if(x > insets+xShift+graphWidth-2 && x < insets+xShift+graphWidth+2 &&
				y > insets+yShift+4 && y < insets+yShift+graphHeight-4)
			{
				xGridOn = !xGridOn;
				this.Refresh();
				return;
			}
			// top yvalues axis
			if(x > insets+xShift+4 && x < insets+xShift+graphWidth-4 &&
				y > insets+yShift-2 && y < insets+yShift+2)
			{
				yGridOn = !yGridOn;
				this.Refresh();
				return;
			}

			//bottom right corner
			if(x > insets+xShift+graphWidth-4 && x < insets+xShift+graphWidth + 4 &&
				y > insets+yShift+graphHeight-4 && y < insets+yShift+graphHeight + 4)
			{
				xLabelOn = !xLabelOn;
				this.Refresh();
				return;
			}

			//top left corner
			if(x > insets+xShift-4 && x < insets+xShift+4 &&
				y > insets+yShift-4 && y < insets+yShift+4)
			{
				yLabelOn = !yLabelOn;
				this.Refresh();
				return;
			}
			
			//top right corner
			if(x > insets+xShift+graphWidth-4 && x < insets+xShift+graphWidth+4 &&
				y > insets+yShift-4 && y < insets+yShift+4)
			{
				titleOn = !titleOn;
				this.Refresh();
				return;
			}
			//bottom left corner
			if(x > insets+xShift-4 && x < insets+xShift+4 &&
				y > insets+yShift+graphHeight-4 && y < insets+yShift+graphHeight+4)
			{
				nodesOn = !nodesOn;
				this.Refresh();
				return;
			}

			// nodes, if any
			int nodeX,nodeY;
			// The device arrays exist only after a paint, so taps before the first paint skip the
			// main-line node check.
			if (xDeviceValues != null && yDeviceValues !=null)
			{
				for(int i=0;i<xDeviceValues.Length;i++)
				{
					//calculate position of the nodes
					nodeX = (int)xDeviceValues[i];
					// The hit box is nodeSize + 2 pixels on each side of the node, with strict
					// bounds. For example, nodeSize 2 accepts taps within 3 pixels.
					nodeY = (int)yDeviceValues[i];
					// determine whether the click has been on a node
					if (x > nodeX - nodeSize- 2 && x < nodeX + nodeSize + 2 &&
						y > nodeY - nodeSize- 2 && y < nodeY + nodeSize + 2)
					{
						// Tapping a new node, or a node on another line, shows its value; tapping
						// the selected node again toggles the display off or on.
						if (i != selectedNode || selectedLine != 0)
						{
							showNodeValue = true;
							selectedNode = i;
							selectedLine = 0;
							selectedXValue = xValues[i];
							selectedYValue = yValues[i];
							selectedXDeviceValue = (int)xDeviceValues[i];
							selectedYDeviceValue = (int)yDeviceValues[i];
						}
						else
						{
							showNodeValue = !showNodeValue;
							selectedNode = i;
							selectedLine = 0;
							selectedXValue = xValues[i];
							selectedYValue = yValues[i];
							selectedXDeviceValue = (int)xDeviceValues[i];
							selectedYDeviceValue = (int)yDeviceValues[i];
						}
						this.Refresh();
						return;
					}
				}
			}
			// for compared lines

			double nodeXd,nodeYd;
			// Main-line nodes are tested first, so where nodes overlap the main line wins;
			// compared lines are numbered from 1 to match selectedLine.
			int lineCount=0;
			foreach(double[] d in compareLines)
			{
				lineCount++;
				for(int i=0;i<xDeviceValues.Length;i++)
				{
					//calculate position of the nodes
					nodeXd = (int)xDeviceValues[i];
					// Compared-line node heights are rebuilt from minY, yScalingRatio, height and
					// yShift as set by the last paint, matching what is on screen.
					nodeYd = (d[i] - minY)/yScalingRatio;
					nodeYd = height - nodeYd - insets+yShift;
					// determine whether the click has been on a node
					if (x > nodeXd - nodeSize- 2 && x < nodeXd + nodeSize + 2 &&
						y > nodeYd - nodeSize- 2 && y < nodeYd + nodeSize + 2)
					{
						// Same show or toggle rule as for the main line, also treating a different
						// line number as a new selection.
						if (i != selectedNode || lineCount != selectedLine)
						{
							showNodeValue = true;
							selectedNode = i;
							selectedLine = lineCount;
							selectedXValue = xValues[i];
							selectedYValue = d[i];
							selectedXDeviceValue = (int)xDeviceValues[i];
							selectedYDeviceValue = (int)nodeYd;
						}
						else
						{
							showNodeValue = !showNodeValue;
							selectedNode = i;
							selectedLine = lineCount;
							selectedXValue = xValues[i];
							selectedYValue = d[i];
							selectedXDeviceValue = (int)xDeviceValues[i];
							selectedYDeviceValue = (int)nodeYd;
						}
						this.Refresh();
						return;
					}
				}
			}
		}

		#endregion
		
		#region Properties
		/// <summary>
		/// The setter also recolors the shared background brush, which paints the control
		/// background and the enabled events button.
		/// </summary>
		public System.Drawing.Color BackgroundColor
		{
			set{
				this.backgroundColor = value;
				this.backgroundBrush.Color = value;
			}
			get{return this.backgroundColor;}
		}
		public System.Drawing.Color BorderColor
		{
			set{this.borderColor = value;}
			get{return this.borderColor;}
		}
	
		/// <summary>
		/// Gets and Sets the value of whether the grids have to be drawn ot not based
		/// on the X-Values
		/// </summary>
		public bool XGridOn
		{
			set{this.xGridOn = value;}
			get{return this.xGridOn;}
		}
		/// <summary>
		/// Gets and Sets the value of whether the grids have to be drawn ot not based
		/// on the Y-Values
		/// </summary>
		public bool YGridOn
		{
			set{this.yGridOn = value;}
			get{return this.yGridOn;}
		}

		/// <summary>
		/// Gets and sets the value of the color of the xGridLines
		/// </summary>
		public System.Drawing.Color XGridColor
		{
			set{this.xGridColor = value;}
			get{return this.xGridColor;}
		}
		/// <summary>
		/// Gets and sets the value of the color of the yGridLines
		/// </summary>
		public System.Drawing.Color YGridColor
		{
			set{this.yGridColor = value;}
			get{return this.yGridColor;}
		}
		/// <summary>
		/// Gets and sets the value of whether to draw the X-Axis line or not
		/// </summary>
		public bool XAxisOn
		{
			set{this.xAxisOn = value;}
			get{return this.xAxisOn;}
		}
		/// <summary>
		/// Gets and sets the value of whether to draw the Y-Axis line or not
		/// </summary>
		public bool YAxisOn
		{
			set{this.yAxisOn = value;}
			get{return this.yAxisOn;}
		}
		public System.Drawing.Color AxesColor
		{
			set{this.axesColor = value;}
			get{return this.axesColor;}
		}

		/// <summary>
		/// Gets and sets the value of whether to draw the title or not
		/// </summary>
		public bool TitleOn
		{
			set{this.titleOn = value;}
			get{return this.titleOn;}
		}
		public System.Drawing.Color GraphBgColor
		{
			set{
				this.graphBgColor = value;
				this.graphBgBrush.Color = value;
			}
			get{return this.graphBgColor;}
		}
		public System.Drawing.Color LineColor
		{
			set{
				this.lineColor = value;
			}
			get{
				return this.lineColor;
			}
		}
		/// <summary>
		/// Zero or negative sizes fall back to 8, and a new font replaces the current one.
		/// </summary>
		public int ValuesFontSize
		{
			set
			{
				if (value <=0)
					valuesFontSize = 8;
				else
					valuesFontSize = value;
				valuesFont = new Font("Arial",valuesFontSize,FontStyle.Regular);
			}
			get{
				return valuesFontSize;
			}
		}
		/// <summary>
		/// Zero or negative sizes fall back to 10; the label font also sets the vertical offsets of
		/// the selected node's label and value.
		/// </summary>
		public int LabelsFontSize
		{
			set
			{
				if (value <= 0)
					labelsFontSize = 10;
				else
					labelsFontSize = value;
				labelFont = new Font("Arial",labelsFontSize,FontStyle.Regular);
			}
			get{
				return labelsFontSize;
			}
		}
		/// <summary>
		/// Zero or negative sizes fall back to 12, and a new bold font replaces the current one.
		/// </summary>
		public int TitleFontSize
		{
			set{
				if (value <= 0)
					titleFontSize = 12;
				else
					titleFontSize = value;
				titleFont = new Font("Arial",titleFontSize,FontStyle.Bold);
			}
			get
			{
				return titleFontSize;
			}
		}
		public bool XLabelOn
		{
			set{
				xLabelOn = value;
			}
			get{
				return xLabelOn;
			}
		}
		public bool YLabelOn
		{
			set{
				yLabelOn = value;
			}
			get{
				return yLabelOn;
			}
		}
		public bool NodesOn
		{
			set{	nodesOn = value;}
			get{	return nodesOn; }
		}
		/// <summary>
		/// For Drawing the nodes in the selected color.
		/// </summary>
		public System.Drawing.Color NodeColor
		{
			set{	nodeColor = value;}
			get{	return nodeColor;	}
		}
		public bool ShowXDropLineForTheSelectedNode
		{
			set{	showXDropLineForTheSelectedNode = value;}
			get{	return showXDropLineForTheSelectedNode;}
		}
		public bool ShowYDropLineForTheSelectedNode
		{
			set{	showYDropLineForTheSelectedNode = value;}
			get{	return showYDropLineForTheSelectedNode;}
		}
		/// <summary>
		/// Negative values become 2; zero is accepted and gives zero-size node circles.
		/// </summary>
		public int NodeSize
		{
			set{
				if (value >= 0)
					nodeSize = value;
				else
					nodeSize = 2;
			}
			get{
				return nodeSize;
			}
		}
		/// <summary>
		/// The size lives only in the font; the getter reads it back from nodalValuesFont, and
		/// non-positive sizes become 10.
		/// </summary>
		public float NodalValuesFontSize
		{
			set {
				if (value <= 0)
					value = 10;
				nodalValuesFont = new Font("Arial",value,FontStyle.Bold);
			}
			get{
				return nodalValuesFont.Size;
			}
		}
		public System.Drawing.Color DropLinesColor
		{
			set{	dropLinesColor = value;}
			get{	return dropLinesColor;}
		}
		/// <summary>
		/// For Drawing the value of the selected node in the selected color
		/// </summary>
		public System.Drawing.Color SelectedNodalValueColor
		{
			// A new brush is created with the color, and the getter reads the color back from that
			// brush.
			set{	nodalValuesBrush = new SolidBrush(value);}
			get{	return nodalValuesBrush.Color;}
		}

		/// <summary>
		/// Targets can be added in any order and duplicates are kept; each one is drawn on the next
		/// paint only if it falls inside the padded y range.
		/// </summary>
		public void addTargetLineAt(double target)
		{
			targetLineValues.Add(target);
		}
		public bool TargetLinesOn
		{
			set{	targetLinesOn = value;}
			get{	return targetLinesOn; }
		}
		public System.Drawing.Color TargetLinesColor
		{
			set{	targetLinesColor = value;}
			get{	return targetLinesColor;}	
		}

		/// <summary>
		/// Needs the main data set first, with equal lengths, and a dataSet of the same length; the
		/// array and its description are appended to the parallel lists, and line colors follow the
		/// order of addition.
		/// </summary>
		public void CompareLines(double[] dataSet,string description)
		{
			if(dataSet==null)
				throw new IncompatibleDataException(xValues,dataSet,description);
			if (xValues == null || yValues == null)
				throw new IncompatibleDataException(xValues, yValues); 
			if (xValues.Length != yValues.Length)
				throw new IncompatibleDataException(xValues,yValues);
			if (dataSet.Length != xValues.Length)
				throw new IncompatibleDataException(xValues,dataSet,description);
			compareLines.Add(dataSet);
			compareLineDescription.Add(description);
		}

		/// <summary>
		/// Gets/Sets whether to hilight the main line or not
		///			<b>Note:</b> the colors of all lines are cycled thr.
		/// </summary>
		public bool HighLightMainLine
		{
			set{	highLightMainLine = value;}
			get{	return highLightMainLine;}
		}

		/// <summary>
		/// Gets/Sets whether to show the label for the selected line(which containes the node)
		/// </summary>
		public bool ShowLabelForTheSelectedLine
		{
			set{	showLabelForTheSelectedLine = value;}
			get{	return showLabelForTheSelectedLine;}
		}
		/// <summary>
		/// Determines whether events are enabled or disabled
		/// </summary>
		public bool EventsEnabled
		{
			set{	eventsEnabled = value;}
			get{	return eventsEnabled;}
		}
		/// <summary>
		/// Gets/Sets the size of the event button
		/// </summary>
		public int EventsButtonSize
		{
			// Values below 4 are raised to 4.
			set{
				if (value < 4) value = 4;
				eventsButtonSize = value;
			}
			get{	return eventsButtonSize;}
		}
		/// <summary>
		/// Setting converts dates to ticks; when yValues exists the array must be non-empty and
		/// match its length, and when it does not, any non-null array is accepted.
		/// </summary>
		public DateTime[] XValuesInDateTime
		{
			set
			{
				if (yValues == null) // if yvalues are not defined 
				{
					if (value!=null)
					{
						xValues = new double[value.Length];
						for(int i=0;i<value.Length;i++)
						{
							xValues[i] = value[i].Ticks;
						}
					}
					else
						throw new IncompatibleDataException();
				}
				else				// both xValues and yValues are defined
				{
					if(value==null)
						throw new IncompatibleDataException();
					else
						if(value.Length == 0)
							throw new IncompatibleDataException();
						else
							if(value.Length == yValues.Length)
							{
								xValues = 	new double[value.Length];
								for(int i=0;i<value.Length;i++)
								{
									xValues[i] = value[i].Ticks;
								}
							}
							else
								throw new IncompatibleDataException();
				}
			}
			// Ticks stored as doubles are cast back to long, so the dates returned match the ones
			// set.
			get{
				// The dates are rebuilt from the ticks kept in xValues.
				if (xValues == null)
					return null;
				DateTime[] dates = new DateTime[xValues.Length];
				for(int i=0;i<xValues.Length;i++)
				{
					dates[i] = new DateTime((long)xValues[i]);
				}
				return dates;
			}
		}
		/// <summary>
		/// for xvalues
		/// </summary>
		public string DateTimeFormatStringForXValues
		{
			// The value is stored first and then tried on the current time; a FormatException
			// replaces it with "G".
			set
			{
				dateTimeFormatStringForxValues = value;
				// now checking whether the format is proper or not
				DateTime dt = DateTime.Now;
				try
				{
					dt.ToString(dateTimeFormatStringForxValues);
				}
				catch(FormatException)
				{
					dateTimeFormatStringForxValues="G";
				}
			}
			get{
				return dateTimeFormatStringForxValues;
			}
		}
		/// <summary>
		/// for all nodal values
		/// </summary>
		public string DateTimeFormatStringForNodalValues
		{
			// Same check as the x format: an invalid format is replaced with "G" after being
			// stored.
			set
			{
				dateTimeFormatStringForNodalValues = value;
				// now checking whether the format is proper or not
				DateTime dt = DateTime.Now;
				try
				{
					dt.ToString(dateTimeFormatStringForNodalValues);
				}
				catch(FormatException)
				{
					dateTimeFormatStringForNodalValues="G";
				}
			}
			get{
				return dateTimeFormatStringForNodalValues;
			}
		}
		
		/// <summary>
		/// The array is stored by reference, so later changes to it by the caller show on the next
		/// paint.
		/// </summary>
		public double[] YValues
		{
			set
			{
				// Without x values only null is rejected; with them the array must be non-empty
				// and match their length.
				if (xValues == null) // if xValues are not defined 
				{
					if (value!=null)
						yValues = value;
					else
						throw new IncompatibleDataException(xValues,value);
				}
				else				// both xValues and yValues are defined
				{
					if(value==null)
						throw new IncompatibleDataException(xValues,value);
					else
						if(value.Length == 0)
							throw new IncompatibleDataException();
						else
							if(value.Length == xValues.Length)
								yValues = value;
							else
								throw new IncompatibleDataException(xValues,value);
				}
			}
			get{
				return yValues;
			}
		}
		/// <summary>
		/// Negative values become 0, and values of at least half the cached width become a quarter
		/// of it. For example, with width 300, 200 becomes 75.
		/// </summary>
		public int Insets
		{
			set{
				if (value < 0)	value = 0;
				if (value >= width/2) value = width/4;
				insets = value;
			}
			get{
				return insets;
			}
		}
		/// <summary>
		/// Label shown above the selected node when the main line is selected and
		/// ShowLabelForTheSelectedLine is set.
		/// </summary>
		public string MainLineLabel
		{
			set{	mainLineLabel = value;}
			get{	return mainLineLabel;}
		}
		#endregion
	}
}
