using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>A tool strip drawn by a <see cref="SkinToolStripRenderer"/> in its own colours.</summary>
    public class SkinToolStrip : ToolStrip
    {
        private ToolStripColorTable _colorTable = new ToolStripColorTable();

        public SkinToolStrip()
        {
            Renderer = new SkinToolStripRenderer(_colorTable);
        }

        /// <summary>A tab control bound to the strip; the strip only keeps it.</summary>
        [Category("Skin"), DefaultValue(null)]
        public TabControl BindTabControl { get; set; }

        /// <summary>The colour of the arrows.</summary>
        [Category("Skin")]
        public Color Arrow
        {
            get { return _colorTable.Arrow; }
            set { _colorTable.Arrow = value; Invalidate(); }
        }

        /// <summary>The background colour of the strip.</summary>
        [Category("Skin")]
        public Color Back
        {
            get { return _colorTable.Back; }
            set { _colorTable.Back = value; Invalidate(); }
        }

        /// <summary>The corner radius of the background.</summary>
        [Category("Skin")]
        public int BackRadius
        {
            get { return _colorTable.BackRadius; }
            set { _colorTable.BackRadius = value; Invalidate(); }
        }

        /// <summary>The margins (left, top, right, bottom) that keep their size when the background image is nine-sliced.</summary>
        [Category("Skin")]
        public Rectangle BackRectangle
        {
            get { return _colorTable.BackRectangle; }
            set { _colorTable.BackRectangle = value; Invalidate(); }
        }

        /// <summary>The colour of items in the normal state.</summary>
        [Category("Skin")]
        public Color Base
        {
            get { return _colorTable.Base; }
            set { _colorTable.Base = value; Invalidate(); }
        }

        /// <summary>The text colour of the strip's items.</summary>
        [Category("Skin")]
        public Color BaseFore
        {
            get { return _colorTable.BaseFore; }
            set { _colorTable.BaseFore = value; Invalidate(); }
        }

        /// <summary>Whether the text of the strip's items glows.</summary>
        [Category("Skin")]
        public bool BaseForeAnamorphosis
        {
            get { return _colorTable.BaseForeAnamorphosis; }
            set { _colorTable.BaseForeAnamorphosis = value; Invalidate(); }
        }

        /// <summary>The width of the glow around the text.</summary>
        [Category("Skin")]
        public int BaseForeAnamorphosisBorder
        {
            get { return _colorTable.BaseForeAnamorphosisBorder; }
            set { _colorTable.BaseForeAnamorphosisBorder = value; Invalidate(); }
        }

        /// <summary>The colour of the glow around the text.</summary>
        [Category("Skin")]
        public Color BaseForeAnamorphosisColor
        {
            get { return _colorTable.BaseForeAnamorphosisColor; }
            set { _colorTable.BaseForeAnamorphosisColor = value; Invalidate(); }
        }

        /// <summary>How far the text of the strip's items is moved.</summary>
        [Category("Skin")]
        public Point BaseForeOffset
        {
            get { return _colorTable.BaseForeOffset; }
            set { _colorTable.BaseForeOffset = value; Invalidate(); }
        }

        /// <summary>The text colour of the strip's items under the pointer.</summary>
        [Category("Skin")]
        public Color BaseHoverFore
        {
            get { return _colorTable.BaseHoverFore; }
            set { _colorTable.BaseHoverFore = value; Invalidate(); }
        }

        /// <summary>Whether the strip's items have a glass highlight.</summary>
        [Category("Skin")]
        public bool BaseItemAnamorphosis
        {
            get { return _colorTable.BaseItemAnamorphosis; }
            set { _colorTable.BaseItemAnamorphosis = value; Invalidate(); }
        }

        /// <summary>The border colour of the strip's items.</summary>
        [Category("Skin")]
        public Color BaseItemBorder
        {
            get { return _colorTable.BaseItemBorder; }
            set { _colorTable.BaseItemBorder = value; Invalidate(); }
        }

        /// <summary>Whether the strip's items under the pointer have a border.</summary>
        [Category("Skin")]
        public bool BaseItemBorderShow
        {
            get { return _colorTable.BaseItemBorderShow; }
            set { _colorTable.BaseItemBorderShow = value; Invalidate(); }
        }

        /// <summary>The image of a pressed item of the strip.</summary>
        [Category("Skin")]
        public Image BaseItemDown
        {
            get { return _colorTable.BaseItemDown; }
            set { _colorTable.BaseItemDown = value; Invalidate(); }
        }

        /// <summary>The colour of the strip's items under the pointer.</summary>
        [Category("Skin")]
        public Color BaseItemHover
        {
            get { return _colorTable.BaseItemHover; }
            set { _colorTable.BaseItemHover = value; Invalidate(); }
        }

        /// <summary>The image of the strip's item under the pointer.</summary>
        [Category("Skin")]
        public Image BaseItemMouse
        {
            get { return _colorTable.BaseItemMouse; }
            set { _colorTable.BaseItemMouse = value; Invalidate(); }
        }

        /// <summary>The image of the strip's items in the normal state.</summary>
        [Category("Skin")]
        public Image BaseItemNorml
        {
            get { return _colorTable.BaseItemNorml; }
            set { _colorTable.BaseItemNorml = value; Invalidate(); }
        }

        /// <summary>The colour of a pressed item of the strip.</summary>
        [Category("Skin")]
        public Color BaseItemPressed
        {
            get { return _colorTable.BaseItemPressed; }
            set { _colorTable.BaseItemPressed = value; Invalidate(); }
        }

        /// <summary>The corner radius of the strip's items.</summary>
        [Category("Skin")]
        public int BaseItemRadius
        {
            get { return _colorTable.BaseItemRadius; }
            set { _colorTable.BaseItemRadius = value; Invalidate(); }
        }

        /// <summary>Which corners of the strip's items are rounded.</summary>
        [Category("Skin")]
        public RoundStyle BaseItemRadiusStyle
        {
            get { return _colorTable.BaseItemRadiusStyle; }
            set { _colorTable.BaseItemRadiusStyle = value; Invalidate(); }
        }

        /// <summary>The colour of the strip's separators.</summary>
        [Category("Skin")]
        public Color BaseItemSplitter
        {
            get { return _colorTable.BaseItemSplitter; }
            set { _colorTable.BaseItemSplitter = value; Invalidate(); }
        }

        /// <summary>The colour of the line beside a drop-down's image margin.</summary>
        [Category("Skin")]
        public Color DropDownImageSeparator
        {
            get { return _colorTable.DropDownImageSeparator; }
            set { _colorTable.DropDownImageSeparator = value; Invalidate(); }
        }

        /// <summary>The text colour of drop-down items.</summary>
        [Category("Skin")]
        public Color Fore
        {
            get { return _colorTable.Fore; }
            set { _colorTable.Fore = value; Invalidate(); }
        }

        /// <summary>The text colour of drop-down items under the pointer.</summary>
        [Category("Skin")]
        public Color HoverFore
        {
            get { return _colorTable.HoverFore; }
            set { _colorTable.HoverFore = value; Invalidate(); }
        }

        /// <summary>Whether drop-down items have a glass highlight.</summary>
        [Category("Skin")]
        public bool ItemAnamorphosis
        {
            get { return _colorTable.ItemAnamorphosis; }
            set { _colorTable.ItemAnamorphosis = value; Invalidate(); }
        }

        /// <summary>The border colour of drop-down items.</summary>
        [Category("Skin")]
        public Color ItemBorder
        {
            get { return _colorTable.ItemBorder; }
            set { _colorTable.ItemBorder = value; Invalidate(); }
        }

        /// <summary>Whether drop-down items under the pointer have a border.</summary>
        [Category("Skin")]
        public bool ItemBorderShow
        {
            get { return _colorTable.ItemBorderShow; }
            set { _colorTable.ItemBorderShow = value; Invalidate(); }
        }

        /// <summary>The colour of drop-down items under the pointer.</summary>
        [Category("Skin")]
        public Color ItemHover
        {
            get { return _colorTable.ItemHover; }
            set { _colorTable.ItemHover = value; Invalidate(); }
        }

        /// <summary>The colour of pressed drop-down items.</summary>
        [Category("Skin")]
        public Color ItemPressed
        {
            get { return _colorTable.ItemPressed; }
            set { _colorTable.ItemPressed = value; Invalidate(); }
        }

        /// <summary>The corner radius of drop-down items.</summary>
        [Category("Skin")]
        public int ItemRadius
        {
            get { return _colorTable.ItemRadius; }
            set { _colorTable.ItemRadius = value; Invalidate(); }
        }

        /// <summary>Which corners of drop-down items are rounded.</summary>
        [Category("Skin")]
        public RoundStyle ItemRadiusStyle
        {
            get { return _colorTable.ItemRadiusStyle; }
            set { _colorTable.ItemRadiusStyle = value; Invalidate(); }
        }

        /// <summary>Which corners of the background are rounded.</summary>
        [Category("Skin")]
        public RoundStyle RadiusStyle
        {
            get { return _colorTable.RadiusStyle; }
            set { _colorTable.RadiusStyle = value; Invalidate(); }
        }

        /// <summary>Whether the strip is drawn in these colours (else in the professional look).</summary>
        [Category("Skin")]
        public bool SkinAllColor
        {
            get { return _colorTable.SkinAllColor; }
            set { _colorTable.SkinAllColor = value; Invalidate(); }
        }

        /// <summary>Whether the item whose drop-down is open has a glass highlight.</summary>
        [Category("Skin")]
        public bool TitleAnamorphosis
        {
            get { return _colorTable.TitleAnamorphosis; }
            set { _colorTable.TitleAnamorphosis = value; Invalidate(); }
        }

        /// <summary>The colour of the item whose drop-down is open.</summary>
        [Category("Skin")]
        public Color TitleColor
        {
            get { return _colorTable.TitleColor; }
            set { _colorTable.TitleColor = value; Invalidate(); }
        }

        /// <summary>The corner radius of the item whose drop-down is open.</summary>
        [Category("Skin")]
        public int TitleRadius
        {
            get { return _colorTable.TitleRadius; }
            set { _colorTable.TitleRadius = value; Invalidate(); }
        }

        /// <summary>Which corners of the item whose drop-down is open are rounded.</summary>
        [Category("Skin")]
        public RoundStyle TitleRadiusStyle
        {
            get { return _colorTable.TitleRadiusStyle; }
            set { _colorTable.TitleRadiusStyle = value; Invalidate(); }
        }
    }
}
