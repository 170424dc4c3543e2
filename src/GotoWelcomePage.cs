using System.Windows.Forms;

namespace MobileCloud
{
	/// <summary>
	/// A sharpdevelop custom menu command for the Addin
	/// to revert the addin window to the welcome page
	/// </summary>	
	public class GotoWelcomePage : ICSharpCode.Core.AbstractMenuCommand
	{
		public override void Run()
		{
			// Navigation happens only on an explicit Yes, since it discards whatever page the
			// window is showing.
			DialogResult msgResult = MessageBox.Show("The 'UFT Mobile' window will revert to the welcome page.\nDo you wish to continue?","Confirmation",MessageBoxButtons.YesNo);
			if(msgResult == DialogResult.Yes) {
				MobileCloudPad.getAddinControl().NavigateToHomePage();
			}
		}
	}
}
