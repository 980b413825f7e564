/*
 * Main window of the puzzle, owning one Spiel. It lets the player drag the top disk of a tower
 * onto another with the mouse, and its menus restart the game with 3 to 9 disks or play the
 * automatic solution. Drawing goes through an off-screen bitmap made in Load and filled by
 * CreateSpielfeld on each Paint, with the dragged disk drawn on top. A drag runs MouseDown (pick),
 * MouseMove (follow), Paint (record the disk rectangle) and MouseUp (drop test and move). The
 * stored licence state decides whether the entries for 5 to 9 disks are enabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace TowersHanoi
{
	/// <summary>
	/// Main game window.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region Components

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItemInfo;
		private System.Windows.Forms.Label lblTitleMinZuege;
		private System.Windows.Forms.Label lblMinZuege;
		private System.Windows.Forms.Label lblZuegeTitle;
		private System.Windows.Forms.Label lblZuege;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItemSimulation;
		private System.Windows.Forms.MenuItem menuItemSim3;
		private System.Windows.Forms.MenuItem menuItemSim4;
		private System.Windows.Forms.MenuItem menuItemSim5;
		private System.Windows.Forms.MenuItem menuItemSim6;
		private System.Windows.Forms.MenuItem menuItemSim7;
		private System.Windows.Forms.MenuItem menuItemSim8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItemSim9;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemRegister;
		private Spiel hanoi;
		/// <summary>
		/// Source and target tower of the current drag; DarfHierGedragtWerden sets StabVon and
		/// DarfHierGedroptWerden sets StabBis.
		/// </summary>
		private Stab StabVon;
		private Stab StabBis;
		private Scheibe pickedScheibe;
		private Bitmap bufferBitmap;
		private Graphics gSpielfeld;
		/// <summary>
		/// Starts at 3, matching the pre-checked menu entry and the initial minimum label of 7.
		/// </summary>
		private int AnzScheiben=3;
		private Point mPos=new Point(0,0);
		/// <summary>
		/// True while the solver runs; the mouse handlers and the congratulation in Paint are
		/// skipped meanwhile.
		/// </summary>
		private bool DoSimulation;
		/// <summary>
		/// Rectangle of the dragged disk as last painted, used by the drop test.
		/// </summary>
		private Rectangle selectedRecScheibe;
		private bool ScheibePicking;
		private bool mRegistered;
		#endregion

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Menu enabling is set from the licence before the game is created.
			SetControls();
			hanoi=new Spiel(AnzScheiben);
			// parentgui stays unset here; the form's own NewGame assigns it.
			hanoi.NewGame();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItemSimulation = new System.Windows.Forms.MenuItem();
			this.menuItemSim3 = new System.Windows.Forms.MenuItem();
			this.menuItemSim4 = new System.Windows.Forms.MenuItem();
			this.menuItemSim5 = new System.Windows.Forms.MenuItem();
			this.menuItemSim6 = new System.Windows.Forms.MenuItem();
			this.menuItemSim7 = new System.Windows.Forms.MenuItem();
			this.menuItemSim8 = new System.Windows.Forms.MenuItem();
			this.menuItemSim9 = new System.Windows.Forms.MenuItem();
			this.menuItemInfo = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.lblTitleMinZuege = new System.Windows.Forms.Label();
			this.lblMinZuege = new System.Windows.Forms.Label();
			this.lblZuegeTitle = new System.Windows.Forms.Label();
			this.lblZuege = new System.Windows.Forms.Label();
			this.menuItemRegister = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			//
			// mainMenu
			//
			this.mainMenu.MenuItems.Add(this.menuItem1);
			//
			// menuItem1
			//
			this.menuItem1.MenuItems.Add(this.menuItemNew);
			this.menuItem1.MenuItems.Add(this.menuItemSimulation);
			this.menuItem1.MenuItems.Add(this.menuItemRegister);
			this.menuItem1.MenuItems.Add(this.menuItemInfo);
			this.menuItem1.MenuItems.Add(this.menuItem2);
			this.menuItem1.MenuItems.Add(this.menuItemClose);
			this.menuItem1.Text = "Menu";
			//
			// menuItemNew
			//
			this.menuItemNew.MenuItems.Add(this.menuItem3);
			this.menuItemNew.MenuItems.Add(this.menuItem4);
			this.menuItemNew.MenuItems.Add(this.menuItem5);
			this.menuItemNew.MenuItems.Add(this.menuItem6);
			this.menuItemNew.MenuItems.Add(this.menuItem7);
			this.menuItemNew.MenuItems.Add(this.menuItem8);
			this.menuItemNew.MenuItems.Add(this.menuItem9);
			this.menuItemNew.Text = "New";
			//
			// menuItem3
			//
			this.menuItem3.Checked = true;
			this.menuItem3.Text = "3";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			//
			// menuItem4
			//
			this.menuItem4.Text = "4";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			//
			// menuItem5
			//
			this.menuItem5.Text = "5";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			//
			// menuItem6
			//
			this.menuItem6.Text = "6";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			//
			// menuItem7
			//
			this.menuItem7.Text = "7";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			//
			// menuItem8
			//
			this.menuItem8.Text = "8";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			//
			// menuItem9
			//
			this.menuItem9.Text = "9";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			//
			// menuItemSimulation
			//
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim3);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim4);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim5);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim6);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim7);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim8);
			this.menuItemSimulation.MenuItems.Add(this.menuItemSim9);
			this.menuItemSimulation.Text = "Simulation";
			//
			// menuItemSim3
			//
			this.menuItemSim3.Text = "3";
			this.menuItemSim3.Click += new System.EventHandler(this.menuItemSim3_Click);
			//
			// menuItemSim4
			//
			this.menuItemSim4.Text = "4";
			this.menuItemSim4.Click += new System.EventHandler(this.menuItemSim4_Click);
			//
			// menuItemSim5
			//
			this.menuItemSim5.Text = "5";
			this.menuItemSim5.Click += new System.EventHandler(this.menuItemSim5_Click);
			//
			// menuItemSim6
			//
			this.menuItemSim6.Text = "6";
			this.menuItemSim6.Click += new System.EventHandler(this.menuItemSim6_Click);
			//
			// menuItemSim7
			//
			this.menuItemSim7.Text = "7";
			this.menuItemSim7.Click += new System.EventHandler(this.menuItemSim7_Click);
			//
			// menuItemSim8
			//
			this.menuItemSim8.Text = "8";
			this.menuItemSim8.Click += new System.EventHandler(this.menuItemSim8_Click);
			//
			// menuItemSim9
			//
			this.menuItemSim9.Text = "9";
			this.menuItemSim9.Click += new System.EventHandler(this.menuItemSim9_Click);
			//
			// menuItemInfo
			//
			this.menuItemInfo.Text = "Info";
			this.menuItemInfo.Click += new System.EventHandler(this.menuItemInfo_Click);
			//
			// menuItem2
			//
			this.menuItem2.Text = "-";
			//
			// menuItemClose
			//
			this.menuItemClose.Text = "Exit";
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			//
			// lblTitleMinZuege
			//
			this.lblTitleMinZuege.Location = new System.Drawing.Point(8, 234);
			this.lblTitleMinZuege.Name = "lblTitleMinZuege";
			this.lblTitleMinZuege.Size = new System.Drawing.Size(94, 20);
			this.lblTitleMinZuege.Text = "Minimum Steps:";
			//
			// lblMinZuege
			//
			this.lblMinZuege.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblMinZuege.Location = new System.Drawing.Point(107, 234);
			this.lblMinZuege.Name = "lblMinZuege";
			this.lblMinZuege.Size = new System.Drawing.Size(30, 20);
			this.lblMinZuege.Text = "7";
			//
			// lblZuegeTitle
			//
			this.lblZuegeTitle.Location = new System.Drawing.Point(143, 234);
			this.lblZuegeTitle.Name = "lblZuegeTitle";
			this.lblZuegeTitle.Size = new System.Drawing.Size(40, 20);
			this.lblZuegeTitle.Text = "Steps:";
			//
			// lblZuege
			//
			this.lblZuege.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblZuege.Location = new System.Drawing.Point(189, 234);
			this.lblZuege.Name = "lblZuege";
			this.lblZuege.Size = new System.Drawing.Size(37, 20);
			this.lblZuege.Text = "0";
			//
			// menuItemRegister
			//
			this.menuItemRegister.Text = "Register";
			this.menuItemRegister.Click += new System.EventHandler(this.menuItemRegister_Click);
			//
			// frmMain
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.BackColor = System.Drawing.Color.White;
			this.Menu = this.mainMenu;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lblZuege);
			this.Controls.Add(this.lblZuegeTitle);
			this.Controls.Add(this.lblMinZuege);
			this.Controls.Add(this.lblTitleMinZuege);
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.Text = "Pocket Towers of Hanoi";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Sets all controls to the actual registered state.
		/// </summary>
		private void SetControls()
		{	// get and check the licence
			// Registered means CheckCode accepts the saved key against this device's key. That
			// enables the 5 to 9 disk entries and disables Register; otherwise the reverse
			// applies.
			string saveddevkey=Keycode.LoadRegKey();
			if(Keycode.CheckCode(Keycode.GetDeviceKey(),saveddevkey))
			{
				this.mRegistered=true;
				this.menuItem5.Enabled = true;
				this.menuItem6.Enabled = true;
				this.menuItem7.Enabled = true;
				this.menuItem8.Enabled = true;
				this.menuItem9.Enabled = true;
				this.menuItemSim5.Enabled = true;
				this.menuItemSim6.Enabled = true;
				this.menuItemSim7.Enabled = true;
				this.menuItemSim8.Enabled = true;
				this.menuItemSim9.Enabled = true;
				this.menuItemRegister.Enabled=false;
			}
			else
			{
				this.menuItem5.Enabled = false;
				this.menuItem6.Enabled = false;
				this.menuItem7.Enabled = false;
				this.menuItem8.Enabled = false;
				this.menuItem9.Enabled = false;
				this.menuItemSim5.Enabled = false;
				this.menuItemSim6.Enabled = false;
				this.menuItemSim7.Enabled = false;
				this.menuItemSim8.Enabled = false;
				this.menuItemSim9.Enabled = false;
				this.menuItemRegister.Enabled = true;
				
			}
		}
		#region methodes
		/// <summary>
		/// When picking, the buffer is not cleared. The picked disk is painted over in white, and
		/// only its source tower and that tower's other disks are redrawn, so the rest of the
		/// previous frame stays. When not picking, the buffer is cleared and every tower and disk
		/// is drawn; PickingScheibe stays null, so no disk is skipped. If picking is on but StabVon
		/// is null, nothing is drawn.
		/// </summary>
		private void CreateSpielfeld(bool IsPicking)
		{
			Scheibe PickingScheibe=null;
			
			if (IsPicking)
			{
				if (StabVon!=null){
				PickingScheibe=StabVon.GetLastScheibe();	
				gSpielfeld.FillEllipse(Brushes.White, 
					new Rectangle(PickingScheibe.x,PickingScheibe.y,PickingScheibe.width,PickingScheibe.height));
				gSpielfeld.DrawEllipse(Pens.White, 
					new Rectangle(PickingScheibe.x,PickingScheibe.y,PickingScheibe.width,PickingScheibe.height));					
				gSpielfeld.FillRectangle(Brushes.BurlyWood,
					new Rectangle(StabVon.x,StabVon.y,StabVon.width,StabVon.height));
				for (int scb=0; scb<StabVon.scheiben.Length;scb++)
				{
					Scheibe scheibe=StabVon.scheiben[scb];
					
					if (scheibe!=null && scheibe != PickingScheibe)
					{
						using (SolidBrush brush=new SolidBrush(scheibe.color))
						gSpielfeld.FillEllipse(brush, 
							new Rectangle(scheibe.x,scheibe.y,scheibe.width,scheibe.height));
						gSpielfeld.DrawEllipse(Pens.Black, 
							new Rectangle(scheibe.x,scheibe.y,scheibe.width,scheibe.height));					
						}
					}
				return;
				}
			}
			else{
			gSpielfeld.Clear(this.BackColor);
			for (int i=0;i<hanoi.staebe.Length; i++)
			{
				Stab stab=hanoi.staebe[i];
						
				gSpielfeld.FillRectangle(Brushes.BurlyWood,
					new Rectangle(stab.x,stab.y,stab.width,stab.height));
				if (stab.scheiben!=null)
				{
					for (int scb=0; scb<stab.scheiben.Length;scb++)
					{
						Scheibe scheibe=stab.scheiben[scb];
						
						if (scheibe!=null && scheibe != PickingScheibe)
						{
							using (SolidBrush brush=new SolidBrush(scheibe.color))
							gSpielfeld.FillEllipse(brush, 
								new Rectangle(scheibe.x,scheibe.y,scheibe.width,scheibe.height));
							gSpielfeld.DrawEllipse(Pens.Black, 
								new Rectangle(scheibe.x,scheibe.y,scheibe.width,scheibe.height));					
						}
						}
					} 
				
				}
				}
			}
		/// <summary>
		/// Picks the first tower that overlaps the dragged disk horizontally and whose vertical
		/// span contains the disk's top and bottom; that tower becomes StabBis. Nothing is found
		/// without a source tower.
		/// </summary>
		private bool DarfHierGedroptWerden()
		{
			for (int i=0;i<hanoi.staebe.Length;i++)
			{
				Stab stab=hanoi.staebe[i];
			if (stab!=null)
				if (StabVon !=null){
				Rectangle stabr=new Rectangle(stab.x,stab.y,stab.width,stab.height);
				if (selectedRecScheibe.Left < stabr.Right && selectedRecScheibe.Right > stabr.Left)
					if (selectedRecScheibe.Top> stabr.Top && stabr.Top < selectedRecScheibe.Bottom
						&& stabr.Bottom>selectedRecScheibe.Bottom)
					{
						StabBis=stab;
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Only the top disk of each tower can be grabbed, and the point must lie strictly inside
		/// its rectangle. A hit records the tower and the disk for the drag.
		/// </summary>
		private bool DarfHierGedragtWerden(Point p)
		{
			for (int i=0;i<hanoi.staebe.Length;i++)
			{
				Stab stab=hanoi.staebe[i];
				for (int si=0;si<stab.scheiben.Length;si++)
				{
					Scheibe scheibe=stab.GetLastScheibe();
					if (scheibe!=null)
					{
						Rectangle r=new Rectangle(scheibe.x, scheibe.y, scheibe.width, scheibe.height);
						if (p.Y <r.Bottom && p.Y>r.Top && p.X>r.Left && p.X<r.Right)
						{
							StabVon=stab;
							pickedScheibe=scheibe;
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// parentgui is assigned here because Spiel.ReDraw calls back into this form during the
		/// simulation.
		/// </summary>
		private void NewGame()
		{
			hanoi.anzahlscheiben=AnzScheiben;
			hanoi.NewGame();
			hanoi.parentgui=this;
			lblMinZuege.Text=hanoi.GetMinZuege().ToString();
			lblZuege.Text="0";
			this.Invalidate();
		}
		/// <summary>
		/// Initiates the simulation.
		/// </summary>
		private void DoSimulate()
		{	
			// The solver runs on the UI thread and blocks until it is done, at one move per
			// second. With 9 disks that is 511 moves, over eight minutes. The form still repaints
			// meanwhile through the DoEvents call in ReDraw.
			this.NewGame();
			DoSimulation=true;
			hanoi.LoesenHanoi(hanoi.staebe[0],hanoi.staebe[1],hanoi.staebe[2],AnzScheiben);	
			DoSimulation=false;
		}
		#endregion
		/// <summary>
		/// Any exception from unchecking is swallowed so the loops in the menu handlers carry on.
		/// </summary>
		private void SetCheckedFalse(MenuItem item)
		{
			try
			{
				item.Checked=false;
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Called from Spiel.ReDraw after each simulated move.
		/// </summary>
		public void SetCount(){
			lblZuege.Text=hanoi.getCountZuege().ToString();
		}


		private void frmMain_Load(object sender, System.EventArgs e)
		{	
			// The buffer takes the form's size at load time, and every paint draws into it.
			bufferBitmap= new Bitmap(this.Width,this.Height);
			gSpielfeld=Graphics.FromImage(bufferBitmap);
		}

		#region mousadown,move,up
		private void frmMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{ 
			
			if (!DoSimulation)
			{ 
				//Scheibe auf Stab greifen
				if (DarfHierGedragtWerden(new Point(e.X,e.Y)))
				{
					// The drag starts at the press; no drop rectangle exists until the disk is drawn.
					mPos=new Point(e.X,e.Y);
					selectedRecScheibe=Rectangle.Empty;
					ScheibePicking =true;
				}

			}
		}
		
		private void frmMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!DoSimulation)
			{
				// Repaints only when the pointer has moved more than 20 pixels on either axis from
				// the stored point. From (100,100), a move to (115,118) does nothing, while
				// (121,100) repaints and becomes the new stored point.
				if (ScheibePicking  && (e.X >mPos.X+20 ||e.X<mPos.X-20 ||e.Y>mPos.Y+20 || e.Y<mPos.Y-20)){
					mPos=new Point(e.X,e.Y);
					this.Invalidate();
				}
			}
		}

		private void frmMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!DoSimulation)
			{
				ScheibePicking=false;
				// A finished game accepts no moves. MacheZug may still reject a drop by size, and
				// the label then shows the unchanged count. StabVon and StabBis are reset only
				// after an accepted drop.
				if (!hanoi.IsFertig())
				{
					if (DarfHierGedroptWerden())
					{
						hanoi.MacheZug(StabVon,StabBis);
						lblZuege.Text=hanoi.getCountZuege().ToString();
						StabVon=null;
						StabBis=null;
					}
					
				}	
				this.Invalidate();
			}
			
		}

		#endregion
		private void frmMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			
			// Paint the Background Bitmap
			CreateSpielfeld(ScheibePicking);
			// The buffer is drawn first so the dragged disk appears over it.
			g.DrawImage(bufferBitmap,0,0, new Rectangle(0,0,this.Width,this.Height),
				GraphicsUnit.Pixel);
			
			// Paint the picked Scheibe
			if (ScheibePicking){
				// The disk's corner sits 7 pixels up and left of the pointer. Its rectangle is
				// kept for the drop test, so a drop is judged by where the disk was last painted,
				// not where the button was released.
				Rectangle recScheibe=new Rectangle(mPos.X-7,mPos.Y-7,pickedScheibe.width,pickedScheibe.height);
				using (SolidBrush brush=new SolidBrush(pickedScheibe.color))
				g.FillEllipse(brush, recScheibe);
				g.DrawEllipse(Pens.Black, recScheibe);				
				selectedRecScheibe =recScheibe;
			}
			
			//show congratulation and new game if finish, with a cue for polling simulation
			if (hanoi.IsFertig() && !DoSimulation)
			{	
				// This check is skipped while the simulation runs. A solved simulation therefore
				// shows the message on the first paint after DoSimulation is cleared, and the
				// board is then reset.
				MessageBox.Show("Congratulations !",
				"Info",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
				this.NewGame();
			
			}
		}
		Color BackgroundImageColor(System.Drawing.Image image)
		{
			Bitmap b = new Bitmap(image);
			// Returns the colour of the image's top-left pixel.
			return b.GetPixel(0,0);
		}
		



		private void frmMain_OnPaintBackground(PaintEventArgs e)
		{
			
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// Unchecks every entry of the New menu before checking this one, so exactly one size
			// stays marked.
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}
			this.menuItem3.Checked=true;
			AnzScheiben = 3;
			this.NewGame();
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}	
			this.menuItem4.Checked=true;
			AnzScheiben = 4;
			this.NewGame();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}
			this.menuItem5.Checked=true;
			AnzScheiben = 5;
			this.NewGame();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}
			
			this.menuItem6.Checked=true;
			AnzScheiben = 6;
			this.NewGame();

		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}	
			
			this.menuItem7.Checked=true;
			AnzScheiben = 7;
			this.NewGame();
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}
			this.menuItem8.Checked=true;
			AnzScheiben = 8;
			this.NewGame();
		}
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			foreach(MenuItem item in this.menuItemNew.MenuItems)
			{
				this.SetCheckedFalse(item);
			}
			this.menuItem9.Checked=true;
			AnzScheiben = 9;
			this.NewGame();
		}

		private void menuItemInfo_Click(object sender, System.EventArgs e)
		{
			// The text depends on the licence state set by SetControls.
			if(this.mRegistered)
			{
				MessageBox.Show("Registered Version 1.0.\r\n\r\nFor more Information check out www.puzzlegames.example.",
					"Info",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
			
			}
			else
			{
				MessageBox.Show("Demo Version 1.0.\r\n\r\nPlease check out www.puzzlegames.example to buy the Fullversion.",
					"Info",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
			}

		}

		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			// Releases the form before ending the message loop.
			this.Dispose();
			Application.Exit();
		}

		/// <summary>
		/// Simulation entries change the disk count without touching the check marks in the New
		/// menu.
		/// </summary>
		private void menuItemSim3_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 3;
			DoSimulate();
		}

		private void menuItemSim4_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 4;
			DoSimulate();
		}

		private void menuItemSim5_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 5;
			DoSimulate();
		}

		private void menuItemSim6_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 6;
			DoSimulate();
		}

		private void menuItemSim7_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 7;
			DoSimulate();
		}

		private void menuItemSim8_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 8;
			DoSimulate();
		}

		private void menuItemSim9_Click(object sender, System.EventArgs e)
		{
			AnzScheiben = 9;
			DoSimulate();
		}

		private void menuItemRegister_Click(object sender, System.EventArgs e)
		{
			// The form is hidden while the modal registration dialog is open. Menu enabling is
			// then recomputed from the licence, which may have changed, before the form reappears.
			this.Hide();

			frmRegister frmReg =new frmRegister();
			frmReg.ShowDialog();
			this.SetControls();
			this.Show();
		}

	}
}
