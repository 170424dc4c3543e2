using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using WebControlLib.Settings;

namespace WebControlLib
{
	/// <summary>
	/// The pad's content: a browser for the welcome page and the cloud's pages, the user's
	/// settings, and the login to a cloud.
	/// </summary>
	public class UserControl1 : UserControl
	{
		private System.ComponentModel.IContainer components;
		private WebBrowser webBrowser;

		public UserControl1()
		{
			InitializeComponent();
			this.SettingsManager = new SettingsManager();
			NavigateToHomePage();
		}

		public SettingsManager SettingsManager { get; private set; }

		/// <summary>
		/// Encrypted for the current user, as Base64 text that only DecryptStr takes back.
		/// </summary>
		public string EncryptStr(string str)
		{
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(str), null, DataProtectionScope.CurrentUser));
		}

		public string DecryptStr(string encodedStr)
		{
			return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encodedStr), null, DataProtectionScope.CurrentUser));
		}

		/// <summary>
		/// Opens the welcome page that the build places beside this assembly.
		/// </summary>
		public void NavigateToHomePage()
		{
			webBrowser.Navigate(Path.Combine(Path.GetDirectoryName(typeof(UserControl1).Assembly.Location), "welcome.html"));
		}

		/// <summary>
		/// Drops the current connection and logs in to the cloud, with the token when one is given,
		/// else with username and password. A request that gets no answer or a server error is
		/// tried again up to the saved number of retries; a refusal is final. On success the
		/// browser opens the cloud's page with the new session; on failure the user is told why.
		/// </summary>
		public void Login(string cloudName, string username, string password, string securityToken, bool useHttps)
		{
			string cloudUrl = (useHttps ? "https://" : "http://") + cloudName + "/";
			string form = String.IsNullOrEmpty(securityToken)
				? "username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password)
				: "token=" + Uri.EscapeDataString(securityToken);
			GeneralSettings general = SettingsManager.General;
			int retries = (general != null) ? general.HttpRequestMaxRetries : GeneralSettings.HttpRequestMaxRetriesDefaultValue;
			// A new container per login: the session of the last one is dropped.
			CookieContainer cookies = new CookieContainer();
			string reason = null;
			for (int attempt = 1; attempt <= retries + 1; attempt++) {
				writeLog("Login to " + cloudUrl + ", attempt " + attempt);
				try {
					Uri cloud = new Uri(cloudUrl);
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(cloud, "login"));
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					request.CookieContainer = cookies;
					byte[] body = Encoding.UTF8.GetBytes(form);
					using (Stream stream = request.GetRequestStream()) {
						stream.Write(body, 0, body.Length);
					}
					request.GetResponse().Close();
					writeLog("Login succeeded");
					CloudSettings saved = SettingsManager.Cloud;
					Uri page = new Uri(cloud, (saved != null && !String.IsNullOrEmpty(saved.Page)) ? saved.Page : CloudSettings.PageDefaultValue);
					webBrowser.Navigate(page, null, null, "Cookie: " + cookies.GetCookieHeader(cloud) + "\r\n");
					return;
				} catch (UriFormatException e) {
					reason = e.Message;
					writeLog("Login failed: " + reason);
					break;
				} catch (WebException e) {
					HttpWebResponse response = e.Response as HttpWebResponse;
					reason = e.Message;
					if (response != null) {
						using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
							reason = reader.ReadToEnd();
						}
					}
					writeLog("Login failed: " + reason);
					if (response != null && (int)response.StatusCode < 500) {
						break;
					}
				}
			}
			MessageBox.Show("Login to " + cloudName + " failed:\n" + reason, "Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Appends to the log file beside the settings file, when the saved log settings are enabled.
		/// </summary>
		private void writeLog(string message)
		{
			LogSettings log = SettingsManager.Log;
			if (log != null && log.Enabled) {
				File.AppendAllText(Path.Combine(SettingsManager.Folder, "MobileCloud.log"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.TabIndex = 0;
			// 
			// UserControl1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.webBrowser);
			this.Name = "UserControl1";
			this.Size = new System.Drawing.Size(400, 300);
			this.ResumeLayout(false);
		}
	}
}
