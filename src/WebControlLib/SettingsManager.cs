using System;
using System.IO;
using System.Runtime.Serialization;
using WebControlLib.Settings;

namespace WebControlLib
{
	/// <summary>
	/// The user's settings, read from the per-user settings file when the manager is created. A
	/// group is null when the user has no settings of that group.
	/// </summary>
	[DataContract(Namespace = "")]
	public class SettingsManager
	{
		[DataMember]
		public LogSettings Log { get; set; }

		[DataMember]
		public GeneralSettings General { get; set; }

		[DataMember]
		public CloudSettings Cloud { get; set; }

		/// <summary>
		/// The folder of the settings file and of the log file.
		/// </summary>
		internal static string Folder {
			get {
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MobileCloud");
			}
		}

		private static string FilePath {
			get {
				return Path.Combine(Folder, "settings.xml");
			}
		}

		public SettingsManager()
		{
			if (File.Exists(FilePath)) {
				using (FileStream stream = File.OpenRead(FilePath)) {
					SettingsManager saved = (SettingsManager)new DataContractSerializer(typeof(SettingsManager)).ReadObject(stream);
					this.Log = saved.Log;
					this.General = saved.General;
					this.Cloud = saved.Cloud;
				}
			}
		}

		/// <summary>
		/// Writes all three groups to the settings file, and says whether that worked.
		/// </summary>
		public bool Save()
		{
			try {
				Directory.CreateDirectory(Folder);
				using (FileStream stream = File.Create(FilePath)) {
					new DataContractSerializer(typeof(SettingsManager)).WriteObject(stream, this);
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}
}
