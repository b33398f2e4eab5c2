using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinFileTansfersContainer
    {
        /// <summary>
        /// Sets up the container the items are stacked in.
        /// </summary>
        private void InitializeContainer(Control container)
        {
            container.SuspendLayout();
            container.BackColor = Color.White;
            container.Size = new Size(240, 300);
            container.ResumeLayout(false);
        }
    }
}
