/*
 * A caption panel item that its owning SkinPushPanel expands and collapses, and that paints its
 * own caption bar. Expand and Collapse only forward to the owner stored by SetOwnerPanel, while
 * IsExpanded can only be set from inside the assembly. Painting fills a rounded background chosen
 * by CaptionState, then lays out the glyph and the text, then draws the border. The caption layout
 * reads its image style and images from the owner, so the owner must be set before the caption is
 * painted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin.SkinControl
{
    [Designer(typeof(PushPanelDesign.PushPanelDesigner))]
    [DefaultProperty("Text")]
    [ToolboxItem(false)]
    [DefaultEvent("CaptionClick")]
    [DesignTimeVisible(false)]
    public class PushPanelItem : SkinCaptionPanel
    {
        /// <summary>
        /// Owner that does the real expand and collapse work; while it is null, Expand and Collapse
        /// do nothing.
        /// </summary>
        private SkinPushPanel _pushPanel;

        /// <summary>
        /// Chooses the expand image over the collapse image, and an up arrow over a down arrow,
        /// when the caption is drawn.
        /// </summary>
        private bool _isExpanded;

        [Browsable(false)]
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            internal set
            {
                _isExpanded = value;
            }
        }

        /// <summary>
        /// Each override here passes straight through to the base and exists only to hide the
        /// member from the property grid and IntelliSense.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int CaptionHeight
        {
            get
            {
                return base.CaptionHeight;
            }
            set
            {
                base.CaptionHeight = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CaptionStyle CaptionStyle
        {
            get
            {
                return base.CaptionStyle;
            }
            set
            {
                base.CaptionStyle = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShowBorder
        {
            get
            {
                return base.ShowBorder;
            }
            set
            {
                base.ShowBorder = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        /// <summary>
        /// Hidden with new rather than overridden, so these are hidden only when the item is used
        /// through this type, and the designer leaves them out of generated code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }  
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        protected override CCWin.SkinClass.ControlState CaptionState
        {
            get
            {
                return base.CaptionState;
            }
            set
            {
                // Comparing first means a repeated state, such as many mouse moves in Hover,
                // causes no repaint, and a change repaints only the caption strip rather than the
                // whole panel.
                if (base.CaptionState != value)
                {
                    base.CaptionState = value;

                    Invalidate(CaptionRect);
                }
            }
        }

        internal SkinPushPanel GetOwnerPanel()
        {
            return this._pushPanel;
        }

        internal void SetOwnerPanel(SkinPushPanel value)
        {
            this._pushPanel = value;
        }

        /// <summary>
        /// Delegates to the owner panel, which decides how the other items react.
        /// </summary>
        public void Expand()
        {
            if (this.GetOwnerPanel() != null)
            {
                this.GetOwnerPanel().Expand(this);
            }
        }

        public void Collapse()
        {
            if (this.GetOwnerPanel() != null)
            {
                this.GetOwnerPanel().Collapse(this);
            }
        }

        protected override void OnCaptionMouseClick(MouseEventArgs e)
        {
            // A left click takes focus before the base raises the caption click.
            if (e.Button == MouseButtons.Left)
            {
                this.Focus();
            }

            base.OnCaptionMouseClick(e);
        }

        protected override void OnPaintCaption(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            Rectangle CaptionRec = this.CaptionRect;
            Color btnFillColor;

            // Only Pressed and Hover have their own colors; every other state falls back to the
            // normal background.
            switch (this.CaptionState)
            {
                case CCWin.SkinClass.ControlState.Pressed:
                    btnFillColor = this.ColorTable.CaptionBackPressed;

                    break;
                case CCWin.SkinClass.ControlState.Hover:
                    btnFillColor = this.ColorTable.CaptionBackHover;

                    break;
                default:
                    btnFillColor = this.ColorTable.CaptionBackNormal;

                    break;
            }

            RoundStyle RoundStyle_ = RoundStyle.All;

            using (SmoothingModeGraphics simg = new SmoothingModeGraphics(graph))
            {
                // Draws with all corners rounded while the smoothing wrapper is alive; the border
                // is drawn last across the whole client area so it stays on top of the caption
                // fill.
                RenderHelper.RenderBackgroundInternal(graph, CaptionRec, btnFillColor, this.ColorTable.Border, Color.White, RoundStyle_, this.Radius, true, true, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            }

            drawCaptionInternal(graph, CaptionRec);

            DrawBorder(graph, this.ClientRectangle);
        }

        private void drawCaptionInternal(Graphics canvas, Rectangle layoutRectangle)
        {
            Rectangle arrowRect = Rectangle.Empty;
            Rectangle textRect = Rectangle.Empty;
            int imgMargin = this.BorderWidth;
            // Together with the Y offset of 3, this gives a square glyph with 3 pixels of space
            // above and below, for example an 18 by 18 square when CaptionHeight is 24.
            int arrowSize = this.CaptionHeight - 6;

            StringFormat textFormat = new StringFormat();
            textFormat.FormatFlags = StringFormatFlags.NoWrap;
            textFormat.Trimming = StringTrimming.EllipsisCharacter;

            bool rightToLeftLayout = this.RightToLeft == RightToLeft.Yes;
            bool captionStyleIsImage = this.GetOwnerPanel().ImageStyle == CaptionImageStyle.Draw || this.GetOwnerPanel().ImageStyle == CaptionImageStyle.Image;

            if (rightToLeftLayout)
            {
                textFormat.FormatFlags = textFormat.FormatFlags | StringFormatFlags.DirectionRightToLeft;
            }

            if (captionStyleIsImage)
            {
                arrowRect = new System.Drawing.Rectangle(imgMargin, layoutRectangle.Y + 3, arrowSize, arrowSize);
            }
            else
            {
                // With no glyph the rectangle keeps zero width, so its Right is imgMargin minus 3,
                // and the text below starts exactly at imgMargin.
                arrowRect.X = imgMargin - 3;
            }

            // For example, with the Image style, BorderWidth 1, CaptionHeight 24 and a caption 200
            // wide at X 0: the arrow spans 1 to 19, and the text starts at 22 and is 200 minus 22
            // minus 1, or 177, wide.
            textRect = new System.Drawing.Rectangle(arrowRect.Right + 3, layoutRectangle.Y, layoutRectangle.Width - (arrowRect.Right + 3) - imgMargin, layoutRectangle.Height);

            if (rightToLeftLayout)
            {
                // Mirrors each rectangle about the caption. In the example, the arrow moves to X
                // 181, its right edge at 200 minus 19, and the text moves to X 1.
                arrowRect.X = layoutRectangle.Right - arrowRect.Right;
                textRect.X = layoutRectangle.Right - textRect.Right;
            }

            // Vertical centering is fixed, so only the column of TextAlign (left, center or right)
            // has any effect.
            textFormat.LineAlignment = StringAlignment.Center;

            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    textFormat.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    textFormat.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    textFormat.Alignment = StringAlignment.Far;
                    break;
            }

            // Empty text draws nothing, but the format is still disposed afterward in either case.
            if (!System.String.IsNullOrEmpty(this.Text))
            {
                using (Brush Forebrush = new SolidBrush(this.ColorTable.CaptionFore))
                {
                    canvas.DrawString(this.Text, this.CaptionFont, Forebrush, textRect, textFormat);
                }
            }
            textFormat.Dispose();

            if (captionStyleIsImage)
            {
                // The whole source image is scaled into the glyph square; a missing image leaves
                // the square blank.
                if (this.GetOwnerPanel().ImageStyle == CaptionImageStyle.Image)
                {
                    Image image;
                    if (this.IsExpanded)
                    {
                        image = this.GetOwnerPanel().ExpandImage;
                    }
                    else
                    {
                        image = this.GetOwnerPanel().CollapseImage;
                    }

                    if (image != null)
                    {
                        canvas.DrawImage(image, arrowRect, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);
                    }
                }
                else
                {
                    // The arrow points up when expanded and down when collapsed, drawn
                    // anti-aliased in the caption text color.
                    ArrowDirection direction = this.IsExpanded ? System.Windows.Forms.ArrowDirection.Up : System.Windows.Forms.ArrowDirection.Down;

                    using (SmoothingModeGraphics smoothGraphics = new SmoothingModeGraphics(canvas))
                    {
                        using (var b = new SolidBrush(this.ColorTable.CaptionFore))
                        {
                            RenderHelper.RenderArrowInternal(canvas, arrowRect, direction, b);
                        }
                    }
                }
            }
        }
    }
}
