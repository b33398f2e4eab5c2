/*
 * Ends a screen capture and supplies its helpers: copying the primary screen into a bitmap,
 * finding the deepest window under the cursor to set the selection, placing the toolbar panels
 * beside the selection, merging the drawing layer into the captured image, and writing the image
 * to a file. The button handlers report their outcome through DialogResult and then close the
 * form, so the caller reads the result from ShowDialog. SourceImage and layerImage are shared
 * across these methods: AddOverlayedCapture paints the layer onto SourceImage and appends a clone
 * to CapturedImages.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Filter indices are 1-based in the order bmp, gif, jpg, png, so index 2 preselects gif.
        /// If the dialog is cancelled, the form stays open; it closes with OK only after a file has
        /// been written.
        /// </summary>
        private void SaveCapturedImage(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "bmp files(*.bmp)|*.bmp|gif files(*.gif)|*.gif|jpeg files (*.jpg)|*.jpg|png files (*.png)|*.png";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.FileName = this.BuildTimestampFileName();
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            switch (saveFileDialog.FilterIndex)
            {
                case 1:
                {
                    // BMP is written from a 24bpp clone, which has no alpha channel. The clone is
                    // disposed once saved, and SourceImage itself is left unchanged.
                    using (Bitmap bitmap = this.SourceImage.Clone(new Rectangle(0, 0, this.SourceImage.Width, this.SourceImage.Height), PixelFormat.Format24bppRgb))
                    {
                        bitmap.Save(saveFileDialog.FileName, ImageFormat.Bmp);
                    }
                    break;
                }
                case 2:
                {
                    this.SourceImage.Save(saveFileDialog.FileName, ImageFormat.Gif);
                    break;
                }
                case 3:
                {
                    this.SourceImage.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                    break;
                }
                case 4:
                {
                    this.SourceImage.Save(saveFileDialog.FileName, ImageFormat.Png);
                    break;
                }
                default:
                {
                    // An unexpected filter index writes nothing and leaves the form open.
                    return;
                }
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Closes with OK even when nothing was captured; layerImage is disposed only when
        /// SourceImage is non-null.
        /// </summary>
        private void CompleteCapture(object sender, EventArgs e)
        {
            if (this.SourceImage != null)
            {
                // The selected image stays for the caller in BmpLayerCurrent; only the preview
                // overlay is freed.
                if (this.layerImage != null)
                {
                    this.layerImage.Dispose();
                }
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void OpenPreviewWindow(object sender, EventArgs e)
        {
            // The preview window gets a clone rather than SourceImage itself. The result is
            // Cancel, so the caller does not treat this as a completed capture.
            new FrmOut(this.SourceImage.Clone() as Bitmap).Show();
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Takes the same steps as CompleteCapture.
        /// </summary>
        private void ProcessCapture(object sender, EventArgs e)
        {
            if (this.SourceImage != null)
            {
                if (this.layerImage != null)
                {
                    this.layerImage.Dispose();
                }
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void UpdateShadowPosition(object sender, EventArgs e)
        {
            // The shadow follows the cursor only while ContainsMouse returns false.
            if (!this.ContainsMouse())
            {
                this.ShadowController.SetMousePoint(Cursor.Position.X, Cursor.Position.Y);
            }
        }

        private void FindWindowUnderCursor()
        {
            CCWin.Win32.NativeMethods.Point mousePosition = new CCWin.Win32.NativeMethods.Point();
            mousePosition.x = Cursor.Position.X;
            mousePosition.y = Cursor.Position.Y;
            // Flag 3 makes the search skip invisible and disabled windows. Screen coordinates are
            // used here because the search starts from the desktop window.
            IntPtr parent = CCWin.Win32.NativeMethods.ChildWindowFromPointEx(CCWin.Win32.NativeMethods.GetDesktopWindow(), mousePosition, 3u);
            if (parent == IntPtr.Zero)
            {
                return;
            }
            IntPtr child = parent;
            while (true)
            {
                // ChildWindowFromPointEx expects a point in the parent's client coordinates, so
                // the point is converted on each pass; ScreenToClient overwrites it, which is why
                // it is reset from the cursor at the end of the loop.
                CCWin.Win32.NativeMethods.ScreenToClient(child, ref mousePosition);
                child = CCWin.Win32.NativeMethods.ChildWindowFromPointEx(parent, mousePosition, 1u);
                // The call returns the parent itself when no child contains the point. That ends
                // the descent, and parent then holds the deepest window found.
                if (child == IntPtr.Zero || child == parent)
                {
                    break;
                }
                parent = child;
                mousePosition.x = Cursor.Position.X;
                mousePosition.y = Cursor.Position.Y;
            }
            CCWin.Win32.Struct.RECT rect = new CCWin.Win32.Struct.RECT();
            CCWin.Win32.NativeMethods.GetWindowRect(parent, ref rect);
            // RECT holds edges, so the size comes from subtraction: Left 100 and Right 400 give a
            // width of 300.
            this.ShadowController.Bounds = new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// The whole primary screen is copied, whatever the name suggests. The caller owns the
        /// returned bitmap.
        /// </summary>
        private static Bitmap CaptureScreenRegion(bool refresh, bool withOverlay)
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Bitmap bitmap = new Bitmap(bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (refresh)
            {
                // Pumps pending messages so that queued repaints reach the screen before it is
                // copied.
                Application.DoEvents();
            }
            Graphics graphic = Graphics.FromImage(bitmap);
            try
            {
                graphic.SmoothingMode = SmoothingMode.HighQuality;
                graphic.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
                if (!withOverlay)
                {
                    // The finally block still disposes the Graphics on this early return.
                    return bitmap;
                }
                Image clipboardImage = FrmCapture.GetClipboardImage();
                try
                {
                    if (clipboardImage != null)
                    {
                        // A black fill with alpha 150 of 255 leaves about 41% of the screenshot
                        // showing.
                        using (Brush brush = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                        {
                            graphic.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                            // Shifting right by one halves the spare space to centre the image: a
                            // screen 1920 wide and an image 800 wide give x = 560.
                            graphic.DrawImage(clipboardImage, (bitmap.Width - clipboardImage.Width) >> 1, (bitmap.Height - clipboardImage.Height) >> 1, clipboardImage.Width, clipboardImage.Height);
                        }
                    }
                }
                finally
                {
                    if (clipboardImage != null)
                    {
                        clipboardImage.Dispose();
                    }
                }
            }
            finally
            {
                if (graphic != null)
                {
                    graphic.Dispose();
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Paints the current cursor directly onto the screen through a Graphics created from a
        /// null window handle. Returns the area the cursor covers, or Rectangle.Empty when
        /// GetCursorInfo reports no cursor handle.
        /// </summary>
        public static Rectangle DrawCurToScreen()
        {
            Rectangle empty;
            Graphics graphic = Graphics.FromHwnd(IntPtr.Zero);
            try
            {
                graphic.SmoothingMode = SmoothingMode.HighQuality;
                CCWin.Win32.NativeMethods.PCURSORINFO pcursorinfo = new CCWin.Win32.NativeMethods.PCURSORINFO();
                pcursorinfo.cbSize = Marshal.SizeOf(typeof(CCWin.Win32.NativeMethods.PCURSORINFO));
                CCWin.Win32.NativeMethods.GetCursorInfo(out pcursorinfo);
                if (pcursorinfo.hCursor != IntPtr.Zero)
                {
                    Cursor cursor = new Cursor(pcursorinfo.hCursor);
                    // The hotspot is subtracted so the image sits under the pointer tip: a cursor
                    // at (500,300) with hotspot (1,1) gives a top-left corner of (499,299).
                    Rectangle rectangle = new Rectangle(new Point(Cursor.Position.X - cursor.HotSpot.X, Cursor.Position.Y - cursor.HotSpot.Y), cursor.Size);
                    graphic.CopyFromScreen(0, 0, 0, 0, Screen.PrimaryScreen.Bounds.Size);
                    cursor.Draw(graphic, rectangle);
                    return rectangle;
                }
                empty = Rectangle.Empty;
            }
            finally
            {
                if (graphic != null)
                {
                    graphic.Dispose();
                }
            }
            return empty;
        }

        /// <summary>
        /// Puts HeaderPanel below the selection, or above it when there is no room below, and keeps
        /// it inside the form on the right. canvasPanel is placed on whichever side of the header
        /// faces away from the selection.
        /// </summary>
        private void LayoutControls()
        {
            int x = this.ShadowController.SelectedRectangle.Left;
            int y = this.ShadowController.SelectedRectangle.Bottom + 5;
            // menuHeight is the extra room canvasPanel needs, counted only while the panel is
            // visible.
            int menuHeight = this.canvasPanel.Visible ? this.canvasPanel.Height + 2 : 0;
            if (y + this.HeaderPanel.Height + menuHeight >= base.Height)
            {
                y = this.ShadowController.SelectedRectangle.Top - this.HeaderPanel.Height - 10 - this.ShadowController.Padding.Top;
            }
            // If there is still no room above, the toolbar moves inside the selection near its top
            // edge. It is pushed further down by the padding when the selection touches the top of
            // the form.
            if (y - menuHeight <= 0)
            {
                if (this.ShadowController.SelectedRectangle.Top - 5 - this.ShadowController.Padding.Top < 0)
                {
                    y = this.ShadowController.SelectedRectangle.Top + 10 + this.ShadowController.Padding.Top;
                }
                else
                {
                    y = this.ShadowController.SelectedRectangle.Top + 5;
                }
            }
            // With a form width of 1920, a header width of 300 and a selection left of 1700, x
            // becomes 1615.
            if (x + this.HeaderPanel.Width >= base.Width)
            {
                x = base.Width - this.HeaderPanel.Width - 5;
            }
            this.HeaderPanel.Left = x;
            this.canvasPanel.Left = x;
            this.HeaderPanel.Top = y;
            // When the header sits above the selection's top, the canvas panel goes above the
            // header; otherwise it sits 2 pixels below the header.
            this.canvasPanel.Top = this.ShadowController.SelectedRectangle.Top > y ? y - menuHeight : this.HeaderPanel.Bottom + 2;
        }

        private bool IsAnyAnchorActive()
        {
            // True while the pointer is over any of the five anchor buttons, according to their
            // IsOnTheBtn flags.
            return this.TopRightAnchor.IsOnTheBtn || this.TopLeftAnchor.IsOnTheBtn || this.BottomLeftAnchor.IsOnTheBtn || this.BottomRightAnchor.IsOnTheBtn || this.CenterAnchor.IsOnTheBtn;
        }

        private void HideAnchorButtons()
        {
            this.CenterAnchor.Visible = false;
            this.BottomRightAnchor.Visible = false;
            this.BottomLeftAnchor.Visible = false;
            this.TopLeftAnchor.Visible = false;
            this.TopRightAnchor.Visible = false;
        }

        private void AddOverlayedCapture()
        {
            // Does nothing once the form has been disposed.
            if (base.IsDisposed)
            {
                return;
            }
            Graphics graphic = Graphics.FromImage(this.SourceImage);
            try
            {
                graphic.SmoothingMode = SmoothingMode.HighQuality;
                // The layer is drawn at the origin at its own size, so it lines up with
                // SourceImage only when both share the same coordinate space.
                graphic.DrawImage(this.layerImage, 0, 0);
            }
            finally
            {
                if (graphic != null)
                {
                    graphic.Dispose();
                }
            }
            // A clone is stored, so later drawing on SourceImage does not change earlier entries.
            this.CapturedImages.Add(this.SourceImage.Clone() as Bitmap);
        }

        private string BuildTimestampFileName()
        {
            DateTime now = DateTime.Now;
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            // Joins the short date and the long time after removing the current culture's date and
            // time separators. Other characters in those formats, such as spaces or AM/PM
            // designators, remain.
            return now.Date.ToShortDateString().Replace(format.DateSeparator, "") + now.ToLongTimeString().Replace(format.TimeSeparator, "");
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's component container is released only on an explicit dispose; the base
            // Form then releases the rest.
            if (disposing && this.Components != null)
            {
                this.Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
