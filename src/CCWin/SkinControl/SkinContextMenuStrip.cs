using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>A context menu drawn by a <see cref="SkinToolStripRenderer"/> in its own colours.</summary>
    public class SkinContextMenuStrip : ContextMenuStrip
    {
        private ToolStripColorTable _colorTable = new ToolStripColorTable();

        public SkinContextMenuStrip()
        {
            Renderer = new SkinToolStripRenderer(_colorTable);
        }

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

        /// <summary>The colour of items in the normal state.</summary>
        [Category("Skin")]
        public Color Base
        {
            get { return _colorTable.Base; }
            set { _colorTable.Base = value; Invalidate(); }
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

        /// <summary>The colour of drop-down separators.</summary>
        [Category("Skin")]
        public Color ItemSplitter
        {
            get { return _colorTable.ItemSplitter; }
            set { _colorTable.ItemSplitter = value; Invalidate(); }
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
