/*
 * Paints a translucent glass highlight with GDI+, either as a gradient strip along one edge of a
 * possibly rounded rectangle or as an ellipse whose gradient center is pulled toward one side. The
 * shorter public overloads fill in defaults and pass the call down to the longest one. The
 * rectangle path checks the length factor, cuts the strip from the owner rectangle, keeps only the
 * rounded corners that fall on that strip, and hands it to BasicBlockPainter for a linear
 * gradient. The ellipse path fills an ellipse with a path gradient brush. No state is kept between
 * calls.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using CCWin.SkinClass;

namespace CCWin.Imaging
{
	public class GlassPainter
	{
		/// <summary>
		/// Passes straight through to CalculateGlassRectangle. The strip length is the owner's
		/// height or width scaled by factor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Rectangle GetGlassRectangle(Rectangle rect, GlassPosition position, float factor)
		{
			return CalculateGlassRectangle(rect, position, factor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Rectangle CalculateGlassRectangle(Rectangle r, GlassPosition p, float fc)
		{
			// Truncates the scaled side with an int cast. For r = (10,20,100,40), Bottom and fc
			// 0.5, height is 20 and the point moves down by 40-20, which gives (10,40,100,20). For
			// Height 5 and fc 0.3, 1.5 becomes 1. Fill and any other position return the whole
			// rectangle.
			Point point;
			int width;
			int height;
			switch (p)
			{
			case GlassPosition.Top:
				width = r.Width;
				height = (int)(r.Height * fc);
				point = new Point(r.Location.X, r.Location.Y);
				break;
			case GlassPosition.Left:
				width = (int)(r.Width * fc);
				height = r.Height;
				point = new Point(r.Location.X, r.Location.Y);
				break;
			case GlassPosition.Right:
				width = (int)(r.Width * fc);
				height = r.Height;
				point = new Point(r.Location.X, r.Location.Y);
				point.Offset(r.Width - width, 0);
				break;
			case GlassPosition.Bottom:
				width = r.Width;
				height = (int)(r.Height * fc);
				point = new Point(r.Location.X, r.Location.Y);
				point.Offset(0, r.Height - height);
				break;
			default:
				width = r.Width;
				height = r.Height;
				point = new Point(r.Location.X, r.Location.Y);
				break;
			}
			return new Rectangle(point, new Size(width, height));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RoundStyle GetRoundStyle(GlassPosition position, int radius, RoundStyle roundStyle)
		{
			return CalculateRoundStyle(position, radius, roundStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static RoundStyle CalculateRoundStyle(GlassPosition glassPos, int radius, RoundStyle roundStyle)
		{
			// A radius below 2 yields no rounding, whatever style the owner asks for.
			if (radius < 2)
			{
				return RoundStyle.None;
			}
			if (roundStyle == RoundStyle.None)
			{
				return RoundStyle.None;
			}
			// The strip touches only the owner's edge named by glassPos, so it keeps just those
			// corners. For example, Top with All gives Top, while Top with Bottom or Left gives
			// None. Fill covers the whole owner and keeps the style unchanged.
			switch (glassPos)
			{
			case GlassPosition.Top:
				switch (roundStyle)
				{
				case RoundStyle.All:
					return RoundStyle.Top;
				case RoundStyle.Top:
					return RoundStyle.Top;
				default:
					return RoundStyle.None;
				}
			case GlassPosition.Left:
				switch (roundStyle)
				{
				case RoundStyle.All:
					return RoundStyle.Left;
				case RoundStyle.Left:
					return RoundStyle.Left;
				default:
					return RoundStyle.None;
				}
			case GlassPosition.Right:
				switch (roundStyle)
				{
				case RoundStyle.All:
					return RoundStyle.Right;
				case RoundStyle.Right:
					return RoundStyle.Right;
				default:
					return RoundStyle.None;
				}
			case GlassPosition.Bottom:
				switch (roundStyle)
				{
				case RoundStyle.Bottom:
					return RoundStyle.Bottom;
				case RoundStyle.All:
					return RoundStyle.Bottom;
				default:
					return RoundStyle.None;
				}
			case GlassPosition.Fill:
				return roundStyle;
			default:
				return RoundStyle.None;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
		{
			// The factor must lie strictly between 0 and 1. Both 0 and 1 throw ArgumentException
			// before anything is drawn.
			if (glassLengthFactor <= 0f || glassLengthFactor >= 1f)
			{
				throw new ArgumentException(StringResources.StringResources.JfHSIkjYvq(14490), StringResources.StringResources.JfHSIkjYvq(14630));
			}
			Rectangle rectangle = GetGlassRectangle(ownerRect, position, glassLengthFactor);
			// A strip that truncates to zero is skipped without drawing, for example an owner
			// Height of 1 with factor 0.5, which gives a height of 0.
			if (rectangle.Width >= 1 && rectangle.Height >= 1)
			{
				// Rounding is worked out from the owner's radius and style, but the same
				// ownerRadius is then passed on for the smaller strip.
				RoundStyle glassRoundStyle = GetRoundStyle(position, ownerRadius, ownerRoundTye);
				// alpha1 and alpha2 become the two gradient end colors. The angle is passed on
				// unchanged to BasicBlockPainter.
				DrawLinearGradientBackground(g, rectangle, WithAlpha(alpha1, glassColor), WithAlpha(alpha2, glassColor), angle, ownerRadius, glassRoundStyle);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawLinearGradientBackground(Graphics g, Rectangle rect, Color color1, Color color2, float angle, int radius, RoundStyle roundType)
		{
			BasicBlockPainter.RenderLinearGradientBackground(g, rect, color1, color2, angle, radius, roundType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
		{
			// Forwards to the six-argument RenderRectangleGlass, which adds the 0.5 factor and
			// then comes back down the chain.
			RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawRectangleGlassWithFactor(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor)
		{
			RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color DefaultGlassColor()
		{
			return Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawRectangleGlassWithColor(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
		{
			RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor, glassColor, alpha1, alpha2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color WithAlpha(int alpha, Color color)
		{
			// Color.FromArgb throws ArgumentException for an alpha outside 0 to 255, so callers'
			// alpha values must stay in that range.
			return Color.FromArgb(alpha, color);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye)
		{
			// Defaults to a top strip at a 90 degree angle.
			DrawRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, GlassPosition.Top, 90f);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
		{
			// Defaults to a strip covering half of the owner.
			DrawRectangleGlassWithFactor(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, 0.5f);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor)
		{
			// Defaults to white, fading from alpha 220 to alpha 60.
			DrawRectangleGlassWithColor(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor, DefaultGlassColor(), 220, 60);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddEllipseToPath(System.Drawing.Drawing2D.GraphicsPath path, Rectangle rect)
		{
			path.AddEllipse(rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static PointF GetEllipseCenter(Rectangle rect, GlassPosition position, float factor)
		{
			return CalculateEllipseCenter(rect, position, factor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static PointF CalculateEllipseCenter(Rectangle r, GlassPosition p, float fc)
		{
			// Starts from the rectangle's center, which Fill and any other position keep. The side
			// cases replace only one coordinate.
			PointF result = new PointF(r.X + r.Width * 0.5f, r.Y + r.Height * 0.5f);
			switch (p)
			{
			case GlassPosition.Top:
				// For r = (0,0,100,50), Top and fc 0.25, the center becomes (50, 12.5). With Right
				// instead, X is 100 minus 25, which is 75.
				result.Y = r.Y + r.Height * fc;
				break;
			case GlassPosition.Left:
				result.X = r.X + r.Width * fc;
				break;
			case GlassPosition.Right:
				result.X = r.Right - r.Width * fc;
				break;
			case GlassPosition.Bottom:
				result.Y = r.Bottom - r.Height * fc;
				break;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCenterPoint(System.Drawing.Drawing2D.PathGradientBrush brush, PointF point)
		{
			brush.CenterPoint = point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCenterColor(System.Drawing.Drawing2D.PathGradientBrush brush, Color color)
		{
			brush.CenterColor = color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSurroundColors(System.Drawing.Drawing2D.PathGradientBrush brush, Color[] colors)
		{
			// A one-element array makes the single surround color apply to every boundary point of
			// the path.
			brush.SurroundColors = colors;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillGlassPath(Graphics graphics, Brush brush, System.Drawing.Drawing2D.GraphicsPath path)
		{
			graphics.FillPath(brush, path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RenderEllipseGlassWithColor(Graphics graphics, Rectangle ownerRect, GlassPosition position, float positionFactor, Color glassColor, int alphaCenter, int alphaSurround)
		{
			// Forwards every argument by name, unchanged, to the seven-argument
			// RenderEllipseGlass.
			RenderEllipseGlass(g: graphics, ownerRect: ownerRect, position: position, positionFactor: positionFactor, glassColor: glassColor, alphaCenter: alphaCenter, alphaSurround: alphaSurround);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderEllipseGlass(Graphics g, Rectangle ownerRect, GlassPosition position, float positionFactor, Color glassColor, int alphaCenter, int alphaSurround)
		{
			// Same strict 0 to 1 range rule as the rectangle factor, with different message
			// resources.
			if (positionFactor <= 0f || positionFactor >= 1f)
			{
				throw new ArgumentException(StringResources.StringResources.JfHSIkjYvq(14668), StringResources.StringResources.JfHSIkjYvq(14802));
			}
			// An ellipse added from a rectangle spans X to X+Width. Trimming one keeps its right
			// and bottom extent at the rectangle's last pixel. The rectangle is a struct
			// parameter, so the caller's value is not changed.
			ownerRect.Width -= 1;
			ownerRect.Height -= 1;
			// A width or height of 1 trims to 0, and nothing is drawn.
			if (ownerRect.Width >= 1 && ownerRect.Height >= 1)
			{
				using System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
				AddEllipseToPath(graphicsPath, ownerRect);
				using System.Drawing.Drawing2D.PathGradientBrush pathGradientBrush = new System.Drawing.Drawing2D.PathGradientBrush(graphicsPath);
				// The center is computed from the trimmed rectangle, so it matches the ellipse in
				// the path.
				SetCenterPoint(pathGradientBrush, GetEllipseCenter(ownerRect, position, positionFactor));
				// The center carries the alphaCenter opacity, and the gradient blends outward to
				// alphaSurround at the edge.
				SetCenterColor(pathGradientBrush, WithAlpha(alphaCenter, glassColor));
				SetSurroundColors(pathGradientBrush, new Color[1]
				{
					WithAlpha(alphaSurround, glassColor)
				});
				using NewSmoothModeGraphics newSmoothModeGraphics = new NewSmoothModeGraphics(g, System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
				// The fill runs while the NewSmoothModeGraphics created with AntiAlias is in
				// scope. At block end it, the brush and the path are disposed in reverse order of
				// creation.
				FillGlassPath(g, pathGradientBrush, graphicsPath);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderEllipseGlass(Graphics g, Rectangle rect, GlassPosition position, float positionFactor)
		{
			// Defaults to white, from alpha 180 at the center to alpha 40 at the edge.
			RenderEllipseGlassWithColor(g, rect, position, positionFactor, DefaultGlassColor(), 180, 40);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RenderEllipseGlassByPosition(Graphics graphics, Rectangle rect, GlassPosition position, float positionFactor)
		{
			// Forwards to the four-argument RenderEllipseGlass, which supplies the color and alpha
			// defaults.
			RenderEllipseGlass(graphics, rect, position, positionFactor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderEllipseGlass(Graphics g, Rectangle rect)
		{
			// Defaults to a center pulled toward the top, a quarter of the height down from the
			// top edge.
			RenderEllipseGlassByPosition(g, rect, GlassPosition.Top, 0.25f);
		}
	}
}
