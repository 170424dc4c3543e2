/*
 * Holds build version and timestamp strings as compile-time constants.
 */
namespace WebControlLib
{
	class VersionInfo {
		
		public const string BuildVersion = "18.6.2.0422";
		public const string BuildTimestamp = "2";
		public VersionInfo() {
			
		}
	}
}
