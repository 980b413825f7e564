/*
 * Draws a Windows Forms bar chart of y values at evenly spaced x slots, with optional comparison
 * data sets drawn beside each main bar, horizontal target lines, grid, axes, title and labels. All
 * drawing starts in PaintBarGraph, which lays out the plot frame and then calls drawBarGraph;
 * drawBarGraph computes the y range from the main and comparison sets, maps values to pixels and
 * draws bars and text. StylusTap, the mouse-up handler, reuses the layout and scaling fields left
 * by the last paint, so it works only after a paint. It toggles features from hot strips on the
 * plot edges and corners, or selects a bar to annotate. Nothing is drawn until both XValues and
 * YValues are set. Property setters only store values, and changes appear at the next repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


namespace SelmeBex.MG
{

	public class BarGraph : Control
	{
		//dataBase
		private double[] xValues;
		/// <summary>
		/// Parallel to xValues: once one array is set, the setters accept the other only if it has
		/// the same length.
		/// </summary>
		private double[] yValues;

		/// <summary>
		/// Pixel left edge of each bar, rebuilt on every paint and again in StylusTap before hit
		/// testing.
		/// </summary>
		private double[] xDeviceValues;
		/// <summary>
		/// Pixel top edge of each bar. During a paint it is overwritten once per comparison set, so
		/// afterwards it holds the tops of the last set drawn.
		/// </summary>
		private double[] yDeviceValues;

		//dataMembers
		private double maxY;
		/// <summary>
		/// Y axis bounds after headroom is added; drawBarGraph sets them and StylusTap reuses them
		/// for hit testing.
		/// </summary>
		private double minY;
		
		private string xLabel = "XLabel";
		private string yLabel = "YLabel";
		private string title = "Title";

		/// <summary>
		/// Data units per vertical pixel. Example: a range of -12 to 60 over 240 pixels gives 0.3.
		/// </summary>
		private double yScalingRatio;
		/// <summary>
		/// Number of x values per horizontal pixel, so 1/xScalingRatio is the slot width. Example:
		/// 10 values over 240 pixels gives about 0.0417, or 24 pixels per slot.
		/// </summary>
		private double xScalingRatio;
		
		/// <summary>
		/// Number of y divisions. graphHeight/yGrid also sets the grid spacing in both directions.
		/// </summary>
		private int yGrid = 6;
		
		/// <summary>
		/// Margin in pixels between each control edge and the plot area. Defaults to 30 in the
		/// constructor.
		/// </summary>
		private int insets;
		/// <summary>
		/// Offsets of the plot area. The XShift and YShift setters clamp them to plus or minus
		/// insets.
		/// </summary>
		private int xShift;
		private int yShift;

		/// <summary>
		/// Control size, kept at the live size by OnResize. Layout uses these, while the events
		/// button uses the live Width and Height.
		/// </summary>
		private int width;
		private int height;
		
		/// <summary>
		/// Plot area size, recomputed at each paint as the cached size minus twice insets. Both are
		/// zero before the first paint.
		/// </summary>
		private int graphWidth;
		private int graphHeight;
		
		/// <summary>
		/// Pixel position and data values of the selected bar, captured when it is tapped.
		/// drawBarGraph draws them unchanged until the next tap.
		/// </summary>
		double selectedBarXLocation = 0;
		double selectedBarYLocation = 0;
		double selectedXValue = 0;
		double selectedYValue = 0;


		//Variables controlling features of graph
		private int titleFontSize = 12;
		/// <summary>
		/// Index of the selected bar within its set.
		/// </summary>
		private int selectedBar = 0;
		/// <summary>
		/// Set of the selected bar: 0 is the main set and k is the k-th comparison set, matching
		/// compareBarDescription entry k-1.
		/// </summary>
		private int selectedCompareBar = 0;
		private int labelsFontSize = 10;
		private int valuesFontSize = 8;
		/// <summary>
		/// Pixel gap between the plot's left edge and the first bar.
		/// </summary>
		private int initialSpace=4;
		/// <summary>
		/// Decimal count passed to LabelText.Cut for every value label.
		/// </summary>
		private int precision = 2;
		/// <summary>
		/// Diameter of the round events button in the control's bottom-right corner.
		/// </summary>
		private int eventsButtonSize = 6;
		/// <summary>
		/// Recomputed on each paint and reused by StylusTap for hit testing.
		/// </summary>
		private int barWidth = 0;

	
		private bool borderOn = true;
		private bool xAxisOn = true;
		private bool yAxisOn = true;
		private bool titleOn = true;
		private bool xGridOn = true;
		private bool yGridOn = true;
		private bool xLabelOn = true;
		private bool yLabelOn = true;
		/// <summary>
		/// Turned on or off by StylusTap; when true, drawBarGraph annotates the selected bar.
		/// </summary>
		private bool showBarValue = false;
		private bool showDropLineForTheSelectedBar = true;
		private bool yValuesOn = true;
		private bool xValuesOn = true;
		private bool barBordersOn = true;
		private bool showYValueOnlyForTheSelectedBar = true;
		private bool showLabelForTheSelectedBar = true;
		private bool targetLinesOn = true;
		/// <summary>
		/// When false, StylusTap ignores every tap except one on the events button.
		/// </summary>
		private bool eventsEnabled = true;

		/// <summary>
		/// Y values, in data units, of horizontal target lines. A value outside minY to maxY is
		/// skipped at paint time.
		/// </summary>
		private ArrayList targetLineValues;
		
		// compare bars feature...
		private ArrayList compareBarDescription;
		/// <summary>
		/// Each entry is a double[] whose length was checked against xValues when CompareBars added
		/// it. compareBarDescription holds the description at the same index.
		/// </summary>
		private ArrayList compareBars;
		/// <summary>
		/// Fill palette for comparison sets. Sets 1 to 9 use entries 0 to 8, and set 10 and every
		/// later set use the last entry.
		/// </summary>
		private Color[] compareBarColors;
		
		//defining color variables and intiliazing with default colors
		private Color borderColor = Color.CornflowerBlue;
		private Color axesColor = Color.Black;
		private Color xGridColor = Color.CornflowerBlue;
		private Color yGridColor =Color.CornflowerBlue;
		private Color graphBgColor = Color.Honeydew;
		/// <summary>
		/// Fills the whole control, and also the events button while events are enabled.
		/// </summary>
		private Color backgroundColor = Color.CornflowerBlue;	
		private Color dropLinesColor = Color.Red;
		private Color barBorderColor = Color.Black;
		private Color barColor = Color.BurlyWood;
		private Color labelColor = Color.Black;
		private Color titleColor = Color.Black;
		private Color targetLinesColor = Color.DarkViolet;
		
		
		/// <summary>
		/// Text shown above a selected bar of the main set.
		/// </summary>
		private string mainBarLabel = "";
		//defining local graphics components
		private Font labelFont;
		private Font valuesFont;
		private Font nodalValuesFont;
		private Font titleFont;
		
		/// <summary>
		/// Brush for the selected-bar annotation; SelectedNodalValueColor replaces it.
		/// </summary>
		private Brush nodalValuesBrush;
		private Brush textBrush;

		private SolidBrush barBrush;
		private Pen pen;
		private Pen barBorderPen;
		

		//constructor..
		public BarGraph()
		{
			// initialize BarGraphs...
			InitializeComponent();

			// Caches the control size. OnResize keeps the cache current, and layout and painting
			// read it.
			width = Width;
			height = Height;

			// Paint drives all drawing, and MouseUp drives the feature toggles and bar selection.
			Paint += new PaintEventHandler(PaintBarGraph);
			MouseUp +=new MouseEventHandler(StylusTap);

			insets = 30;
			xShift = 0;
			yShift = 0;

			pen = new Pen(Color.Black);
			labelFont = new Font("Arial",labelsFontSize,FontStyle.Regular);
			titleFont = new Font("Arial",titleFontSize,FontStyle.Bold);
			valuesFont = new Font("Arial",valuesFontSize,FontStyle.Regular);
			nodalValuesFont = new Font("Arial",labelsFontSize,FontStyle.Bold);
			barBrush = new SolidBrush(barColor);
			barBorderPen = new Pen(barBorderColor);
			textBrush = new SolidBrush(Color.Black);
			
			nodalValuesBrush = new SolidBrush(Color.DarkBlue);

			targetLineValues = new ArrayList();
			compareBars = new ArrayList();
			compareBarDescription = new ArrayList();
			//color array assorted....
			compareBarColors = new Color[10];
			compareBarColors[0] = Color.Chocolate;
			compareBarColors[1] = Color.Aquamarine;
			compareBarColors[2] = Color.BlanchedAlmond;
			compareBarColors[3] = Color.DarkBlue;
			compareBarColors[4] = Color.Coral;
			compareBarColors[5] = Color.Crimson;
			compareBarColors[6] = Color.DarkOliveGreen;
			compareBarColors[7] = Color.Red;
			compareBarColors[8] = Color.Bisque;
			compareBarColors[9] = Color.DarkCyan;
		}
		public BarGraph(int width,int height):this()
		{
			// Sets the cached size directly as well as the control's Width and Height.
			this.width = width;
			this.height = height;
			this.Width = width;
			this.Height = height;
		}
		public BarGraph(double[] xValues,double[] yValues , int width, int height):this(width,height)
		{
			// X is assigned before Y through the properties, so the length match is checked when
			// YValues is set.
			XValues = xValues;
			YValues = yValues;
		}
		//Dispose method override..
		protected override void Dispose(bool disposing)
		{
			// Dispose..
			if(disposing)
			{
				// Disposes the pens, brushes and fonts that the constructor created.
				pen.Dispose();
				barBorderPen.Dispose();
				barBrush.Dispose();
				textBrush.Dispose();
				nodalValuesBrush.Dispose();
				labelFont.Dispose();
				titleFont.Dispose();
				valuesFont.Dispose();
				nodalValuesFont.Dispose();
			}
			base.Dispose(disposing);
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Refreshes the cached size so the next paint lays out to the new bounds.
			width = Width;
			height = Height;
		}
		private void InitializeComponent()
		{
		}

		/*
		 *	Function draws the border around the graph window 
		 *Function parameters:
		 *	x1,y1 gives where to begin the rectangle's origin
		 *	w,h	supplies the width and height to draw the rectangle
		 */
		private void drawBorder(Graphics g,int x1, int y1, int w,int h)
		{
			// set pen color to border color ...
			Color penColor = pen.Color;
			// The pen is shared with the grid, axes and bar borders, so its color is saved and
			// restored around this use.
			pen.Color = borderColor;
			g.DrawRectangle(pen,x1,y1,w,h);
			pen.Color = penColor;
		}

		/*
		 *	Function draws the grid in the window 
		 *
		 */
		
		private void drawGrid(Graphics g)
		{
			// division width...
			int divisionWidth = graphHeight/yGrid;
			int divisionHeight = divisionWidth;
			// Integer division gives 0 when graphHeight is less than yGrid. Both loops would then
			// never end, so the method returns first.
			if(divisionWidth <= 0)
			{
				return;
			}
			// draw y Grid line..
			// make grid lines..
			if(yGridOn == true)
			{
				Color penColor = pen.Color;
				pen.Color = yGridColor;
				for(int i = 0;i*divisionWidth < graphWidth;i++)
				{
					g.DrawLine(pen,insets+xShift+i*divisionWidth,insets+yShift+graphHeight,insets+xShift+i*divisionWidth,insets+yShift);
				}
				pen.Color = penColor;
			}

			if(xGridOn == true)
			{
				Color penColor = pen.Color;
				pen.Color = xGridColor;
				for(int i =0; i*divisionHeight<graphHeight;i++)
				{
					// Lines are measured up from the plot bottom: height-insets+yShift equals
					// insets+yShift+graphHeight, so i = 0 lies on the bottom edge.
					g.DrawLine(pen,insets+xShift,height-(insets-yShift+i*divisionHeight),graphWidth+insets+xShift,height-(insets-yShift+i*divisionHeight));
				}
				pen.Color = penColor;
			}

		}
		//Function which performs all the functionalities of painting
		private void PaintBarGraph(Object sender,PaintEventArgs args)
		{
			Graphics g = args.Graphics;
			if((args == null)||(g == null))
			{
				MessageBox.Show("Could not draw the LineGraph","MicroGraphs");
				return;
			}


			//initially check the validity of data.. nothing is drawn until both are set
			if(xValues == null || yValues == null)
			{
				// Until both arrays are set, not even the background is painted.
				return;
			}
	
			//fill the background of whole graphic area..
			using(SolidBrush brush = new SolidBrush(backgroundColor))
			g.FillRectangle(brush,0,0,width,height);
			// fix graphWidth and graphHeights...
			graphWidth = width - 2*insets;
			
			graphHeight = height - 2*insets;

			/*fill the area where graph is drawn with a color... to give some differenciation to graph...
			 making it look beautiful */
			using(SolidBrush brush = new SolidBrush(graphBgColor))
			g.FillRectangle(brush,insets+xShift,insets+yShift,graphWidth,graphHeight);

			//draw borders around the graph...
			if(borderOn)
			{
				drawBorder(g,insets+xShift,insets+yShift,graphWidth,graphHeight);
			}
			
			// draw grids if needed...
			if(xGridOn || yGridOn)
			{
				drawGrid(g);
			}

			//draw xAxis
			if(xAxisOn)
			{
				Color penColor = pen.Color;
				pen.Color=axesColor;
				// Draws the axis twice, one pixel apart, to make it two pixels thick. The y axis
				// below does the same.
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift+graphWidth,insets+yShift+graphHeight);
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight+1,insets+xShift+graphWidth,insets+yShift+graphHeight+1);
				pen.Color = penColor;
			}

			//draw yAxis
			if(yAxisOn)
			{
				Color penColor = pen.Color;
				pen.Color = axesColor;
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift,insets+yShift);
				g.DrawLine(pen,insets+xShift-1,insets+yShift+graphHeight,insets+xShift-1,insets+yShift);
				pen.Color = penColor;
			}

			//draw Title
			if(titleOn)
			{
				using(SolidBrush brush = new SolidBrush(titleColor))
				g.DrawString(title,titleFont,brush,insets+xShift+graphWidth/2,yShift+2);
			}
			
			if(xLabelOn)
			{
				using(SolidBrush brush = new SolidBrush(labelColor))
				g.DrawString(xLabel,labelFont,brush,insets+xShift+4,graphHeight+insets+yShift+labelsFontSize+2);
			}
			if(yLabelOn)
			{
				using(SolidBrush brush = new SolidBrush(labelColor))
				g.DrawString(yLabel,labelFont,brush,xShift+4,yShift+4);
			}
			// Bars are drawn last so they cover the grid and the plot background.
			drawBarGraph(g);
		}
		//properties 
		public bool BorderOn
		{
			set {this.borderOn = value;}
			get { return borderOn; }
		}
		public int YGrid
		{
			// A value of zero or less becomes 5.
			set { if(value <= 0) value = 5;this.yGrid = value;}
			get { return yGrid; }
		}
		public int XShift
		{
			set 
			{ 
				// Clamps to the range from -insets to insets, using insets as it stands when the
				// shift is set. Example: with insets 30, a value of 45 becomes 30.
				if(value < (insets) && value > -(insets))
					xShift = value;
				else if(value >= (insets))
					xShift =insets;
				else if(value <= -(insets))
					xShift = 0 - insets;
			}
			get {return xShift;}
		}
		public int YShift
		{
			set
			{
				// Clamps the value the same way as XShift.
				if(value < (insets) && value>-(insets))
					yShift = value;

				if(value >= (insets))
					yShift = insets;
				else if(value <= -(insets))
					yShift =0- insets;
			}
			get {return yShift;}
		}
		
		public string Title
		{
			set {this.title = value;}
			get {return title;}
		}

		private double getMaxValue(double[] array)
		{
			// Scans from the first element; an empty array throws IndexOutOfRangeException.
			double maxValue = array[0];
			foreach(double yVal in array)
			{
				if(yVal > maxValue)
				{
					maxValue = yVal;
				}
			}
			return maxValue;
		}

		private void drawBarGraph(Graphics g)
		{
			// The range covers the main set and all comparison sets, so every bar fits.
			maxY = getMaxValue(yValues);
			
			double max = maxY;
			// check for the scaling of the Y Axis....
			foreach(double[] dataSet in compareBars)
			{
				max = getMaxValue(dataSet) > max? getMaxValue(dataSet):max;
			}
			// Adds headroom above the tallest bar of all sets. Example: a max of 50 gives maxY 60,
			// and a max of -10 gives maxY -8.
			maxY = max;
			if(max > 0)
			{
				//only positive y values are used...
				maxY = max*1.2;
			}
			else if(max < 0)
			{
				//only negative y values are used...
				maxY = max*0.8;
			}

			minY = getMinValue(yValues);
			
			double min = minY;
			
			// check for the scaling of the Y Axis....
			foreach(double[] dataSet in compareBars)
			{
				min = getMinValue(dataSet) < min? getMinValue(dataSet):min;
			}
			// The sign test and the value scaled are both the minimum across all sets, as for the
			// upper bound. Example: a min of 10 gives minY 8.
			minY = min;
			if(minY > 0)
			{
				//only positive y values are used...
				minY = min*0.8;
			}
			else if(minY < 0)
			{
				//only negative y values are found...
				minY = min*1.2;
			}
		
			// A minimum of exactly zero gets room below the baseline. Example: max 50 gives maxY
			// 60, then minY = -(60-0)*0.2 = -12.
			if(minY == 0)
			{
				minY = -(maxY - minY)*0.2;
			}
			// The mirror case: a minimum of -50 gives minY -60, then maxY = (0+60)*0.2 = 12.
			if(maxY == 0)
			{
				maxY = (maxY - minY)*0.2;
			}
			// When every value is zero, both steps above leave 0, so a fixed range of -2 to 2 is
			// used.
			if(minY == 0 && maxY == 0)
			{
				minY = -2;
				maxY = 2;
			}

			//draw barGraph
			if(xValues.Length>0)
			{
					// An empty xValues throws instead of dividing by zero.
					xScalingRatio = xValues.Length*1.0/(graphWidth*1.0);
			}
			else throw new IncompatibleDataException();
			yScalingRatio = (maxY -minY)/(graphHeight*1.0);
			xDeviceValues = new double[xValues.Length];
			yDeviceValues = new double[yValues.Length];
			int barHeight = 0;



			for(int i=0;i<xDeviceValues.Length;i++)
			{
				// Pixel distance above minY, then flipped to screen y. Example: value 50, minY
				// -12, ratio 0.3, height 300 and insets 30 give 206.67 and then 63.33.
				yDeviceValues[i] = (yValues[i] - minY)/(yScalingRatio);
				yDeviceValues[i] = height-yDeviceValues[i]-insets+yShift;
					// Slot i starts at i*graphWidth/n. Example: 10 values over 240 pixels put bar
					// 2 at 48+4+30 = 82.
					xDeviceValues[i] = i/(xScalingRatio) + initialSpace;
					xDeviceValues[i] = xDeviceValues[i] + insets+xShift;
			}

			// Target lines use the same value-to-pixel mapping as the bars.
			foreach(double targetLineValue in targetLineValues)
			{
				if(targetLineValue >= minY && targetLineValue <= maxY && targetLinesOn)
				{
					using(Pen targetPen = new Pen(targetLinesColor))
					g.DrawLine(targetPen,xShift+insets,
						(int)(height-insets+yShift-(targetLineValue-minY)/(yScalingRatio) ),xShift+insets+graphWidth,
						(int)(height-insets+yShift-(targetLineValue-minY)/(yScalingRatio) ));
				}
			}

			// calculate the bar width...pix ratio...
			double barWidthRatio;
			// for each type of bar how much space is required ...
			barWidthRatio = xScalingRatio*(compareBars.Count+1);
			// for its set of x values...
			if(compareBars.Count == 0)
				barWidthRatio = 0.5/barWidthRatio;
			else
				//approximate for the spaces also....
				barWidthRatio = 0.9/barWidthRatio;
			// Example: a 24-pixel slot gives 12 pixels alone, or 0.9*24/3 = 7.2, truncated to 7,
			// with two comparison sets. Dense data can truncate to 0.
			barWidth = (int)(barWidthRatio);


			Color oldPenColor = pen.Color;
			pen.Color = barBorderColor;
			
			for(int i=0;i<yDeviceValues.Length;i++)
			{
				//axis of graph in cartesian view..
				barHeight = height-insets+yShift -((int)yDeviceValues[i]);
				if(barBordersOn)
				{
					// Two outlines offset 1 and 2 pixels up and to the right; the fill drawn
					// afterwards leaves them showing on the top and right sides.
					g.DrawRectangle(pen,
						(int)xDeviceValues[i]+1,(int)yDeviceValues[i]-1,barWidth-1,barHeight);
					g.DrawRectangle(pen,
						(int)xDeviceValues[i]+2,(int)yDeviceValues[i]-2,barWidth-1,barHeight);
						
				}
				g.FillRectangle(barBrush,
						(int)xDeviceValues[i],(int)yDeviceValues[i],barWidth,barHeight);
			}
			

			pen.Color = oldPenColor;

			// currCompareBar is 1-based, and each set is shifted currCompareBar bar widths to the
			// right within the same slot.
			int currCompareBar = 0;
			foreach(double[] compareBarValues in compareBars)
			{
				++currCompareBar;
				pen.Color = barBorderColor;
				// for each value ..
				// store the corresponding x value mapped in pixels
				// calculate the y value mapped in pixels..
				// draw the rectangle with origin as x and y values ..
				for(int i=0;i<yDeviceValues.Length;i++)
				{
					// Overwrites the main set's tops, so StylusTap must rebuild them before hit
					// testing.
					yDeviceValues[i] = (compareBarValues[i] - minY)/(yScalingRatio);
					yDeviceValues[i] = height-yDeviceValues[i]-insets+yShift;
					barHeight = height-insets+yShift -((int)yDeviceValues[i]);
					if(barBordersOn)
					{
						g.DrawRectangle(pen,
							(int)xDeviceValues[i]+1+currCompareBar*barWidth,(int)yDeviceValues[i]-1,barWidth-1,barHeight);
						g.DrawRectangle(pen,
							(int)xDeviceValues[i]+2+currCompareBar*barWidth,(int)yDeviceValues[i]-2,barWidth-1,barHeight);
					}
					// Sets 1 to 9 take palette entries 0 to 8; later sets fall to the last entry.
					if(currCompareBar < compareBarColors.Length)
						using(SolidBrush brush = new SolidBrush(compareBarColors[currCompareBar-1]))
						g.FillRectangle(brush,
							(int)xDeviceValues[i]+barWidth*(currCompareBar),(int)yDeviceValues[i],barWidth,barHeight);
						
					else
					// if desired this extra color can be used
						using(SolidBrush brush = new SolidBrush(compareBarColors[compareBarColors.Length-1]))
						g.FillRectangle(brush,
							(int)xDeviceValues[i]+barWidth*(currCompareBar),(int)yDeviceValues[i],barWidth,barHeight);

				}
			}

			// print y values ...
			double yValue;
			// Tick labels step (maxY-minY)/yGrid in data and graphHeight/yGrid in pixels. Example:
			// -12 to 60 with yGrid 6 gives -12, 0, 12 and so on up to 60.
			double yDivisionUnit = ((double)graphHeight)/yGrid;
			double yLabelStep = (maxY - minY)/yGrid;
			string stringToDisplay;
			int i2;
			if(yValuesOn)
			{
				for(i2 = 0;i2*yLabelStep+minY<= maxY;i2++)
				{	
					yValue = (yLabelStep)*i2 + minY;
					stringToDisplay = LabelText.Cut(yValue,precision);

					// Shifts the label left by an estimated text width of length*size*3/4 so it
					// ends near the y axis, and raises it by one font size.
					g.DrawString(stringToDisplay,valuesFont,textBrush,
						(float)insets + (float)xShift- stringToDisplay.Length*valuesFont.Size*3/4,(int)(height-insets + yShift) - (float)yDivisionUnit*(float)i2 - valuesFont.Size);
				
				}
			}

			if(targetLinesOn)
			{
				foreach(double targetLineValue in targetLineValues)
				{
					if(!(targetLineValue < minY || targetLineValue > maxY))
					{
						stringToDisplay = LabelText.Cut(targetLineValue,precision);
						
						// Target line values are printed just right of the plot, level with their
						// lines.
						g.DrawString(stringToDisplay,valuesFont,textBrush,
							(float)(insets+xShift+graphWidth+2),(int)(height-insets+yShift-(targetLineValue-minY)/(yScalingRatio) ));
					}
				}
			}
			// decorate the xValue with the required decimals....
			if(xValuesOn)
			{
				for(i2 =0;i2<xDeviceValues.Length;i2++)
				{
					yValue = xValues[i2];
					stringToDisplay = LabelText.Cut(yValue,precision);
					// Each x label starts at its bar's left edge, just below the plot.
					g.DrawString(stringToDisplay,
						valuesFont,textBrush,(float)xDeviceValues[i2],(float)insets+graphHeight+yShift);
		
				}
			}


			if(showBarValue)
			{

				string mainLabel;
	
				if((selectedCompareBar == 0))
				{
					mainLabel = mainBarLabel;
				}
				else{
					// A comparison set's label is its description at index selectedCompareBar-1.
					mainLabel = Convert.ToString(compareBarDescription.ToArray()[selectedCompareBar-1]);
				}
				string xValue = LabelText.Cut(selectedXValue,precision);
				string yValue2 = LabelText.Cut(selectedYValue,precision);

				if(showLabelForTheSelectedBar)
				{
					// The label is drawn five values-font sizes above the bar top, and the value
					// line three sizes above it.
					g.DrawString(mainLabel,
						nodalValuesFont,nodalValuesBrush,(float)selectedBarXLocation,(float)selectedBarYLocation-valuesFont.Size*5);
				}
					
				if(showYValueOnlyForTheSelectedBar)
				{
					g.DrawString(yValue2,
						nodalValuesFont,nodalValuesBrush,(float)selectedBarXLocation,(float)selectedBarYLocation-valuesFont.Size*3);
						
				}
				else
				{
					string nodeInfo = "(" + xValue + "," + yValue2 + ")";
					g.DrawString(nodeInfo,
						nodalValuesFont,nodalValuesBrush,(float)selectedBarXLocation,(float)selectedBarYLocation-valuesFont.Size*3);
				}

				if(showDropLineForTheSelectedBar)
				{
					// A horizontal line across the whole plot at the selected bar's top edge, so
					// its height can be read against the y axis.
					using(Pen dropPen = new Pen(this.dropLinesColor))
					g.DrawLine(dropPen,insets+xShift,(int)selectedBarYLocation,insets+xShift+graphWidth,(int)selectedBarYLocation );	
				}



			}
			if(eventsEnabled)
			{
				// Filled with the background color when events are enabled and red when disabled,
				// at the same live-size corner that StylusTap tests.
				using(SolidBrush brush = new SolidBrush(backgroundColor))
				g.FillEllipse(brush,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);
			}
			else
			{
				g.FillEllipse(Brushes.Red,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);
			}
			g.DrawEllipse(Pens.Black,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);

		}
		private double getMinValue(double[] array)
		{
			double minValue = array[0];
			foreach(double yVal in array)
			{
				if(yVal < minValue)
				{
					minValue = yVal;
				}
			}
			return minValue;
		}
		
		public void StylusTap(Object sender,MouseEventArgs e)
		{
			// Hot zones are tested in order, and the first match acts, repaints and returns.
			int x = e.X;
			int y = e.Y;

			//control key locater....
			if((x > (Width - eventsButtonSize-1)) && (y>(Height-eventsButtonSize-1)))
			{
				eventsEnabled = !eventsEnabled;
				if(eventsEnabled)
				{	
					MessageBox.Show("Events are enabled","MicroGraphs");
					Refresh();
				}
				else
				{
					MessageBox.Show("Events are disabled","MicroGraphs");
					Refresh();
				}
				return;
			}
			//doesnot allow further processing if events are not enabled...
			if(!eventsEnabled)
			{
				return;
			}

			//3..
			if(x > (insets + xShift + 4) && x< (insets+xShift+graphWidth-4)
				&& y > (insets+yShift+graphHeight-2) && y< (insets+yShift+graphHeight+2))
			{
				xAxisOn = !xAxisOn;
				Refresh();
				return;
			}
			//2..
			if(x > (insets+xShift-2) && x < (insets+xShift+2) &&
				y > (insets+yShift+4) && y < (insets+yShift+graphHeight-4))
			{
				yAxisOn = !yAxisOn;
				Refresh();
				return;
			}

			//1..
			if(x > (insets+xShift+graphWidth-2) && x < (insets+xShift+graphWidth+2) &&
				y > (insets+yShift+4) && y < (insets+yShift+graphHeight-4))
			{
				xGridOn = !xGridOn;
				Refresh();
				return;
			}
			// Top-edge strip, which toggles the vertical grid lines.
			if(x > (insets+xShift+4) && x < (insets+xShift+graphWidth-4) &&
				y > (insets+yShift-2) && y < (insets+yShift+2))
			{
				yGridOn = !yGridOn;
				Refresh();
				return;
			}

			// Bottom-right corner, 4 pixels either way, which toggles the x label.
			if(x > (insets+xShift+graphWidth-4) && x < (insets+xShift+graphWidth+4) &&
				y > (insets+yShift+graphHeight-4) && y < (insets+yShift+graphHeight+4))
			{
				xLabelOn = !xLabelOn;
				Refresh();
				return;
			}
			//8..	else if(is top left corner)
			if(x > (insets+xShift-4) && x < (insets+xShift+4) &&
				y > (insets+yShift-4) && y < (insets+yShift+4))
			{
				yLabelOn = !yLabelOn;
				Refresh();
				return;
			}
			//9..	else if(is top right corner)...indicating title...
			if(x > (insets+xShift+graphWidth-4) && x < (insets+xShift+graphWidth+4) &&
				y > (insets+yShift-4) && y < (insets+yShift+4))
			{
				titleOn = !titleOn;
				Refresh();
				return;
			}

			//10..	else if(is bottom left corner)
			if(x > (insets+xShift-4) && x < (insets+xShift+4) &&
				y > (insets+yShift+graphHeight-4) && y < (insets+yShift+graphHeight+4))
			{
				barBordersOn = !barBordersOn;
				Refresh();
				return;
			}
			//add your own corners for additional functionalities....
			{
				// check if the values are null then ignore....
				if(xDeviceValues != null && yDeviceValues != null)
				{
					int x1;
					int y1;
					for(int i =0;i<xDeviceValues.Length;i++)
					{
						// Rebuilds the main set's positions from the last paint's scaling, because
						// drawing left the last comparison set in yDeviceValues.
						yDeviceValues[i] = (yValues[i] - minY)/(yScalingRatio);
						yDeviceValues[i] = height-yDeviceValues[i]-insets+yShift;
						xDeviceValues[i] = i/(xScalingRatio) + initialSpace;
						xDeviceValues[i] = xDeviceValues[i] + insets+xShift;

					}

					for(int i=0;i<xDeviceValues.Length;i++)
					{
						x1 = (int)xDeviceValues[i];
						y1 = (int)yDeviceValues[i];
						// Inside the bar from its left edge across barWidth, and from its top down
						// to the plot bottom.
						if(x > x1 && x < (x1+barWidth) && y > y1 && y<(height-insets+yShift))
						{
							// get the value out of it..
							//turn off if it is on already..
							if((i != selectedBar) || (selectedCompareBar != 0))
							{
								showBarValue = true;
								selectedBar = i;
								selectedCompareBar = 0;
								selectedXValue = xValues[i];
								selectedYValue = yValues[i];
								selectedBarXLocation = x1;
								selectedBarYLocation = y1;
							}
							else
							{
								showBarValue= !showBarValue;
								selectedBar = i;
								selectedCompareBar = 0;
								selectedXValue = xValues[i];
								selectedYValue = yValues[i];
								selectedBarXLocation = x1;
								selectedBarYLocation = y1;
							}
							Refresh();
							return;
						}


					}

					// if it has not returned yet means that this point doesnot
					// lie on the first bar array....now check for other arrays also ...
					int currCompareBar = 0;
					// Tests each comparison set the same way, with positions rebuilt from that
					// set's values.
					foreach(double[] yValuesTemp in compareBars)
					{
						++currCompareBar;
						for(int j =0;j<xDeviceValues.Length;j++)
						{
							yDeviceValues[j] = (yValuesTemp[j] - minY)/(yScalingRatio);
							yDeviceValues[j] = height-yDeviceValues[j]-insets+yShift;
							xDeviceValues[j] = j/(xScalingRatio) + initialSpace;
							xDeviceValues[j] = xDeviceValues[j] + insets+xShift;

						}

						for(int j=0;j<xDeviceValues.Length;j++)
						{
							x1 = (int)xDeviceValues[j];
							y1 = (int)yDeviceValues[j];
							// Hit test against compare set currCompareBar, shifted currCompareBar bar widths
							// right as in drawing.
							if(x > (x1 +(currCompareBar)*barWidth) && x < (x1+(currCompareBar+1)*barWidth) && y > y1 && y<(height-insets+yShift))
							{
								// get the value out of it..
								//turn off if it is on already..
								if((j != selectedBar) || (selectedCompareBar != currCompareBar))
								{
									showBarValue = true;
									selectedBar = j;
									selectedCompareBar = currCompareBar;
									selectedXValue = xValues[j];
									selectedYValue = yValuesTemp[j];
									selectedBarXLocation = x1 + currCompareBar*barWidth;
									selectedBarYLocation = y1;
								}
								else
								{
									showBarValue= !showBarValue;
									selectedBar = j;
									selectedCompareBar = currCompareBar;
									selectedXValue = xValues[j];
									selectedYValue = yValuesTemp[j];
									selectedBarXLocation = x1 + currCompareBar*barWidth;
									selectedBarYLocation = y1;
								}
								Refresh();
								return;
							}


						}

					}

				}//end if

			}
		}
		public Color BackgroundColor
		{
			set { backgroundColor = value; }
			get { return backgroundColor; }
		}
		public Color BorderColor
		{
			set { borderColor = value; }
			get { return borderColor; }
		}
		public bool XGridOn
		{
			set { xGridOn = value; }
			get { return xGridOn; }
		}
		public bool YGridOn
		{
			set { yGridOn = value; }
			get { return yGridOn; }
		}
		public Color XGridColor
		{
			set{ xGridColor = value;}
			get { return xGridColor; }
		}
		public Color YGridColor
		{
			set{ yGridColor = value;}
			get { return yGridColor; }
		}
		public bool XAxisOn
		{
			set { xAxisOn = value; }
			get { return xAxisOn; }
		}
		public bool YAxisOn
		{
			set { yAxisOn = value; }
			get { return yAxisOn; }
		}
		public Color AxesColor
		{
			set { axesColor = value; }
			get { return axesColor; }
		}
		public bool TitleOn
		{
			set { titleOn = value;}
			get { return titleOn; }
		}
		public Color GraphBgColor 
		{
			set { graphBgColor = value;}
			get { return graphBgColor; }
		}
		public int ValuesFontSize
		{
			set
			{
				// A size of zero or less becomes 8. The new font also sets the offsets of the
				// annotation text.
				if(value <=0)
				{
					valuesFontSize = 8;
				}
				else
				valuesFontSize = value;
				valuesFont = new Font("Arial",valuesFontSize,FontStyle.Regular);
			}
			get { return valuesFontSize;}
		}
		public int LabelsFontSize
		{
			set 
			{ 
				// A size of zero or less becomes 10, and a new label font is built.
				if(value <= 0)
					labelsFontSize = 10 ;
				else
					labelsFontSize = value;
				labelFont = new Font("Arial",labelsFontSize,FontStyle.Regular);
			}
			get { return labelsFontSize;}
		}
		public int TitleFontSize
		{
			set 
			{
				// A size of zero or less becomes 12, and a new bold title font is built.
				if(value <= 0)
				{
					titleFontSize = 12;
				}
				else
				titleFontSize = value;
				titleFont = new Font("Arial",titleFontSize,FontStyle.Bold);
			}
			get { return titleFontSize; }
		}
		public bool XLabelOn
		{
			set { xLabelOn = value; }
			get { return xLabelOn; }
		}
		public bool YLabelOn 
		{
			set { yLabelOn = value; }
			get { return yLabelOn; }
		}
		public bool ShowDropLineForTheSelectedBar
		{
			set { showDropLineForTheSelectedBar = value;}
			get { return showDropLineForTheSelectedBar;}
		}
		public Font NodalValuesFont
		{
			set{ this.nodalValuesFont = value;}
			get {return nodalValuesFont;}
		}
		public Color DropLinesColor
		{
			set { dropLinesColor = value; }
			get { return dropLinesColor; }
		}
		public Color SelectedNodalValueColor
		{
			// Write-only; it replaces the annotation brush.
			set { nodalValuesBrush = new SolidBrush(value); }
		}
		public int InitialSpace
		{
			set { 
				// Clamped to plus or minus insets+xShift as they stand at set time. Example:
				// insets 30 and xShift 0 turn 45 into 30.
				if(value < -(insets+xShift))
					value = -(insets+xShift);
				if(value > (insets+xShift))
					value = (insets+xShift);
				initialSpace = value;
			}
			get { return initialSpace; }
		}
		public Color TitleColor
		{
			set { titleColor = value; }
			get { return titleColor; }
		}
		public Color LabelColor
		{
			set { labelColor = value; }
			get { return labelColor; }
		}
		public Color BarColor
		{
			// Replaces the brush, and the getter reads the color back from it.
			set { barBrush = new SolidBrush(value); }
			get { return barBrush.Color; }
		}
		public Color BarBorderColor
		{
			set { barBorderColor = value; }
			get { return barBorderColor; }
		}
		public bool BarBordersOn
		{
			set { barBordersOn = value; }
			get { return barBordersOn; }
		}
		public bool XValuesOn
		{
			set { xValuesOn = value; }
			get { return xValuesOn; }
		}
		public bool YValuesOn
		{
			set { yValuesOn = value; }
			get { return yValuesOn; }
		}
		public void addTargetLineAt(double target)
		{
			// No range check or duplicate check here; a line outside the y range is skipped at
			// paint time.
			targetLineValues.Add(target);
		}
		public bool TargetLinesOn
		{
			set { targetLinesOn = value; }
			get { return targetLinesOn; }
		}
		public Color TargetLinesColor
		{
			set { targetLinesColor = value; }
			get { return targetLinesColor; }
		}
		public void CompareBars(double[] dataSet,string description)
		{
			// A comparison set needs non-null main data of equal lengths and must match that
			// length itself. The set is stored by reference alongside its description.
			if(dataSet == null)
			{
				throw new IncompatibleDataException(xValues,dataSet,description);
			}
			if(xValues == null || yValues == null)
			{
				throw new IncompatibleDataException(xValues,yValues);
			}
			if(xValues.Length != yValues.Length)
			{
				throw new IncompatibleDataException(xValues,yValues);
			}
			if(dataSet.Length != xValues.Length)
			{
				throw new IncompatibleDataException(xValues,dataSet,description);
			}
			compareBars.Add(dataSet);
			compareBarDescription.Add(description);
		}
		public bool ShowLabelForTheSelectedBar
		{
			set { showLabelForTheSelectedBar = value; }
			get { return showLabelForTheSelectedBar; }
		}
		public bool ShowYValueOnlyForTheSelectedBar
		{
			set { showYValueOnlyForTheSelectedBar = value; }
			get { return showYValueOnlyForTheSelectedBar; }
		}
		public void CompareBars(double[] dataset,string description,Color compareBarColor)
		{
			CompareBars(dataset,description);
			int compareBarsCount = compareBars.Count;
			// The color fills palette slot count-1 only for the first ten sets; for later sets the
			// argument is ignored and the last entry is used.
			if(compareBarsCount <= compareBarColors.Length)
			{
				compareBarColors[compareBarsCount-1] = compareBarColor;
			}
		}
		public bool EventsEnabled
		{
			set { eventsEnabled = value; }
			get { return eventsEnabled; }
		}
		public int EventsButtonSize
		{
			// Sizes below 4 become 4.
			set { if(value < 4) value = 4; eventsButtonSize= value;}
			get { return eventsButtonSize; }
		}
		public double[] XValues
		{
			set {
				// While yValues is unset, any non-null array is accepted, even an empty one. After
				// that the array must be non-empty and match yValues in length. Null always
				// throws.
				if(this.yValues == null)
				{
					if(value != null)
						this.xValues = value;
					else throw new IncompatibleDataException(value,yValues);
					//one of data sets is null... throws exception...
				}
				else
				{
					if(value == null)
					{
						throw new IncompatibleDataException(value,yValues);
					}
					else
					{
						if(value.Length == 0)
						{
							throw new IncompatibleDataException();
						}
						if(value.Length == yValues.Length)
						{
							this.xValues = value;
						}
						else throw new IncompatibleDataException(value,yValues);
					}
				}
			}
			get
			{
				return xValues;
			}
		}
		public double[] YValues
		{
			set {
				// Mirrors the XValues rules against xValues.
				if(this.xValues == null)
				{
					if(value != null)
						this.yValues = value;
					else throw new IncompatibleDataException(xValues,value);
					//one of data sets is null... throws exception...
				}
				else
				{
					if(value == null)
					{
						throw new IncompatibleDataException(xValues,value);
					}
					else
					{
						if(value.Length == 0)
						{
							throw new IncompatibleDataException();
						}

						if(value.Length == xValues.Length)
						{
							this.yValues = value;
						}
						else throw new IncompatibleDataException(xValues,value);
					}
				}
			}
			get
			{
				return yValues;
			}
		}
		public int Insets
		{
			set 
			{ 
				// A negative value becomes 0, and a value of half the cached width or more becomes
				// a quarter of it. Example: width 200 turns 120 into 50. Shifts clamped earlier
				// are not checked again.
				if(value <0)
					value = 0;
				if(value >= width/2)
					value = width/4;
				insets = value;
			}
			get { return insets; }
		}
		public string MainBarLabel
		{
			set { mainBarLabel = value; }
			get { return mainBarLabel; }
		}
	}//end class
}//end namespace
