using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A text box that shows <see cref="WaterText"/> in <see cref="WaterColor"/> while it is empty
    /// and has no focus.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinWaterTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string waterText = string.Empty;
        private Color waterColor = Color.DarkGray;

        /// <summary>水印文字</summary>
        [Category("Skin"), Description("水印文字")]
        public string WaterText
        {
            get { return waterText; }
            set
            {
                waterText = value;
                Invalidate();
            }
        }

        /// <summary>水印颜色</summary>
        [Category("Skin"), Description("水印颜色")]
        public Color WaterColor
        {
            get { return waterColor; }
            set
            {
                waterColor = value;
                Invalidate();
            }
        }

        /// <summary>Whether the watermark is shown now.</summary>
        private bool ShowsWaterText
        {
            get { return Text.Length == 0 && !Focused && !string.IsNullOrEmpty(waterText); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The edit control paints itself, so the watermark goes on top after its WM_PAINT.
            if (m.Msg == WM_PAINT && ShowsWaterText)
            {
                using (Graphics g = CreateGraphics())
                    DrawWaterText(g);
            }
        }

        /// <summary>Draws the watermark in the text area, aligned as the text would be.</summary>
        private void DrawWaterText(Graphics g)
        {
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding;
            if (TextAlign == HorizontalAlignment.Center)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (TextAlign == HorizontalAlignment.Right)
                flags |= TextFormatFlags.Right;
            if (!Multiline)
                flags |= TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            Rectangle rect = ClientRectangle;
            rect.Inflate(-1, 0);
            TextRenderer.DrawText(g, waterText, Font, rect, waterColor, flags);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
