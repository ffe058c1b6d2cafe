/*
 * Tests the TorveLix Alexandria helpers: AxTabControl selection, layout and flap sizing, HSB color
 * conversion, mapping sides through a matrix, docking, resources, and mirrored drawing. TabControl
 * builds a control of the given width with one Label page per text. It then paints the flap panel
 * with Gui.Paint before any flap bounds are read. Click presses the left button 2 pixels inside a
 * flap, with shift held when asked. Selection copies SelectedTabPages into an array so that
 * Assert.Equal can compare it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TorveLix.Alexandria.Draw;
using TorveLix.Alexandria.Drawing;
using TorveLix.Alexandria.Generic.Events;
using TorveLix.Alexandria.Resource;
using TorveLix.Alexandria.UI.Dock;
using TorveLix.Alexandria.UI.Tab;
using Xunit;

namespace Tests
{
	public class TorveLixTests
	{
		static AxTabControl TabControl(int width, params string[] texts)
		{
			AxTabControl tabControl = new AxTabControl();
			tabControl.Size = new Size(width, 100);
			foreach (string text in texts)
				tabControl.TabPages.Add(new AxTabPage(new Label(), text));
			Gui.Paint(tabControl.AxTabControlPanel);
			return tabControl;
		}

		static void Click(AxTabControl tabControl, AxTabPage page, bool shift)
		{
			Rectangle bounds = page.TabFlap.Bounds;
			Gui.MouseDown(tabControl.AxTabControlPanel, MouseButtons.Left, bounds.X + 2, bounds.Y + 2, shift);
		}

		[Fact]
		public void AClickSelectsAPageAndAShiftClickAddsOrRemovesIt()
		{
			AxTabControl tabControl = TabControl(400, "One", "Two", "Three");
			AxTabPage one = tabControl.TabPages[0], two = tabControl.TabPages[1], three = tabControl.TabPages[2];

			Click(tabControl, two, false);
			Assert.Equal(new object[] { two }, Selection(tabControl));
			// Each page sits two levels below the tab control.
			Assert.Same(tabControl, two.Parent.Parent);

			// A shift-click adds "three" to the selection, while SelectedTab stays on "two".
			Click(tabControl, three, true);
			Assert.Equal(new object[] { two, three }, Selection(tabControl));
			Assert.Same(two, tabControl.SelectedTab);

			// A shift-click on a selected page removes it. On the only selected page it has no
			// effect until AllowNoSelect is set; after that the selection can become empty and
			// SelectedTab null.
			Click(tabControl, two, true);
			Assert.Equal(new object[] { three }, Selection(tabControl));
			Click(tabControl, three, true);
			Assert.Equal(new object[] { three }, Selection(tabControl));

			tabControl.AllowNoSelect = true;
			Click(tabControl, three, true);
			Assert.Empty(Selection(tabControl));
			Assert.Null(tabControl.SelectedTab);
		}

		[Fact]
		public void RightFlapsSitBesideThePageAndOnlyTheHitFlapHearsTheClick()
		{
			AxTabControl tabControl = TabControl(300, "One", "Two");
			tabControl.Alignment = AxTabAlignment.Right;
			tabControl.PerformLayout();
			Control content = tabControl.Controls.Cast<Control>().Single(control => control != tabControl.AxTabControlPanel);
			// With right alignment, the content control's right edge meets the flap panel's left
			// edge.
			Assert.Equal(tabControl.AxTabControlPanel.Left, content.Right);

			tabControl.Alignment = AxTabAlignment.Top;
			// The panel is painted again after switching back to Top, so the flap bounds follow
			// the new alignment.
			Gui.Paint(tabControl.AxTabControlPanel);
			AxTabPage two = tabControl.TabPages[1];
			int heard = 0;
			two.TabFlap.MouseDown += delegate { heard++; };
			// A press 20 pixels past the second flap's right edge hits no flap, so the counter
			// stays 0. A press inside the flap counts once.
			Gui.MouseDown(tabControl.AxTabControlPanel, MouseButtons.Left, two.TabFlap.Bounds.Right + 20, 2);
			Assert.Equal(0, heard);
			Click(tabControl, two, false);
			Assert.Equal(1, heard);

			tabControl.AllowNoSelect = true;
			// With the summary button hidden, a shift-click on the only selected page still
			// empties the selection.
			tabControl.TabSummary.Visible = false;
			Click(tabControl, two, true);
			Assert.Empty(Selection(tabControl));
		}

		static object[] Selection(AxTabControl tabControl)
		{
			object[] pages = new object[tabControl.SelectedTabPages.Count];
			((System.Collections.ICollection)tabControl.SelectedTabPages).CopyTo(pages, 0);
			return pages;
		}

		[Fact]
		public void FlapsShrinkWithEllipsesOnlyWhenTheyDoNotFit()
		{
			AxTabControl roomy = TabControl(600, "One", "Two");
			// At 600 pixels both flaps fit, so this is the natural length and the text is not
			// shortened.
			int natural = roomy.TabPages[0].TabFlap.Length;
			Assert.Equal("One", ((IAxTabFlapDrawInformation)roomy.TabPages[0].TabFlap).DiText);

			// At 300 pixels the short flap keeps its natural length. The three long flaps share
			// one length and end in "...", and the last one must end between 290 and 300.
			AxTabControl narrow = TabControl(300, "One", "A page with a rather long title", "Another page with a long title", "And a third long title");
			AxTabFlap shortFlap = narrow.TabPages[0].TabFlap;
			Assert.Equal(natural, shortFlap.Length);
			int end = 0;
			for (int i = 1; i < 4; i++) {
				AxTabFlap flap = narrow.TabPages[i].TabFlap;
				Assert.Equal(narrow.TabPages[1].TabFlap.Length, flap.Length);
				Assert.EndsWith("...", ((IAxTabFlapDrawInformation)flap).DiText);
				end = flap.Bounds.Right;
			}
			Assert.InRange(end, 290, 300);
			// Reading the brush twice gives the same object.
			Assert.Same(AxSystemColors.ControlInset.Brush, AxSystemColors.ControlInset.Brush);
		}

		/// <summary>
		/// Each row is a fully saturated, fully bright color with its sextant, the hue times 6
		/// truncated. For (255,128,0) the hue is about 30/360, and 0.083 × 6 truncates to 0. For
		/// (0,255,128) the hue is about 150/360, and × 6 gives 2.5, which truncates to 2.
		/// </summary>
		[Theory]
		[InlineData(255, 128, 0, 0)]
		[InlineData(128, 255, 0, 1)]
		[InlineData(0, 255, 128, 2)]
		[InlineData(0, 128, 255, 3)]
		[InlineData(128, 0, 255, 4)]
		[InlineData(255, 0, 128, 5)]
		public void ColorsConvertToHsbAndBackInEverySextant(int r, int g, int b, int sextant)
		{
			AxColorHSB hsb = new AxColorHSB(Color.FromArgb(r, g, b));
			Assert.Equal(sextant, (int)(hsb.Hue * 6));
			Assert.Equal(1f, hsb.Saturation);
			Assert.Equal(1f, hsb.Brightness);
			// The round trip back to RGB may differ by one per channel (see AssertNear).
			AssertNear(Color.FromArgb(r, g, b), hsb.ToColor());
		}

		[Fact]
		public void GreyAndBlackHaveNoHue()
		{
			AxColorHSB grey = new AxColorHSB(Color.FromArgb(128, 128, 128));
			// Grey has no saturation, so its hue is 0. Black has brightness 0 and converts back to
			// exactly 0, 0, 0.
			Assert.Equal(0f, grey.Hue);
			Assert.Equal(0f, grey.Saturation);
			AssertNear(Color.FromArgb(128, 128, 128), grey.ToColor());
			AxColorHSB black = new AxColorHSB(Color.Black);
			Assert.Equal(0f, black.Brightness);
			Assert.Equal(Color.FromArgb(0, 0, 0), black.ToColor());
		}

		static void AssertNear(Color expected, Color actual)
		{
			Assert.InRange(actual.R, expected.R - 1, expected.R + 1);
			Assert.InRange(actual.G, expected.G - 1, expected.G + 1);
			Assert.InRange(actual.B, expected.B - 1, expected.B + 1);
		}

		[Fact]
		public void ReverseOrientationMapsTheSidesThroughTheInverseTransform()
		{
			AxReverseOrientation source = new AxReverseOrientation();
			source.Left = "L"; source.Right = "R"; source.Top = "T"; source.Bottom = "B"; source.Neutral = "N";
			AxReverseOrientation target = new AxReverseOrientation();
			// This matrix mirrors x, so the target's Left reads the source's Right and the
			// reverse, while Top and Bottom stay as they are.
			target.Transform = new Matrix(-1, 0, 0, 1, 0, 0);
			target.OrientationSource = source;
			Assert.Equal(new object[] { "R", "L", "T", "B" }, new[] { target.Left, target.Right, target.Top, target.Bottom });

			Matrix rotation = new Matrix();
			rotation.Rotate(90);
			target.Transform = rotation;
			// Rotating by 90 degrees maps Left to B, Right to T, Top to L and Bottom to R.
			Assert.Equal(new object[] { "B", "T", "L", "R" }, new[] { target.Left, target.Right, target.Top, target.Bottom });

			// A Requested handler that sets Cancelled blocks the assignment, so Left keeps "B".
			target.DataChange.Requested += delegate(AxChangeEventArgs e) { e.Cancelled = true; };
			target.Left = "X";
			Assert.Equal("B", target.Left);
		}

		[Fact]
		public void AnOrientationFollowsItsSourcesChangesAndNamesItselfInThem()
		{
			AxReverseOrientation source = new AxReverseOrientation();
			AxReverseOrientation target = new AxReverseOrientation();
			// The source is attached before the transform here. A later change to source.Left
			// appears as target.Right under the mirror, and the target's Performed event names the
			// target as its Source.
			target.OrientationSource = source;
			target.Transform = new Matrix(-1, 0, 0, 1, 0, 0);
			object changed = null;
			target.DataChange.Performed += delegate(AxChangeEventArgs e) { changed = e.Source; };
			source.Left = "L2";
			Assert.Equal("L2", target.Right);
			Assert.Same(target, changed);
		}

		[Fact]
		public void DockingSplitsTheServerAndThenTheSplitter()
		{
			AxDockServer server = new AxDockServer();
			AxDockVoid dockVoid = server.getDockVoid();
			// Docking two clients on the left replaces the server's content with one splitter. The
			// void is in Controls[0], and a left-docked AxDockSpace in Controls[2] holds one tab
			// control with both pages.
			dockVoid.AddDockClient(new AxDockClient[] { Client("Explorer"), Client("Classes") }, DockStyle.Left);

			AxDockSplitter splitter = Assert.IsType<AxDockSplitter>(Assert.Single(server.Controls.Cast<Control>()));
			AxDockSpace space = Assert.IsType<AxDockSpace>(splitter.Controls[2]);
			Assert.Equal(DockStyle.Left, space.Dock);
			Assert.Same(dockVoid, splitter.Controls[0]);
			AxTabControl tabs = space.Controls.OfType<AxTabControl>().Single();
			Assert.Equal(2, tabs.TabPages.Count);
			// One grandchild of the space carries the client's name with a leading space.
			Assert.Contains(space.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()), c => c.Text == " Explorer");

			// Docking Output at the bottom wraps the void in an inner splitter at the outer
			// splitter's Controls[0], with the new part docked Bottom at Controls[2].
			dockVoid.AddDockClient(new AxDockClient[] { Client("Output") }, DockStyle.Bottom);
			AxDockSplitter inner = Assert.IsType<AxDockSplitter>(splitter.Controls[0]);
			Assert.Same(dockVoid, inner.Controls[0]);
			Assert.Equal(DockStyle.Bottom, inner.Controls[2].Dock);
			// Adding a client on top of the space through the outer splitter leaves that
			// splitter's Controls[2] docked Left.
			splitter.addDockClientFromClient(space, new AxDockClient[] { Client("Tasks") }, DockStyle.Top);
			Assert.Equal(DockStyle.Left, splitter.Controls[2].Dock);

			// A void that the server or splitter does not hold ends in a NullReferenceException.
			Assert.Throws<NullReferenceException>(() => server.addDockClientFromClient(new AxDockVoid(), new AxDockClient[0], DockStyle.Left));
			Assert.Throws<NullReferenceException>(() => inner.addDockClientFromClient(new AxDockVoid(), new AxDockClient[0], DockStyle.Left));
		}

		static AxDockClient Client(string name)
		{
			AxDockClient client = new AxDockClient();
			client.Name = name;
			return client;
		}

		[Fact]
		public void ResourcesAreFoundByName()
		{
			// Resources are reached through a member path. The tab summary's chevron image changes
			// with the alignment: down for Top, right for Left.
			Assert.Equal(new Size(12, 12), AxResources.Instance.Image.UI.Dock.Img_12_pin.Size);
			AxTabControl tabControl = new AxTabControl();
			tabControl.Alignment = AxTabAlignment.Top;
			Assert.Same(AxResources.ChevronDn, tabControl.TabSummary.Image);
			tabControl.Alignment = AxTabAlignment.Left;
			Assert.Same(AxResources.ChevronRt, tabControl.TabSummary.Image);
			Assert.NotSame(AxResources.ChevronRt, AxResources.ChevronLt);
		}

		[Fact]
		public void TransformedGraphicsFillsAFlippedRectangleOnTheSamePixels()
		{
			using (Bitmap bitmap = new Bitmap(100, 10))
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				AxTransformedGraphics transformed = new AxTransformedGraphics();
				transformed.Graphics = graphics;
				// XX = -1 and X0 = 99 mirror x to 99 - x. A rectangle starting at x 10 with width
				// 20 must therefore fill columns 70 to 89 and leave columns 69 and 90 empty.
				transformed.XX = -1;
				transformed.X0 = 99;
				transformed.FillRectangle(Brushes.Black, 10, 0, 20, 5);
				Assert.Equal(0, bitmap.GetPixel(69, 2).A);
				Assert.Equal(255, bitmap.GetPixel(70, 2).A);
				Assert.Equal(255, bitmap.GetPixel(89, 2).A);
				Assert.Equal(0, bitmap.GetPixel(90, 2).A);
			}
		}
	}
}
