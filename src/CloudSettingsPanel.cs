namespace MobileCloud
{
	/// <summary>
	/// A panel for user settings in the addin
	/// </summary>
	public class CloudSettingsPanel : ICSharpCode.SharpDevelop.Gui.OptionPanel
	{	
		private CloudSettingsDialog settingsDialog;
		private WebControlLib.SettingsManager settingsManager;
		
		public CloudSettingsPanel()
		{
			 this.settingsDialog = new CloudSettingsDialog();
			
			 // The panel edits the same SettingsManager the pad's control holds, so the pad must
			 // exist before the options panel is built.
			 this.settingsManager = MobileCloudPad.getAddinControl().SettingsManager;
		}
		
		public override object Control {
			get {
				return settingsDialog;
			}
		}
		
		//Bind the SettingsManager's settings data with the panel controls
		public override void LoadOptions()
		{
			this.settingsDialog.CloudSettings = settingsManager.Cloud;
		}
		
		//Send the values in the panel controls back into the manager
		public override bool SaveOptions()
		{
			// Settings are only written back on save; returning false from Save reports the
			// failure to the options dialog.
			this.settingsManager.Cloud = settingsDialog.CloudSettings;
			return this.settingsManager.Save();
		}
	}
}
