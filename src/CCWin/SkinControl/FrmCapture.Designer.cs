using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 类说明: 截图窗体
    /// </summary>
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// ShadowController is added last, so it sits beneath the docked-fill toolbars and caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.layerPictureBox = new System.Windows.Forms.PictureBox();
            this.canvasPanel = new System.Windows.Forms.Panel();
            this.captionBox = new System.Windows.Forms.TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.Components);
            this.zoomButton = new SkinButton2();
            this.pinButton = new SkinButton2();
            this.closeButton = new SkinButton2();
            this.lineStyle = new ColorBoxControls.ColorBoxControl();
            this.pencilButton = new SkinButton2();
            this.toolbarButton = new SkinButton2();
            this.copyButton = new SkinButton2();
            this.undoButton = new SkinButton2();
            this.closeButton2 = new SkinButton2();
            this.CenterAnchor = new SkinButton2();
            this.BottomRightAnchor = new SkinButton2();
            this.BottomLeftAnchor = new SkinButton2();
            this.TopLeftAnchor = new SkinButton2();
            this.TopRightAnchor = new SkinButton2();
            this.ShadowController = new CanvasPanel();
            this.HeaderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layerPictureBox)).BeginInit();
            this.canvasPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.Controls.Add(this.pencilButton);
            this.HeaderPanel.Controls.Add(this.previewPictureBox);
            this.HeaderPanel.Controls.Add(this.layerPictureBox);
            this.HeaderPanel.Controls.Add(this.toolbarButton);
            this.HeaderPanel.Controls.Add(this.copyButton);
            this.HeaderPanel.Controls.Add(this.undoButton);
            this.HeaderPanel.Controls.Add(this.closeButton2);
            this.HeaderPanel.Controls.Add(this.CenterAnchor);
            this.HeaderPanel.Controls.Add(this.BottomRightAnchor);
            this.HeaderPanel.Controls.Add(this.BottomLeftAnchor);
            this.HeaderPanel.Controls.Add(this.TopLeftAnchor);
            this.HeaderPanel.Controls.Add(this.TopRightAnchor);
            this.HeaderPanel.Location = new System.Drawing.Point(12, 83);
            this.HeaderPanel.Name = StringResources.StringResources.GetString(4946);
            this.HeaderPanel.Size = new System.Drawing.Size(321, 25);
            this.HeaderPanel.TabIndex = 1;
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.Image = Properties.Resources.SeparatorImage;
            this.previewPictureBox.Location = new System.Drawing.Point(226, 5);
            this.previewPictureBox.Name = StringResources.StringResources.GetString(12028);
            this.previewPictureBox.Size = new System.Drawing.Size(1, 17);
            this.previewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.previewPictureBox.TabIndex = 10;
            this.previewPictureBox.TabStop = false;
            // 
            // layerPictureBox
            // 
            this.layerPictureBox.Image = Properties.Resources.SeparatorImage;
            this.layerPictureBox.Location = new System.Drawing.Point(138, 6);
            this.layerPictureBox.Name = StringResources.StringResources.GetString(12054);
            this.layerPictureBox.Size = new System.Drawing.Size(1, 17);
            this.layerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.layerPictureBox.TabIndex = 9;
            this.layerPictureBox.TabStop = false;
            // 
            // canvasPanel
            // 
            this.canvasPanel.Controls.Add(this.zoomButton);
            this.canvasPanel.Controls.Add(this.pinButton);
            this.canvasPanel.Controls.Add(this.closeButton);
            this.canvasPanel.Controls.Add(this.lineStyle);
            this.canvasPanel.Location = new System.Drawing.Point(12, 114);
            this.canvasPanel.Name = StringResources.StringResources.GetString(12080);
            this.canvasPanel.Size = new System.Drawing.Size(250, 32);
            this.canvasPanel.TabIndex = 2;
            // 
            // captionBox
            // 
            this.captionBox.Location = new System.Drawing.Point(12, 24);
            this.captionBox.Multiline = true;
            this.captionBox.Name = StringResources.StringResources.GetString(12096);
            this.captionBox.Size = new System.Drawing.Size(100, 19);
            this.captionBox.TabIndex = 3;
            this.captionBox.TextChanged += new System.EventHandler(this.AdjustCaptionSize);
            this.captionBox.FontChanged += new System.EventHandler(this.UpdateCaptionFont);
            this.captionBox.Validating += new System.ComponentModel.CancelEventHandler(this.CommitCaptionText);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Tick += new System.EventHandler(this.UpdateShadowPosition);
            // 
            // zoomButton
            // 
            this.zoomButton.ButtonImage = Properties.Resources.ZoomImage;
            this.zoomButton.IsSelected = true;
            this.zoomButton.IsSelectedButton = true;
            this.zoomButton.IsSingleSelectedButton = true;
            this.zoomButton.Location = new System.Drawing.Point(3, 6);
            this.zoomButton.Name = StringResources.StringResources.GetString(12116);
            this.zoomButton.Size = new System.Drawing.Size(21, 21);
            this.zoomButton.TabIndex = 4;
            // 
            // pinButton
            // 
            this.pinButton.ButtonImage = Properties.Resources.PinImage;
            this.pinButton.IsSelected = false;
            this.pinButton.IsSelectedButton = true;
            this.pinButton.IsSingleSelectedButton = true;
            this.pinButton.Location = new System.Drawing.Point(57, 6);
            this.pinButton.Name = StringResources.StringResources.GetString(12142);
            this.pinButton.Size = new System.Drawing.Size(21, 21);
            this.pinButton.TabIndex = 3;
            // 
            // closeButton
            // 
            this.closeButton.ButtonImage = Properties.Resources.CloseImage;
            this.closeButton.IsSelected = false;
            this.closeButton.IsSelectedButton = true;
            this.closeButton.IsSingleSelectedButton = true;
            this.closeButton.Location = new System.Drawing.Point(30, 6);
            this.closeButton.Name = StringResources.StringResources.GetString(12168);
            this.closeButton.Size = new System.Drawing.Size(21, 21);
            this.closeButton.TabIndex = 2;
            // 
            // lineStyle
            // 
            this.lineStyle.Location = new System.Drawing.Point(85, 0);
            this.lineStyle.Name = StringResources.StringResources.GetString(12194);
            this.lineStyle.Size = new System.Drawing.Size(165, 35);
            this.lineStyle.TabIndex = 0;
            this.lineStyle.Text = StringResources.StringResources.GetString(12194);
            // 
            // pencilButton
            // 
            this.pencilButton.ButtonImage = Properties.Resources.PencilImage;
            this.pencilButton.IsSelected = false;
            this.pencilButton.IsSelectedButton = false;
            this.pencilButton.IsSingleSelectedButton = false;
            this.pencilButton.Location = new System.Drawing.Point(172, 3);
            this.pencilButton.Name = StringResources.StringResources.GetString(12216);
            this.pencilButton.Size = new System.Drawing.Size(21, 21);
            this.pencilButton.TabIndex = 11;
            this.pencilButton.Click += new System.EventHandler(this.OpenPreviewWindow);
            // 
            // toolbarButton
            // 
            this.toolbarButton.ButtonImage = Properties.Resources.ToolbarImage;
            this.toolbarButton.IsSelected = false;
            this.toolbarButton.IsSelectedButton = false;
            this.toolbarButton.IsSingleSelectedButton = false;
            this.toolbarButton.Location = new System.Drawing.Point(260, 3);
            this.toolbarButton.Name = StringResources.StringResources.GetString(12236);
            this.toolbarButton.Size = new System.Drawing.Size(68, 21);
            this.toolbarButton.TabIndex = 8;
            this.toolbarButton.Text = StringResources.StringResources.GetString(12262);
            this.toolbarButton.Click += new System.EventHandler(this.CompleteCapture);
            // 
            // copyButton
            // 
            this.copyButton.ButtonImage = Properties.Resources.CopyImage;
            this.copyButton.IsSelected = false;
            this.copyButton.IsSelectedButton = false;
            this.copyButton.IsSingleSelectedButton = false;
            this.copyButton.Location = new System.Drawing.Point(233, 3);
            this.copyButton.Name = StringResources.StringResources.GetString(12280);
            this.copyButton.Size = new System.Drawing.Size(21, 21);
            this.copyButton.TabIndex = 7;
            // 
            // undoButton
            // 
            this.undoButton.ButtonImage = Properties.Resources.UndoImage;
            this.undoButton.IsSelected = false;
            this.undoButton.IsSelectedButton = false;
            this.undoButton.IsSingleSelectedButton = false;
            this.undoButton.Location = new System.Drawing.Point(199, 3);
            this.undoButton.Name = StringResources.StringResources.GetString(12304);
            this.undoButton.Size = new System.Drawing.Size(21, 21);
            this.undoButton.TabIndex = 6;
            this.undoButton.Click += new System.EventHandler(this.SaveCapturedImage);
            // 
            // closeButton2
            // 
            this.closeButton2.ButtonImage = Properties.Resources.CloseImage2;
            this.closeButton2.IsSelected = false;
            this.closeButton2.IsSelectedButton = false;
            this.closeButton2.IsSingleSelectedButton = false;
            this.closeButton2.Location = new System.Drawing.Point(145, 3);
            this.closeButton2.Name = StringResources.StringResources.GetString(12326);
            this.closeButton2.Size = new System.Drawing.Size(21, 21);
            this.closeButton2.TabIndex = 5;
            this.closeButton2.Click += new System.EventHandler(this.UndoLastCapture);
            // 
            // CenterAnchor
            // 
            this.CenterAnchor.ButtonImage = Properties.Resources.CenterAnchorImage;
            this.CenterAnchor.IsSelected = false;
            this.CenterAnchor.IsSelectedButton = true;
            this.CenterAnchor.IsSingleSelectedButton = false;
            this.CenterAnchor.Location = new System.Drawing.Point(111, 3);
            this.CenterAnchor.Name = StringResources.StringResources.GetString(12352);
            this.CenterAnchor.Size = new System.Drawing.Size(21, 21);
            this.CenterAnchor.TabIndex = 4;
            // 
            // BottomRightAnchor
            // 
            this.BottomRightAnchor.ButtonImage = Properties.Resources.BottomRightAnchorImage;
            this.BottomRightAnchor.IsSelected = false;
            this.BottomRightAnchor.IsSelectedButton = true;
            this.BottomRightAnchor.IsSingleSelectedButton = false;
            this.BottomRightAnchor.Location = new System.Drawing.Point(84, 3);
            this.BottomRightAnchor.Name = StringResources.StringResources.GetString(12374);
            this.BottomRightAnchor.Size = new System.Drawing.Size(21, 21);
            this.BottomRightAnchor.TabIndex = 3;
            // 
            // BottomLeftAnchor
            // 
            this.BottomLeftAnchor.ButtonImage = Properties.Resources.BottomLeftAnchorImage;
            this.BottomLeftAnchor.IsSelected = false;
            this.BottomLeftAnchor.IsSelectedButton = true;
            this.BottomLeftAnchor.IsSingleSelectedButton = false;
            this.BottomLeftAnchor.Location = new System.Drawing.Point(57, 3);
            this.BottomLeftAnchor.Name = StringResources.StringResources.GetString(12398);
            this.BottomLeftAnchor.Size = new System.Drawing.Size(21, 21);
            this.BottomLeftAnchor.TabIndex = 2;
            // 
            // TopLeftAnchor
            // 
            this.TopLeftAnchor.ButtonImage = Properties.Resources.TopLeftAnchorImage;
            this.TopLeftAnchor.IsSelected = false;
            this.TopLeftAnchor.IsSelectedButton = true;
            this.TopLeftAnchor.IsSingleSelectedButton = false;
            this.TopLeftAnchor.Location = new System.Drawing.Point(30, 3);
            this.TopLeftAnchor.Name = StringResources.StringResources.GetString(12422);
            this.TopLeftAnchor.Size = new System.Drawing.Size(21, 21);
            this.TopLeftAnchor.TabIndex = 1;
            // 
            // TopRightAnchor
            // 
            this.TopRightAnchor.ButtonImage = Properties.Resources.TopRightAnchorImage;
            this.TopRightAnchor.IsSelected = false;
            this.TopRightAnchor.IsSelectedButton = true;
            this.TopRightAnchor.IsSingleSelectedButton = false;
            this.TopRightAnchor.Location = new System.Drawing.Point(3, 3);
            this.TopRightAnchor.Name = StringResources.StringResources.GetString(12450);
            this.TopRightAnchor.Size = new System.Drawing.Size(21, 21);
            this.TopRightAnchor.TabIndex = 0;
            // 
            // ShadowController
            // 
            this.ShadowController.BackColor = System.Drawing.Color.Black;
            this.ShadowController.BaseImage = null;
            this.ShadowController.CanReset = true;
            this.ShadowController.Cursor = System.Windows.Forms.Cursors.Default;
            this.ShadowController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShadowController.DotColor = System.Drawing.Color.White;
            this.ShadowController.Location = new System.Drawing.Point(0, 0);
            this.ShadowController.Name = StringResources.StringResources.GetString(12472);
            this.ShadowController.Size = new System.Drawing.Size(363, 247);
            this.ShadowController.TabIndex = 0;
            this.ShadowController.Text = StringResources.StringResources.GetString(12472);
            this.ShadowController.Paint += new System.Windows.Forms.PaintEventHandler(this.OnCanvasPaint);
            this.ShadowController.DoubleClick += new System.EventHandler(this.ProcessCapture);
            this.ShadowController.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleMouseSelection);
            this.ShadowController.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleCanvasMouseMove);
            this.ShadowController.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HandleCanvasMouseUp);
            // 
            // FrmCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 247);
            this.Controls.Add(this.captionBox);
            this.Controls.Add(this.canvasPanel);
            this.Controls.Add(this.HeaderPanel);
            this.Controls.Add(this.ShadowController);
            this.Name = StringResources.StringResources.GetString(12508);
            this.Text = StringResources.StringResources.GetString(12508);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layerPictureBox)).EndInit();
            this.canvasPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
