/*
 * A fixed-size 165x35 color picker control that paints a palette bitmap, a swatch of the selected
 * color and a hover box, and reports clicks through ColorChanged. Each mouse move stores the
 * pointer location and samples the bitmap pixel under it to place the hover box. A click reads the
 * pixel at that stored location, so the selection depends on the last OnMouseMove. Three specific
 * pixel colors are treated as non-selectable on both paths. Most framework calls go through small
 * internal static helpers that take object arguments and cast them back to concrete types.
 */
using CCWin.SkinControl;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.Properties;
using System.Windows.Forms;

namespace ColorBoxControls
{
	[Designer(typeof(ColorBoxDesginer))]
	internal partial class ColorBoxControl : Control
	{
		/// <summary>
		/// Starts as Color.Red from GetDefaultColor and changes only when a selectable pixel is
		/// clicked; OnPaint fills the swatch at (9,5) with it.
		/// </summary>
		private Color selectedColor;

		/// <summary>
		/// Last pointer position from OnMouseMove; OnClick samples the bitmap here because a
		/// click's EventArgs carry no coordinates.
		/// </summary>
		private Point mouseLocation;

		/// <summary>
		/// A 14x14 hover box; setting X and Y to -100 parks it outside the control, so its outline
		/// is not visible.
		/// </summary>
		private Rectangle hoverRectangle;

		private object pickerImage;

		/// <summary>
		/// Pixel color last seen under the pointer; the hover box is recomputed only when the newly
		/// sampled color differs from this.
		/// </summary>
		private Color hoverColor;

		/// <summary>
		/// Delegate chain for ColorChanged, stored as object and null while no handler is attached.
		/// </summary>
		private object colorChangedHandler;

		private object components;

		public Color GetSelectedColor()
		{
			return selectedColor;
		}

		public Color SelectedColor
		{
			get { return selectedColor; }
		}

		/// <summary>
		/// Delegate.Combine ignores a null side, so the first subscription simply stores the
		/// handler, and Delegate.Remove leaves the chain unchanged when the handler is absent.
		/// </summary>
		public event ColorChangedHandler ColorChanged
		{
			add { colorChangedHandler = CombineHandlers(colorChangedHandler, value); }
			remove { colorChangedHandler = RemoveHandler(colorChangedHandler, value); }
		}

		/// <summary>
		/// The style flags make the control paint itself entirely in OnPaint, double-buffered,
		/// repaint on every resize and accept a transparent BackColor.
		/// </summary>
		public ColorBoxControl()
		{
			pickerImage = GetPickerImage();
			InitializeComponent();
			selectedColor = GetDefaultColor();
			hoverRectangle = new Rectangle(-100, -100, 14, 14);
			SetControlStyle(this, ControlStyles.UserPaint, true);
			SetControlStyle(this, ControlStyles.OptimizedDoubleBuffer, true);
			SetControlStyle(this, ControlStyles.ResizeRedraw, true);
			SetControlStyle(this, ControlStyles.SupportsTransparentBackColor, true);
			SetControlStyle(this, ControlStyles.AllPaintingInWmPaint, true);
		}

		protected virtual void OnColorChanged(ColorChangedEventArgs e)
		{
			if (colorChangedHandler != null)
			{
				InvokeColorChanged(colorChangedHandler, this, e);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			Color color = GetPixelColor(pickerImage, mouseLocation.X, mouseLocation.Y);
			// Clicks on any of the three excluded pixel colors change nothing and raise no event;
			// comparing ToArgb values matches colors by their components only.
			if (color.ToArgb() != MakeColor(255, 254, 254, 254).ToArgb())
			{
				if (color.ToArgb() != MakeColor(255, 133, 141, 151).ToArgb())
				{
					if (color.ToArgb() != MakeColor(255, 110, 126, 149).ToArgb())
					{
						if (IsDifferentColor(selectedColor, color))
						{
							selectedColor = color;
						}
						// The repaint and the ColorChanged event happen even when the clicked
						// color equals the current selection.
						InvalidateControl(this);
						RaiseColorChanged(this, new ColorChangedEventArgs(color));
					}
				}
			}
			base.OnClick(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Color color;
			mouseLocation = GetMouseLocation(e);
			try
			{
				Rectangle clientRectangle = GetClientRect(this);
				if (clientRectangle.Contains(mouseLocation))
				{
					color = GetPixelColor(pickerImage, mouseLocation.X, mouseLocation.Y);
					if (IsDifferentColor(color, hoverColor))
					{
						// The leftmost 39 pixels contain the swatch and get no hover box, and
						// neither do the excluded colors.
						if (color.ToArgb() == MakeColor(255, 254, 254, 254).ToArgb()
							|| color.ToArgb() == MakeColor(255, 133, 141, 151).ToArgb()
							|| color.ToArgb() == MakeColor(255, 110, 126, 149).ToArgb()
							|| GetMouseX(e) <= 39)
						{
							hoverRectangle.X = hoverRectangle.Y = -100;
							InvalidateControl(this);
						}
						else
						{
							// The box snaps to a 15-pixel grid, with rows at Y 2 or 17 and columns
							// starting at X 38. For a pointer at (60, 20), integer division gives
							// (60-39)/15 = 1, so X = 1*15+38 = 53 and Y = 17.
							hoverRectangle.Y = GetMouseY(e) > 17 ? 17 : 2;
							hoverRectangle.X = (GetMouseX(e) - 39) / 15 * 15 + 38;
							InvalidateControl(this);
						}
					}
					hoverColor = color;
				}
			}
			finally
			{
				base.OnMouseMove(e);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hoverRectangle.X = hoverRectangle.Y = -100;
			// Clearing hoverColor makes the first color sampled after the pointer re-enters count
			// as different, so the hover box is placed again.
			hoverColor = Color.Empty;
			InvalidateControl(this);
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = (Graphics)GetGraphics(e);
			DrawPickerImage(graphics, pickerImage, new Rectangle(0, 0, 165, 35));
			// A width of 164 and height of 34 keep the outline inside the 165x35 client area,
			// because DrawRectangle covers width+1 by height+1 pixels.
			DrawOutline(graphics, GetSteelBluePen(), 0, 0, 164, 34);
			using (SolidBrush brush = new SolidBrush(selectedColor))
			{
				FillBrushRect(graphics, brush, 9, 5, 24, 24);
			}
			// The hover box is drawn last so it sits on top of the palette; while parked at -100
			// it lies off the control.
			DrawRectOutline(graphics, GetDarkCyanPen(), hoverRectangle);
			base.OnPaint(e);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Ignores the requested width and height, pinning the control at 165x35 whatever the
			// designer or layout asks for.
			base.SetBoundsCore(x, y, 165, 35, specified);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					DisposeObject(components);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The 203x50 size set here passes through the overridden SetBoundsCore, so the control
		/// still ends up 165x35.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendControlLayout(this);
			SetControlName(this, StringResources.StringResources.JfHSIkjYvq(11898));
			SetControlSize(this, new Size(203, 50));
			ResumeControlLayout(this, false);
		}

		internal static object GetPickerImage()
		{
			return Resources.hLccBRDkcF();
		}

		internal static Color GetDefaultColor()
		{
			return Color.Red;
		}

		/// <summary>
		/// The cast back to ColorBoxControl gives access to the protected SetStyle. Like the other
		/// helpers here, it fails with InvalidCastException at runtime, not at compile time, if
		/// given the wrong type.
		/// </summary>
		internal static void SetControlStyle(object control, ControlStyles style, bool value)
		{
			((ColorBoxControl)control).SetStyle(style, value);
		}

		internal static object CombineHandlers(object first, object second)
		{
			return Delegate.Combine((Delegate)first, (Delegate)second);
		}

		internal static object RemoveHandler(object source, object value)
		{
			return Delegate.Remove((Delegate)source, (Delegate)value);
		}

		internal static void InvokeColorChanged(object handler, object sender, object args)
		{
			((ColorBoxControl.ColorChangedHandler)handler).Invoke(sender, (ColorChangedEventArgs)args);
		}

		/// <summary>
		/// Bitmap.GetPixel throws ArgumentOutOfRangeException for coordinates outside the bitmap.
		/// </summary>
		internal static Color GetPixelColor(object image, int x, int y)
		{
			return ((Bitmap)image).GetPixel(x, y);
		}

		internal static Color MakeColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static bool IsDifferentColor(Color first, Color second)
		{
			return first != second;
		}

		internal static void InvalidateControl(object control)
		{
			((Control)control).Invalidate();
		}

		/// <summary>
		/// Goes through the virtual OnColorChanged, so a subclass that overrides it sees every
		/// accepted click.
		/// </summary>
		internal static void RaiseColorChanged(object control, object args)
		{
			((ColorBoxControl)control).OnColorChanged((ColorChangedEventArgs)args);
		}

		internal static Point GetMouseLocation(object args)
		{
			return ((MouseEventArgs)args).Location;
		}

		internal static Rectangle GetClientRect(object control)
		{
			return ((Control)control).ClientRectangle;
		}

		internal static int GetMouseX(object args)
		{
			return ((MouseEventArgs)args).X;
		}

		internal static int GetMouseY(object args)
		{
			return ((MouseEventArgs)args).Y;
		}

		internal static object GetGraphics(object args)
		{
			return ((PaintEventArgs)args).Graphics;
		}

		internal static void DrawPickerImage(object graphics, object image, Rectangle rect)
		{
			((Graphics)graphics).DrawImage((Image)image, rect);
		}

		/// <summary>
		/// Pens.SteelBlue and Pens.DarkCyan are shared system pens, so OnPaint uses them without
		/// disposing them.
		/// </summary>
		internal static object GetSteelBluePen()
		{
			return Pens.SteelBlue;
		}

		internal static void DrawOutline(object graphics, object pen, int x, int y, int width, int height)
		{
			((Graphics)graphics).DrawRectangle((Pen)pen, x, y, width, height);
		}

		internal static void FillBrushRect(object graphics, object brush, int x, int y, int width, int height)
		{
			((Graphics)graphics).FillRectangle((Brush)brush, x, y, width, height);
		}

		internal static object GetDarkCyanPen()
		{
			return Pens.DarkCyan;
		}

		internal static void DrawRectOutline(object graphics, object pen, Rectangle rect)
		{
			((Graphics)graphics).DrawRectangle((Pen)pen, rect);
		}

		internal static void DisposeObject(object value)
		{
			((IDisposable)value).Dispose();
		}

		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void SetControlSize(object control, Size size)
		{
			((Control)control).Size = size;
		}

		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		/// <summary>
		/// Handlers attached to ColorChanged must match this signature; the sender is the control
		/// that raised the event.
		/// </summary>
		public delegate void ColorChangedHandler(object sender, ColorChangedEventArgs e);
	}
}
