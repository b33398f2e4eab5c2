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

        private static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (sw.ElapsedMilliseconds < ms);
        }

        private static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            m.Invoke(target, args);
        }

        private static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left)
        {
            return new MouseEventArgs(b, 1, x, y, 0);
        }

        private static Bitmap Draw(Control c)
        {
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(Point.Empty, c.Size));
            return b;
        }

        /// <summary>What the X display shows of the control.</summary>
        private static Bitmap Screen(Control c)
        {
            Bitmap b = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
            return b;
        }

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
            using (Bitmap b = Draw(bar))
            {
                for (int x = 17; x < bar.Width - 17; x++)
                    if (!Near(b.GetPixel(x, 8), TrackColor, 4))
                        return x;
            }
            return -1;
        }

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
                Assert.InRange(held, 4, 12);
                Call(bar, "OnMouseUp", Mouse(290, 8));
                Pump(300);
                Assert.Equal(held, bar.Value);
            }
        }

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
    }
}
