namespace WebControlLib.Settings
{
	public class GeneralSettings
	{
		public const bool KeepTempImageDefaultValue = false;
		public const int HttpRequestMaxRetriesDefaultValue = 3;

		/// <summary>
		/// Stored only: the control makes no temporary images.
		/// </summary>
		public bool KeepTempImage { get; set; }

		/// <summary>
		/// How many times a login request that got no answer, or a server error, is tried again.
		/// </summary>
		public int HttpRequestMaxRetries { get; set; }
	}
}
