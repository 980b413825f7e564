/*
 * Holds the model of a Towers of Hanoi game with three towers: it stacks disks on a tower, checks
 * and performs moves while counting them, tests for completion and solves the puzzle recursively.
 * A disk's number also encodes its size, because disks are created widest-first with rising
 * numbers, and MacheZug compares numbers to enforce the stacking rule. The solver calls back into
 * the parent form through ReDraw, so parentgui must be set before LoesenHanoi runs.
 */
using System;
using System.Drawing;
namespace TowersHanoi
{
	/// <summary>
	/// Game state: towers, disks and move counter.
	/// </summary>
	internal class Spiel
	{	//the towers
		private Stab[] stab;
		// scheibenanzahl
		private int anzscheiben;
		// zugcounter
		private int zuege;
		//parent gui
		private frmMain frmParent;
		// the colors from disk1 to disk10
		private Color[] ScheibenColor={Color.Cyan,
					   Color.Blue,
					   Color.DarkGray,
					   Color.Pink,
					   Color.LightCoral,
					   Color.Yellow,
					   Color.Gray,
					   Color.Magenta,
					   Color.Green,
					   Color.Red};
		/// <summary>
		/// The third arguments are 75 apart, the same step per tower number that MacheZug adds to a
		/// moved disk's x.
		/// </summary>
		public Spiel(int anzahlsteine)
		{
			this.anzahlscheiben=anzahlsteine;
			this.staebe=new Stab[3];
			this.staebe[0]=new Stab(10,207,36,15,1);	
			this.staebe[1]=new Stab(10,207,111,15,2);	
			this.staebe[2]=new Stab(10,207,186,15,3);	
		}
		#region create disc
		
		/// <summary>
		/// Clears the tower, then stacks disks bottom-up. Each disk is 6 narrower, 3 further right
		/// (so it stays centred) and 22 higher than the one below: the first is 60 wide at
		/// stab.x-25, y 200, and the second is 54 wide at stab.x-22, y 178. Disk i takes colour i,
		/// so at most ten disks fit ScheibenColor.
		/// </summary>
		public void PutScheibenOnStab(Stab stab)
		{
			int w=66;
			int h=18;
			int x=stab.x-28;
			int y=222;
			this.DeleteScheibenFromStab(stab);
			for (int i=0;i<this.anzahlscheiben;i++)
			{
				w=w-6;
				x=x+3;
				y=y-22;
				Scheibe scheibe=new Scheibe(w,h,x,y,this.ScheibenColor[i],i);
				stab.einfuegen(scheibe);
			}
		}
		public void DeleteScheibenFromStab(Stab stab)
		{
			if (stab.scheiben!=null){
			for (int i=0; i<stab.scheiben.Length;i++)
			{
				stab.scheiben[i]=null;
			}
			}
		}
		#endregion

		#region properties
		public Stab[] staebe
		{
			get {return this.stab;}
			set {this.stab=value;}
		}

		public int anzahlscheiben
		{
			get{return this.anzscheiben;}
			set {this.anzscheiben=value;}
		}

		public frmMain parentgui
		{
			get {return this.frmParent;}
			set {this.frmParent=value;}
		}
		#endregion

		public int GetMinZuege()
		{
			return (int)(Math.Pow(2,this.anzahlscheiben) -1 );
		}
		private void DoCount()
		{
			this.zuege++;
		}

		/// <summary>
		/// Moves the top disk only if the target is empty or the target's top disk has a smaller
		/// number, meaning it is wider. Otherwise nothing happens and the counter stays unchanged.
		/// The new y repeats the stacking formula (onto an empty tower, 222-22=200), and x shifts
		/// 75 per tower step.
		/// </summary>
		public void MacheZug(Stab stabVon, Stab stabZu)
		{
			Scheibe scheibeVon=stabVon.GetLastScheibe();
			if (scheibeVon!=null)
			{
				if (stabZu.GetLastScheibe() ==null)
				{
					stabVon.entfernen(scheibeVon);
					scheibeVon.y=222-(stabZu.GetCountScheibe()+1)*22;
					scheibeVon.x= scheibeVon.x+(stabZu.number-stabVon.number)* 75;
					stabZu.einfuegen(scheibeVon);
					this.DoCount();
				}
				else if (scheibeVon.number >stabZu.GetLastScheibe().number){
					stabVon.entfernen(scheibeVon);
					scheibeVon.y=222-(stabZu.GetCountScheibe()+1)*22;
					scheibeVon.x= scheibeVon.x+(stabZu.number-stabVon.number)* 75;
					stabZu.einfuegen(scheibeVon);
					this.DoCount();
				}
			}
		}
		public void NewGame()
		{	
			this.PutScheibenOnStab(this.staebe[0]);
			this.DeleteScheibenFromStab(this.staebe[1]);
			this.DeleteScheibenFromStab(this.staebe[2]);
			this.zuege=0;
			
			
		}
		public int getCountZuege()
		{
			return this.zuege;
		}
		/// <summary>
		/// True when every disk sits on the last tower, or when the first tower is empty and the
		/// middle one holds them all.
		/// </summary>
		public bool IsFertig()
		{
			bool ISFertig=false;
			if ((this.staebe[0].GetCountScheibe()==0 && this.staebe[1].GetCountScheibe()==this.anzahlscheiben) 
				|| this.staebe[2].GetCountScheibe()==this.anzahlscheiben){
				ISFertig=true;
			}
			return ISFertig;
		}
		private void ReDraw()
		{
			this.parentgui.SetCount();
			this.parentgui.Invalidate();
			System.Windows.Forms.Application.DoEvents();
		}
		/// <summary>
		/// For n disks, n-1 go to the spare, one goes to the target, and the n-1 follow onto it.
		/// Each move waits a second and repaints, so 3 disks take 7 moves, about 7 seconds.
		/// </summary>
		public void LoesenHanoi(Stab stabvon, Stab stabbis,Stab stabspare, int anzScheiben)
		{
			if (anzScheiben >=1)
			{
				//move disks from source to spare			
				this.LoesenHanoi(stabvon,stabspare,stabbis,anzScheiben-1);
				System.Threading.Thread.Sleep(1000);
				//move disk from source to target
				this.MacheZug(stabvon,stabbis);
				this.ReDraw();
				//move disks from spare to target
				this.LoesenHanoi(stabspare,stabbis,stabvon,anzScheiben-1);
			}
			
		}
	}
}
