/*
 * Wraps one ChatListSubItem, which is set once at construction and exposed read-only through
 * SelectSubItem.
 */
namespace CCWin.SkinControl
{
   public class ChatListClickEventArgs
    {
       private ChatListSubItem m_selectItem;

       public ChatListSubItem SelectSubItem
       {
           get { return m_selectItem; }
       }

       /// <summary>
       /// Null is not rejected, so SelectSubItem can return null.
       /// </summary>
       public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        {
            this.m_selectItem = selectsubitem;
        }
    }
}
