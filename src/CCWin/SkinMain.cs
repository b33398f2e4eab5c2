/*
 * Pairs a borderless form with a separate SkinForm layer window, made on the first show, and keeps
 * that layer in step with the form's picture, size, opacity and visibility. TrankBack scales the
 * background picture to the form size and can key out one colour; the result both cuts the form's
 * region and becomes the layer's background. One 10 ms timer drives a fade-in after the first
 * show. For owned forms the same timer drives a fade-out: the first close request is cancelled,
 * and the owner is closed once opacity reaches 0. When SkinMobile is on, a single left click
 * starts a drag of the layer window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CCWin.SkinControl;
using CCWin.SkinClass;
using CCWin.Win32;

namespace CCWin
{
  public class SkinMain : Form
  {
    private bool _Special = true;  //是否启用窗口淡入淡出
    /// <summary>
    /// Companion layer window, null until the form first becomes visible outside design mode; every
    /// later update to it is guarded by a null check.
    /// </summary>
    public SkinForm skin; 
        /// <summary>
        /// InitStyles runs after InitializeComponent so its AutoScaleMode.None replaces the Font
        /// mode set by the designer code; the form itself is kept off the taskbar.
        /// </summary>
        public SkinMain()
        {
            InitializeComponent();
            InitStyles();
            HideTaskbarIcon();
        }

        private void HideTaskbarIcon()
        {
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Painting only in WM_PAINT with double buffering avoids erase flicker, and ResizeRedraw
        /// repaints the whole form whenever its size changes.
        /// </summary>
        private void InitStyles()
        {
            SetStyle(ControlStyles.UserPaint |
                                ControlStyles.ResizeRedraw |
                                ControlStyles.AllPaintingInWmPaint |
                                ControlStyles.DoubleBuffer |
                                ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            this.AutoScaleMode = AutoScaleMode.None;
        }
        #region 设计器变量

        [Description("是否启用窗口淡入淡出"), DefaultValue(true), Category("Skin")]
        public bool Special
        {
            get { return _Special; }
            set
            {
                if (_Special != value)
                    _Special = value;
            }
        }
        /// <summary>
        /// The setter ignores the value given and always stores None, so the form can never get a
        /// system border; the attributes hide the property from the designer and from
        /// serialization.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public new FormBorderStyle FormBorderStyle { get { return base.FormBorderStyle; } set { base.FormBorderStyle = FormBorderStyle.None; } }
        [Description("该窗体的背景图像"), Category("Skin")]
        public Image SkinBack
        {
            get { return _SkinBack; }
            // Returns early on the same reference. Outside design mode, once the form has been
            // shown, the region is recut from a temporary scaled copy that is disposed right away;
            // the layer then gets its own fresh copy, which is not disposed here.
            set
            {
                if (_SkinBack == value) return;
                _SkinBack = value;
                if (value != null && _IsLayeredWindow && !DesignMode)
                {
                    using (Bitmap back = TrankBack())
                        SkinTools.CreateControlRegion(this, back, 255);
                }
                this.Invalidate();
                if (skin != null)
                    skin.BackgroundImage = value != null ? TrankBack() : null;
            }
        }
        [Description("背景需要透明的颜色"), DefaultValue(typeof(Color), "Color.Transparent"), Category("Skin")]
        public Color SkinTrankColor
        {
            get
            {
                return _SkinTrankColor;
            }
            // Unlike SkinBack, a new colour does not recut the window region; only a repaint is
            // requested and, if a picture exists, the layer receives a freshly keyed copy.
            set
            {
                if (_SkinTrankColor != value)
                    _SkinTrankColor = value;
                else
                    return;
                this.Invalidate();
                if (skin != null && SkinBack != null)
                    skin.BackgroundImage = TrankBack();
            }
        }
        [Description("绘图层是否出现在Windows任务栏中。"), DefaultValue(typeof(bool), "true"), Category("Skin")]
        public bool SkinShowInTaskbar
        {
            get
            {
                return _SkinShowInTaskbar;
            }
            // Only stored by this class; no shown code reads it.
            set
            {
                if (_SkinShowInTaskbar != value)
                    _SkinShowInTaskbar = value;
            }
        }
        [Description("窗体是否可以移动"), DefaultValue(typeof(bool), "true"), Category("Skin")]
        public bool SkinMobile
        {
            get
            {
                return _SkinMove;
            }
            // Read by OnMouseDown to decide whether a single left click starts a drag.
            set
            {
                if (_SkinMove != value)
                    _SkinMove = value;
            }
        }
        #endregion

        #region -------------------------变量与方法定义-------------------------
        private Image _SkinBack;
        private Color _SkinTrankColor = Color.Transparent;
        /// <summary>
        /// 绘图层是否出现在Windows任务栏中。
        /// </summary>
        private bool _SkinShowInTaskbar = true;
        private bool _SkinMove = true;
        /// <summary>
        /// Set once, on the first show, and from then on allows picture and size changes to recut
        /// the window region.
        /// </summary>
        private bool _IsLayeredWindow;
        /// <summary>
        /// 获取背景图像
        /// </summary>
        /// <returns>返回背景母图</returns>
        public Bitmap TrankBack()
        {
            Bitmap bit;
            //复制背景图像
            if (SkinTrankColor != Color.Transparent)
            {
                // Throws if SkinBack is null; callers check for a picture first.
                bit = new Bitmap(SkinBack, this.Size);
                bit.MakeTransparent(SkinTrankColor);
                return bit;
            }
            else if (!DesignMode)
            {
                return new Bitmap(SkinBack, this.Size);
            }
            else
            {
                return (Bitmap)SkinBack;
            }
        }
        /// <summary>
        /// 获取或设置不透明度值 0（完全透明）和 1（完全不透明）之间的 Double 值
        /// </summary>
        public new double Opacity
        {
            get { return base.Opacity; }
            // Equal values return early so the layer is not redrawn needlessly; otherwise the
            // change is passed on to the layer through SkinForm.SetBits with null.
            set
            {
                if (base.Opacity == value)
                    return;
                base.Opacity = value;
                if (skin != null)
                    skin.SetBits(null);
            }
        }
        #endregion
        #region -----------------------------接口方法-----------------------------

        #region 重载渲染层接口方法
        /// <summary>
        ///          开放接口部分，用于程序员编写窗体皮肤
        /// </summary> 
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gh = e.Graphics;
            // The picture is drawn here only in design mode, because at run time it is shown
            // through the layer's BackgroundImage.
            if (SkinBack != null && DesignMode)
            {
                Bitmap back = TrankBack();
                gh.DrawImage(back, 0, 0, Width, Height);
                // TrankBack hands out SkinBack itself here unless a see-through colour is set.
                if (back != SkinBack)
                    back.Dispose();
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// With an owner, the close is cancelled while IsClose is still true. The fade-out then
        /// ends by clearing IsClose and closing the owner. Without an owner the form closes at once
        /// with no fade.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.Owner != null)
            {
                e.Cancel = IsClose;
                base.OnClosing(e);
                if (this.Special)
                {
                    // IsFadingIn is false once the fade-in is done, so starting the timer here
                    // drives opacity down by 0.1 every 10 ms until it hits 0.
                    timer1.Start();
                }
                else
                {
                    //让父级关闭，而不是自己关闭
                    this.Owner.Close();
                }
            }
            else
            {
                base.OnClosing(e);
            }
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!DesignMode)
            {
                // The layer is built only once; on later visibility changes it simply follows the
                // form's Visible value.
                if (skin == null)
                {
                    if (Special)
                    {
                        // The opacity set at design time is kept in targetOpacity as the fade-in
                        // target; without it the window would stay at 0.
                        targetOpacity = Opacity;  //保存当前透明度
                        Opacity = 0; //从0缓慢显示
                        // The fade-in starts with the first show, not with the form's making.
                        timer1.Start();
                    }
                    // The region is cut from the picture, if there is one, before the layer window
                    // is made, and _IsLayeredWindow is only set here, so size and picture changes
                    // reshape the window only after the first show.
                    if (SkinBack != null)
                        using (Bitmap back = TrankBack())
                            SkinTools.CreateControlRegion(this, back, 255);
                    _IsLayeredWindow = true;
                    skin = new SkinForm(this);
                    skin.Show();
                }
                else
                {
                    skin.Visible = this.Visible;
                }
            }
            base.OnVisibleChanged(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Before the first show, or with no picture, resizing does nothing extra; afterwards
            // the region is recut and the layer is resized to match.
            if (SkinBack != null && _IsLayeredWindow)
            {
                using (Bitmap back = TrankBack())
                    SkinTools.CreateControlRegion(this, back, 255);
                skin.Size = this.Size;
            }
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Double clicks and other buttons skip the drag and go straight to the base handler.
            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks == 1)
                {
                    if (SkinMobile == true)
                    {
                        NativeMethods.ReleaseCapture();
                        // Clearing mouse capture and sending WM_SYSCOMMAND with SC_MOVE plus the
                        // HTCAPTION hit code (0xF012) to the layer window makes Windows start a
                        // title-bar drag on it; the calls after this are raised by hand because
                        // the drag loop consumes the mouse-up.
                        NativeMethods.SendMessage(skin.Handle, 0x112, 0xF012, 0);
                        OnClick(e);
                        OnMouseClick(e);
                        OnMouseUp(e);
                    }
                }
            }
            base.OnMouseDown(e);
        }
        #endregion
        /// <summary>
        /// Starts true so the first close of an owned form is held back for the fade-out.
        /// </summary>
        private bool IsClose = true;//作用标记是进行隐藏还是关闭程序
        #region 定时器操作与关闭特效实现
        /// <summary>
        /// True until the fade-in reaches targetOpacity; after that, ticks move opacity down
        /// instead of up.
        /// </summary>
        private bool IsFadingIn = true;
        /// <summary>
        /// Opacity the form had before its first show, used as the end point of the fade-in.
        /// </summary>
        private double targetOpacity;
        private void timer1_Tick(object sender, EventArgs e)
        {
            // With Special off, the first tick stops the timer, so no fade runs in either
            // direction.
            if (this.Special) //启用特效
            {
                if (!DesignMode)
                {
                    if (IsFadingIn)  //窗体初始化
                    {
                        if (Opacity < targetOpacity)
                        {
                            // Steps of 0.1 per 10 ms tick; the last step is clamped so opacity
                            // ends exactly at targetOpacity, e.g. 0.95 gives steps up to 0.9 and
                            // then 0.95.
                            Opacity += 0.1;
                            if (Opacity >= targetOpacity)
                                Opacity = targetOpacity;
                        }
                        else  //动画完成
                        {
                            Opacity = targetOpacity;
                            timer1.Stop();
                            IsFadingIn = false;
                        }
                    }
                    else
                    {
                        if (Opacity > 0) //窗体正在退出
                        {
                            // From 1.0 this takes about ten ticks, roughly 100 ms, before the
                            // owner is closed.
                            Opacity -= 0.1;
                        }
                        else
                        {
                            IsClose = false;
                            if (this.Owner != null)
                                this.Owner.Close();
                        }
                    }
                }
            }
            else
            {
                timer1.Stop();
            }
        }
        #endregion
        /// <summary>
        /// Disposing components also disposes timer1, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Ticks every 10 ms once started; the first show and OnClosing both start it, and
        /// timer1_Tick stops it when the fade-in is done or Special is off.
        /// </summary>
        private Timer timer1;

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            //       
            this.timer1.Interval = 10;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // SkinMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(284, 262);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SkinMain";
            this.ShowInTaskbar = false;
            this.Text = "SkinMain";
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
