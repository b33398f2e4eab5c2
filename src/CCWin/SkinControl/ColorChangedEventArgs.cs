/*
 * Immutable event data holding the one color passed to the constructor, exposed read-only through
 * Color.
 */
using System;
using System.Drawing;

namespace CCWin.SkinControl
{
	public partial class ColorChangedEventArgs : EventArgs
	{
		private Color color;

		public Color Color
		{
			get
			{
				return color;
			}
		}

		public ColorChangedEventArgs(Color clr)
		{
			color = clr;
		}
	}
}
