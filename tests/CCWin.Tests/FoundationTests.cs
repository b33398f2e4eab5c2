using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CCWin.Win32.Enum;
using ColorBoxControls;
using TextRendering;
using Xunit;

namespace CCWin.Tests
{
    public class FoundationTests
    {
        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        [Fact]
        public void ColorConversionsRoundTripAndGrayscaleStylesWeighDifferently()
        {
            HSL hsl = ColorConverterEx.ColorToHSL(Color.FromArgb(255, 0, 0));
            Assert.Equal(0, hsl.Hue);
            Assert.Equal(1d, hsl.Saturation, 3);
            Assert.Equal(0.5d, hsl.Luminance, 3);
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), ColorConverterEx.HSLToColor(new HSL(240, 1d, 0.5d)).ToArgb());

            RGB green = new RGB { R = 0, G = 255, B = 0 };
            HSL back = ColorConverterEx.RgbToHsl(green);
            RGB again = ColorConverterEx.HslToRgb(back);
            Assert.Equal(new byte[] { 0, 255, 0 }, new[] { again.R, again.G, again.B });

            // Pure green weighs 0.715 (BT907), 0.59 (RMY) and 0.334 (Y); BT907 is the default.
            Assert.Equal(182, ColorConverterEx.RgbToGray(green).R);
            Assert.Equal(182, ColorConverterEx.RgbToGray(green, GrayscaleStyle.BT907).G);
            Assert.Equal(150, ColorConverterEx.RgbToGray(green, GrayscaleStyle.RMY).B);
            Assert.Equal(85, ColorConverterEx.RgbToGray(green, GrayscaleStyle.Y).R);
            Assert.Equal(127, ColorConverterEx.RgbToGray(green, (GrayscaleStyle)99).R);
        }

        [Fact]
        public void GlassPainterDrawsInsideItsRectangleOnly()
        {
            using (Bitmap bitmap = new Bitmap(60, 60))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Black);
                GlassPainter.RenderRectangleGlass(g, new Rectangle(10, 10, 40, 40), 0, RoundStyle.None, GlassPosition.Top, 90f, 0.5f, Color.White, 200, 200);
                Assert.NotEqual(Color.Black.ToArgb(), bitmap.GetPixel(30, 15).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(30, 45).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());

                GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 30, 30, 30), GlassPosition.Bottom, 0.5f, Color.White, 255, 255);
                Assert.NotEqual(Color.Black.ToArgb(), bitmap.GetPixel(15, 45).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(55, 55).ToArgb());

                Assert.Throws<ArgumentException>(() => GlassPainter.RenderRectangleGlass(g, new Rectangle(0, 0, 10, 10), 0, RoundStyle.None, GlassPosition.Top, 90f, 1f));
                Assert.Throws<ArgumentException>(() => GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 0, 10, 10), GlassPosition.Top, 0f));
            }
        }

        [Fact]
        public void CmbControlPaintExDrawsCheckGlassAndLaidOutBackground()
        {
            using (Bitmap bitmap = new Bitmap(50, 50))
            using (Bitmap image = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (Graphics ig = Graphics.FromImage(image))
                    ig.Clear(Color.Red);
                Rectangle all = new Rectangle(0, 0, 50, 50);
                CmbControlPaintEx.DrawBackgroundImage(g, image, Color.Blue, ImageLayout.Center, all, all);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(25, 25).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
                CmbControlPaintEx.DrawBackgroundImage(g, image, Color.Blue, ImageLayout.Stretch, all, all);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
                CmbControlPaintEx.DrawBackgroundImage(g, image, Color.Blue, ImageLayout.None, all, all);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(25, 25).ToArgb());

                g.Clear(Color.White);
                CmbControlPaintEx.DrawCheckedFlag(g, new Rectangle(0, 0, 20, 20), Color.Black);
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(8, 13).ToArgb());
                CmbControlPaintEx.DrawGlass(g, new RectangleF(20, 20, 20, 20), Color.Black, 255, 255);
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(30, 30).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(45, 45).ToArgb());
            }
        }

        [Fact]
        public void GraphicsScopesRestoreTheOldSetting()
        {
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                using (new TextRenderingHintScope(g))
                using (new InterpolationModeGraphics(g))
                {
                    Assert.Equal(TextRenderingHint.AntiAlias, g.TextRenderingHint);
                    Assert.Equal(InterpolationMode.HighQualityBicubic, g.InterpolationMode);
                }
                Assert.Equal(TextRenderingHint.SingleBitPerPixel, g.TextRenderingHint);
                Assert.Equal(InterpolationMode.NearestNeighbor, g.InterpolationMode);
            }
        }

        [Fact]
        public void ColorBoxClickOnACellSelectsItAndNotifies()
        {
            using (var box = new ColorBoxControl())
            {
                Color raised = Color.Empty;
                box.ColorChanged += (s, e) => raised = e.Color;
                Color cell = CCWin.Properties.Resources.hLccBRDkcF().GetPixel(60, 10);

                Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 60, 10, 0));
                Call(box, "OnClick", EventArgs.Empty);
                Assert.Equal(cell.ToArgb(), box.GetSelectedColor().ToArgb());
                Assert.Equal(cell.ToArgb(), raised.ToArgb());

                // The light back colour left of the cells is not selectable.
                raised = Color.Empty;
                Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 1, 0));
                Call(box, "OnClick", EventArgs.Empty);
                Assert.Equal(cell.ToArgb(), box.GetSelectedColor().ToArgb());
                Assert.Equal(Color.Empty, raised);
            }
        }

        [Fact]
        public void HotKeyRegistersAndPressesRaiseItsTrigger()
        {
            var first = new SkinHotKey();
            var second = new SkinHotKey();
            var raised = new System.Collections.Generic.List<string>();
            first.HotKeyTrigger += (s, e) => raised.Add("first " + e.Key);
            second.HotKeyTrigger += (s, e) => raised.Add("second " + e.Key);
            first.Key = Keys.F7;
            first.KeyModifier = KeyModifiers.Ctrl;
            first.Enabled = true;
            Assert.True(first.IsRegistered);

            second.Key = Keys.F7;
            second.KeyModifier = KeyModifiers.Ctrl;
            second.Enabled = true;
            Assert.False(second.IsRegistered);
            second.Key = Keys.F8;
            Assert.True(second.IsRegistered);

            // The presses on the X display come back as WM_HOTKEY through the message loop.
            Action<string> press = keys =>
            {
                var xdo = System.Diagnostics.Process.Start("bash", "-c \"sleep 0.3; " + keys + "; sleep 0.5\"");
                while (!xdo.HasExited)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Application.DoEvents();
            };
            press("xdotool key ctrl+F7; sleep 0.3; xdotool key ctrl+F8");
            Assert.Equal(new[] { "first F7", "second F8" }, raised);

            // Mono's NativeWindow.DestroyHandle throws InvalidCastException for a window that is
            // not a control's; the hot key is unregistered before that call. Clearing the key
            // first does not keep the old one registered.
            first.Key = Keys.None;
            Record.Exception(() => first.Enabled = false);
            Assert.False(first.IsRegistered);
            press("xdotool key ctrl+F7");
            Assert.Equal(2, raised.Count);
            second.Key = Keys.F7;
            Assert.True(second.IsRegistered);
            Record.Exception(() => second.Dispose());
            Assert.False(second.IsRegistered);
        }

        [Fact]
        public void DesktopIconFindsNoShellListHere()
        {
            // This host has no shell icon list: the lookups come back empty, as on Windows when
            // the list view is not found.
            DesktopIcon icons = new DesktopIcon();
            Assert.Empty(icons.GetIcoName());
            Assert.Equal(Point.Empty, icons.GetIcoPoint("x"));
        }
    }
}
