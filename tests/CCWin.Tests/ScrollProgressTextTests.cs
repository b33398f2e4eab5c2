/*
 * Exercises the skinned scroll bar, progress bar, text box and tool tip of CCWin.SkinControl
 * inside real WinForms forms, with xUnit facts that check state changes and sample painted pixels.
 * Each control is placed on a form by Show, and Pump lets queued messages and timers run.
 * Protected mouse handlers and private members are reached through reflection. The drawn result is
 * read back either from the control's own painting or from the X display, and compared by colour
 * within a tolerance. Some text box tests also need xdotool on the display to type real
 * keystrokes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace CCWin.Tests
{
    public class ScrollProgressTextTests
    {
        #region helpers
        /// <summary>
        /// Places the form at a fixed screen position so that display captures and xdotool pointer
        /// coordinates can be derived from PointToScreen. The 200 ms pump lets the handles be
        /// created and the first paint happen before the caller samples anything. The caller
        /// disposes the returned form, and disposing a form also disposes the controls it contains.
        /// </summary>
        private static Form Show(Control c, int width = 400, int height = 200)
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(50, 50);
            f.ClientSize = new Size(width, height);
            c.Location = new Point(10, 10);
            f.Controls.Add(c);
            f.Show();
            Pump(200);
            return f;
        }

        /// <summary>
        /// Runs at least one DoEvents pass even when ms is zero. The 10 ms sleep between passes
        /// gives WinForms timers time to come due, so their ticks are delivered while a test holds
        /// a button down or waits for a repeat.
        /// </summary>
        private static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (sw.ElapsedMilliseconds < ms);
        }

        /// <summary>
        /// Walks from the runtime type up through its base types. DeclaredOnly stops each lookup at
        /// the type being searched, so the most derived declaration of a protected handler such as
        /// OnMouseDown is the one invoked, with args passed as its parameters.
        /// </summary>
        private static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            m.Invoke(target, args);
        }

        /// <summary>
        /// Builds a single click (clicks 1, wheel delta 0) at control-relative coordinates, in the
        /// form the control's own mouse handlers take.
        /// </summary>
        private static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left)
        {
            return new MouseEventArgs(b, 1, x, y, 0);
        }

        /// <summary>
        /// Captures what the control paints for itself through DrawToBitmap, independent of what is
        /// on the display or whether the control is covered.
        /// </summary>
        private static Bitmap Draw(Control c)
        {
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(Point.Empty, c.Size));
            return b;
        }

        /// <summary>What the X display shows of the control.</summary>
        private static Bitmap Screen(Control c)
        {
            // Unlike Draw, this also picks up content drawn by native child windows, such as the
            // inner edit box. It therefore needs the form to be shown and not covered.
            Bitmap b = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
            return b;
        }

        /// <summary>
        /// Compares only R, G and B, each within the tolerance; alpha is ignored.
        /// </summary>
        private static bool Near(Color a, Color b, int tolerance = 12)
        {
            return Math.Abs(a.R - b.R) <= tolerance && Math.Abs(a.G - b.G) <= tolerance && Math.Abs(a.B - b.B) <= tolerance;
        }
        #endregion

        #region SkinHScrollBar
        // Default theme: 16 px end buttons, 1 px spacing, thumb 20% of the track, track colour 240.
        private static readonly Color TrackColor = Color.FromArgb(240, 240, 240);

        /// <summary>Left edge of the thumb as drawn along the bar's middle row, or -1.</summary>
        private static int ThumbLeft(SkinHScrollBar bar)
        {
            // Scans row 8 from just past the left end button (x 17) to just before the right one.
            // The first column whose colour differs from the track by more than 4 counts as the
            // thumb's left edge. The method gives -1 when the whole track is plain, as it is for a
            // disabled bar or one too short for a thumb.
            using (Bitmap b = Draw(bar))
            {
                for (int x = 17; x < bar.Width - 17; x++)
                    if (!Near(b.GetPixel(x, 8), TrackColor, 4))
                        return x;
            }
            return -1;
        }

        /// <summary>
        /// Setting the same Value a second time (100) must raise no event, so exactly two changes
        /// are counted. At Value 50 the thumb sits near 17 + 213 / 2; the range allows for rounding
        /// either way.
        /// </summary>
        [Fact]
        public void SettingValueMovesTheThumbAndRaisesValueChanged()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17) };
            using (Form f = Show(bar))
            {
                int changes = 0;
                object sender = null;
                bar.ValueChanged += (s, e) => { changes++; sender = s; };
                int atZero = ThumbLeft(bar);
                bar.Value = 50;
                int atHalf = ThumbLeft(bar);
                bar.Value = 100;
                int atEnd = ThumbLeft(bar);
                bar.Value = 100;

                Assert.Equal(2, changes);
                Assert.Same(bar, sender);
                // Track 300 - 32 - 2 = 266 px from x 17, thumb 53 px: it ends flush with the track.
                Assert.Equal(17, atZero);
                Assert.Equal(17 + 266 - 53, atEnd);
                Assert.InRange(atHalf, 17 + 105, 17 + 108);
            }
        }

        /// <summary>
        /// Refused values leave Value untouched at 30. The rest of the test shows that Minimum and
        /// Maximum never cross: whichever bound is set pushes the other along, and Value is pulled
        /// back inside the range.
        /// </summary>
        [Fact]
        public void ValuesOutsideTheRangeAreRefused()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17) };
            using (Form f = Show(bar))
            {
                bar.Value = 30;
                Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = 101);
                Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = -1);
                Assert.Equal(30, bar.Value);

                // A new Minimum above Maximum lifts Maximum, and Value follows the Minimum up.
                bar.Minimum = 150;
                Assert.Equal(150, bar.Maximum);
                Assert.Equal(150, bar.Value);
                // Lowering Maximum below Minimum lowers Minimum with it.
                bar.Maximum = 40;
                Assert.Equal(40, bar.Minimum);
                Assert.Equal(40, bar.Value);
            }
        }

        /// <summary>
        /// Geometry for a 300 px bar: x 290 and x 5 fall inside the 16 px end buttons, and x 280
        /// and x 20 fall on the track either side of the thumb, which spans about 123 to 176 at
        /// Value 50. From 98, one LargeChange step of 20 would reach 118; it stops at Maximum, 100.
        /// </summary>
        [Fact]
        public void EndButtonsStepBySmallChangeAndTheTrackByLargeChange()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17), SmallChange = 3, LargeChange = 20 };
            using (Form f = Show(bar))
            {
                bar.Value = 50;
                // Right end button.
                Call(bar, "OnMouseDown", Mouse(290, 8));
                Call(bar, "OnMouseUp", Mouse(290, 8));
                Assert.Equal(53, bar.Value);
                // Left end button.
                Call(bar, "OnMouseDown", Mouse(5, 8));
                Call(bar, "OnMouseUp", Mouse(5, 8));
                Assert.Equal(50, bar.Value);
                // Track right of the thumb, then left of it.
                Call(bar, "OnMouseDown", Mouse(280, 8));
                Call(bar, "OnMouseUp", Mouse(280, 8));
                Assert.Equal(70, bar.Value);
                Call(bar, "OnMouseDown", Mouse(20, 8));
                Call(bar, "OnMouseUp", Mouse(20, 8));
                Assert.Equal(50, bar.Value);
                // Steps past the ends stop at them.
                bar.Value = 98;
                Call(bar, "OnMouseDown", Mouse(280, 8));
                Call(bar, "OnMouseUp", Mouse(280, 8));
                Assert.Equal(100, bar.Value);
            }
        }

        /// <summary>
        /// The press itself steps once at once, and the default SmallChange moves Value from 0 to
        /// 1. By about 800 ms after the press, a 400 ms delay followed by 50 ms repeats gives
        /// roughly nine steps. The wide range allows for timer jitter under Pump. After the
        /// release, another 300 ms must add nothing.
        /// </summary>
        [Fact]
        public void HoldingAnEndButtonRepeatsUntilReleased()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17) };
            using (Form f = Show(bar))
            {
                Call(bar, "OnMouseDown", Mouse(290, 8));
                Assert.Equal(1, bar.Value);
                // The first repeat comes after 400 ms, then one every 50 ms.
                Pump(300);
                Assert.Equal(1, bar.Value);
                Pump(500);
                int held = bar.Value;
                Assert.InRange(held, 3, 12);
                Call(bar, "OnMouseUp", Mouse(290, 8));
                Pump(300);
                Assert.Equal(held, bar.Value);
            }
        }

        /// <summary>
        /// Thumb left edge is about 17 + Value * 213 / 100. At Value 30 the thumb spans about 81 to
        /// 134, so x 150 is still on the track to its right and stepping continues. At 40 it spans
        /// about 102 to 155 and covers x 150, so repeating stops there even though the button is
        /// held for 1200 ms.
        /// </summary>
        [Fact]
        public void HoldingTheTrackStopsWhenTheThumbReachesThePointer()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17), LargeChange = 10 };
            using (Form f = Show(bar))
            {
                // x 150 lies over the thumb once Value reaches about 43 (thumb 53 px wide).
                Call(bar, "OnMouseDown", Mouse(150, 8));
                Pump(1200);
                Call(bar, "OnMouseUp", Mouse(150, 8));
                Assert.Equal(40, bar.Value);
                int left = ThumbLeft(bar);
                Assert.InRange(150, left, left + 53);
            }
        }

        /// <summary>
        /// The press at x 40 lands on the thumb, which spans 17 to 70 at Value 0, so it starts a
        /// drag rather than a track step. A move to x 253 shifts the thumb by 213 px, the last
        /// thumb position. Only the two real changes raise ValueChanged.
        /// </summary>
        [Fact]
        public void DraggingTheThumbChangesValue()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17) };
            using (Form f = Show(bar))
            {
                int changes = 0;
                bar.ValueChanged += (s, e) => changes++;
                Call(bar, "OnMouseDown", Mouse(40, 8));
                Call(bar, "OnMouseMove", Mouse(147, 8));
                // 107 px of 213 thumb positions is half the range.
                Assert.Equal(50, bar.Value);
                Assert.Equal(17 + 107, ThumbLeft(bar));
                // Moves past the track's end are ignored; one to its last point gives Maximum.
                Call(bar, "OnMouseMove", Mouse(299, 8));
                Assert.Equal(50, bar.Value);
                Call(bar, "OnMouseMove", Mouse(253, 8));
                Assert.Equal(100, bar.Value);
                Call(bar, "OnMouseUp", Mouse(253, 8));
                // Moving after the release does not drag.
                Call(bar, "OnMouseMove", Mouse(100, 8));
                Assert.Equal(100, bar.Value);
                Assert.Equal(2, changes);
            }
        }

        /// <summary>
        /// Drives the windowless bar directly through DoMouseDown and DoMouseUp, without a form or
        /// handle. Only Bounds changes between the two placements. The press at 150 lies left of
        /// the moved thumb, so it takes one default LargeChange step, from 50 down to 40.
        /// </summary>
        [Fact]
        public void AMovedBarHitTestsItsThumbAtTheNewPlace()
        {
            using (Control owner = new Control())
            {
                WLScrollBar bar = new WLScrollBar(owner, Orientation.Horizontal);
                bar.Bounds = new Rectangle(0, 0, 300, 17);
                bar.Value = 50;
                // Moved 100 px right, same length: the thumb moves from 123 to 223, so a press at
                // 150 is on the track before it.
                bar.Bounds = new Rectangle(100, 0, 300, 17);
                bar.DoMouseDown(Mouse(150, 8));
                bar.DoMouseUp(Mouse(150, 8));
                Assert.Equal(40, bar.Value);
            }
        }

        /// <summary>
        /// Re-enabling must redraw the thumb where Value 50 puts it, 106 px along the 213 thumb
        /// positions.
        /// </summary>
        [Fact]
        public void DisablingHidesTheThumb()
        {
            SkinHScrollBar bar = new SkinHScrollBar { Size = new Size(300, 17) };
            using (Form f = Show(bar))
            {
                bar.Value = 50;
                bar.Enabled = false;
                Assert.Equal(-1, ThumbLeft(bar));
                bar.Enabled = true;
                Assert.Equal(17 + 106, ThumbLeft(bar));
            }
        }

        /// <summary>
        /// The 44 px bar leaves 44 - 32 - 2 = 10 px of track. For the wide bar, 500 * 213 / 1000 =
        /// 106.5, and that is drawn at 107. Pressing at 130 hits the thumb, which spans 124 to 177.
        /// Moving by one pixel gives position 108, and 108 * 1000 / 213 is about 507.04, so Value
        /// reads 507.
        /// </summary>
        [Fact]
        public void AShortBarHasNoThumbAndAWideRangeSharesPoints()
        {
            // 44 px leaves 10 px of track: too short for a thumb.
            SkinHScrollBar shortBar = new SkinHScrollBar { Size = new Size(44, 17) };
            // 1001 values on 214 points: about 4.7 values to a thumb position.
            SkinHScrollBar wide = new SkinHScrollBar { Size = new Size(300, 17), Maximum = 1000 };
            using (Form f = Show(shortBar))
            {
                f.Controls.Add(wide);
                wide.Location = new Point(10, 50);
                Pump(100);
                Assert.Equal(-1, ThumbLeft(shortBar));

                // 500 owns no point of its own and gets the nearest one, 107.
                wide.Value = 500;
                Assert.Equal(17 + 107, ThumbLeft(wide));
                Call(wide, "OnMouseDown", Mouse(130, 8));
                Call(wide, "OnMouseMove", Mouse(131, 8));
                Assert.Equal(507, wide.Value);
                Call(wide, "OnMouseUp", Mouse(131, 8));
            }
        }

        #endregion

        #region SkinProgressBar
        // Under Mono a SkinProgressBar is never pumped with DoEvents while it has a handle: it
        // handles WM_PAINT without the base, so Mono sends WM_PAINT again without end. Each test
        // disposes its bar before anything pumps messages.

        /// <summary>
        /// Sends the bar a WM_PAINT and returns what it drew. Under Mono the drawing stays in the
        /// bar's buffer: BufferedGraphics.Render(IntPtr) throws NotImplementedException.
        /// </summary>
        private static Bitmap PaintProgress(SkinProgressBar bar)
        {
            // Bar.Handle forces the handle to exist before the message is built. WndProc is
            // invoked directly rather than pumped, so the paint happens exactly once. The private
            // bufferGraph field is then rendered into a fresh bitmap, which becomes the picture
            // inspected by the callers.
            object[] args = { Message.Create(bar.Handle, 0x000F, IntPtr.Zero, IntPtr.Zero) };
            typeof(SkinProgressBar).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, args);
            BufferedGraphics buffer = (BufferedGraphics)typeof(SkinProgressBar).GetField("bufferGraph", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
            Bitmap b = new Bitmap(bar.Width, bar.Height);
            using (Graphics g = Graphics.FromImage(b))
                buffer.Render(g);
            return b;
        }

        /// <summary>
        /// Colours used as the fill and the empty track in the progress samples below; they are
        /// compared with Near at its default tolerance.
        /// </summary>
        private static readonly Color Fore = Color.FromArgb(15, 181, 43);
        private static readonly Color Track = Color.FromArgb(185, 185, 185);

        /// <summary>
        /// Row 18 is sampled for both colours. At Value 25 of 0..100, pixels 47 and 53 bracket the
        /// fill's end, leaving a few pixels of slack either side of x 50.
        /// </summary>
        [Fact]
        public void ValueFillsItsShareOfTheTrack()
        {
            using (SkinProgressBar bar = new SkinProgressBar { Size = new Size(200, 24), TextFormat = SkinProgressBar.TxtFormat.None })
            {
                bar.Value = 25;
                // The bar area is 198 px wide from x 1: a quarter of it ends at x 50.
                using (Bitmap b = PaintProgress(bar))
                {
                    Assert.True(Near(b.GetPixel(30, 18), Fore), b.GetPixel(30, 18).ToString());
                    Assert.True(Near(b.GetPixel(47, 18), Fore));
                    Assert.True(Near(b.GetPixel(53, 18), Track));
                }
                // Minimum is taken off: 200 of 100..300 is half.
                bar.Maximum = 300;
                bar.Minimum = 100;
                bar.Value = 200;
                using (Bitmap b = PaintProgress(bar))
                {
                    Assert.True(Near(b.GetPixel(96, 18), Fore));
                    Assert.True(Near(b.GetPixel(103, 18), Track));
                }
            }
        }

        /// <summary>First and last column holding red text pixels.</summary>
        private static Point RedSpan(Bitmap b)
        {
            // A pixel counts as red when R exceeds both G and B by more than 90. The inner loop
            // stops at the first red pixel in a column. The result packs the first red column into
            // X and the last into Y; they are not a point.
            int first = -1, last = -1;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                {
                    Color c = b.GetPixel(x, y);
                    if (c.R - c.G > 90 && c.R - c.B > 90)
                    {
                        if (first < 0)
                            first = x;
                        last = x;
                        break;
                    }
                }
            return new Point(first, last);
        }

        /// <summary>The columns the text takes when drawn as the bar draws it.</summary>
        private static Point ExpectedSpan(SkinProgressBar bar, string text)
        {
            // Draws the text with the same TextRenderer flags, font and bounds on a plain white
            // bitmap. Its red span is then the reference the painted bar is measured against.
            using (Bitmap b = new Bitmap(bar.Width, bar.Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    TextRenderer.DrawText(g, text, bar.Font, new Rectangle(Point.Empty, bar.Size), Color.Red,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis);
                }
                return RedSpan(b);
            }
        }

        /// <summary>Asserts that the red text the bar paints takes the columns of text, within a pixel.</summary>
        private static void AssertShowsText(SkinProgressBar bar, string text)
        {
            // The painted and the reference spans must agree at both ends within one column, which
            // tolerates small differences in antialiasing and rounding.
            Point shown;
            using (Bitmap b = PaintProgress(bar))
                shown = RedSpan(b);
            Point expected = ExpectedSpan(bar, text);
            Assert.InRange(shown.X, expected.X - 1, expected.X + 1);
            Assert.InRange(shown.Y, expected.Y - 1, expected.Y + 1);
        }

        /// <summary>
        /// 30 / 200 = 0.15, which the default format prints as 15.0% and the format string {0:0%}
        /// as 15%. Proportion prints the raw Value and Maximum. With None, no column holds red text
        /// at all.
        /// </summary>
        [Fact]
        public void TextShowsThePercentageOrTheProportion()
        {
            using (SkinProgressBar bar = new SkinProgressBar { Size = new Size(200, 24), Maximum = 200, Value = 30 })
            {
                // The default format is applied to the fraction: 30 of 0..200 prints 15.0%.
                Assert.Equal(SkinProgressBar.TxtFormat.Percentage, bar.TextFormat);
                AssertShowsText(bar, "15.0%");

                bar.FormatString = "{0:0%}";
                AssertShowsText(bar, "15%");

                bar.TextFormat = SkinProgressBar.TxtFormat.Proportion;
                AssertShowsText(bar, "30 / 200");

                bar.TextFormat = SkinProgressBar.TxtFormat.None;
                using (Bitmap b = PaintProgress(bar))
                    Assert.Equal(-1, RedSpan(b).X);
            }
        }

        /// <summary>Middle of the green band along the bar's middle row, or -1.</summary>
        private static int BandMiddle(Bitmap b)
        {
            // Samples only row 12, the vertical middle of a 24 px bar, and counts a pixel as band
            // when G exceeds R by more than 60. The result is the integer midpoint of the first
            // and last such column.
            int first = -1, last = -1;
            for (int x = 0; x < b.Width; x++)
            {
                Color c = b.GetPixel(x, 12);
                if (c.G - c.R > 60)
                {
                    if (first < 0)
                        first = x;
                    last = x;
                }
            }
            return first < 0 ? -1 : (first + last) / 2;
        }

        /// <summary>
        /// Timer_Tick is invoked directly, so the band moves a known distance without depending on
        /// timer timing. After 60 ticks of 2 px, the band's left edge is -100 + 120 = 20, so it
        /// spans 20 to 120 with its middle near 70. Each further 25 ticks move the middle 50 px.
        /// Switching back to Blocks must drop the timer altogether, leaving the field null.
        /// </summary>
        [Fact]
        public void MarqueeMovesTheBand()
        {
            using (SkinProgressBar bar = new SkinProgressBar { Size = new Size(200, 24), Value = 50 })
            {
                bar.Style = ProgressBarStyle.Marquee;
                System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(SkinProgressBar).GetField("Timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
                Assert.True(timer.Enabled);
                MethodInfo tick = typeof(SkinProgressBar).GetMethod("Timer_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                object[] args = { timer, EventArgs.Empty };

                // The 100 px band starts hidden at -100; it moves ceil(200 / 100) = 2 px a tick.
                using (Bitmap b = PaintProgress(bar))
                    Assert.Equal(-1, BandMiddle(b));
                for (int i = 0; i < 60; i++)
                    tick.Invoke(bar, args);
                int first;
                using (Bitmap b = PaintProgress(bar))
                    first = BandMiddle(b);
                Assert.InRange(first, 65, 75);
                for (int i = 0; i < 25; i++)
                    tick.Invoke(bar, args);
                using (Bitmap b = PaintProgress(bar))
                    Assert.InRange(BandMiddle(b), first + 48, first + 52);
                // Past the right edge it starts again hidden on the left.
                for (int i = 0; i < 70; i++)
                    tick.Invoke(bar, args);
                using (Bitmap b = PaintProgress(bar))
                    Assert.Equal(-1, BandMiddle(b));

                bar.Style = ProgressBarStyle.Blocks;
                Assert.Null(typeof(SkinProgressBar).GetField("Timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar));
            }
        }

        /// <summary>
        /// With radius 8, the corner pixels (0,0) and (199,23) fall outside the region, while the
        /// left edge at mid-height and the centre stay inside. Left rounding keeps the top-right
        /// corner pixel (198,0) inside. Removing the rounding brings (0,0) back.
        /// </summary>
        [Fact]
        public void RadiusAndRadiusStyleShapeTheWindow()
        {
            using (SkinProgressBar bar = new SkinProgressBar { Size = new Size(200, 24) })
            {
                bar.Radius = 8;
                Assert.False(bar.Region.IsVisible(0, 0));
                Assert.False(bar.Region.IsVisible(199, 23));
                Assert.True(bar.Region.IsVisible(0, 12));
                Assert.True(bar.Region.IsVisible(100, 12));

                bar.RadiusStyle = CCWin.SkinClass.RoundStyle.Left;
                Assert.False(bar.Region.IsVisible(0, 0));
                Assert.True(bar.Region.IsVisible(198, 0));

                bar.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
                Assert.True(bar.Region.IsVisible(0, 0));

                // The radius never goes below 1.
                bar.Radius = 0;
                Assert.Equal(1, bar.Radius);
            }
        }
        #endregion

        #region SkinTextBox
        /// <summary>
        /// Clicks into the box on the X display and types the text there, then moves the pointer
        /// off the forms so that it sends the next test no mouse moves.
        /// </summary>
        private static void TypeInto(SkinTextBox box, string text)
        {
            // Aims at the centre of the inner edit box in screen coordinates. WaitForExit blocks
            // until all keystrokes have been sent, and the following pump lets the form process
            // them. The text goes unquoted into the shell command, so only a single plain word
            // arrives as typed.
            Point p = box.SkinTxt.PointToScreen(new Point(box.SkinTxt.Width / 2, box.SkinTxt.Height / 2));
            Process.Start("sh", "-c \"xdotool mousemove " + p.X + " " + p.Y + " click 1; sleep 0.2; xdotool type --delay 30 " + text + "; xdotool mousemove 1200 1000\"").WaitForExit();
            Pump(300);
        }

        /// <summary>
        /// The handler is attached to the inner box, but it reads the outer Text, so it checks that
        /// the outer value already matches when the inner event fires.
        /// </summary>
        [Fact]
        public void TypedTextReachesText()
        {
            SkinTextBox box = new SkinTextBox();
            using (Form f = Show(box))
            {
                string changed = null;
                box.SkinTxt.TextChanged += (s, e) => changed = box.Text;
                TypeInto(box, "abc");
                Assert.Equal("abc", box.Text);
                Assert.Equal("abc", changed);
            }
        }

        /// <summary>
        /// Counts pixels whose blue exceeds red by more than 80. The watermark colour (20, 90, 255)
        /// passes easily, while grey or black text does not.
        /// </summary>
        private static int Bluish(Bitmap b)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                {
                    Color c = b.GetPixel(x, y);
                    if (c.B - c.R > 80)
                        n++;
                }
            return n;
        }

        /// <summary>
        /// Screen is used here rather than Draw, because the watermark and the typed text sit in
        /// the native inner edit box. Focus is moved to another button first, so the box starts out
        /// empty and unfocused. More than 10 bluish pixels counts as the watermark being shown.
        /// </summary>
        [Fact]
        public void TheWatermarkShowsWhileEmptyAndUnfocused()
        {
            SkinTextBox box = new SkinTextBox { WaterText = "3584", WaterColor = Color.FromArgb(20, 90, 255) };
            Button other = new Button { Location = new Point(10, 60) };
            using (Form f = Show(box))
            {
                f.Controls.Add(other);
                other.Focus();
                Pump(200);
                using (Bitmap b = Screen(box.SkinTxt))
                    Assert.True(Bluish(b) > 10);

                // Focused, the box shows no watermark even while empty.
                box.Focus();
                Pump(200);
                using (Bitmap b = Screen(box.SkinTxt))
                    Assert.Equal(0, Bluish(b));

                TypeInto(box, "abc");
                other.Focus();
                Pump(200);
                Assert.Equal("abc", box.Text);
                using (Bitmap b = Screen(box.SkinTxt))
                    Assert.Equal(0, Bluish(b));
            }
        }

        /// <summary>
        /// With ReadOnly on, typing must leave the text empty. Once it is off, MaxLength 5
        /// truncates seven typed letters to abcde.
        /// </summary>
        [Fact]
        public void SettingsPassToTheInnerBox()
        {
            SkinTextBox box = new SkinTextBox { IsPasswordChat = '*', ReadOnly = true, MaxLength = 5, Multiline = true };
            using (Form f = Show(box))
            {
                Assert.Equal('*', box.SkinTxt.PasswordChar);
                Assert.True(box.SkinTxt.ReadOnly);
                Assert.True(box.SkinTxt.Multiline);
                TypeInto(box, "abc");
                Assert.Equal("", box.Text);

                box.ReadOnly = false;
                TypeInto(box, "abcdefg");
                Assert.Equal("abcde", box.Text);

                // Every resize decides Multiline from the height: above 28 it is on, else off.
                box.Height = 60;
                Assert.True(box.SkinTxt.Multiline);
                box.Height = 28;
                Assert.False(box.SkinTxt.Multiline);
            }
        }

        /// <summary>
        /// The first icon reserves 28 = 5 + 23 px of right padding. Replacing the icon must not
        /// reserve the strip again, and clearing it returns the padding to 5. The point (Width -
        /// 13, 13) lies inside that strip. While IconIsButton is false, the same press and release
        /// raise nothing.
        /// </summary>
        [Fact]
        public void ClickingTheIconRaisesIconClickWhenItIsAButton()
        {
            SkinTextBox box = new SkinTextBox { Icon = new Bitmap(20, 20) };
            using (Form f = Show(box))
            {
                int clicks = 0;
                box.IconClick += (s, e) => clicks++;
                // The icon takes a 23 px strip on the right, reserved once.
                Assert.Equal(28, box.Padding.Right);
                box.Icon = new Bitmap(16, 16);
                Assert.Equal(28, box.Padding.Right);
                Point icon = new Point(box.Width - 13, 13);

                Call(box, "OnMouseDown", Mouse(icon.X, icon.Y));
                Call(box, "OnMouseUp", Mouse(icon.X, icon.Y));
                Assert.Equal(0, clicks);

                box.IconIsButton = true;
                Call(box, "OnMouseDown", Mouse(icon.X, icon.Y));
                Assert.Equal(CCWin.SkinClass.ControlState.Pressed, box.IconMouseState);
                Call(box, "OnMouseUp", Mouse(icon.X, icon.Y));
                Assert.Equal(CCWin.SkinClass.ControlState.Hover, box.IconMouseState);
                Assert.Equal(1, clicks);
                // A release outside the icon is no click; one inside is, wherever the press began.
                Call(box, "OnMouseDown", Mouse(icon.X, icon.Y));
                Call(box, "OnMouseUp", Mouse(5, 5));
                Assert.Equal(1, clicks);
                Call(box, "OnMouseDown", Mouse(5, 5));
                Call(box, "OnMouseUp", Mouse(icon.X, icon.Y));
                Assert.Equal(2, clicks);

                box.Icon = null;
                Assert.Equal(5, box.Padding.Right);
            }
        }

        /// <summary>
        /// Builds a 24 x 24 bitmap of one colour, so the frame picture in use can be recognised
        /// from a single sampled pixel.
        /// </summary>
        private static Bitmap Solid(Color c)
        {
            Bitmap b = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(c);
            return b;
        }

        [Fact]
        public void TheFrameIsDrawnForNormalHoverAndPressed()
        {
            // Each frame picture is one solid colour, so the pixel at (10, 14) tells which picture
            // was drawn for the current state. Step labels go into the assertion message to show
            // which transition failed.
            SkinTextBox box = new SkinTextBox { NormlBack = Solid(Color.Red), MouseBack = Solid(Color.Lime) };
            using (Form f = Show(box))
            {
                Action<Color, string> frame = (expected, step) =>
                {
                    using (Bitmap b = Draw(box))
                        Assert.True(Near(expected, b.GetPixel(10, 14)), step + ": " + b.GetPixel(10, 14));
                };
                frame(Color.Red, "step 1");
                Call(box, "OnMouseEnter", EventArgs.Empty);
                frame(Color.Lime, "step 2");
                // Without a pressed picture the hover one is used.
                Call(box, "OnMouseDown", Mouse(2, 2));
                Assert.Equal(CCWin.SkinClass.ControlState.Pressed, box.MouseState);
                frame(Color.Lime, "step 3");
                box.DownBack = Solid(Color.Blue);
                frame(Color.Blue, "step 4");
                Call(box, "OnMouseLeave", EventArgs.Empty);
                frame(Color.Red, "step 5");

                // A StopState other than NoStop pins the drawn state.
                box.StopState = StopStates.Hover;
                Call(box, "OnMouseDown", Mouse(2, 2));
                frame(Color.Lime, "step 6");
                box.StopState = StopStates.NoStop;
                Call(box, "OnMouseLeave", EventArgs.Empty);
                frame(Color.Red, "step 7");
            }
        }
        #endregion

        #region SkinToolTip
        /// <summary>
        /// Any exception on the UI thread is caught through Application.ThreadException, and only
        /// the first one is kept. The pump keeps the tip up long enough to paint. The handler is
        /// removed in finally, so it cannot outlive this test even if Show or Hide throws.
        /// </summary>
        [Fact]
        public void OwnerDrawnTipsStopAtTheHandleReflectionOnMono()
        {
            Button target = new Button { Size = new Size(80, 30) };
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler handler = (s, e) => { if (thrown == null) thrown = e.Exception; };
            Application.ThreadException += handler;
            try
            {
                using (Form f = Show(target))
                using (SkinToolTip tip = new SkinToolTip())
                {
                    tip.ToolTipTitle = "3584";
                    tip.Image = new Bitmap(16, 16);
                    tip.Show("3585", target, 0, 40);
                    Pump(500);
                    tip.Hide(target);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            // Mono's ToolTip has no non-public Handle property, so SkinToolTip.Handle reads a null
            // PropertyInfo and every owner-drawn paint of the tip throws before drawing.
            Assert.Null(typeof(ToolTip).GetProperty("Handle", BindingFlags.NonPublic | BindingFlags.Instance));
            Assert.IsType<NullReferenceException>(thrown);
            Assert.Contains("SkinToolTip.get_Handle", thrown.StackTrace);
        }
        #endregion
    }
}
