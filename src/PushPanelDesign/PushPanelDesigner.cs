/*
 * Design-time handling for PushPanelItem controls. Items are locked in place, and a left click on
 * an item's caption rectangle raises the owner panel's caption-click handler and makes that item
 * the selection. WndProc checks the mouse message and then passes every message on to the base
 * designer, so normal designer handling still runs after the click is dealt with.
 * PostFilterProperties strips a fixed list of named entries from the properties the designer
 * exposes.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.ComponentModel.Design;

namespace PushPanelDesign
{
    internal class PushPanelDesigner : SkinControlDesignerBase
    {
        public override SelectionRules SelectionRules
        {
            // Locked keeps the item from being moved or resized in the designer.
            get { return SelectionRules.Locked; }
        }

        protected override void WndProc(ref Message m)
        {
            Point point;
            CCWin.SkinControl.PushPanelItem item;
            ISelectionService service;
            ArrayList componenetlist;
            Rectangle rec;
            switch (m.Msg)
            {
                // 513 is WM_LBUTTONDOWN. The position is read from Cursor rather than from the
                // message and is converted from screen to control client coordinates before the
                // caption hit test.
                case 513:
                    point = Cursor.Position;
                    point = this.Control.PointToClient(point);
                    item = this.Control as CCWin.SkinControl.PushPanelItem;
                    // Controls that are not a PushPanelItem skip the hit test and only get the
                    // base handling.
                    if (item != null)
                    {
                        rec = item.CaptionRect;
                        if (rec.Contains(point))
                        {
                            // With no owner panel no caption-click is raised, but the item is
                            // still selected.
                            if (item.GetOwnerPanel() != null)
                            {
                                item.GetOwnerPanel().OnItemCaptionClick(new CCWin.SkinControl.PushPanelItemCaptionClickEventArgs(item));
                            }
                            service = (ISelectionService)GetService(typeof(ISelectionService));
                            componenetlist = new ArrayList();
                            componenetlist.Add(item);
                            // Replace makes this item the whole selection rather than adding it
                            // to the selection.
                            service.SetSelectedComponents(componenetlist, SelectionTypes.Replace);
                        }
                    }
                    break;
                default:
                    break;
            }
            // Runs for every message, handled clicks included, so the base designer still receives
            // the mouse-down.
            base.WndProc(ref m);
        }

        protected override void PostFilterProperties(IDictionary properties)
        {
            this.PreFilterAttributes(properties);
            // Each Remove drops one entry by a name taken from the string resource table. A name
            // that is not present leaves the dictionary unchanged, so the order of these calls
            // does not matter.
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6934));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6960));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6516));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6558));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6630));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6676));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6708));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6976));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6740));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6768));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6792));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6828));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(6992));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7026));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7072));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7108));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7120));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7152));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7170));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7196));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7222));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7256));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7302));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7318));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7338));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7356));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7374));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7392));
            properties.Remove(StringResources.StringResources.JfHSIkjYvq(7412));
        }
    }
}
