/*
 * Designer that strips all four edge-resize handles from the selection rules, so the control can
 * be moved on the design surface but not resized there.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
	public partial class ColorBoxDesginer : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				return base.SelectionRules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
			}
		}

		public ColorBoxDesginer()
		{
		}
	}
}
