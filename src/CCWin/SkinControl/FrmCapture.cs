/*
 * Runs a full-screen, borderless, topmost screen-capture window. On load it takes one screenshot
 * into the selection control (ShadowController), installs a global mouse hook and starts a
 * half-second refresh timer. Hook events pass the cursor position to the selection control and
 * enable it on the first button press. A right-button release before any selection is drawn aborts
 * the dialog. Tool buttons toggle the drawing panel and decide whether the selection may still be
 * reset, and a left press inside a drawn selection either places the caption box or starts a drag
 * clipped to the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
#region Using

using System.Windows.Forms;
using ColorBoxControls;

#endregion Using

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        private RichTextBox richTextBox;
        private bool captureCursor;
        private bool fromClipBoard;
        private MouseHook mouseHook;
        /// <summary>
        /// Bitmaps produced during the session; a non-zero count blocks selection reset in
        /// OnToolClick, and DisposeBitmaps releases and clears them.
        /// </summary>
        private List<Bitmap> CapturedImages;
        /// <summary>
        /// Set when a left press lands inside the selection while a tool other than the caption
        /// tool is active.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Last press location, recorded for every press that does not open the caption box.
        /// </summary>
        private Point startPoint;
        private Point endPoint;
        private Bitmap SourceImage;
        private Bitmap layerImage;
        private IContainer Components;
        private Panel HeaderPanel;
        private SkinButton2 TopLeftAnchor;
        private SkinButton2 TopRightAnchor;
        private SkinButton2 BottomLeftAnchor;
        private SkinButton2 BottomRightAnchor;
        private SkinButton2 CenterAnchor;
        private SkinButton2 toolbarButton;
        private SkinButton2 copyButton;
        private SkinButton2 undoButton;
        private SkinButton2 closeButton2;
        private PictureBox layerPictureBox;
        private PictureBox previewPictureBox;
        private CanvasPanel ShadowController;
        private Panel canvasPanel;
        private ColorBoxControl lineStyle;
        private SkinButton2 zoomButton;
        private SkinButton2 pinButton;
        private SkinButton2 closeButton;
        private TextBox captionBox;
        private Timer refreshTimer;
        private SkinButton2 pencilButton;

        /// <summary>
        /// Read only in OnFormLoad, so it must be set before the form is shown to affect the
        /// screenshot.
        /// </summary>
        public bool IsCaptureCursor
        {
            get => captureCursor;
            set => captureCursor = value;
        }

        public bool IsFromClipBoard
        {
            get => fromClipBoard;
            set => fromClipBoard = value;
        }

        public FrmCapture()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.None;
            Location = new Point(0, 0);
            // Covers the primary screen's bounds starting at the origin, so other monitors are not
            // covered.
            Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            TopMost = true;
            ShowInTaskbar = false;
            // Created here but installed only in OnFormLoad, so hook events start after the form
            // loads.
            mouseHook = new MouseHook();
            FormClosing += OnFormClosingStopHook;
            ShadowController.CancelCutEvent += CancelDialog;
            CapturedImages = new List<Bitmap>();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but it keeps the given RichTextBox and
        /// attaches a different closing handler.
        /// </summary>
        public FrmCapture(RichTextBox RCTxt)
        {
            InitializeComponent();
            richTextBox = RCTxt;
            FormBorderStyle = FormBorderStyle.None;
            Location = new Point(0, 0);
            Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            TopMost = true;
            ShowInTaskbar = false;
            mouseHook = new MouseHook();
            FormClosing += OnFormClosingReleaseHook;
            ShadowController.CancelCutEvent += CancelDialog;
            CapturedImages = new List<Bitmap>();
        }

        private void DisposeBitmaps()
        {
            // The base image may be absent if loading never ran, hence the null checks.
            if (ShadowController.BaseImage != null)
            {
                ShadowController.BaseImage.Dispose();
            }

            if (layerImage != null)
            {
                layerImage.Dispose();
            }

            foreach (Bitmap bitmap in CapturedImages)
            {
                bitmap.Dispose();
            }

            // Clearing after disposal leaves no disposed bitmaps in the list that OnToolClick
            // counts.
            CapturedImages.Clear();
            // The selection control is disposed here, so the ImgProcessBox properties that forward
            // to it must not be used afterwards.
            ShadowController.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// These properties pass straight through to the selection control and hold no state of
        /// their own.
        /// </summary>
        public bool ImgProcessBoxIsShowInfo
        {
            get => ShadowController.IsShowInfo;
            set => ShadowController.IsShowInfo = value;
        }

        public Color ImgProcessBoxDotColor
        {
            get => ShadowController.DotColor;
            set => ShadowController.DotColor = value;
        }

        public Color ImgProcessBoxLineColor
        {
            get => ShadowController.LineColor;
            set => ShadowController.LineColor = value;
        }

        public Size ImgProcessBoxMagnifySize
        {
            get => ShadowController.MagnifySize;
            set => ShadowController.MagnifySize = value;
        }

        public int ImgProcessBoxMagnifyTimes
        {
            get => ShadowController.MagnifyTimes;
            set => ShadowController.MagnifyTimes = value;
        }

        /// <summary>
        /// Initializes the graph operation panel
        /// </summary>
        private void InitializeControls()
        {
            // Both panels stay hidden until a tool button is selected.
            HeaderPanel.Visible = false;
            canvasPanel.Visible = false;
            HeaderPanel.BackColor = Color.White;
            canvasPanel.BackColor = Color.White;
            // Places the header panel 3 pixels right of the toolbar button's left edge and 3
            // pixels below its bottom edge.
            HeaderPanel.Left = toolbarButton.Left + 3;
            HeaderPanel.Top = toolbarButton.Bottom + 3;
            canvasPanel.Left = lineStyle.Left;
            HeaderPanel.Paint += new PaintEventHandler(PaintHeaderPanelBorder);
            canvasPanel.Paint += new PaintEventHandler(PaintCanvasPanelBorder);
            // All five anchor buttons share one handler, which reads the sender's selected state.
            TopRightAnchor.Click += new EventHandler(OnToolClick);
            TopLeftAnchor.Click += new EventHandler(OnToolClick);
            BottomLeftAnchor.Click += new EventHandler(OnToolClick);
            BottomRightAnchor.Click += new EventHandler(OnToolClick);
            CenterAnchor.Click += new EventHandler(OnToolClick);
            copyButton.Click += new EventHandler(CopyButton_Click);
            captionBox.BorderStyle = BorderStyle.None;
            captionBox.Visible = false;
            captionBox.ForeColor = Color.Red;
            lineStyle.ColorChanged += new ColorBoxControl.ColorChangedHandler(OnColorChangedUpdateText);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            InitializeControls();
            // The screenshot is taken once, using the two flags as set at this point.
            ShadowController.BaseImage = CaptureScreenRegion(captureCursor, fromClipBoard);
            mouseHook.SetHook();
            mouseHook.MHookEvent += new MouseHook.MHookEventHandler(OnMouseHookEvent);
            // Kept disabled until the hook reports a button press.
            ShadowController.Enabled = false;
            Invoke(new MethodInvoker(UpdateCaptureView));
            refreshTimer.Interval = 500;
            refreshTimer.Enabled = true;
            FindWindowUnderCursor();
        }

        public Bitmap BmpLayerCurrent
        {
            get => SourceImage;
            set => SourceImage = value;
        }

        /// <summary>
        /// Process Mouse Event
        /// </summary>
        private void OnMouseHookEvent(object sender, MHookEventArgs e)
        {
            // Hook events can arrive after the form is disposed, so the position update is skipped
            // then.
            if (!IsDisposed)
            {
                ShadowController.SetMousePoint(MousePosition.X, MousePosition.Y);
            }

            // Either button press enables the selection control, so the drag that follows goes to
            // it.
            if (e.MButton == ButtonStatus.LeftDown || e.MButton == ButtonStatus.RightDown)
            {
                ShadowController.Enabled = true;
            }

            if (e.MButton == ButtonStatus.RightUp && !ShadowController.IsDrawn)
            {
                // Invoke runs the abort on the form's thread, because hook callbacks may arrive on
                // another thread.
                Invoke(new MethodInvoker(AbortDialog));
            }

            // AbortDialog may have closed and disposed the form, so this check stops
            // FindWindowUnderCursor from touching disposed controls.
            if (IsDisposed)
            {
                return;
            }

            FindWindowUnderCursor();
        }

        private void OnToolClick(object sender, EventArgs e)
        {
            // Panel visibility follows the clicked button's selected state, so deselecting a tool
            // hides the panel.
            canvasPanel.Visible = ((SkinButton2)sender).IsSelected;
            if (canvasPanel.Visible)
            {
                ShadowController.CanReset = false;
            }
            else
            {
                // Reset is allowed only while nothing has been captured; for example, with one
                // bitmap in the list CanReset becomes false.
                ShadowController.CanReset = CapturedImages.Count == 0;
            }

            LayoutControls();
        }

        /// <summary>
        /// Process Mouse Event
        /// </summary>
        private void HandleMouseSelection(object sender, MouseEventArgs e)
        {
            // Any cursor other than the default arrow or the move cursor hides the header panel
            // during the press.
            if (ShadowController.Cursor != Cursors.Default && ShadowController.Cursor != Cursors.SizeAll)
            {
                HeaderPanel.Visible = false;
            }

            // Tool actions apply only to a left press, after a selection exists, with some anchor
            // button selected.
            if (e.Button == MouseButtons.Left && ShadowController.IsDrawn && IsAnyAnchorActive())
            {
                Rectangle selection = ShadowController.SelectedRectangle;
                if (selection.Contains(e.Location))
                {
                    if (CenterAnchor.IsSelected)
                    {
                        // With the caption tool selected, the text box appears at the click point
                        // and the method returns before startPoint is updated.
                        captionBox.Location = e.Location;
                        captionBox.Visible = true;
                        captionBox.Focus();
                        return;
                    }

                    isDragging = true;
                    // Confines the pointer to the selection for the drag that follows.
                    Cursor.Clip = ShadowController.SelectedRectangle;
                }
            }

            startPoint = e.Location;
        }
    }
}
