using System.ComponentModel;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>The colours of a <see cref="SkinCaptionPanel"/>: caption fill per state, caption text and border.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CaptionPanelColorTable
    {
        private Color _captionBackNormal = Color.FromArgb(51, 161, 224);
        private Color _captionBackHover = Color.FromArgb(86, 185, 233);
        private Color _captionBackPressed = Color.FromArgb(38, 148, 211);
        private Color _captionFore = Color.White;
        private Color _border = Color.FromArgb(24, 116, 168);

        public Color CaptionBackNormal
        {
            get { return _captionBackNormal; }
            set { _captionBackNormal = value; }
        }

        public Color CaptionBackHover
        {
            get { return _captionBackHover; }
            set { _captionBackHover = value; }
        }

        public Color CaptionBackPressed
        {
            get { return _captionBackPressed; }
            set { _captionBackPressed = value; }
        }

        public Color CaptionFore
        {
            get { return _captionFore; }
            set { _captionFore = value; }
        }

        public Color Border
        {
            get { return _border; }
            set { _border = value; }
        }
    }
}
