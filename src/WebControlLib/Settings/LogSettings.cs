namespace WebControlLib.Settings
{
	/// <summary>
	/// Whether each login attempt and its outcome go into the log file.
	/// </summary>
	public class LogSettings
	{
		public const bool EnabledDefaultValue = false;

		public bool Enabled { get; set; }
	}
}
