using System;
using System.Runtime.InteropServices;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The mouse button change a low-level mouse hook reports.
    /// </summary>
    public enum ButtonStatus
    {
        None,
        LeftDown,
        LeftUp,
        RightDown,
        RightUp
    }

    /// <summary>
    /// Data of <see cref="MouseHook.MHookEvent"/>.
    /// </summary>
    public class MHookEventArgs : EventArgs
    {
        private ButtonStatus mButton;

        public MHookEventArgs(ButtonStatus mButton)
        {
            this.mButton = mButton;
        }

        public ButtonStatus MButton
        {
            get { return mButton; }
        }
    }

    /// <summary>
    /// A low-level mouse hook over the whole desktop: while it is set, every mouse input raises
    /// <see cref="MHookEvent"/>, whichever window it goes to.
    /// </summary>
    public class MouseHook
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;

        private IntPtr hHook;
        // Kept in a field so the delegate handed to the system is not collected while hooked.
        private NativeMethods.HookProc hookProc;

        public delegate void MHookEventHandler(object sender, MHookEventArgs e);

        public event MHookEventHandler MHookEvent;

        /// <summary>
        /// Installs the hook; returns whether it is set.
        /// </summary>
        public bool SetHook()
        {
            if (hHook != IntPtr.Zero)
            {
                return true;
            }

            hookProc = new NativeMethods.HookProc(MouseHookProc);
            hHook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL, hookProc, Marshal.GetHINSTANCE(typeof(MouseHook).Module), 0);
            return hHook != IntPtr.Zero;
        }

        /// <summary>
        /// Removes the hook; returns false when none was set.
        /// </summary>
        public bool UnLoadHook()
        {
            if (hHook == IntPtr.Zero)
            {
                return false;
            }

            bool result = NativeMethods.UnhookWindowsHookEx(hHook);
            hHook = IntPtr.Zero;
            return result;
        }

        private int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            MHookEventHandler handler = MHookEvent;
            if (nCode >= 0 && handler != null)
            {
                ButtonStatus status;
                switch (wParam.ToInt32())
                {
                    case WM_LBUTTONDOWN:
                        status = ButtonStatus.LeftDown;
                        break;
                    case WM_LBUTTONUP:
                        status = ButtonStatus.LeftUp;
                        break;
                    case WM_RBUTTONDOWN:
                        status = ButtonStatus.RightDown;
                        break;
                    case WM_RBUTTONUP:
                        status = ButtonStatus.RightUp;
                        break;
                    default:
                        status = ButtonStatus.None;
                        break;
                }

                handler(this, new MHookEventArgs(status));
            }

            return NativeMethods.CallNextHookEx(hHook, nCode, wParam, lParam);
        }
    }
}
