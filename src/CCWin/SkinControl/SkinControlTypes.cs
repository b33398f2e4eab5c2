using System;
using System.Windows.Forms;
using CCWin.Win32.Enum;

namespace CCWin.SkinControl
{
    /// <summary>Raised when a registered hot key is pressed.</summary>
    public class HotKeyEventArgs : EventArgs
    {
        private KeyModifiers keyModifier;
        private Keys key;

        public HotKeyEventArgs(KeyModifiers keyModifier, Keys key)
        {
            this.keyModifier = keyModifier;
            this.key = key;
        }

        public KeyModifiers KeyModifier
        {
            get { return keyModifier; }
        }

        public Keys Key
        {
            get { return key; }
        }
    }

    /// <summary>An item of a chat list; the list itself is not part of this library.</summary>
    public class ChatListSubItem
    {
    }

    /// <summary>A caption button of a skinned form; the buttons are not part of this library.</summary>
    public class CmSysButton
    {
    }

    /// <summary>The captions on a file-transfer item's action links.</summary>
    public interface IFileTransfersItemText
    {
        string Save { get; }
        string SaveTo { get; }
        string RefuseReceive { get; }
        string CancelTransfers { get; }
    }
}
