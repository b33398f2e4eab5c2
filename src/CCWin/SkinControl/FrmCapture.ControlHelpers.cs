/*
 * Static helpers that take loosely typed object arguments, cast each one to a Windows Forms type
 * (or to MouseHook or ColorChangedEventArgs) and forward to a single property setter, event
 * subscription or method call, so callers can wire up and lay out the capture form without static
 * types. NoInlining keeps each helper as its own call frame. An argument of the wrong type throws
 * InvalidCastException at the cast, before anything is changed.
 */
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
		/// Each call adds another subscription, so attaching the same handler twice makes it run
		/// twice per event; the move and up helpers below behave the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseDown(object control, object handler)
        {
            ((Control)control).MouseDown += (MouseEventHandler)handler;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseMove(object control, object handler)
        {
            ((Control)control).MouseMove += (MouseEventHandler)handler;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachMouseUp(object control, object handler)
        {
            ((Control)control).MouseUp += (MouseEventHandler)handler;
        }

		/// <summary>
		/// Both scaling setters need a ContainerControl such as a Form, and a plain Control fails
		/// the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object control, SizeF sizeF)
        {
            ((ContainerControl)control).AutoScaleDimensions = sizeF;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object control, AutoScaleMode mode)
        {
            ((ContainerControl)control).AutoScaleMode = mode;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object form, Size size)
        {
            ((Form)form).ClientSize = size;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            // Returns the live child collection typed as object, so callers must cast it back to
            // Control.ControlCollection before adding children.
            return ((Control)control).Controls;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachLoad(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishInit(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

		/// <summary>
		/// Makes the same call as ResumeControlLayout, and either one balances a matching
		/// SuspendLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutSilently(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

		/// <summary>
		/// Makes the same call as PerformControlLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayoutPass(object control)
        {
            ((Control)control).PerformLayout();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object hook)
        {
            // Passes the hook's own result through unchanged.
            return ((MouseHook)hook).UnLoadHook();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSteelBluePen()
        {
            // Pens.SteelBlue is a shared system pen, so callers must not dispose it.
            return Pens.SteelBlue;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetEventArgsColor(object args)
        {
            // Reads only the Color from the event arguments.
            return ((ColorChangedEventArgs)args).Color;
        }
}
}
