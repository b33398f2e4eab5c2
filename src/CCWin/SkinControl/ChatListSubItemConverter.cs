/*
 * Reuses ExpandableObjectConverter unchanged, so property grids can expand the converted object's
 * nested properties.
 */
namespace CCWin.SkinControl
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class ChatListSubItemConverter : ExpandableObjectConverter
    {
        public ChatListSubItemConverter()
        {
        }
    }
}
