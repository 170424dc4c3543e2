/*
 * Drives a started workbench window through its menus: the first test checks the menu entries and
 * that the add-in pad's tab gets selected and is reselected by "Show Window"; the second swaps in
 * a script as help viewer and checks that the welcome page and manual files sit on disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MobileCloud.Tests
{
	public class WorkbenchTests
	{
		[Fact]
		public void PadComesForwardOnceTheDocumentIsActiveAndShowPadBringsItBack()
		{
			using (Workbench.MainWindow window = Host.Start()) {
				Assert.Equal(new[] { "Show Window", "Login...", "Go to Welcome Page", "Manual" }, ((ToolStripMenuItem)window.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
				Assert.Equal("Options...", ((ToolStripMenuItem)window.MainMenuStrip.Items[1]).DropDownItems[0].Text);
				TabPage pad = (TabPage)MobileCloudPad.getAddinControl().Parent;
				TabControl tabs = (TabControl)pad.Parent;
				Host.Until(() => tabs.SelectedTab == pad);

				// Moving to another tab first means the assertion below only passes if the menu
				// command reselects the pad.
				tabs.SelectedIndex = 0;
				Host.Menu(window, "Show Window");
				Assert.Same(pad, tabs.SelectedTab);
			}
		}

		[Fact]
		public void WelcomePageAndManualShipBesideTheAddin()
		{
			string viewed = Path.GetTempFileName();
			string viewer = Path.GetTempFileName();
			// The script writes its first argument, the address it is opened with, into the temp
			// file so the test can read it back.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + viewed + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			System.Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			using (Workbench.MainWindow window = Host.Start()) {
				Assert.Equal(new[] { "Confirmation" }, Host.Answering(() => Host.Menu(window, "Go to Welcome Page"), dialog => Host.Answer(dialog, DialogResult.Yes)));
				Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(WebControlLib.UserControl1).Assembly.Location), "welcome.html")));

				Host.Menu(window, "Manual");
				// Waits for the viewer to record a file address; stripping the prefix and
				// whitespace must leave an existing path.
				Host.Until(() => File.ReadAllText(viewed).StartsWith("file://"));
				Assert.True(File.Exists(File.ReadAllText(viewed).Trim().Substring("file://".Length)));
			}
		}
	}
}
