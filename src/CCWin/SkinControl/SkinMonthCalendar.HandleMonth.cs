using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinMonthCalendar
    {
        /// <summary>
        /// Fills the 42 day cells for the month: the first of the month sits in its weekday's
        /// column (Sunday first, as the headings), the cells before and after it show the
        /// neighbouring months' days in grey, and today is drawn in red. Each cell keeps its date
        /// in its Tag.
        /// </summary>
        private void HandleMonth(int year, int month)
        {
            DateTime first = new DateTime(year, month, 1);
            DateTime start = first.AddDays(-(int)first.DayOfWeek);
            label2.Text = year + "-" + month;
            for (int i = 0; i < 42; i++)
            {
                DateTime day = start.AddDays(i);
                Control cell = GetControl("day" + i);
                cell.Text = day.Day.ToString();
                cell.Tag = day;
                cell.BackColor = Color.Transparent;
                if (day == DateTime.Today)
                {
                    cell.ForeColor = Color.Red;
                }
                else if (day.Month != month)
                {
                    cell.ForeColor = Color.Gray;
                }
                else
                {
                    cell.ForeColor = Color.FromArgb(44, 74, 137);
                }
            }
        }
    }
}
