/*
 * Temporarily changes the text rendering hint of a GDI+ Graphics object and puts the earlier hint
 * back on disposal, for use in a using block around text drawing. The constructors save the
 * current hint, then apply the new one; Dispose writes the saved hint back.
 */
using System;
using System.Drawing;

using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;


using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TextRendering
{
    internal class TextRenderingHintScope : IDisposable
    {
        object graphics;
        TextRenderingHint previousHint;

        /// <summary>
        /// Uses AntiAlias when the caller gives no hint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingHintScope(System.Drawing.Graphics graphics)
            : this(graphics, TextRenderingHint.AntiAlias)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingHintScope(System.Drawing.Graphics graphics, TextRenderingHint hint)
        {
            this.graphics = graphics;
            // Reading before setting is what lets Dispose restore the caller's own setting.
            previousHint = GetTextRenderingHint(graphics);
            SetTextRenderingHint(this.graphics, hint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Repeated calls write the same saved hint again.
            SetTextRenderingHint(graphics, previousHint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Text.TextRenderingHint GetTextRenderingHint(object graphics)
        {
            // The cast throws InvalidCastException for anything but a Graphics.
            return ((System.Drawing.Graphics)graphics).TextRenderingHint;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextRenderingHint(object graphics, System.Drawing.Text.TextRenderingHint hint)
        {
            ((System.Drawing.Graphics)graphics).TextRenderingHint = hint;
        }
    }
}
