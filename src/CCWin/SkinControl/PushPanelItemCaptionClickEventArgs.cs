using System;

namespace CCWin.SkinControl
{
    /// <summary>The item of a <see cref="SkinPushPanel"/> whose caption was clicked.</summary>
    public class PushPanelItemCaptionClickEventArgs : EventArgs
    {
        private PushPanelItem _item;

        public PushPanelItemCaptionClickEventArgs(PushPanelItem item)
        {
            _item = item;
        }

        public PushPanelItem Item
        {
            get { return _item; }
        }
    }
}
