/*
 * Wraps a GDI memory device context that has a bitmap selected into it, so callers can draw
 * offscreen through Hdc and read the result through HBmp. Create makes the memory DC from a
 * short-lived DC opened with CreateDCA, selects either a supplied bitmap or a new compatible one
 * of the given size, then deletes the short-lived DC. Clear undoes these steps in reverse order,
 * and both the failure path and Dispose use it.
 */
using System;
using System.Security.Permissions;

namespace CCWin.SkinControl
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        private int  MemHeight;

        private int  MemWidth;

        private IntPtr MemDc;

        private IntPtr MemBmp;

        /// <summary>
        /// The bitmap that was in MemDc before MemBmp was selected; it is selected back before
        /// MemBmp is deleted, and Zero means there is nothing to restore.
        /// </summary>
        private IntPtr HOldBmp;

        public ImageDc(int width, int height, IntPtr hBmp)
        {
            this.MemDc = IntPtr.Zero;
            this.MemBmp = IntPtr.Zero;
            this.HOldBmp = IntPtr.Zero;
            this.Create(width, height, hBmp);
        }

        public ImageDc(int width, int height)
        {
            this.MemDc = IntPtr.Zero;
            this.MemBmp = IntPtr.Zero;
            this.HOldBmp = IntPtr.Zero;
            this.Create(width, height, IntPtr.Zero);
        }

        private void Create(int width, int height, IntPtr hBmp)
        {
            IntPtr displayDc = CCWin.Win32.NativeMethods.CreateDCA(global::StringResources.StringResources.JfHSIkjYvq(3968), "", "", 0);
            this.MemDc = CCWin.Win32.NativeMethods.CreateCompatibleDC(displayDc);
            if (hBmp != IntPtr.Zero)
            {
                // A supplied bitmap becomes owned here: Clear deletes it with DeleteObject, so the
                // caller must not delete it as well.
                this.MemBmp = hBmp;
            }
            else
            {
                this.MemBmp = CCWin.Win32.NativeMethods.CreateCompatibleBitmap(displayDc, width, height);
            }
            this.HOldBmp = CCWin.Win32.NativeMethods.SelectObject(this.MemDc, this.MemBmp);
            // Zero from SelectObject means the selection failed; Clear then frees everything, Hdc
            // and HBmp return Zero, and MemWidth and MemHeight stay 0.
            if (this.HOldBmp == IntPtr.Zero)
            {
                this.Clear();
            }
            else
            {
                this.MemWidth = width;
                this.MemHeight = height;
            }
            CCWin.Win32.NativeMethods.DeleteDC(displayDc);
        }

        public IntPtr Hdc
        {
            get
            {
                return this.MemDc;
            }
        }

        public IntPtr HBmp
        {
            get
            {
                return this.MemBmp;
            }
        }

        public void Dispose()
        {
            this.Clear();
        }

        private void Clear()
        {
            if (this.HOldBmp != IntPtr.Zero)
            {
                CCWin.Win32.NativeMethods.SelectObject(this.MemDc, this.HOldBmp);
                this.HOldBmp = IntPtr.Zero;
            }
            if (this.MemBmp != IntPtr.Zero)
            {
                CCWin.Win32.NativeMethods.DeleteObject(this.MemBmp);
                this.MemBmp = IntPtr.Zero;
            }
            if (this.MemDc != IntPtr.Zero)
            {
                CCWin.Win32.NativeMethods.DeleteDC(this.MemDc);
                this.MemDc = IntPtr.Zero;
            }
        }
    }
}
