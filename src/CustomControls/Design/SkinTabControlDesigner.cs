/*
 * Gives a skinned tab control its design-time behavior. Two designer verbs add and remove tab
 * pages through the designer host, wrapped in component-change notifications, and the remove verb
 * is enabled only while pages exist. Message handling lets clicks on tab headers reach the control
 * once it is selected, so pages can be switched in the designer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CCWin.SkinControl;
using CCWin.Win32.Struct;

namespace CustomControls.Design;

internal class SkinTabControlDesigner : ParentControlDesigner
{
	private const int WM_NCHITTEST = 0x84;

	private const int TCM_HITTEST = 0x130D;

	private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();

	private IDesignerHost designerHost;

	private ISelectionService selectionService;

	public override SelectionRules SelectionRules
	{
		// A control docked to Fill cannot be moved or resized, so it gets only a visible frame
		// without grab handles.
		get
		{
			if (Control.Dock != DockStyle.Fill)
			{
				return base.SelectionRules;
			}
			return SelectionRules.Visible;
		}
	}

	public override DesignerVerbCollection Verbs
	{
		get
		{
			// Index 1 is the remove verb added in the constructor, so with zero tabs it is greyed
			// out.
			if (verbs.Count == 2)
			{
				SkinTabControl tabControl = (SkinTabControl)Control;
				verbs[1].Enabled = tabControl.TabCount != 0;
			}
			return verbs;
		}
	}

	public IDesignerHost DesignerHost
	{
		get
		{
			if (designerHost == null)
			{
				designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
			}
			return designerHost;
		}
	}

	public ISelectionService SelectionService
	{
		get
		{
			if (selectionService == null)
			{
				selectionService = (ISelectionService)GetService(typeof(ISelectionService));
			}
			return selectionService;
		}
	}

	public SkinTabControlDesigner()
	{
		DesignerVerb addVerb = new DesignerVerb(StringResources.StringResources.JfHSIkjYvq(14864), OnAddTab);
		DesignerVerb removeVerb = new DesignerVerb(StringResources.StringResources.JfHSIkjYvq(14878), OnRemoveTab);
		verbs.AddRange(new DesignerVerb[2] { addVerb, removeVerb });
	}

	private void OnAddTab(object sender, EventArgs e)
	{
		SkinTabControl tabControl = (SkinTabControl)Control;
		Control.ControlCollection oldControls = tabControl.Controls;
		MemberDescriptor tabPagesProperty = TypeDescriptor.GetProperties(tabControl)[StringResources.StringResources.JfHSIkjYvq(14892)];
		// The changing/changed pair around the addition lets the designer record the change for
		// undo and serialization.
		RaiseComponentChanging(tabPagesProperty);
		SkinTabPage page = (SkinTabPage)DesignerHost.CreateComponent(typeof(SkinTabPage));
		page.Text = page.Name;
		tabControl.TabPages.Add(page);
		RaiseComponentChanged(tabPagesProperty, oldControls, tabControl.TabPages);
		tabControl.SelectedTab = page;
		UpdateVerbs();
	}

	private void OnRemoveTab(object sender, EventArgs e)
	{
		SkinTabControl tabControl = (SkinTabControl)Control;
		Control.ControlCollection oldControls = tabControl.Controls;
		// With no selected page there is nothing to remove.
		if (tabControl.SelectedIndex < 0)
		{
			return;
		}
		MemberDescriptor tabPagesProperty = TypeDescriptor.GetProperties(tabControl)[StringResources.StringResources.JfHSIkjYvq(14892)];
		RaiseComponentChanging(tabPagesProperty);
		// Destroying the page through the host removes it from the designer as well as from the
		// control.
		DesignerHost.DestroyComponent(tabControl.TabPages[tabControl.SelectedIndex]);
		RaiseComponentChanged(tabPagesProperty, oldControls, tabControl.TabPages);
		SelectionService.SetSelectedComponents(new IComponent[1] { tabControl }, SelectionTypes.Auto);
		UpdateVerbs();
	}

	private void UpdateVerbs()
	{
		SkinTabControl tabControl = (SkinTabControl)Control;
		int count = tabControl.TabPages.Count;
		if (count != 0)
		{
			Verbs[1].Enabled = true;
		}
		else
		{
			Verbs[1].Enabled = false;
		}
	}

	protected override void WndProc(ref Message m)
	{
		base.WndProc(ref m);
		// A transparent hit-test result (-1) becomes client area (1) so the designer still
		// receives mouse input over the control.
		if (m.Msg == WM_NCHITTEST && m.Result.ToInt32() == -1)
		{
			m.Result = (IntPtr)1;
		}
	}

	protected override bool GetHitTest(Point point)
	{
		// The first click only selects the control; later clicks can reach its tabs.
		if (SelectionService.PrimarySelection != Control)
		{
			return false;
		}
		TCHITTESTINFO hitTestInfo = default(TCHITTESTINFO);
		hitTestInfo.Point = Control.PointToClient(point);
		hitTestInfo.Flags = 0;
		Message message = default(Message);
		message.HWnd = Control.Handle;
		message.Msg = TCM_HITTEST;
		// The structure is copied to unmanaged memory for the message and freed right after the
		// call.
		IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(hitTestInfo));
		Marshal.StructureToPtr(hitTestInfo, lParam, false);
		message.LParam = lParam;
		base.WndProc(ref message);
		Marshal.FreeHGlobal(lParam);
		// TCM_HITTEST returns -1 when the point is over no tab, leaving the click to the designer.
		if (message.Result.ToInt32() == -1)
		{
			return false;
		}
		return hitTestInfo.Flags != 1;
	}

	protected override void PreFilterProperties(IDictionary properties)
	{
		// A property named through the resource lookup is hidden from the property grid before
		// base filtering.
		properties.Remove(StringResources.StringResources.JfHSIkjYvq(14912));
		base.PreFilterProperties(properties);
	}
}
