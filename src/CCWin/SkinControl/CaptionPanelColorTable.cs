using System.ComponentModel;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>The colours of a <see cref="SkinCaptionPanel"/>: caption fill per state, caption text and border.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CaptionPanelColorTable
    {
        public Color CaptionBackNormal { get; set; } = Color.FromArgb(51, 161, 224);
        public Color CaptionBackHover { get; set; } = Color.FromArgb(86, 185, 233);
        public Color CaptionBackPressed { get; set; } = Color.FromArgb(38, 148, 211);
        public Color CaptionFore { get; set; } = Color.White;
        public Color Border { get; set; } = Color.FromArgb(24, 116, 168);
    }
}
