using System;
namespace TowersHanoi
{
	/// <summary>
	/// A rod: its rectangle on the board, its number 1 to 3 and its disks, slot 0 at the bottom.
	/// </summary>
	internal class Stab
	{
		public int width;
		public int height;
		public int x;
		public int y;
		public int number;
		// one slot for each of the ten disk colours
		public Scheibe[] scheiben=new Scheibe[10];
		public Stab(int width,int height,int x,int y,int number)
		{
			this.width=width;
			this.height=height;
			this.x=x;
			this.y=y;
			this.number=number;
		}
		/// <summary>
		/// Puts the disk into the lowest free slot.
		/// </summary>
		public void einfuegen(Scheibe scheibe)
		{
			for (int i=0;i<this.scheiben.Length;i++)
			{
				if (this.scheiben[i]==null)
				{
					this.scheiben[i]=scheibe;
					return;
				}
			}
		}
		public void entfernen(Scheibe scheibe)
		{
			for (int i=0;i<this.scheiben.Length;i++)
			{
				if (this.scheiben[i]==scheibe)
				{
					this.scheiben[i]=null;
				}
			}
		}
		/// <summary>
		/// Returns the top disk, or null when the rod is empty.
		/// </summary>
		public Scheibe GetLastScheibe()
		{
			for (int i=this.scheiben.Length-1;i>=0;i--)
			{
				if (this.scheiben[i]!=null)
				{
					return this.scheiben[i];
				}
			}
			return null;
		}
		public int GetCountScheibe()
		{
			int anzahl=0;
			foreach (Scheibe scheibe in this.scheiben)
			{
				if (scheibe!=null)
				{
					anzahl++;
				}
			}
			return anzahl;
		}
	}
}
