/*
 * Shows a list of images one at a time, centred on a dark skinned form, with zooming, rotating,
 * copying, saving and wrap-around navigation. The constructor stores the list and the starting
 * index, and OnLoad then sizes the form to that image, centres it in the screen's working area and
 * starts a background thread that keeps hiding the zoom label. Two images are kept apart:
 * currentImage is the unscaled list element, which rotation changes in place, while
 * BackgroundImage is what is drawn and may be a scaled copy made by the wheel or actual-size
 * actions. Mouse movement reveals the edge navigation buttons and sets a flag on the toolbar
 * panel, which a 1 ms timer then uses to slide the panel down into view or back up out of it.
 * Closing the form empties the image list. The many small static helpers each wrap one property
 * access or call, and most of the code above uses them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CCWin.Properties;

namespace CCWin
{
	public class FrmPrintscreen : CCSkinMain
	{
		/// <summary>
		/// Holds the same list object that the constructor or the ListImg setter received, so
		/// clearing it in OnClosing also empties the caller's list.
		/// </summary>
		private List<Image> imageList;

		/// <summary>
		/// Position of the shown image in imageList. It must stay within 0 to Count - 1, because
		/// every setter and navigation handler indexes the list with it directly.
		/// </summary>
		private int index;

		/// <summary>
		/// The list element that zoom, actual size, rotate, copy and save all work from.
		/// BackgroundImage can differ from it after zooming, because it may then be a scaled copy.
		/// </summary>
		private Image currentImage;

		/// <summary>
		/// Set in OnLoad from the working area and used there to centre the form.
		/// </summary>
		private int screenWidth;

		private int screenHeight;

		private IContainer components;

		private SkinButton btnScale;

		private SkinButton btnPrevious;

		/// <summary>
		/// Its Tag holds a bool: true when the pointer was last near the top edge, so Timer_Tick
		/// slides the panel down, and false when the panel should slide up out of view.
		/// </summary>
		private SkinPanel pnlToolbar;

		private SkinToolStrip toolStrip;

		private ToolStripButton tsbActualSize;

		private ToolStripButton tsbMaximize;

		private ToolStripButton tsbRotateLeft;

		private ToolStripButton tsbRotateRight;

		private ToolStripButton tsbDivider;

		private ToolStripButton tsbExtra;

		/// <summary>
		/// Drives the toolbar slide. It is started by mouse movement and by the pointer leaving the
		/// tool strip, and Timer_Tick stops it once the panel reaches its end position.
		/// </summary>
		private System.Windows.Forms.Timer timer;

		private SkinContextMenuStrip contextMenu;

		private ToolStripMenuItem menuCopy;

		private ToolStripMenuItem menuSave;

		private ToolStripButton tsbSave;

		private SkinButton btnNext;

		/// <summary>
		/// The getter returns the stored reference. The setter does nothing when given the same
		/// list; a different list must be non-null and must have an element at the current Index,
		/// or the indexing below throws.
		/// </summary>
		public List<Image> ListImg
		{
			get
			{
				return this.imageList;
			}
			set
			{
				if (value != this.imageList)
				{
					this.imageList = value;
					// Both fields are reset together, so a zoom copy that was on screen is
					// replaced and later zooms start from the new image.
					this.currentImage = (this.BackgroundImage = this.imageList[this.Index]);
				}
			}
		}

		/// <summary>
		/// A new value must be a valid index into a non-null imageList. Setting the value it
		/// already has changes nothing, not even the shown image.
		/// </summary>
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				if (value != this.index)
				{
					this.index = value;
					this.currentImage = (this.BackgroundImage = this.imageList[this.index]);
				}
			}
		}

		/// <summary>
		/// SelectIndex must be a valid index into ListImg when the list is non-null.
		/// </summary>
		public FrmPrintscreen(List<Image> ListImg, int SelectIndex)
		{
			this.InitializeComponent();
			// With a null list the navigation buttons stay disabled, as set in
			// InitializeComponent, and the form opens empty at its designed size.
			if (ListImg != null)
			{
				this.imageList = ListImg;
				// Only BackgroundImage is set here. OnLoad copies it into currentImage, which is
				// how the zoom, rotate and save handlers reach this image once the form has
				// loaded.
				this.BackgroundImage = ListImg[SelectIndex];
				this.index = SelectIndex;
				// The buttons become usable but stay hidden until Form_MouseMove finds the pointer
				// near the left or right edge.
				this.btnPrevious.Enabled = (this.btnNext.Enabled = true);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// For a form built with a null list this stays null, and the wheel handler then
			// returns at once.
			this.currentImage = (Image)GetControlBackgroundImage(this);
			// Turns off the WinForms cross-thread check for every control.
			SetCrossThreadCallCheck(false);
			// IsBackground is set so this thread does not keep the process alive after the UI
			// thread exits.
			Thread thread = new Thread(new ThreadStart(HideScaleLoop));
			SetThreadBackground(thread, true);
			// The thread runs HideScaleLoop from now until the form is disposed.
			StartThread(thread);
			// The form takes the image's size first, if there is one. The centring below depends on
			// this, because it reads the form's width and height.
			if (this.currentImage != null)
			{
				// The form cannot go below MinimumSize (615x415), so a 300x200 image leaves the
				// form at 615x415, and the centring below uses that clamped size.
				SetFormSize(this, GetImageSize(this.currentImage));
			}
			Rectangle workingArea = GetScreenWorkingArea(this);
			this.screenWidth = workingArea.Width;
			this.screenHeight = workingArea.Height;
			// Centres the form in the working area. With a 1920x1040 area at (0, 0) and an 800x600
			// form, the location is (560, 220).
			SetFormLocation(this, new Point(workingArea.X + (this.screenWidth - GetControlWidth(this)) / 2, workingArea.Y + (this.screenHeight - GetControlHeight(this)) / 2));
			// The base call comes last, so Load handlers run after the size and position above are
			// set.
			base.OnLoad(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// An empty viewer has nothing to zoom.
			if (this.currentImage == null)
			{
				return;
			}
			SetControlVisible(this.btnScale, true);
			Size size = GetImageSize(this.currentImage);
			// The division is done in integers before the result becomes a double. A delta of 120
			// gives a step of 10 percentage points, -120 gives -10, and a delta under 12 in size
			// gives 0.
			double step = GetWheelDelta(e) / 12;
			// The label's current percentage is read back from its own text: the resource suffix
			// is removed and the remaining digits are parsed. The text must therefore hold a whole
			// number followed by that suffix, which ConcatText keeps true because steps are whole
			// numbers.
			int current = ParseInt(ReplaceText(GetControlText(this.btnScale), StringResources.StringResources.JfHSIkjYvq(898), ""));
			double scale = current + step;
			// Only 10 to 500 percent is accepted. From 500 another step up gives 510, which is
			// rejected: the label has already been shown, but the image, the text and the base
			// handler are left as they were.
			if (scale >= 10.0 && scale <= 500.0)
			{
				SetControlText(this.btnScale, ConcatText(scale, StringResources.StringResources.JfHSIkjYvq(898)));
				// Scaling always starts from currentImage, not from the previous copy, so steps do
				// not build up error. At 110 percent an 800x600 image becomes an 880x660 bitmap.
				Bitmap bitmap = new Bitmap(this.currentImage, RoundToInt(size.Width * (scale / 100.0)), RoundToInt(size.Height * (scale / 100.0)));
				// The bitmap it replaces is the form's own copy, unless it is currentImage itself.
				Image previous = (Image)GetControlBackgroundImage(this);
				SetControlBackgroundImage(this, bitmap);
				if (previous != this.currentImage)
				{
					DisposeObject(previous);
				}
				// The base wheel handler runs only when a zoom was applied.
				base.OnMouseWheel(e);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// When maximized the close box grows to 42x42 and sits 2 px from the corner. Otherwise
			// it goes back to the 25x25 size, 4 px offset and images that InitializeComponent
			// sets.
			if (base.WindowState == FormWindowState.Maximized)
			{
				this.CloseBoxSize = new Size(42, 42);
				this.ControlBoxOffset = new Point(2, 2);
				this.CloseDownBack = (Image)GetCloseDownBackImageAlt();
				this.CloseMouseBack = (Image)GetCloseMouseBackImage();
				this.CloseNormlBack = (Image)GetCloseNormalBackImageAlt();
			}
			else
			{
				this.CloseBoxSize = new Size(25, 25);
				this.ControlBoxOffset = new Point(4, 4);
				this.CloseDownBack = (Image)GetCloseDownBackImage();
				this.CloseMouseBack = (Image)GetCloseMouseBackImageAlt();
				this.CloseNormlBack = (Image)GetCloseNormalBackImage();
			}
			base.OnSizeChanged(e);
		}

		private void Form_MouseMove(object sender, MouseEventArgs e)
		{
			// The previous button shows within 100 px of the left edge and the next button within
			// 100 px of the right edge. On a 615 px wide form that is x <= 100 and x >= 515.
			this.btnPrevious.Visible = (GetMouseX(e) <= 100);
			this.btnNext.Visible = (GetMouseX(e) >= GetControlWidth(this) - 100);
			// Being within 80 px of the top asks the timer to slide the toolbar down, and anything
			// lower asks it to slide it up.
			SetControlTag(this.pnlToolbar, GetMouseY(e) <= 80);
			// The timer is started on every move, even when the panel is already in place. In that
			// case the first tick clamps the panel and stops the timer again.
			StartTimer(this.timer);
			// An empty viewer has no image to point at.
			if (GetControlBackgroundImage(this) == null)
			{
				return;
			}
			// The image is drawn centred (ImageLayout.Center), so its rectangle starts half the
			// spare space in from each side. A 415x315 image on a 615x415 form spans (100, 50) to
			// (515, 365).
			Rectangle rectangle = new Rectangle(new Point((GetControlWidth(this) - GetImageWidth(GetControlBackgroundImage(this))) / 2, (GetControlHeight(this) - GetImageHeight(GetControlBackgroundImage(this))) / 2), GetImageSize(GetControlBackgroundImage(this)));
			// The hand cursor shows only while the pointer is over the drawn image.
			this.Cursor = ((!rectangle.Contains(GetMouseLocation(e))) ? Cursors.Default : Cursors.Hand);
		}

		private void BtnPrevious_Click(object sender, EventArgs e)
		{
			// Moving back from the first image wraps to the last one: with 3 images, index 0
			// becomes 2.
			this.index = ((this.index == 0) ? (GetImageCount(this.imageList) - 1) : (this.index - 1));
			this.currentImage = (this.BackgroundImage = this.imageList[this.index]);
		}

		private void BtnNext_Click(object sender, EventArgs e)
		{
			// Moving forward from the last image wraps to the first one: with 3 images, index 2
			// becomes 0.
			this.index = ((this.index == GetImageCount(this.imageList) - 1) ? 0 : (this.index + 1));
			this.currentImage = (this.BackgroundImage = this.imageList[this.index]);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		private void Button_MouseLeave(object sender, EventArgs e)
		{
			// Hides both edge buttons whenever the pointer leaves either of them. The next form
			// MouseMove shows them again if the pointer is still near an edge.
			this.btnPrevious.Visible = (this.btnNext.Visible = false);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// The cast to bool holds because every StartTimer call in this form comes just after a
			// SetControlTag call that stores a bool.
			if ((bool)GetControlTag(this.pnlToolbar))
			{
				// The panel moves down 4 px per tick and is clamped at a top of 1. From a top of
				// -47 it reaches 1 after 12 ticks, and the next tick stops the timer.
				if (GetControlTop(this.pnlToolbar) >= 1)
				{
					SetControlTop(this.pnlToolbar, 1);
					StopTimer(this.timer);
				}
				else
				{
					SetControlTop(this.pnlToolbar, GetControlTop(this.pnlToolbar) + 4);
				}
			}
			else if (GetControlTop(this.pnlToolbar) <= -GetControlHeightValue(this.pnlToolbar))
			{
				SetControlTop(this.pnlToolbar, -GetControlHeightValue(this.pnlToolbar));
				StopTimer(this.timer);
			}
			else
			{
				// The panel moves up 4 px per tick until its top is at or above minus its height,
				// where it is clamped so that it sits just out of view. For the 47 px panel that
				// stop is -47.
				SetControlTop(this.pnlToolbar, GetControlTop(this.pnlToolbar) - 4);
			}
		}

		private void ToolStrip_MouseLeave(object sender, EventArgs e)
		{
			// Leaving the tool strip always hides the toolbar, wherever the pointer goes next.
			SetControlTag(this.pnlToolbar, false);
			StartTimer(this.timer);
		}

		private void TsbMaximize_Click(object sender, EventArgs e)
		{
			// Switches only between Normal and Maximized. A state other than Normal, such as
			// Minimized, becomes Normal.
			SetFormWindowState(this, (GetFormWindowState(this) == FormWindowState.Normal) ? FormWindowState.Maximized : FormWindowState.Normal);
			// Once the state has changed, the tooltip is picked from it: resource 916, the
			// designer's starting tooltip, when Normal, and resource 904 otherwise.
			SetToolItemToolTipText(this.tsbMaximize, (GetFormWindowState(this) == FormWindowState.Normal) ? StringResources.StringResources.JfHSIkjYvq(916) : StringResources.StringResources.JfHSIkjYvq(904));
		}

		private void TsbActualSize_Click(object sender, EventArgs e)
		{
			SetControlVisible(this.btnScale, true);
			// Resets the label to the same resource text InitializeComponent gives it at start, so
			// the next wheel step parses from that value.
			SetControlText(this.btnScale, StringResources.StringResources.JfHSIkjYvq(928));
			// Shows a copy of currentImage. Zoomed bitmaps are therefore never shown once the user
			// returns to actual size; the one replaced is the form's own and is disposed.
			Image previous = (Image)GetControlBackgroundImage(this);
			SetControlBackgroundImage(this, new Bitmap(this.currentImage));
			if (previous != this.currentImage)
			{
				DisposeObject(previous);
			}
		}

		private void TsbRotateLeft_Click(object sender, EventArgs e)
		{
			SetControlText(this.btnScale, StringResources.StringResources.JfHSIkjYvq(928));
			// RotateFlip changes the list element itself, so the rotation stays when the user
			// navigates away and back, and later zooms use the swapped width and height.
			RotateImage(this.currentImage, RotateFlipType.Rotate270FlipNone);
			SetControlBackgroundImage(this, this.currentImage);
			// BackgroundImage is given the same object it may already hold, with changed pixels,
			// so a repaint is requested explicitly.
			InvalidateControl(this);
		}

		private void TsbRotateRight_Click(object sender, EventArgs e)
		{
			SetControlText(this.btnScale, StringResources.StringResources.JfHSIkjYvq(928));
			RotateImage(this.currentImage, RotateFlipType.Rotate90FlipNone);
			SetControlBackgroundImage(this, this.currentImage);
			InvalidateControl(this);
		}

		private void MenuCopy_Click(object sender, EventArgs e)
		{
			// Copies the unscaled currentImage, not a zoomed copy that may be on screen.
			SetClipboardImage(this.currentImage);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.imageList != null)
			{
				// The list is emptied rather than replaced, so the caller's list object ends up
				// empty too.
				ClearImages(this.imageList);
			}
			this.imageList = null;
			base.OnClosing(e);
		}

		private void Save_Click(object sender, EventArgs e)
		{
			// The save always writes the unscaled currentImage, whatever zoom is on screen. The
			// cast needs currentImage to be a Bitmap.
			Bitmap bitmap = (Bitmap)this.currentImage;
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				SetDialogFilter(saveFileDialog, StringResources.StringResources.JfHSIkjYvq(940));
				// The suggested file name is the current local time, formatted with resource
				// string 1014.
				SetDialogFileName(saveFileDialog, GetCurrentTime().ToString(StringResources.StringResources.JfHSIkjYvq(1014)));
				if (ShowSaveDialog(saveFileDialog) != DialogResult.OK)
				{
					return;
				}
				// FilterIndex counts from 1 in the order the filter string lists its entries.
				// Index 1 saves as JPEG and index 2 as BMP, and any other index saves nothing.
				switch (GetDialogFilterIndex(saveFileDialog))
				{
				case 1:
					SaveImageFile(bitmap, GetDialogFileName(saveFileDialog), GetJpegFormat());
					break;
				case 2:
					// The bitmap is cloned into 24-bit RGB over its full area before it is written
					// as BMP, and the clone is disposed after saving.
					using (Image copy = (Image)CloneBitmap(bitmap, new Rectangle(0, 0, GetImageWidth(bitmap), GetImageHeight(bitmap)), PixelFormat.Format24bppRgb))
					{
						SaveImageFile(copy, GetDialogFileName(saveFileDialog), GetBmpFormat());
					}
					break;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only when called from Dispose() does this release the designer container, which owns
			// the timer.
			if (disposing && this.components != null)
			{
				DisposeObject(this.components);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds all child controls. The edge buttons start disabled and hidden, and the zoom
		/// label starts hidden, holding resource text 928. The toolbar panel starts at a top of 1,
		/// the stop point of the slide-down. The timer interval is 1 ms. tsbSave and the context
		/// menu's save item share Save_Click. ClientSize and MinimumSize are both 615x415, and the
		/// background image is centred, which Form_MouseMove's rectangle depends on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmPrintscreen));
			this.btnScale = new SkinButton();
			this.btnPrevious = new SkinButton();
			this.pnlToolbar = new SkinPanel();
			this.toolStrip = new SkinToolStrip();
			this.tsbActualSize = new ToolStripButton();
			this.tsbMaximize = new ToolStripButton();
			this.tsbRotateLeft = new ToolStripButton();
			this.tsbRotateRight = new ToolStripButton();
			this.tsbDivider = new ToolStripButton();
			this.tsbSave = new ToolStripButton();
			this.tsbExtra = new ToolStripButton();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.contextMenu = new SkinContextMenuStrip();
			this.menuCopy = new ToolStripMenuItem();
			this.menuSave = new ToolStripMenuItem();
			this.btnNext = new SkinButton();
			this.pnlToolbar.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			this.btnScale.Anchor = AnchorStyles.None;
			this.btnScale.BackColor = Color.Transparent;
			this.btnScale.BaseColor = Color.FromArgb(20, 20, 20);
			this.btnScale.ControlState = ControlState.Normal;
			this.btnScale.DownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1054));
			this.btnScale.DrawType = DrawStyle.Img;
			this.btnScale.Font = new Font(StringResources.StringResources.JfHSIkjYvq(438), 13f, FontStyle.Bold);
			this.btnScale.ForeColor = Color.White;
			this.btnScale.Location = new Point(254, 185);
			this.btnScale.MouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1086));
			this.btnScale.Name = StringResources.StringResources.JfHSIkjYvq(1120);
			this.btnScale.NormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1134));
			this.btnScale.Size = new Size(107, 44);
			this.btnScale.TabIndex = 1;
			this.btnScale.Text = StringResources.StringResources.JfHSIkjYvq(928);
			this.btnScale.UseVisualStyleBackColor = false;
			this.btnScale.Visible = false;
			this.btnPrevious.Anchor = AnchorStyles.Left;
			this.btnPrevious.BackColor = Color.Transparent;
			this.btnPrevious.BaseColor = Color.FromArgb(20, 20, 20);
			this.btnPrevious.ControlState = ControlState.Normal;
			this.btnPrevious.DownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1168));
			this.btnPrevious.DrawType = DrawStyle.Img;
			this.btnPrevious.Enabled = false;
			this.btnPrevious.FadeGlow = false;
			this.btnPrevious.Location = new Point(12, 181);
			this.btnPrevious.MouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1210));
			this.btnPrevious.Name = StringResources.StringResources.JfHSIkjYvq(1254);
			this.btnPrevious.NormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1278));
			this.btnPrevious.Size = new Size(48, 48);
			this.btnPrevious.TabIndex = 3;
			this.btnPrevious.UseVisualStyleBackColor = false;
			this.btnPrevious.Visible = false;
			this.btnPrevious.Click += new EventHandler(this.BtnPrevious_Click);
			this.btnPrevious.MouseLeave += new EventHandler(this.Button_MouseLeave);
			this.pnlToolbar.Anchor = AnchorStyles.Top;
			this.pnlToolbar.BackColor = Color.Transparent;
			this.pnlToolbar.BackRectangle = new Rectangle(15, 15, 15, 15);
			this.pnlToolbar.Controls.Add(this.toolStrip);
			this.pnlToolbar.ControlState = ControlState.Normal;
			this.pnlToolbar.DownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1322));
			this.pnlToolbar.Location = new Point(167, 1);
			this.pnlToolbar.Margin = new Padding(0);
			this.pnlToolbar.MouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1360));
			this.pnlToolbar.Name = StringResources.StringResources.JfHSIkjYvq(1400);
			this.pnlToolbar.NormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1420));
			this.pnlToolbar.Palace = true;
			this.pnlToolbar.Size = new Size(281, 47);
			this.pnlToolbar.TabIndex = 124;
			this.toolStrip.Arrow = Color.White;
			this.toolStrip.AutoSize = false;
			this.toolStrip.Back = Color.White;
			this.toolStrip.BackColor = Color.Transparent;
			this.toolStrip.BackRadius = 16;
			this.toolStrip.BackRectangle = new Rectangle(10, 10, 10, 10);
			this.toolStrip.Base = Color.Transparent;
			this.toolStrip.BaseFore = Color.Black;
			this.toolStrip.BaseForeAnamorphosis = false;
			this.toolStrip.BaseForeAnamorphosisBorder = 4;
			this.toolStrip.BaseForeAnamorphosisColor = Color.White;
			this.toolStrip.BaseForeOffset = new Point(0, 0);
			this.toolStrip.BaseHoverFore = Color.White;
			this.toolStrip.BaseItemAnamorphosis = true;
			this.toolStrip.BaseItemBorder = Color.FromArgb(93, 93, 93);
			this.toolStrip.BaseItemBorderShow = true;
			this.toolStrip.BaseItemDown = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1460));
			this.toolStrip.BaseItemHover = Color.FromArgb(30, 255, 255, 255);
			this.toolStrip.BaseItemMouse = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1508));
			this.toolStrip.BaseItemNorml = null;
			this.toolStrip.BaseItemPressed = Color.Transparent;
			this.toolStrip.BaseItemRadius = 2;
			this.toolStrip.BaseItemRadiusStyle = RoundStyle.All;
			this.toolStrip.BaseItemSplitter = Color.Transparent;
			this.toolStrip.BindTabControl = null;
			this.toolStrip.Dock = DockStyle.Fill;
			this.toolStrip.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
			this.toolStrip.Fore = Color.Black;
			this.toolStrip.GripMargin = new Padding(2, 2, 4, 2);
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.HoverFore = Color.White;
			this.toolStrip.ItemAnamorphosis = false;
			this.toolStrip.ItemBorder = Color.FromArgb(60, 148, 212);
			this.toolStrip.ItemBorderShow = false;
			this.toolStrip.ItemHover = Color.FromArgb(60, 148, 212);
			this.toolStrip.ItemPressed = Color.FromArgb(60, 148, 212);
			this.toolStrip.ItemRadius = 1;
			this.toolStrip.ItemRadiusStyle = RoundStyle.None;
			this.toolStrip.Items.AddRange(new ToolStripItem[7]
			{
				this.tsbActualSize,
				this.tsbMaximize,
				this.tsbRotateLeft,
				this.tsbRotateRight,
				this.tsbDivider,
				this.tsbSave,
				this.tsbExtra
			});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = StringResources.StringResources.JfHSIkjYvq(1558);
			this.toolStrip.RadiusStyle = RoundStyle.Bottom;
			this.toolStrip.Size = new Size(281, 47);
			this.toolStrip.SkinAllColor = true;
			this.toolStrip.TabIndex = 124;
			this.toolStrip.Text = StringResources.StringResources.JfHSIkjYvq(1580);
			this.toolStrip.TitleAnamorphosis = false;
			this.toolStrip.TitleColor = Color.FromArgb(209, 228, 236);
			this.toolStrip.TitleRadius = 4;
			this.toolStrip.TitleRadiusStyle = RoundStyle.All;
			this.toolStrip.MouseLeave += new EventHandler(this.ToolStrip_MouseLeave);
			this.tsbActualSize.AutoSize = false;
			this.tsbActualSize.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbActualSize.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1612));
			this.tsbActualSize.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbActualSize.ImageTransparentColor = Color.Magenta;
			this.tsbActualSize.Margin = new Padding(10, 1, 0, 2);
			this.tsbActualSize.Name = StringResources.StringResources.JfHSIkjYvq(1652);
			this.tsbActualSize.Size = new Size(33, 24);
			this.tsbActualSize.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbActualSize.ToolTipText = StringResources.StringResources.JfHSIkjYvq(1716);
			this.tsbActualSize.Click += new EventHandler(this.TsbActualSize_Click);
			this.tsbMaximize.AutoSize = false;
			this.tsbMaximize.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbMaximize.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1728));
			this.tsbMaximize.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbMaximize.ImageTransparentColor = Color.Magenta;
			this.tsbMaximize.Margin = new Padding(10, 1, 0, 2);
			this.tsbMaximize.Name = StringResources.StringResources.JfHSIkjYvq(1764);
			this.tsbMaximize.Size = new Size(33, 24);
			this.tsbMaximize.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbMaximize.ToolTipText = StringResources.StringResources.JfHSIkjYvq(916);
			this.tsbMaximize.Click += new EventHandler(this.TsbMaximize_Click);
			this.tsbRotateLeft.AutoSize = false;
			this.tsbRotateLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbRotateLeft.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1788));
			this.tsbRotateLeft.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbRotateLeft.ImageTransparentColor = Color.Magenta;
			this.tsbRotateLeft.Margin = new Padding(10, 1, 0, 2);
			this.tsbRotateLeft.Name = StringResources.StringResources.JfHSIkjYvq(1824);
			this.tsbRotateLeft.Size = new Size(33, 24);
			this.tsbRotateLeft.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbRotateLeft.ToolTipText = StringResources.StringResources.JfHSIkjYvq(1848);
			this.tsbRotateLeft.Click += new EventHandler(this.TsbRotateLeft_Click);
			this.tsbRotateRight.AutoSize = false;
			this.tsbRotateRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbRotateRight.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1858));
			this.tsbRotateRight.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbRotateRight.ImageTransparentColor = Color.Magenta;
			this.tsbRotateRight.Margin = new Padding(10, 1, 0, 2);
			this.tsbRotateRight.Name = StringResources.StringResources.JfHSIkjYvq(1896);
			this.tsbRotateRight.Size = new Size(33, 24);
			this.tsbRotateRight.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbRotateRight.ToolTipText = StringResources.StringResources.JfHSIkjYvq(1922);
			this.tsbRotateRight.Click += new EventHandler(this.TsbRotateRight_Click);
			this.tsbDivider.AutoSize = false;
			this.tsbDivider.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbDivider.Enabled = false;
			this.tsbDivider.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(1932));
			this.tsbDivider.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbDivider.ImageTransparentColor = Color.Magenta;
			this.tsbDivider.Name = StringResources.StringResources.JfHSIkjYvq(1986);
			this.tsbDivider.Size = new Size(23, 44);
			this.tsbSave.AutoSize = false;
			this.tsbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbSave.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2028));
			this.tsbSave.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbSave.ImageTransparentColor = Color.Magenta;
			this.tsbSave.Margin = new Padding(1, 1, 0, 2);
			this.tsbSave.Name = StringResources.StringResources.JfHSIkjYvq(2066);
			this.tsbSave.Size = new Size(33, 24);
			this.tsbSave.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbSave.ToolTipText = StringResources.StringResources.JfHSIkjYvq(2092);
			this.tsbSave.Click += new EventHandler(this.Save_Click);
			this.tsbExtra.AutoSize = false;
			this.tsbExtra.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbExtra.Image = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2100));
			this.tsbExtra.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbExtra.ImageTransparentColor = Color.Magenta;
			this.tsbExtra.Margin = new Padding(10, 1, 0, 2);
			this.tsbExtra.Name = StringResources.StringResources.JfHSIkjYvq(2148);
			this.tsbExtra.Size = new Size(33, 24);
			this.tsbExtra.Text = StringResources.StringResources.JfHSIkjYvq(1680);
			this.tsbExtra.ToolTipText = StringResources.StringResources.JfHSIkjYvq(2184);
			this.timer.Interval = 1;
			this.timer.Tick += new EventHandler(this.Timer_Tick);
			this.contextMenu.Arrow = Color.Black;
			this.contextMenu.Back = Color.White;
			this.contextMenu.BackRadius = 4;
			this.contextMenu.Base = Color.FromArgb(105, 200, 254);
			this.contextMenu.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
			this.contextMenu.Fore = Color.Black;
			this.contextMenu.HoverFore = Color.White;
			this.contextMenu.ImageScalingSize = new Size(11, 11);
			this.contextMenu.ItemAnamorphosis = false;
			this.contextMenu.ItemBorder = Color.FromArgb(50, 136, 200);
			this.contextMenu.ItemBorderShow = false;
			this.contextMenu.ItemHover = Color.FromArgb(50, 136, 200);
			this.contextMenu.ItemPressed = Color.FromArgb(50, 136, 200);
			this.contextMenu.ItemRadius = 4;
			this.contextMenu.ItemRadiusStyle = RoundStyle.None;
			this.contextMenu.Items.AddRange(new ToolStripItem[2]
			{
				this.menuCopy,
				this.menuSave
			});
			this.contextMenu.ItemSplitter = Color.FromArgb(197, 197, 197);
			this.contextMenu.Name = StringResources.StringResources.JfHSIkjYvq(2192);
			this.contextMenu.RadiusStyle = RoundStyle.All;
			this.contextMenu.Size = new Size(153, 70);
			this.contextMenu.SkinAllColor = true;
			this.contextMenu.TitleAnamorphosis = false;
			this.contextMenu.TitleColor = Color.FromArgb(209, 228, 236);
			this.contextMenu.TitleRadius = 4;
			this.contextMenu.TitleRadiusStyle = RoundStyle.All;
			this.menuCopy.Name = StringResources.StringResources.JfHSIkjYvq(2214);
			this.menuCopy.Size = new Size(152, 22);
			this.menuCopy.Text = StringResources.StringResources.JfHSIkjYvq(2234);
			this.menuCopy.Click += new EventHandler(this.MenuCopy_Click);
			this.menuSave.Name = StringResources.StringResources.JfHSIkjYvq(2250);
			this.menuSave.Size = new Size(152, 22);
			this.menuSave.Text = StringResources.StringResources.JfHSIkjYvq(2270);
			this.menuSave.Click += new EventHandler(this.Save_Click);
			this.btnNext.Anchor = AnchorStyles.Right;
			this.btnNext.BackColor = Color.Transparent;
			this.btnNext.BaseColor = Color.FromArgb(20, 20, 20);
			this.btnNext.ControlState = ControlState.Normal;
			this.btnNext.DownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2294));
			this.btnNext.DrawType = DrawStyle.Img;
			this.btnNext.Enabled = false;
			this.btnNext.FadeGlow = false;
			this.btnNext.Location = new Point(555, 181);
			this.btnNext.MouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2338));
			this.btnNext.Name = StringResources.StringResources.JfHSIkjYvq(2384);
			this.btnNext.NormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2410));
			this.btnNext.Size = new Size(48, 48);
			this.btnNext.TabIndex = 127;
			this.btnNext.UseVisualStyleBackColor = false;
			this.btnNext.Visible = false;
			this.btnNext.Click += new EventHandler(this.BtnNext_Click);
			this.btnNext.MouseLeave += new EventHandler(this.Button_MouseLeave);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(20, 20, 20);
			this.BackgroundImageLayout = ImageLayout.Center;
			this.BackShade = false;
			this.BackToColor = false;
			this.BorderPalace = (Image)GetBorderPalaceImage();
			this.ClientSize = new Size(615, 415);
			this.CloseBoxSize = new Size(25, 25);
			this.CloseDownBack = (Image)GetCloseDownBackImage();
			this.CloseMouseBack = (Image)GetCloseMouseBackImageAlt();
			this.CloseNormlBack = (Image)GetCloseNormalBackImage();
			this.ContextMenuStrip = this.contextMenu;
			this.ControlBoxOffset = new Point(4, 4);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.pnlToolbar);
			this.Controls.Add(this.btnPrevious);
			this.Controls.Add(this.btnScale);
			this.DropBack = false;
			this.EffectCaption = TitleType.None;
			this.HelpButton = true;
			this.MaxDownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2456));
			this.MaxMouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2494));
			this.MaxNormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2534));
			this.MaxSize = new Size(5, 5);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(615, 415);
			this.Name = StringResources.StringResources.JfHSIkjYvq(2574);
			this.Padding = new Padding(5, 0, 5, 0);
			this.RestoreDownBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2606));
			this.RestoreMouseBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2652));
			this.RestoreNormlBack = (Image)resources.GetObject(StringResources.StringResources.JfHSIkjYvq(2700));
			this.ShadowWidth = 8;
			this.ShowBorder = false;
			this.ShowDrawIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = StringResources.StringResources.JfHSIkjYvq(2748);
			this.TopMost = true;
			this.MouseMove += new MouseEventHandler(this.Form_MouseMove);
			this.pnlToolbar.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runs until the form is disposed. Every 500 ms it has the UI thread hide the zoom label,
		/// so a label shown by a wheel or actual-size action stays visible for at most about half a
		/// second.
		/// </summary>
		private void HideScaleLoop()
		{
			// The loop ends only when IsDisposed becomes true, so the thread can keep running,
			// sleeping, for up to 500 ms after the form is disposed.
			while (!this.IsDisposed)
			{
				SleepThread(500);
				try
				{
					// BeginInvoke queues the hide on the UI thread and returns without waiting, so
					// this thread never blocks on the UI.
					this.BeginInvoke(new MethodInvoker(delegate
					{
						// Checked again because the form can be disposed between queueing the
						// delegate and running it.
						if (!this.IsDisposed)
						{
							SetControlVisible(this.btnScale, false);
						}
					}));
				}
				catch (InvalidOperationException)
				{
					// The form has no window now: it is closed or being disposed.
				}
			}
		}

		internal static void SetControlBackgroundImage(object target, object value)
		{
			((Control)target).BackgroundImage = (Image)value;
		}

		/// <summary>
		/// Returns whatever is drawn now, which may be a zoom copy rather than currentImage.
		/// </summary>
		internal static object GetControlBackgroundImage(object target)
		{
			return ((Control)target).BackgroundImage;
		}

		/// <summary>
		/// Sets the static Control.CheckForIllegalCrossThreadCalls, which applies to the whole
		/// process, not just this form.
		/// </summary>
		internal static void SetCrossThreadCallCheck(bool value)
		{
			Control.CheckForIllegalCrossThreadCalls = value;
		}

		internal static void SetThreadBackground(object target, bool value)
		{
			((Thread)target).IsBackground = value;
		}

		internal static void StartThread(object target)
		{
			((Thread)target).Start();
		}

		internal static Size GetImageSize(object target)
		{
			return ((Image)target).Size;
		}

		internal static void SetFormSize(object target, Size value)
		{
			((Form)target).Size = value;
		}

		internal static Rectangle GetScreenWorkingArea(object target)
		{
			// Screen.GetWorkingArea gives the working area of the screen that holds the largest
			// part of the control, so the form centres on the monitor it is on.
			return Screen.GetWorkingArea((Control)target);
		}

		internal static int GetControlWidth(object target)
		{
			return ((Control)target).Width;
		}

		internal static int GetControlHeight(object target)
		{
			return ((Control)target).Height;
		}

		internal static void SetFormLocation(object target, Point value)
		{
			((Form)target).Location = value;
		}

		internal static void SetControlVisible(object target, bool value)
		{
			((Control)target).Visible = value;
		}

		internal static int GetWheelDelta(object target)
		{
			return ((MouseEventArgs)target).Delta;
		}

		internal static object GetControlText(object target)
		{
			return ((Control)target).Text;
		}

		internal static object ReplaceText(object text, object oldValue, object newValue)
		{
			// Replaces every occurrence of oldValue. Text "110" followed by the suffix becomes
			// "110".
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		internal static int ParseInt(object text)
		{
			// int.Parse throws FormatException when the text is not a whole number, for example if
			// it holds anything besides digits once the suffix is removed.
			return int.Parse((string)text);
		}

		internal static object ConcatText(object first, object second)
		{
			// The + operator turns first into a string. A double of 110.0 prints as "110", so the
			// label keeps a whole number.
			return first + (string)second;
		}

		internal static void SetControlText(object target, object value)
		{
			((Control)target).Text = (string)value;
		}

		internal static int RoundToInt(double value)
		{
			// Convert.ToInt32 rounds halves to even: 80.5 becomes 80 and 81.5 becomes 82. An 805
			// px width at 10 percent therefore gives 80.
			return Convert.ToInt32(value);
		}

		internal static FormWindowState GetFormWindowState(object target)
		{
			return ((Form)target).WindowState;
		}

		internal static object GetCloseDownBackImageAlt()
		{
			// This and the five getters after it supply the close-box images that OnSizeChanged
			// and InitializeComponent swap between normal and maximized states.
			return CCWin.Properties.Resources.UkQc9uatKZ();
		}

		internal static object GetCloseMouseBackImage()
		{
			return CCWin.Properties.Resources.mBvcIDwGty();
		}

		internal static object GetCloseNormalBackImageAlt()
		{
			return CCWin.Properties.Resources.GUZWmISthc();
		}

		internal static object GetCloseDownBackImage()
		{
			return CCWin.Properties.Resources.C1PW2DV3OX();
		}

		internal static object GetCloseMouseBackImageAlt()
		{
			return CCWin.Properties.Resources.IWiWvuwLk9();
		}

		internal static object GetCloseNormalBackImage()
		{
			return CCWin.Properties.Resources.cnPWMdkrjU();
		}

		internal static int GetMouseX(object target)
		{
			return ((MouseEventArgs)target).X;
		}

		internal static int GetMouseY(object target)
		{
			return ((MouseEventArgs)target).Y;
		}

		internal static void SetControlTag(object target, object value)
		{
			((Control)target).Tag = value;
		}

		/// <summary>
		/// A System.Windows.Forms.Timer raises Tick on the UI thread, so Timer_Tick can move the
		/// panel directly.
		/// </summary>
		internal static void StartTimer(object target)
		{
			((System.Windows.Forms.Timer)target).Start();
		}

		internal static int GetImageWidth(object target)
		{
			return ((Image)target).Width;
		}

		internal static int GetImageHeight(object target)
		{
			return ((Image)target).Height;
		}

		internal static Point GetMouseLocation(object target)
		{
			return ((MouseEventArgs)target).Location;
		}

		internal static object GetDefaultCursor()
		{
			return Cursors.Default;
		}

		internal static object GetHandCursor()
		{
			return Cursors.Hand;
		}

		internal static void SetControlCursor(object target, object value)
		{
			((Control)target).Cursor = (Cursor)value;
		}

		internal static int GetImageCount(object target)
		{
			// The count used to wrap navigation. The list must be non-null.
			return ((List<Image>)target).Count;
		}

		internal static object GetControlTag(object target)
		{
			return ((Control)target).Tag;
		}

		internal static int GetControlTop(object target)
		{
			return ((Control)target).Top;
		}

		internal static void SetControlTop(object target, int value)
		{
			((Control)target).Top = value;
		}

		internal static void StopTimer(object target)
		{
			((System.Windows.Forms.Timer)target).Stop();
		}

		/// <summary>
		/// Returns the same value as GetControlHeight.
		/// </summary>
		internal static int GetControlHeightValue(object target)
		{
			return ((Control)target).Height;
		}

		internal static void SetFormWindowState(object target, FormWindowState value)
		{
			((Form)target).WindowState = value;
		}

		internal static void SetToolItemToolTipText(object target, object value)
		{
			((ToolStripItem)target).ToolTipText = (string)value;
		}

		/// <summary>
		/// Changes the image's own pixels and, for 90 or 270 degrees, swaps its width and height.
		/// No new image is made.
		/// </summary>
		internal static void RotateImage(object target, RotateFlipType value)
		{
			((Image)target).RotateFlip(value);
		}

		internal static void InvalidateControl(object target)
		{
			((Control)target).Invalidate();
		}

		internal static void SetClipboardImage(object target)
		{
			// Clipboard.SetImage must be called on an STA thread, which holds for these menu
			// clicks on the UI thread.
			Clipboard.SetImage((Image)target);
		}

		/// <summary>
		/// Removes the elements from the list without disposing them.
		/// </summary>
		internal static void ClearImages(object target)
		{
			((List<Image>)target).Clear();
		}

		internal static void SetDialogFilter(object target, object value)
		{
			((FileDialog)target).Filter = (string)value;
		}

		internal static DateTime GetCurrentTime()
		{
			return DateTime.Now;
		}

		internal static void SetDialogFileName(object target, object value)
		{
			((FileDialog)target).FileName = (string)value;
		}

		internal static DialogResult ShowSaveDialog(object target)
		{
			// Shows the dialog modally and returns OK only when the user confirms a file name.
			return ((CommonDialog)target).ShowDialog();
		}

		internal static int GetDialogFilterIndex(object target)
		{
			return ((FileDialog)target).FilterIndex;
		}

		internal static object GetDialogFileName(object target)
		{
			return ((FileDialog)target).FileName;
		}

		internal static object GetJpegFormat()
		{
			return ImageFormat.Jpeg;
		}

		internal static void SaveImageFile(object image, object fileName, object format)
		{
			((Image)image).Save((string)fileName, (ImageFormat)format);
		}

		internal static object CloneBitmap(object target, Rectangle rect, PixelFormat format)
		{
			// Returns a new Bitmap holding the given area converted to the requested pixel format.
			// The source bitmap is left unchanged.
			return ((Bitmap)target).Clone(rect, format);
		}

		internal static object GetBmpFormat()
		{
			return ImageFormat.Bmp;
		}

		/// <summary>
		/// The target must implement IDisposable, or the cast throws InvalidCastException.
		/// </summary>
		internal static void DisposeObject(object target)
		{
			((IDisposable)target).Dispose();
		}

		internal static void SuspendControlLayout(object target)
		{
			((Control)target).SuspendLayout();
		}

		internal static void SuspendFormLayout(object target)
		{
			((Control)target).SuspendLayout();
		}

		internal static void SetControlAnchor(object target, AnchorStyles value)
		{
			((Control)target).Anchor = value;
		}

		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		internal static void SetControlBackColor(object target, Color value)
		{
			((Control)target).BackColor = value;
		}

		internal static Color MakeRgbColor(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}

		internal static void SetButtonBaseColor(object target, Color value)
		{
			((SkinButton)target).BaseColor = value;
		}

		internal static void SetButtonControlState(object target, ControlState value)
		{
			((SkinButton)target).ControlState = value;
		}

		internal static object GetResourceObject(object manager, object name)
		{
			// Looks up a resource object by name and returns null when the name is not found.
			return ((ResourceManager)manager).GetObject((string)name);
		}

		internal static void SetButtonDownBackImage(object target, object value)
		{
			((SkinButton)target).DownBack = (Image)value;
		}

		internal static void SetButtonDrawType(object target, DrawStyle value)
		{
			((SkinButton)target).DrawType = value;
		}

		internal static void SetControlFont(object target, object value)
		{
			((Control)target).Font = (Font)value;
		}

		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		internal static void SetControlForeColor(object target, Color value)
		{
			((Control)target).ForeColor = value;
		}

		internal static void SetControlLocation(object target, Point value)
		{
			((Control)target).Location = value;
		}

		internal static void SetButtonMouseBackImage(object target, object value)
		{
			((SkinButton)target).MouseBack = (Image)value;
		}

		internal static void SetControlName(object target, object value)
		{
			((Control)target).Name = (string)value;
		}

		internal static void SetButtonNormalBackImage(object target, object value)
		{
			((SkinButton)target).NormlBack = (Image)value;
		}

		internal static void SetControlSize(object target, Size value)
		{
			((Control)target).Size = value;
		}

		internal static void SetControlTabIndex(object target, int value)
		{
			((Control)target).TabIndex = value;
		}

		/// <summary>
		/// Casts to ButtonBase, so it works for SkinButton and any other button type.
		/// </summary>
		internal static void SetButtonUseVisualStyleBackColor(object target, bool value)
		{
			((ButtonBase)target).UseVisualStyleBackColor = value;
		}

		internal static void SetControlEnabled(object target, bool value)
		{
			((Control)target).Enabled = value;
		}

		internal static void SetButtonFadeGlow(object target, bool value)
		{
			((SkinButton)target).FadeGlow = value;
		}

		internal static void AddControlClickHandler(object target, object handler)
		{
			((Control)target).Click += (EventHandler)handler;
		}

		internal static void AddControlMouseLeaveHandler(object target, object handler)
		{
			((Control)target).MouseLeave += (EventHandler)handler;
		}

		internal static void SetPanelBackRectangle(object target, Rectangle value)
		{
			((SkinPanel)target).BackRectangle = value;
		}

		internal static object GetChildControls(object target)
		{
			return ((Control)target).Controls;
		}

		/// <summary>
		/// Adding a control makes the collection's owner its parent.
		/// </summary>
		internal static void AddChildControl(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}

		internal static void SetPanelControlState(object target, ControlState value)
		{
			((SkinPanel)target).ControlState = value;
		}

		internal static void SetPanelDownBackImage(object target, object value)
		{
			((SkinPanel)target).DownBack = (Image)value;
		}

		internal static void SetControlMargin(object target, Padding value)
		{
			((Control)target).Margin = value;
		}

		internal static void SetPanelMouseBackImage(object target, object value)
		{
			((SkinPanel)target).MouseBack = (Image)value;
		}

		internal static void SetPanelNormalBackImage(object target, object value)
		{
			((SkinPanel)target).NormlBack = (Image)value;
		}

		internal static void SetPanelPalace(object target, bool value)
		{
			((SkinPanel)target).Palace = value;
		}

		internal static void SetToolStripArrow(object target, Color value)
		{
			((SkinToolStrip)target).Arrow = value;
		}

		internal static void SetControlAutoSize(object target, bool value)
		{
			((Control)target).AutoSize = value;
		}

		internal static void SetToolStripBack(object target, Color value)
		{
			((SkinToolStrip)target).Back = value;
		}

		internal static void SetToolStripBackColor(object target, Color value)
		{
			((ToolStrip)target).BackColor = value;
		}

		internal static void SetToolStripBackRadius(object target, int value)
		{
			((SkinToolStrip)target).BackRadius = value;
		}

		internal static void SetToolStripBackRectangle(object target, Rectangle value)
		{
			((SkinToolStrip)target).BackRectangle = value;
		}

		internal static void SetToolStripBase(object target, Color value)
		{
			((SkinToolStrip)target).Base = value;
		}

		internal static Color GetBlackColor()
		{
			return Color.Black;
		}

		internal static void SetToolStripBaseFore(object target, Color value)
		{
			((SkinToolStrip)target).BaseFore = value;
		}

		internal static void SetToolStripBaseForeAnamorphosis(object target, bool value)
		{
			((SkinToolStrip)target).BaseForeAnamorphosis = value;
		}

		internal static void SetToolStripBaseForeAnamorphosisBorder(object target, int value)
		{
			((SkinToolStrip)target).BaseForeAnamorphosisBorder = value;
		}

		internal static void SetToolStripBaseForeAnamorphosisColor(object target, Color value)
		{
			((SkinToolStrip)target).BaseForeAnamorphosisColor = value;
		}

		internal static void SetToolStripBaseForeOffset(object target, Point value)
		{
			((SkinToolStrip)target).BaseForeOffset = value;
		}

		internal static void SetToolStripBaseHoverFore(object target, Color value)
		{
			((SkinToolStrip)target).BaseHoverFore = value;
		}

		internal static void SetToolStripBaseItemAnamorphosis(object target, bool value)
		{
			((SkinToolStrip)target).BaseItemAnamorphosis = value;
		}

		internal static void SetToolStripBaseItemBorder(object target, Color value)
		{
			((SkinToolStrip)target).BaseItemBorder = value;
		}

		internal static void SetToolStripBaseItemBorderShow(object target, bool value)
		{
			((SkinToolStrip)target).BaseItemBorderShow = value;
		}

		internal static void SetToolStripBaseItemDown(object target, object value)
		{
			((SkinToolStrip)target).BaseItemDown = (Image)value;
		}

		/// <summary>
		/// The alpha comes first: MakeArgbColor(30, 255, 255, 255) is white at about 12 percent
		/// opacity, the tool strip's item hover colour.
		/// </summary>
		internal static Color MakeArgbColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static void SetToolStripBaseItemHover(object target, Color value)
		{
			((SkinToolStrip)target).BaseItemHover = value;
		}

		internal static void SetToolStripBaseItemMouse(object target, object value)
		{
			((SkinToolStrip)target).BaseItemMouse = (Image)value;
		}

		internal static void SetToolStripBaseItemNormal(object target, object value)
		{
			((SkinToolStrip)target).BaseItemNorml = (Image)value;
		}

		internal static void SetToolStripBaseItemPressed(object target, Color value)
		{
			((SkinToolStrip)target).BaseItemPressed = value;
		}

		internal static void SetToolStripBaseItemRadius(object target, int value)
		{
			((SkinToolStrip)target).BaseItemRadius = value;
		}

		internal static void SetToolStripBaseItemRadiusStyle(object target, RoundStyle value)
		{
			((SkinToolStrip)target).BaseItemRadiusStyle = value;
		}

		internal static void SetToolStripBaseItemSplitter(object target, Color value)
		{
			((SkinToolStrip)target).BaseItemSplitter = value;
		}

		internal static void SetToolStripBindTabControl(object target, object value)
		{
			((SkinToolStrip)target).BindTabControl = (TabControl)value;
		}

		internal static void SetControlDock(object target, DockStyle value)
		{
			((Control)target).Dock = value;
		}

		internal static void SetToolStripDropDownImageSeparator(object target, Color value)
		{
			((SkinToolStrip)target).DropDownImageSeparator = value;
		}

		internal static void SetToolStripFore(object target, Color value)
		{
			((SkinToolStrip)target).Fore = value;
		}

		internal static void SetToolStripGripMargin(object target, Padding value)
		{
			((ToolStrip)target).GripMargin = value;
		}

		internal static void SetToolStripGripStyle(object target, ToolStripGripStyle value)
		{
			((ToolStrip)target).GripStyle = value;
		}

		internal static void SetToolStripHoverFore(object target, Color value)
		{
			((SkinToolStrip)target).HoverFore = value;
		}

		internal static void SetToolStripItemAnamorphosis(object target, bool value)
		{
			((SkinToolStrip)target).ItemAnamorphosis = value;
		}

		internal static void SetToolStripItemBorder(object target, Color value)
		{
			((SkinToolStrip)target).ItemBorder = value;
		}

		internal static void SetToolStripItemBorderShow(object target, bool value)
		{
			((SkinToolStrip)target).ItemBorderShow = value;
		}

		internal static void SetToolStripItemHover(object target, Color value)
		{
			((SkinToolStrip)target).ItemHover = value;
		}

		internal static void SetToolStripItemPressed(object target, Color value)
		{
			((SkinToolStrip)target).ItemPressed = value;
		}

		internal static void SetToolStripItemRadius(object target, int value)
		{
			((SkinToolStrip)target).ItemRadius = value;
		}

		internal static void SetToolStripItemRadiusStyle(object target, RoundStyle value)
		{
			((SkinToolStrip)target).ItemRadiusStyle = value;
		}

		internal static object GetToolStripItems(object target)
		{
			return ((ToolStrip)target).Items;
		}

		/// <summary>
		/// Adds the items in array order, which is the order they appear on the strip.
		/// </summary>
		internal static void AddToolStripItemRange(object collection, object items)
		{
			((ToolStripItemCollection)collection).AddRange((ToolStripItem[])items);
		}

		internal static void SetToolStripRadiusStyle(object target, RoundStyle value)
		{
			((SkinToolStrip)target).RadiusStyle = value;
		}

		internal static void SetToolStripSkinAllColor(object target, bool value)
		{
			((SkinToolStrip)target).SkinAllColor = value;
		}

		internal static void SetToolStripTitleAnamorphosis(object target, bool value)
		{
			((SkinToolStrip)target).TitleAnamorphosis = value;
		}

		internal static void SetToolStripTitleColor(object target, Color value)
		{
			((SkinToolStrip)target).TitleColor = value;
		}

		internal static void SetToolStripTitleRadius(object target, int value)
		{
			((SkinToolStrip)target).TitleRadius = value;
		}

		internal static void SetToolStripTitleRadiusStyle(object target, RoundStyle value)
		{
			((SkinToolStrip)target).TitleRadiusStyle = value;
		}

		internal static void SetToolItemAutoSize(object target, bool value)
		{
			((ToolStripItem)target).AutoSize = value;
		}

		internal static void SetToolItemDisplayStyle(object target, ToolStripItemDisplayStyle value)
		{
			((ToolStripItem)target).DisplayStyle = value;
		}

		internal static void SetToolItemImage(object target, object value)
		{
			((ToolStripItem)target).Image = (Image)value;
		}

		internal static void SetToolItemImageScaling(object target, ToolStripItemImageScaling value)
		{
			((ToolStripItem)target).ImageScaling = value;
		}

		/// <summary>
		/// Pixels of this colour in a tool item's image are drawn transparent when it is set as the
		/// item's ImageTransparentColor, as InitializeComponent does for each button.
		/// </summary>
		internal static Color GetMagentaColor()
		{
			return Color.Magenta;
		}

		internal static void SetToolItemImageTransparentColor(object target, Color value)
		{
			((ToolStripItem)target).ImageTransparentColor = value;
		}

		internal static void SetToolItemMargin(object target, Padding value)
		{
			((ToolStripItem)target).Margin = value;
		}

		internal static void SetToolItemName(object target, object value)
		{
			((ToolStripItem)target).Name = (string)value;
		}

		internal static void SetToolItemSize(object target, Size value)
		{
			((ToolStripItem)target).Size = value;
		}

		internal static void SetToolItemText(object target, object value)
		{
			((ToolStripItem)target).Text = (string)value;
		}

		internal static void AddToolItemClickHandler(object target, object handler)
		{
			((ToolStripItem)target).Click += (EventHandler)handler;
		}

		internal static void SetToolItemEnabled(object target, bool value)
		{
			((ToolStripItem)target).Enabled = value;
		}

		/// <summary>
		/// Interval is in milliseconds and must be greater than zero, or the setter throws.
		/// </summary>
		internal static void SetTimerInterval(object target, int value)
		{
			((System.Windows.Forms.Timer)target).Interval = value;
		}

		internal static void AddTimerTickHandler(object target, object handler)
		{
			((System.Windows.Forms.Timer)target).Tick += (EventHandler)handler;
		}

		internal static void SetContextMenuArrow(object target, Color value)
		{
			((SkinContextMenuStrip)target).Arrow = value;
		}

		internal static void SetContextMenuBack(object target, Color value)
		{
			((SkinContextMenuStrip)target).Back = value;
		}

		internal static void SetContextMenuBackRadius(object target, int value)
		{
			((SkinContextMenuStrip)target).BackRadius = value;
		}

		internal static void SetContextMenuBase(object target, Color value)
		{
			((SkinContextMenuStrip)target).Base = value;
		}

		internal static void SetContextMenuDropDownImageSeparator(object target, Color value)
		{
			((SkinContextMenuStrip)target).DropDownImageSeparator = value;
		}

		internal static void SetContextMenuFore(object target, Color value)
		{
			((SkinContextMenuStrip)target).Fore = value;
		}

		internal static void SetContextMenuHoverFore(object target, Color value)
		{
			((SkinContextMenuStrip)target).HoverFore = value;
		}

		internal static void SetToolStripImageScalingSize(object target, Size value)
		{
			((ToolStrip)target).ImageScalingSize = value;
		}

		internal static void SetContextMenuItemAnamorphosis(object target, bool value)
		{
			((SkinContextMenuStrip)target).ItemAnamorphosis = value;
		}

		internal static void SetContextMenuItemBorder(object target, Color value)
		{
			((SkinContextMenuStrip)target).ItemBorder = value;
		}

		internal static void SetContextMenuItemBorderShow(object target, bool value)
		{
			((SkinContextMenuStrip)target).ItemBorderShow = value;
		}

		internal static void SetContextMenuItemHover(object target, Color value)
		{
			((SkinContextMenuStrip)target).ItemHover = value;
		}

		internal static void SetContextMenuItemPressed(object target, Color value)
		{
			((SkinContextMenuStrip)target).ItemPressed = value;
		}

		internal static void SetContextMenuItemRadius(object target, int value)
		{
			((SkinContextMenuStrip)target).ItemRadius = value;
		}

		internal static void SetContextMenuItemRadiusStyle(object target, RoundStyle value)
		{
			((SkinContextMenuStrip)target).ItemRadiusStyle = value;
		}

		internal static void SetContextMenuItemSplitter(object target, Color value)
		{
			((SkinContextMenuStrip)target).ItemSplitter = value;
		}

		internal static void SetContextMenuRadiusStyle(object target, RoundStyle value)
		{
			((SkinContextMenuStrip)target).RadiusStyle = value;
		}

		internal static void SetContextMenuSkinAllColor(object target, bool value)
		{
			((SkinContextMenuStrip)target).SkinAllColor = value;
		}

		internal static void SetContextMenuTitleAnamorphosis(object target, bool value)
		{
			((SkinContextMenuStrip)target).TitleAnamorphosis = value;
		}

		internal static void SetContextMenuTitleColor(object target, Color value)
		{
			((SkinContextMenuStrip)target).TitleColor = value;
		}

		internal static void SetContextMenuTitleRadius(object target, int value)
		{
			((SkinContextMenuStrip)target).TitleRadius = value;
		}

		internal static void SetContextMenuTitleRadiusStyle(object target, RoundStyle value)
		{
			((SkinContextMenuStrip)target).TitleRadiusStyle = value;
		}

		/// <summary>
		/// Together with AutoScaleMode.Font, these dimensions are the font size the layout was
		/// designed at and are used to scale it to the current font.
		/// </summary>
		internal static void SetContainerAutoScaleDimensions(object target, SizeF value)
		{
			((ContainerControl)target).AutoScaleDimensions = value;
		}

		internal static void SetContainerAutoScaleMode(object target, AutoScaleMode value)
		{
			((ContainerControl)target).AutoScaleMode = value;
		}

		internal static void SetControlBackgroundImageLayout(object target, ImageLayout value)
		{
			((Control)target).BackgroundImageLayout = value;
		}

		internal static object GetBorderPalaceImage()
		{
			return CCWin.Properties.Resources.C7ccZTxp7T();
		}

		internal static void SetFormClientSize(object target, Size value)
		{
			((Form)target).ClientSize = value;
		}

		internal static void SetControlContextMenuStrip(object target, object value)
		{
			((Control)target).ContextMenuStrip = (ContextMenuStrip)value;
		}

		/// <summary>
		/// Returns the same collection as GetChildControls.
		/// </summary>
		internal static object GetChildControlsOf(object target)
		{
			return ((Control)target).Controls;
		}

		internal static void SetFormHelpButton(object target, bool value)
		{
			((Form)target).HelpButton = value;
		}

		internal static void SetFormMinimizeBox(object target, bool value)
		{
			((Form)target).MinimizeBox = value;
		}

		internal static void SetControlMinimumSize(object target, Size value)
		{
			((Control)target).MinimumSize = value;
		}

		/// <summary>
		/// Sets Name, as SetControlName does.
		/// </summary>
		internal static void SetControlIdentifier(object target, object value)
		{
			((Control)target).Name = (string)value;
		}

		internal static void SetFormShowInTaskbar(object target, bool value)
		{
			((Form)target).ShowInTaskbar = value;
		}

		internal static void SetFormStartPosition(object target, FormStartPosition value)
		{
			((Form)target).StartPosition = value;
		}

		internal static void SetFormTopMost(object target, bool value)
		{
			((Form)target).TopMost = value;
		}

		internal static void AddControlMouseMoveHandler(object target, object handler)
		{
			((Control)target).MouseMove += (MouseEventHandler)handler;
		}

		/// <summary>
		/// Passing false resumes layout without laying out pending changes at once.
		/// </summary>
		internal static void ResumeControlLayout(object target, bool performLayout)
		{
			((Control)target).ResumeLayout(performLayout);
		}

		internal static void PerformControlLayout(object target)
		{
			((Control)target).PerformLayout();
		}

		internal static void ResumeFormLayout(object target, bool performLayout)
		{
			((Control)target).ResumeLayout(performLayout);
		}

		internal static void SleepThread(int milliseconds)
		{
			// Blocks only the calling thread, which in this form is the HideScaleLoop thread.
			Thread.Sleep(milliseconds);
		}
	}
}
