using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless control that holds windowless children and passes mouse and paint to them.
    /// </summary>
    public abstract class WLContainerBase : WLControlBase
    {
        private List<WLControlBase> wlControls = new List<WLControlBase>();

        protected WLContainerBase(Control owner)
            : base(owner)
        {
        }

        /// <summary>The children, painted in the order they were added.</summary>
        public List<WLControlBase> WLControls
        {
            get { return wlControls; }
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
            foreach (WLControlBase c in wlControls)
                c.DoPaint(g, clipRect);
        }

        // Every child gets every mouse event; each one tells from the location whether it is
        // meant, so a child can notice the pointer leaving it.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (WLControlBase c in wlControls)
                c.DoMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (WLControlBase c in wlControls)
                c.DoMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (WLControlBase c in wlControls)
                c.DoMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            foreach (WLControlBase c in wlControls)
                c.DoMouseLeave(e);
        }
    }
}
