/*
 * Bundles the settings of one message box into a mutable object: owner window, body text, caption,
 * button set, an icon image and the initially focused button. Values come from the six-argument
 * constructor or from setters after the empty constructor, and each property reads or writes its
 * own backing field with no checks, so nulls and any enum value are stored as given.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace CCWin
{
    public class MessageBoxArgs
    {
        private IWin32Window _Owner;
        private string _Text;
        private string _Caption;
        private MessageBoxButtons _Buttons;
        /// <summary>
        /// Holds a System.Drawing.Icon object rather than the MessageBoxIcon enum; only the
        /// reference is kept and it is never disposed here, so the caller owns its lifetime.
        /// </summary>
        private Icon _Icon;
        private MessageBoxDefaultButton _DefaultButton;
        /// <summary>
        /// With no arguments the fields keep their defaults: null for owner, text, caption and
        /// icon, and the zero enum values MessageBoxButtons.OK and MessageBoxDefaultButton.Button1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MessageBoxArgs()
        {
        }

        /// <summary>
        /// Each argument goes straight into its field, with no null or enum range validation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MessageBoxArgs(System.Windows.Forms.IWin32Window owner, string text, string caption, MessageBoxButtons buttons, System.Drawing.Icon icon, MessageBoxDefaultButton defaultButton)
        {
            _Owner = owner;
            _Text = text;
            _Caption = caption;
            _Buttons = buttons;
            _Icon = icon;
            _DefaultButton = defaultButton;
        }
        public System.Windows.Forms.IWin32Window Owner
        {
            // NoInlining asks the JIT to keep this accessor a separate call instead of folding it
            // into callers; every accessor and constructor here carries it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._Owner;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._Owner = value;
            }
        }
        public string Text
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._Text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._Text = value;
            }
        }
        public string Caption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._Caption;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._Caption = value;
            }
        }
        public MessageBoxButtons Buttons
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._Buttons;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._Buttons = value;
            }
        }
        public Icon Icon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._Icon;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._Icon = value;
            }
        }
        /// <summary>
        /// Not checked against Buttons, so Button3 can be stored alongside a two-button set such as
        /// OKCancel.
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._DefaultButton;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._DefaultButton = value;
            }
        }
    }

}
