using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WebControlLib.Settings;
using Xunit;

namespace MobileCloud.Tests
{
	/// <summary>
	/// Logs in through the Login... command to the stand-in cloud server, with logging enabled.
	/// </summary>
	public class LoginTests : IDisposable
	{
		private readonly Form window = Host.Start();
		private readonly Process server;
		private readonly List<string> requests = new List<string>();
		private readonly string cloud;

		public LoginTests()
		{
			// The values are set on the live settings object and also saved; two retries allow at
			// most three attempts per login.
			WebControlLib.SettingsManager settings = MobileCloudPad.getAddinControl().SettingsManager;
			settings.Log = new LogSettings { Enabled = true };
			settings.General = new GeneralSettings { HttpRequestMaxRetries = 2 };
			Assert.True(settings.Save());
			cloud = "127.0.0.1:" + freePort();
			server = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CloudServer.exe") + " " + cloud.Split(':')[1] + " --user alice:s3cret --token tok-123") {
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			server.OutputDataReceived += (sender, e) => { lock (requests) { requests.Add(e.Data); } };
			server.BeginOutputReadLine();
			// The server's first output line is its listening notice, so waiting for it keeps the
			// first login from racing the server's start.
			Host.Until(() => { lock (requests) { return requests.Count > 0; } });
		}

		public void Dispose()
		{
			server.Kill();
			window.Dispose();
		}

		/// <summary>
		/// Port 0 lets the system pick a free port, which is then released so the server can take
		/// it, or, in the closed-port test, nothing listens on it.
		/// </summary>
		private static int freePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private List<string> login(string cloudName, string username, string password, bool refused)
		{
			List<Action<Form>> answers = new List<Action<Form>>();
			answers.Add(form => {
				Host.Type(form, "cloudNameBox", cloudName);
				Host.Type(form, "userBox", username);
				Host.Type(form, "passwordBox", password);
				Host.Click(form, "okButton");
			});
			answers.Add(form => Host.Answer(form, DialogResult.Yes));
			// Only a refused login shows a third window, the failure message, which is closed with
			// OK.
			if (refused) {
				answers.Add(form => Host.Answer(form, DialogResult.OK));
			}
			return Host.Answering(() => Host.Menu(window, "Login..."), answers.ToArray());
		}

		private string[] log()
		{
			string[] lines = File.ReadAllLines(Path.Combine(Host.SettingsFolder, "MobileCloud.log"));
			File.Delete(Path.Combine(Host.SettingsFolder, "MobileCloud.log"));
			// The log is deleted after reading, so each check sees one login only. The timestamp
			// is dropped because the sortable "s" format has no space, so the message starts after
			// the first space.
			return lines.Select(line => line.Substring(line.IndexOf(' ') + 1)).ToArray();
		}

		[Fact]
		public void AccountAndTokenLogInAndAWrongPasswordIsRefusedOnce()
		{
			login(cloud, "alice", "s3cret", false);
			Assert.Equal(new[] { "Login to http://" + cloud + "/, attempt 1", "Login succeeded" }, log());

			login(cloud, "", "tok-123", false);
			Assert.Equal(new[] { "Login to http://" + cloud + "/, attempt 1", "Login succeeded" }, log());

			// The last window answered is the failure message, whose caption is Login.
			Assert.Equal("Login", login(cloud, "alice", "wrong", true).Last());
			Assert.Equal(new[] { "Login to http://" + cloud + "/, attempt 1", "Login failed: Wrong username or password" }, log());

			lock (requests) {
				// Skip(1) drops the listening notice, and the filter drops any null line, which
				// the output event gives at end of stream.
				Assert.Equal(new[] { "POST /login -> 200 Logged in as alice", "POST /login -> 200 Logged in as token user", "POST /login -> 401 Wrong username or password" }, requests.Skip(1).Where(line => line != null));
			}
		}

		[Fact]
		public void UnansweredLoginIsTriedAgainUpToTheSavedRetriesAndABadCloudNameOnlyOnce()
		{
			string closed = "127.0.0.1:" + freePort();
			Assert.Equal("Login", login(closed, "alice", "s3cret", true).Last());
			// Nothing listens on the released port, so each attempt gets no answer; two retries
			// plus the first try give three attempts.
			Assert.Equal(3, log().Count(line => line.StartsWith("Login to http://" + closed + "/, attempt")));

			Assert.Equal("Login", login("127.0.0.1:80x", "alice", "s3cret", true).Last());
			// The port 80x makes the Uri invalid, which ends Login after one attempt, leaving its
			// attempt line and the failure line.
			Assert.Equal(2, log().Length);
		}
	}
}
