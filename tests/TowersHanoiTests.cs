/*
 * xUnit tests for the Towers of Hanoi game, driving frmMain and Spiel through reflection. Field
 * reads private fields, Invoke calls private handlers, and Drag replays a press, move, paint and
 * release. The tests cover new games started from the menu, the rule that a disk only lands on a
 * larger one, the finished state and the three-disk simulation. They also check that sizes five to
 * nine stay locked without a valid registration key.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TowersHanoi;
using Xunit;

// The forms share one display and the registry, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class TowersHanoiTests
	{
		static T Field<T>(object target, string name)
		{
			// Delegates to the chart tests' Field, which finds only fields declared on the form's
			// own class.
			return MicroGraphsTests.Field<T>(target, name);
		}

		static void Invoke(object target, string method, params object[] args)
		{
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		[Theory]
		[InlineData("menuItem3", 3, "7")]
		[InlineData("menuItem4", 4, "15")]
		public void NewGameStacksEveryDiskOnRodOne(string item, int disks, string minimum)
		{
			frmMain form = new frmMain();
			Spiel spiel = Field<Spiel>(form, "hanoi");
			// A move first leaves a disk on rod 3 and a move count, which the new game must clear.
			spiel.MacheZug(spiel.staebe[0], spiel.staebe[2]);
			form.SetCount();

			Field<MenuItem>(form, item).PerformClick();
			Assert.Equal(disks, spiel.staebe[0].GetCountScheibe());
			Assert.Equal(0, spiel.staebe[2].GetCountScheibe());
			Assert.Equal(minimum, Field<Label>(form, "lblMinZuege").Text);
			Assert.Equal("0", Field<Label>(form, "lblZuege").Text);
		}

		// Presses at from, moves to to, paints as the drag does and lets go there.
		static void Drag(frmMain form, Point from, Point to)
		{
			Invoke(form, "frmMain_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			Invoke(form, "frmMain_MouseMove", form, new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			using(Bitmap screen = new Bitmap(form.Width, form.Height))
			using(Graphics g = Graphics.FromImage(screen))
			{
				Invoke(form, "frmMain_Paint", form, new PaintEventArgs(g, form.ClientRectangle));
			}
			Invoke(form, "frmMain_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
		}

		[Fact]
		public void DraggingTheTopDiskMovesItOnlyOntoALargerDisk()
		{
			using(frmMain form = new frmMain())
			{
				form.Show();
				Spiel spiel = Field<Spiel>(form, "hanoi");
				Scheibe smallest = spiel.staebe[0].GetLastScheibe();
				int x = smallest.x;
				// The smallest of 3 disks lies at x 17 to 65, y 156 to 174; drawn from x 118, it overlaps rod 2 (x 111 to 121).
				Drag(form, new Point(40, 165), new Point(125, 150));
				Assert.Same(smallest, spiel.staebe[1].GetLastScheibe());
				// The disk moved one rod spacing, 75 pixels, to the right and now rests at y 200
				// on rod 2.
				Assert.Equal(x + 75, smallest.x);
				Assert.Equal(200, smallest.y);
				Assert.Equal("1", Field<Label>(form, "lblZuege").Text);

				// At y 187 the press takes the next, larger disk of rod 1; dropping it on the
				// smaller disk of rod 2 is refused, and the count stays 1.
				Drag(form, new Point(40, 187), new Point(100, 150));
				Assert.Equal(2, spiel.staebe[0].GetCountScheibe());
				Assert.Same(smallest, spiel.staebe[1].GetLastScheibe());
				Assert.Equal("1", Field<Label>(form, "lblZuege").Text);

				// After a drop on rod 3, pressing the smallest disk and letting go unmoved drops it nowhere.
				Drag(form, new Point(40, 187), new Point(175, 150));
				Assert.Equal(1, spiel.staebe[2].GetCountScheibe());
				Invoke(form, "frmMain_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, 116, 209, 0));
				Invoke(form, "frmMain_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 116, 209, 0));
				Assert.Same(smallest, spiel.staebe[1].GetLastScheibe());
				Assert.Equal("2", Field<Label>(form, "lblZuege").Text);
			}
		}

		[Fact]
		public void EveryDiskOnRodTwoOrThreeCountsAsDone()
		{
			Spiel spiel = new Spiel(4);
			spiel.NewGame();
			Assert.False(spiel.IsFertig());
			for(int rod = 1; rod <= 2; rod++)
			{
				spiel.NewGame();
				// Moving every disk onto rod 2 or rod 3 by hand must count as finished.
				spiel.DeleteScheibenFromStab(spiel.staebe[0]);
				spiel.PutScheibenOnStab(spiel.staebe[rod]);
				Assert.True(spiel.IsFertig());
			}
		}

		[Fact]
		public void Simulation3MovesTheTowerToRodTwoInSevenMoves()
		{
			frmMain form = new frmMain();
			// The simulation ends with all three disks on rod 2 after the minimum of 7 moves.
			Field<MenuItem>(form, "menuItemSim3").PerformClick();
			Spiel spiel = Field<Spiel>(form, "hanoi");
			Assert.Equal(3, spiel.staebe[1].GetCountScheibe());
			Assert.Equal(7, spiel.getCountZuege());
			Assert.Equal("7", Field<Label>(form, "lblZuege").Text);
		}

		static void AssertDemo(frmMain form)
		{
			foreach(string size in new[] {"5", "6", "7", "8", "9"})
			{
				Assert.False(Field<MenuItem>(form, "menuItem" + size).Enabled, "New " + size);
				Assert.False(Field<MenuItem>(form, "menuItemSim" + size).Enabled, "Simulation " + size);
			}
			Assert.True(Field<MenuItem>(form, "menuItemRegister").Enabled);
		}

		[Fact]
		public void WithoutAValidKeySizesFiveToNineStayLocked()
		{
			string saved = Keycode.LoadRegKey();
			try
			{
				// false keeps DeleteSubKeyTree from throwing when the key is absent.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\TowersHanoi", false);
				AssertDemo(new frmMain());
				Keycode.SaveRegKey("");
				AssertDemo(new frmMain());

				frmRegister register = new frmRegister();
				Field<TextBox>(register, "txtRegKey").Text = "not a key";
				// OK saves any text without checking it; a wrong key is stored yet still leaves
				// the sizes locked.
				Invoke(register, "btnOK_Click", register, EventArgs.Empty);
				Assert.Equal("not a key", Keycode.LoadRegKey());
				AssertDemo(new frmMain());
			}
			finally
			{
				// Restores the key read at the start, so the user's registration is as before.
				Keycode.SaveRegKey(saved);
			}
		}
	}
}
