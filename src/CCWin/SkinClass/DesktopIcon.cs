using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;

namespace CCWin.SkinClass
{
    public class DesktopIcon
    {
        private int itemMask;

        [DllImport("user32.DLL")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

        [DllImport("user32.DLL")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.DLL")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childe, string strclass, string FrmText);

        [DllImport("user32.DLL")]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint ID);

        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool blnheritHandle, uint dwAppProcessId);

        [DllImport("kernel32.dll")]
        private static extern IntPtr VirtualAllocEx(IntPtr hProcess, IntPtr lpAddress, uint ssize, uint lAllocationType, uint lProtect);

        [DllImport("kernel32.dll")]
        private static extern bool VirtualFreeEx(IntPtr hProcess, IntPtr lpAddress, uint lDwSize, uint lDwFreeType);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll")]
        private static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref uint lpNumberOfBytesWritten);

        [DllImport("kernel32.dll")]
        private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref uint lpNumberOfBytesRead);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetItemCount(IntPtr listViewHandle)
        {
            // 4100 is LVM_GETITEMCOUNT. It needs no buffer, so it works across processes.
            return SendMessage(listViewHandle, 4100U, 0, IntPtr.Zero);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool GetItemPosition(IntPtr listViewHandle, int itemIndex, IntPtr position)
        {
            // 4112 is LVM_GETITEMPOSITION. The list view writes a POINT to the given address,
            // which must be in the shell's memory.
            return SendMessage(listViewHandle, 4112U, itemIndex, position) != 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSysVer()
        {
            var osVersion = Environment.OSVersion;
            return osVersion.Version.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetIcoName()
        {
            IntPtr reflDesktop;
            int reflCount;
            uint reflProcessIdTmp;
            IntPtr reflTh;
            IntPtr reflTmpVa;
            string[] array;

            // The desktop icon list is the list view named FolderView, under the shell view under
            // Progman. If any window in the chain is missing, the handle is zero and the count is
            // zero.
            reflDesktop = FindWindow("Progman", null);
            reflDesktop = FindWindowEx(reflDesktop, IntPtr.Zero, "SHELLDLL_DefView", null);
            reflDesktop = FindWindowEx(reflDesktop, IntPtr.Zero, "SysListView32", "FolderView");
            reflCount = GetItemCount(reflDesktop);
            array = new string[reflCount];
            GetWindowThreadProcessId(reflDesktop, out reflProcessIdTmp);
            // 56 combines the virtual-memory operation, read and write rights. These are the
            // rights VirtualAllocEx, ReadProcessMemory and WriteProcessMemory need on the shell
            // process.
            reflTh = OpenProcess(56U, false, reflProcessIdTmp);
            // 12288 is commit plus reserve and 4 is read/write. One page serves as scratch space
            // for both the item struct and the text.
            reflTmpVa = VirtualAllocEx(reflTh, IntPtr.Zero, 4096U, 12288U, 4U);
            try
            {
                for (int i = 0; i < reflCount; i++)
                {
                    // 256 bytes holds 128 UTF-16 characters, including the terminating NUL.
                    byte[] array2 = new byte[256];
                    var objectTest = new ListViewItemBuffer[1];
                    objectTest[0].Mask = itemMask;
                    objectTest[0].ItemIndex = i;
                    objectTest[0].SubItemIndex = 0;
                    objectTest[0].TextMaxLength = array2.Length;
                    // The text buffer sits right after the struct in the same 4096-byte remote
                    // block, so the struct size plus the 256-byte buffer must stay within that
                    // page.
                    objectTest[0].TextPointer = reflTmpVa + Marshal.SizeOf(typeof(ListViewItemBuffer));
                    // Both arrays are pinned while native code reads and writes them.
                    GCHandle itemPin = GCHandle.Alloc(objectTest, GCHandleType.Pinned);
                    GCHandle textPin = GCHandle.Alloc(array2, GCHandleType.Pinned);
                    try
                    {
                        var objSkinPointer = Marshal.UnsafeAddrOfPinnedArrayElement(objectTest, 0);
                        uint num2 = 0U;
                        // The struct must be copied into the shell's memory because the list view
                        // can only follow pointers in its own address space.
                        WriteProcessMemory(reflTh, reflTmpVa, objSkinPointer, Marshal.SizeOf(typeof(ListViewItemBuffer)), ref num2);
                        // 4171 is LVM_GETITEMTEXTW. The list view writes the caption into the
                        // remote buffer that TextPointer names, inside the shell process.
                        SendMessage(reflDesktop, 4171u, i, reflTmpVa);
                        ReadProcessMemory(reflTh, reflTmpVa + Marshal.SizeOf(typeof(ListViewItemBuffer)), Marshal.UnsafeAddrOfPinnedArrayElement(array2, 0), array2.Length, ref num2);
                        // The read byte count decides the length. Decoding as UTF-16 and cutting at
                        // the first NUL drops the rest of the 256-byte buffer, where a longer
                        // earlier caption may remain.
                        array[i] = Encoding.Unicode.GetString(array2, 0, (int)num2).Split(new char[1])[0];
                    }
                    finally
                    {
                        itemPin.Free();
                        textPin.Free();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Size 0 with 32768 (release) frees the whole block. Release requires a size of
                // zero.
                VirtualFreeEx(reflTh, reflTmpVa, 0U, 32768U);
                CloseHandle(reflTh);
            }
            return array;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point GetIcoPoint(string icoName)
        {
            IntPtr reflIntPtrTmp;
            IntPtr reflIntPtrTmp2;
            reflIntPtrTmp = FindWindow("Progman", null);

            reflIntPtrTmp = FindWindowEx(reflIntPtrTmp, IntPtr.Zero, "SHELLDLL_DefView", null);
            reflIntPtrTmp = FindWindowEx(reflIntPtrTmp, IntPtr.Zero, "SysListView32", "FolderView");
            int reflCount = GetItemCount(reflIntPtrTmp);
            uint reflProcessIdTmp;
            GetWindowThreadProcessId(reflIntPtrTmp, out reflProcessIdTmp);
            var reflTh = OpenProcess(56U, false, reflProcessIdTmp);
            reflIntPtrTmp2 =
            VirtualAllocEx(reflTh, IntPtr.Zero, 4096U, 12288U, 4U);

            var reflArrayVa = new Point[1];
            try
            {
                for (int i = 0; i < reflCount; i++)
                {
                    byte[] array = new byte[256];
                    var buf = new ListViewItemBuffer[1];
                    buf[0].Mask = itemMask;
                    buf[0].ItemIndex = i;
                    buf[0].SubItemIndex = 0;
                    buf[0].TextMaxLength = array.Length;
                    buf[0].TextPointer =
                    reflIntPtrTmp2 + Marshal.SizeOf(typeof(ListViewItemBuffer));
                    GCHandle itemPin = GCHandle.Alloc(buf, GCHandleType.Pinned);
                    GCHandle textPin = GCHandle.Alloc(array, GCHandleType.Pinned);
                    GCHandle pointPin = GCHandle.Alloc(reflArrayVa, GCHandleType.Pinned);
                    try
                    {
                        var result = Marshal.UnsafeAddrOfPinnedArrayElement(buf, 0);
                        uint num2 = 0U;
                        WriteProcessMemory(reflTh, reflIntPtrTmp2, result, Marshal.SizeOf(typeof(ListViewItemBuffer)),
                        ref num2);
                        SendMessage(reflIntPtrTmp, 4171U, i, reflIntPtrTmp2);
                        ReadProcessMemory(reflTh,
                         reflIntPtrTmp2 + Marshal.SizeOf(typeof(ListViewItemBuffer)),
                         Marshal.UnsafeAddrOfPinnedArrayElement(array, 0), array.Length, ref num2);
                        var text = Encoding.Unicode.GetString(array, 0, (int)num2).Split(new char[1])[0];
                        // The comparison is exact and case-sensitive. Every matching item is
                        // processed, so the last match wins. With no match, the result is
                        // Point.Empty (0,0).
                        if (text == icoName)
                        {
                            // The position overwrites the start of the scratch block. That is fine
                            // because this item's text has already been read.
                            GetItemPosition(reflIntPtrTmp, i, reflIntPtrTmp2);
                            ReadProcessMemory(reflTh, reflIntPtrTmp2, Marshal.UnsafeAddrOfPinnedArrayElement(reflArrayVa, 0),
                            Marshal.SizeOf(typeof(Point)), ref num2);
                        }
                    }
                    finally
                    {
                        itemPin.Free();
                        textPin.Free();
                        pointPin.Free();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                VirtualFreeEx(reflTh, reflIntPtrTmp2, 0U, 32768U);
                CloseHandle(reflTh);
            }
            return reflArrayVa[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesktopIcon()
        {
            // 1 is LVIF_TEXT, so only the caption is requested.
            itemMask = 1;
        }

        /// <summary>
        /// The field order and sizes must match the native LVITEM prefix up to cchTextMax, because
        /// the list view reads this layout directly.
        /// </summary>
        private struct ListViewItemBuffer
        {
            public int Mask;

            public int ItemIndex;

            public int SubItemIndex;

            public int State;

            public int StateMask;

            public IntPtr TextPointer;

            public int TextMaxLength;
        }
    }
}
