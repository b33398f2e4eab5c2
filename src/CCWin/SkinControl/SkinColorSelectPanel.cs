/*
 * Shows a hue-by-luminance spectrum at one saturation and lets the user pick a color from it. The
 * x axis maps to hue 0–360, and the y axis maps to luminance, from 1 at the top to 0 at the
 * bottom. OnPaint renders the spectrum once into a cached bitmap through DrawImage, then draws the
 * selector circle on top on every paint. Clicks and left-button drags go through
 * ChangeColorSelector into SelectedHsl. Like SelectedColor, that setter updates both stored forms
 * of the color, drops the cached bitmap, repaints and raises SelectedColorChanged. paintHsl
 * supplies the saturation used both for painting and for picking, and DrawImage overwrites its hue
 * column by column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 颜色模式选择面板,可以选择颜色的HSL模式
    /// </summary>
    [ToolboxBitmap(typeof(ColorDialog))]
    public class SkinColorSelectPanel : Control
    {
        /// <summary>
        /// The selected color, kept in step with its HSL form in hsl by the two setters.
        /// </summary>
        Color color = Color.White;
        ColorSelectMode mode;
        /// <summary>
        /// Template for painting the spectrum. Its saturation is the one drawn and the one given to
        /// picked colors. Its luminance stays 0.5, which sets the middle of each column's gradient.
        /// DrawImage rewrites its hue for each column.
        /// </summary>
        CCWin.Imaging.HSL paintHsl = new CCWin.Imaging.HSL(0, 1.0, 0.5);
        /// <summary>
        /// The starting HSL places the selector at hue 0 on the top edge (luminance 1).
        /// </summary>
        CCWin.Imaging.HSL hsl = new CCWin.Imaging.HSL(0, 1.0, 1.0);
        bool canDrag = true;
        /// <summary>
        /// The image buffer for draw
        /// </summary>
        Bitmap imageBuffer;

        /// <summary>
        /// Instance key under which handlers are stored in the control's Events list; add, remove
        /// and OnSelectedColorChanged must all use this same key.
        /// </summary>
        readonly object colorSelectedEventKey = new object();
        /// <summary>
        /// 选中颜色改变的委托
        /// </summary>
        public event EventHandler SelectedColorChanged
        {
            add
            {
                Events.AddHandler(colorSelectedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(colorSelectedEventKey, value);
            }
        }
        /// <summary>
        /// 当前选择的颜色。
        /// </summary>
        [Category("Skin"),
         DefaultValue(typeof(Color), "White"),
         Description("获取或设置选择的颜色。")]
        public Color SelectedColor
        {
            get { return color; }
            set
            {
                // Setting an equal color does nothing, so there is no repaint and no event.
                if (color != value)
                {
                    color = value;
                    hsl = CCWin.Imaging.ColorConverterEx.ColorToHSL(value);
                    // In the designer, a color at full luminance keeps the spectrum at saturation
                    // 1.0 rather than taking the chosen color's saturation.
                    if (this.DesignMode && hsl.Luminance == 1.0)
                    {
                        paintHsl.Saturation = 1.0;
                    }
                    else
                    {
                        paintHsl.Saturation = hsl.Saturation;
                    }
                    // Saturation may have changed, so the cached spectrum is dropped and rebuilt
                    // by the next paint. Refresh repaints at once, before any handler runs.
                    RemoveImageBuffer();
                    Refresh();
                    OnSelectedColorChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// 选中的HSL选色格式
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public CCWin.Imaging.HSL SelectedHsl
        {
            get { return hsl; }
            set
            {
                // Follows the same guard and sequence as SelectedColor, converting in the other
                // direction; ChangeColorSelector sets the color through here.
                if (hsl != value)
                {
                    hsl = value;
                    color = CCWin.Imaging.ColorConverterEx.HSLToColor(value);
                    if (this.DesignMode && hsl.Luminance == 1.0)
                    {
                        paintHsl.Saturation = 1.0;
                    }
                    else
                    {
                        paintHsl.Saturation = hsl.Saturation;
                    }
                    RemoveImageBuffer();
                    Refresh();
                    OnSelectedColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 颜色模式。
        /// </summary>
        [DefaultValue(typeof(ColorSelectMode), "0"),
         Category("Skin"),
         Description("获取或设置颜色选择模式。")]
        public ColorSelectMode SelectMode
        {
            get { return mode; }
            set
            {
                mode = value;
            }
        }
        /// <summary>
        /// 选择圈是否按下后跟随移动
        /// </summary>
        [
       Description("选择圈是否按下后跟随移动。"),
       Category("Skin"),
       DefaultValue(true)]
        public bool CanDragChangeColor
        {
            get { return canDrag; }
            set { canDrag = value; }
        }

        /// <summary>
        /// Gets the rectangle of the color selector.
        /// </summary>
        protected RectangleF ColorSelectorRect
        {
            get
            {
                // Inverse of ChangeColorSelector. With Width 360 and Height 100, hue 180 and
                // luminance 0.75 centre the circle at (180, 25), and Inflate by 5 makes it 10 by
                // 10.
                float x = hsl.Hue * this.Width / 360f;
                float y = (float)((1 - hsl.Luminance) * Height);
                RectangleF rect = new RectangleF(x, y, 0f, 0f);
                rect.Inflate(5f, 5f);
                return rect;
            }

        }
        /// <summary>
        /// Initializes a new instance of the SkinColorSelectPanel class.
        /// </summary>
        public SkinColorSelectPanel()
            : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Resize event of control
        /// </summary>
        /// <param name="e">event args</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The spectrum bitmap is sized to the control, so a new size needs a new buffer.
            RemoveImageBuffer();
        }


        /// <summary>
        /// Mouse down event of control
        /// </summary>
        /// <param name="e">event args</param>
        //获取控件焦点
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is taken for any button, but only the left button picks a color. The point is
            // not clamped here because a press is reported inside the control.
            this.Focus();
            if (e.Button == MouseButtons.Left)
            {
                ChangeColorSelector(e.Location);
            }
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point location = e.Location;
            // While dragging, the captured mouse may leave the control, so the point is clamped to
            // 0..Width and 0..Height. For example, X = -20 becomes hue 0, and X = Width gives hue
            // 360.
            if (canDrag)
            {

                if (e.Button == MouseButtons.Left)
                {
                    if (location.X < 0)
                        location.X = 0;
                    else if (location.X > Width)
                        location.X = Width;

                    if (location.Y < 0)
                        location.Y = 0;
                    else if (location.Y > Height)
                        location.Y = Height;


                    ChangeColorSelector(location);
                }
            }

        }
        /// <summary>
        /// Paint event of control
        /// </summary>
        /// <param name="e">PantEventArgs.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            RectangleF rect = ClientRectangle;
            // The spectrum is drawn only when the buffer is null; later paints just copy it, and
            // the selector is drawn fresh on top each time.
            if ((imageBuffer == null))
            {
                imageBuffer = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(imageBuffer))
                {
                    this.DrawImage(g, rect);
                }
            }

            graphics.DrawImageUnscaled(imageBuffer, 0, 0);
            DrawSelector(graphics);
        }

        #region PrivateFunctions

        void DrawImage(Graphics g, RectangleF rectangle)
        {
            // There is one column per whole hue; with Width 720, each of the 360 columns is 2
            // pixels wide.
            float xUnit = rectangle.Width / 360f;
            rectangle.Width = xUnit;

            using (LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(1, 0), Color.White, Color.White))
            {
                ColorBlend colorBlend = new ColorBlend();
                colorBlend.Colors = new Color[]{Color.White,Color.White,Color.Black};
                colorBlend.Positions = new float[] { 0f, 0.5f, 1f };
                // The gradient is defined from (0,0) to (1,0), and this matrix maps (x, y) to (y,
                // x * Height). That turns it into a vertical run over the full height: white at
                // the top, the hue at half height and black at the bottom, matching luminance = 1
                // - y / Height.
                brush.Transform = new System.Drawing.Drawing2D.Matrix(0f, rectangle.Height, 1f, 0f, 0f, 0f);
                for (int x = 0; x < 360; x++)
                {
                    paintHsl.Hue = x;
                    colorBlend.Colors[1] = CCWin.Imaging.ColorConverterEx.HSLToColor(paintHsl);
                    // The blend is assigned again after its middle color changes, so the brush
                    // uses this column's hue.
                    brush.InterpolationColors = colorBlend;

                    g.FillRectangle(brush, rectangle);
                    // X is advanced after the fill, so column zero starts at 0 and hue x at
                    // x * xUnit, where a click picks hue x.
                    rectangle.X += xUnit;
                }

            }
        }
        /// <summary>
        /// Draw the selector
        /// </summary>
        /// <param name="g">Graphic used to draw</param>
        private void DrawSelector(Graphics g)
        {
            // Draws a semi-transparent white disc with a faint 2-pixel ring, then a black ring
            // inset by 2 pixels inside it.
            RectangleF rect = ColorSelectorRect;
            using (SmoothingModeGraphics smg = new SmoothingModeGraphics(g))
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(160, 0xFF, 0xFF, 0xFF)))
                {
                    g.FillEllipse(brush, rect);
                }
                using (Pen p = new Pen(Color.FromArgb(60, 230, 230, 230), 2))
                {
                    g.DrawEllipse(p, rect);
                    rect.Inflate(-2, -2);
                    p.Color = Color.Black;
                    g.DrawEllipse(p, rect);
                }
            }


        }
        /// <summary>
        /// Initializes the control
        /// </summary>
        private void InitializeComponent()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Changes the color selector position
        /// </summary>
        /// <param name="location">new poistion to change.</param>
        private void ChangeColorSelector(Point location)
        {
            int hue;
            double luminance;
            // Hue scales X over the width and is truncated to an int, and luminance runs from 1 at
            // the top to 0 at the bottom. With Width 360 and Height 200, the point (90, 50) gives
            // hue 90 and luminance 0.75, at paintHsl's current saturation.
            hue = (int)((double)location.X / Width * 360);
            luminance = 1.0 - ((double)location.Y / Height);

            SelectedHsl = new CCWin.Imaging.HSL(hue, paintHsl.Saturation, luminance);
        }


        /// <summary>
        /// Disposes and clears the cached spectrum, and does nothing when no buffer exists.
        /// </summary>
        private void RemoveImageBuffer()
        {
            if ((imageBuffer != null))
            {
                imageBuffer.Dispose();
                imageBuffer = null;
            }
        }

        /// <summary>
        /// Releases the cached spectrum with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the cached bitmap; base disposal runs in either
            // case.
            if (disposing)
            {
                RemoveImageBuffer();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Raises the SelectedColorChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnSelectedColorChanged(EventArgs e)
        {
            EventHandler eventHandler;

            // Handlers are looked up by the key when the event is raised; with none registered,
            // nothing happens.
            if ((eventHandler = Events[colorSelectedEventKey] as EventHandler) != null)
            {
                eventHandler(this, e);
            }
        }

        #endregion
    }
}
