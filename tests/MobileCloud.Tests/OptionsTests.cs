/*
 * The option panels are filled in and saved while a workbench runs, then the workbench starts
 * again on the same settings folder to check what the panels load back, as after a restart.
 * Secrets are checked only by their plain text being absent from settings.xml. The last test
 * checks that a disabled advanced page leaves the Log and General groups null.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MobileCloud.Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// This returns what the advanced dialog shows when it opens, then types newPage and closes
		/// with OK or Cancel, so the next call reveals whether the last change was kept.
		/// </summary>
		private static string advancedPage(Control cloudPage, DialogResult close, string newPage)
		{
			string shown = null;
			Host.Answering(() => Host.Click(cloudPage, "advancedButton"), form => {
				shown = Host.Find<TextBox>(form, "pageBox").Text;
				Host.Type(form, "pageBox", newPage);
				Host.Click(form, close == DialogResult.OK ? "okButton" : "cancelButton");
			});
			return shown;
		}

		/// <summary>
		/// LoadOptions runs before Control is read, in the same order the workbench's Options
		/// dialog uses.
		/// </summary>
		private static Control load(ICSharpCode.SharpDevelop.Gui.OptionPanel panel)
		{
			panel.LoadOptions();
			return (Control)panel.Control;
		}

		[Fact]
		public void CloudPageIsSavedEncryptedAndShownAgainAfterARestart()
		{
			using (Form window = Host.Start()) {
				CloudSettingsPanel panel = new CloudSettingsPanel();
				Control page = load(panel);
				Host.Find<CheckBox>(page, "cloudSettingsChecbox").Checked = true;
				Host.Type(page, "cloudNameBox", "127.0.0.1:8080");
				Host.Type(page, "userBox", "alice");
				Host.Type(page, "passwordBox", "s3cret");
				Host.Find<CheckBox>(page, "httpsCheckBox").Checked = true;
				// With fresh settings the dialog first shows PageDefaultValue. OK stores phones,
				// so the second call shows phones, and its Cancel drops tablets.
				Assert.Equal(WebControlLib.Settings.CloudSettings.PageDefaultValue, advancedPage(page, DialogResult.OK, "phones"));
				Assert.Equal("phones", advancedPage(page, DialogResult.Cancel, "tablets"));
				Assert.True(panel.SaveOptions());
				window.Close();
			}
			Assert.DoesNotContain("s3cret", File.ReadAllText(Path.Combine(Host.SettingsFolder, "settings.xml")));

			// Passing false keeps the settings folder of the last start, so the new settings
			// manager reads the file saved above.
			using (Host.Start(false)) {
				Control page = load(new CloudSettingsPanel());
				Assert.True(Host.Find<CheckBox>(page, "cloudSettingsChecbox").Checked);
				Assert.Equal("127.0.0.1:8080", Host.Find<TextBox>(page, "cloudNameBox").Text);
				Assert.Equal("alice", Host.Find<TextBox>(page, "userBox").Text);
				Assert.Equal("s3cret", Host.Find<TextBox>(page, "passwordBox").Text);
				Assert.True(Host.Find<CheckBox>(page, "httpsCheckBox").Checked);
				// Cancel with an empty page leaves the reloaded phones untouched.
				Assert.Equal("phones", advancedPage(page, DialogResult.Cancel, ""));
			}
		}

		[Fact]
		public void TokenIsSavedEncryptedAndSelectsTokenModeAfterARestart()
		{
			using (Form window = Host.Start()) {
				CloudSettingsPanel panel = new CloudSettingsPanel();
				Control page = load(panel);
				Host.Find<CheckBox>(page, "cloudSettingsChecbox").Checked = true;
				Host.Find<RadioButton>(page, "securityTokenRadioButton").Checked = true;
				Host.Type(page, "securityTokenTextBox", "tok-123");
				Assert.True(panel.SaveOptions());
				window.Close();
			}
			Assert.DoesNotContain("tok-123", File.ReadAllText(Path.Combine(Host.SettingsFolder, "settings.xml")));

			using (Host.Start(false)) {
				Control page = load(new CloudSettingsPanel());
				Assert.True(Host.Find<RadioButton>(page, "securityTokenRadioButton").Checked);
				Assert.Equal("tok-123", Host.Find<TextBox>(page, "securityTokenTextBox").Text);
			}
		}

		[Fact]
		public void AdvancedPageIsSavedWithDefaultsForUnreadableRetriesAndNoneWhenDisabled()
		{
			using (Form window = Host.Start()) {
				AdvancedSettingsPanel panel = new AdvancedSettingsPanel();
				Control page = load(panel);
				Host.Find<CheckBox>(page, "advancedSettingsChecbox").Checked = true;
				Host.Find<CheckBox>(page, "logBox").Checked = true;
				Host.Find<CheckBox>(page, "tempImagesBox").Checked = true;
				// 3.5 is not a whole number, so after the restart the box shows the default number
				// of retries instead.
				Host.Type(page, "retriesBox", "3.5");
				Assert.True(panel.SaveOptions());
				window.Close();
			}

			using (Form window = Host.Start(false)) {
				AdvancedSettingsPanel panel = new AdvancedSettingsPanel();
				Control page = load(panel);
				Assert.True(Host.Find<CheckBox>(page, "logBox").Checked);
				Assert.True(Host.Find<CheckBox>(page, "tempImagesBox").Checked);
				Assert.Equal(WebControlLib.Settings.GeneralSettings.HttpRequestMaxRetriesDefaultValue.ToString(), Host.Find<TextBox>(page, "retriesBox").Text);
				// Unchecking the page before saving makes the next start find no Log group and no
				// General group.
				Host.Find<CheckBox>(page, "advancedSettingsChecbox").Checked = false;
				Assert.True(panel.SaveOptions());
				window.Close();
			}

			using (Host.Start(false)) {
				WebControlLib.SettingsManager settings = MobileCloudPad.getAddinControl().SettingsManager;
				Assert.Null(settings.Log);
				Assert.Null(settings.General);
			}
		}
	}
}
