using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using CCWin.Win32.Enum;
using Xunit;

namespace CCWin.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void HotKeyRegistersThroughTheStandIn()
        {
            var first = new SkinHotKey();
            var second = new SkinHotKey();
            first.Key = Keys.F7;
            first.KeyModifier = KeyModifiers.Ctrl;
            first.Enabled = true;
            Assert.True(first.IsRegistered);

            second.Key = Keys.F7;
            second.KeyModifier = KeyModifiers.Ctrl;
            second.Enabled = true;
            Assert.False(second.IsRegistered);

            // Mono's NativeWindow.DestroyHandle throws InvalidCastException for a window that is
            // not a control's; the hot key is unregistered before that call.
            Record.Exception(() => first.Enabled = false);
            Assert.False(first.IsRegistered);
            second.Key = Keys.F7;
            Assert.True(second.IsRegistered);
            Record.Exception(() => second.Dispose());
            Assert.False(second.IsRegistered);
        }
    }
}
