using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace SelmeBex.MG
{
   
   #region Base Libraries
	
	public class LineGraph : Control
	{		
		/*
		 * COMPONENT DECLARATIONS
		 */
		private double[] xValues;					// List of x values to be plotted
		private double[] yValues;					// List of y values to be plotted
		private double[] xDeviceValues;				// List of equivalent device x coordinated for xValues
		private double[] yDeviceValues;				// List of equivalent device w coordinated for yValues
		private int xGrid = 5;						// Number of grids to be plotted along x coordinates 
		private double selectedXValue;			    // The x value selected by the user
		private double selectedYValue;				// The y value selected by the user
		private double xScalingRatio;                   // The ratio to scale x values into device coordinates
		private double yScalingRatio;                   // The ratio to scale y values into device coordinates
		private double minX;						// Minimum x value in xValues
		private double minY;						// Minimum y value in yValues
		private int selectedXDeviceValue;				// The x coordinates of the device corresponding to the selectedXValue
		private int selectedYDeviceValue;				// The y coordinates of the device corresponding to the selectedYValue
		private int insets = 30;					// Insets around the Graph
		private int xShift = 0;						// The amount by which graph is to be shifted along x coordinates
		private int yShift = 0;						// The amount by which graph is to be shifted along y coordinates
		private int width;							// The width of the Control
		private int height;							// The height of the control
		private int graphWidth;						// The width of the Graph
		private int graphHeight;					// The height of the Graph
		private int precision = 2;					// Characters kept from the decimal point on: 2 shows one digit after it
		private string xLabel = "XLabel";			// The label to be displayed along x axis
		private string yLabel = "YLabel";			// The label to be displayed along y axis
		private string title = "Title";				// The title to be displayed
		private int titleFontSize = 12;				// The font size of the title
		private int labelsFontSize = 10;			// The font size of the labels
		private int valuesFontSize = 8;				// The font size of the numbers
		private ArrayList targetLineValues;			// The target line k of type y = k
		private Pen pen;							// The pen to draw required lines
		private SolidBrush backgroundBrush;			// The brush to paint background
		private SolidBrush nodeBrush;				// Brush to fill the ellipses marking nodes
		private SolidBrush graphBgBrush;			// Brush to paint background of the graph
		private SolidBrush textBrush;				// Brush to draw text
		private SolidBrush nodalValuesBrush;		// Brush to draw the x and y value associated with the selected node
		private int selectedNode = 0;				// The node selected by the user to display its corresponding x and y values
		private int nodeSize = 2;					// The diameter of the ellipse marking any node
		private Font labelFont;						// Font to draw the labels
		private Font titleFont;						// Font to draw Title
		private Font valuesFont;					// Font to draw values and number
		private Font nodalValuesFont;				// Font to draw the x and y values associated with the selected node
		private Color[] compareLineColors = new Color[10];	// Array of colors to draw the compare lines
		private ArrayList compareLineDescription;	// List of descriptions of the compare lines
		private ArrayList compareLines;				// List of values of all compare lines
		private Color borderColor = Color.CornflowerBlue;		// Color of the border
		private Color axesColor = Color.Black;		// Color of the axes
		private Color xGridColor = Color.CornflowerBlue;		// Color of the x grids
		private Color yGridColor = Color.CornflowerBlue;		// Color of the y grids
		private Color graphBgColor = Color.Honeydew;// Color of the background of the graph
		private Color lineColor = Color.Black;		// Color of the Line
		private Color backgroundColor = Color.CornflowerBlue; // Color of the Background
		private Color dropLinesColor = Color.Firebrick; // Color of the drop lines dropped at the selected node
		private Color nodeColor = Color.Red;		// Color of the nodes
		private Color targetLinesColor = Color.DarkViolet;		// Color of the target lines
		private bool borderOn = true;				// true if border is to be displayed, false otherwise
		private bool xAxisOn = true;				// true if x-axis is to be displayed, false otherwise
		private bool yAxisOn = true;				// true if y-axis is to be displayed, false otherwise
		private bool titleOn = true;				// true if title is to be displayed, false otherwise
		private bool xGridOn = true;				// true if x-grids are to be displayed, false otherwise
		private bool yGridOn = true;				// true if y-grids are to be displayed, false otherwise
		private bool showNodeValue = false;			// true if showing x and y value of the selected node, false otherwise
		private bool showXDropLineForTheSelectedNode = true; // true if x drop lines are to be displayed for the selected node, false otherwise
		private bool showYDropLineForTheSelectedNode = true; // true if y drop lines are to be displayed for the selected node, false otherwise
		private bool nodesOn = true;				// true if nodes are to be displayed, false otherwise
		private bool yLabelOn = true;				// true if y label is to be displayed, false otherwise
		private bool xLabelOn = true;				// true if x label is to be displayed, false otherwise
		private bool targetLinesOn = true;			// true if the target lines are to be displayed
		private bool eventsEnabled = true;			// true if tap events can be generated to toggle any setting
		private bool showLabelForTheSelectedLine = true; // true if showing the label of the selected line
		private bool highLightMainLine = true;		// true if highlighting the main line
		private int eventsButtonSize = 6;			// Size of the button to toggle the eventsEnabled option
		private int selectedLine = 0;				// The line selected by the user. 0 for the main line data set.
		private string mainLineLabel = "";			// The label of the main line
		
        #region SETTERS AND GETTERS		
		/* SETTERS AND GETTERS FOR ALL PROPERTIES */

		/*
		 * This method sets the visibility of the border.
		 * Default value is true. 
		 */

		public bool BorderOn {
			set	{
				borderOn = value;
			}
			get	{
				return borderOn;
			}
		}

		// This method sets the number of grids to be drawn along x axis
		// Default value is 5

		public int XGrid {
			set	{
				if(value <= 0)
				   value = 5;
				xGrid = value;
			}

			get	{
				return xGrid;
			}
		}

		/*
		 * The shift of the graph along x coordinates in pixels
		 * Default value is 0;
		 */

		public int XShift {
			set	{
				// The graph should not be shifted off the view area
				if(value < insets && value > (-1*insets) ) {
					xShift = value;
				}
				else if (value >= insets ) {
					xShift = insets;
				}
				else if (value <= (-1*insets) ) {
					xShift = 0 - insets;
				}
			}
			get	{
				return xShift;
			}
		}

		/*
		 * The shift of the graph along y coordinates in pixels
		 * Default value is 0;
		 */

		public int YShift {
			set	{
				// The graph should not be shifted off the view area
				if(value < insets && value > (-1*insets) ) {
					yShift = value;
				}
				// A value inside the range is stored first. This check can only overwrite it when
				// the value lies outside the range, so the result matches XShift.
				if (value >= insets ) {
					yShift = insets;
				}
				else if (value <= (-1*insets) ) {
					yShift = 0 - insets;
				}
			}
			get	{
				return yShift;
			}
		}

		// The title to be displayed
		// Default value : Title

		public string Title {
			set	{
				title = value;
			}
			get	{
				return title;
			}
		}	

		// Return the maximum number in any array

		private double getMaxValue(double[] array) {
			double max = array[0];
			foreach(double d in array) {	
				if (max < d) 
					max = d;
			}
			return max;
		}

		/*
		 *  The method to draw the border around control area
		 */ 
		
		private void drawBorder(Graphics g,int x,int y,int w,int h) {
			// The pen is shared by every drawing step, so its color is restored afterwards and
			// later lines keep the color they expect.
			Color saveColor = pen.Color;
			pen.Color = borderColor;
			g.DrawRectangle(pen,x,y,w,h);
			pen.Color = saveColor;
		}

		#endregion

		#region BASE METHODS

		/*
		 * This method draws the grid around the graph
		 */

		private void drawGrid(Graphics g) {

			// The grid spacing comes from the width only. The same spacing is used vertically, so
			// the cells are square and the number of horizontal lines depends on the height. For
			// example, a width of 240 with xGrid 5 gives 48 pixels, and a height of 140 gets lines
			// at 0, 48 and 96.
			int xGridDistance = (int)(this.graphWidth/(double)xGrid);
			int yGridDistance = xGridDistance;
			// A zero or negative spacing would never reach the end of the loops below.
			if (xGridDistance <= 0) {
				return;
			}

			// draw the grid

			// draw horizontal grid lines

			if (xGridOn) {
				Color saveColor = pen.Color;
				pen.Color = xGridColor;
				for(int i=0;(i*yGridDistance) < graphHeight;i++) {
					// Y grows downward on the device, so each row is measured up from height -
					// insets, the bottom of the graph area, and then moved by yShift.
					g.DrawLine(pen,insets+xShift,height-(insets-yShift+i*yGridDistance),graphWidth+insets+xShift,height-(insets-yShift+i*yGridDistance));
				}
				pen.Color = saveColor;
			}

			// draw vertical grid lines

			if (yGridOn) {
				Color saveColor = pen.Color;
				pen.Color = yGridColor;
				for(int i=0;(i*xGridDistance) < graphWidth;i++) {
					g.DrawLine(pen,insets+xShift+i*xGridDistance,insets+yShift+graphHeight,insets+xShift+i*xGridDistance,insets+yShift);
				}
				pen.Color = saveColor;
			}
		}


		/*
		 * The logic to draw the visual graph
		 */
		
		private void PaintLineGraph(Object sender,PaintEventArgs args) {
			
			// Get the graphics object to draw

			Graphics graphicsObj = args.Graphics;

			// args is used one line above to read Graphics, so a null args would already have
			// thrown before this check runs.
			if (args == null || graphicsObj == null) {
				MessageBox.Show("Could not draw the LineGraph","MicroGraphs");
				return;
			}
		
			// Check if the xValues and yValues are initialized

			if (xValues == null || yValues == null) {
				// Painting needs both data arrays; until then nothing is drawn.
				return;
			}

			// First, draw background

			graphicsObj.FillRectangle(backgroundBrush,0,0,width,height);

			// calculate the width and height of the graph

			graphWidth = width - 2*insets;
			graphHeight = height - 2*insets;

			// draw graph background

			graphicsObj.FillRectangle(graphBgBrush,insets+xShift,insets+yShift,graphWidth,graphHeight);

			// draw border
			
			if (borderOn) {
				drawBorder(graphicsObj,insets+xShift,insets+yShift,graphWidth,graphHeight);
			}
			
			// draw grid
			
			if(xGridOn || yGridOn) {
				drawGrid(graphicsObj);
			}

			// Save pen color

			Color saveColor;

			// draw xAxis and yAxis if desired
			
			if(xAxisOn) {
				saveColor = pen.Color;
				// Each axis is drawn twice, one pixel apart, to make it two pixels thick with a
				// one-pixel pen.
				pen.Color = axesColor;
				graphicsObj.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift+graphWidth,insets+yShift+graphHeight);
				// ensure thickness
				graphicsObj.DrawLine(pen,insets+xShift,insets+yShift+graphHeight+1,insets+xShift+graphWidth,insets+yShift+graphHeight+1);
				pen.Color = saveColor;
			}
			
			if(yAxisOn) {
				saveColor = pen.Color;
				pen.Color = axesColor;
				graphicsObj.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift,insets+yShift);
				// ensure thickness
				graphicsObj.DrawLine(pen,insets+xShift-1,insets+yShift+graphHeight,insets+xShift-1,insets+yShift);
				pen.Color = saveColor;
			}

			// draw title
			
			if(titleOn) {
				// The title starts at the horizontal centre of the graph, so its left edge sits in
				// the middle and the text is not centred.
				graphicsObj.DrawString(title,titleFont,textBrush,(float)(insets+xShift+ graphWidth/2),(float)(0+yShift+0 + 2));
			}
	
			// Draw label along x axis
		
			if(xLabelOn) {
				graphicsObj.DrawString(xLabel,labelFont,textBrush,(float)(insets+xShift+ 4),(float)(graphHeight+insets+yShift+labelsFontSize+2));
			}
			
			// draw label along y axis

			if(yLabelOn) {
				graphicsObj.DrawString(yLabel,labelFont,textBrush,(float)(0 + xShift + 4),(float)(0+yShift + 4));
			}			

			// Draw the actual graph

			drawLineGraph(graphicsObj);

		}
		
		/*
		 * Returns the minimum value in any array
		 */
				 
		private double getMinValue(double[] array) {
			double min = array[0];
			foreach(double d in array) {	
				if (min >d) 
					min = d;
			}
			return min;
		}
		



		#endregion

		#region DEVICE EVENT HANDLERS

		/*
		 * Method to react on the tap event on the Pocket PC equivalent.
		 * Specifically, it is to handle all events generated by the user on nodes
		 */


		private void StylusTap(Object sender,MouseEventArgs e) {

			// Get the exact point where the tap was performed
			int x = e.X;
			int y = e.Y;

			// First, check if any event options are clicked on
			// If clicked on event options and events are disabled, simply re-enable the events
			// Otherwise redisplay the handler

			if (x > base.Width-eventsButtonSize-1 && y > base.Height-eventsButtonSize-1) {
				eventsEnabled = !eventsEnabled;
				if (eventsEnabled) {
					MessageBox.Show("Events are enabled","MicroGraphs");
					Refresh();
				}
				else {
					MessageBox.Show("Events are disabled","MicroGraphs");
					Refresh();
				}
				return;
			}

			// If events are disabled, return
			if (!eventsEnabled)
				return;

			// Now check if the tap is on an edge or a corner of the graph
			// If the tap is on the x axis, display the x axis if it is off and vice-versa

			if (x > insets+xShift+4 && x < insets+xShift+graphWidth-4 && y > insets+yShift+graphHeight-2 && y < insets+yShift+graphHeight+2) {
				xAxisOn = !xAxisOn;
				Refresh();
				return;
			}

			// If the tap is on the Y axis, display the Y axis if it is off and viceversa
			if (x > insets+xShift -2 && x < insets+xShift + 2 && y > insets+yShift+4 && y < insets+yShift+graphHeight-4) {
				yAxisOn = !yAxisOn;
				Refresh();
				return;
			}


			// If the tap is on the right edge, display the X axis grids if they are off and viceversa
			if (x > insets+xShift+graphWidth-2 && x < insets+xShift+graphWidth+2 && y > insets+yShift+4 && y < insets+yShift+graphHeight-4) {
				xGridOn = !xGridOn;
				Refresh();
				return;
			}

			// If the tap is on the top edge, display the Y grids if they are off and viceversa
			if (x > insets+xShift+4 && x < insets+xShift+graphWidth-4 && y > insets+yShift-2 && y < insets+yShift+2) {
				yGridOn = !yGridOn;
				Refresh();
				return;
			}

			// If the tap is on the lower right corner, display the x label if it is off and viceversa

			if (x > insets+xShift+graphWidth-4 && x < insets+xShift+graphWidth+4 && y > insets+yShift+graphHeight-4 && y < insets+yShift+graphHeight+4) {
				xLabelOn = !xLabelOn;
				Refresh();
				return;
			}

			// If the tap is on the upper left corner, display the y label if it is off and viceversa

			if (x > insets+xShift-4 && x < insets+xShift+4 && y > insets+yShift-4 && y < insets+yShift+4) {
				yLabelOn = !yLabelOn;
				Refresh();
				return;
			}

			// If the tap is on the upper right corner, display the Title if it is off and viceversa

			if (x > insets+xShift+graphWidth-4 && x < insets+xShift+graphWidth+4 && y > insets+yShift-4 && y < insets+yShift+4) {
				titleOn = !titleOn;
				Refresh();
				return;
			}

			// If the tap is on the lower left corner, display the node if it is off and viceversa

			if (x > insets+xShift-4 && x < insets+xShift+4 && y > insets+yShift+graphHeight-4 && y < insets+yShift+graphHeight+4) {
				nodesOn = !nodesOn;
				Refresh();
				return;
			}

			int holderX;
			int holderY;

			// Check if tap was performed on nodes of main line set

			if (xDeviceValues != null && yDeviceValues != null) {
				for(int i=0;i<xDeviceValues.Length;i++) {
					holderX = (int)xDeviceValues[i];
					holderY = (int)yDeviceValues[i];
					if (x > holderX-nodeSize-2 && x < holderX+nodeSize+2 && y > holderY-nodeSize-2 && y < holderY+nodeSize+2) {
						// Tapping the node that is already selected toggles its value display.
						// Tapping any other node selects it and always shows the values.
						if ( (i == selectedNode && selectedLine == 0) ) {
						showNodeValue = !showNodeValue;
						selectedNode = i;
						selectedLine = 0;
						selectedXValue = xValues[i];
						selectedYValue = yValues[i];
						selectedXDeviceValue = (int)(this.xDeviceValues[i]);
						selectedYDeviceValue = (int)(this.yDeviceValues[i]);
						}
						else {
						showNodeValue = true;
						selectedNode = i;
						selectedLine = 0;
						selectedXValue = xValues[i];
						selectedYValue = yValues[i];
						selectedXDeviceValue = (int)(this.xDeviceValues[i]);
						selectedYDeviceValue = (int)(this.yDeviceValues[i]);
						}
						Refresh();
						return;
					}
				}
			}

			double xHolder;
			double yHolder;
			int lineCount = 0;

			// Check if tap was performed on nodes of a compare line set
			// Need the actual y value of the node

			foreach(double[] compareLine in compareLines) {
				lineCount++;
				// This assumes xDeviceValues is set. If a paint has not run yet, it is null and
				// the loop throws as soon as a compare line exists.
				for(int i=0;i<xDeviceValues.Length;i++) {
					xHolder = (int)xDeviceValues[i];
					yHolder = compareLine[i];
					// The compare y value is mapped with the same minY and yScalingRatio as the
					// main line, so a hit here matches where the node was drawn on the last paint.
					yHolder = (yHolder-minY)/yScalingRatio;
					yHolder = height - yHolder - insets + yShift;
					if (x > xHolder-nodeSize-2 && x < xHolder+nodeSize+2 && y > yHolder-nodeSize-2 && y < yHolder+nodeSize+2) {
						if ( (i == selectedNode && lineCount == selectedLine) ) {
						showNodeValue = !showNodeValue;
						selectedNode = i;
						selectedLine = lineCount;
						selectedXValue = xValues[i];
						selectedYValue = compareLine[i];
						selectedXDeviceValue = (int)(this.xDeviceValues[i]);
						selectedYDeviceValue = (int)(yHolder);
						}
						else {
						showNodeValue = true;
						selectedNode = i;
						selectedLine = lineCount;
						selectedXValue = xValues[i];
						selectedYValue = compareLine[i];
						selectedXDeviceValue = (int)(this.xDeviceValues[i]);
						selectedYDeviceValue = (int)(yHolder);
						}
						Refresh();
						return;
					}
				}
			}
		}
		#endregion

		#region BEHAVIOR
		/* 
		 *  Setters and getters to modify the behavior and appearance
		 */

		public Color BackgroundColor {
			set	{
				backgroundColor = value;
				backgroundBrush.Color = value;
			}
			get	{
				return backgroundColor;
			}
		}

		public Color BorderColor {
			set	{
				borderColor = value;
			}
			get	{
				return borderColor;
			}
		}

		/* 
		 * property to indicate grids along x coordinates
		 */

		public bool XGridOn {
			set	{
				xGridOn = value;
			}
			get	{
				return xGridOn;
			}
		}

		/* 
		 * property to indicate grids along y coordinates
		 */

		public bool YGridOn {
			set	{
				yGridOn = value;
			}
			get	{
				return yGridOn;
			}
		}

		/*
		 * Indicate color of x grids
		 */

		public Color XGridColor {
			set	{
				xGridColor = value;
			}
			get	{
				return xGridColor;
			}
		}

		/*
		 * Indicate color of y grids
		 */

		public Color YGridColor {
			set	{
				yGridColor = value;
			}
			get	{
				return yGridColor;
			}
		}

		/*
		 * Indicate visibility of x axis
		 */

		public bool XAxisOn {
			set	{
				xAxisOn = value;
			}
			get	{
				return xAxisOn;
			}
		}

		/*
		 * Indicate visibility of y axis
		 */

		public bool YAxisOn {
			set	{
				yAxisOn = value;
			}
			get	{
				return yAxisOn;
			}

		}

		/* 
		 * Sets the color of the axes
		 */

		public Color AxesColor {
			set	{
				axesColor = value;
			}
			get	{
				return axesColor;
			}
		}

		/*
		 * Sets the visibility of the title
		 */

		public bool TitleOn {
			set	{
				titleOn = value;
			}
			get	{
				return titleOn;
			}
		}

		/*
		 * Sets the color of the GraphBackground
		 */

		public Color GraphBgColor {
			set	{
				graphBgColor = value;
				graphBgBrush.Color = value;
			}
			get	{
				return graphBgColor;
			}
		}

		/* 
		 * Sets color of the line
		 */

		public Color LineColor {
			set {
				lineColor = value;
			}
			get {
				return lineColor;
			}
		}

		/* 
		 * Sets font size of the numbers displayed along the coordinates
		 */

		public int ValuesFontSize {
			set	{
				if (value <= 0) 
					valuesFontSize = 8;
				else
					valuesFontSize = value;
				// A new Font is built on every set, and the one it replaces is not disposed here.
				valuesFont = new Font("Arial",valuesFontSize,FontStyle.Regular);

			}
			get {
				return valuesFontSize;
			}
		}

		/* 
		 * Sets font size of the labels 
		 */

		public int LabelsFontSize {
			set	{
				if (value <= 0) 
					labelsFontSize = 10;
				else
					labelsFontSize = value;

				labelFont = new Font("Arial",labelsFontSize,FontStyle.Regular);
			}
			get {
				return labelsFontSize;
			}
		}

		/*
		 * Sets font size of the title
		 */

		public int TitleFontSize {
			set	{
				if (value <= 0) 
					titleFontSize = 12;
				else
					titleFontSize = value;

				titleFont = new Font("Arial",titleFontSize,FontStyle.Bold);
			}
			get {
				return titleFontSize;
			}
		}

		/*
		 * Sets visibility of the x label
		 */

		public bool XLabelOn {
			set	{
				xLabelOn = value;
			}
			get	{
				return xLabelOn;
			}
		}

		/* 
		 * Sets visibility of the y label
		 */

		public bool YLabelOn {
			set	{
				yLabelOn = value;
			}
			get	{
				return yLabelOn;
			}
		}

		/* 
		 * Sets the visibility of all nodes
		 */

		public bool NodesOn {
			set	{
				nodesOn = value;
			}
			get	{
				return nodesOn;
			}
		}

		/*
		 * Sets the color of all nodes
		 */

		public Color NodeColor {
			set	{
				nodeColor = value;
			}
			get	{
				return nodeColor;
			}
		}

		/*
		 * Sets the visibility of the drop line for the selected node
		 * corresponding to the x coordinate
		 */
			
		public bool ShowXDropLineForTheSelectedNode {
			set	{
				showXDropLineForTheSelectedNode = value;
			}
			get	{
				return showXDropLineForTheSelectedNode;
			}

		}

		/*
		 * Sets the visibility of the drop lines for the selected node
		 * corresponding to the y coordinates
		 */

		public bool ShowYDropLineForTheSelectedNode {
			set	{
				showYDropLineForTheSelectedNode = value;
			}
			get	{
				return showYDropLineForTheSelectedNode;
			}
		}

		/*
		 * Sets the size of the node
		 */
		
		public int NodeSize {
			set	{
				if (value >= 0) 
					nodeSize = value;
				else
					nodeSize = 2;
			}
			get	{
				return nodeSize;
			}
		}

		/* sets the size of the font used to display x and y values of the selected node */

		public float NodalValuesFontSize {
			// Only the font is stored. The getter reads the size back from nodalValuesFont.
			set	{
				if (value <=0)
					value = 10;
				nodalValuesFont = new Font("Arial",value,FontStyle.Bold);
			}
			get	{
				return nodalValuesFont.Size;
			}
		}

		/* sets the color of the drop lines for the selected node */

		public Color DropLinesColor {
			set	{
				dropLinesColor = value;
			}
			get	{
				return dropLinesColor;
			}
		}

		/* sets the color of the x and y values display for the selected node */

		public Color SelectedNodalValueColor {
			set	{
				nodalValuesBrush = new SolidBrush(value);
			}
			get	{
				return nodalValuesBrush.Color;
			}
		}

		// Add a target line

		public void addTargetLineAt(double target) {
			targetLineValues.Add(target);
		}

		// Set visibility of the target lines

		public bool TargetLinesOn {
			set	{
				targetLinesOn = value;
			}
			get	{
				return targetLinesOn;
			}
		}

		// Set the color of the target lines

		public Color TargetLinesColor {
			set	{
				targetLinesColor = value;
			}
			get	{
				return targetLinesColor;
			}
		}

		/*
		 * Add a compare line
		 */
 
		public void CompareLines(double[] dataSet, string description) {
			
			// First check if dataSet is initialized and if it has any values

			if (dataSet == null) {
				throw new IncompatibleDataException(xValues,dataSet,description);
			}

			// Check if xValues and yValues are established

			if (xValues == null || yValues == null) {
				throw new IncompatibleDataException(xValues,yValues);
			}

			
			// Check if compareLine has values in the same ratio as of the given xValues and yValues
			if (xValues.Length != yValues.Length) 
				throw new IncompatibleDataException(xValues,yValues);

			// A compare line of the same length as xValues is accepted even when xValues is empty.
			if (dataSet.Length != xValues.Length)
				throw new IncompatibleDataException(xValues,dataSet,description);
			
			compareLines.Add(dataSet);
			compareLineDescription.Add(description);
		}

		/*
		 * Sets visibility of highlighted effect of the main line
		 */

		public bool HighLightMainLine {
			set	{
				highLightMainLine = value;
			}
			get	{
				return highLightMainLine;
			}
		}

		/* 
		 * Sets visibility of the label of the line of the selected node
		 */

		public bool ShowLabelForTheSelectedLine {
			set	{
				showLabelForTheSelectedLine = value;
			}
			get	{
				return showLabelForTheSelectedLine;
			}
		}

		/* sets the visibility of the events */

		public bool EventsEnabled {
			set	{
				eventsEnabled = value;
			}
			get	{
				return eventsEnabled;
			}
		}

		/* 
		 * Sets the size of the Events button
		 */

		public int EventsButtonSize {
			set	{
				if (value < 4)
					value = 4;
				eventsButtonSize = value;
			}
			get	{
				return eventsButtonSize;
			}
		}
		
		#endregion
		
		#region GET AND SET METHODS

		// Get and Set methods

		public double[] XValues {
			set	{

				// While yValues is unset, any non-null array is accepted, including an empty one.
				// The length check only applies once both sides exist, so the first array set is
				// not checked against the second until the second is assigned.
				if(yValues == null) {
					if (value == null)
					throw new IncompatibleDataException(value,yValues);
					else
					{
						xValues = value;
					}
				}
				else {
					if (value == null)
					{
						throw new IncompatibleDataException(value,yValues);
					}
					else {
						if (value.Length == 0)
						throw new IncompatibleDataException();
						else if (value.Length != yValues.Length)
						throw new IncompatibleDataException(value,yValues);
						else {
						xValues = value;
						}
					}
				}

			}
			get	{
				return xValues;
			}
		}

        /// <summary>
        /// Direct access to the internal data array of this control
        /// </summary>

        public double[] YValues
        {
            set
            {

                // This follows the same rules as XValues: lengths are checked only once xValues
                // has been set.
                if (xValues == null)
                {
                    if (value == null) throw new IncompatibleDataException(xValues, value);
                    else
                    {
                        yValues = value;
                    }
                }
                else {
                    if (value == null)
                    {
                        throw new IncompatibleDataException(xValues, value);
                    }
                    else
                    {
                        if (value.Length == 0)
                            throw new IncompatibleDataException();
                        else if (value.Length != xValues.Length)
                            throw new IncompatibleDataException(xValues, value);
                        else {
                            yValues = value;
                        }
                    }
                }

            }
            get
            {
                return yValues;
            }
        }

        /// <summary>
        /// Set the insets of the graph.
        /// Insets are the margins between the control boundaries and the actual graph view area.
        /// Default value is 30.
        /// </summary>

        public int Insets
        {
            set
            {
                if (value < 0)
                    value = 0;
                // Keeps the two margins narrower than the control. For example, with a width of
                // 200, a value of 100 or more becomes 50. The width is the cached field, so before
                // a size is given it is 0 and every value of 0 or more becomes 0.
                if (value >= this.width / 2)
                    value = this.width / 4;
                insets = value;
            }
            get
            {
                return insets;
            }
        }

        /// <summary>
        /// Sets the label of the main line
        /// </summary>

        public string MainLineLabel
        {
            set
            {
                mainLineLabel = value;
            }
            get
            {
                return mainLineLabel;
            }

        }
        #endregion

        #region Compare lines
        /// <summary>
        /// The main logic to draw the line graph.
        /// This method draws the compare lines and then the main line.
        /// </summary>
        /// <param name="g"></param>

        private void drawLineGraph(Graphics g)
        {

            #region USEFUL GLOBAL CALCULATIONS
            // Now compare the values along each coordinate and determine the maximum value 
            double maxX = getMaxValue(xValues);
            // maxY covers the main line and every compare line, so all the lines share one y
            // scale.
            double maxY = getMaxValue(yValues);
            double baseY = maxY;
            foreach (double[] compareLine in compareLines)
            {
                double cmaxY = getMaxValue(compareLine);
                if (cmaxY > baseY)
                {
                    baseY = cmaxY;
                }
            }

            // Adds about 20% headroom above the highest value. For a negative maximum, multiplying
            // by 0.8 moves it closer to zero, which still raises it. For example, 50 gives 60 and
            // -50 gives -40.
            maxY = baseY;
            if (baseY > 0)
                maxY = baseY * 1.2;
            else if (baseY < 0)
                maxY = baseY * 0.8;
            // minY starts from the main line; the compare minimum is then folded in through
            // baseMinY, which the sign test below reads.
            minX = getMinValue(xValues);
            minY = getMinValue(yValues);

            double baseMinY = minY;
            foreach (double[] compareLine in compareLines)
            {
                double cminY = getMinValue(compareLine);
                if (cminY < baseMinY)
                {
                    baseMinY = cminY;
                }
            }

            // Lowers the bottom by about 20%. For example, a minimum of 10 gives 8, and -10 gives
            // -12. A minimum of exactly 0 is moved down by the step below.
            minY = baseMinY;
            if (minY > 0)
                minY = baseMinY * 0.8;
            else if (minY < 0)
                minY = baseMinY * 1.2;


            // A zero bound gets a margin of a fifth of the span. For example, with minY 0 and maxY
            // 60, minY becomes -12.
            if (minY == 0)
                minY = -(maxY - minY) * .20;
            if (maxY == 0)
                maxY = (maxY - minY) * .20;

            // If both bounds are zero, the y span would be zero and yScalingRatio would be 0. A
            // fixed range from -2 to 2 avoids that.
            if (minY == 0 && maxY == 0) {
                minY = -2;
                maxY = 2;
            }

            // When all x values are equal, the range is widened around them so xScalingRatio is
            // not zero. For example, every x = 5 gives a range from 4 to 6.
            if (maxX - minX == 0) {

                if (minX > 0) {
                    maxX = maxX * 1.2;
                    minX = minX * 0.8;
                }
                if (minX < 0) {
                    maxX = maxX * 0.8;
                    minX = minX * 1.2;
                }
                if (minX == 0) {
                    maxX = 2;
                    minX = -2;
                }
            }
            // calculate the scaling ratio of device with that of data
            xScalingRatio = (maxX - minX) / (this.graphWidth);
            yScalingRatio = (maxY - minY) / (this.graphHeight);
            
            // xDeviceValues and yDeviceValues is the version of xValues and yValues
            // that are actually drawn on the device.

            xDeviceValues = new double[xValues.Length];
            yDeviceValues = new double[yValues.Length];

            // Shift and scale the xValues and yValues to fit in the available device
            // region and computer the equivalent device coordinates

            for (int i = 0; i < xDeviceValues.Length; i++)
            {
                xDeviceValues[i] = (xValues[i] - minX) / xScalingRatio;
                yDeviceValues[i] = (yValues[i] - minY) / yScalingRatio;
                xDeviceValues[i] = xDeviceValues[i] + this.insets + this.xShift;
                // The y value is flipped because the device y axis points down: the data minimum
                // lands on the bottom edge of the graph, at height - insets.
                yDeviceValues[i] = height - yDeviceValues[i] - insets + yShift;
            }

            // Draw the target lines

            foreach (double target in targetLineValues)
            {
                if (target >= minY && target <= maxY && targetLinesOn)
                {
                    using (Pen targetPen = new Pen(targetLinesColor))
                    g.DrawLine(targetPen, xShift + insets, (int)(height - insets + yShift - (target - minY) / yScalingRatio), xShift + insets + this.graphWidth, (int)(height - insets + yShift - (target - minY) / yScalingRatio));
                }
            }
            #endregion
            // Now connect the values of each compare line and of the main line
            int lineCount = 0;
            // One buffer is reused for every compare line. It has the same length as xValues,
            // which CompareLines enforces.
            double[] deviceValuesHolder = new double[this.xDeviceValues.Length];
            foreach (double[] compareLine in compareLines)
            {
                lineCount++;
                Color copy = pen.Color;
                // lineCount starts at 1, so the first compare line uses compareLineColors[1]. The
                // nodes use the next color over, so a line and its nodes differ in color. After
                // ten lines the colors repeat.
                pen.Color = compareLineColors[lineCount % compareLineColors.Length];
                // Point 0 is mapped before the loop, so each pass of the loop can draw a segment
                // from point i - 1.
                deviceValuesHolder[0] = (compareLine[0] - minY) / yScalingRatio;
                deviceValuesHolder[0] = height - deviceValuesHolder[0] - insets + yShift;
                for (int i = 1; i < xDeviceValues.Length; i++)
                {
                    deviceValuesHolder[i] = compareLine[i];
                    deviceValuesHolder[i] = (deviceValuesHolder[i] - minY) / yScalingRatio;
                    deviceValuesHolder[i] = height - deviceValuesHolder[i] - insets + yShift;
                    g.DrawLine(pen, (int)xDeviceValues[i - 1], (int)deviceValuesHolder[i - 1], (int)xDeviceValues[i], (int)deviceValuesHolder[i]);
                }
                pen.Color = copy;
                if (nodesOn)
                {
                    nodeBrush.Color = compareLineColors[(lineCount + 1) % compareLineColors.Length];
                    for (int i = 0; i < xDeviceValues.Length; i++)
                    {
                        g.FillEllipse(nodeBrush, (int)xDeviceValues[i] - nodeSize, (int)deviceValuesHolder[i] - nodeSize, 2 * nodeSize, 2 * nodeSize);
                    }
                }
            }


            Color saveColor2 = pen.Color;
            pen.Color = this.lineColor;

            for (int i = 0; i < xDeviceValues.Length - 1; i++)
            {
                g.DrawLine(pen, (int)xDeviceValues[i], (int)yDeviceValues[i], (int)xDeviceValues[i + 1], (int)yDeviceValues[i + 1]);
                // Highlighting draws a second copy one pixel higher, which thickens the main line.
                if (this.highLightMainLine)
                    g.DrawLine(pen, (int)xDeviceValues[i], (int)yDeviceValues[i] - 1, (int)xDeviceValues[i + 1], (int)yDeviceValues[i + 1] - 1);
            }

            pen.Color = saveColor2;

            // Now draw the nodes
            if (nodesOn)
            {
                // The main nodes are drawn after the compare lines, so they sit on top where lines
                // overlap.
                nodeBrush.Color = nodeColor;
                for (int i = 0; i < xDeviceValues.Length; i++)
                {
                    g.FillEllipse(nodeBrush, (int)xDeviceValues[i] - nodeSize, (int)yDeviceValues[i] - nodeSize, 2 * nodeSize, 2 * nodeSize);
                }
            }

            // Draw labels along x axis

            double labelValue;
            string labelText;

            // The x labels are spaced a fifth of the graph apart for xGrid 5, matching the
            // vertical grid lines from drawGrid. The loop uses <= maxX, so a label is also drawn
            // at maxX, at the right edge, when floating point lands exactly on it.
            double labelSpacing = (double)graphWidth / xGrid;
            double xLabelStep = (maxX - minX) / xGrid;

            for (int i = 0; (i * xLabelStep + minX) <= maxX; i++)
            {
                labelValue = xLabelStep * (i) + minX;
                labelText = LabelText.Cut(labelValue,precision);
                g.DrawString(labelText, valuesFont, textBrush, (float)labelSpacing * i + xShift + insets, (float)insets + graphHeight + yShift);
            }

            // Draw the values of the target lines

            if (targetLinesOn)
            {
                foreach (double target in targetLineValues)
                {
                    if (target >= minY && target <= maxY)
                    {
                        labelText = LabelText.Cut(target,precision);
                        // Target values are written just right of the graph, at the height of
                        // their line.
                        g.DrawString(labelText, valuesFont, textBrush, (float)(this.insets + this.xShift + this.graphWidth + 2), (int)(height - insets + yShift - (target - minY) / yScalingRatio));
                    }
                }
            }

            // The y label step is the data amount covered by one grid spacing, labelSpacing
            // pixels, so the y labels line up with the square horizontal grid rows.
            double yLabelStep = (maxY - minY) * labelSpacing / this.graphHeight;

            // Draw labels along y axis

            for (int i = 0; yLabelStep > 0 && (i * yLabelStep + minY) <= maxY; i++)
            {
                labelValue = yLabelStep * (i) + minY;
                labelText = LabelText.Cut(labelValue,precision);
                // The label is moved left by about three quarters of the font size per character,
                // so it ends near the y axis.
                g.DrawString(labelText, valuesFont, textBrush, (float)(this.insets + this.xShift) - labelText.Length * this.valuesFont.Size * 3 / 4 , (this.height - insets + yShift) - (float)labelSpacing * i - this.valuesFont.Size);
            }


            // Show the values corresponding to the selected node


            if (nodesOn && showNodeValue)
            {
                string lineDescription, nodeInfo;
                // Take care of the description first
                if (selectedLine == 0)
                {
                    lineDescription = this.mainLineLabel;
                }
                else
                {
                    // selectedLine counts compare lines from 1, so it is offset by 1 to index the
                    // description list.
                    lineDescription = Convert.ToString(compareLineDescription.ToArray()[selectedLine - 1]);
                }

                // Now, take care of the selected value on the x-axis

                labelText = LabelText.Cut(selectedXValue,precision);
                nodeInfo = "(" + labelText + ",";

                // Now, take care of the selected value on the y axis
                labelText = LabelText.Cut(selectedYValue,precision);
                nodeInfo = nodeInfo + labelText + ")";

                if (showLabelForTheSelectedLine)
                {
                    // The line description and the values are placed above the node, using
                    // multiples of the label font size so the two texts do not overlap.
                    g.DrawString(lineDescription, nodalValuesFont, nodalValuesBrush, selectedXDeviceValue, selectedYDeviceValue - labelFont.Size * 5);
                }

                g.DrawString(nodeInfo, nodalValuesFont, nodalValuesBrush, selectedXDeviceValue, selectedYDeviceValue - labelFont.Size * 3);

                Color saveColor = pen.Color;
                pen.Color = dropLinesColor;
                if (showXDropLineForTheSelectedNode)
                {
                    // The x drop line runs from the node down to the bottom edge of the graph, and
                    // the y drop line runs left to the y axis.
                    g.DrawLine(pen, selectedXDeviceValue, selectedYDeviceValue, selectedXDeviceValue, this.insets + yShift + this.graphHeight);
                }
                if (showYDropLineForTheSelectedNode)
                {
                    g.DrawLine(pen, selectedXDeviceValue, selectedYDeviceValue, this.insets + xShift, selectedYDeviceValue);
                }

                pen.Color = saveColor;
            }

            // Show the events toogle button at the bottom right corner

            if (eventsEnabled)
            {
                // The button is filled with the background color while events are on and with red
                // while they are off. Its outline is always drawn, so it stays visible.
                g.FillEllipse(this.backgroundBrush, base.Width - eventsButtonSize - 1, base.Height - eventsButtonSize - 1, eventsButtonSize, eventsButtonSize);
            }
            else
            {
                g.FillEllipse(Brushes.Red, base.Width - eventsButtonSize - 1, base.Height - eventsButtonSize - 1, eventsButtonSize, eventsButtonSize);
            }

            g.DrawEllipse(Pens.Black, base.Width - eventsButtonSize - 1, base.Height - eventsButtonSize - 1, eventsButtonSize, eventsButtonSize);

        }
        #endregion

        #region CONSTRUCTORS

		/* 
		 *  Constructors
		 */

        public LineGraph()
        {
            // width and height take the default control size here, and OnResize keeps them at the
            // live size. These cached values drive the layout and Insets.
            this.InitializeComponent();
            this.width = base.Width;
            this.height = base.Height;
            // Paint the line graph whenever OnPaint is fired
            base.Paint += new PaintEventHandler(PaintLineGraph);
            base.MouseUp += new MouseEventHandler(StylusTap);
            // insets is set again after the event handlers are attached, to the same default of 30
            // as its field initializer.
            this.insets = 30;
            this.xShift = 0;
            this.yShift = 0;
            this.pen = new Pen(Color.Black);
            this.labelFont = new Font("Arial", labelsFontSize, FontStyle.Regular);
            this.titleFont = new Font("Arial", titleFontSize, FontStyle.Bold);
            this.valuesFont = new Font("Arial", valuesFontSize, FontStyle.Regular);
            this.nodalValuesFont = new Font("Arial", labelsFontSize, FontStyle.Bold);
            this.textBrush = new SolidBrush(Color.Black);
            this.backgroundBrush = new SolidBrush(this.backgroundColor);
            this.graphBgBrush = new SolidBrush(this.graphBgColor);
            this.nodeBrush = new SolidBrush(this.nodeColor);
            this.nodalValuesBrush = new SolidBrush(Color.DarkBlue);
            this.targetLineValues = new ArrayList();
            this.compareLines = new ArrayList();
            this.compareLineDescription = new ArrayList();
            this.compareLineColors[0] = Color.Blue;
            this.compareLineColors[1] = Color.Coral;
            this.compareLineColors[2] = Color.Crimson;
            this.compareLineColors[3] = Color.IndianRed;
            this.compareLineColors[4] = Color.Coral;
            this.compareLineColors[5] = Color.Crimson;
            this.compareLineColors[6] = Color.DarkOliveGreen;
            this.compareLineColors[7] = Color.Chocolate;
            this.compareLineColors[8] = Color.Coral;
            this.compareLineColors[9] = Color.DarkCyan;
        }

        /// <summary>
        ///Constructor that accepts a width and height
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>

        public LineGraph(int width, int height)
            : this()
        {
            base.Width = width;
            base.Height = height;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Initialize the values to be plotted and the size of this control.
        /// </summary>
        /// <param name="xValues"></param>
        /// <param name="yValues"></param>

        public LineGraph(double[] xValues, double[] yValues, int width, int height)
            : this(width, height)
        {
            // XValues is set before YValues, so the length check happens when YValues is assigned.
            XValues = xValues;
            YValues = yValues;
        }

        #endregion

        #region Component Designer generated code
			
		#region Constructors/Destructors

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.width = base.Width;
			this.height = base.Height;
		}

		#endregion

		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
        #endregion

        #endregion
	}
		#endregion
}
