using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace CCWin.Tests
{
    /// <summary>
    /// FrmCapture, FrmOut and FrmSize driven by real pointer and key input (xdotool) on the X
    /// display. FrmCapture's selection, drawn with a drag from (100,120) to (300,220), puts its
    /// toolbar at (100,225) and, once a tool is picked, the pen and colour panel at (100,252).
    /// </summary>
    public class ScreenCaptureTests
    {
        // The stand-in hook reports a press after the window got it, so the press that enables
        // the selection control reaches the form; the selection starts with the next press.
        private static readonly string[] Select =
        {
            "mousemove 50 50 mousedown 1", "0.1", "mouseup 1", "0.3", Drag(100, 120, 300, 220), "0.3"
        };

        private static string Drag(int x1, int y1, int x2, int y2)
        {
            return "mousemove " + x1 + " " + y1 + " mousedown 1 sleep 0.1 mousemove " + (x1 + x2) / 2 + " " + (y1 + y2) / 2
                + " sleep 0.1 mousemove " + x2 + " " + y2 + " sleep 0.1 mouseup 1";
        }

        private static string Click(int x, int y)
        {
            return "mousemove " + x + " " + y + " sleep 0.05 mousedown 1 sleep 0.1 mouseup 1";
        }

        /// <summary>
        /// Starts xdotool in the background: each step is one xdotool command line, or a number
        /// of seconds to wait.
        /// </summary>
        private static Process Xdo(params string[] steps)
        {
            string script = "sleep 1";
            foreach (string step in steps)
            {
                script += "; " + (char.IsDigit(step[0]) ? "sleep " + step : "xdotool " + step);
            }

            return Process.Start(new ProcessStartInfo("bash", "-c \"" + script + "\"") { UseShellExecute = false });
        }

        /// <summary>
        /// Shows the form modally and, once it is shown, runs the steps; a timer closes the form
        /// should they not.
        /// </summary>
        private static DialogResult ShowModal(Form form, int seconds, Func<string[]> steps)
        {
            Process xdo = null;
            form.Shown += (s, e) => xdo = Xdo(steps());
            var timer = new Timer { Interval = seconds * 1000 };
            timer.Tick += (s, e) => { timer.Stop(); form.Close(); };
            timer.Start();
            try
            {
                return form.ShowDialog();
            }
            finally
            {
                timer.Dispose();
                if (xdo != null)
                {
                    xdo.WaitForExit(20000);
                }
            }
        }

        /// <summary>
        /// Shows FrmCapture over the screen as a caller does, draws the selection and runs the
        /// steps. Mono places a form with the default start position at its own default spot, so
        /// the tests pin it to the corner.
        /// </summary>
        private static DialogResult Capture(FrmCapture form, Func<Func<string, string>, string[]> steps)
        {
            form.StartPosition = FormStartPosition.Manual;
            return ShowModal(form, 15, () => Select.Concat(steps(name => At(form, name))).ToArray());
        }

        /// <summary>
        /// The screen point of a toolbar control once the selection is drawn: the toolbar sits
        /// 5 pixels under the selection and the pen panel 2 pixels under the toolbar (the form
        /// scales both to its font). "Colour" is a cell of the colour box.
        /// </summary>
        private static string At(FrmCapture form, string name)
        {
            Control header = Get<Control>(form, "HeaderPanel");
            Control control = Get<Control>(form, name == "Colour" ? "lineStyle" : name);
            int top = 225 + (control.Parent == header ? 0 : header.Height + 2);
            Point centre = name == "Colour" ? new Point(control.Left + 105, control.Top + 9)
                : new Point(control.Left + control.Width / 2, control.Top + control.Height / 2);
            // Mono takes two clicks at the same point of two windows within the double-click
            // time for a double click, so each click waits that long.
            return "mousemove " + (100 + centre.X) + " " + (top + centre.Y) + " sleep 0.05 mousedown 1 sleep 0.1 mouseup 1 sleep 0.6";
        }

        private static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }

            return (T)type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target, null);
        }

        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// How many pixels' worth of the colour row y holds from x0 to x1 over a black screen:
        /// a pixel half covered by an anti-aliased stroke counts a half.
        /// </summary>
        private static double Ink(Bitmap image, Color color, int y, int x0, int x1)
        {
            double ink = 0;
            for (int x = x0; x <= x1; x++)
            {
                Color c = image.GetPixel(x, y);
                ink += (double)(c.R + c.G + c.B) / (color.R + color.G + color.B);
            }

            return ink;
        }

        private static Form ShowBackground(Color color, Rectangle bounds)
        {
            var back = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = color, StartPosition = FormStartPosition.Manual, Bounds = bounds };
            back.Show();
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            return back;
        }

        [Fact]
        public void LeftDragSelectsAndDoubleClickReturnsTheSelectedImage()
        {
            using (Form back = ShowBackground(Color.Blue, new Rectangle(150, 150, 300, 300)))
            using (var form = new FrmCapture())
            {
                DialogResult result = Capture(form, at => new[] { "mousemove 200 170 click --repeat 2 --delay 80 1", "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Bitmap image = form.BmpLayerCurrent;
                Assert.Equal(new Size(200, 100), image.Size);
                // The blue form covers the selection from (150,150) on: (50,30) in the image.
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(60, 40).ToArgb());
                Assert.NotEqual(Color.Blue.ToArgb(), image.GetPixel(40, 20).ToArgb());
            }
        }

        [Theory]
        [InlineData(299, 219, 349, 259, 100, 120, 250, 140)]
        [InlineData(200, 170, 250, 200, 150, 150, 200, 100)]
        public void DraggingAHandleResizesTheSelectionAndItsInsideMovesIt(int x1, int y1, int x2, int y2, int left, int top, int width, int height)
        {
            using (Form back = ShowBackground(Color.Blue, new Rectangle(150, 150, 300, 300)))
            using (var form = new FrmCapture())
            {
                DialogResult result = Capture(form, at => new[] { Drag(x1, y1, x2, y2), "0.3", "mousemove " + (x2 - 20) + " " + (y2 - 20) + " click --repeat 2 --delay 80 1", "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new Rectangle(left, top, width, height), Get<CanvasPanel>(form, "ShadowController").SelectedRectangle);
                Bitmap image = form.BmpLayerCurrent;
                Assert.Equal(new Size(width, height), image.Size);
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(width - 1, height - 1).ToArgb());
            }
        }

        [Fact]
        public void RightClickWithNothingSelectedCancels()
        {
            using (var form = new FrmCapture())
            {
                form.StartPosition = FormStartPosition.Manual;
                DialogResult result = ShowModal(form, 10, () => new[] { "mousemove 400 400 mousedown 3", "0.1", "mouseup 3", "1" });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Null(form.BmpLayerCurrent);
            }
        }

        [Theory]
        [InlineData("TopRightAnchor", 250, 200)]
        [InlineData("TopLeftAnchor", 250, 200)]
        [InlineData("BottomLeftAnchor", 150, 210)]
        [InlineData("BottomRightAnchor", 150, 210)]
        public void ToolsDrawInThePickedColourAndPenSize(string tool, int endX, int endY)
        {
            using (var form = new FrmCapture())
            {
                // closeButton is the 3-pixel pen; the rectangle, ellipse, arrow and freehand tools
                // are the TopRight, TopLeft, BottomLeft and BottomRight anchors.
                DialogResult result = Capture(form, at => new[] { at(tool), "0.3", at("closeButton"), "0.2", at("Colour"), "0.2",
                    Drag(150, 140, endX, endY), "0.3", at("toolbarButton"), "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Color colour = Get<Color>(Get<Control>(form, "lineStyle"), "SelectedColor");
                Assert.NotEqual(Color.Red.ToArgb(), colour.ToArgb());
                // Every shape crosses screen row 170 (image row 50) upright at x 150 (image x 50).
                Assert.Equal(3, Math.Round(Ink(form.BmpLayerCurrent, colour, 50, 40, 60)));
            }
        }

        [Fact]
        public void PickingAToolReleasesThePreviousOne()
        {
            using (var form = new FrmCapture())
            {
                // The arrow (BottomLeftAnchor), then the freehand brush (BottomRightAnchor).
                DialogResult result = Capture(form, at => new[] { at("BottomLeftAnchor"), "0.3", at("BottomRightAnchor"), "0.3", at("toolbarButton"), "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Assert.False(Get<SkinButton2>(form, "BottomLeftAnchor").IsSelected);
                Assert.True(Get<SkinButton2>(form, "BottomRightAnchor").IsSelected);
            }
        }

        [Fact]
        public void TextToolDrawsTheTypedTextInThePickedColour()
        {
            using (var form = new FrmCapture())
            {
                DialogResult result = Capture(form, at => new[] { at("CenterAnchor"), "0.3", at("Colour"), "0.2", Click(130, 140), "0.3",
                    "type --delay 50 WWW", "0.2", "key Tab", "0.3", at("toolbarButton"), "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Color colour = Get<Color>(Get<Control>(form, "lineStyle"), "SelectedColor");
                Bitmap image = form.BmpLayerCurrent;
                Assert.NotEqual(Color.Red.ToArgb(), colour.ToArgb());
                // The text starts where the box was placed, (30,20) in the image.
                Assert.True(Ink(image, colour, 27, 28, 100) > 3);
                Assert.Equal(0, Ink(image, colour, 27, 0, 27));
            }
        }

        [Fact]
        public void UndoRemovesTheLastMark()
        {
            using (var form = new FrmCapture())
            {
                // closeButton2 undoes.
                DialogResult result = Capture(form, at => new[] { at("TopRightAnchor"), "0.3", Drag(110, 130, 150, 160), "0.3",
                    Drag(200, 170, 280, 210), "0.3", at("closeButton2"), "0.3", at("toolbarButton"), "0.5" });
                Assert.Equal(DialogResult.OK, result);
                Bitmap image = form.BmpLayerCurrent;
                // The first rectangle's left edge stays at x 10; the second's, at x 100, is gone.
                Assert.Equal(1, Math.Round(Ink(image, Color.Red, 25, 5, 15)));
                Assert.Equal(0, Math.Round(Ink(image, Color.Red, 70, 95, 105)));
            }
        }

        [Fact]
        public void CopyPutsTheSelectedImageOnTheClipboard()
        {
            Clipboard.SetText("-");
            using (var form = new FrmCapture())
            {
                DialogResult result = Capture(form, at => new[] { at("copyButton"), "0.5" });
                Assert.Equal(DialogResult.OK, result);
                // Mono's X clipboard tells that it holds an image but gives none back.
                Assert.True(Clipboard.ContainsImage());
                Assert.Equal(new Size(200, 100), form.BmpLayerCurrent.Size);
            }
        }

        [Fact]
        public void ACaptureClosedButNotDisposedStaysQuiet()
        {
            var form = new FrmCapture();
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler record = (s, e) => thrown = e.Exception;
            Application.ThreadException += record;
            try
            {
                Assert.Equal(DialogResult.OK, Capture(form, at => new[] { at("copyButton"), "0.5" }));
                // The refresh timer keeps ticking until the form is disposed.
                Pump(1500);
            }
            finally
            {
                Application.ThreadException -= record;
                form.Dispose();
            }

            Assert.Null(thrown);
        }

        [Theory]
        [InlineData(0, ".gif", "Gif")]
        [InlineData(1, ".jpg", "Jpeg")]
        [InlineData(2, ".png", "Png")]
        public void SaveWritesTheImageToTheChosenFile(int down, string extension, string format)
        {
            string path = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));
            using (var form = new FrmCapture())
            {
                // undoButton saves; the dialog offers GIF first (filter index 2) and adds the chosen
                // type's extension. Tab leads to the type box, where Down picks a later type.
                DialogResult result = Capture(form, at => new[] { at("undoButton"), "1.5", "key Tab" }.Concat(Enumerable.Repeat("key Down", down))
                    .Concat(new[] { "key shift+Tab", "key ctrl+a", "type " + path, "key Return", "1" }).ToArray());
                Assert.Equal(DialogResult.OK, result);
                Assert.True(File.Exists(path + extension));
                using (var saved = new Bitmap(path + extension))
                {
                    Assert.Equal(new Size(200, 100), saved.Size);
                    Assert.Equal(typeof(ImageFormat).GetProperty(format).GetValue(null, null), saved.RawFormat);
                }

                File.Delete(path + extension);
            }
        }

        [Fact]
        public void PinButtonOpensFrmOutWithTheImage()
        {
            using (var form = new FrmCapture())
            {
                // pencilButton pins the image.
                DialogResult result = Capture(form, at => new[] { at("pencilButton"), "0.5" });
                Assert.Equal(DialogResult.Cancel, result);
                FrmOut pinned = Application.OpenForms.OfType<FrmOut>().Single();
                try
                {
                    Assert.Equal(new Size(200, 100), pinned.Bmp.Size);
                    Assert.Equal(new Size(202, 102), pinned.Size);
                }
                finally
                {
                    pinned.Close();
                    pinned.Dispose();
                }
            }
        }

        private static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        private static FrmOut ShowFrmOut()
        {
            var form = new FrmOut(new Bitmap(200, 100));
            form.Show();
            Pump(300);
            return form;
        }

        /// <summary>
        /// Runs a menu item of FrmOut while xdotool answers the dialog it opens, with the pointer
        /// over the dialog (without a window manager the keys go to the window under it).
        /// </summary>
        private static void RunMenuItem(FrmOut form, int index, params string[] steps)
        {
            Process xdo = null;
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                if (dialog == null)
                {
                    return;
                }

                if (xdo == null)
                {
                    xdo = Xdo(Over(dialog).Concat(steps).ToArray());
                    timer.Interval = 10000;
                }
                else
                {
                    dialog.Close();
                }
            };
            timer.Start();
            Get<ContextMenuStrip>(form, "contextMenuStrip1").Items[index].PerformClick();
            timer.Dispose();
            if (xdo != null)
            {
                xdo.WaitForExit(20000);
            }
        }

        /// <summary>
        /// Puts the pointer over the form: without a window manager the keys go to the window
        /// under it.
        /// </summary>
        private static string[] Over(Form form)
        {
            return new[] { "mousemove " + (form.Left + form.Width / 2) + " " + (form.Top + form.Height / 2) };
        }

        private static string[] TypeSize(string width, string height)
        {
            return new[] { "key End", "key --repeat 6 BackSpace", "type " + width, "key Tab", "key End", "key --repeat 6 BackSpace", "type " + height, "key Tab", "0.2", "key space", "0.5" };
        }

        [Fact]
        public void FrmOutShowsAtTheImageSizeAndKeysMoveAndResizeByOnePixel()
        {
            using (FrmOut form = ShowFrmOut())
            {
                Assert.Equal(new Size(202, 102), form.Size);
                Point location = form.Location;
                foreach (char key in "wwadddtghhf")
                {
                    Call(form, "OnKeyPress", new KeyPressEventArgs(key));
                }

                Assert.Equal(new Point(location.X + 2, location.Y - 2), form.Location);
                Assert.Equal(new Size(203, 102), form.Size);
                form.Close();
            }
        }

        [Fact]
        public void WheelZoomsAroundTheCursorWithinTheLimits()
        {
            using (FrmOut form = ShowFrmOut())
            {
                Point cursor = new Point(form.Left + 50, form.Top + 40);
                Process.Start("xdotool", "mousemove " + cursor.X + " " + cursor.Y).WaitForExit();
                Pump(200);
                Call(form, "OnMouseEnter", EventArgs.Empty);
                Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 40, 120));
                // Scale 1.1: the point under the cursor stays there.
                Assert.Equal(new Size(222, 112), form.Size);
                Assert.Equal(new Point(cursor.X - 55, cursor.Y - 44), form.Location);
                for (int i = 0; i < 15; i++)
                {
                    Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 20, -120));
                }

                Assert.Equal(new Size(100, 30), form.Size);
                form.Close();
            }
        }

        [Fact]
        public void FrmOutMenuCopiesSavesAndSetsTheSize()
        {
            string path = Path.Combine(Path.GetTempPath(), "pinned-" + Guid.NewGuid().ToString("N"));
            using (FrmOut form = ShowFrmOut())
            {
                Clipboard.SetText("-");
                RunMenuItem(form, 0);
                Assert.True(Clipboard.ContainsImage());
                // Size: FrmSize opens with the shown size; the typed one becomes the window's.
                RunMenuItem(form, 6, TypeSize("150", "80"));
                Assert.Equal(new Size(152, 82), form.Size);
                // Save (original) and save current size; JPEG is offered first (index 2).
                RunMenuItem(form, 3, "key ctrl+a", "type " + path + "-original", "key Return", "1");
                RunMenuItem(form, 4, "key ctrl+a", "type " + path + "-current", "key Return", "1");
                // GIF, the type after JPEG.
                RunMenuItem(form, 4, "key Tab", "key Down", "key shift+Tab", "key ctrl+a", "type " + path + "-gif", "key Return", "1");
                using (var original = new Bitmap(path + "-original.jpg"))
                using (var current = new Bitmap(path + "-current.jpg"))
                {
                    Assert.Equal(new Size(200, 100), original.Size);
                    Assert.Equal(new Size(150, 80), current.Size);
                }

                using (var gif = new Bitmap(path + "-gif.gif"))
                {
                    Assert.Equal(new Size(150, 80), gif.Size);
                    Assert.Equal(ImageFormat.Gif, gif.RawFormat);
                }

                File.Delete(path + "-original.jpg");
                File.Delete(path + "-current.jpg");
                File.Delete(path + "-gif.gif");
                form.Close();
            }
        }

        [Theory]
        [InlineData(3, 100, 50)]
        [InlineData(1, 190, 10)]
        [InlineData(3, 7, 82)]
        public void RightClickOrTheCornerBoxClosesFrmOut(int button, int x, int y)
        {
            using (FrmOut form = ShowFrmOut())
            {
                // (7,82) is on the "save original" hot spot; a save dialog, should one open, is
                // noted and closed.
                bool asked = false;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList().ForEach(f => { asked = true; f.Close(); });
                timer.Start();
                Process xdo = Xdo("mousemove " + (form.Left + x) + " " + (form.Top + y), "0.3", "click " + button);
                Pump(2500);
                xdo.WaitForExit(5000);
                timer.Dispose();
                Assert.True(form.IsDisposed);
                Assert.False(asked);
            }
        }

        [Fact]
        public void FrmSizeOkReturnsTheTypedSize()
        {
            using (var form = new FrmSize(new Size(200, 100)))
            {
                DialogResult result = ShowModal(form, 10, () => Over(form).Concat(TypeSize("150", "80")).ToArray());
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new Size(150, 80), form.ImageSize);
            }
        }

        [Fact]
        public void FrmSizeMarksANonNumberAndRefusesOk()
        {
            using (var form = new FrmSize(new Size(200, 100)))
            {
                // OK shows a message; Return closes it, and the timer then cancels the dialog.
                DialogResult result = ShowModal(form, 6, () => Over(form).Concat(TypeSize("abc", "80")).Concat(new[] { "key Return", "0.5" }).ToArray());
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(Color.Yellow, Get<TextBox>(form, "txtWidth").BackColor);
                Assert.Equal(new Size(200, 80), form.ImageSize);
            }
        }
    }
}
