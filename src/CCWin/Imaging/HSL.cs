/*
 * Holds a colour as hue, saturation and luminance, with each setter clamping or wrapping its input
 * into range.
 */
using System;
using System.Runtime.CompilerServices;

namespace CCWin.Imaging
{
	public class HSL
	{
		private int hue;

		private double saturation;

		private double luminance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HSL()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HSL(int hue, double saturation, double luminance)
		{
			// Assigning through the properties applies their range rules, so new HSL(400, 2.0, -1)
			// holds 40, 1.0 and 0.0.
			this.Hue = hue;
			this.Saturation = saturation;
			this.Luminance = luminance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return string.Format(StringResources.StringResources.JfHSIkjYvq(2762), this.hue, this.saturation, this.luminance);
		}

		public int Hue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.hue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Negatives clamp to 0 rather than wrap; values above 360 wrap by remainder, so
				// 370 becomes 10 while 360 itself is kept.
				if (value < 0)
				{
					this.hue = 0;
				}
				else if (value > 360)
				{
					this.hue = value % 360;
				}
				else
				{
					this.hue = value;
				}
			}
		}

		public double Saturation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.saturation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Clamps saturation into 0.0 through 1.0.
				if (value < 0.0)
				{
					this.saturation = 0.0;
				}
				else
				{
					this.saturation = Math.Min(value, 1.0);
				}
			}
		}

		public double Luminance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.luminance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same 0.0 to 1.0 clamp as Saturation.
				if (value < 0.0)
				{
					this.luminance = 0.0;
				}
				else
				{
					this.luminance = Math.Min(value, 1.0);
				}
			}
		}
	}
}
