/*
 * Implements a lightweight scroll bar that is drawn inside an owner control, with two arrow
 * buttons, a draggable thumb and the track around it, and that maps thumb pixel positions to
 * integer values through a CutePointAndValuePresenter. Every rectangle is computed on demand from
 * the control's CtlLeft/CtlTop/CtlSize and the theme, so size, location, theme and range changes
 * all funnel into RefreshLayout and RefreshPresenter, which reposition the three child WLButtons
 * and rebuild the point-to-value mapping. A left press on the thumb starts a drag that moves the
 * thumb by the pointer's pixel delta and converts the new position back into Value. A press
 * elsewhere steps Value by SmallChange or LargeChange, then repeats through the timer while the
 * pointer stays over the same part. Setting Value clamps-checks the range, re-syncs the thumb and
 * raises ValueChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using CCWin.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 改进版ScrollBar控件。新增 值 的概念。
    /// </summary>
    public partial class WLScrollBar : WLContainerBase
    {
        /// <summary>
        /// Maps thumb offsets (pixels from BeginDot) to value indices (Value - Minimum) and back;
        /// while it is null RefreshPresenter does nothing.
        /// </summary>
        private CutePointAndValuePresenter presenter;
        /// <summary>
        /// True between a left press on the visible thumb and the next left release; while set,
        /// mouse moves are routed to DragMiddleButton.
        /// </summary>
        private bool isDraggingMiddleButton;
        /// <summary>
        /// True while a side button or track area is held down, so mouse moves keep
        /// currentMousePoint fresh for the repeat timer.
        /// </summary>
        private bool isPressingPart;
        /// <summary>
        /// The part hit at the press; the timer only repeats the scroll while the pointer is still
        /// over this same part.
        /// </summary>
        private ScrollPart pressedPart;
        private Point currentMousePoint;
        /// <summary>
        /// Reference point of the drag; each accepted move measures its delta from here and then
        /// replaces it.
        /// </summary>
        private Point lastMousePoint;
        /// <summary>
        /// Drives auto-repeat: mouse-up resets its interval to 400 ms, and the first tick shortens
        /// it to 50 ms, giving an initial delay followed by fast repeats.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Cached result of CanShowMiddleButton() &amp;&amp; Enabled; HitTest ignores the thumb
        /// rectangle while this is false.
        /// </summary>
        private bool middleButtonVisible;
        private WLButton firstSideButton;
        private WLButton secondSideButton;
        private WLButton middleButton;

        /// <summary>
        /// 构造WLScrollBar，滚动条方向为竖直。
        /// </summary>
        /// <param name="owner">应用主题的控件。</param>
        public WLScrollBar(Control owner)
            : this(owner, Orientation.Vertical)
        {
        }

        /// <summary>
        /// 现值改变事件。
        /// </summary>
        public event EventHandler ValueChanged
        {
            // Handlers are stored in the inherited Events list under a private static key rather
            // than in a field-backed delegate.
            add{ Events.AddHandler(EVENT_VALUECHANGED, value);}
            remove{ Events.RemoveHandler(EVENT_VALUECHANGED, value);}
        }
        private static readonly object EVENT_VALUECHANGED = new object();

        #region 公共属性=========================================
        /// <summary>
        /// 用于呈现滚动条的主题类。不能为null。
        /// </summary>
        public SkinScrollBarThemeBase XTheme
        {
            get
            {
                // Created lazily with default settings the first time it is read, and the layout
                // is rebuilt right away so the buttons pick up the new theme.
                if(xtheme == null)
                {
                    xtheme = new SkinScrollBarThemeBase();
                    RefreshCore();
                }
                return xtheme;
            }
        }
        private SkinScrollBarThemeBase xtheme;
        /// <summary>
        /// 设置新的滚动条主题。
        /// </summary>
        public void SetNewTheme(SkinScrollBarThemeBase xtheme)
        {
            // A null theme is rejected, which keeps the XTheme getter's non-null promise.
            if (xtheme == null)
                throw new ArgumentNullException("xtheme");
            this.xtheme = xtheme;

            // RefreshCore reapplies the theme to the buttons before recomputing layout, because
            // theme sizes such as SideButtonLength and paddings feed every rectangle.
            RefreshCore();
            Invalidate();
        }

        /// <summary>
        /// 滚动条方向。
        /// </summary>
        public Orientation BarOrientation{get{return barOrientation;}}
        private Orientation barOrientation;

        /// <summary>
        /// 滚动块当前位置的值。
        /// </summary>
        public int Value
        {
            get{return val;}
            set
            {
                // Assigning the current value is a no-op, so no sync and no event happen.
                if(val != value)
                {
                    // Out-of-range values throw rather than clamp; callers that want clamping use
                    // ValueAdd.
                    if(value < Minimum)
                        throw new ArgumentOutOfRangeException("value的值超出了Maximum的范围。");
                    if(value > Maximum)
                        throw new ArgumentOutOfRangeException("value的值超出了Maximum的范围。");
                    val = value;
                    // The thumb is moved before handlers run, so ValueChanged subscribers already
                    // see the matching thumb position.
                    SyncMiddleButtonWithValue();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }
        private int val;

        /// <summary>
        /// 最小刻度值。大于Maximum时，Maximum随之增大。
        /// </summary>
        public int Minimum
        {
            get{return min;}
            set
            {
                // Maximum is raised before Value is adjusted so that the Value setter's range
                // check passes. Example: min 0, max 10, Value 5, set Minimum to 20: max becomes
                // 20, Value becomes 20 (20 is within 0..20), then min becomes 20.
                if(min != value)
                {
                    if(value > max)
                        max = value;
                    if(this.Value < value)
                        Value = value;
                    min = value;
                    // Runs after min is stored so the presenter sees the final Maximum - Minimum +
                    // 1 value count.
                    RefreshPresenter();
                }
            }
        }
        private int min;

        /// <summary>
        /// 最大刻度值。小于Minimum时，Minimum随之减小。
        /// </summary>
        public int Maximum
        {
            get{return max;}
            set
            {
                if(max != value)
                {
                    // Mirror of Minimum. Example: min 0, max 10, Value 5, set Maximum to -5: min
                    // becomes -5, Value becomes -5 (checked against the new Minimum -5 and the old
                    // Maximum 10), then max becomes -5.
                    if(value < min)
                        min = value;
                    if(this.Value > value)
                        Value = value;
                    max = value;
                    RefreshPresenter();
                }
            }
        }
        private int max;

        /// <summary>
        /// 滚动条一小格的值。小于1，自动设置为1。
        /// </summary>
        public int SmallChange
        {
            get{return smallChange;}
            // Values below 1 are stored as 1, so a step always changes Value unless it is already
            // at the limit.
            set{ smallChange = value < 1 ? 1 : value;}
        }
        private int smallChange;

        /// <summary>
        /// 滚动条一大格的值。小于1，自动设置为1。
        /// </summary>
        public int LargeChange
        {
            get{return largeChange;}
            set{ largeChange = value < 1 ? 1 : value;}
        }
        private int largeChange;

        /// <summary>
        /// 滚动块的长度值，占可滚动轨道总长度的比例，取值域是1到99，包含1也包含99。
        /// </summary>
        public int MiddleButtonLengthPercentage
        {
            get{ return middleButtonLengthPercentage;}
            set
            {
                // The equality test uses the raw input, so setting an out-of-range value twice
                // repeats the clamping and refresh.
                if(middleButtonLengthPercentage == value)
                    return;
                if(value < 1)
                    middleButtonLengthPercentage = 1;
                else if(value > 99)
                    middleButtonLengthPercentage = 99;
                else
                    middleButtonLengthPercentage = value;
                // A new thumb length changes the number of thumb positions, so the mapping is
                // rebuilt before the thumb bounds are updated.
                RefreshPresenter();
                middleButton.Bounds = MiddleButtonRect;
            }
        }
        private int middleButtonLengthPercentage;
        #endregion

        /// <summary>
        /// 引发ValueChanged事件。
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EVENT_VALUECHANGED];
            if(handler != null)
                handler(this, e);
        }


        #region 中间滚动块的几个属性
        /// <summary>
        /// 获取中间这个滚动块的长度，最小为10。
        /// </summary>
        protected int MiddleButtonLength
        {
            get
            {
                // Percentage of the track length, with two floors. Example: track 200, 10 percent
                // gives 20. Track 15, 50 percent gives 7; since 15 - 7 < 10 it becomes 5, and
                // Math.Max then returns 10, so the thumb is never shorter than 10 even if that
                // leaves little or no travel.
                int middleButtonWidth = (int)((float)WidthOrHeight * MiddleButtonLengthPercentage / 100F);
                if(WidthOrHeight - middleButtonWidth < 10)
                    middleButtonWidth = WidthOrHeight - 10;
                return Math.Max(10, middleButtonWidth);
            }
        }

        /// <summary>
        /// “中间按钮”最大能滚动到的位置的绝对坐标。
        /// </summary>
        protected int MiddleButtonMaxPositionDot
        {
            // The count of positions minus one added to BeginDot. Example: BeginDot 19, track 162,
            // thumb 16 gives 19 + 146 = 165, so the thumb's far edge lands at 181, the end of the
            // track.
            get{return BeginDot + MiddleBtnMaxRelativeBeginDotOffsetValue - 1;}
        }

        /// <summary>
        /// “中间按钮”的当前位置。这个是左上角坐标。
        /// </summary>
        protected int MiddleButtonCurrentPositionDot
        {
            get{return middleButtonCurrentPositionDot;}
            set
            {
                // Compared before clamping, so a value that clamps to the current position still
                // triggers the bounds update and repaint.
                if(middleButtonCurrentPositionDot == value)
                    return;
                // The maximum is checked first; a value below BeginDot is raised to BeginDot.
                if(value > MiddleButtonMaxPositionDot)
                    middleButtonCurrentPositionDot = MiddleButtonMaxPositionDot;
                else if(value < BeginDot)
                    middleButtonCurrentPositionDot = BeginDot;
                else
                    middleButtonCurrentPositionDot = value;

                // The child button's bounds follow every accepted position change, which keeps
                // HitTest and drawing in step.
                middleButton.Bounds = MiddleButtonRect;
                Invalidate();
            }
        }
        private int middleButtonCurrentPositionDot;
        #endregion


        #region 位置与尺寸=============================================
        /// <summary>
        /// 滚动块可移动轨道的总长度：控件长边减去内边距、侧边按钮和滚动块外间距。
        /// </summary>
        private int WidthOrHeight
        {
            get
            {
                // Example: bar height 200, InnerPaddingWidth 1, SideButtonLength 16,
                // MiddleButtonOutterSpace1 2 gives 200 - 2 - 32 - 4 = 162 pixels of track.
                int twoSideButtonLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength * 2 : 0;
                return BarLength - XTheme.InnerPaddingWidth*2 - twoSideButtonLength - XTheme.MiddleButtonOutterSpace1*2;
            }
        }

        /// <summary>
        /// 滚动块最大可滚动位置相对“起始点”的偏移值，从0开始计数。
        /// </summary>
        private int MiddleBtnMaxRelativeBeginDotOffsetValue
        {
            // This is a count of thumb positions, not an offset: offsets 0 through WidthOrHeight -
            // MiddleButtonLength are valid, so 162 - 16 + 1 = 147 positions. RefreshPresenter uses
            // it as the presenter's point count.
            get{return WidthOrHeight-MiddleButtonLength+1;}
        }

        /// <summary>
        /// 整个控件在滚动方向上的长度。
        /// </summary>
        private int BarLength
        {
            get
            {
                if(BarOrientation == Orientation.Vertical)
                    return CtlSize.Height;
                else
                    return CtlSize.Width;
            }
        }

        /// <summary>
        /// 起始点。滚动块能到达的最左边或最上边的坐标。
        /// </summary>
        private int BeginDot
        {
            get
            {
                int sideButtonLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength : 0;
                // Uses CtlLeft or CtlTop, so the result is in the same coordinate space as Bounds
                // and changes when the bar moves, which is why OnLocationChanged refreshes the
                // layout.
                int barStart = BarOrientation == Orientation.Horizontal ? CtlLeft : CtlTop;
                return barStart + XTheme.InnerPaddingWidth + sideButtonLength + XTheme.MiddleButtonOutterSpace1;
            }
        }

        /// <summary>
        /// 上边或左边侧按钮的位置。
        /// </summary>
        private Rectangle FirstSideButtonRect
        {
            get
            {
                int pad = XTheme.InnerPaddingWidth;
                int width, height;
                if (BarOrientation == Orientation.Vertical)
                {
                    if (XTheme.ShowSideButtons)
                    {
                        width = CtlSize.Width - pad * 2;
                        height = XTheme.SideButtonLength;
                        int available = BarLength - pad * 2;
                        // Negative space from tiny sizes is treated as zero so the button never
                        // gets a negative extent.
                        if (available < 0)
                            available = 0;
                        // When both buttons cannot fit at full length they share the space
                        // equally. Example: height 20, padding 1, SideButtonLength 16 gives 18
                        // available, less than 32, so each button is 9 tall.
                        if (available < XTheme.SideButtonLength * 2)
                            height = available / 2;
                    }
                    else
                        width = height = 0;
                }
                else
                {
                    if (XTheme.ShowSideButtons)
                    {
                        width = XTheme.SideButtonLength;
                        height = CtlSize.Height - pad * 2;
                        int available = BarLength - pad * 2;
                        if (available < 0)
                            available = 0;
                        if (available < XTheme.SideButtonLength * 2)
                            width = available / 2;
                    }
                    else
                        width = height = 0;
                }
                return new Rectangle(CtlLeft + pad, CtlTop + pad, width, height);
            }
        }

        /// <summary>
        /// 下边或右边侧按钮的位置。
        /// </summary>
        private Rectangle SecondSideButtonRect
        {
            get
            {
                // Sized like the first button and placed the same padding away from the far edge,
                // so both shrink together when space is short.
                Rectangle first = FirstSideButtonRect;
                if (BarOrientation == Orientation.Vertical)
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, Bounds.Bottom - XTheme.InnerPaddingWidth - first.Height, first.Width, first.Height);
                return new Rectangle(Bounds.Right - XTheme.InnerPaddingWidth - first.Width, CtlTop + XTheme.InnerPaddingWidth, first.Width, first.Height);
            }
        }

        /// <summary>
        /// 中间滚动块的位置。
        /// </summary>
        private Rectangle MiddleButtonRect
        {
            get
            {
                // The thumb is inset across the bar by MiddleButtonOutterSpace2 on both sides,
                // while its position along the bar comes from MiddleButtonCurrentPositionDot.
                if (BarOrientation == Orientation.Vertical)
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2, MiddleButtonCurrentPositionDot,
                        CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2, MiddleButtonLength);
                return new Rectangle(MiddleButtonCurrentPositionDot, CtlTop + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2,
                    MiddleButtonLength, CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2);
            }
        }

        /// <summary>
        /// 滚动块之前（上边或左边）的轨道区域。
        /// </summary>
        private Rectangle TrackBeforeMiddleRect
        {
            get
            {
                // Spans from BeginDot up to the thumb's leading edge, so it is empty when the
                // thumb sits at the start.
                if (BarOrientation == Orientation.Vertical)
                    return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, BeginDot, CtlSize.Width - XTheme.InnerPaddingWidth * 2, MiddleButtonCurrentPositionDot - BeginDot);
                return new Rectangle(BeginDot, CtlTop + XTheme.InnerPaddingWidth, MiddleButtonCurrentPositionDot - BeginDot, CtlSize.Height - XTheme.InnerPaddingWidth * 2);
            }
        }

        /// <summary>
        /// 滚动块之后（下边或右边）的轨道区域。
        /// </summary>
        private Rectangle TrackAfterMiddleRect
        {
            get
            {
                if (BarOrientation == Orientation.Vertical)
                {
                    int x = CtlLeft + XTheme.InnerPaddingWidth;
                    // Starts at the thumb's trailing edge and stops MiddleButtonOutterSpace1 short
                    // of the second side button.
                    int y = MiddleButtonRect.Bottom;
                    int width = CtlSize.Width - XTheme.InnerPaddingWidth * 2;
                    int height = SecondSideButtonRect.Top - y - XTheme.MiddleButtonOutterSpace1;
                    if (!XTheme.ShowSideButtons)
                        height += XTheme.SideButtonLength;
                    return new Rectangle(x, y, width, height);
                }
                else
                {
                    int y = CtlTop + XTheme.InnerPaddingWidth;
                    int x = MiddleButtonRect.Right;
                    int height = CtlSize.Height - XTheme.InnerPaddingWidth * 2;
                    int width = SecondSideButtonRect.Left - x - XTheme.MiddleButtonOutterSpace1;
                    if (!XTheme.ShowSideButtons)
                        width += XTheme.SideButtonLength;
                    return new Rectangle(x, y, width, height);
                }
            }
        }

        /// <summary>
        /// Arrow direction for the first side button: up on a vertical bar, left on a horizontal
        /// one.
        /// </summary>
        private ForePathRatoteDirection FirstSideButtonDirection
        {
            get
            {
                if (BarOrientation == Orientation.Vertical)
                    return ForePathRatoteDirection.Up;
                return ForePathRatoteDirection.Left;
            }
        }

        /// <summary>
        /// Arrow direction for the second side button: down on a vertical bar, right on a
        /// horizontal one.
        /// </summary>
        private ForePathRatoteDirection SecondSideButtonDirection
        {
            get
            {
                if (BarOrientation == Orientation.Vertical)
                    return ForePathRatoteDirection.Down;
                return ForePathRatoteDirection.Right;
            }
        }

        /// <summary>
        /// 两个侧按钮之间的那条中线的位置。不显示侧按钮时为空。
        /// </summary>
        private Rectangle ExtraMiddleLineRect
        {
            get
            {
                if (BarOrientation == Orientation.Vertical)
                {
                    if (!XTheme.ShowSideButtons)
                        return Rectangle.Empty;
                    // Runs from the centre of the first side button to the centre of the second:
                    // it starts half a button in and is one button length shorter than the padded
                    // bar, and it is centred across the bar with thickness ExtraMiddleLineLength.
                    int y = CtlTop + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                    int x = CtlLeft + (CtlSize.Width - XTheme.ExtraMiddleLineLength) / 2;
                    int height = CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;
                    return new Rectangle(x, y, XTheme.ExtraMiddleLineLength, height);
                }
                else
                {
                    if (!XTheme.ShowSideButtons)
                        return Rectangle.Empty;
                    int x = CtlLeft + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                    int y = CtlTop + (CtlSize.Height - XTheme.ExtraMiddleLineLength) / 2;
                    int width = CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;
                    return new Rectangle(x, y, width, XTheme.ExtraMiddleLineLength);
                }
            }
        }
        #endregion


        #region 鼠标处理=========================================
        /// <summary>
        /// 判断某点落在滚动条的哪个部分。
        /// </summary>
        private ScrollPart HitTest(Point p)
        {
            // Side buttons are tested first, so they win wherever rectangles overlap.
            if (FirstSideButtonRect.Contains(p))
                return ScrollPart.FirstSideButton;
            if (SecondSideButtonRect.Contains(p))
                return ScrollPart.SecondSideButton;
            // A hidden thumb is skipped; its area is not covered by either track rectangle, so
            // such points return None.
            if (MiddleButtonRect.Contains(p) && middleButtonVisible)
                return ScrollPart.MiddleButton;
            if (TrackBeforeMiddleRect.Contains(p))
                return ScrollPart.TrackBeforeMiddle;
            if (TrackAfterMiddleRect.Contains(p))
                return ScrollPart.TrackAfterMiddle;
            return ScrollPart.None;
        }

        private void MouseDownAt(Point p)
        {
            ScrollPart part = HitTest(p);

            // A thumb press only arms dragging; the value changes on later mouse moves.
            if (part == ScrollPart.MiddleButton)
            {
                isDraggingMiddleButton = true;
                lastMousePoint = p;
                return;
            }

            if (part != ScrollPart.None)
            {
                isPressingPart = true;
                pressedPart = part;
                currentMousePoint = p;
                // One step happens immediately on press; the timer then supplies the repeats after
                // its first interval.
                ScrollByPart(part);
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// 按所按部分滚动一小格或一大格。
        /// </summary>
        private void ScrollByPart(ScrollPart part)
        {
            // ScrollPart.None and MiddleButton leave amount at 0, so no change is made for them.
            int amount = 0;
            switch (part)
            {
                case ScrollPart.FirstSideButton:
                    amount = -SmallChange;
                    break;
                case ScrollPart.SecondSideButton:
                    amount = SmallChange;
                    break;
                case ScrollPart.TrackBeforeMiddle:
                    amount = -LargeChange;
                    break;
                case ScrollPart.TrackAfterMiddle:
                    amount = LargeChange;
                    break;
            }

            if (amount != 0)
                ValueAdd(amount);
        }

        private void UpdateCurrentMousePoint(Point p)
        {
            currentMousePoint = p;
        }

        /// <summary>
        /// 拖动滚动块。
        /// </summary>
        private void DragMiddleButton(Point p)
        {
            int delta;
            if (BarOrientation == Orientation.Vertical)
            {
                // Moves with the pointer outside the span the thumb can cover are ignored, and
                // lastMousePoint is not updated for them; when the pointer returns, the delta is
                // measured from the last accepted point.
                if (p.Y < BeginDot)
                    return;
                if (p.Y > MiddleButtonMaxPositionDot + MiddleButtonLength)
                    return;
                delta = p.Y - lastMousePoint.Y;
            }
            else
            {
                if (p.X < BeginDot)
                    return;
                if (p.X > MiddleButtonMaxPositionDot + MiddleButtonLength)
                    return;
                delta = p.X - lastMousePoint.X;
            }

            // The thumb is moved by the same number of pixels the pointer moved since the last
            // accepted point, not placed under the pointer.
            if (delta != 0)
                MoveMiddleButton(delta);

            lastMousePoint = p;
        }

        /// <summary>
        /// 按住按钮或轨道不放时，由timer重复滚动。
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // The first tick after a press switches to the fast repeat rate; OnMouseUp restores
            // the slower initial delay.
            if (timer.Interval != 50)
                timer.Interval = 50;
            // Repeats only while the pointer is over the pressed part. Example: holding the track
            // before the thumb, once the thumb has moved under the pointer HitTest returns
            // MiddleButton, so paging stops there.
            if (pressedPart == HitTest(currentMousePoint))
                ScrollByPart(pressedPart);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if(e.Button == MouseButtons.Left)
                MouseDownAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if(e.Button == MouseButtons.Left)
            {
                // Both modes end together on left release and the timer is reset for the next
                // press.
                isDraggingMiddleButton = false;
                isPressingPart = false;
                pressedPart = ScrollPart.None;
                timer.Enabled = false;
                timer.Interval = 400;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Pointer tracking for the repeat timer and dragging are independent flags;
            // MouseDownAt sets at most one of them.
            if(isPressingPart)
                UpdateCurrentMousePoint(e.Location);
            if(isDraggingMiddleButton)
                DragMiddleButton(e.Location);
        }
        #endregion


        #region 刷新=========================================
        /// <summary>
        /// 根据刻度范围和轨道长度更新点与值的对应关系。
        /// </summary>
        private void RefreshPresenter()
        {
            if (presenter == null)
                return;

            // Inclusive count of integer values. Example: Minimum 0, Maximum 100 gives 101 values.
            int valueCount = Maximum - Minimum + 1;
            int pointCount = MiddleBtnMaxRelativeBeginDotOffsetValue;
            // With both counts unchanged the presenter is kept, but the thumb is still synced: a
            // moved bar moves its track, and the thumb's position is absolute. A thumb still
            // inside its value's run stays where it is.
            if (valueCount == presenter.ValueCount && pointCount == presenter.PointCount)
            {
                SyncMiddleButtonWithValue();
                return;
            }

            // New counts rebuild the mapping, then the thumb is moved if the current value's pixel
            // run no longer contains it.
            presenter.SetPointAndValueCount(pointCount, valueCount);
            SyncMiddleButtonWithValue();
            Invalidate();
        }

        /// <summary>
        /// 当滚动块的位置不在当前值所对应的点范围内时，移动滚动块。
        /// </summary>
        private void SyncMiddleButtonWithValue()
        {
            int begin = BeginDot;
            int firstPoint, lastPoint;
            // The presenter returns the run of track offsets that represent this value index;
            // adding BeginDot turns them into coordinates comparable to the thumb position.
            presenter.GetPointIndexFromValueIndex(Value - Minimum, out firstPoint, out lastPoint);
            firstPoint += begin;
            lastPoint += begin;

            // A thumb already inside its value's run is left alone, so dragging within one value's
            // pixels is not snapped back.
            if (MiddleButtonCurrentPositionDot >= firstPoint && MiddleButtonCurrentPositionDot <= lastPoint)
                return;

            // The maximum goes to the last point of its run so the thumb reaches the track's end;
            // every other value goes to the first point of its run.
            if (Value == Maximum)
                MiddleButtonCurrentPositionDot = lastPoint;
            else
                MiddleButtonCurrentPositionDot = firstPoint;
            Invalidate();
        }

        /// <summary>
        /// 移动滚动块并据此更新当前值。
        /// </summary>
        private void MoveMiddleButton(int delta)
        {
            // The setter clamps the new position to the track before it is converted back to a
            // value.
            MiddleButtonCurrentPositionDot += delta;
            int pointIndex = MiddleButtonCurrentPositionDot - BeginDot;
            int valueIndex = 0;
            // The clamped offset from BeginDot is turned into a value index, and Value = Minimum +
            // index then raises ValueChanged only if the value actually changed.
            presenter.GetExactValueIndexFromPointIndex(pointIndex, out valueIndex);
            Value = Minimum + valueIndex;
        }

        /// <summary>
        /// 如果滚动块的有效滚动范围大于10，返回真。否则返回假。
        /// </summary>
        private bool CanShowMiddleButton()
        {
            // Computes the same track length as WidthOrHeight; the thumb is shown only when more
            // than 10 pixels remain, matching the 10-pixel minimum thumb length.
            int length = BarLength - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace1 * 2;
            if(XTheme.ShowSideButtons)
                length -= XTheme.SideButtonLength * 2;

            return length > 10;
        }

        public void Refresh()
        {
            // Visibility is decided before the bounds are set, so a disabled or too-short bar
            // hides its thumb.
            middleButtonVisible = CanShowMiddleButton() && Enabled;
            middleButton.Visible = middleButtonVisible;
            firstSideButton.Bounds = FirstSideButtonRect;
            secondSideButton.Bounds = SecondSideButtonRect;
            middleButton.Bounds = MiddleButtonRect;
            // Runs last because the presenter's point count depends on the thumb length and track
            // computed from the current bounds and theme.
            RefreshPresenter();
        }

        private void RefreshLayout()
        {
            middleButtonVisible = CanShowMiddleButton() && Enabled;
            middleButton.Visible = middleButtonVisible;
            firstSideButton.Bounds = FirstSideButtonRect;
            secondSideButton.Bounds = SecondSideButtonRect;
            middleButton.Bounds = MiddleButtonRect;
            RefreshPresenter();
        }

        private void RefreshCore()
        {
            // Theme settings such as ShowSideButtons and SideButtonLength must reach the buttons
            // before their bounds are recomputed from the same theme.
            ApplyThemeToButtons();
            RefreshLayout();
            Invalidate();
        }
        #endregion


        #region 三个按钮=========================================
        private void CreateButtons()
        {
            firstSideButton = new WLButton(Owner);
            secondSideButton = new WLButton(Owner);
            middleButton = new WLButton(Owner);

            // All three buttons keep drawing as pressed when the pointer leaves while held, which
            // suits dragging and auto-repeat.
            middleButton.PressedLeaveDrawAsPressed = true;
            firstSideButton.PressedLeaveDrawAsPressed = true;
            secondSideButton.PressedLeaveDrawAsPressed = true;

            // Added as lightweight children of this container, so they share its owner's drawing
            // surface and coordinate space.
            WLControls.Add(firstSideButton);
            WLControls.Add(secondSideButton);
            WLControls.Add(middleButton);

            firstSideButton.RotateDirection = FirstSideButtonDirection;
            secondSideButton.RotateDirection = SecondSideButtonDirection;

            ApplyThemeToButtons();

            // The thumb's grip lines are drawn from this control's handler on top of the button's
            // own painting.
            middleButton.Paint += new PaintEventHandler(MiddleButton_Paint);
        }

        /// <summary>
        /// 将主题应用到两个侧按钮和中间滚动块上。
        /// </summary>
        private void ApplyThemeToButtons()
        {
            firstSideButton.SetNewTheme(XTheme.SideButtonTheme);
            secondSideButton.SetNewTheme(XTheme.SideButtonTheme);
            middleButton.SetNewTheme(XTheme.MdlButtonTheme);

            firstSideButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            secondSideButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            firstSideButton.ForePathSize = XTheme.SideButtonForePathSize;
            secondSideButton.ForePathSize = XTheme.SideButtonForePathSize;
            firstSideButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            secondSideButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            firstSideButton.BorderType = secondSideButton.BorderType = XTheme.SideButtonBorderType;
            // Side button visibility follows the theme; the layout code gives hidden buttons zero
            // size so they take no track space.
            firstSideButton.Visible = secondSideButton.Visible = XTheme.ShowSideButtons;
        }

        /// <summary>
        /// 先将三个按钮复位，再给某点所在的按钮设置状态。
        /// </summary>
        private void SetButtonStateAt(Point p, SkinButtonState state)
        {
            // All three are reset first so at most one button carries the given state; a point
            // over the track or outside leaves all of them Normal.
            firstSideButton.State = SkinButtonState.Normal;
            secondSideButton.State = SkinButtonState.Normal;
            middleButton.State = SkinButtonState.Normal;

            switch (HitTest(p))
            {
                case ScrollPart.FirstSideButton:
                    firstSideButton.State = state;
                    break;
                case ScrollPart.SecondSideButton:
                    secondSideButton.State = state;
                    break;
                case ScrollPart.MiddleButton:
                    middleButton.State = state;
                    break;
            }
        }
        #endregion


        #region 绘制=========================================
        /// <summary>绘制背景。</summary>
        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBackground(g, clipRect);

            if (XTheme.DrawBackground)
                PaintBackgroundCore(g);

            if (XTheme.DrawExtraMiddleLine)
            {
                // Smoothing is switched to HighSpeed for the line fill only, scoped by the using
                // block.
                using (NewSmoothModeGraphics smooth = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    using (SolidBrush brush = new SolidBrush(XTheme.ExtraMiddleLineColor))
                        g.FillRectangle(brush, ExtraMiddleLineRect);
                }
            }
        }
        /// <summary>绘制边框。</summary>
        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            if (XTheme.DrawBorder)
                PaintBorderCore(g);
        }
        /// <summary>绘制内容。</summary>
        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
        }

        private void PaintBackgroundCore(Graphics g)
        {
            // Both background and border use the same BackgroundRadius, so their corners line up.
            BasicBlockPainter.RenderFlatBackground(g, Bounds, XTheme.BackColor, ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }
        private void PaintBorderCore(Graphics g)
        {
            BasicBlockPainter.RenderBorder(g, Bounds, XTheme.BorderColor, ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }

        /// <summary>
        /// 在中间滚动块上绘制三道双色短线。
        /// </summary>
        private void MiddleButton_Paint(object sender, PaintEventArgs e)
        {
            const int MIDDLELINES_LENGTH = 8;

            if (!XTheme.DrawLinesInMiddleButton)
                return;
            // The three grip line pairs span 8 pixels; they are skipped when the thumb is too
            // short to fit them plus MiddleBtnLineOutterSpace1 on both ends.
            if (MiddleButtonLength < MIDDLELINES_LENGTH + XTheme.MiddleBtnLineOutterSpace1 * 2)
                return;

            Pen pen1 = new Pen(XTheme.MiddleButtonLine1Color);
            Pen pen2 = new Pen(XTheme.MiddleButtonLine2Color);
            // The clip rectangle is used as the thumb's drawing area when placing the lines.
            Rectangle r = e.ClipRectangle;

            if (BarOrientation == Orientation.Vertical)
            {
                int left = r.Left + XTheme.MiddleBtnLineOutterSpace2;
                int right = r.Right - XTheme.MiddleBtnLineOutterSpace2 - 1;
                // Each pass draws a 2-pixel pair and moves 3 pixels, giving rows y, y+1, y+3, y+4,
                // y+6, y+7, an 8-pixel band centred along the thumb. Example: height 20 gives y =
                // top + 6.
                int y = r.Top + (r.Height - MIDDLELINES_LENGTH) / 2;
                for (int i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, left, y, right, y);
                    e.Graphics.DrawLine(pen2, left, y + 1, right, y + 1);
                    y += 3;
                }
            }
            else
            {
                // Same pattern turned sideways: three 2-pixel columns 3 pixels apart, centred
                // along a horizontal thumb.
                int x = r.Left + (r.Width - MIDDLELINES_LENGTH) / 2;
                int top = r.Top + XTheme.MiddleBtnLineOutterSpace2;
                int bottom = r.Bottom - XTheme.MiddleBtnLineOutterSpace2 - 1;
                for (int i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, x, top, x, bottom);
                    e.Graphics.DrawLine(pen2, x + 1, top, x + 1, bottom);
                    x += 3;
                }
            }

            pen1.Dispose();
            pen2.Dispose();
        }
        #endregion


        #region 重写自基类的方法----------------------------------------------
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A new size changes the track length, thumb length and point count, so the whole
            // layout and mapping are recomputed.
            RefreshLayout();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The layout rectangles and BeginDot use absolute CtlLeft/CtlTop, so moving the bar
            // requires repositioning the child buttons and the thumb.
            RefreshLayout();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Returns until the buttons exist, since the rest of this method touches them.
            if (firstSideButton == null)
                return;

            secondSideButton.Enabled = Enabled;
            firstSideButton.Enabled = Enabled;
            // A disabled bar hides its thumb; the side buttons stay visible but are disabled.
            middleButtonVisible = CanShowMiddleButton() && Enabled;
            middleButton.Visible = middleButtonVisible;
            Invalidate();
        }
        #endregion


        #region 公开方法
        /// <summary>
        /// 在滚动条的当前值上增加amount。减为小于Minimum时，按Minimum算。加为大于Maximum时，按Maximum算。
        /// </summary>
        public void ValueAdd(int amount)
        {
            int i = Value;
            i += amount;

            // Clamps instead of throwing. Example: Value 95, Maximum 100, amount 10 gives 105,
            // which becomes 100.
            if (i < Minimum)
                i = Minimum;
            if (i > Maximum)
                i = Maximum;

            Value = i;
        }

        public void SmallAdd()
        {
            ValueAdd(SmallChange);
        }
        public void SmallSub()
        {
            ValueAdd(-SmallChange);
        }
        public void LargeAdd()
        {
            ValueAdd(LargeChange);
        }
        public void LargeSub()
        {
            ValueAdd(-LargeChange);
        }
        #endregion

        /// <summary>
        /// 滚动条上可被点中的部分。
        /// </summary>
        private enum ScrollPart
        {
            /// <summary>
            /// Result of HitTest and the part stored at a press; None means the point hit no active
            /// part.
            /// </summary>
            None,
            FirstSideButton,
            SecondSideButton,
            MiddleButton,
            TrackBeforeMiddle,
            TrackAfterMiddle
        }
    }
}
