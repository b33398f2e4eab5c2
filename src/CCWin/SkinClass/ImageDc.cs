/*
 * Wraps a GDI memory device context with a bitmap selected into it, for drawing off screen.
 * Construction opens a display DC just long enough to create a compatible memory DC and, unless a
 * bitmap is passed in, a compatible bitmap of the given size. That bitmap is then selected into
 * the memory DC. Dispose undoes these steps in reverse order and zeroes each handle.
 */
using System;
using System.Security.Permissions;
using System.Security;
using CCWin.Win32;
using CCWin.Win32.Const;

namespace CCWin.SkinClass
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        #region variable
        private IntPtr _Hdc;
        private IntPtr _HBmp;
        /// <summary>
        /// Windows位图指针原始值
        /// </summary>
        private IntPtr _OldBmp;
        /// <summary>
        /// 宽度值
        /// </summary>
        private int _Width;
        /// <summary>
        /// 高度值
        /// </summary>
        private int _Height;
        #endregion
        #region 构造
        /// <summary>
        /// The given bitmap is owned from here on, because Dispose deletes it.
        /// </summary>
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            initDc(width, height, hBmp);
        }
        /// <summary>
        /// Passing IntPtr.Zero makes initDc create a width-by-height bitmap compatible with the
        /// display.
        /// </summary>
        public ImageDc(int width, int height)
        {
            initDc(width, height, IntPtr.Zero);
        }
        #endregion

        #region property
        public IntPtr Hdc
        {
            get
            {
                return _Hdc;
            }
        }
        public IntPtr HBmp
        {
            get
            {
                return this._HBmp;
            }
        }
        #endregion

        #region function
        private void initDc(int width, int height, IntPtr hBmp)
        {
            IntPtr screenDc = IntPtr.Zero;

            screenDc = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            //创建一个相容DC
            _Hdc = NativeMethods.CreateCompatibleDC(screenDc);

            if (hBmp == IntPtr.Zero)
            {
                //创建一位图
                _HBmp = NativeMethods.CreateCompatibleBitmap(screenDc, width, height);
            }
            else
            {
                _HBmp = hBmp;
            }
            //选择进Dc
            _OldBmp = NativeMethods.SelectObject(_Hdc, _HBmp);
            // If the select fails, Dispose frees the DC and bitmap at once, so Hdc and HBmp read
            // zero and the size fields stay 0.
            if (_OldBmp == IntPtr.Zero)
            {
                Dispose();
            }
            else
            {
                //计算位图大小
                this._Width = width;
                this._Height = height;
            }
            // The display DC only serves as the template for compatibility, so it is deleted once
            // the DC and bitmap exist.
            NativeMethods.DeleteDC(screenDc);
        }
        #endregion

        #region IDisposable 成员
        public void Dispose()
        {
            // The original bitmap is put back first, since GDI cannot delete a bitmap that is
            // still selected into a DC.
            if (_OldBmp != IntPtr.Zero)
            {
                //恢复DC
                NativeMethods.SelectObject(_Hdc, _OldBmp);
                _OldBmp = IntPtr.Zero;
            }

            if (_HBmp != IntPtr.Zero)
            {
                //删除位图
                NativeMethods.DeleteObject(_HBmp);
            }
            // Zeroing the handles makes a second Dispose call do nothing.
            _HBmp = IntPtr.Zero;

            if (_Hdc != IntPtr.Zero)
            {
                //删除相容DC
                NativeMethods.DeleteDC(_Hdc);
                _Hdc = IntPtr.Zero;
            }
        }

        #endregion
    }
}
