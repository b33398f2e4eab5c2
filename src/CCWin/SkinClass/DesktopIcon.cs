/*
 * Lists the captions of the desktop's icons and finds the screen position of one icon by caption,
 * by reading them out of the list view owned by another process. Each public query locates the
 * list view through the same window chain, opens the owning process, and allocates one scratch
 * block in that process's memory. ReadItemText then copies a request record into that block, sends
 * the list view a message pointing at it, and reads the reply back. The block is reused for every
 * item, and it is freed and the handle closed in a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;

namespace CCWin.SkinClass
{
    public class DesktopIcon
    {
        /// <summary>
        /// Set only by the constructor, and copied into the Mask field of every request record that
        /// ReadItemText builds.
        /// </summary>
        private int itemMask;

        [DllImport("user32.DLL")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

        [DllImport("user32.DLL")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.DLL")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.DLL")]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint ID);

        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, uint dwAppProcessId);

        [DllImport("kernel32.dll")]
        private static extern IntPtr VirtualAllocEx(IntPtr hProcess, IntPtr lpAddress, uint dwSize, uint flAllocationType, uint flProtect);

        [DllImport("kernel32.dll")]
        private static extern bool VirtualFreeEx(IntPtr hProcess, IntPtr lpAddress, uint dwSize, uint dwFreeType);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll")]
        private static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref uint lpNumberOfBytesWritten);

        [DllImport("kernel32.dll")]
        private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref uint lpNumberOfBytesRead);

        /// <summary>
        /// The message's return value is used directly as the number of items; on a zero window
        /// handle the loops that use it simply do not run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetItemCount(IntPtr listViewHandle)
        {
            return SendMessage(listViewHandle, 4100U, 0, IntPtr.Zero);
        }

        /// <summary>
        /// The address passed is in the other process, so the position is written there, not here;
        /// callers must read it back with ReadProcessMemory. A nonzero reply counts as success.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool GetItemPosition(IntPtr listViewHandle, int itemIndex, IntPtr position)
        {
            return SendMessage(listViewHandle, 4112U, itemIndex, position) != 0;
        }

        /// <summary>
        /// Reads the caption of one item of the shell's list view, through the scratch block
        /// allocated in the shell's memory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReadItemText(IntPtr listViewHandle, IntPtr processHandle, IntPtr remoteBuffer, int itemIndex)
        {
            // 256 bytes hold 128 UTF-16 characters, including the terminating NUL.
            byte[] textBuffer = new byte[256];
            var itemBuffer = new ListViewItemBuffer[1];
            itemBuffer[0].Mask = itemMask;
            itemBuffer[0].ItemIndex = itemIndex;
            itemBuffer[0].SubItemIndex = 0;
            itemBuffer[0].TextMaxLength = textBuffer.Length;
            // The caption is placed directly after the record in the same remote block. For
            // example, a 40-byte record on a 64-bit process puts the text at offsets 40 to 295,
            // well inside the 4096-byte block.
            itemBuffer[0].TextPointer = remoteBuffer + Marshal.SizeOf(typeof(ListViewItemBuffer));
            // Both arrays are pinned while native code reads and writes them.
            GCHandle itemPin = GCHandle.Alloc(itemBuffer, GCHandleType.Pinned);
            GCHandle textPin = GCHandle.Alloc(textBuffer, GCHandleType.Pinned);
            try
            {
                var itemAddress = Marshal.UnsafeAddrOfPinnedArrayElement(itemBuffer, 0);
                uint byteCount = 0U;
                // The record must exist in the other process before the message is sent, because
                // the list view dereferences lParam in its own address space.
                WriteProcessMemory(processHandle, remoteBuffer, itemAddress, Marshal.SizeOf(typeof(ListViewItemBuffer)), ref byteCount);
                // The list view reads the record at remoteBuffer and writes the caption to the
                // address in TextPointer.
                SendMessage(listViewHandle, 4171u, itemIndex, remoteBuffer);
                ReadProcessMemory(processHandle, remoteBuffer + Marshal.SizeOf(typeof(ListViewItemBuffer)), Marshal.UnsafeAddrOfPinnedArrayElement(textBuffer, 0), textBuffer.Length, ref byteCount);
                // The read byte count decides the length. Decoding as UTF-16 and cutting at
                // the first NUL drops the rest of the 256-byte buffer, where a longer
                // earlier caption may remain.
                return Encoding.Unicode.GetString(textBuffer, 0, (int)byteCount).Split(new char[1])[0];
            }
            finally
            {
                itemPin.Free();
                textPin.Free();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSysVer()
        {
            return Environment.OSVersion.Version.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetIcoName()
        {
            IntPtr listViewHandle;
            int itemCount;
            uint processId;
            IntPtr processHandle;
            IntPtr remoteBuffer;
            string[] names;

            // The desktop icon list is the list view named FolderView, under the shell view under
            // Progman. If any window in the chain is missing, the handle is zero and the count is
            // zero.
            listViewHandle = FindWindow("Progman", null);
            listViewHandle = FindWindowEx(listViewHandle, IntPtr.Zero, "SHELLDLL_DefView", null);
            listViewHandle = FindWindowEx(listViewHandle, IntPtr.Zero, "SysListView32", "FolderView");
            itemCount = GetItemCount(listViewHandle);
            // The array is sized before any read, so an item count of zero yields an empty array.
            names = new string[itemCount];
            GetWindowThreadProcessId(listViewHandle, out processId);
            // One handle and one 4096-byte block serve every item in the loop below; both are
            // released in the finally block even if a read throws.
            processHandle = OpenProcess(56U, false, processId);
            remoteBuffer = VirtualAllocEx(processHandle, IntPtr.Zero, 4096U, 12288U, 4U);
            try
            {
                for (int i = 0; i < itemCount; i++)
                {
                    names[i] = ReadItemText(listViewHandle, processHandle, remoteBuffer, i);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The block is freed before the handle is closed, because VirtualFreeEx needs the
                // process handle.
                VirtualFreeEx(processHandle, remoteBuffer, 0U, 32768U);
                CloseHandle(processHandle);
            }
            return names;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point GetIcoPoint(string icoName)
        {
            IntPtr listViewHandle;
            IntPtr remoteBuffer;
            listViewHandle = FindWindow("Progman", null);

            listViewHandle = FindWindowEx(listViewHandle, IntPtr.Zero, "SHELLDLL_DefView", null);
            listViewHandle = FindWindowEx(listViewHandle, IntPtr.Zero, "SysListView32", "FolderView");
            int itemCount = GetItemCount(listViewHandle);
            uint processId;
            GetWindowThreadProcessId(listViewHandle, out processId);
            var processHandle = OpenProcess(56U, false, processId);
            remoteBuffer =
            VirtualAllocEx(processHandle, IntPtr.Zero, 4096U, 12288U, 4U);

            // A one-element array allows the Point to be pinned for ReadProcessMemory. If no
            // caption matches, it stays at (0,0), and that is what is returned.
            var itemPosition = new Point[1];
            try
            {
                for (int i = 0; i < itemCount; i++)
                {
                    var text = ReadItemText(listViewHandle, processHandle, remoteBuffer, i);
                    // The comparison is exact and case-sensitive. The loop does not stop on a
                    // match, so if two icons share the caption, the last one's position wins.
                    if (text == icoName)
                    {
                        // The position overwrites the request record at the start of the block;
                        // this does no harm, because the next ReadItemText call writes a fresh
                        // record before sending its message.
                        GetItemPosition(listViewHandle, i, remoteBuffer);
                        GCHandle pointPin = GCHandle.Alloc(itemPosition, GCHandleType.Pinned);
                        try
                        {
                            uint byteCount = 0U;
                            // Copies Marshal.SizeOf(Point) bytes, the two int coordinates (8
                            // bytes), from the start of the remote block.
                            ReadProcessMemory(processHandle, remoteBuffer, Marshal.UnsafeAddrOfPinnedArrayElement(itemPosition, 0),
                            Marshal.SizeOf(typeof(Point)), ref byteCount);
                        }
                        finally
                        {
                            pointPin.Free();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                VirtualFreeEx(processHandle, remoteBuffer, 0U, 32768U);
                CloseHandle(processHandle);
            }
            return itemPosition[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesktopIcon()
        {
            itemMask = 1;
        }

        /// <summary>
        /// The record is copied byte for byte into the other process, so field order and types set
        /// its layout. State and StateMask are never set, but they keep TextPointer and
        /// TextMaxLength at the offsets the list view reads.
        /// </summary>
        private struct ListViewItemBuffer
        {
            public int Mask;

            public int ItemIndex;

            public int SubItemIndex;

            public int State;

            public int StateMask;

            /// <summary>
            /// Holds an address in the other process (inside the remote block), not in this one.
            /// </summary>
            public IntPtr TextPointer;

            public int TextMaxLength;
        }
    }
}
