using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileCloud.Tests
{
	/// <summary>
	/// Starts the workbench with the add-in's manifest, as the start command does, and plays the
	/// user in the windows that the add-in opens.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// With fresh settings the user's settings folder is a new, empty one; else it is the
		/// folder of the last start, as after a restart.
		/// </summary>
		public static Workbench.MainWindow Start(bool freshSettings = true)
		{
			if (freshSettings) {
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName);
			}
			Workbench.MainWindow window = new Workbench.MainWindow(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MobileCloud.addin"));
			window.Show();
			Until(() => window.ActiveContent != null);
			return window;
		}

		public static string SettingsFolder {
			get {
				return Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "MobileCloud");
			}
		}

		public static void Until(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition()) {
				Assert.True(DateTime.Now < end, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public static void Menu(Form window, string text)
		{
			window.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).Single(item => item.Text == text).PerformClick();
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public static void Type(Control parent, string name, string text)
		{
			Find<Control>(parent, name).Text = text;
		}

		public static void Click(Control parent, string name)
		{
			Find<Button>(parent, name).PerformClick();
		}

		public static void Answer(Form dialog, DialogResult result)
		{
			dialog.DialogResult = result;
		}

		/// <summary>
		/// Runs the action and hands each modal window that it opens, in turn, to the next answer,
		/// which is to close it. Returns the titles of the windows answered.
		/// </summary>
		public static List<string> Answering(Action action, params Action<Form>[] answers)
		{
			List<Form> seen = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate {
				Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && !seen.Contains(form));
				if (modal != null && seen.Count < answers.Length) {
					Action<Form> answer = answers[seen.Count];
					seen.Add(modal);
					modal.BeginInvoke((Action)(() => answer(modal)));
				}
			};
			timer.Start();
			try {
				action();
			} finally {
				timer.Dispose();
			}
			Assert.Equal(answers.Length, seen.Count);
			return seen.Select(form => form.Text).ToList();
		}
	}
}
