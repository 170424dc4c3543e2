/*
 * Puts the advanced settings dialog on an options page. Loading fills it from the settings
 * manager's log and general sections. Saving copies both sections back from the dialog and stores
 * them.
 */
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using HP.Utt.UttCore;

namespace MobileCloud
{
    public class AdvancedSettingsPanel : OptionPanel
    {
        private AdvancedSettingsDialog settingsDialog;
        private WebControlLib.SettingsManager settingsManager;
        public AdvancedSettingsPanel()
        {
            settingsDialog = new AdvancedSettingsDialog();
            // The settings manager is looked up once, when the panel is built, and reused by both
            // load and save.
            settingsManager = MobileCloudPad.getAddinControl().SettingsManager;
        }

        public override object Control
        {
            get
            {
                return settingsDialog;
            }
        }

        public override void LoadOptions()
        {
            settingsDialog.SetSettings(settingsManager.Log, settingsManager.General);
        }

        public override bool SaveOptions()
        {
            settingsManager.Log = settingsDialog.GetLogSettings();
            settingsManager.General = settingsDialog.GetGeneralSettings();
            // Whatever Save returns becomes the panel's own save result.
            return settingsManager.Save();
        }
    }
}
