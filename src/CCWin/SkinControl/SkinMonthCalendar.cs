/*
 * A drop-down month calendar built from plain child controls. It has a row of seven weekday
 * labels, a 6×7 grid of day cells, four small labels that act as previous/next year and month
 * buttons, a close button and a status line along the bottom. Currentdate holds the month on show;
 * each navigation handler changes it and then passes its year and month to HandleMonth. Hovering a
 * day cell highlights it and shows its weekday and date in the status line. Clicking a cell hands
 * its date to the owning SkinDateTimePicker and closes the drop-down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(MonthCalendar))]
    public partial class SkinMonthCalendar : UserControl
    {
        private Bitmap normalbg = Properties.Resources.normalbg;
        /// <summary>
        /// Weekday names from Sunday to Saturday, so indexing with (int)DayOfWeek, where Sunday is
        /// 0, picks the right name; both the header row and the status line use it.
        /// </summary>
        private string[] week = new string[] { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
        private DateTime[] dayValue = new DateTime[42];
        /// <summary>
        /// 所属的日期选择控件
        /// </summary>
        public SkinDateTimePicker SkinTimerPicker;

        /// <summary>
        /// 目前的年份和月份
        /// </summary>
        private DateTime Currentdate;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// SkinButton3, SkinButton1, SkinButton2 and SkinButton4 are Labels used as buttons:
        /// previous year, previous month, next month and next year, as their Click handlers show.
        /// </summary>
        private SkinButton btnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label SkinButton3;
        private System.Windows.Forms.Label SkinButton1;
        private System.Windows.Forms.Label SkinButton2;
        private System.Windows.Forms.Label SkinButton4;

        public SkinMonthCalendar()
        {
            InitializeComponent();
            // Double buffering with AllPaintingInWmPaint cuts flicker, and ResizeRedraw repaints
            // the whole control on resize; the picker constructor below sets none of these styles.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
            base.BackColor = Color.Transparent;
            btnClose.BackgroundImage = Properties.Resources.btn_close;
            this.BackgroundImage = normalbg;
            CreateDayLabels();
            // The parameterless constructor shows a fixed month and leaves SkinTimerPicker null.
            // The month and year buttons move on from that month; a day click and the close
            // button change nothing, because their handlers check for a null picker first.
            Currentdate = new DateTime(2010, 2, 1);
            HandleMonth(Currentdate.Year, Currentdate.Month);
        }

        /// <summary>
        /// 必实例化SkinDateTimePicker对象
        /// </summary>
        public SkinMonthCalendar(SkinDateTimePicker AlPicker)
        {
            // Unlike the parameterless constructor, this one gives the four navigation labels
            // their arrow images and starts on the current month.
            InitializeComponent();
            base.BackColor = Color.Transparent;
            this.SkinTimerPicker = AlPicker;
            SkinButton3.Image = Properties.Resources.year_left;
            SkinButton1.Image = Properties.Resources.left;
            SkinButton2.Image = Properties.Resources.right;
            SkinButton4.Image = Properties.Resources.year_right;
            btnClose.BackgroundImage = Properties.Resources.btn_close;
            this.BackgroundImage = normalbg;
            Currentdate = DateTime.Today;
            // The 42 day cells are created before HandleMonth runs, so they already exist when the
            // month is laid out into them.
            CreateDayLabels();
            HandleMonth(Currentdate.Year, Currentdate.Month);
            // The status line starts with today's weekday name followed by " -year-month-day",
            // without zero padding.
            label1.Text = week[(int)DateTime.Today.DayOfWeek] + " -" + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
        }
        #region 生成显示日期单元格
        /// <summary>
        /// 生成显示日期单元格
        /// </summary>
        private void CreateDayLabels()
        {
            // This local array hides the week field, so the header text has to be read through
            // this.week.
            SkinLabel[] week = new SkinLabel[7];
            for (int i = 0; i < 7; i++)
            {
                week[i] = new SkinLabel();
                week[i].ArtTextStyle = ArtTextStyle.None;
                week[i].Text = this.week[i];
                week[i].Size = new Size(20, 16);
                week[i].Font = new System.Drawing.Font("微软雅黑", 9.5f);
                // Header columns sit 25 px apart, so the Saturday label (i = 6) lands at x = 153.
                week[i].Location = new System.Drawing.Point(3 + i * 25, 25);
                week[i].ForeColor = Color.FromArgb(44, 74, 137);
            }
            // Saturday and Sunday headers are drawn in a pink tone; the other five keep the blue
            // set in the loop.
            week[6].ForeColor = Color.FromArgb(255, 128, 128);
            week[0].ForeColor = week[6].ForeColor;
            this.Controls.AddRange(week);
            SkinLabel[] span = new SkinLabel[42];
            for (int i = 0; i < 42; i++)
            {
                span[i] = new SkinLabel();
                // Cell i goes to column i % 7 and row i / 7. For example, i = 15 gives column 1
                // and row 2, which is x = 26 and y = 83. The last row starts at y = 137 and ends
                // at 151, just above the status line at y = 157.
                int x = 1 + (i % 7) * 25;
                int y = 47 + (i / 7) * 18;
                span[i].ArtTextStyle = ArtTextStyle.None;
                // Names day0 to day41 give each cell a unique key that GetControl can look up.
                span[i].Name = "day" + i.ToString();
                span[i].Size = new Size(23, 14);
                span[i].Font = new System.Drawing.Font("微软雅黑", 8);
                span[i].Location = new System.Drawing.Point(x, y);
                span[i].TextAlign = ContentAlignment.MiddleRight;
                span[i].MouseEnter += new EventHandler(SkinDateTimePicker_MouseEnter);
                span[i].MouseLeave += new EventHandler(SkinDateTimePicker_MouseLeave);
                span[i].MouseClick += new MouseEventHandler(SkinDateTimePicker_MouseClick);
                this.Controls.Add(span[i]);
            }
        }
        #endregion
        #region 得到表示由表示 name 的对象名称指定的控件的引用
        /// <summary>
        /// 得到控件
        /// </summary>
        private System.Windows.Forms.Control GetControl(string s)
        {
            // The ControlCollection string indexer matches on Name and yields null when no direct
            // child has that name; it does not search nested controls.
            return this.Controls[s];
        }
        #endregion
        #region 寻找指定父容器的子控件
        /// <summary>
        /// 根据控件名称查看该控件
        /// </summary>
        /// <param name="p_Control">表示当前活动窗口</param>
        /// <param name="p_ControlName">控件名称</param>
        /// <returns></returns>
        public static Control FindControl(Control p_Control, string p_ControlName)
        {
            // A depth-first search that checks the control itself before its children, so a
            // matching root wins. It returns the first match in Controls order, or null once the
            // whole subtree has been checked.
            if (p_Control.Name == p_ControlName)
            {
                return p_Control;
            }

            for (int i = 0; i < p_Control.Controls.Count; ++i)
            {
                Control tempCrl = FindControl(p_Control.Controls[i], p_ControlName);

                if (tempCrl != null)
                {
                    return tempCrl;
                }

            }

            return null;
        }
        #endregion
        #region 选择日期
        private void SkinDateTimePicker_MouseClick(object sender, MouseEventArgs e)
        {
            // The cast holds because this handler is attached only to the day cells.
            var span = (SkinLabel)sender;
            if (SkinTimerPicker != null)
            {

                // The date is the one HandleMonth kept in the clicked cell's Tag, so a day of a
                // neighbouring month is written with its own month: clicking "5" in March 2024
                // writes "2024-3-5".
                DateTime dt = Convert.ToDateTime(span.Tag);
                SkinTimerPicker.text = dt.Year + "-" + dt.Month + "-" + dt.Day;
                // The text is set before the drop-down is closed, so the picker already holds the
                // chosen date when it closes.
                SkinTimerPicker.SkinDropDownClose();
            }
        }
        #endregion
        #region 释放控件
        /// <summary>
        /// 退出控件
        /// </summary>
        private void SkinDateTimePicker_CloseEventHandle(object sender, System.EventArgs e)
        {
            if (SkinTimerPicker != null)
            {
                SkinTimerPicker.SkinDropDownClose();
            }
        }
        #endregion
        #region 日期鼠标事件
        /// <summary>
        /// 移入
        /// </summary>
        private void SkinDateTimePicker_MouseEnter(object sender, System.EventArgs e)
        {
            var s = (SkinLabel)sender;
            // Uses the same light blue as the navigation labels' hover colour. MouseLeave clears
            // it, so only the cell under the pointer stays highlighted.
            s.BackColor = Color.FromArgb(168, 219, 255);
            if (s.Tag != null)
            {
                DateTime dt = Convert.ToDateTime(s.Tag);
                // Shows, for example, "周一 -year-3-4" for a Monday; a cell without a Tag falls back
                // to today's date.
                label1.Text = week[(int)dt.DayOfWeek] + "" + " -" + dt.Year + "-" + dt.Month + "-" + dt.Day;
            }
            else
            {
                label1.Text = week[(int)DateTime.Today.DayOfWeek] + " -" + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;
            }
        }
        /// <summary>
        /// 离开
        /// </summary>
        private void SkinDateTimePicker_MouseLeave(object sender, System.EventArgs e)
        {
            var s = (SkinLabel)sender;
            s.BackColor = Color.Transparent;
        }
        #endregion
        #region 关闭按钮事件
        /// <summary>
        /// 关闭按钮进入
        /// </summary>
        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            // On leave, the status line is cleared rather than set back to the date it showed
            // before.
            label1.Text = "单击关闭";
        }
        /// <summary>
        /// 关闭按钮离开
        /// </summary>
        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            label1.Text = "";
        }
        #endregion
        #region 设置月份
        /// <summary>
        /// 上一年        
        /// </summary>
        private void SkinButton3_Click(object sender, EventArgs e)
        {
            // Only the year and month are passed on, so the day clamping done by AddYears and
            // AddMonths does not matter. For example, stepping back one month from day 31 into a
            // 30-day month gives day 30, and the same month is shown.
            Currentdate = Currentdate.AddYears(-1);
            HandleMonth(Currentdate.Year, Currentdate.Month);
        }
        /// <summary>
        /// 上一月
        /// </summary>
        private void SkinButton1_Click(object sender, EventArgs e)
        {
            Currentdate = Currentdate.AddMonths(-1);
            HandleMonth(Currentdate.Year, Currentdate.Month);
        }
        /// <summary>
        /// 下一月
        /// </summary>
        private void SkinButton2_Click(object sender, EventArgs e)
        {
            Currentdate = Currentdate.AddMonths(1);
            HandleMonth(Currentdate.Year, Currentdate.Month);
        }
        /// <summary>
        /// 下一年
        /// </summary>
        private void SkinButton4_Click(object sender, EventArgs e)
        {
            Currentdate = Currentdate.AddYears(1);
            HandleMonth(Currentdate.Year, Currentdate.Month);
        }
        #endregion
        #region 按钮事件
        /// <summary>
        /// 上一年进入
        /// </summary>
        private void SkinButton3_MouseEnter(object sender, EventArgs e)
        {
            // These eight handlers give the four navigation labels the same hover highlight as the
            // day cells.
            SkinButton3.BackColor = Color.FromArgb(168, 219, 255);
        }
        /// <summary>
        /// 上一年离开
        /// </summary>
        private void SkinButton3_MouseLeave(object sender, EventArgs e)
        {
            SkinButton3.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 上一月进入
        /// </summary>
        private void SkinButton1_MouseEnter(object sender, EventArgs e)
        {
            SkinButton1.BackColor = Color.FromArgb(168, 219, 255);
        }
        /// <summary>
        /// 上一月离开
        /// </summary>
        private void SkinButton1_MouseLeave(object sender, EventArgs e)
        {
            SkinButton1.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 下一月进入
        /// </summary>
        private void SkinButton2_MouseEnter(object sender, EventArgs e)
        {
            SkinButton2.BackColor = Color.FromArgb(168, 219, 255);
        }
        /// <summary>
        /// 下一月离开
        /// </summary>
        private void SkinButton2_MouseLeave(object sender, EventArgs e)
        {
            SkinButton2.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 下一年进入
        /// </summary>
        private void SkinButton4_MouseEnter(object sender, EventArgs e)
        {
            SkinButton4.BackColor = Color.FromArgb(168, 219, 255);
        }
        /// <summary>
        /// 下一年离开
        /// </summary>
        private void SkinButton4_MouseLeave(object sender, EventArgs e)
        {
            SkinButton4.BackColor = Color.Transparent;
        }
        #endregion

        #region 释放托管资源
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; base.Dispose disposes the
            // child controls, including the day cells added in code.
            if (disposing)
            {
                if(components != null)
                     components.Dispose();
            }
            base.Dispose(disposing);

        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Builds the fixed 180×180 layout. The navigation labels sit along y = 5, flanking label2
        /// at x = 44; the close button is at the top right, and label1 is the 18 px status line at
        /// the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinMonthCalendar));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SkinButton3 = new System.Windows.Forms.Label();
            this.SkinButton1 = new System.Windows.Forms.Label();
            this.SkinButton2 = new System.Windows.Forms.Label();
            this.SkinButton4 = new System.Windows.Forms.Label();
            this.btnClose = new SkinButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(44, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "label2";
            // 
            // SkinButton3
            // 
            this.SkinButton3.BackColor = System.Drawing.Color.Transparent;
            this.SkinButton3.Location = new System.Drawing.Point(5, 5);
            this.SkinButton3.Name = "SkinButton3";
            this.SkinButton3.Size = new System.Drawing.Size(13, 13);
            this.SkinButton3.TabIndex = 3;
            this.SkinButton3.Click += new System.EventHandler(this.SkinButton3_Click);
            this.SkinButton3.MouseEnter += new System.EventHandler(this.SkinButton3_MouseEnter);
            this.SkinButton3.MouseLeave += new System.EventHandler(this.SkinButton3_MouseLeave);
            // 
            // SkinButton1
            // 
            this.SkinButton1.BackColor = System.Drawing.Color.Transparent;
            this.SkinButton1.Location = new System.Drawing.Point(23, 5);
            this.SkinButton1.Name = "SkinButton1";
            this.SkinButton1.Size = new System.Drawing.Size(13, 13);
            this.SkinButton1.TabIndex = 4;
            this.SkinButton1.Click += new System.EventHandler(this.SkinButton1_Click);
            this.SkinButton1.MouseEnter += new System.EventHandler(this.SkinButton1_MouseEnter);
            this.SkinButton1.MouseLeave += new System.EventHandler(this.SkinButton1_MouseLeave);
            // 
            // SkinButton2
            // 
            this.SkinButton2.BackColor = System.Drawing.Color.Transparent;
            this.SkinButton2.Location = new System.Drawing.Point(124, 5);
            this.SkinButton2.Name = "SkinButton2";
            this.SkinButton2.Size = new System.Drawing.Size(13, 13);
            this.SkinButton2.TabIndex = 5;
            this.SkinButton2.Click += new System.EventHandler(this.SkinButton2_Click);
            this.SkinButton2.MouseEnter += new System.EventHandler(this.SkinButton2_MouseEnter);
            this.SkinButton2.MouseLeave += new System.EventHandler(this.SkinButton2_MouseLeave);
            // 
            // SkinButton4
            // 
            this.SkinButton4.BackColor = System.Drawing.Color.Transparent;
            this.SkinButton4.Location = new System.Drawing.Point(141, 5);
            this.SkinButton4.Name = "SkinButton4";
            this.SkinButton4.Size = new System.Drawing.Size(13, 13);
            this.SkinButton4.TabIndex = 6;
            this.SkinButton4.Click += new System.EventHandler(this.SkinButton4_Click);
            this.SkinButton4.MouseEnter += new System.EventHandler(this.SkinButton4_MouseEnter);
            this.SkinButton4.MouseLeave += new System.EventHandler(this.SkinButton4_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ControlState = ControlState.Normal;
            this.btnClose.DownBack = ((System.Drawing.Image)(resources.GetObject("btnClose.DownBack")));
            this.btnClose.DrawType = DrawStyle.Img;
            this.btnClose.Location = new System.Drawing.Point(159, 3);
            this.btnClose.MouseBack = ((System.Drawing.Image)(resources.GetObject("btnClose.MouseBack")));
            this.btnClose.Name = "btnClose";
            this.btnClose.NormlBack = ((System.Drawing.Image)(resources.GetObject("btnClose.NormlBack")));
            this.btnClose.Size = new System.Drawing.Size(16, 16);
            this.btnClose.TabIndex = 1;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.SkinDateTimePicker_CloseEventHandle);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            // 
            // SkinMonthCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SkinButton4);
            this.Controls.Add(this.SkinButton2);
            this.Controls.Add(this.SkinButton1);
            this.Controls.Add(this.SkinButton3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label1);
            this.Name = "SkinMonthCalendar";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
