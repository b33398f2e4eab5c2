/*
 * Tests SkinPushPanel, PushPanelItem and SkinCaptionPanel on real forms by moving the pointer with
 * xdotool and reading back the screen. ShowPanel builds the common fixture: a 240×300 form filled
 * by a push panel that holds three items. Pump keeps the message loop running so that layout,
 * painting and input are handled before each assert. Xdo runs one xdotool command to the end and
 * then pumps, so each pointer step is handled before the next. Grab copies the painted pixels, and
 * IsCaptionBlue and RowLight classify them, while the designer test hosts the controls on a
 * DesignSurface.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CCWin.SkinControl;
using Xunit;

namespace CCWin.Tests
{
    public class PushPanelTests
    {
        /// <summary>
        /// Calls Application.DoEvents in a loop, sleeping 10 ms between rounds, until at least ms
        /// milliseconds have passed; unlike a plain Sleep, queued input, layout and paint messages
        /// are handled meanwhile. With ms of 0 or less the loop never runs.
        /// </summary>
        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static void Xdo(string args)
        {
            // With UseShellExecute off, xdotool starts directly with args as its arguments;
            // WaitForExit blocks until the X input has been sent.
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
            // The pump gives the form time to receive and handle the synthetic event before the
            // caller goes on.
            Pump(150);
        }

        private static void MoveTo(Control c, Point client)
        {
            // xdotool works in screen coordinates, so the client point is converted through the
            // control's position on screen.
            Point p = c.PointToScreen(client);
            Xdo("mousemove " + p.X + " " + p.Y);
        }

        /// <summary>
        /// Button numbers follow X: 1 is left and 3 is right, as the right-click test uses.
        /// </summary>
        private static void ClickAt(Control c, Point client, int button = 1)
        {
            MoveTo(c, client);
            // Down and up are separate commands, each followed by a pump, so the control sees two
            // messages; the final pump lets any relayout after a toggle settle.
            Xdo("mousedown " + button);
            Xdo("mouseup " + button);
            Pump(150);
        }

        /// <summary>What the screen shows of the control's client area.</summary>
        private static Bitmap Grab(Control c)
        {
            // The bitmap is the client size, not the bounds, so bitmap pixel (x, y) is client
            // point (x, y).
            Bitmap bmp = new Bitmap(c.ClientSize.Width, c.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // CopyFromScreen reads whatever is on screen, so the control's form has to be
                // shown and not covered for the pixels to be its own.
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
            }
            return bmp;
        }

        private static bool IsCaptionBlue(Color c)
        {
            // Loose thresholds: blue over 180, red under 140, and blue exceeding red by more than
            // 80; for example (60, 120, 220) passes and grey (200, 200, 200) fails because B − R
            // is 0.
            return c.B > 180 && c.R < 140 && c.B - c.R > 80;
        }

        private static Form ShowPanel(out SkinPushPanel panel, out PushPanelItem[] items)
        {
            Form form = new Form();
            // A manual start position at a fixed location puts the form at a known place on
            // screen.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(40, 40);
            // The size sets the geometry the tests check: the filled panel is 240×300, three 24 px
            // captions take 72, and an expanded item gets 300 − 48 = 252.
            form.ClientSize = new Size(240, 300);
            panel = new SkinPushPanel();
            panel.Dock = DockStyle.Fill;
            items = new PushPanelItem[3];
            string[] texts = { "One", "Two", "Three" };
            for (int i = 0; i < 3; i++)
            {
                items[i] = new PushPanelItem();
                items[i].Text = texts[i];
                // Items are added in order, so items[i] is also the i-th control of the panel and
                // is expected at top 24·i.
                panel.Controls.Add(items[i]);
            }
            form.Controls.Add(panel);
            form.Show();
            // Lets the first layout and paint finish before anything is grabbed or clicked.
            Pump(400);
            return form;
        }

        [Fact]
        public void ThreeItemsShowTheirCaptionsStacked()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            {
                for (int i = 0; i < 3; i++)
                {
                    // Collapsed items are stacked 24 px caption strips; for example, item 2 is at
                    // (0, 48, 240, 24).
                    Assert.Equal(new Rectangle(0, 24 * i, 240, 24), items[i].Bounds);
                    Assert.Same(panel, items[i].GetOwnerPanel());
                    Assert.False(items[i].IsExpanded);
                }
                using (Bitmap shot = Grab(panel))
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Samples mid-width at 18 px into each caption, and the failure message
                        // carries the colour actually read.
                        Assert.True(IsCaptionBlue(shot.GetPixel(120, 24 * i + 18)), "caption " + i + ": " + shot.GetPixel(120, 24 * i + 18));
                    }
                    // Below the three captions the panel's own background shows.
                    Assert.False(IsCaptionBlue(shot.GetPixel(120, 150)));
                }
            }
        }

        [Fact]
        public void ClickingACaptionExpandsThatItemAndCollapsesTheOthers()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            {
                // Client point (100, 12) is the middle of item 1's caption.
                ClickAt(items[1], new Point(100, 12));
                // ConvertAll gathers every IsExpanded flag so that the whole state is compared at
                // once.
                Assert.Equal(new[] { false, true, false }, Array.ConvertAll(items, it => it.IsExpanded));
                // The expanded item takes the height the other captions leave.
                Assert.Equal(new Rectangle(0, 24, 240, 252), items[1].Bounds);
                // 24 + 252 = 276: the last caption sits just below the expanded item.
                Assert.Equal(276, items[2].Top);

                // Expanding item 0 collapses item 1, and item 0 then spans 0 to 252 with the other
                // captions at 252 and 276.
                ClickAt(items[0], new Point(100, 12));
                Assert.Equal(new[] { true, false, false }, Array.ConvertAll(items, it => it.IsExpanded));
                Assert.Equal(new Rectangle(0, 0, 240, 252), items[0].Bounds);
                Assert.Equal(252, items[1].Top);

                // A second click on the expanded caption collapses it again.
                ClickAt(items[0], new Point(100, 12));
                Assert.Equal(new[] { false, false, false }, Array.ConvertAll(items, it => it.IsExpanded));
                // With nothing expanded, the captions return to 24 px steps.
                Assert.Equal(24, items[1].Top);
            }
        }

        [Fact]
        public void OnlyALeftClickOnTheCaptionTogglesTheItem()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            {
                // X button 3 is a right click; the item must stay collapsed.
                ClickAt(items[2], new Point(100, 12), 3);
                Assert.False(items[2].IsExpanded);

                // Expanded in code rather than by a click; the pump lets the 252 px item lay out
                // so that client y 100 lands in its body.
                items[2].Expand();
                Pump(200);
                // A click in the body of the expanded item, below its caption, changes nothing.
                ClickAt(items[2], new Point(100, 100));
                Assert.True(items[2].IsExpanded);
            }
        }

        [Fact]
        public void ExpandAndCollapseWorkThroughTheOwnerAndDoNothingWithoutOne()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            {
                // Expanding in code follows the same one-at-a-time rule: only the last item stays
                // expanded, at y 48 with height 252.
                items[0].Expand();
                items[2].Expand();
                Assert.Equal(new[] { false, false, true }, Array.ConvertAll(items, it => it.IsExpanded));
                Assert.Equal(new Rectangle(0, 48, 240, 252), items[2].Bounds);
                items[2].Collapse();
                Assert.False(items[2].IsExpanded);
                // Collapsing restores the 24 px caption height.
                Assert.Equal(24, items[2].Height);

                // Taken out of the panel, the item has no owner any more.
                items[1].Expand();
                // Removing the expanded item clears its owner and its expanded state, and items[2]
                // moves up to 24 because only two items remain.
                panel.Controls.Remove(items[1]);
                Assert.Null(items[1].GetOwnerPanel());
                Assert.False(items[1].IsExpanded);
                items[1].Expand();
                Assert.False(items[1].IsExpanded);
                items[1].Collapse();
                Assert.Equal(24, items[2].Top);
                // Once removed from the panel, the item is no longer among the form's child
                // controls, so the form does not dispose it and the test must.
                items[1].Dispose();

                // An item that was never added to a panel ignores Expand as well.
                PushPanelItem alone = new PushPanelItem();
                alone.Expand();
                Assert.False(alone.IsExpanded);
                alone.Dispose();
            }
        }

        /// <summary>How much lighter than the caption fill one row of the caption's arrow box is.</summary>
        private static int RowLight(Bitmap shot, int top, int row)
        {
            // Column 18 of the row is the fill reference, and the red excess over it is summed for
            // x 2 to 17; for example, eight pixels at 255 over a fill of 60 sum to 8 × 195 = 1560.
            int fill = shot.GetPixel(18, top + row).R;
            int sum = 0;
            for (int x = 2; x < 18; x++)
            {
                sum += shot.GetPixel(x, top + row).R - fill;
            }
            return sum;
        }

        [Fact]
        public void CaptionDrawsTheArrowOrTheImagePerImageStyle()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            using (Bitmap expand = new Bitmap(16, 16))
            using (Bitmap collapse = new Bitmap(16, 16))
            {
                // Item 0 shows an expanded caption at top 0, and item 1 shows a collapsed one at
                // 252, which is why the rows are read at tops 3 and 255.
                items[0].Expand();
                Pump(300);
                // Draw: a white arrow in the 18 px box at (1, 3); up (wide at the bottom) while
                // expanded, down (wide at the top) while collapsed.
                using (Bitmap shot = Grab(panel))
                {
                    // An upward arrow is wider at lower rows, so row 10 must be lighter than row 8
                    // by more than 150; the collapsed caption must show the reverse.
                    Assert.True(RowLight(shot, 3, 10) > RowLight(shot, 3, 8) + 150, "expanded arrow points up");
                    Assert.True(RowLight(shot, 255, 8) > RowLight(shot, 255, 10) + 150, "collapsed arrow points down");
                }

                using (Graphics g = Graphics.FromImage(expand))
                {
                    // Solid red and solid lime images make it plain which image a sampled pixel
                    // came from.
                    g.Clear(Color.Red);
                }
                using (Graphics g = Graphics.FromImage(collapse))
                {
                    g.Clear(Color.Lime);
                }
                panel.ExpandImage = expand;
                panel.CollapseImage = collapse;
                // In Image style, the expanded caption should show ExpandImage and the collapsed
                // caption CollapseImage.
                panel.ImageStyle = CaptionImageStyle.Image;
                Pump(300);
                using (Bitmap shot = Grab(panel))
                {
                    // Masking the value and setting the alpha to 255 compares only RGB, and
                    // building both sides with FromArgb avoids the named-colour difference in
                    // Color equality.
                    Assert.Equal(Color.FromArgb(255, 0, 0), Color.FromArgb(shot.GetPixel(10, 12).ToArgb() & 0xFFFFFF | unchecked((int)0xFF000000)));
                    Assert.Equal(Color.FromArgb(0, 255, 0), Color.FromArgb(shot.GetPixel(10, 252 + 12).ToArgb() & 0xFFFFFF | unchecked((int)0xFF000000)));
                }

                // None: no arrow and no image; the caption fill shows in the box.
                panel.ImageStyle = CaptionImageStyle.None;
                Pump(300);
                using (Bitmap shot = Grab(panel))
                {
                    // Point (10, 18) lies in caption 0's box area, and 252 + 18 is the same spot
                    // in caption 1.
                    Assert.True(IsCaptionBlue(shot.GetPixel(10, 18)), shot.GetPixel(10, 18).ToString());
                    Assert.True(IsCaptionBlue(shot.GetPixel(10, 252 + 18)));
                }
            }
        }

        [Fact]
        public void HoverAndPressOnTheCaptionChangeItsFill()
        {
            SkinPushPanel panel;
            PushPanelItem[] items;
            using (Form form = ShowPanel(out panel, out items))
            {
                // Pure single-channel colours make each state identifiable by its dominant
                // channel.
                CaptionPanelColorTable table = items[1].ColorTable;
                table.CaptionBackNormal = Color.FromArgb(0, 0, 160);
                table.CaptionBackHover = Color.FromArgb(0, 160, 0);
                table.CaptionBackPressed = Color.FromArgb(160, 0, 0);
                // Repaints item 1 with the new normal colour.
                items[1].Invalidate();
                // Form point (120, 200) is in the panel below the collapsed captions, away from
                // item 1, so item 1 starts in its normal state.
                MoveTo(form, new Point(120, 200));
                Color normal, hover, pressed, left;
                using (Bitmap shot = Grab(items[1])) normal = shot.GetPixel(120, 20);
                MoveTo(items[1], new Point(120, 12));
                using (Bitmap shot = Grab(items[1])) hover = shot.GetPixel(120, 20);
                // Only the button press is sent, so the pressed fill is grabbed while the button
                // is held.
                Xdo("mousedown 1");
                using (Bitmap shot = Grab(items[1])) pressed = shot.GetPixel(120, 20);
                Xdo("mouseup 1");
                MoveTo(form, new Point(120, 200));
                using (Bitmap shot = Grab(items[1])) left = shot.GetPixel(120, 20);

                // These checks test only which channel dominates, not the exact table values.
                Assert.True(normal.B > 140 && normal.G < 60 && normal.R < 60, normal.ToString());
                Assert.True(hover.G > 140 && hover.B < 60 && hover.R < 60, hover.ToString());
                Assert.True(pressed.R > 140 && pressed.G < 60 && pressed.B < 60, pressed.ToString());
                // After the pointer leaves, the pixel must equal the first reading exactly, so the
                // hover and press states must have been cleared.
                Assert.Equal(normal, left);
            }
        }

        [Fact]
        public void CaptionPanelKeepsChildrenOffTheCaptionAndInsideTheBorder()
        {
            using (Form form = new Form())
            {
                SkinCaptionPanel panel = new SkinCaptionPanel();
                panel.Bounds = new Rectangle(10, 10, 200, 150);
                panel.BorderWidth = 2;
                Panel child = new Panel();
                child.Dock = DockStyle.Fill;
                panel.Controls.Add(child);
                form.Controls.Add(panel);
                MouseButtons clicked = MouseButtons.None;
                panel.CaptionClick += (s, e) => clicked = e.Button;
                form.Show();
                Pump(200);
                // Caption on top with a 2 px border: x 2, y 24, width 200 − 4 = 196, height 150 −
                // 24 − 2 = 124.
                Assert.Equal(new Rectangle(2, 24, 196, 124), child.Bounds);

                panel.CaptionStyle = CaptionStyle.Bottom;
                // With the caption at the bottom it spans 126 to 150, and the child moves to y 2
                // with the same 124 px height.
                Assert.Equal(new Rectangle(0, 126, 200, 24), panel.CaptionRect);
                Assert.Equal(new Rectangle(2, 2, 196, 124), child.Bounds);

                panel.ShowBorder = false;
                // Without the border, the child fills everything above the caption: 200×126.
                Assert.Equal(new Rectangle(0, 0, 200, 126), child.Bounds);

                // Client y 138 falls inside the bottom caption (126 to 150).
                ClickAt(panel, new Point(100, 138));
                Assert.Equal(MouseButtons.Left, clicked);
            }
        }

        [Fact]
        public void DesignerLocksTheItemAndACaptionClickSelectsIt()
        {
            // Components created through the host get designers, and the panel and items need them
            // for the checks below.
            DesignSurface surface = new DesignSurface(typeof(UserControl));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            Control root = (Control)host.RootComponent;
            root.Size = new Size(300, 320);
            SkinPushPanel panel = (SkinPushPanel)host.CreateComponent(typeof(SkinPushPanel));
            panel.Bounds = new Rectangle(0, 0, 240, 300);
            root.Controls.Add(panel);
            PushPanelItem first = (PushPanelItem)host.CreateComponent(typeof(PushPanelItem));
            PushPanelItem second = (PushPanelItem)host.CreateComponent(typeof(PushPanelItem));
            panel.Controls.Add(first);
            panel.Controls.Add(second);
            ISelectionService selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
            int runtimeClicks = 0;
            second.CaptionClick += (s, e) => runtimeClicks++;

            // The designer is identified only by its type name; Locked selection rules mean the
            // item cannot be moved or resized on the surface.
            ControlDesigner designer = (ControlDesigner)host.GetDesigner(second);
            Assert.Equal("PushPanelDesigner", designer.GetType().Name);
            Assert.Equal(SelectionRules.Locked, designer.SelectionRules);

            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(40, 40);
                form.ClientSize = new Size(400, 400);
                // The surface view goes in a shown form so that xdotool clicks reach the items.
                Control view = (Control)surface.View;
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Show();
                Pump(400);

                // The second item's caption is at client y 0 to 24 of that item, which sits below
                // the first.
                ClickAt(second, new Point(100, 12));
                // The designer, not the item's own mouse handling, took the click.
                Assert.Equal(0, runtimeClicks);
                Assert.True(second.IsExpanded);
                // The selection must hold exactly the clicked item.
                Assert.Equal(new object[] { second }, new ArrayList(selection.GetSelectedComponents()).ToArray());
            }
            // Disposed after the form's using block, once the view is no longer shown.
            surface.Dispose();
        }
    }
}
