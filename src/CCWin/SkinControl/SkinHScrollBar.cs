/*
 * Provides a horizontal scroll bar by overriding only the orientation property inherited from
 * SkinScrollBarBase.
 */
namespace CCWin.SkinControl
{
	/// <summary>
	/// 组件：横向滚动条
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	public class SkinHScrollBar : SkinScrollBarBase
	{
		/// <summary>
		/// 初始化默认值
		/// </summary>
		public SkinHScrollBar()
		{
		}

		#region 重写属性
		protected override System.Windows.Forms.Orientation BarOrientation
		{
			get
			{
				// Constant result, so instances of this class always report horizontal
				// orientation.
				return System.Windows.Forms.Orientation.Horizontal;
			}
		}

		#endregion


	}
}
