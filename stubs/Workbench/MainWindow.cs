// Stand-in for the IDE host: a small workbench window that loads an add-in from its manifest and
// does the host's part for the add-in's pads, menu commands, option panels and auto-start commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using HP.Utt.UttCore;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;

namespace Workbench
{
	public class MainWindow : Form, IWorkbench
	{
		private readonly TabControl tabs = new TabControl();
		private readonly TabPage document = new TabPage("Document");
		private readonly Dictionary<PadDescriptor, TabPage> pads = new Dictionary<PadDescriptor, TabPage>();
		private readonly Dictionary<string, Type> optionPanels = new Dictionary<string, Type>();
		private object activeContent;

		public event EventHandler ActiveContentChanged;

		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new MainWindow(args[0]));
		}

		/// <summary>
		/// Loads the assembly that the manifest names and registers each of its entries.
		/// </summary>
		public MainWindow(string manifestFile)
		{
			WorkbenchSingleton.Workbench = this;
			this.Text = "Workbench";
			this.Size = new Size(900, 650);
			document.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill });
			tabs.Dock = DockStyle.Fill;
			tabs.TabPages.Add(document);
			this.Controls.Add(tabs);

			XElement manifest = XDocument.Load(manifestFile).Root;
			Assembly addin = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestFile)), (string)manifest.Attribute("assembly")));
			ToolStripMenuItem addinMenu = new ToolStripMenuItem((string)manifest.Attribute("menu"));
			ToolStripMenuItem toolsMenu = new ToolStripMenuItem("Tools");
			toolsMenu.DropDownItems.Add("Options...", null, delegate { ShowOptions(); });
			this.MainMenuStrip = new MenuStrip();
			this.MainMenuStrip.Items.Add(addinMenu);
			this.MainMenuStrip.Items.Add(toolsMenu);
			this.Controls.Add(this.MainMenuStrip);

			List<UttAutoStartCommand> autoStarts = new List<UttAutoStartCommand>();
			foreach (XElement entry in manifest.Elements()) {
				Type type = addin.GetType((string)entry.Attribute("class"), true);
				string label = (string)entry.Attribute("label");
				switch (entry.Name.LocalName) {
					case "Pad":
						pads.Add(new PadDescriptor(type), new TabPage(label));
						break;
					case "MenuCommand":
						addinMenu.DropDownItems.Add(label, null, delegate { ((AbstractMenuCommand)Activator.CreateInstance(type)).Run(); });
						break;
					case "OptionPanel":
						optionPanels.Add(label, type);
						break;
					case "AutoStart":
						autoStarts.Add((UttAutoStartCommand)Activator.CreateInstance(type));
						break;
				}
			}
			foreach (UttAutoStartCommand autoStart in autoStarts) {
				autoStart.AfterWorkbenchCreated();
			}
		}

		public PadDescriptor GetPad(Type type)
		{
			return pads.Keys.FirstOrDefault(pad => pad.PadClass == type);
		}

		public object ActiveContent {
			get {
				return activeContent;
			}
		}

		public bool IsActiveWindow {
			get {
				return Form.ActiveForm == this;
			}
		}

		/// <summary>
		/// Shows the pad's control in a tab of its own and brings that tab forward.
		/// </summary>
		public void ShowPad(PadDescriptor pad)
		{
			TabPage page = pads[pad];
			if (!tabs.TabPages.Contains(page)) {
				Control control = (Control)pad.PadContent.Control;
				control.Dock = DockStyle.Fill;
				page.Controls.Add(control);
				tabs.TabPages.Add(page);
			}
			tabs.SelectedTab = page;
		}

		/// <summary>
		/// The document becomes the active content once the window is shown and active.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (activeContent == null) {
				activeContent = document;
				if (ActiveContentChanged != null) {
					ActiveContentChanged(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (PadDescriptor pad in pads.Keys) {
				pad.PadContent.Dispose();
			}
			base.OnFormClosed(e);
		}

		/// <summary>
		/// One page per option panel, loaded when the dialog opens; OK saves every panel and
		/// closes only when each save succeeds.
		/// </summary>
		private void ShowOptions()
		{
			using (Form dialog = new Form()) {
				dialog.Text = "Options";
				dialog.Size = new Size(460, 400);
				TabControl pages = new TabControl { Dock = DockStyle.Fill };
				List<OptionPanel> panels = new List<OptionPanel>();
				foreach (KeyValuePair<string, Type> entry in optionPanels) {
					OptionPanel panel = (OptionPanel)Activator.CreateInstance(entry.Value);
					panel.LoadOptions();
					TabPage page = new TabPage(entry.Key);
					page.Controls.Add((Control)panel.Control);
					pages.TabPages.Add(page);
					panels.Add(panel);
				}
				Button ok = new Button { Text = "OK" };
				ok.Click += delegate {
					if (panels.All(panel => panel.SaveOptions())) {
						dialog.DialogResult = DialogResult.OK;
					}
				};
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(ok);
				dialog.Controls.Add(pages);
				dialog.Controls.Add(buttons);
				dialog.CancelButton = cancel;
				dialog.ShowDialog(this);
			}
		}
	}
}
