/*
 * A Windows Forms component registers a system-wide hot key made of Key plus KeyModifier and
 * raises HotKeyTrigger when the user presses it. Setting Key, KeyModifier or Enabled calls
 * createHotKey. While enabled, createHotKey lazily builds a hidden HotKeyWindow, stores its handle
 * and registers the key against that handle under the component's id. The window's WndProc matches
 * WM_HOTKEY messages carrying that id and calls back into OnTriggerHotKey. Disabling or disposing
 * unregisters the key, destroys the window and frees the GCHandle held on the component.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Enum;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 定义热键组件。
    /// </summary>
    [DefaultEvent("HotKeyTrigger"), DefaultProperty("Key")]
    public class SkinHotKey : System.ComponentModel.Component
    {
        #region Fields
        /// <summary>
        /// Identifier passed to RegisterHotKey and UnregisterHotKey and compared with the WParam of
        /// incoming WM_HOTKEY messages; it is set once in the constructor.
        /// </summary>
        private int id;
        private KeyModifiers keyModifier;
        private Keys key;
        /// <summary>
        /// Becomes true only after a successful RegisterHotKey and false only after a successful
        /// UnregisterHotKey; createHotKey uses it to unregister before registering again.
        /// </summary>
        private bool isRegistered;
        private bool enabled;
        /// <summary>
        /// Handle of the receiver window the key is registered against; it is IntPtr.Zero until the
        /// component is first enabled.
        /// </summary>
        private IntPtr handle;
        private object _tag;

        private HotKeyWindow hotkeyReceiver;
        /// <summary>
        /// Whether this handle is allocated also tells createHotKey whether the receiver window
        /// still has to be created.
        /// </summary>
        private GCHandle gch;
	#endregion

	#region Properties

        /// <summary>
        /// 唯一标识
        /// </summary>
        [Browsable(false), Category("Skin")]
        public int Id
        {
            get { return id; }
        }

        /// <summary>
        /// keyModifier
        /// </summary>
        [Category("Skin"), Description("辅助按键，多辅助键写法  Alt, Ctrl")]
        public KeyModifiers KeyModifier
        {
            get { return keyModifier; }
            // Each assignment reruns createHotKey, so while enabled the old combination is
            // replaced at once by the new one.
            set { keyModifier = value; createHotKey(); }
        }

        /// <summary>
        /// key
        /// </summary>
        [Description("按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置"), Category("Skin")]
        public Keys Key
        {
            get { return key; }
            set { key = value; createHotKey(); }
        }

        /// <summary>
        /// isRegistered
        /// </summary>
        [Browsable(false), Category("Skin")]
        public bool IsRegistered
        {
            get { return isRegistered; }
        }

        /// <summary>
        /// enabled
        /// </summary>
        [Description("是否启用"), Category("Skin")]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Assigning the current value again is ignored, so it does not trigger a
                // re-registration.
                if (enabled != value)
                {
                    enabled = value;
                    createHotKey();
                }
            }
        }

        /// <summary>
        /// handle
        /// </summary>
        [Browsable(false)]
        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// tag
        /// </summary>
        [Category("Skin")]
        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }
        #endregion

        #region Construct

        /// <summary>
        /// 初始化热键组件并生成唯一标识
        /// </summary>
        public SkinHotKey()
        {
            Random random = new Random();
            // The upper bound of Random.Next is exclusive, so the id falls in 1 to 999 and is
            // never the 0 that WndProc rejects.
            this.id = random.Next(1, 1000);
        }
        #endregion

        #region Methods
        /// <summary>
        /// 注册热键
        /// </summary>
        private void regHotKey()
        {
            // If registration fails, isRegistered stays false and nothing is thrown; callers can
            // inspect IsRegistered.
            if (NativeMethods.RegisterHotKey(handle, id, keyModifier, key))
                isRegistered = true;
        }

        /// <summary>
        /// 注销热键
        /// </summary>
        private void unregHotKey()
        {
            if (NativeMethods.UnregisterHotKey(handle, id))
                isRegistered = false;
        }

        /// <summary>
        /// 声明、初始化、启用热键相关设置
        /// </summary>
        private void createHotKey()
        {
            // Runs on every change to Key, KeyModifier or Enabled; inside the designer nothing is
            // registered or torn down, and with no key nothing is registered, but disabling still
            // unregisters the key registered before.
            if (DesignMode || (enabled && key == Keys.None))
            {
                return;
            }
            // Example: enabling with Key = F5 creates the window and registers F5; then setting
            // Key = F6 unregisters F5 and registers F6 on the same handle.
            if (enabled)
            {
                //声明初始化
                if (hotkeyReceiver == null)
                {
                    hotkeyReceiver = new HotKeyWindow(this);
                }
                //启用热键相关设置
                if (isRegistered)
                {
                    unregHotKey();
                }
                // The window is only created on the first enable or after a disable freed the
                // handle; later re-registrations reuse the existing window.
                if (!gch.IsAllocated)
                {
                    gch = GCHandle.Alloc(this);
                    hotkeyReceiver.CreateHandle();
                    handle = hotkeyReceiver.Handle;
                }
                regHotKey();
            }
            else
            {
                unregHotKey();
                // The window is destroyed and the GCHandle freed together, so the next enable
                // recreates both.
                if (gch.IsAllocated)
                {
                    if (hotkeyReceiver != null)
                    {
                        hotkeyReceiver.DestroyHandle();
                    }
                    gch.Free();
                }
            }
        }

        /// <summary>
        /// 关闭窗体、应用程序时释放相关资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            unregHotKey();
            // The window is destroyed only on an explicit dispose with a live handle;
            // unregistering and freeing the GCHandle happen on both dispose paths.
            if (disposing && hotkeyReceiver != null && hotkeyReceiver.Handle != IntPtr.Zero)
            {
                hotkeyReceiver.DestroyHandle();
            }
            if (gch.IsAllocated) gch.Free();
            // Clearing these means a later Enabled = true counts as a change and builds a fresh
            // receiver window.
            enabled = false;
            hotkeyReceiver = null;
            base.Dispose(disposing);
        }


        /// <summary>
        /// 触发 <see cref = "HotKeyTrigger" />.事件.
        /// </summary>
        protected void OnTriggerHotKey(HotKeyEventArgs e)
        {
            // With no subscribers the hot key press is silently dropped.
            if (this.HotKeyTrigger != null)
            {
                this.HotKeyTrigger(this, e);
            }
        }

        /// <summary>
        /// 热键自定义的隐藏窗体
        /// </summary>
        private class HotKeyWindow : NativeWindow
        {
            #region Fields
            private SkinHotKey owner;
            /// <summary>
            /// The well-known Win32 HWND_MESSAGE parent makes the window message-only, so it is
            /// invisible but still receives posted messages.
            /// </summary>
            private readonly static HandleRef HWND_MESSAGE = new HandleRef(null, new IntPtr(-3));
            #endregion

            #region Construct
            /// <summary>
            /// 保存所属的热键组件
            /// </summary>
            public HotKeyWindow(SkinHotKey owner)
                : base()
            {
                this.owner = owner;
            }
            #endregion

            #region Methods
            /// <summary>
            /// 创建窗体 
            /// </summary>
            public bool CreateHandle()
            {
                if (base.Handle == IntPtr.Zero)
                {
                    CreateParams cp = new CreateParams();
                    cp.Style = 0;
                    cp.ExStyle = 0;
                    cp.ClassStyle = 0;
                    cp.Caption = this.GetType().Name;
                    // Message-only parents are used only on NT platforms; elsewhere the window is
                    // created without a parent, with zero style bits.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        cp.Parent = HWND_MESSAGE.Handle;
                    }
                    base.CreateHandle(cp);
                }
                // Returns true whether the handle was just created or already existed.
                return (base.Handle != IntPtr.Zero);
            }

            /// <summary>
            /// 传递因热键触发而产生的消息
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                // WParam holds the id given to RegisterHotKey, compared as text, so id 42 matches
                // WParam 42; every message is still passed on to base.WndProc.
                if (m.Msg == WinConstant.WM_HOTKEY && owner.Id != 0 && m.WParam.ToString().Equals(owner.Id.ToString()))
                    owner.OnTriggerHotKey(new HotKeyEventArgs(owner.KeyModifier, owner.Key));
                base.WndProc(ref m);
            }
            #endregion
        }

        /// <summary>
        /// 热键被按下时发生
        /// </summary>
        [Category("Skin"), Description("热键被按下时发生")]
        public event EventHandler<HotKeyEventArgs> HotKeyTrigger;
        #endregion
    }
}
