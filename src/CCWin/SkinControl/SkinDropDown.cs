using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A drop-down that shows one control, such as a <see cref="SkinMonthCalendar"/>, under its
    /// owner. It closes on a click outside it (AutoClose).
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class SkinDropDown : ToolStripDropDown
    {
        private readonly ToolStripControlHost host;

        /// <summary>
        /// Hosts the control at its own size, without margins.
        /// </summary>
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
    }
}
