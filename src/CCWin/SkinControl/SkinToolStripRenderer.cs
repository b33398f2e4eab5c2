/*
 * Skins tool strips by overriding the professional renderer's hooks. Each hook first checks
 * SkinAllColor and lets the base draw when it is off, so one flag switches the whole look. The
 * strip background is the skin's image or a rounded Back fill. Buttons, drop-down buttons and menu
 * items all go through RenderItemBackground, which picks an image or colour from the item's state
 * and hands colours to FillItem. Text is recoloured per state, shifted on the strip, and may be
 * drawn as a glowing path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Draws a <see cref="SkinToolStrip"/> or <see cref="SkinContextMenuStrip"/> (and their
    /// drop-downs) in the colours of a <see cref="ToolStripColorTable"/>. With
    /// <see cref="ToolStripColorTable.SkinAllColor"/> off it draws the professional look.
    /// </summary>
    public class SkinToolStripRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Held by reference and read by every override, starting with SkinAllColor, so it must not
        /// be null; a null table throws a NullReferenceException on the first paint.
        /// </summary>
        private ToolStripColorTable _colorTable;

        public SkinToolStripRenderer(ToolStripColorTable colorTable)
        {
            _colorTable = colorTable;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (!_colorTable.SkinAllColor)
            {
                base.OnRenderToolStripBackground(e);
                return;
            }
            ToolStrip strip = e.ToolStrip;
            Rectangle rect = new Rectangle(Point.Empty, strip.Size);
            // Only a strip itself whose background image is a Bitmap is drawn from the image;
            // drop-downs, and other Image types, always get the rounded Back fill.
            if (!(strip is ToolStripDropDown) && strip.BackgroundImage is Bitmap)
            {
                ImageDrawRect.DrawRect(e.Graphics, (Bitmap)strip.BackgroundImage, rect, _colorTable.BackRectangle, 1, 1);
                return;
            }
            using (new SmoothingModeGraphics(e.Graphics))
            using (GraphicsPath path = SkinTools.CreateRoundPath(rect, _colorTable.BackRadius, _colorTable.RadiusStyle))
            using (SolidBrush brush = new SolidBrush(_colorTable.Back))
            {
                e.Graphics.FillPath(brush, path);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // With the skin on nothing is drawn here, so the strip has no border beyond the edge
            // of its rounded fill.
            if (!_colorTable.SkinAllColor)
                base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            if (!_colorTable.SkinAllColor)
            {
                base.OnRenderImageMargin(e);
                return;
            }
            Rectangle margin = e.AffectedBounds;
            using (Pen pen = new Pen(_colorTable.DropDownImageSeparator))
            {
                // Only a one-pixel line on the margin's right edge is drawn, inset 2 at the top
                // and 3 at the bottom: for a margin from y 0 to 100 it runs from 2 to 97. The
                // margin itself is not filled.
                e.Graphics.DrawLine(pen, margin.Right, margin.Top + 2, margin.Right, margin.Bottom - 3);
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Only a ToolStripButton can count as checked, and a checked one is drawn as pressed
            // because RenderItemBackground folds isChecked into pressed.
            if (_colorTable.SkinAllColor)
                RenderItemBackground(e.Graphics, e.Item, e.Item is ToolStripButton && ((ToolStripButton)e.Item).Checked);
            else
                base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (_colorTable.SkinAllColor)
                RenderItemBackground(e.Graphics, e.Item, false);
            else
                base.OnRenderDropDownButtonBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (_colorTable.SkinAllColor)
                RenderItemBackground(e.Graphics, e.Item, false);
            else
                base.OnRenderMenuItemBackground(e);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (!_colorTable.SkinAllColor)
            {
                base.OnRenderItemText(e);
                return;
            }
            ToolStripItem item = e.Item;
            // hot needs the item enabled; for a disabled item TextColor is left as the event gives
            // it.
            bool hot = item.Enabled && (item.Selected || item.Pressed);
            // Drop-down items take Fore and HoverFore and skip the offset and the glow, which
            // apply only to items on the strip itself.
            if (item.IsOnDropDown)
            {
                if (item.Enabled)
                    e.TextColor = hot ? _colorTable.HoverFore : _colorTable.Fore;
                base.OnRenderItemText(e);
                return;
            }
            if (item.Enabled)
                e.TextColor = hot ? _colorTable.BaseHoverFore : _colorTable.BaseFore;
            Rectangle textRect = e.TextRectangle;
            // The offset is applied before either way of drawing, so a BaseForeOffset of (0, 1)
            // moves plain and glowing text alike one pixel down.
            textRect.Offset(_colorTable.BaseForeOffset);
            e.TextRectangle = textRect;
            if (!_colorTable.BaseForeAnamorphosis || string.IsNullOrEmpty(e.Text))
            {
                base.OnRenderItemText(e);
                return;
            }
            // The text with a glow: its outline widened by the border in the glow colour, then
            // the text over it.
            Graphics g = e.Graphics;
            using (new SmoothingModeGraphics(g))
            using (GraphicsPath path = new GraphicsPath())
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // AddString takes the em size in world units, so the point size is turned into
                // pixels at the device DPI: 9 points at 96 DPI gives 96 × 9 / 72 = 12.
                float emSize = g.DpiY * e.TextFont.SizeInPoints / 72f;
                // The text is centred both ways in the shifted rectangle, whatever alignment the
                // item's own text format asks for.
                path.AddString(e.Text, e.TextFont.FontFamily, (int)e.TextFont.Style, emSize, textRect, format);
                // The pen is centred on the outline, so about half its width lies outside the
                // glyphs; round joins keep sharp corners from spiking.
                using (Pen pen = new Pen(_colorTable.BaseForeAnamorphosisColor, _colorTable.BaseForeAnamorphosisBorder))
                {
                    pen.LineJoin = LineJoin.Round;
                    g.DrawPath(pen, path);
                }
                // Filling after the stroke covers its inner half with the text colour, leaving the
                // outer half as the glow; the reverse order would paint the stroke over the
                // glyphs.
                using (SolidBrush brush = new SolidBrush(e.TextColor))
                {
                    g.FillPath(brush, path);
                }
            }
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (!_colorTable.SkinAllColor)
            {
                base.OnRenderArrow(e);
                return;
            }
            using (SolidBrush brush = new SolidBrush(_colorTable.Arrow))
            {
                RenderHelper.RenderArrowInternal(e.Graphics, e.ArrowRectangle, e.Direction, brush);
            }
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            if (!_colorTable.SkinAllColor)
            {
                base.OnRenderSeparator(e);
                return;
            }
            Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
            if (e.Item.IsOnDropDown)
            {
                // Drop-down separators start after the image margin.
                int left = 0;
                ToolStripDropDownMenu menu = e.ToolStrip as ToolStripDropDownMenu;
                if (menu != null && menu.ShowImageMargin)
                    left = menu.Padding.Left + menu.ImageScalingSize.Width + 8;
                using (Pen pen = new Pen(_colorTable.ItemSplitter))
                {
                    e.Graphics.DrawLine(pen, left, rect.Height / 2, rect.Right - 2, rect.Height / 2);
                }
            }
            else
            {
                using (Pen pen = new Pen(_colorTable.BaseItemSplitter))
                {
                    // For a vertical separator 6 by 25 the line runs at x 3 from y 3 to 21, inset
                    // 3 at the top and 4 at the bottom; a horizontal one is inset the same at its
                    // ends.
                    if (e.Vertical)
                        e.Graphics.DrawLine(pen, rect.Width / 2, 3, rect.Width / 2, rect.Bottom - 4);
                    else
                        e.Graphics.DrawLine(pen, 3, rect.Height / 2, rect.Right - 4, rect.Height / 2);
                }
            }
        }

        /// <summary>
        /// Fills an item for its state: an item whose drop-down is open in the title colour;
        /// items of drop-downs in <see cref="ToolStripColorTable.ItemHover"/>/<see cref="ToolStripColorTable.ItemPressed"/>;
        /// items of the strip in the BaseItem images, else colours. Normal items take <see cref="ToolStripColorTable.Base"/>.
        /// </summary>
        private void RenderItemBackground(Graphics g, ToolStripItem item, bool isChecked)
        {
            ToolStripColorTable t = _colorTable;
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            // Pressed also counts a checked button and wins over hover. Both need the item
            // enabled, so a disabled item takes the normal look unless its drop-down is open.
            bool hover = item.Enabled && item.Selected;
            bool pressed = item.Enabled && (item.Pressed || isChecked);
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            // The open drop-down is tested first, so its title look hides hover and pressed; an
            // item whose drop-down has no items falls through to the state look.
            if (dropDownItem != null && dropDownItem.HasDropDownItems && dropDownItem.DropDown.Visible)
            {
                if (item.IsOnDropDown)
                    rect = new Rectangle(2, 0, rect.Width - 4, rect.Height);
                // The title's border is never drawn, as drawBorder is false, though ItemBorder is
                // passed.
                FillItem(g, rect, t.TitleColor, t.ItemBorder, false, t.TitleRadius, t.TitleRadiusStyle, t.TitleAnamorphosis);
                return;
            }
            if (item.IsOnDropDown)
            {
                rect = new Rectangle(2, 0, rect.Width - 4, rect.Height);
                Color color = pressed ? t.ItemPressed : (hover ? t.ItemHover : t.Base);
                FillItem(g, rect, color, t.ItemBorder, t.ItemBorderShow && (hover || pressed), t.ItemRadius, t.ItemRadiusStyle, t.ItemAnamorphosis);
                return;
            }
            // For strip items images win over colours, chosen per state: if the image for the
            // current state is null the colour fill is used, even when other states have images.
            Image image = pressed ? t.BaseItemDown : (hover ? t.BaseItemMouse : t.BaseItemNorml);
            if (image != null)
            {
                DrawHelper.RendererBackground(g, rect, image, true);
                return;
            }
            Color baseColor = pressed ? t.BaseItemPressed : (hover ? t.BaseItemHover : t.Base);
            FillItem(g, rect, baseColor, t.BaseItemBorder, t.BaseItemBorderShow && (hover || pressed), t.BaseItemRadius, t.BaseItemRadiusStyle, t.BaseItemAnamorphosis);
        }

        /// <summary>Fills the rounded rectangle in the colour (with a glass highlight when asked) and outlines it.</summary>
        private static void FillItem(Graphics g, Rectangle rect, Color color, Color border, bool drawBorder, int radius, RoundStyle style, bool glass)
        {
            // A rectangle of 1 pixel or less on either side draws nothing; a drop-down item 5 wide
            // is inset to 1 and skipped.
            if (rect.Width <= 1 || rect.Height <= 1)
                return;
            using (new SmoothingModeGraphics(g))
            {
                if (glass)
                {
                    // The glass look hands fill, border and a white highlight at alpha 150 to one
                    // RenderHelper call, passing drawBorder on, and returns before the flat
                    // drawing.
                    RenderHelper.RenderBackgroundInternal(g, rect, color, border, Color.FromArgb(150, Color.White), style, radius, drawBorder, true, LinearGradientMode.Vertical);
                    return;
                }
                BasicBlockPainter.RenderFlatBackground(g, rect, color, ButtonBorderType.Rectangle, radius, style);
                if (drawBorder)
                    BasicBlockPainter.RenderBorder(g, rect, border, ButtonBorderType.Rectangle, radius, style);
            }
        }
    }
}
