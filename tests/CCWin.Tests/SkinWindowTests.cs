/*
 * Tests the skinned forms, message box and button by showing real windows and driving them the way
 * a user would. Input comes either from an external xdotool process or from protected mouse
 * handlers invoked through reflection, and results are checked by reading bitmaps, regions, bounds
 * and window state. Every wait runs through Pump, which keeps the message loop turning. When a
 * test needs maximize or minimize, Pump also lets FakeWindowManager answer the window-state
 * requests that would otherwise go unanswered. MessageBoxForm tests run inside the dialog's own
 * modal loop through RunDialog, which schedules each check after the dialog is shown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CCWin.Win32;
using Xunit;

namespace CCWin.Tests
{
    public class SkinWindowTests
    {
        #region helpers
        /// <summary>
        /// Keeps the message loop running for at least ms milliseconds. On each 10 ms pass it first
        /// lets the optional window manager answer pending requests, so a maximize sent by the form
        /// is handled before the form reads its state back.
        /// </summary>
        private static void Pump(int ms, FakeWindowManager wm = null)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                if (wm != null)
                    wm.Poll();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static Process Xdo(string args)
        {
            // The process is returned unwaited, so the caller decides whether to pump messages
            // while it runs.
            return Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
        }

        /// <summary>Runs xdotool while the message loop keeps going, as a person's input would.</summary>
        private static void XdoPumping(string args, FakeWindowManager wm = null)
        {
            // Waiting with WaitForExit instead would stall the UI thread, so the form could never
            // receive the synthetic input.
            using (Process p = Xdo(args))
            {
                while (!p.HasExited)
                {
                    if (wm != null)
                        wm.Poll();
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            // Input reaches the form only after xdotool exits, so extra pumping lets the resulting
            // moves, resizes and state changes settle before the caller asserts.
            Pump(300, wm);
        }

        /// <summary>A left-button drag from one screen point to another.</summary>
        private static string Drag(Point from, Point to)
        {
            // Adds one intermediate point so the motion crosses the drag threshold in steps. For
            // example, from (100,100) to (160,140) the midpoint is (130,120).
            Point mid = new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2);
            return string.Format("mousemove {0} {1} sleep 0.2 mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.1 mousemove {4} {5} sleep 0.3 mouseup 1", from.X, from.Y, mid.X, mid.Y, to.X, to.Y);
        }

        /// <summary>
        /// Invokes a method by name, including protected overrides such as OnMouseMove. It walks
        /// from the runtime type up through its base types and uses DeclaredOnly at each level, so
        /// the most derived declaration wins.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // The overload is chosen by the exact runtime types of the arguments, so every
                // argument must be non-null. A MouseEventArgs argument matches a parameter
                // declared as MouseEventArgs, and EventArgs.Empty matches one declared as
                // EventArgs.
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null)
                    return m.Invoke(target, args);
            }
            // Reached only when no class in the chain declares a matching method.
            throw new MissingMethodException(target.GetType().Name, name);
        }

        private static T Show<T>(T form, Point location) where T : Form
        {
            // Manual start position makes Location take effect, so the tests can predict screen
            // coordinates.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = location;
            form.Show();
            // The pause gives the form time to be mapped and painted before the first snapshot or
            // assertion.
            Pump(400);
            return form;
        }

        private static Bitmap Solid(Size size, Color color)
        {
            var b = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(color);
            return b;
        }

        private static Bitmap Snap(Control c)
        {
            // DrawToBitmap renders the control's own painting, so these pixel checks do not depend
            // on what the screen shows.
            var b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(Point.Empty, c.Size));
            return b;
        }

        private static MouseEventArgs Mouse(MouseButtons button, Point p)
        {
            // A click count of 1 is given for any pressed button and 0 for a plain move, with no
            // wheel delta.
            return new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, p.X, p.Y, 0);
        }

        private static Point CloseBoxCenter(CCSkinMain f)
        {
            // Computes the close box's centre in client coordinates from the right edge and the
            // control-box offset. For example, with Width 300, an offset of (5,0) and a 30×20 box,
            // the centre is (280,10).
            return new Point(f.Width - f.ControlBoxOffset.X - f.CloseBoxSize.Width / 2, f.ControlBoxOffset.Y + f.CloseBoxSize.Height / 2);
        }

        /// <summary>
        /// Plays the window manager's part for the maximize and minimize requests Mono sends to
        /// one (Xvfb has none): it sets _NET_WM_STATE, which Mono reads back, and sizes the window.
        /// </summary>
        private sealed class FakeWindowManager : IDisposable
        {
            /// <summary>
            /// The window manager opens its own Xlib connection, separate from the one Mono uses,
            /// and receives requests through that connection.
            /// </summary>
            private const string X11 = "libX11.so.6";
            [DllImport(X11)] private static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport(X11)] private static extern int XCloseDisplay(IntPtr d);
            [DllImport(X11)] private static extern IntPtr XDefaultRootWindow(IntPtr d);
            [DllImport(X11)] private static extern int XSelectInput(IntPtr d, IntPtr w, IntPtr mask);
            [DllImport(X11)] private static extern int XPending(IntPtr d);
            [DllImport(X11)] private static extern int XNextEvent(IntPtr d, IntPtr ev);
            [DllImport(X11)] private static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
            [DllImport(X11)] private static extern int XChangeProperty(IntPtr d, IntPtr w, IntPtr prop, IntPtr type, int format, int mode, IntPtr[] data, int n);
            [DllImport(X11)] private static extern int XMoveResizeWindow(IntPtr d, IntPtr w, int x, int y, uint width, uint height);
            [DllImport(X11)] private static extern int XGetGeometry(IntPtr d, IntPtr w, out IntPtr root, out int x, out int y, out uint width, out uint height, out uint border, out uint depth);
            [DllImport(X11)] private static extern int XFlush(IntPtr d);

            private readonly IntPtr display;
            /// <summary>
            /// A single event buffer is reused by every XNextEvent call and freed in Dispose. 192
            /// bytes leaves room for the largest event.
            /// </summary>
            private readonly IntPtr ev = Marshal.AllocHGlobal(192);
            private readonly IntPtr netWmState, maxHorz, maxVert, hidden, changeState;
            /// <summary>
            /// The window's geometry just before maximizing, so un-maximizing can put it back.
            /// </summary>
            private Rectangle restore;
            /// <summary>
            /// One flag covers every window, so only one window at a time can be tracked as
            /// maximized.
            /// </summary>
            private bool maximized;

            public FakeWindowManager()
            {
                display = XOpenDisplay(IntPtr.Zero);
                netWmState = XInternAtom(display, "_NET_WM_STATE", false);
                maxHorz = XInternAtom(display, "_NET_WM_STATE_MAXIMIZED_HORZ", false);
                maxVert = XInternAtom(display, "_NET_WM_STATE_MAXIMIZED_VERT", false);
                hidden = XInternAtom(display, "_NET_WM_STATE_HIDDEN", false);
                changeState = XInternAtom(display, "WM_CHANGE_STATE", false);
                // Selecting substructure events on the root window lets this connection see the
                // client messages that clients send to the root to request a state change.
                XSelectInput(display, XDefaultRootWindow(display), (IntPtr)(1 << 19)); // SubstructureNotifyMask
                XFlush(display);
            }

            /// <summary>
            /// Must be called repeatedly, as Pump and XdoPumping do. Only events already queued are
            /// handled, and each call returns as soon as the queue is empty.
            /// </summary>
            public void Poll()
            {
                while (XPending(display) > 0)
                {
                    XNextEvent(display, ev);
                    if (Marshal.ReadInt32(ev) != 33) // ClientMessage
                        continue;
                    // Reads the target window, the message type and the first two data longs at
                    // their offsets in the 64-bit client-message event layout.
                    IntPtr window = Marshal.ReadIntPtr(ev, 32);
                    IntPtr type = Marshal.ReadIntPtr(ev, 40);
                    long action = Marshal.ReadInt64(ev, 56);
                    IntPtr atom = Marshal.ReadIntPtr(ev, 64);
                    // Handles a request that names either the horizontal or the vertical maximize
                    // atom.
                    if (type == netWmState && (atom == maxHorz || atom == maxVert))
                    {
                        // 0 removes, 1 adds, 2 toggles the state.
                        if (action == 1 || (action == 2 && !maximized))
                        {
                            maximized = true;
                            // The geometry is saved before resizing, so a later restore returns to
                            // the pre-maximize bounds.
                            XGetGeometry(display, window, out IntPtr root, out int x, out int y, out uint w, out uint h, out uint b, out uint depth);
                            restore = new Rectangle(x, y, (int)w, (int)h);
                            // Mono reads the atoms 4 bytes apart, so on 64-bit it sees every other one.
                            XChangeProperty(display, window, netWmState, (IntPtr)4, 32, 0, new[] { maxHorz, maxVert, maxHorz, maxVert }, 4);
                            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                            // Resizing to the working area produces the Size that the maximize
                            // test compares against.
                            XMoveResizeWindow(display, window, screen.X, screen.Y, (uint)screen.Width, (uint)screen.Height);
                        }
                        else if (maximized)
                        {
                            maximized = false;
                            // An empty property clears the maximized state that Mono reads back.
                            XChangeProperty(display, window, netWmState, (IntPtr)4, 32, 0, new IntPtr[0], 0);
                            XMoveResizeWindow(display, window, restore.X, restore.Y, (uint)restore.Width, (uint)restore.Height);
                        }
                    }
                    else if (type == changeState && action == 3) // IconicState
                    {
                        // Marking the window hidden is enough for Mono to report it as minimized.
                        // This branch does not resize the window.
                        XChangeProperty(display, window, netWmState, (IntPtr)4, 32, 0, new[] { hidden }, 1);
                    }
                    // Flushing after every event sends the property changes and resizes
                    // immediately, before Mono polls.
                    XFlush(display);
                }
            }

            public void Dispose()
            {
                // The display connection is closed before the event buffer is freed. Neither is
                // used after Dispose.
                XCloseDisplay(display);
                Marshal.FreeHGlobal(ev);
            }
        }
        #endregion

        #region CCSkinMain and its skins
        /// <summary>
        /// Runs once for the base form and once for each of the two skin subclasses, which must all
        /// draw and handle the control box the same way.
        /// </summary>
        [Theory]
        [InlineData(typeof(CCSkinMain))]
        [InlineData(typeof(Skin_Metro))]
        [InlineData(typeof(Skin_DevExpress))]
        public void WindowShowsCaptionTitleAndControlBoxAndTheCloseBoxClosesIt(Type type)
        {
            var f = (CCSkinMain)Activator.CreateInstance(type);
            // The shadow is turned off so no extra form is created during this test.
            f.Shadow = false;
            f.Text = "Title";
            f.TitleColor = Color.FromArgb(0, 0, 200);
            // Giving each close-box state its own solid colour lets the pixel at the box centre
            // show which state is drawn.
            f.CloseNormlBack = Solid(f.CloseBoxSize, Color.Red);
            f.CloseMouseBack = Solid(f.CloseBoxSize, Color.Lime);
            f.CloseDownBack = Solid(f.CloseBoxSize, Color.Blue);
            Show(f, new Point(200, 200));
            try
            {
                // Equal sizes show the window has no native border or caption: the client area is
                // the whole form.
                Assert.Equal(f.Size, f.ClientSize);
                Point box = CloseBoxCenter(f);
                using (Bitmap shot = Snap(f))
                {
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(box.X, box.Y).ToArgb());
                    // Counts clearly blue pixels in the caption band left of the control buttons,
                    // where the title text in TitleColor is drawn. The threshold of more than 10
                    // tolerates anti-aliased edges while still proving the text was painted.
                    int titlePixels = 0;
                    for (int y = 0; y < f.CaptionHeight; y++)
                        for (int x = 0; x < f.Width - f.AllButtonWidth(true); x++)
                        {
                            Color c = shot.GetPixel(x, y);
                            if (c.B > 120 && c.R < 80 && c.G < 80)
                                titlePixels++;
                        }
                    Assert.True(titlePixels > 10, "title pixels: " + titlePixels);
                }

                // Moving over the box, then pressing, then releasing walks it through the hover,
                // pressed and click states. After each step a snapshot checks the state's colour.
                Call(f, "OnMouseMove", Mouse(MouseButtons.None, box));
                using (Bitmap shot = Snap(f))
                    Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(box.X, box.Y).ToArgb());
                Call(f, "OnMouseDown", Mouse(MouseButtons.Left, box));
                using (Bitmap shot = Snap(f))
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(box.X, box.Y).ToArgb());
                Call(f, "OnMouseUp", Mouse(MouseButtons.Left, box));
                // The close happens on mouse-up, and the pause lets it take effect before
                // visibility is checked.
                Pump(200);
                Assert.False(f.Visible);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void MaximizeBoxMaximizesThenRestoresAndMinimizeBoxMinimizes()
        {
            using (var wm = new FakeWindowManager())
            using (var f = Show(new CCSkinMain { Shadow = false, Size = new Size(300, 200) }, new Point(100, 100)))
            {
                // Gives the centre of the n-th control-box slot to the left of the close box,
                // stepping one button width plus spacing each time, where 1 is maximize and 2 is
                // minimize. For example, with Width 300, X offset 5, close width 30, max width 30
                // and spacing 2, n=1 gives X 248 and n=2 gives X 216.
                Func<int, Point> box = n => f.PointToScreen(new Point(f.Width - f.ControlBoxOffset.X - f.CloseBoxSize.Width - f.MaxSize.Width * n + f.MaxSize.Width / 2 - f.ControlBoxSpace * n, f.ControlBoxOffset.Y + f.MaxSize.Height / 2));
                Point max = box(1);
                XdoPumping(string.Format("mousemove {0} {1} click 1", max.X, max.Y), wm);
                Assert.Equal(FormWindowState.Maximized, f.WindowState);
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, f.Size);

                // Recomputed because the form is now as wide as the working area, so the maximize
                // box has moved.
                max = box(1);
                XdoPumping(string.Format("mousemove {0} {1} click 1", max.X, max.Y), wm);
                Assert.Equal(FormWindowState.Normal, f.WindowState);
                // The restore reuses the bounds FakeWindowManager saved, so the form returns
                // exactly to where it was.
                Assert.Equal(new Rectangle(100, 100, 300, 200), f.Bounds);

                Point mini = box(2);
                XdoPumping(string.Format("mousemove {0} {1} click 1", mini.X, mini.Y), wm);
                Assert.Equal(FormWindowState.Minimized, f.WindowState);
            }
        }

        [Fact]
        public void DraggingTheCaptionMovesTheWindowAndItsShadowFollows()
        {
            using (var f = Show(new Skin_Metro { ShadowWidth = 6 }, new Point(150, 150)))
            {
                // Setting ShadowWidth creates the shadow as a separate CCSkinForm, and it must be
                // the only one open.
                CCSkinForm shadow = Application.OpenForms.OfType<CCSkinForm>().Single();
                // The shadow surrounds the window by the shadow width on every side.
                Assert.Equal(Rectangle.Inflate(f.Bounds, 6, 6), shadow.Bounds);

                Point from = f.PointToScreen(new Point(40, 10));
                XdoPumping(Drag(from, new Point(from.X + 60, from.Y + 40)));
                // The drag adds (60,40) to the starting location (150,150), giving (210,190).
                Assert.Equal(new Point(210, 190), f.Location);
                Assert.Equal(Rectangle.Inflate(f.Bounds, 6, 6), shadow.Bounds);

                // A drag below the caption does not move the window.
                from = f.PointToScreen(new Point(f.Width / 2, f.Height / 2));
                XdoPumping(Drag(from, new Point(from.X + 30, from.Y + 30)));
                Assert.Equal(new Point(210, 190), f.Location);

                f.Close();
                Pump(200);
                // Closing the main form also disposes its shadow.
                Assert.True(shadow.IsDisposed);
            }
        }

        [Fact]
        public void DraggingAnEdgeResizesOnlyWhenCanResize()
        {
            using (var f = Show(new CCSkinMain { Shadow = false, Size = new Size(300, 200) }, new Point(100, 100)))
            {
                // Points 2 pixels inside the bottom-right corner and 1 pixel inside the left edge
                // fall in the resize zones.
                Point corner = f.PointToScreen(new Point(298, 198));
                XdoPumping(Drag(corner, new Point(corner.X + 40, corner.Y + 30)));
                // The corner drag adds (40,30) to 300×200, giving 340×230 at an unchanged
                // location.
                Assert.Equal(new Rectangle(100, 100, 340, 230), f.Bounds);

                Point left = f.PointToScreen(new Point(1, 100));
                XdoPumping(Drag(left, new Point(left.X - 20, left.Y)));
                // The left-edge drag moves X from 100 to 80 and widens the form by the same 20, so
                // the right edge stays where it was.
                Assert.Equal(new Rectangle(80, 100, 360, 230), f.Bounds);

                f.CanResize = false;
                corner = f.PointToScreen(new Point(f.Width - 2, f.Height - 2));
                XdoPumping(Drag(corner, new Point(corner.X + 40, corner.Y + 30)));
                // With CanResize off, the same corner drag leaves the bounds unchanged.
                Assert.Equal(new Rectangle(80, 100, 360, 230), f.Bounds);
            }
        }

        [Fact]
        public void RoundStyleCutsTheWindowCorners()
        {
            using (var f = Show(new CCSkinMain { Shadow = false, Size = new Size(300, 200), Radius = 8 }, new Point(100, 100)))
            {
                // With radius 8, points at the extreme corners fall outside the region, while the
                // middle of the top edge stays inside.
                Assert.False(f.Region.IsVisible(1, 1));
                Assert.False(f.Region.IsVisible(298, 198));
                Assert.True(f.Region.IsVisible(150, 1));

                f.RoundStyle = RoundStyle.Top;
                // Top rounding cuts only the upper corners, so the bottom-right point becomes
                // visible.
                Assert.False(f.Region.IsVisible(1, 1));
                Assert.True(f.Region.IsVisible(298, 198));
            }
        }

        [Fact]
        public void SetTaskMenuAddsTheSystemMenuAndMinimizeStyles()
        {
            using (var f = Show(new CCSkinMain { Shadow = false }, new Point(100, 100)))
            {
                // Index -16 selects the window style, which is reset to a single known value
                // first. The expected result is that value with two more bits ORed in, the ones
                // the test name calls the system menu and minimize styles.
                NativeMethods.SetWindowLong(f.Handle, -16, 0x00C00000);
                CCSkinForm.CommonClass.SetTaskMenu(f);
                Assert.Equal(0x00C00000 | 0x00080000 | 0x00020000, NativeMethods.GetWindowLong(f.Handle, -16));
            }
        }
        #endregion
        #region MessageBoxForm
        /// <summary>Shows the dialog as a caller does; <paramref name="act"/> runs once it is up.</summary>
        private static DialogResult RunDialog(MessageBoxArgs args, Action<MessageBoxForm> act)
        {
            // Shows a MessageBoxForm modally and returns what ShowMessageBoxDialog returns.
            var box = new MessageBoxForm();
            // A dialog that does not close would hang the run, so it is ended after a while with
            // a result no test expects.
            var guard = new System.Windows.Forms.Timer { Interval = 8000 };
            // Setting DialogResult on a modal form ends its modal loop.
            guard.Tick += (s, e) => { guard.Stop(); box.DialogResult = DialogResult.Abort; };
            box.Shown += (s, e) =>
            {
                guard.Start();
                // BeginInvoke defers the action until after Shown returns, so it runs inside the
                // dialog's modal loop. The pause lets the layout and first paint finish.
                box.BeginInvoke(new Action(() => { Pump(300); act(box); }));
            };
            try
            {
                return box.ShowMessageBoxDialog(args);
            }
            finally
            {
                // Both objects are disposed even if the action throws.
                guard.Dispose();
                box.Dispose();
            }
        }

        private static SkinButton[] Buttons(Form box)
        {
            // Sorting by Left makes the array order match the on-screen order, left to right.
            return box.Controls.OfType<SkinButton>().OrderBy(b => b.Left).ToArray();
        }

        private static Rectangle MessageRect(MessageBoxForm box)
        {
            // MessageRect is a non-public instance property, so reflection is the only way to read
            // the text area it computes.
            return (Rectangle)typeof(MessageBoxForm).GetProperty("MessageRect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box, null);
        }

        [Theory]
        [InlineData(MessageBoxButtons.OK, "3584", new[] { DialogResult.OK })]
        [InlineData(MessageBoxButtons.OKCancel, "3584 3562", new[] { DialogResult.OK, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, "3606 3592 3570", new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore })]
        [InlineData(MessageBoxButtons.YesNo, "3600 3578", new[] { DialogResult.Yes, DialogResult.No })]
        [InlineData(MessageBoxButtons.YesNoCancel, "3600 3578 3562", new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })]
        [InlineData(MessageBoxButtons.RetryCancel, "3592 3562", new[] { DialogResult.Retry, DialogResult.Cancel })]
        public void EachButtonSetShowsItsButtonsAndAClickReturnsThatButtonsResult(MessageBoxButtons buttons, string captions, DialogResult[] results)
        {
            SkinButton[] shown = null;
            Size client = Size.Empty;
            // Each case clicks the last button, whose result must then be returned by the dialog.
            DialogResult result = RunDialog(new MessageBoxArgs(null, "Some text", "Caption", buttons, null, MessageBoxDefaultButton.Button1), box =>
            {
                shown = Buttons(box);
                client = box.ClientSize;
                Point p = shown[shown.Length - 1].PointToScreen(new Point(10, 10));
                XdoPumping(string.Format("mousemove {0} {1} click 1", p.X, p.Y));
            });
            Assert.Equal(captions, string.Join(" ", shown.Select(b => b.Text)));
            Assert.Equal(results, shown.Select(b => b.DialogResult).ToArray());
            Assert.Equal(results[results.Length - 1], result);
            // All buttons must lie within the client width, and the first must keep a left margin
            // of at least 12.
            Assert.True(shown[0].Left >= 12 && shown[shown.Length - 1].Right <= client.Width);
        }

        [Fact]
        public void EscReturnsTheLastButtonsResultAndEnterTheDefaultButtons()
        {
            // Button2 is the default, so Enter and Esc must return different results: No for Enter
            // and Cancel for Esc.
            var args = new MessageBoxArgs(null, "Text", "Caption", MessageBoxButtons.YesNoCancel, null, MessageBoxDefaultButton.Button2);
            // Mono's modal loop does not hand keys to PreProcessMessage (so neither to
            // ProcessDialogKey); each key goes the way Windows' loop sends it, to the focused control.
            Func<Keys, Action<MessageBoxForm>> press = key => box =>
            {
                // A key-down message is built for the focused control, the same message a Windows
                // loop would route to it.
                Message m = Message.Create(box.ActiveControl.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
                box.ActiveControl.PreProcessMessage(ref m);
            };
            Assert.Equal(DialogResult.Cancel, RunDialog(args, press(Keys.Escape)));
            Assert.Equal(DialogResult.No, RunDialog(args, press(Keys.Return)));
        }

        [Fact]
        public void CtrlCPutsCaptionBlankLineAndTextOnTheClipboard()
        {
            string copied = null;
            RunDialog(new MessageBoxArgs(null, "Text", "Caption", MessageBoxButtons.OK, null, MessageBoxDefaultButton.Button1), box =>
            {
                // The pointer is moved onto the middle of the dialog before the key is sent.
                Point p = box.PointToScreen(new Point(box.Width / 2, box.Height / 2));
                XdoPumping(string.Format("mousemove {0} {1} key ctrl+c", p.X, p.Y));
                copied = Clipboard.GetText();
                // Closing the dialog returns from the modal call without waiting for the guard
                // timer.
                box.Close();
            });
            // The copied text is the caption, an empty line, then the message text.
            Assert.Equal("Caption" + Environment.NewLine + Environment.NewLine + "Text", copied);
        }

        [Fact]
        public void TheDialogIsSizedToItsTextAndAnEmptyTextShowsTheButtonsOnly()
        {
            // Records three things for a given text: the dialog size, the message rectangle and
            // the top of the first button.
            Func<string, Tuple<Size, Rectangle, int>> measure = text =>
            {
                Tuple<Size, Rectangle, int> seen = null;
                RunDialog(new MessageBoxArgs(null, text, "Caption", MessageBoxButtons.OK, null, MessageBoxDefaultButton.Button1), box =>
                {
                    seen = Tuple.Create(box.Size, MessageRect(box), Buttons(box)[0].Top);
                    box.Close();
                });
                return seen;
            };
            var small = measure("Short text");
            // Forty copies of a long sentence force wrapping, so the dialog grows wider and the
            // text area taller.
            var large = measure(string.Join(" ", Enumerable.Repeat("A much longer line of message text", 40)));
            var empty = measure("");

            Assert.True(large.Item1.Width > small.Item1.Width);
            Assert.True(large.Item2.Height > small.Item2.Height);
            // For each size, the text must fit the window width and the buttons must sit below the
            // text.
            Assert.True(large.Item2.Right <= large.Item1.Width && large.Item3 > large.Item2.Bottom);
            Assert.True(small.Item2.Right <= small.Item1.Width && small.Item3 > small.Item2.Bottom);

            // An empty text gets a zero-width text area, so the dialog is shorter than for a
            // one-line text.
            Assert.Equal(0, empty.Item2.Width);
            Assert.True(empty.Item1.Height < small.Item1.Height);
        }
        #endregion
        #region SkinMain, SkinButton
        [Fact]
        public void SkinMainTakesThePicturesShapeFadesInAndMovesWithALeftDrag()
        {
            var picture = Solid(new Size(200, 150), Color.Red);
            using (Graphics g = Graphics.FromImage(picture))
                g.FillRectangle(Brushes.Magenta, 0, 0, 40, 40);
            var m = new SkinMain { SkinBack = picture, SkinTrankColor = Color.Magenta, Size = new Size(200, 150) };
            m.StartPosition = FormStartPosition.Manual;
            m.Location = new Point(300, 300);
            // Made a while before it is shown, the form still fades in from the show.
            Pump(100);
            m.Show();
            try
            {
                // Right after Show the form is fully transparent. After 600 ms of pumping it is
                // fully opaque.
                Assert.Equal(0, m.Opacity);
                Pump(600);
                Assert.Equal(1, m.Opacity);

                // The point (10,10) lies in the magenta square and (100,100) in the red area.
                Assert.False(m.Region.IsVisible(10, 10));
                Assert.True(m.Region.IsVisible(100, 100));
                // The picture is drawn by a second form, skin, which owns this one and keeps the
                // same bounds.
                Assert.Same(m.skin, m.Owner);
                Assert.Equal(m.Bounds, m.skin.Bounds);

                Point from = m.PointToScreen(new Point(100, 100));
                XdoPumping(Drag(from, new Point(from.X + 50, from.Y + 30)));
                // Dragging from the red area adds (50,30) to (300,300). skin follows the move.
                Assert.Equal(new Point(350, 330), m.Location);
                Assert.Equal(m.Bounds, m.skin.Bounds);

                // Clearing SkinBack also clears the owner form's background image.
                m.SkinBack = null;
                Assert.Null(m.skin.BackgroundImage);
            }
            finally
            {
                m.Dispose();
                // skin is a separate form, so it is disposed explicitly.
                m.skin.Dispose();
            }
        }

        [Fact]
        public void SkinMainShowsWithoutAPicture()
        {
            var m = new SkinMain { Size = new Size(200, 150) };
            m.StartPosition = FormStartPosition.Manual;
            m.Location = new Point(300, 300);
            m.Show();
            try
            {
                Pump(600);
                // Without a picture, skin is still shown, and setting a transparency colour does
                // not give it a background image.
                Assert.True(m.skin.Visible);
                Assert.Equal(1, m.Opacity);
                m.SkinTrankColor = Color.Magenta;
                Assert.Null(m.skin.BackgroundImage);
            }
            finally
            {
                m.Dispose();
                // The null check lets cleanup run even if skin was never created.
                if (m.skin != null)
                    m.skin.Dispose();
            }
        }

        [Fact]
        public void SkinButtonDrawsItsStateImageAndWithoutOneItsColourFill()
        {
            using (var f = Show(new Form { Size = new Size(200, 100) }, new Point(50, 50)))
            {
                // The Img draw style with square corners lets the state images fill the whole
                // button, so the middle pixel shows which image is drawn.
                var b = new SkinButton { DrawType = DrawStyle.Img, RoundStyle = RoundStyle.None, BaseColor = Color.Blue, Bounds = new Rectangle(10, 10, 80, 30) };
                b.NormlBack = Solid(b.Size, Color.Red);
                b.MouseBack = Solid(b.Size, Color.Lime);
                f.Controls.Add(b);
                // (40,15) is the centre of the 80×30 button, in the button's own coordinates.
                Point mid = new Point(40, 15);
                Func<Color> pixel = () => { using (Bitmap shot = Snap(b)) return shot.GetPixel(mid.X, mid.Y); };
                Assert.Equal(Color.Red.ToArgb(), pixel().ToArgb());

                Call(b, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(ControlState.Hover, b.ControlState);
                Assert.Equal(Color.Lime.ToArgb(), pixel().ToArgb());

                Call(b, "OnMouseDown", Mouse(MouseButtons.Left, mid));
                Assert.Equal(ControlState.Pressed, b.ControlState);
                // With no images, the pressed button falls back to a fill derived from BaseColor,
                // so blue must clearly dominate red and green.
                b.NormlBack = b.MouseBack = null;
                Color fill = pixel();
                Assert.True(fill.B > fill.R + 60 && fill.B > fill.G + 60, fill.ToString());

                // Releasing the button while the pointer is still over it returns to Hover. Only
                // leaving returns it to Normal.
                Call(b, "OnMouseUp", Mouse(MouseButtons.Left, mid));
                Assert.Equal(ControlState.Hover, b.ControlState);
                Call(b, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(ControlState.Normal, b.ControlState);
            }
        }
        #endregion
    }
}
