/*
 * Draws a skinned progress bar into an off-screen buffer and copies it to the window when a paint
 * message arrives, instead of letting the native control paint itself. WndProc catches each paint
 * message and calls RenderProgress. RenderProgress draws the background, the bar or a moving
 * marquee band, and the text into bufferGraph, then copies the buffer to the window. UpdateRegion
 * clips the window either to a rounded rectangle or to the shape of the background image. It runs
 * from OnCreateControl, OnResize, the shape setters and, in Create mode, from each paint. Every
 * appearance property calls Invalidate on change, so the next paint message redraws the whole
 * buffer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design; 
using System.ComponentModel;
using CCWin.SkinClass;
using System.Drawing.Text;
using Rendering;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(System.Windows.Forms.ProgressBar))]
    public class SkinProgressBar: System.Windows.Forms.ProgressBar
    {
        /// <summary>
        /// Obtained from BufferedGraphicsManager.Current, the shared application context, so
        /// Dispose only drops the reference and never disposes it.
        /// </summary>
        BufferedGraphicsContext context = null; //使用双缓存
        /// <summary>
        /// Off-screen surface sized to the control; OnResize reallocates it, so it always matches
        /// the current Size.
        /// </summary>
        BufferedGraphics bufferGraph = null;
        /// <summary>
        /// Set only while WndProc is handling a paint message.
        /// </summary>
        bool isPainting = false;
        /// <summary>
        /// X offset of the 100 px marquee band. It starts fully left of the control and Timer_Tick
        /// moves it right.
        /// </summary>
        int left = -100;

        /// <summary>
        /// Exists only while Style is Marquee; the Style setter creates it and Dispose releases it.
        /// </summary>
        System.Windows.Forms.Timer Timer;

        string formatString ="{0:0.0%}";

        bool create = false;

        bool barGlass=true;

        bool glass = true;
        /// <summary>
        /// Only its comparison with BackStyle.Zoom matters in RenderProgress: Zoom tiles BarBack,
        /// while any other value shows a stretched BarBack clipped to the bar.
        /// </summary>
        BackStyle barBackStyle;

          /// <summary>
          /// Inset removed from each side of the control to get the bar area, so 1,1 takes 2 px off
          /// both the width and the height.
          /// </summary>
          Size barMinusSize = new Size(1,1);

          TxtFormat textFormat = TxtFormat.Percentage;

          int radius = 2;
        RoundStyle radiusStyle = RoundStyle.All;

        int barRadius = 2;
        RoundStyle barRadiusStyle = RoundStyle.All;

        Image back = null;

        Image barBack = null;
    
        Color trackBack = Color.FromArgb(185, 185, 185);
        Color trackFore = Color.FromArgb(15, 181, 43);

        Color border = Color.FromArgb(158, 158, 158);
        Color innerBorder = Color.FromArgb(200, 250, 250, 250);

        /// <summary>
        /// Cache read by UpdateRegion. In Create mode it holds the last bitmap used for the region;
        /// otherwise the last rectangle, radius and style hold the rounded region. The nullable
        /// fields start as null, so the first call always builds a region.
        /// </summary>
        Bitmap lastBitmap;
        Rectangle lastRect = Rectangle.Empty;
        int? lastRadius = null;
        RoundStyle? lastRadiusStyle = null;

        public SkinProgressBar()
        {
            //因为要用到双缓存 
            context = BufferedGraphicsManager.Current;
            // The buffer is allocated here at the control's initial size; OnResize repeats this
            // allocation whenever the size changes.
            context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
            using (Graphics g = this.CreateGraphics())
                bufferGraph = context.Allocate(g, new Rectangle(Point.Empty, this.Size));
            this.ForeColor = Color.Red;
            // Setting BackColor to Transparent inside SetStyles is only accepted after
            // SupportsTransparentBackColor is on, so the order of steps there matters.
            SetStyles();
        }

        private void SetStyles()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.UpdateStyles();
        }

        [Category("Skin"), DefaultValue(typeof(bool), "false"), Description("是否开启:根据所绘图限制控件范围")]
        public bool Create
        {
            get { return create; }
            set
            {
                if (create != value)
                {
                    create = value;
                    // The cached size no longer matches the window's region, so leaving Create
                    // rebuilds the rounded rectangle at once.
                    lastRect = Rectangle.Empty;
                    UpdateRegion();
                    //必须重绘 
                    Invalidate();
                }
            }
        }

        [Category("Bar"), DefaultValue(typeof(bool), "true"), Description("滚动条是否启用颜色渐变")]
        public bool BarGlass
        {
            get
            {
                return barGlass;
            }
            set
            {
                if (barGlass != value)
                {
                    barGlass = value;
                    Invalidate();
                    //必须重绘
                  
                }
            }
        }

        [Category("Skin"), DefaultValue(typeof(bool), "true"), Description("控件是否启用颜色渐变")]
        public bool Glass
        {
            get
            {
                return glass;
            }
            set
            {
                if (glass != value)
                {
                    glass = value;
                    //必须重绘
                    Invalidate();
                }
            }
        }

        [Category("Bar"), DefaultValue(typeof(BackStyle), "0"), Description("进度条的图像绘制模式")]
        public BackStyle BarBackStyle
        {
            get { return barBackStyle; }
            set
            {
                if (barBackStyle != value)
                {
                    barBackStyle = value;
                    //必须重绘 
                    Invalidate();
                }
            }
        }

        [Category("Bar"), DefaultValue(typeof(Size),"1,1"),
        Description("自减宽高。")]
        public Size BarMinusSize
        {
            get { return barMinusSize; }
            set
            {
                if (barMinusSize != value) 
                {
                  
                    barMinusSize = value;
                 
                    Invalidate();
                }
            }
        }

        [Category("Skin"), DefaultValue(typeof(TxtFormat), "1"), Description("进度条文本格式")]
        public TxtFormat TextFormat
        {
            get { return textFormat; }
            set {
                if (textFormat != value) 
                {
                    textFormat = value;
                    //必须重绘 
                    Invalidate();
                }
                }
        }

            [Category("Skin"),DefaultValue(typeof(int),"2"),Description("控件圆角大小")]
            public int Radius
            {
                get { return radius;}
                set 
                {
                  
                    if (radius != value)
                    {
                        // Values below 1 are stored as 1, so setting 0 or -5 gives a radius of 1.
                        radius = value < 1 ? 1 : value;
                       
                        // Radius and RadiusStyle also reshape the window region, while BarRadius
                        // and BarRadiusStyle only change how the bar is drawn and so only
                        // invalidate.
                        UpdateRegion();
                       
                        Invalidate();

                    }
                 }
            }
        [Category("Skin"), DefaultValue(typeof(RoundStyle), "1"), Description("控件圆角样式")]
        public RoundStyle RadiusStyle
        {
            get { return radiusStyle; }
            set
            {

                if (radiusStyle != value)
                {
                    radiusStyle = value;


                    UpdateRegion();

                    Invalidate();


                }
            }
        }


        [Category("Bar"), DefaultValue(typeof(int), "2"), Description("进度条圆角大小")]
        public int BarRadius
        {
            get { return barRadius; }
            set
            {

                if (barRadius != value)
                {
                    // Same clamp as Radius: values below 1 become 1. The value is passed to
                    // SkinRenderer only when the bar is drawn without an image.
                    barRadius = value < 1 ? 1 : value; 
            
                      Invalidate();




                }
            }
        }
        [Category("Bar"), DefaultValue(typeof(RoundStyle), "1"), Description("进度条圆角样式")]
        public RoundStyle BarRadiusStyle
        {
            get { return barRadiusStyle; }
            set
            {

                if (barRadiusStyle != value)
                {
                    barRadiusStyle = value;

                
                     Invalidate();




                }
            }
        }


            [Category("Skin"), Description("控件背景图片")]
            public Image Back
            {
                get { return back; }
                set
                {
                    //必须重绘 
                    if (back != value)
                    {
                        back = value;

                        Invalidate();
                   
                     
                    }
                }
            }

            [Category("Bar"), Description("进度条图片")]
            public Image BarBack
            {
                get { return barBack; }
                set
                {
                    if (barBack != value)
                    {
                        barBack = value;
                        
                        Invalidate();
                      
                 
                    }
                }
            }

            /// <summary>
            /// Used with string.Format and a single argument, the completed fraction from 0 to 1.
            /// For example, 0.4 with the default gives "40.0%". An empty or null string hides the
            /// text in Percentage mode.
            /// </summary>
            [Category("Skin"), DefaultValue("{0:0.0%}"), Description("进度百分比格式")]
            public string FormatString
            {
                get { return formatString; }
                set
                {
                
                    if (formatString != value)
                    {
                        formatString = value;

                        Invalidate();
                  
                    }

                }
            }
          

            [Category("Skin"), DefaultValue(typeof(Color), "185, 185, 185")]
            public Color TrackBack
            {
                get { return trackBack; }
                set
                {
                    if (trackBack != value)

                    {
                        trackBack = value;
                        Invalidate();
            

                    }
                }
            }
        [Category("Bar"), DefaultValue(typeof(Color), "15, 181, 43")]
            public Color TrackFore
            {
                get { return trackFore; }
                set
                {
                    if (trackFore != value)
                    {
                        trackFore = value;
                     
                            Invalidate();
                        

                    }
                }
            }
            [Category("Skin"), DefaultValue(typeof(Color), "158, 158, 158")]
            public Color Border
            {
                get { return border; }
                set
                {
                    if (border != value)
                    {
                        border = value;
                        Invalidate();
                  

                    }

                }
            }
            [Category("Skin"), DefaultValue(typeof(Color), "200, 250, 250, 250")]
            public Color InnerBorder
            {
                get { return innerBorder; }
                set
                {
                    if (innerBorder != value)
                    {
                        innerBorder = value;
                    
                            Invalidate();

                    }

                }
            }

            /// <summary>
            /// Hides the base property with new, so the timer logic runs only when Style is set
            /// through a SkinProgressBar reference. A ProgressBar-typed reference calls the base
            /// setter and no timer is created.
            /// </summary>
            public new System.Windows.Forms.ProgressBarStyle Style
            {
                set
                {
                    if (base.Style == value)
                        return;
                    base.Style = value;

                    if (value == System.Windows.Forms.ProgressBarStyle.Marquee)
                    {
                        if (Timer != null)
                            Timer.Dispose();
                        // A fresh 10 ms timer replaces any earlier one. In the designer it is
                        // created but not started, and RenderProgress draws the normal bar there.
                        Timer = new System.Windows.Forms.Timer();
                        Timer.Interval = 10;
                        Timer.Tick += new EventHandler(Timer_Tick);
                        if (!DesignMode)
                            Timer.Start();
                    }
                    else if (Timer != null)
                    {
                        Timer.Dispose();
                        Timer = null;
                    }
                }
                get { return base.Style; }
            }

            /// <summary>
            /// Overridden only to add Browsable(true), so Font appears in the property grid; get
            /// and set pass straight to the base.
            /// </summary>
            [Browsable(true)]
            public override global::System.Drawing.Font Font
            {
                get
                {
                    return base.Font;
                }
                set
                {
                    base.Font = value;
                }
            }

            protected override void OnCreateControl()
            {
                base.OnCreateControl();
                // The window region needs a handle, so it is built once here, when the control is
                // created.
                this.UpdateRegion();
            }
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                UpdateRegion();
                //改变大小后要进行相应改动 
                context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
                if (bufferGraph != null)
                {
                    bufferGraph.Dispose();
                    bufferGraph = null;
                }
                using (Graphics g = this.CreateGraphics())
                    bufferGraph = context.Allocate(g, new Rectangle(Point.Empty, this.Size));
            }
            protected override void WndProc(ref Message m)
            {
                // 0x000F is WM_PAINT. The control paints between BeginPaint and EndPaint itself
                // and marks the message handled, so the native progress bar never draws over the
                // buffer.
                if (m.Msg == 0x000F)
                {
                    // isPainting works as a re-entrancy flag. If a paint message arrives
                    // while RenderProgress is still running, it goes to the base handler so
                    // painting never nests.
                    if (isPainting)
                    {
                        base.WndProc(ref m);
                        return;
                    }
                    isPainting = true;
                    CCWin.Win32.Struct.PAINTSTRUCT paintstruct = new CCWin.Win32.Struct.PAINTSTRUCT();
                    CCWin.Win32.NativeMethods.BeginPaint(m.HWnd, ref paintstruct);
                    try
                    {
                        RenderProgress(m.HWnd);
                    }
                    catch
                    {
                    }
                    // The update rectangle is validated after rendering, even when RenderProgress
                    // throws, so Windows stops resending the same paint message.
                    CCWin.Win32.NativeMethods.ValidateRect(m.HWnd, ref paintstruct.rcPaint);
                    CCWin.Win32.NativeMethods.EndPaint(m.HWnd, ref paintstruct);
                    isPainting = false;
                    m.Result = CCWin.Win32.Result.TRUE;
                    return;
                }
                base.WndProc(ref m);
            }

            protected override void Dispose(bool disposing)
            { 
                base.Dispose(disposing); 
                if (disposing)
                {
                    if (Timer != null)
                    {
                        Timer.Dispose();
                        Timer = null;
                    }
                    if (bufferGraph != null)
                    {
                        bufferGraph.Dispose();
                        bufferGraph = null;
                    }
                    if (context != null)
                        context = null;
                }
            }
            /// <summary>
            /// Redraws the entire control into bufferGraph on every call, then copies the buffer to
            /// a DC obtained for hWnd. It needs bufferGraph to be allocated, which the constructor
            /// and OnResize do.
            /// </summary>
            private void RenderProgress(IntPtr hWnd)
            {
                Graphics g = bufferGraph.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // The buffer is reused between paints, so it is cleared first to stop the previous
                // frame showing through transparent areas.
                g.Clear(Color.Transparent);
                Rectangle rect = new Rectangle(Point.Empty, this.Size);
                // The marquee band is drawn only at run time with Style Marquee; in the designer a
                // marquee bar is drawn as a normal value bar.
                bool normal = Style != System.Windows.Forms.ProgressBarStyle.Marquee || DesignMode;
                // The factor passed to SkinRenderer.RenderBackground depends on the mode: 0.3 for
                // the value bar, 0.45 for the marquee.
                float basePosition = 0.3f;//圆角系数
                if (!normal)
                {
                    basePosition = 0.45f;
                }
                SmoothingModeGraphics smoothingModeGraphics = new SmoothingModeGraphics(g);

                if (this.Back != null)
                {
                    // With Create on, the window region is rebuilt from the stretched background
                    // image. UpdateRegion only rebuilds it when it is handed a different Bitmap
                    // object.
                    if (Create)
                    {
                        using (Bitmap backBitmap = new Bitmap(this.Back, this.Size))
                            UpdateRegion(backBitmap);
                    }
                    g.DrawImage(this.Back, rect);
                }
                else
                    SkinRenderer.RenderBackground(g, rect, TrackBack, Border, InnerBorder, RadiusStyle, Radius, basePosition, true, Glass, LinearGradientMode.Vertical);

                // Bar area worked example: a 200x20 control with BarMinusSize 1,1 gives a bar area
                // of x=1, y=1, 198x18.
                Rectangle barRect = rect;
                barRect.Inflate(-BarMinusSize.Width, -BarMinusSize.Height);
                if (normal)
                {
                    //绘制前景色
                    barRect.Width = (int)((double)(Value - this.Minimum) / (this.Maximum - this.Minimum) * barRect.Width);
                    if (BarBack == null)
                    {
                        // Only the drawn bar loses one row of height; a bar drawn from an image
                        // keeps the full inset height.
                        barRect.Height -= 1;
                        SkinRenderer.RenderBackground(g, barRect, TrackFore, Border, InnerBorder, BarRadiusStyle, BarRadius, basePosition, false, BarGlass, LinearGradientMode.Vertical);
                    }
                    else if (BarBackStyle != BackStyle.Zoom)
                    {
                        // BarBack is stretched to the whole control and then clipped to the bar
                        // rectangle. A growing value reveals more of one fixed picture instead of
                        // squeezing the image.
                        using (Bitmap bitmap = new Bitmap(BarBack, this.Size))
                            g.DrawImageUnscaledAndClipped(bitmap, barRect);
                    }
                    else
                    {
                        // Zoom fills the bar with BarBack tiled at its own size.
                        TextureBrush texture = new TextureBrush(BarBack);
                        try
                        {
                            texture.WrapMode = WrapMode.Tile;
                            g.FillRectangle(texture, barRect);
                        }
                        finally
                        {
                            if (texture != null) texture.Dispose();
                        }
                    }
                    //绘制文字
                    if (TextFormat == TxtFormat.Percentage && !string.IsNullOrEmpty(formatString))
                    {
                        // The text is centred on the whole control, not on the bar, so its
                        // position stays fixed as the bar grows.
                        TextRenderer.DrawText(g, string.Format(formatString, (double)(Value - this.Minimum) / (this.Maximum - this.Minimum)), this.Font, rect, this.ForeColor,
                                 TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                                 TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis);
                    }
                    else if (TextFormat == TxtFormat.Proportion)
                    {
                        // This shows the raw Value and Maximum, for example "40 / 100", and
                        // ignores Minimum, unlike the percentage branch.
                        TextRenderer.DrawText(g, string.Concat(Value, @" / ", this.Maximum), this.Font, rect, this.ForeColor,
                                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                                TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis);
                    }
                }
                else
                {
                    //以滚动条方式绘制背景
                    GraphicsState gs = g.Save();
                    // The clip is first limited to the inset bar area, then intersected with an
                    // ellipse around the band. The band therefore gets rounded ends and never
                    // leaves the inset area.
                    g.SetClip(barRect);
                    // The band is a 100 px wide slice of the bar area at x = left. Its height
                    // stays at the inset height.
                    barRect.X = left;
                    barRect.Width = 100;
                    GraphicsPath path = new GraphicsPath();
                    try
                    {
                        path.AddEllipse(barRect);
                        g.SetClip(path, System.Drawing.Drawing2D.CombineMode.Intersect);
                    }
                    finally
                    {
                        if ( path != null ) path.Dispose();
                    }
                    SkinRenderer.RenderBackground(g, barRect, TrackFore, Border, InnerBorder, RoundStyle.None, 8, basePosition, false, BarGlass, LinearGradientMode.Vertical);
                    // With angle 0 the gradient runs left to right. Blend factors 0, 1, 0 give
                    // InnerBorder at both edges and full transparency at the centre of the band.
                    LinearGradientBrush gBrush = new LinearGradientBrush(barRect, InnerBorder, Color.Transparent, 0f);
                    try
                    {
                        Blend blend = new Blend();
                        blend.Factors = new float[] { 0f, 1f, 0f };
                        blend.Positions = new float[] { 0f, .5f, 1f };
                        gBrush.Blend = blend;
                        g.FillRectangle(gBrush, barRect);
                    }
                    finally
                    {
                        if (gBrush != null) gBrush.Dispose();
                    }
                    // Restoring the saved state removes the marquee clip before the buffer is
                    // copied.
                    g.Restore(gs);
                }
                smoothingModeGraphics.Dispose(); 
                // The finished frame is copied to a separately obtained window DC, not to the
                // paint DC from BeginPaint, and that DC is released straight afterwards.
                IntPtr hdc = CCWin.Win32.NativeMethods.GetDC(hWnd);
                bufferGraph.Render(hdc);
                CCWin.Win32.NativeMethods.ReleaseDC(hWnd, hdc);
            }
            /// <summary>
            /// Two exclusive modes. With create on, only a non-null bitmap different from
            /// lastBitmap reshapes the window, so calls without a bitmap (from resize or the
            /// setters) change nothing until the next paint supplies one. Otherwise a rounded
            /// rectangle region is rebuilt only when the size, radius or style differs from the
            /// cached values.
            /// </summary>
            private void UpdateRegion(Bitmap bitmap = null)
            {
                if (create)
                {
                    if (bitmap != lastBitmap && bitmap != null)
                    {
                        // The control region is built from the bitmap with 200 passed as the last
                        // argument to SkinTools.CreateControlRegion.
                        SkinTools.CreateControlRegion(this, bitmap, 200);
                        lastBitmap = bitmap;
                    }
                    return;
                }
                Rectangle rect = new Rectangle(Point.Empty,this.Size);
                if (rect != lastRect || lastRadius != Radius || lastRadiusStyle != RadiusStyle)
                {
                    SkinTools.CreateRegion(this, rect, radius, RadiusStyle);
                    lastRect = rect;
                    lastRadius = Radius;
                    lastRadiusStyle = RadiusStyle;
                }
            }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Step per tick is ceil(Width / MarqueeAnimationSpeed). For example, Width 200 and
            // speed 100 give 2 px every 10 ms. The band travels from -100 to past 200, about 151
            // ticks, then starts again at -100.
            left += (int)Math.Ceiling((float)this.Width / this.MarqueeAnimationSpeed);
            if (left > this.Width)
                left = -100;
            Invalidate();
        }

        
            /// <summary>
            /// None draws no text, Percentage draws FormatString applied to the completed fraction,
            /// and Proportion draws "Value / Maximum".
            /// </summary>
            public enum TxtFormat
            {
                None,  //无
                Percentage,    //百分比
                Proportion,    //比例
                               
            }

         
    }

  
}
