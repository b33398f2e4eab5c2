/*
 * Converts colours between RGB and HSL and reduces RGB to a single gray byte. The RGB→HSL methods
 * scale channels to 0..1, derive luminance and saturation from the channel spread, and turn the
 * hue into whole degrees. The HSL→RGB methods compute two bounds and pass each channel, with the
 * hue shifted by a third, through HueChannel. The gray overloads fall through to one method that
 * picks a coefficient table for ComputeGray. Out-parameter overloads write into a caller-supplied
 * object, and the returning overloads create one and delegate to them.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CCWin.Imaging
{
  public sealed class ColorConverterEx
  {
    /// <summary>
    /// The private constructor keeps callers from creating instances; every member is static.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ColorConverterEx() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HSL RgbToHsl(RGB rgb)
    {
      HSL hsl=new HSL();
      RgbToHsl(rgb, hsl);

      return hsl;
    }

    /// <summary>
    /// Overwrites all three fields of the given HSL. A gray input returns early with hue and
    /// saturation set to zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RgbToHsl(RGB rgb, HSL hsl)
    {
      double r=rgb.R/255.0d;
      double g=rgb.G/255.0d;
      double b=rgb.B/255.0d;
      double v;
      double m;
      double vm;
      double r2, g2, b2;
      double h;

      v=Math.Min(Math.Min(r, g), b);
      m=Math.Max(Math.Max(r, g), b);

      // The spread between the largest and smallest channel; zero means all three are equal.
      vm=m-v;

      hsl.Luminance=(m+v)/2.0d;

      if(vm==0.0d) {
        hsl.Hue=0;
        hsl.Saturation=0.0d;

        return;
      }

      if(hsl.Luminance<0.5) {
        hsl.Saturation=vm/(m+v);
      } else {
        hsl.Saturation=vm/(2.0d-m-v);
      }

      // Each value measures how far a channel sits below the maximum, relative to the spread. The
      // branch below combines them into a hue fraction, offset by 1/3 when green is the maximum
      // and 2/3 when blue is.
      r2=((m-r)/6.0d+vm/2)/vm;
      g2=((m-g)/6.0d+vm/2)/vm;
      b2=((m-b)/6.0d+vm/2)/vm;

      // Pure red (1,0,0): spread 1, r2=0.5, g2=b2≈0.667, so h=0. Pure green gives 1/3 + r2 - b2 =
      // 1/3, which is 120 degrees.
      if(r==m) {
        h=b2-g2;
      } else if(g==m) {
        h=0.3333333333333333d+r2-b2;
      } else {
        h=0.6666666666666666d+g2-r2;
      }

      if(h<0.0d) {
        h+=1.0d;
      }

      if(h>1.0d) {
        h-=1.0d;
      }

      // The cast truncates, so hue is a whole degree and never rounds up.
      hsl.Hue=(int)(h*360.0d);
    }

    /// <summary>
    /// Uses the same arithmetic as RgbToHsl, but reads a Color and returns a newly built HSL
    /// instead of filling one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HSL ColorToHSL(System.Drawing.Color color)
    {
      double r=color.R/255.0;
      double g=color.G/255.0;
      double b=color.B/255.0;
      double v;
      double m;
      double vm;
      double r2, g2, b2;

      v=Math.Min(Math.Min(r, g), b);
      m=Math.Max(Math.Max(r, g), b);

      double l=(m+v)/2.0;
      double s=0.0;

      double h=0;

      vm=m-v;

      if(vm!=0.0) {
        s=l<0.5 ? vm/(m+v) : vm/(2.0-m-v);
        r2=((m-r)/6.0+vm/2.0)/vm;
        g2=((m-g)/6.0+vm/2.0)/vm;
        b2=((m-b)/6.0+vm/2.0)/vm;

        if(r==m) {
          h=b2-g2;
        } else if(g==m) {
          h=0.3333333333333333+r2-b2;
        } else {
          h=0.6666666666666666+g2-r2;
        }

        if(h<0.0) {
          h+=1.0;
        }

        if(h>1.0) {
          h-=1.0;
        }
      }

      return new HSL((int)(h*360.0), s, l);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Color HSLToColor(HSL hsl)
    {
      byte r, g, b;

      if(hsl.Saturation==0.0) {
        // With no saturation every channel equals luminance; the cast truncates, so 0.5 gives 127.
        r=g=b=(byte)(hsl.Luminance*255.0);
      } else {
        double t1, t2;
        double th=hsl.Hue/360.0;

        if(hsl.Luminance<0.5) {
          // For red at hue 0, L 0.5 and S 1: t2 = 1.5 - 0.5 = 1 and t1 = 0. The red channel's hue
          // of 1/3 gives t2 (255), and green's hue of 0 gives t1 (0).
          t2=hsl.Luminance*(1.0+hsl.Saturation);
        } else {
          t2=(hsl.Luminance+hsl.Saturation)-(hsl.Luminance*hsl.Saturation);
        }

        t1=2.0*hsl.Luminance-t2;
        r=(byte)(255.0*HueChannel(t1, t2, th+0.3333333333333333));
        g=(byte)(255.0*HueChannel(t1, t2, th));
        b=(byte)(255.0*HueChannel(t1, t2, th-0.3333333333333333));
      }

      return Color.FromArgb(r, g, b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static RGB HslToRgb(HSL hsl)
    {
      RGB rgb=new RGB();
      HslToRgb(hsl, rgb);

      return rgb;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void HslToRgb(HSL hsl, RGB rgb)
    {
      if(hsl.Saturation==0.0) {
        rgb.R=rgb.G=rgb.B=(byte)(hsl.Luminance*255.0d);
      } else {
        double t1, t2;
        double th=hsl.Hue/360.0;

        if(hsl.Luminance<0.5) {
          t2=hsl.Luminance*(1.0d+hsl.Saturation);
        } else {
          t2=(hsl.Luminance+hsl.Saturation)-(hsl.Luminance*hsl.Saturation);
        }

        t1=2.0*hsl.Luminance-t2;

        rgb.R=(byte)(255.0d*HueChannel(t1, t2, th+0.3333333333333333));
        rgb.G=(byte)(255.0d*HueChannel(t1, t2, th));
        rgb.B=(byte)(255.0d*HueChannel(t1, t2, th-0.3333333333333333));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static RGB RgbToGray(RGB source)
    {
      RGB dest=new RGB();
      RgbToGray(source, dest);

      return dest;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static RGB RgbToGray(RGB source, GrayscaleStyle style)
    {
      RGB dest=new RGB();
      RgbToGray(source, dest, style);

      return dest;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RgbToGray(RGB source, RGB dest)
    {
      RgbToGray(source, dest, GrayscaleStyle.BT907);
    }

    /// <summary>
    /// Each table holds three integer weights, each applied to one channel, and a divisor that
    /// equals their sum. Equal channels therefore map to the same gray, and white gives 255.
    /// </summary>
    static readonly int[] Bt907Coefficients=new int[] { 212671, 715160, 72169, 1000000 };
    static readonly int[] RmyCoefficients=new int[] { 300000, 590000, 110000, 1000000 };
    static readonly int[] YCoefficients=new int[] { 333333, 334420, 332247, 1000000 };

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RgbToGray(RGB source, RGB dest, GrayscaleStyle style)
    {
      byte byGray;

      switch(style) {
        case GrayscaleStyle.Y:
          byGray=ComputeGray(source, YCoefficients);
          break;

        case GrayscaleStyle.RMY:
          byGray=ComputeGray(source, RmyCoefficients);
          break;

        case GrayscaleStyle.BT907:
          byGray=ComputeGray(source, Bt907Coefficients);
          break;

        default:
          // An unrecognised style yields mid-gray 127 instead of an exception.
          byGray=127;
          break;
      }

      dest.R=dest.G=dest.B=byGray;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double HueChannel(double t1, double t2, double hue)
    {
      // One wrap step brings a hue shifted by ±1/3 back into 0..1.
      if(hue<0.0d) {
        hue+=1.0d;
      } else if(hue>1.0d) {
        hue-=1.0d;
      }

      // Piecewise profile: a rise from t1 to t2 below 1/6, t2 up to 1/2, a fall back toward t1 up
      // to 2/3, and t1 after that.
      if(6.0d*hue<1.0d) {
        return t1+(t2-t1)*6.0d*hue;
      }

      if(2.0d*hue<1.0d) {
        return t2;
      }

      if(3.0d*hue<2.0d) {
        return t1+(t2-t1)*(0.6666666666666666d-hue)*6.0d;
      }

      return t1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static byte ComputeGray(RGB source, int[] coefficients)
    {
      // Integer arithmetic stays within int range because at most 255 times the divisor is summed.
      // The division truncates.
      return (byte)((source.R*coefficients[0]+source.G*coefficients[1]+source.B*coefficients[2])/coefficients[3]);
    }
  }
}
