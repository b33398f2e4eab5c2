using System;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class WLScrollBar
    {
        /// <summary>
        /// 构造WLScrollBar。
        /// </summary>
        /// <param name="owner">应用主题的控件。</param>
        /// <param name="orientation">滚动条方向。</param>
        public WLScrollBar(Control owner, Orientation orientation)
            : base(owner)
        {
            barOrientation = orientation;
            presenter = new CutePointAndValuePresenter();

            // The first repeat waits 400 ms; OnTimerTick then shortens the interval to 50 ms.
            timer = new Timer();
            timer.Interval = 400;
            timer.Tick += new EventHandler(OnTimerTick);

            // Set on the field, not through XTheme, whose first read refreshes the buttons that
            // do not exist yet.
            xtheme = new SkinScrollBarThemeBase();

            // The ranges a ScrollBar starts with.
            max = 100;
            smallChange = 1;
            largeChange = 10;
            middleButtonLengthPercentage = 20;

            CreateButtons();
            RefreshLayout();
        }
    }
}
