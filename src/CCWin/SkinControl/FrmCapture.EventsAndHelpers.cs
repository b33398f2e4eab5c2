/*
 * Holds the capture form's small event handlers and a set of static wrappers that take plain
 * object arguments, cast them to WinForms, drawing or capture types, and read a property, set one,
 * attach a handler or make one call. The closing handlers release the mouse hook and the bitmaps.
 * The paint handlers outline the header and canvas panels. The copy and cancel paths set
 * DialogResult before Close, so the caller sees the result when the dialog returns. The wrappers
 * share no state; each acts only on the object it is handed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using System.Drawing.Drawing2D;
namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
		/// <summary>
		/// Calls UnloadMouseHook on the form's mouseHook first, then DisposeBitmaps, so the hook is
		/// let go before the images are freed.
		/// </summary>
		private void OnFormClosingStopHook(object sender, FormClosingEventArgs e)
		{
			UnloadMouseHook(mouseHook);
			DisposeBitmaps();
		}
		private void OnLoadSetDefaultCursor(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// Has the same body as OnFormClosingStopHook, so attaching both to FormClosing runs the
		/// unload and dispose steps twice.
		/// </summary>
		private void OnFormClosingReleaseHook(object sender, FormClosingEventArgs e)
		{
			UnloadMouseHook(mouseHook);
			DisposeBitmaps();
		}
		private void OnShownSetDefaultCursor(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
		}
		private void PaintHeaderPanelBorder(object sender, PaintEventArgs e)
		{
			// The width and height are cut by one because a one-pixel pen draws across width+1
			// pixels; a 200x30 panel gets an outline from 0 to 199 and 0 to 29, so the right and
			// bottom edges stay visible.
			e.Graphics.DrawRectangle((Pen)GetSteelBluePen(), 0, 0, HeaderPanel.Width - 1, HeaderPanel.Height - 1);
		}
		private void PaintCanvasPanelBorder(object sender, PaintEventArgs e)
		{
			// Uses the same minus-one rule as the header outline, measured on canvasPanel's own
			// size.
			e.Graphics.DrawRectangle((Pen)GetSteelBluePen(), 0, 0, canvasPanel.Width - 1, canvasPanel.Height - 1);
		}
		private void CancelDialog(object sender, EventArgs e)
		{
			// DialogResult is set before Close so that ShowDialog returns Cancel, not whatever
			// value was there before.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void OnColorChangedUpdateText(object sender, ColorChangedEventArgs e)
		{
			// Only the caption text colour follows the picker; the colour itself is not stored
			// here.
			captionBox.ForeColor = e.Color;
		}
		private void DisableControl()
		{
			Enabled = false;
		}
		private void AbortDialog()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		/// <summary>
		/// Draws the selection surface at once.
		/// </summary>
		private void UpdateCaptureView()
		{
			ShadowController.Refresh();
		}
		/// <summary>
		/// Whether the cursor is inside the current selection. Once the capture has closed, the
		/// selection control is disposed and this answers true, so the refresh tick does nothing.
		/// </summary>
		private bool ContainsMouse()
		{
			// IsDisposed is checked first so the later calls never touch a disposed control.
			// PointToClient turns the screen cursor position into the selection control's
			// coordinates, the same space as SelectedRectangle: with the control at (100,50) and
			// the cursor at (130,70), the point tested is (30,20).
			return ShadowController.IsDisposed || ShadowController.SelectedRectangle.Contains(ShadowController.PointToClient(Cursor.Position));
		}
		/// <summary>
		/// The clipboard's image, shown over the dimmed screen in clipboard mode; null when the
		/// clipboard holds none.
		/// </summary>
		private static Image GetClipboardImage()
		{
			// The ContainsImage test makes null the explicit answer when there is no image data,
			// rather than leaving it to GetImage.
			return Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
		}
		/// <summary>
		/// Puts the selected image on the clipboard and ends the capture with OK.
		/// </summary>
		private void CopyButton_Click(object sender, EventArgs e)
		{
			// Clipboard.SetImage throws on a null image, so this path expects SourceImage to be
			// set before the button can be clicked.
			Clipboard.SetImage(SourceImage);
			DialogResult = DialogResult.OK;
			Close();
		}
        /// <summary>
        /// Each wrapper below casts its object argument to the type named in its body. A wrong type
        /// throws InvalidCastException, and a null argument passes the cast and then fails on
        /// member access.
        /// </summary>
        internal static void SetFormBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }
        internal static void SetFormLocation(object form, Point location)
        {
            ((Form)form).Location = location;
        }
        internal static object GetPrimaryScreen()
        {
            // Returns the primary screen only, so bounds read through GetScreenBounds cover that
            // monitor alone and not the whole desktop.
            return Screen.PrimaryScreen;
        }
        internal static Rectangle GetScreenBounds(object screen)
        {
            return ((Screen)screen).Bounds;
        }
        internal static void SetFormSize(object form, Size size)
        {
            ((Form)form).Size = size;
        }
        internal static void SetFormTopMost(object form, bool value)
        {
            ((Form)form).TopMost = value;
        }
        internal static void SetFormShowInTaskbar(object form, bool value)
        {
            ((Form)form).ShowInTaskbar = value;
        }
        /// <summary>
        /// Uses += so repeat calls stack the handler, and it then runs once per registration.
        /// </summary>
        internal static void AddFormClosingHandler(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }
        internal static void AddControlMouseLeaveHandler(object control, object handler)
        {
            ((Control)control).MouseLeave += (EventHandler)handler;
        }
        /// <summary>
        /// Constant predicates that return a fixed answer whenever a bool-returning method is
        /// needed.
        /// </summary>
        internal static bool AlwaysTrue() { return true; }
        internal static bool AlwaysFalse() { return false; }
        internal static void DisposeImage(object image) { ((Image)image).Dispose(); }
        internal static void ClearBitmapList(object list) { ((List<Bitmap>)list).Clear(); }
        internal static void DisposeCanvas(object canvas) { ((CanvasPanel)canvas).Dispose(); }
        /// <summary>
        /// Forces a full garbage collection right away instead of waiting for the runtime to choose
        /// the moment.
        /// </summary>
        internal static void CollectGarbage() { GC.Collect(); }
        internal static bool GetCanvasShowInfo(object canvas) { return ((CanvasPanel)canvas).IsShowInfo; }
        internal static void SetCanvasShowInfo(object canvas, bool value) { ((CanvasPanel)canvas).IsShowInfo = value; }
        internal static Color GetCanvasDotColor(object canvas) { return ((CanvasPanel)canvas).DotColor; }
        internal static void SetCanvasDotColor(object canvas, Color color) { ((CanvasPanel)canvas).DotColor = color; }
        internal static Color GetCanvasLineColor(object canvas) { return ((CanvasPanel)canvas).LineColor; }
        internal static void SetCanvasLineColor(object canvas, Color color) { ((CanvasPanel)canvas).LineColor = color; }
        internal static Size GetCanvasMagnifySize(object canvas) { return ((CanvasPanel)canvas).MagnifySize; }
        internal static void SetCanvasMagnifySize(object canvas, Size size) { ((CanvasPanel)canvas).MagnifySize = size; }
        internal static int GetCanvasMagnifyTimes(object canvas) { return ((CanvasPanel)canvas).MagnifyTimes; }
        internal static void SetCanvasMagnifyTimes(object canvas, int times) { ((CanvasPanel)canvas).MagnifyTimes = times; }
        internal static void SetControlVisible(object control, bool value) { ((Control)control).Visible = value; }
        internal static Color GetWhiteColor() { return Color.White; }
        internal static void SetControlBackColor(object control, Color color) { ((Control)control).BackColor = color; }
        internal static int GetControlBottom(object control) { return ((Control)control).Bottom; }
        internal static void SetControlHeight(object control, int height) { ((Control)control).Height = height; }
        internal static int GetControlRight(object control) { return ((Control)control).Right; }
        internal static void SetControlWidth(object control, int width) { ((Control)control).Width = width; }
        internal static int GetControlHeight(object control) { return ((Control)control).Height; }
        internal static void AddControlPaintHandler(object control, object handler) { ((Control)control).Paint += (PaintEventHandler)handler; }
        internal static void AddControlClickHandler(object control, object handler) { ((Control)control).Click += (EventHandler)handler; }
        internal static void SetTextBoxBorderStyle(object textBox, BorderStyle style) { ((TextBoxBase)textBox).BorderStyle = style; }
        internal static Color GetRedColor() { return Color.Red; }
        internal static void SetControlForeColor(object control, Color color) { ((Control)control).ForeColor = color; }
        internal static void RegisterColorListener(object colorBox, object handler) { ((ColorBoxControls.ColorBoxControl)colorBox).ColorChanged += (ColorBoxControls.ColorBoxControl.ColorChangedHandler)handler; }
        /// <summary>
        /// Passes both flags straight to CaptureScreenRegion and returns its result typed as
        /// object.
        /// </summary>
        internal static object CaptureScreenImage(bool refresh, bool withOverlay) { return CaptureScreenRegion(refresh, withOverlay); }
        internal static void SetBackgroundImage(object canvas, object image) { ((CanvasPanel)canvas).BaseImage = (Image)image; }
        /// <summary>
        /// Returns whatever SetHook reports, so a caller can test whether installing the hook
        /// worked.
        /// </summary>
        internal static bool InstallHook(object hook) { return ((MouseHook)hook).SetHook(); }
        internal static void AddMouseHookHandler(object hook, object handler) { ((MouseHook)hook).MHookEvent += (MouseHook.MHookEventHandler)handler; }
        internal static void SetCanvasEnabled(object canvas, bool value) { ((CanvasPanel)canvas).Enabled = value; }
        /// <summary>
        /// BeginInvoke queues the delegate on the control's UI thread and returns at once; the
        /// returned IAsyncResult comes back typed as object.
        /// </summary>
        internal static object BeginInvokeDelegate(object control, object method) { return ((Control)control).BeginInvoke((Delegate)method); }
        /// <summary>
        /// A WinForms Timer rejects an interval of zero or less with ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetTimerInterval(object timer, int interval) { ((Timer)timer).Interval = interval; }
        internal static void SetTimerEnabled(object timer, bool value) { ((Timer)timer).Enabled = value; }
        internal static bool GetControlEnabled(object control) { return ((Control)control).Enabled; }
        internal static Point GetMousePosition() { return Control.MousePosition; }
        internal static void SetCanvasMousePoint(object canvas, int x, int y) { ((CanvasPanel)canvas).SetMousePoint(x, y); }
        /// <summary>
        /// Reads the button state from the hook's own event args, which are distinct from WinForms
        /// MouseEventArgs.
        /// </summary>
        internal static ButtonStatus GetMouseButton(object args) { return ((MHookEventArgs)args).MButton; }
        internal static void SetControlEnabled(object control, bool value) { ((Control)control).Enabled = value; }
        internal static bool GetCanvasIsDrawn(object canvas) { return ((CanvasPanel)canvas).IsDrawn; }
        internal static bool IsButtonSelected(object button) { return ((SkinButton2)button).IsSelected; }
        internal static bool GetControlVisible(object control) { return ((Control)control).Visible; }
        internal static void SetCanvasCanReset(object canvas, bool value) { ((CanvasPanel)canvas).CanReset = value; }
        internal static int GetBitmapCount(object list) { return ((List<Bitmap>)list).Count; }
        internal static object GetControlCursor(object control) { return ((Control)control).Cursor; }
        internal static object GetSizeAllCursor() { return Cursors.SizeAll; }
        /// <summary>
        /// Compares with Cursor's != operator after casting both sides, so two Cursor objects the
        /// operator judges equal count as the same.
        /// </summary>
        internal static bool CursorsDiffer(object first, object second) { return (Cursor)first != (Cursor)second; }
        internal static object GetDefaultCursor() { return Cursors.Default; }
        internal static MouseButtons GetMouseButtons(object args) { return ((MouseEventArgs)args).Button; }
        internal static Rectangle GetCanvasSelectedRectangle(object canvas) { return ((CanvasPanel)canvas).SelectedRectangle; }
        internal static Point GetMouseLocation(object args) { return ((MouseEventArgs)args).Location; }
        internal static void SetControlLocation(object control, Point location) { ((Control)control).Location = location; }
        internal static bool FocusControl(object control) { return ((Control)control).Focus(); }
        /// <summary>
        /// Cursor.Clip takes screen coordinates and keeps the pointer inside that rectangle for the
        /// whole desktop, not just this form.
        /// </summary>
        internal static void SetCursorClip(Rectangle bounds) { Cursor.Clip = bounds; }
        internal static object GetCrossCursor() { return Cursors.Cross; }
        internal static void SetControlCursor(object control, object cursor) { ((Control)control).Cursor = (Cursor)cursor; }
        internal static bool IsCanvasResizing(object canvas) { return ((CanvasPanel)canvas).IsResizing; }
        /// <summary>
        /// The Graphics returned draws onto the given image and belongs to the caller, who must
        /// dispose it. Images with an indexed pixel format make FromImage throw.
        /// </summary>
        internal static object CreateGraphics(object image) { return Graphics.FromImage((Image)image); }
        internal static Color GetColorValue(object colorBox) { return ((ColorBoxControls.ColorBoxControl)colorBox).GetSelectedColor(); }
        internal static void SetSmoothingMode(object graphics, SmoothingMode mode) { ((Graphics)graphics).SmoothingMode = mode; }
        internal static int GetMouseX(object args) { return ((MouseEventArgs)args).X; }
        internal static int GetMouseY(object args) { return ((MouseEventArgs)args).Y; }
        internal static Color GetTransparentColor() { return Color.Transparent; }
        /// <summary>
        /// Clearing with Color.Transparent only leaves see-through pixels when the image has an
        /// alpha channel.
        /// </summary>
        internal static void ClearGraphics(object graphics, Color color) { ((Graphics)graphics).Clear(color); }
        /// <summary>
        /// Math.Abs throws OverflowException for int.MinValue, since its positive value does not
        /// fit in an int.
        /// </summary>
        internal static int GetAbsoluteValue(int value) { return Math.Abs(value); }
        internal static void DrawRectangleOn(object graphics, object pen, int x, int y, int width, int height) { ((Graphics)graphics).DrawRectangle((Pen)pen, x, y, width, height); }
        internal static void InvalidateControl(object control) { ((Control)control).Invalidate(); }
        /// <summary>
        /// Returns the shared stock red pen, which must not be disposed or changed.
        /// </summary>
        internal static object GetRedPen() { return Pens.Red; }
        internal static void DrawLineOn(object graphics, object pen, int x1, int y1, int x2, int y2) { ((Graphics)graphics).DrawLine((Pen)pen, x1, y1, x2, y2); }
        internal static void DrawEllipseOn(object graphics, object pen, int x, int y, int width, int height) { ((Graphics)graphics).DrawEllipse((Pen)pen, x, y, width, height); }
        /// <summary>
        /// Stock pens such as the one from GetRedPen cannot be changed, so setting the cap on one
        /// throws ArgumentException; only pens the caller created can take a cap.
        /// </summary>
        internal static void SetPenEndCap(object pen, object cap) { ((Pen)pen).CustomEndCap = (CustomLineCap)cap; }
        /// <summary>
        /// These three work together for offset arithmetic: Point (10,20) becomes Size (10,20),
        /// Size (10,20) minus Size (3,5) is (7,15), and that turns back into Point (7,15).
        /// </summary>
        internal static Size PointToSize(Point point) { return (Size)point; }
        internal static Size SubtractSizes(Size first, Size second) { return first - second; }
        internal static Point SizeToPoint(Size size) { return (Point)size; }
        /// <summary>
        /// The Point overload draws the same line as DrawLineOn, with its endpoints given as points
        /// instead of four integers.
        /// </summary>
        internal static void DrawLineBetween(object graphics, object pen, Point start, Point end) { ((Graphics)graphics).DrawLine((Pen)pen, start, end); }
    }
}
