namespace WebControlLib.Settings
{
	/// <summary>
	/// The cloud to log in to. Password and SecurityToken hold the text that
	/// UserControl1.EncryptStr gives.
	/// </summary>
	public class CloudSettings
	{
		public const string PageDefaultValue = "devices";

		public string CloudName { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public string SecurityToken { get; set; }

		/// <summary>
		/// The cloud's page that the browser opens after a login, relative to the cloud's address.
		/// </summary>
		public string Page { get; set; }
		public bool UseHttps { get; set; }
	}
}
