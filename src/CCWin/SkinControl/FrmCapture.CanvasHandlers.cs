/*
 * Handles the mouse, paint and caption events of the annotation canvas that lies over a
 * screen-capture selection. While the user drags, the current shape is drawn into the transparent
 * layerImage, whose coordinates are relative to the selection's top-left corner. Mouse-up fixes
 * the selection into SourceImage, creates the layer and passes finished shapes to
 * AddOverlayedCapture. Paint draws the newest CapturedImages entry and then the layer above it.
 * Caption text is drawn straight onto SourceImage, and undo removes the newest CapturedImages
 * entry or, when there is none, ends the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    /// <summary> 
    /// 表示窗体截取工具 
    /// </summary> 
    public partial class FrmCapture : Form
    {
        private void HandleCanvasMouseMove(object sender, MouseEventArgs e)
        {
            // endPoint keeps the latest pointer position, and the arrow branch reads it instead of
            // e.Location.
            endPoint = e.Location;
            Rectangle selection = ShadowController.SelectedRectangle;
            // Outside the selection the cursor is the default; inside it, a cross appears only
            // when a tool is active and a selection exists, and otherwise the cursor is left as it
            // was.
            if (!selection.Contains(e.Location))
                this.Cursor = Cursors.Default;
            else if (IsAnyAnchorActive() && ShadowController.IsDrawn)
                this.Cursor = Cursors.Cross;

            if (ShadowController.IsResizing && HeaderPanel.Visible)
                LayoutControls();

            // Drawing needs a drag in progress and a layer, which mouse-up creates once a
            // selection exists.
            if (!isDragging || layerImage == null)
                return;

            using (Graphics g = Graphics.FromImage(layerImage))
            {
                // The width is 1 by default, 3 with closeButton and 5 with pinButton; pinButton is
                // tested last, so it wins when both are selected.
                int penWidth = 1;
                if (closeButton.IsSelected)
                    penWidth = 3;
                if (pinButton.IsSelected)
                    penWidth = 5;
                Pen pen = new Pen(lineStyle.SelectedColor, penWidth);
                g.SmoothingMode = SmoothingMode.HighQuality;
                // Screen points are shifted by the selection origin; for example, a selection at
                // (100,50) and a pointer at (130,80) give layer point (30,30).
                Rectangle area = ShadowController.SelectedRectangle;

                if (TopRightAnchor.IsSelected)
                {
                    // This normalises the rectangle so a drag in any direction works: start
                    // (10,10) and pointer (4,20) give left 4, top 10, width 6 and height 10.
                    int left = e.X - startPoint.X > 0 ? startPoint.X : e.X;
                    int top = e.Y - startPoint.Y > 0 ? startPoint.Y : e.Y;
                    // The layer is cleared on each move, so only the current rubber-band shape is
                    // visible.
                    g.Clear(Color.Transparent);
                    g.DrawRectangle(pen, left - area.Left, top - area.Top,
                        Math.Abs(e.X - startPoint.X), Math.Abs(e.Y - startPoint.Y));
                    ShadowController.Invalidate();
                }
                if (TopLeftAnchor.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    g.DrawEllipse(pen, startPoint.X - area.Left, startPoint.Y - area.Top,
                        e.X - startPoint.X, e.Y - startPoint.Y);
                    ShadowController.Invalidate();
                }
                if (BottomLeftAnchor.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    // Adds a filled 5 by 5 arrowhead at the end of the line.
                    AdjustableArrowCap arrowCap = new AdjustableArrowCap(5f, 5f, true);
                    pen.CustomEndCap = arrowCap;
                    g.DrawLine(pen,
                        new Point(startPoint.X - area.Left, startPoint.Y - area.Top),
                        new Point(endPoint.X - area.Left, endPoint.Y - area.Top));
                    ShadowController.Invalidate();
                }
                if (BottomRightAnchor.IsSelected)
                {
                    // Freehand mode never clears the layer, so segments build up; moving
                    // startPoint to the pointer makes the next segment start here.
                    Point lastPoint = new Point(startPoint.X - area.Left, startPoint.Y - area.Top);
                    pen.LineJoin = LineJoin.Round;
                    g.DrawLine(pen, lastPoint, new Point(e.X - area.Left, e.Y - area.Top));
                    startPoint = e.Location;
                    ShadowController.Invalidate();
                }
                pen.Dispose();
            }
        }

        private void HandleCanvasMouseUp(object sender, MouseEventArgs e)
        {
            if (this.Capture)
                return;

            // A right click cancels everything: it clears the selection, the stored captures and
            // both bitmaps, and hides the panels.
            if (e.Button == MouseButtons.Right)
            {
                this.Capture = false;
                ShadowController.ClearSelection();
                ShadowController.CanReset = true;
                ShadowController.ShowHandles = false;
                CapturedImages.Clear();
                SourceImage = null;
                layerImage = null;
                HideAnchorButtons();
                HeaderPanel.Visible = false;
                canvasPanel.Visible = false;
            }

            if (ShadowController.IsDrawn)
            {
                // The header's visibility stops this one-time setup from running again: it takes
                // the SourceImage snapshot and creates a transparent layer of the same size.
                if (!HeaderPanel.Visible)
                {
                    LayoutControls();
                    HeaderPanel.Visible = true;
                    SourceImage = (Bitmap)ShadowController.GetResultImage();
                    layerImage = new Bitmap(SourceImage.Width, SourceImage.Height);
                }
            }
            else
            {
                this.Capture = false;
                ShadowController.ShowHandles = false;
            }

            // A cursor other than the default, with a pointer that has moved since startPoint,
            // means the selection changed, so the old snapshot is disposed and taken again.
            if (ShadowController.Cursor != Cursors.Default && startPoint != e.Location)
            {
                SourceImage.Dispose();
                SourceImage = (Bitmap)ShadowController.GetResultImage();
            }

            if (!isDragging)
                return;

            Cursor.Clip = Rectangle.Empty;
            isDragging = false;
            // A click without movement records nothing, except in freehand mode, where startPoint
            // follows the pointer and so equals e.Location even after a real stroke.
            if (e.Location == startPoint && !BottomRightAnchor.IsSelected)
                return;
            AddOverlayedCapture();
        }

        private void OnCanvasPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The newest capture is the baseline, and the layer in progress is painted over it at
            // the same origin.
            if (CapturedImages.Count > 0)
                g.DrawImage(CapturedImages[CapturedImages.Count - 1], ShadowController.SelectedRectangle.Location);
            if (layerImage != null)
                g.DrawImage(layerImage, ShadowController.SelectedRectangle.Location);
        }

        private void AdjustCaptionSize(object sender, EventArgs e)
        {
            Size size = TextRenderer.MeasureText(captionBox.Text, captionBox.Font);
            // Empty text measures as an empty size, so the box falls back to a width of 50 and one
            // line of height and stays visible.
            captionBox.Size = size.IsEmpty ? new Size(50, captionBox.Font.Height) : size;
        }

        private void CommitCaptionText(object sender, CancelEventArgs e)
        {
            captionBox.Visible = false;
            // Text made only of whitespace is thrown away.
            if (string.IsNullOrEmpty(captionBox.Text.Trim()))
            {
                captionBox.Text = "";
                return;
            }

            using (Graphics g = Graphics.FromImage(SourceImage))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                SolidBrush brush = new SolidBrush(lineStyle.SelectedColor);
                // Form coordinates become SourceImage coordinates by subtracting the selection
                // origin.
                g.DrawString(captionBox.Text, captionBox.Font, brush,
                    captionBox.Left - ShadowController.SelectedRectangle.Left,
                    captionBox.Top - ShadowController.SelectedRectangle.Top);
                brush.Dispose();
                captionBox.Text = "";
                AddOverlayedCapture();
                ShadowController.Invalidate();
            }
        }

        private void UpdateCaptionFont(object sender, EventArgs e)
        {
            // Font sizes follow the pen widths: 10 by default, 12 with closeButton and 14 with
            // pinButton.
            int fontSize = 10;
            if (closeButton.IsSelected)
                fontSize = 12;
            if (pinButton.IsSelected)
                fontSize = 14;
            if (captionBox.Font.Height != fontSize)
                captionBox.Font = new Font(this.Font.FontFamily, fontSize);
        }

        private void UndoLastCapture(object sender, EventArgs e)
        {
            // The layer is cleared first, so any shape in progress disappears.
            using (Graphics g = Graphics.FromImage(layerImage))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.Clear(Color.Transparent);
            }

            if (CapturedImages.Count > 0)
            {
                CapturedImages.RemoveAt(CapturedImages.Count - 1);
                // The previous entry is cloned, so later drawing into SourceImage leaves the
                // stored entry as it is; with no entries left, a fresh result image is used.
                if (CapturedImages.Count > 0)
                    SourceImage = CapturedImages[CapturedImages.Count - 1].Clone() as Bitmap;
                else
                    SourceImage = (Bitmap)ShadowController.GetResultImage();
                ShadowController.Invalidate();
                // Reset is allowed only when no captures remain and no tool is active.
                ShadowController.CanReset = CapturedImages.Count == 0 && !IsAnyAnchorActive();
            }
            else
            {
                // Undoing with nothing stored ends the selection and hides the panels.
                this.Capture = false;
                ShadowController.ClearSelection();
                ShadowController.ShowHandles = false;
                HeaderPanel.Visible = false;
                canvasPanel.Visible = false;
            }
        }
    }
}
