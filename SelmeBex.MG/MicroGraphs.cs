using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace SelmeBex.MG {//MG stands for Micro Graphs
	/// <summary>
	/// Carries a message describing why the data or labels were refused. Message and ToString both
	/// return that message.
	/// </summary>
	public class PieDataException : ApplicationException {
		double[] data;
		string[] labels;
		/// <summary>
		/// Starts as null. String += treats null as empty, so the first append works.
		/// </summary>
		string message=null;
		public PieDataException(){
			message += "Data array and Labels array must be of the same non-zero Length";
			message += "\nData array should contain non-negative values only";
		}
		/// <summary>
		/// Reports the first negative value found, the length of each array, and the general rules.
		/// Either array may be null.
		/// </summary>
		public PieDataException(double[] data,string[] labels){
			this.data=data;
			this.labels=labels;
			if(data==null){
				message += "\nData array is null.";
			}
			else if(data.Length>0){
				for(int i=0;i<data.Length;i++){
					if(data[i]<0){
						message += "Data array contains a negative value: "+data[i]+" at location: "+i;
						break;
					}
				}
				message += "\nLength of Data array : "+data.Length;
			}
			else {
				message += "\nLength of Data array : "+data.Length;
			}
			
			if(labels==null){
				message += "\nlabels array is null.";
			}
			else{
				message += "\nLength of labels array : "+labels.Length;
			}
			
			message += "\n\nData array and Labels array must be of the same non-zero Length";
			message += "\nData array should contain non-negative values only";
				
		}
		
		public override string ToString(){
			return message;
		}
		
		public override string Message{
			
			get{return message; }
		}
	}
	public class PieGraph : Control {
		private double[] values;
		private double[] pieAnglesInRadians;
		private double[] pieAnglesInDegrees;
		private string[] labels;
		private int insets;
		private int xShift;
		private int yShift;
		private int width;
		private int height;
		private int graphWidth;
		private int graphHeight;
		private double radius=0;
		private string title="Title";
		// Stored as digits + 1 (see Precision), so 3 shows the default of two digits.
		private int precision = 3;
		private int eventsButtonSize = 6;
		private bool borderOn=true;
		private bool xAxisOn=true;
		private bool yAxisOn=true;
		private bool titleOn=true;
		private bool showPercentage=false;
		private bool showValues=true;
		private bool eventsEnabled=true;
		private Color borderColor=Color.CornflowerBlue;
		private Color axesColor=Color.Black;
		private Color graphBgColor=Color.CornflowerBlue;
		private Color backgroundColor=Color.FromArgb(0,50,250);
		private Color labelColor=Color.NavajoWhite;
		private Color titleColor=Color.Black;
		private Color[] comparePieColors;
		private Color pieShade=Color.DimGray;
		private Color pieFillColor=Color.FromArgb(0,50,250);
		private Font labelFont;
		private Font titleFont;
		private Pen pen;
		
		public PieGraph() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Painting and Insets use the width and height fields; OnResize keeps them at the live
			// size.
			width=Width;
			height=Height;
			Paint += new PaintEventHandler(PaintPieGraph);
			MouseUp+=new MouseEventHandler(StylusTap);
			insets=30;
			xShift=0;
			yShift=0;
			pen=new Pen(Color.Black);
			labelFont=new Font("Arial",8,FontStyle.Bold);
			titleFont=new Font("Arial",12,FontStyle.Bold);
			comparePieColors = new Color[10];
			comparePieColors[0] = Color.Red;
			comparePieColors[1] = Color.DarkKhaki;
			comparePieColors[2] = Color.Aqua;
			comparePieColors[3] = Color.DarkBlue;
			comparePieColors[4] = Color.Coral;
			comparePieColors[5] = Color.Crimson;
			comparePieColors[6] = Color.DarkOliveGreen;
			comparePieColors[7] = Color.Chocolate;
			comparePieColors[8] = Color.Beige;
			comparePieColors[9] = Color.DarkCyan;

		}
		
		public PieGraph(int width, int height) : this() {
			Width=width;
			this.width=width;
			Height=height;
			this.height=height;		
		}
		public PieGraph(double[] data,string[] labels,int width,int height) 
		 : this(width,height){
			Data=data;
			Labels=labels;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing){
				pen.Dispose();
				labelFont.Dispose();
				titleFont.Dispose();
			}
			base.Dispose(disposing );
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			width=Width;
			height=Height;
		}
		private void InitializeComponent() {
			
		}
		private void drawBorder(Graphics g,int x1,int y1,int w,int h){
			// The pen is shared by all drawing, so its color is restored after each use.
			Color temp=pen.Color;
			pen.Color=borderColor;
			g.DrawRectangle(pen,x1,y1,w,h);
			pen.Color=temp;
		}
		private void PaintPieGraph(Object sender,PaintEventArgs args) {
			#region paint
			Graphics g=args.Graphics;
			if(args==null || g==null){
				MessageBox.Show("Could not draw the PieGraph","MicroGraphs");
				return;
			}
			// Painting needs both arrays to be set; until then nothing is drawn.
			if(values==null || labels==null){
				return;
			}
			using(SolidBrush brush=new SolidBrush(backgroundColor))
			g.FillRectangle(brush,0,0,width,height);
			// The graph area is the control size minus insets on both sides. With the default 30
			// and a width of 200, graphWidth is 140.
			graphWidth=width-2*insets;
			graphHeight=height-2*insets;
			using(SolidBrush brush=new SolidBrush(graphBgColor))
			g.FillRectangle(brush,insets+xShift,insets+yShift,graphWidth,graphHeight);
			
			if(borderOn){
				drawBorder(g,insets+xShift,insets+yShift,graphWidth,graphHeight);
			}
			
			if (xAxisOn) {
				Color temp=pen.Color;
				pen.Color=axesColor;
				// A second line one pixel lower makes the x axis two pixels thick.
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift+graphWidth,insets+yShift+graphHeight);
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight+1,insets+xShift+graphWidth,insets+yShift+graphHeight+1);
				pen.Color=temp;
			}
			if (yAxisOn) {
				Color temp=pen.Color;
				pen.Color=axesColor;
				g.DrawLine(pen,insets+xShift,insets+yShift+graphHeight,insets+xShift,insets+yShift);
				// A second line one pixel to the left makes the y axis two pixels thick.
				g.DrawLine(pen,insets+xShift-1,insets+yShift+graphHeight,insets+xShift-1,insets+yShift);
				pen.Color=temp;
			}
			if(titleOn){
				using(SolidBrush brush=new SolidBrush(titleColor))
				g.DrawString(title,titleFont,brush,insets+xShift+graphWidth/2,yShift+2);
			}
			drawPieGraph(g);
			#endregion

		}
		/// <summary>
		/// Set this to true if you want a border around the Graph region, set this to
		/// false if you do not want a border;
		/// </summary>
		public bool BorderOn{
			get {return borderOn; }
			set {borderOn=value; }
		}
		/// <summary>
		/// Shifts the origin of the Pie on the X-Axis by xShift number of pixels.
		/// 
		/// Valid values fall between -Insets & Insets.
		/// Positive values shift min and max by same amount to the right.
		/// Negative values shift min and max by same amount to the left.
		/// </summary>
		public int XShift{
			get {return xShift; }
			// Clamps the shift to the range -insets..insets, so the graph area stays inside the
			// control.
			set {if(value<insets && value>-1*insets) {xShift=value;}
				else if(value>=insets) {xShift=insets;}
				else if(value<=-1*insets) {xShift=-insets;}
			}
		}
		/// <summary>
		/// Shifts the origin of the Pie on the Y-Axis by yShift number of pixels.
		/// 
		/// Valid values fall between -Insets & Insets.
		/// Positive values shift min and max by same amount to the bottom.
		/// Negative values shift min and max by same amount to the top.
		/// </summary>
		public int YShift{
			get {return yShift; }
			// Same clamp as XShift. A value of insets or more becomes insets; a value of -insets
			// or less becomes -insets.
			set {if(value<insets && value>-1*insets) {yShift=value;}
				if(value>=insets) {yShift=insets;}
				else if(value<=-1*insets) {yShift=-insets;}
			}
		}
		/// <summary>
		/// The title of the Pie as to be shown in the Picture.
		/// </summary>
		public string Title{
			get {return title; }
			set {title=value; }
		}
		private void drawPieGraph(Graphics g){
			// The radius comes from the graph width only. A graph much wider than it is tall gives
			// a pie that can spill past the graph area vertically.
			radius=graphWidth*0.4;
			double xCenter=insets+xShift+graphWidth/2;
			double yCenter=insets+yShift+graphHeight/2;

			//angle should be in radians;
			double radiansPerUnit=2*Math.PI/sum(values);
			// All values 0 give no slices, not NaN angles.
			if(double.IsInfinity(radiansPerUnit)) radiansPerUnit=0;
			pieAnglesInRadians= new double[values.Length];
			pieAnglesInDegrees= new double[values.Length];
			for(int i=0;i<values.Length;i++){
				// Angles are negated so slices run counter-clockwise on screen, where y grows
				// downward. The slices together span -2π radians, i.e. -360 degrees.
				pieAnglesInRadians[i]=values[i]*radiansPerUnit*-1;
				pieAnglesInDegrees[i]=pieAnglesInRadians[i]*180/Math.PI;

			}
			// The shade ellipse is offset 4 pixels left and 4 down and is 2 pixels taller. It
			// shows as an edge below and to the left of the pie.
			using(SolidBrush brush=new SolidBrush(pieShade))
			g.FillEllipse(brush,
				(int)(xCenter-radius-4),
				(int)(yCenter-radius+4),
				(int)(2*radius),
				(int)(2*radius+2));

			
			using(SolidBrush brush=new SolidBrush(pieFillColor))
			g.FillEllipse(brush,
				(int)(xCenter-radius),
				(int)(yCenter-radius),
				(int)(2*radius),
				(int)(2*radius));

			double runningTotal=0;
			double xPos=0;
			double yPos=0;
			int angleInDegrees=0;
			int index=0;

			int angleUpTo=0;
			//Draw all pies
			for(int i=0;i<pieAnglesInRadians.Length;i++){
				runningTotal=0;
				angleInDegrees=(int)pieAnglesInDegrees[i];
				angleUpTo=0;
				//this loop sums up angles upto current pie
				for(int j=0;j<=i;j++){
					runningTotal+=pieAnglesInRadians[j];
					// Each slice's degrees are truncated to int before summing, so the running
					// angle can fall behind the true radian total by up to one degree per slice.
					// The line fan follows these int sums; the label positions follow the exact
					// radians.
					angleUpTo+=(int)pieAnglesInDegrees[j];
				} //the above loop gives the total angle that has been covered by 
				//pies upto and including the current pie

				xPos=radius*Math.Cos(runningTotal);
				yPos=radius*Math.Sin(runningTotal);

				// Fills a slice by drawing one radial line per whole degree, with j running from 0
				// down to the slice's negative degree count. With values {1,3}, slice 0 is -90
				// degrees: angleUpTo is -90 and index runs from -90 up to 0. Slice 1 then covers
				// -360 to -90.
				for(int j=0;j>=angleInDegrees;j--){

					index=angleUpTo-j;
					xPos=radius*Math.Cos(index*Math.PI/180);
					yPos=radius*Math.Sin(index*Math.PI/180);

					// Slice colors repeat every ten slices.
					using(Pen slicePen=new Pen(comparePieColors[i%(comparePieColors.Length)]))
					g.DrawLine(slicePen,
						(int)xCenter,
						(int)yCenter,
						(int)(xCenter+xPos),
						(int)(yCenter+yPos));

				}
			}

			//----------------------------Draw labels------------
			
			double totSum=sum(values);
			string s="";
			string percentageStr="";
			string valueStr="";
			for(int i=0;i<pieAnglesInRadians.Length;i++){
				runningTotal=0;
				for(int j=0;j<=i-1;j++){
					runningTotal+=pieAnglesInRadians[j];
				}
				// Places the label at the middle angle of its slice, 10 pixels outside the rim.
				runningTotal+=pieAnglesInRadians[i]/2;
				xPos=(radius+10)*Math.Cos(runningTotal);
				yPos=(radius+10)*Math.Sin(runningTotal);
				// precision already counts the separator itself (see Precision): "33.3333" with
				// precision 3 gives "33.33", and precision 0 gives "33".
				percentageStr=LabelText.Cut(values[i]*100/totSum,precision);
				valueStr=LabelText.Cut(values[i],precision);

				
				
				if(showValues==true && showPercentage==false){
					s=valueStr;
				}
				else if(showValues==false && showPercentage==true){
					s=percentageStr+"%";
				}
				else{
					s=valueStr+"("+percentageStr+"%)";
				}

				// The label name is drawn about three font sizes above the anchor point and the
				// value text one size above it. Both are shifted left by half the value text's
				// estimated width.
				using(SolidBrush brush=new SolidBrush(labelColor))
				g.DrawString(labels[i],labelFont,brush,(float)(insets+xShift+graphWidth/2+xPos)-s.Length*labelFont.Size/2,
					(float)(insets+yShift+graphHeight/2+yPos)-labelFont.Size*3);

				using(SolidBrush brush=new SolidBrush(labelColor))
				g.DrawString(s,labelFont,brush,(float)(insets+xShift+graphWidth/2+xPos)-s.Length*labelFont.Size/2,
					(float)(insets+yShift+graphHeight/2+yPos)-labelFont.Size);
			}
			// The button is drawn in the background color while events are enabled and in red
			// while they are disabled.
			if(eventsEnabled==true){
				using(SolidBrush brush=new SolidBrush(backgroundColor))
				g.FillEllipse(brush,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);
			}
			else{
				g.FillEllipse(Brushes.Red,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);
			}
			
			g.DrawEllipse(Pens.Black,Width-eventsButtonSize-1,Height-eventsButtonSize-1,eventsButtonSize,eventsButtonSize);
			
		}
		private double sum(double[] array){
			double sum=0;
			foreach(double d in array){
				sum+=d;
			}
			return sum;
		}
		public void StylusTap(object sender,MouseEventArgs e){
			int ex=e.X;
			int ey=e.Y;
			// A click below and to the right of the button's top-left corner toggles events. This
			// is checked before the enabled flag so the button still works while events are off.
			if(ex>Width-eventsButtonSize-1 && ey>Height-eventsButtonSize-1){
				eventsEnabled=!eventsEnabled;
				if(eventsEnabled){
					MessageBox.Show("Events are enabled","MicroGraphs");
					Refresh();
				}
				else{
					MessageBox.Show("Events are disabled","MicroGraphs");
					Refresh();
				}
				return;
			}
			// With events off, every click except the corner button is ignored.
			if(eventsEnabled==false) return;
			if(ex>insets+xShift && ex<insets+xShift +graphWidth){
				double r, theta;
				double dx=ex-(insets+xShift + graphWidth/2);
				double dy=ey-(insets+yShift + graphHeight/2);
				r=Math.Sqrt(dx*dx+dy*dy);
				//distance from the center of the graph
				if(r<radius){
					// Atan2 tells points on opposite sides of the center apart: -180 to 180 degrees.
					theta = Math.Atan2(dy, dx);
					MessageBox.Show("angle = "+theta*180/Math.PI);
					return;
				}
				// Clicks outside the pie cycle the label mode: values, then percentages, then
				// both, then back to values.
				if(showValues==true && showPercentage==false){ 
					showPercentage=true;
					showValues=false;
				}
				else  if(showValues==false && showPercentage==true){ 
					showPercentage=true;
					showValues=true;
				}
				else {
					showPercentage=false;
					showValues=true;
				}
				Refresh();
				

			}
			
		}
		/// <summary>
		/// Set the backgound color of the entire graph area. Default value is
		/// Color.FromArgb(0,50,250)
		/// </summary>
		public Color BackgroundColor{
			get {return backgroundColor; }
			set {backgroundColor=value; }
		}
		/// <summary>
		/// Set the border color of the graph area. Default is Color.CornflowerBlue
		/// </summary>
		public Color BorderColor{
			get {return borderColor; }
			set {borderColor=value; }
		}

		/// <summary>
		/// Set this to true if you want a XAxis, else set it to false
		/// </summary>
		public bool XAxisOn{
			get {return xAxisOn; }
			set {xAxisOn=value; }
		}
		/// <summary>
		/// Set this to true if you want a YAxis, else set it to false
		/// </summary>
		public bool YAxisOn{
			get {return yAxisOn; }
			set {yAxisOn=value; }
		}
		/// <summary>
		/// Set the axes color. Default is Black
		/// </summary>
		public Color AxesColor{
			get {return axesColor; }
			set {axesColor=value; }
		}
		/// <summary>
		/// Set this to true if you want a Title, else set it to false
		/// </summary>
		public bool TitleOn{
			get{return titleOn; }
			set{titleOn=value; }
		}
		/// <summary>
		/// Set the background color of the Graph. Default is CornflowerBlue.
		/// </summary>
		public Color GraphBgColor{
			get {return graphBgColor; }
			set {graphBgColor=value; }
		}
		/// <summary>
		/// Set the font to be used for labels. Default is Arial,8pt,bold
		/// </summary>
		public Font LabelsFont{
			get {return labelFont; }
			set {labelFont=value; }
		}
		/// <summary>
		/// Set the font to be used for the title. Default is Arial,12pt,bold
		/// </summary>
		public Font TitleFont{
			get {return titleFont; }
			set {titleFont=value; }
		}
		/// <summary>
		/// At most, the number of the characters follwing the decimal point that 
		/// shall be shown. Default is 2. When set to 0, none of the characters 
		/// after the decimal point are shown.
		/// </summary>
		public int Precision{
			get {return precision>0 ? precision-1 : 0; }
			// Stores value+1 so that it can be added directly to the index of the decimal separator
			// when cutting label text; the getter gives the digits back. 0 is kept as 0, and
			// negative values are ignored.
			set {if (value==0) precision=0;else if(value>0) precision=value+1; }
		}
		/// <summary>
		/// Set the title's color. Default is black
		/// </summary>
		public Color TitleColor{
			get {return titleColor; }
			set {titleColor=value; }
		}
		
		/// <summary>
		/// Set the labels's color. Default is NavajoWhite
		/// </summary>
		public Color LabelColor{
			get {return labelColor; }
			set {labelColor=value; }
		}
		/// <summary>
		/// Assigns data values to the Pies in the graph
		/// Ensure that the amounts are Not negative
		/// Set to null to clear it, so that Labels can take a new length
		/// </summary>
		public double[] Data{
			get {return values; }
			set {
				// null clears Data. While Labels is unset, only Data's own rules are checked: not
				// empty, no negative value. Once Labels is set, the length of Data must also match it.
				if(labels==null){
					if(value!=null){
						if(value.Length==0) throw new PieDataException(value,labels);
						
						for(int i=0;i<value.Length;i++){
							if(value[i]<0) throw new PieDataException(value,labels);
						}
						values = value;
						return;
					}
					else{
						values = null;
						return;
					}
				}
				if(value==null){
					values = null;
					return;
				}

				if(value.Length==0) {
					throw new PieDataException();
				}
				if(value.Length == labels.Length){
					for(int i=0;i<value.Length;i++){
						if(value[i]<0) throw new PieDataException(value,labels);
					}
					values = value;
				}
				else{
					throw new PieDataException(value,labels);
				}
			}
		}
		/// <summary>
		/// Assigns Text/Labels for Pies in the graph.
		/// Labels must be the same and Non-zero in length
		/// Set to null to clear it, so that Data can take a new length
		/// </summary>
		public string[] Labels{
			get {return labels; }
			set {
				// null clears Labels. While Data is unset, Labels only has to be non-empty.
				// Otherwise its length must equal the length of Data.
				if(values==null){
					if(value!=null){
						if(value.Length==0) throw new PieDataException(values,value);						
						labels = value;
						return;
					}
					else{
						labels = null;
						return;
					}
				}
				if(value==null){
					labels = null;
					return;
				}

				if(value.Length==0) {
					throw new PieDataException();
				}
				if(value.Length == values.Length){					
					labels = value;
				}
				else{
					throw new PieDataException(values,value);
				}
			}
		}

		/// <summary>
		/// Set the color to be used for the 3D effect. Default is DimGray
		/// </summary>
		public Color PieShade{
			get {return pieShade; }
			set {pieShade=value; }
		}
		/// <summary>
		/// Set the color to be used as the fill color of the Pies. 
		/// Set the color to BackgroundColor of the Graph for a Filled Pie Chart. 
		/// </summary>
		public Color PieFillColor{
			get {return pieFillColor; }
			set {pieFillColor=value; }
		}
		/// <summary>
		/// Minimum value of 4.
		/// A value of greater than 4 gives you a bigger sized checkbox o
		/// which you can click and toggle the events.
		/// EventsEnabled button is blue whne events are enabled.
		/// It toggles between red and blue. Default is 6.
		/// </summary>
		public int EventsButtonSize{
			get {return eventsButtonSize; }
			// Values below 4 are raised to 4 so the button stays clickable.
			set {if (value<4) value=4;
				 eventsButtonSize=value; }
		}
		public bool EventsEnabled{
			get {return eventsEnabled; }
			set {eventsEnabled=value; }
		}
		/// <summary>
		/// Shifts the Graph area from the left border and the top border of 
		/// the window it has been drawn into.
		/// 
		/// Negative values are set to 0; values of width/2 or more are set to width/4.
		/// Default is 30;
		/// </summary>
		public int Insets{
			get{return insets; }
			set{
				if(value<0) value=0;
				// Uses the stored width field. For width 200, any value of 100 or more becomes 50.
				if(value>=width/2) value=width/4;
				insets=value;
			}
		}
	}//end class PieGraph{....}
}
