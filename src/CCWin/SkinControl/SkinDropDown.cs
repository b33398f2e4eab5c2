using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A drop-down that shows one control, such as a <see cref="SkinMonthCalendar"/>, under its
    /// owner, at the control's size. It closes on a click outside it (AutoClose) and is shown
    /// once: after it has closed it disposes the control.
    /// </summary>
    [ToolboxItem(false)]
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
            host.Size = content.Size;
            Size = content.Size;
            Items.Add(host);
        }

        /// <summary>
        /// Fits the drop-down to the control, which is scaled to the drop-down's font once hosted.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            Size size = host.Control.Size;
            host.Size = size;
            Size = size;
            host.Control.Location = Point.Empty;
            base.OnOpening(e);
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            // Disposed once the handlers of the closing input have returned. The drop-down itself
            // is left to its owner (see the README on Mono's keyboard capture).
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(host.Control.Dispose));
            }
        }
    }
}
