using ICSharpCode.Core;

namespace MobileCloud
{
	/// <summary>
	/// A sharpdevelop custom menu command for the Addin
	/// to open the addin window
	/// </summary>	
	public class ShowPad : ICSharpCode.Core.AbstractMenuCommand
	{
		public override void Run()
		{
			ICSharpCode.SharpDevelop.PadDescriptor padDescriptor = MobileCloudPad.getPadDescriptor();
			// GetPad returns null when no pad of this type is registered, so the command then does
			// nothing.
			if (padDescriptor != null) {
				padDescriptor.BringPadToFront();
			}
		}
	}
}
