/*
 * Switches a Graphics object's interpolation mode for the span of a using block, by default to
 * HighQualityBicubic. Dispose puts back the mode read at construction, so nested instances must be
 * disposed in reverse order.
 */
using System;
using System.Drawing.Drawing2D;

using System.Drawing;

namespace CCWin.SkinControl
{
   
    public class InterpolationModeGraphics : IDisposable
    {
        private Graphics g;

        private InterpolationMode oldMode;

        public InterpolationModeGraphics(Graphics graphics):this(graphics, InterpolationMode.HighQualityBicubic)
        {
        }

        public InterpolationModeGraphics(Graphics graphics, InterpolationMode newMode)
        {
            this.g = graphics;
            this.oldMode = graphics.InterpolationMode;
            graphics.InterpolationMode = newMode;
        }

        public void Dispose()
        {
            this.g.InterpolationMode = this.oldMode;

        }
    }
}
