using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless control: a rectangle of its owner control that it paints and hit-tests.
    /// Bounds and mouse coordinates are in the owner's client space.
    /// </summary>
    public abstract class WLControlBase
    {
        private Control owner;
        private Rectangle bounds;
        private bool visible = true;
        private bool enabled = true;
        private EventHandlerList events;
        private static readonly object EVENT_PAINT = new object();

        /// <param name="owner">The control that hosts and paints it.</param>
        protected WLControlBase(Control owner)
        {
            this.owner = owner;
        }

        /// <summary>The control that hosts it.</summary>
        public Control Owner
        {
            get { return owner; }
        }

        /// <summary>Location and size in the owner's client area.</summary>
        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                if (bounds == value)
                    return;
                Rectangle old = bounds;
                bounds = value;
                Invalidate(old);
                Invalidate(bounds);
                if (old.Size != value.Size)
                    OnSizeChanged(EventArgs.Empty);
                if (old.Location != value.Location)
                    OnLocationChanged(EventArgs.Empty);
            }
        }

        /// <summary>The size.</summary>
        public Size CtlSize
        {
            get { return bounds.Size; }
        }

        /// <summary>Left edge in the owner's client area.</summary>
        public int CtlLeft
        {
            get { return bounds.Left; }
        }

        /// <summary>Top edge in the owner's client area.</summary>
        public int CtlTop
        {
            get { return bounds.Top; }
        }

        /// <summary>Whether it is painted and takes the mouse.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>Whether it is enabled.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnEnabledChanged(EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        /// <summary>The event handlers attached to it.</summary>
        protected EventHandlerList Events
        {
            get
            {
                if (events == null)
                    events = new EventHandlerList();
                return events;
            }
        }

        /// <summary>Raised after it is painted; ClipRectangle is its Bounds.</summary>
        public event PaintEventHandler Paint
        {
            add { Events.AddHandler(EVENT_PAINT, value); }
            remove { Events.RemoveHandler(EVENT_PAINT, value); }
        }

        /// <summary>Repaints the part of the owner it covers.</summary>
        public void Invalidate()
        {
            Invalidate(bounds);
        }

        /// <summary>Repaints a part of the owner.</summary>
        public void Invalidate(Rectangle rect)
        {
            if (!rect.IsEmpty)
                owner.Invalidate(rect);
        }

        #region Called by the owner
        /// <summary>Paints background, content and border, then raises Paint.</summary>
        public void DoPaint(Graphics g, Rectangle clipRect)
        {
            if (!visible || !bounds.IntersectsWith(clipRect))
                return;
            OnPaintBackground(g, clipRect);
            OnPaintContent(g, clipRect);
            OnPaintBorder(g, clipRect);
            OnPaint(new PaintEventArgs(g, bounds));
        }

        /// <summary>Passes a mouse press in the owner.</summary>
        public void DoMouseDown(MouseEventArgs e)
        {
            if (visible && enabled)
                OnMouseDown(e);
        }

        /// <summary>Passes a mouse move in the owner.</summary>
        public void DoMouseMove(MouseEventArgs e)
        {
            if (visible && enabled)
                OnMouseMove(e);
        }

        /// <summary>Passes a mouse release in the owner.</summary>
        public void DoMouseUp(MouseEventArgs e)
        {
            if (visible && enabled)
                OnMouseUp(e);
        }

        /// <summary>Passes the mouse leaving the owner.</summary>
        public void DoMouseLeave(MouseEventArgs e)
        {
            if (visible && enabled)
                OnMouseLeave(e);
        }
        #endregion

        #region Overridable members
        protected virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseLeave(MouseEventArgs e)
        {
        }

        protected virtual void OnSizeChanged(EventArgs e)
        {
        }

        protected virtual void OnLocationChanged(EventArgs e)
        {
        }

        protected virtual void OnEnabledChanged(EventArgs e)
        {
        }

        protected virtual void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintContent(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaint(PaintEventArgs e)
        {
            PaintEventHandler handler = (PaintEventHandler)Events[EVENT_PAINT];
            if (handler != null)
                handler(this, e);
        }
        #endregion
    }
}
