/*
 * Holds the colours, images, radii and flags the tool strip renderer reads on each paint, with
 * defaults from the property initializers. Setting a property raises nothing and repaints nothing,
 * so the strip must be invalidated to show a change.
 */
using System.Drawing;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The colours and images a <see cref="SkinToolStripRenderer"/> draws a strip in. The
    /// Base* members are for the items on the strip itself, the Item* members for the items of
    /// drop-downs; the title is an item whose drop-down is open.
    /// </summary>
    public class ToolStripColorTable
    {
        /// <summary>
        /// When false every renderer override draws the professional look, and no other value here
        /// is read.
        /// </summary>
        public bool SkinAllColor { get; set; } = true;

        public Color Back { get; set; } = Color.White;
        public int BackRadius { get; set; } = 4;
        public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        /// <summary>
        /// Handed with the strip's background Bitmap to ImageDrawRect; read only for a strip that
        /// is not a drop-down.
        /// </summary>
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);

        /// <summary>
        /// Normal fill of items both on drop-downs and on the strip; the strip background itself is
        /// Back.
        /// </summary>
        public Color Base { get; set; } = Color.FromArgb(105, 200, 254);
        public Color Fore { get; set; } = Color.Black;
        public Color HoverFore { get; set; } = Color.White;
        public Color Arrow { get; set; } = Color.Black;
        public Color DropDownImageSeparator { get; set; } = Color.FromArgb(197, 197, 197);

        /// <summary>
        /// Hover and pressed share one default, so pressing looks like hovering until one of them
        /// is changed.
        /// </summary>
        public Color ItemHover { get; set; } = Color.FromArgb(50, 136, 200);
        public Color ItemPressed { get; set; } = Color.FromArgb(50, 136, 200);
        public Color ItemBorder { get; set; } = Color.FromArgb(50, 136, 200);
        public bool ItemBorderShow { get; set; }
        public int ItemRadius { get; set; } = 4;
        public RoundStyle ItemRadiusStyle { get; set; } = RoundStyle.All;
        /// <summary>
        /// Chooses the glass look in FillItem for drop-down items; BaseItemAnamorphosis and
        /// TitleAnamorphosis do the same for their items.
        /// </summary>
        public bool ItemAnamorphosis { get; set; }
        public Color ItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);

        public Color BaseFore { get; set; } = Color.Black;
        public Color BaseHoverFore { get; set; } = Color.White;
        public Point BaseForeOffset { get; set; }
        public bool BaseForeAnamorphosis { get; set; }
        public int BaseForeAnamorphosisBorder { get; set; } = 4;
        public Color BaseForeAnamorphosisColor { get; set; } = Color.White;

        public Color BaseItemHover { get; set; } = Color.FromArgb(50, 136, 200);
        public Color BaseItemPressed { get; set; } = Color.FromArgb(50, 136, 200);
        public Color BaseItemBorder { get; set; } = Color.FromArgb(50, 136, 200);
        public bool BaseItemBorderShow { get; set; }
        public int BaseItemRadius { get; set; } = 4;
        public RoundStyle BaseItemRadiusStyle { get; set; } = RoundStyle.All;
        public bool BaseItemAnamorphosis { get; set; }
        public Color BaseItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);
        /// <summary>
        /// Per-state images for strip items; a null one falls back to the BaseItem colours for that
        /// state alone.
        /// </summary>
        public Image BaseItemNorml { get; set; }
        public Image BaseItemMouse { get; set; }
        public Image BaseItemDown { get; set; }

        public Color TitleColor { get; set; } = Color.FromArgb(209, 228, 236);
        public int TitleRadius { get; set; } = 4;
        public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
        public bool TitleAnamorphosis { get; set; }
    }
}
