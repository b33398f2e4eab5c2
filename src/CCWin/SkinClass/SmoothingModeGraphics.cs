using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>Sets a smoothing mode on a Graphics and restores the old one on Dispose.</summary>
    public class NewSmoothModeGraphics : IDisposable
    {
        private SmoothingMode _oldMode;
        private Graphics _graphics;

        public NewSmoothModeGraphics(Graphics graphics, SmoothingMode newMode)
        {
            _graphics = graphics;
            _oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = newMode;
        }

        public void Dispose()
        {
            _graphics.SmoothingMode = _oldMode;
        }
    }
}

namespace CCWin.SkinControl
{
    /// <summary>The anti-aliased form of the same scope, as the controls use it.</summary>
    public class SmoothingModeGraphics : CCWin.SkinClass.NewSmoothModeGraphics
    {
        public SmoothingModeGraphics(Graphics graphics)
            : base(graphics, SmoothingMode.AntiAlias)
        {
        }
    }
}
