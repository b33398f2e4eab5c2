using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
		/// <summary>
		/// NoInlining keeps each helper as its own call. Every helper casts its object argument
		/// directly, so a wrong type throws InvalidCastException, and a null target throws
		/// NullReferenceException once the member is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseDown(object obj, object obj2)
        {
            ((Control)obj).MouseDown += (MouseEventHandler)obj2;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseMove(object obj, object obj2)
        {
            ((Control)obj).MouseMove += (MouseEventHandler)obj2;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseUp(object obj, object obj2)
        {
            ((Control)obj).MouseUp += (MouseEventHandler)obj2;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object obj, SizeF sizeF)
        {
            ((ContainerControl)obj).AutoScaleDimensions = sizeF;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object obj, AutoScaleMode mode)
        {
            ((ContainerControl)obj).AutoScaleMode = mode;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object obj, Size size)
        {
            ((Form)obj).ClientSize = size;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object obj)
        {
            // The collection is live, so adding or removing through it changes the control's
            // children at once.
            return ((Control)obj).Controls;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object obj, object obj2)
        {
            ((Control)obj).Name = (string)obj2;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachLoad(object obj, object obj2)
        {
            ((Form)obj).Load += (EventHandler)obj2;
        }

		/// <summary>
		/// With true, layout pending since SuspendLayout runs now. With false, it waits for the
		/// next layout pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object obj, bool flag)
        {
            ((Control)obj).ResumeLayout(flag);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object obj)
        {
            ((Control)obj).PerformLayout();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishInit(object obj)
        {
            ((ISupportInitialize)obj).EndInit();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutSilently(object obj, bool flag)
        {
            ((Control)obj).ResumeLayout(flag);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayoutPass(object obj)
        {
            ((Control)obj).PerformLayout();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object obj)
        {
            return ((MouseHook)obj).UnLoadHook();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSteelBluePen()
        {
            // Pens.SteelBlue is a shared pen owned by the framework, so callers must not dispose
            // or alter it. Changing a system pen throws ArgumentException.
            return Pens.SteelBlue;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetEventArgsColor(object obj)
        {
            // Throws InvalidCastException unless the argument is a ColorChangedEventArgs.
            return ((ColorChangedEventArgs)obj).Color;
        }
}
}
