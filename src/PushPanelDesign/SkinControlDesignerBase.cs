using System.Windows.Forms.Design;

namespace PushPanelDesign
{
    /// <summary>
    /// Base designer of the skinned container controls. Controls can be dropped onto the
    /// designed control; SelectionRules, WndProc, PostFilterProperties, PreFilterAttributes,
    /// GetService and Control, which the derived designers override and call, are the
    /// ParentControlDesigner's.
    /// </summary>
    internal class SkinControlDesignerBase : ParentControlDesigner
    {
    }
}
