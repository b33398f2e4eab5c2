using System;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A drop-down that shows one control, such as a <see cref="SkinMonthCalendar"/>, under its
    /// owner, at the control's size. It closes on a click outside it (AutoClose) and is shown
    /// once: after it has closed it disposes itself and the control.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class SkinDropDown : ToolStripDropDown
    {
        private readonly ToolStripControlHost host;

        public SkinDropDown(Control content)
        {
            AutoSize = false;
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Items.Add(host);
            FitContent(content, EventArgs.Empty);
            // The control may still be scaled to its font once it is hosted.
            content.SizeChanged += new EventHandler(FitContent);
        }

        private void FitContent(object sender, EventArgs e)
        {
            Control content = (Control)sender;
            host.Size = content.Size;
            Size = content.Size;
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            // Disposed once the handlers of the closing input have returned.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(Dispose));
            }
        }
    }
}
