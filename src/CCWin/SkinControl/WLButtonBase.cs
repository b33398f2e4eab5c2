/*
 * Moves a button through the Normal, Hover, Pressed and PressLeave states by checking pointer
 * input against Bounds, and calls Invalidate on Bounds whenever State or Text actually changes.
 * OnMouseDown inside Bounds sets Pressed and the private capture flag. OnMouseMove then switches
 * between Pressed and PressLeave while that flag is set. OnMouseUp calls OnClick only when the
 * press began inside Bounds and the release also lands there. The handlers share the capture flag,
 * which OnMouseLeave and every mouse-up clear.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using CCWin.SkinClass;
using System.Drawing.Design;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 所有自绘按钮的基类
    /// </summary>
    public abstract class WLButtonBase : WLControlBase
    {
        /// <summary>
        /// 初始化 WLButtonBase 类的新实例
        /// </summary>
        /// <param name="owner"></param>
        public WLButtonBase(Control owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 鼠标是否捕获
        /// </summary>
        public bool Capture
        {
            get { return capture; }

        }

        /// <summary>
        /// True only between a mouse-down inside Bounds and the next mouse-up or leave, and it
        /// decides whether a release counts as a click.
        /// </summary>
        private bool capture;

        /// <summary>
        /// 获取或设置按钮状态 
        /// </summary>
        public SkinButtonState State
        {
            get
            {
                return mouseState;
            }
            set
            {
                // Comparing first means that assigning the current state again does not call
                // Invalidate.
                if (value != mouseState)
                {
                    mouseState = value;
                    Invalidate(Bounds);
                }
            }
        }

        private SkinButtonState mouseState = SkinButtonState.Normal;

        /// <summary>
        /// 获取或设置按钮上的文本 
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                // This uses the same guard as State, so an equal string (by ordinary string
                // equality) causes no Invalidate call.
                if (_Text != value)
                {
                    _Text = value;
                    Invalidate(Bounds);
                }
            }
        }

        private string _Text;

        /// <summary>
        /// 引发 Click 事件
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected virtual void OnClick(EventArgs e)
        {
             
        }

        /// <summary>
        /// 处理未由派生类处理的鼠标按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press outside Bounds clears capture, so a later release inside Bounds does not
            // click.
            if (Bounds.Contains(e.Location))
            {
                State = SkinButtonState.Pressed;
                capture = true;
            }
            else
            {
                capture = false;
            }
        }

        /// <summary>
        /// 处理未由派生类处理的鼠标移动事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Bounds.Contains(e.Location))
            {
                if (State == SkinButtonState.Normal)
                {
                    // Hover is not shown while Owner.Capture is set, for example when a press that
                    // started elsewhere is dragged over this button.
                    if (!Owner.Capture)
                    {
                        State = SkinButtonState.Hover;
                    }
                }
                else if (State == SkinButtonState.PressLeave)
                {
                    State = SkinButtonState.Pressed;
                }
            }
            else if (capture)
            {
                State = SkinButtonState.PressLeave;
            }
            else
            {
                State = SkinButtonState.Normal;
            }
        }

        /// <summary>
        /// 处理未由派生类处理的鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // OnMouseLeave resets both state and capture, so a later mouse-up cannot click without
            // a new press.
            State = SkinButtonState.Normal;
            capture = false;
        }

        /// <summary>
        /// 处理未由派生类处理的鼠标弹起事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // For example, press inside, drag out (PressLeave), drag back in (Pressed), then
            // release inside gives Hover and OnClick. Releasing outside instead gives Normal and
            // no click.
            if (Bounds.Contains(e.Location))
            {
                State = SkinButtonState.Hover;
                if (capture)
                {
                    OnClick(EventArgs.Empty);
                }
            }
            else
            {
                State = SkinButtonState.Normal;
            }
            // Capture is cleared on every release, so each click needs a fresh press inside
            // Bounds.
            capture = false;
        }

    }
}
