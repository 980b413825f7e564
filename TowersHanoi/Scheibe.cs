using System;
using System.Drawing;
namespace TowersHanoi
{
	/// <summary>
	/// A disk: its rectangle on the board, its colour and its number; a higher number is a smaller disk.
	/// </summary>
	internal class Scheibe
	{
		public int width;
		public int height;
		public int x;
		public int y;
		public Color color;
		public int number;
		public Scheibe(int width,int height,int x,int y,Color color,int number)
		{
			this.width=width;
			this.height=height;
			this.x=x;
			this.y=y;
			this.color=color;
			this.number=number;
		}
	}
}
