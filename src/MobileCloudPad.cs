/*
 * Hosts one UserControl1 as the addin's workbench pad, with static lookups that fetch the
 * registered pad and cast its content so other code can reach that control.
 */
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop;
using WebControlLib;

namespace MobileCloud
{
	/// <summary>
	/// A sharpDevelop custom window for the Addin
	/// </summary>
	public class MobileCloudPad : AbstractPadContent
	{
		private UserControl ctl;

		public static PadDescriptor getPadDescriptor()
		{
			return WorkbenchSingleton.Workbench.GetPad(typeof(MobileCloudPad));
		}

		public static MobileCloudPad getPad()
		{
			PadDescriptor desc = getPadDescriptor();
			return (MobileCloudPad)desc.PadContent;
		}

		public static UserControl1 getAddinControl()
		{
			return (UserControl1)getPad().Control;
		}

		public MobileCloudPad()
		{
			this.ctl = new UserControl1();
		}

		public override object Control {
			get {
				return ctl;
			}
		}

		public override void Dispose()
		{
			// The pad owns the control it created, so it disposes that control before the base
			// cleanup.
			this.ctl.Dispose();

			base.Dispose();
		}
	}
}
