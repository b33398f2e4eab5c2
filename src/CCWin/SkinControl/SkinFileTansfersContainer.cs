/*
 * Hosts a scrollable vertical stack of file-transfer item controls and keeps them sharing one text
 * provider. Items are built and added by the AddItem overloads and located or dropped with Search
 * and RemoveItem. The text provider is created lazily on first read, and assigning a new one
 * pushes it to every current child. Items added later pick up whichever provider is current when
 * they are created.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System;
using FileTransfers;

namespace CCWin.SkinControl
{
    public partial class SkinFileTansfersContainer : Panel
    {
        /// <summary>
        /// Shared text provider; null until the getter first runs or a value is assigned.
        /// </summary>
        private IFileTransfersItemText _fileTransfersItemText;


        public SkinFileTansfersContainer()
        {
            InitializeContainer(this);
            // Lets the panel scroll once the stacked items are taller than its client area.
            AutoScroll = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFileTransfersItemText FileTransfersItemText
        {
            get
            {
                if (_fileTransfersItemText == null)
                {
                    // Lazy default, so a getter call never returns null even after null was
                    // assigned.
                    _fileTransfersItemText = new FileTransferItemText();
                }

                return _fileTransfersItemText;
            }
            set
            {
                _fileTransfersItemText = value;

                // The cast assumes every child control is a SkinFileTransfersItem. Assigning null
                // hands null to existing items, while later AddItem calls get a fresh default.
                foreach (SkinFileTransfersItem skinFileTransfersItem in this.Controls)
                {
                    skinFileTransfersItem.FileTransfersText = _fileTransfersItemText;
                }
            }
        }
        #region 公有方法

        /// <summary>
        /// 添加SkinFileTransfersItem
        /// </summary>
        /// <param name="text">要显示的文字</param>
        /// <param name="fileName">文件名</param>
        /// <param name="image">图像对象</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="style">SkinFileTransfersItem样式</param>
        public SkinFileTransfersItem AddItem(string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
        {
            SkinFileTransfersItem skinFileTransfersItem = new SkinFileTransfersItem();

            skinFileTransfersItem.Text = text;

            skinFileTransfersItem.FileName = fileName;

            skinFileTransfersItem.Image = image;

            skinFileTransfersItem.FileSize = fileSize;

            skinFileTransfersItem.Style = style;

            skinFileTransfersItem.FileTransfersText = FileTransfersItemText;

            // Docking to the top gives the item the panel's full width and stacks it vertically.
            skinFileTransfersItem.Dock = DockStyle.Top;

            // Suspending layout lets the add and the z-order change be laid out once, in the
            // item's final position.
            SuspendLayout();

            Controls.Add(skinFileTransfersItem);

            // Docking is processed from the back of the z-order, so moving the new item to the
            // front docks it last, placing it beneath the existing items.
            skinFileTransfersItem.BringToFront();

            ResumeLayout(true);

            return skinFileTransfersItem;
        }

        /// <summary>
        /// 添加SkinFileTransfersItem
        /// </summary>
        /// <param name="name">SkinFileTransfersItem名称</param>
        /// <param name="text">要显示的文字</param>
        /// <param name="fileName">文件名</param>
        /// <param name="image">图像对象</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="style">SkinFileTransfersItem样式</param>
        public SkinFileTransfersItem AddItem(string name, string text, string fileName, Image image, long fileSize, FileTransfersItemStyle style)
        {
            SkinFileTransfersItem skinFileTransfersItem = new SkinFileTransfersItem();

            // Name is the key used by Search(string) and RemoveItem(string).
            skinFileTransfersItem.Name = name;

            skinFileTransfersItem.Text = text;

            skinFileTransfersItem.FileName = fileName;

            skinFileTransfersItem.Image = image;

            skinFileTransfersItem.FileSize = fileSize;

            skinFileTransfersItem.Style = style;

            skinFileTransfersItem.FileTransfersText = FileTransfersItemText;

            skinFileTransfersItem.Dock = DockStyle.Top;

            SuspendLayout();

            this.Controls.Add(skinFileTransfersItem);

            skinFileTransfersItem.BringToFront();

            ResumeLayout(true);

            return skinFileTransfersItem;
        }

        /// <summary>
        /// 移除指定SkinFileTransfersItem
        /// </summary>
        /// <param name="item">SkinFileTransfersItem</param>
        public void RemoveItem(SkinFileTransfersItem item)
        {
            this.Controls.Remove(item);
        }

        /// <summary>
        /// 移除指定SkinFileTransfersItem
        /// </summary>
        /// <param name="name">SkinFileTransfersItem名称</param>
        public void RemoveItem(string name)
        {
            // Removes the first child whose name matches, ignoring case; a missing name removes
            // nothing.
            this.Controls.RemoveByKey(name);
        }

        /// <summary>
        /// 移除匹配SkinFileTransfersItem
        /// </summary>
        /// <param name="match">查找条件</param>
        public void RemoveItem(Predicate<SkinFileTransfersItem> match)
        {
            SkinFileTransfersItem temp = null;
            // The loop keeps going after a match, so only the last matching item is removed.
            foreach (SkinFileTransfersItem item in this.Controls)
            {
                if (match(item))
                    temp = item;
            }
            Controls.Remove(temp);
        }

        /// <summary>
        /// 查找SkinFileTransfersItem
        /// </summary>
        /// <param name="name">SkinFileTransfersItem名称</param>
        public SkinFileTransfersItem Search(string name)
        {
            // Looks the name up ignoring case and returns null when nothing matches.
            return this.Controls[name] as SkinFileTransfersItem;
        }

        /// <summary>
        /// 查找匹配SkinFileTransfersItem
        /// </summary>
        /// <param name="match">查找条件</param>
        public SkinFileTransfersItem Search(Predicate<SkinFileTransfersItem> match)
        {
            // Returns the first match in collection order; because AddItem brings each item to the
            // front, the most recently added match is found first.
            foreach (SkinFileTransfersItem item in this.Controls)
            {
                if (match(item))
                    return item;
            }

            return null;
        }

        #endregion
    }
}
