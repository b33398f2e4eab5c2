/*
 * Runs xUnit tests on the image viewer form FrmPrintscreen and on the skinned panel, tool strip
 * and context menu, all on a live message loop. Pump and PumpUntil call Application.DoEvents
 * between short sleeps so that timers fire and windows paint. Field and Call use reflection to
 * read private controls and to invoke protected On* handlers, which stands in for real pointer
 * input. Snapshot renders a control with DrawToBitmap so that exact pixel colours can be asserted.
 * Each viewer test opens the form through Open, which shows it and pumps for 200 ms, and most
 * close it again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;

namespace CCWin.Tests
{
    public class ImageViewerTests
    {
        /// <summary>
        /// Resource text that the viewer appends to a percentage on its zoom label; the tests build
        /// label texts as a number followed by this suffix.
        /// </summary>
        private static readonly string Suffix = StringResources.StringResources.JfHSIkjYvq(898);
        /// <summary>
        /// Resource text that the zoom label shows after a rotation or after the actual-size
        /// button.
        /// </summary>
        private static readonly string ActualSizeText = StringResources.StringResources.JfHSIkjYvq(928);

        /// <summary>
        /// Runs the message loop for at least ms milliseconds, sleeping 10 ms on each pass so that
        /// the loop does not spin while timers and painting catch up.
        /// </summary>
        private static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Pumps until the condition holds or the time runs out, then evaluates the condition once
        /// more, so a condition that becomes true on the last pass still counts as success.
        /// </summary>
        private static bool PumpUntil(Func<bool> done, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(5); }
            return done();
        }

        private static T Field<T>(object o, string name)
        {
            // GetField only searches the runtime type for private fields, so a field declared on a
            // base class is not found; a missing name makes GetValue throw a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Call(object o, string name, params object[] args)
        {
            MethodInfo m = null;
            // Walks from the runtime type up through its base types using DeclaredOnly, so the
            // first match is the most derived declaration; if no type declares the name, m stays
            // null and Invoke throws.
            for (Type t = o.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            m.Invoke(o, args);
        }

        private static Bitmap Filled(int width, int height, Color color)
        {
            // The caller owns the returned bitmap; because every pixel has one colour, a single
            // sampled pixel shows which image was drawn.
            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp)) g.Clear(color);
            return bmp;
        }

        private static List<Image> ThreeImages()
        {
            // The three images differ in both size and colour (800x600 blue, 700x500 red, 300x200
            // green), so either the size or a pixel identifies which one is shown.
            return new List<Image> { Filled(800, 600, Color.Blue), Filled(700, 500, Color.Red), Filled(300, 200, Color.Green) };
        }

        private static FrmPrintscreen Open(List<Image> list, int index)
        {
            // The form is shown, then pumped for 200 ms so that it is laid out and painted before
            // the caller asserts on it.
            var f = new FrmPrintscreen(list, index);
            f.Show();
            Pump(200);
            return f;
        }

        private static void MoveMouse(Control c, int x, int y)
        {
            // Calls the protected handler directly with no button held, so the pointer position is
            // simulated without moving the real cursor.
            Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        private static void Wheel(Form f, int delta)
        {
            // Sends the wheel event at (100, 100); a delta of 120 is one notch up, and -120 is one
            // notch down.
            Call(f, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, delta));
        }

        private static Bitmap Snapshot(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            // DrawToBitmap renders the whole control area into a bitmap of the control's size,
            // which gives the pixels the control paints itself.
            c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
            return bmp;
        }

        private static void AssertColor(Color expected, Color actual)
        {
            // Compares ARGB values because Color.Equals also compares whether a colour is named,
            // so Color.Blue would not equal an identical colour read back from a bitmap.
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        [Fact]
        public void OpensOnTheChosenImageCentredAndSizedToIt()
        {
            var list = ThreeImages();
            var f = Open(list, 1);
            try
            {
                Assert.Same(list[1], f.BackgroundImage);
                // The form takes the size of the chosen image, 700x500.
                Assert.Equal(new Size(700, 500), f.Size);
                Rectangle area = Screen.GetWorkingArea(f);
                // The form is centred from the working area's width and height; for a 1920x1080
                // area the expected location is ((1920-700)/2, (1080-500)/2) = (610, 290).
                Assert.Equal(new Point((area.Width - 700) / 2, (area.Height - 500) / 2), f.Location);
                // Image 2 (300x200) is drawn in the middle of the 700x500 form.
                f.Index = 2;
                Assert.Same(list[2], f.BackgroundImage);
                using (Bitmap shot = Snapshot(f))
                {
                    // Centred in 700x500, the 300x200 image covers x 200..499 and y 150..349, so
                    // (201, 151) and (498, 348) fall just inside it, while (198, 250) to its left
                    // and (350, 351) below it show the form's dark background of 20, 20, 20.
                    AssertColor(Color.Green, shot.GetPixel(201, 151));
                    AssertColor(Color.Green, shot.GetPixel(498, 348));
                    AssertColor(Color.FromArgb(20, 20, 20), shot.GetPixel(198, 250));
                    AssertColor(Color.FromArgb(20, 20, 20), shot.GetPixel(350, 351));
                }
                var other = ThreeImages();
                // Replacing the list keeps Index at 2 and shows the image at that index in the new
                // list.
                f.ListImg = other;
                Assert.Same(other[2], f.BackgroundImage);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void PreviousAndNextAppearNearTheEdgesAndWrap()
        {
            var list = ThreeImages();
            var f = Open(list, 1);
            try
            {
                var previous = Field<SkinButton>(f, "btnPrevious");
                var next = Field<SkinButton>(f, "btnNext");
                // The previous button appears only while the pointer is within 100 px of the left
                // edge: it shows at x = 100 and hides at x = 101, and only one of the two buttons
                // is visible at a time.
                MoveMouse(f, 100, 200);
                Assert.True(previous.Visible);
                Assert.False(next.Visible);
                MoveMouse(f, 101, 200);
                Assert.False(previous.Visible);
                MoveMouse(f, f.Width - 100, 200);
                Assert.True(next.Visible);
                Assert.False(previous.Visible);

                // Moving forward from the last index, 2, wraps around to 0.
                next.PerformClick();
                Assert.Same(list[2], f.BackgroundImage);
                next.PerformClick();
                Assert.Equal(0, f.Index);
                Assert.Same(list[0], f.BackgroundImage);

                // The pointer goes back to the left edge so that the previous button is shown
                // again before it is clicked; going back from 0 wraps to 2.
                MoveMouse(f, 5, 200);
                previous.PerformClick();
                Assert.Equal(2, f.Index);
                Assert.Same(list[2], f.BackgroundImage);
                previous.PerformClick();
                Assert.Same(list[1], f.BackgroundImage);

                // Leaving a button hides both.
                Call(previous, "OnMouseLeave", EventArgs.Empty);
                Assert.False(previous.Visible);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void RotateTurnsTheImageAndActualSizeShowsItAtItsOwnSize()
        {
            var list = ThreeImages();
            var f = Open(list, 1);
            try
            {
                var scale = Field<SkinButton>(f, "btnScale");
                // Rotating left turns the list's own bitmap in place, so 700x500 becomes 500x700
                // while the form still shows the same object.
                Field<ToolStripButton>(f, "tsbRotateLeft").PerformClick();
                Assert.Equal(new Size(500, 700), list[1].Size);
                Assert.Same(list[1], f.BackgroundImage);
                Assert.Equal(ActualSizeText, scale.Text);
                Field<ToolStripButton>(f, "tsbRotateRight").PerformClick();
                Assert.Equal(new Size(700, 500), f.BackgroundImage.Size);

                // Zoom in from a numeric label, then back to actual size.
                scale.Text = "100" + Suffix;
                // One notch up from 100 gives 110 percent of the unzoomed image: 700 x 1.1 = 770
                // and 500 x 1.1 = 550.
                Wheel(f, 120);
                Assert.Equal(new Size(770, 550), f.BackgroundImage.Size);
                // The actual-size button resets the label and shows it, and the form displays a
                // new 700x500 bitmap rather than the list's own image.
                Field<ToolStripButton>(f, "tsbActualSize").PerformClick();
                Assert.Equal(ActualSizeText, scale.Text);
                Assert.True(scale.Visible);
                Assert.Equal(new Size(700, 500), f.BackgroundImage.Size);
                Assert.NotSame(list[1], f.BackgroundImage);
                // The label hides itself again within about half a second, on the UI thread.
                int hiddenOn = 0;
                // Records the thread on which the label's visibility changes; comparing it with
                // the test thread shows that the hide ran on the UI thread.
                scale.VisibleChanged += (s, e) => hiddenOn = Thread.CurrentThread.ManagedThreadId;
                // PumpUntil allows up to 1.5 s, which leaves room for a hide that takes about half
                // a second.
                Assert.True(PumpUntil(() => !scale.Visible, 1500));
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, hiddenOn);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void MaximizeTogglesTheStateAndSwapsTheCloseBox()
        {
            // The form is built but not shown, so it has no window yet.
            var f = new FrmPrintscreen(ThreeImages(), 1);
            try
            {
                var maximize = Field<ToolStripButton>(f, "tsbMaximize");
                Image smallClose = f.CloseNormlBack;
                // The close box starts at 25x25 before any maximize.
                Assert.Equal(new Size(25, 25), f.CloseBoxSize);
                // Clicked before the window exists, the state is the form's own to keep.
                maximize.PerformClick();
                Assert.Equal(FormWindowState.Maximized, f.WindowState);
                // The tooltip switches to another resource text once the form is maximized.
                Assert.Equal(StringResources.StringResources.JfHSIkjYvq(904), maximize.ToolTipText);
                f.Show();
                Pump(300);
                // Once the form is shown maximized, the close box grows to 42x42 at offset (2, 2)
                // and uses a different image.
                Assert.Equal(new Size(42, 42), f.CloseBoxSize);
                Assert.Equal(new Point(2, 2), f.ControlBoxOffset);
                Assert.NotSame(smallClose, f.CloseNormlBack);

                // Without a window manager X keeps the shown window Normal (see the README), so the
                // next size change restores the small close box, and a click asks for Maximized again.
                Assert.Equal(FormWindowState.Normal, f.WindowState);
                // Any change of width runs the resize handling, which now sees Normal and switches
                // back to the 25x25 close box at offset (4, 4).
                f.Width += 20;
                Assert.Equal(new Size(25, 25), f.CloseBoxSize);
                Assert.Equal(new Point(4, 4), f.ControlBoxOffset);
                maximize.PerformClick();
                Assert.Equal(StringResources.StringResources.JfHSIkjYvq(916), maximize.ToolTipText);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void CopyPutsTheImageOnTheClipboard()
        {
            var f = Open(ThreeImages(), 1);
            try
            {
                // The clipboard is cleared first, so ContainsImage afterwards shows that the copy
                // command put the image there.
                Clipboard.Clear();
                Assert.False(Clipboard.ContainsImage());
                Field<ToolStripMenuItem>(f, "menuCopy").PerformClick();
                // Mono lists the image but cannot hand it back to the process that owns it.
                Assert.True(Clipboard.ContainsImage());
            }
            finally { f.Close(); }
        }

        [Fact]
        public void ToolbarSlidesInNearTheTopAndOutWhenThePointerLeaves()
        {
            var f = Open(ThreeImages(), 1);
            try
            {
                var panel = Field<SkinPanel>(f, "pnlToolbar");
                var strip = Field<SkinToolStrip>(f, "toolStrip");
                MoveMouse(f, 300, 200);
                // Waits for the toolbar to be fully out of view, with its Top equal to minus its
                // height.
                Assert.True(PumpUntil(() => panel.Top == -panel.Height, 3000));
                // With the pointer at y = 80 the toolbar slides in until its Top is 1.
                MoveMouse(f, 300, 80);
                Assert.True(PumpUntil(() => panel.Top == 1, 3000));
                // A mouse-leave on the strip slides the toolbar out again.
                Call(strip, "OnMouseLeave", EventArgs.Empty);
                Assert.True(PumpUntil(() => panel.Top == -panel.Height, 3000));
                // At y = 81 the toolbar stays out even after 200 ms of pumping, so 80 is the last
                // row that brings it in.
                MoveMouse(f, 300, 81);
                Pump(200);
                Assert.Equal(-panel.Height, panel.Top);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void SaveAndWheelZoomWithTheStandInTexts()
        {
            var f = Open(ThreeImages(), 1);
            try
            {
                // The file filter is the stand-in's "940", not a "text|pattern" list: the dialog
                // refuses it before it opens, so the date-format file name is never made.
                Assert.Throws<ArgumentException>(() => Field<ToolStripButton>(f, "tsbSave").PerformClick());

                // The zoom label holds the actual-size text "928"; with the suffix "898" removed
                // it reads as 928 percent, above 500, so a wheel notch changes nothing.
                var scale = Field<SkinButton>(f, "btnScale");
                // After the notch, both the label text and the image object stay unchanged.
                Image before = f.BackgroundImage;
                Wheel(f, 120);
                Assert.Equal(ActualSizeText, scale.Text);
                Assert.Same(before, f.BackgroundImage);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void ClosingEmptiesTheCallersList()
        {
            var list = ThreeImages();
            // Closing the viewer empties the list that the caller passed in, so the caller must
            // not rely on that list after the form closes.
            var f = Open(list, 0);
            f.Close();
            Assert.Empty(list);
        }

        [Fact]
        public void AClosedViewerLeavesItsLabelAlone()
        {
            var f = Open(ThreeImages(), 0);
            var scale = Field<SkinButton>(f, "btnScale");
            // The actual-size button starts the countdown that hides the label.
            Field<ToolStripButton>(f, "tsbActualSize").PerformClick();
            f.Close();
            bool touched = false;
            scale.VisibleChanged += (s, e) => touched = true;
            // Pumps for 1.2 s, well past the roughly half-second hide, to show that closing the
            // form stopped that countdown.
            Pump(1200);
            Assert.False(touched);
        }

        [Fact]
        public void WithoutAListTheViewerOpensEmptyAndCloses()
        {
            // A null list opens a visible form with no background, and pointer moves and wheel
            // events do not throw.
            var f = Open(null, 0);
            Assert.True(f.Visible);
            Assert.Null(f.BackgroundImage);
            MoveMouse(f, 300, 200);
            Wheel(f, 120);
            f.Close();
            // Closing a form that was shown modelessly disposes it.
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void WheelZoomStepsTenPointsFromTheUnzoomedImageWithinTenToFiveHundred()
        {
            var f = Open(ThreeImages(), 1);
            try
            {
                var scale = Field<SkinButton>(f, "btnScale");
                scale.Text = "100" + Suffix;
                // Zoom goes from 100 to 110 and then to 120 percent; 120 percent of 700x500 is
                // 840x600.
                Wheel(f, 120);
                Image zoomed = f.BackgroundImage;
                Wheel(f, 120);
                Assert.Equal("120" + Suffix, scale.Text);
                // The zoomed bitmap that was replaced is disposed.
                Assert.Throws<ArgumentException>(() => zoomed.Width);
                Assert.Equal(new Size(840, 600), f.BackgroundImage.Size);
                Wheel(f, -120);
                Assert.Equal("110" + Suffix, scale.Text);
                // Zooming back to 110 gives 770x550 again, the same as the first notch, so each
                // step is computed from the unzoomed image; scaling 770 by 1.1 again would give
                // 847.
                Assert.Equal(new Size(770, 550), f.BackgroundImage.Size);

                // Zoom is capped at 500 percent on the way up and held at 10 percent on the way
                // down.
                scale.Text = "500" + Suffix;
                Wheel(f, 120);
                Assert.Equal("500" + Suffix, scale.Text);
                scale.Text = "10" + Suffix;
                Wheel(f, -120);
                Assert.Equal("10" + Suffix, scale.Text);
            }
            finally { f.Close(); }
        }

        [Fact]
        public void PanelDrawsTheImageOfItsStateNineSliced()
        {
            using (var form = new Form { ClientSize = new Size(200, 120) })
            {
                // BackRectangle has a 10 px margin on each side, which matches the 10 px blue
                // frame of the image set below, so the frame forms the fixed slices.
                var panel = new SkinPanel { Bounds = new Rectangle(10, 10, 100, 60), BackColor = Color.Yellow, Palace = true, BackRectangle = new Rectangle(10, 10, 10, 10) };
                form.Controls.Add(panel);
                form.Show();
                Pump(100);
                // The pointer may be left where the panel maps; start from the normal state.
                Call(panel, "OnMouseLeave", EventArgs.Empty);
                using (Bitmap shot = Snapshot(panel))
                    AssertColor(Color.Yellow, shot.GetPixel(50, 30));

                // A 30x30 image: a 10 px blue frame round red. Nine-sliced, the corners keep their
                // size and the middle stretches (libgdiplus draws the stretched edges wrong, see the
                // README, so they are not read).
                var normal = Filled(30, 30, Color.Blue);
                using (var g = Graphics.FromImage(normal)) g.FillRectangle(Brushes.Red, 10, 10, 10, 10);
                panel.NormlBack = normal;
                panel.MouseBack = Filled(30, 30, Color.Lime);
                panel.DownBack = Filled(30, 30, Color.Magenta);
                using (Bitmap shot = Snapshot(panel))
                {
                    // On the 100x60 panel the blue corners stay at (5, 5) and (94, 54), and the
                    // stretched red middle spans x 10..89 and y 10..49, so (15, 15) and (84, 44)
                    // are red.
                    AssertColor(Color.Blue, shot.GetPixel(5, 5));
                    AssertColor(Color.Blue, shot.GetPixel(94, 54));
                    AssertColor(Color.Red, shot.GetPixel(15, 15));
                    AssertColor(Color.Red, shot.GetPixel(84, 44));
                }

                // The state goes Normal, then Hover on enter, then Pressed on a left press, back
                // to Hover on release while the pointer is still over the panel, and Normal on
                // leave; each state's image fills the centre pixel.
                Call(panel, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(ControlState.Hover, panel.ControlState);
                using (Bitmap shot = Snapshot(panel))
                    AssertColor(Color.Lime, shot.GetPixel(50, 30));
                Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(ControlState.Pressed, panel.ControlState);
                using (Bitmap shot = Snapshot(panel))
                    AssertColor(Color.Magenta, shot.GetPixel(50, 30));
                Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(ControlState.Hover, panel.ControlState);
                Call(panel, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(ControlState.Normal, panel.ControlState);
            }
        }

        [Fact]
        public void ToolStripDrawsItsBackgroundAndItemsInItsColours()
        {
            using (var form = new Form { ClientSize = new Size(300, 100) })
            {
                // The item size is fixed and DisplayStyle is None, so only backgrounds are
                // painted; the strip is 200x40 with the grip hidden.
                var button = new ToolStripButton { AutoSize = false, Size = new Size(40, 30), DisplayStyle = ToolStripItemDisplayStyle.None };
                var strip = new SkinToolStrip { Dock = DockStyle.None, AutoSize = false, Bounds = new Rectangle(0, 0, 200, 40), GripStyle = ToolStripGripStyle.Hidden };
                strip.Items.Add(button);
                strip.Back = Color.Orange;
                strip.BackRadius = 10;
                strip.RadiusStyle = RoundStyle.Bottom;
                strip.Base = Color.Purple;
                strip.BaseItemHover = Color.Lime;
                form.Controls.Add(strip);
                form.Show();
                Pump(100);
                // The centre of the 40x30 button.
                Point inButton = new Point(button.Bounds.X + 20, button.Bounds.Y + 15);
                using (Bitmap shot = Snapshot(strip))
                {
                    // Back fills the strip. With a bottom radius of 10 the top-left corner (0, 0)
                    // stays square and orange, while the bottom-left corner (0, 39) is cut away.
                    // The idle button is drawn in Base.
                    AssertColor(Color.Orange, shot.GetPixel(150, 20));
                    AssertColor(Color.Orange, shot.GetPixel(0, 0));
                    Assert.NotEqual(Color.Orange.ToArgb(), shot.GetPixel(0, 39).ToArgb());
                    AssertColor(Color.Purple, shot.GetPixel(inButton.X, inButton.Y));
                }

                // Selecting the item puts it in the selected state, which the renderer paints in
                // BaseItemHover.
                button.Select();
                using (Bitmap shot = Snapshot(strip))
                    AssertColor(Color.Lime, shot.GetPixel(inButton.X, inButton.Y));
                // An image for the hover state is drawn instead of the colour.
                strip.BaseItemMouse = Filled(8, 8, Color.Cyan);
                using (Bitmap shot = Snapshot(strip))
                    AssertColor(Color.Cyan, shot.GetPixel(inButton.X, inButton.Y));

                // An item whose drop-down is open is drawn in the title colour.
                var dropDown = new ToolStripDropDownButton { AutoSize = false, Size = new Size(40, 30), DisplayStyle = ToolStripItemDisplayStyle.None, ShowDropDownArrow = false };
                dropDown.DropDownItems.Add("x");
                strip.Items.Add(dropDown);
                // TitleRadius is 0 so the sampled pixel is not rounded off, and PerformLayout
                // places the new item so its Bounds are valid before the drop-down opens.
                strip.TitleColor = Color.Teal;
                strip.TitleRadius = 0;
                strip.PerformLayout();
                dropDown.ShowDropDown();
                Pump(100);
                using (Bitmap shot = Snapshot(strip))
                    AssertColor(Color.Teal, shot.GetPixel(dropDown.Bounds.X + 20, dropDown.Bounds.Y + 15));
                // Closes the drop-down so it does not stay open for the next check.
                dropDown.HideDropDown();

                // Without SkinAllColor the strip takes the professional look.
                strip.SkinAllColor = false;
                using (Bitmap shot = Snapshot(strip))
                    Assert.NotEqual(Color.Orange.ToArgb(), shot.GetPixel(150, 20).ToArgb());
            }
        }

        [Fact]
        public void ContextMenuDrawsItsBackgroundAndHoveredItemInItsColours()
        {
            var menu = new SkinContextMenuStrip();
            var first = new ToolStripMenuItem("a");
            var second = new ToolStripMenuItem("b");
            menu.Items.AddRange(new ToolStripItem[] { first, second });
            menu.Back = Color.Orange;
            menu.Base = Color.Purple;
            menu.ItemHover = Color.Lime;
            try
            {
                // The menu is shown at screen point (100, 100) and pumped so that it paints.
                menu.Show(new Point(100, 100));
                Pump(100);
                first.Select();
                using (Bitmap shot = Snapshot(menu))
                {
                    // The top row at mid width shows Back, and the items are sampled 6 px in from
                    // their right edge at half height to keep clear of the text: the selected item
                    // shows ItemHover and the other shows Base.
                    AssertColor(Color.Orange, shot.GetPixel(menu.Width / 2, 1));
                    AssertColor(Color.Lime, shot.GetPixel(first.Bounds.Right - 6, first.Bounds.Y + first.Height / 2));
                    AssertColor(Color.Purple, shot.GetPixel(second.Bounds.Right - 6, second.Bounds.Y + second.Height / 2));
                }
            }
            // Not disposed: after a drop-down closes, Mono's keyboard capture still points at it, and
            // a disposed one makes the next message of any later window throw (see the README).
            finally { menu.Close(); }
        }
    }
}
