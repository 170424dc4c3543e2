using System.Reflection;
using System.Windows.Forms;

namespace MobileCloud
{
	/// <summary>
	/// A sharpdevelop custom menu command for the Addin
	/// to open the user manual help file
	/// </summary>	
	public class ShowHelp : ICSharpCode.Core.AbstractMenuCommand
	{
		public override void Run()
		{
			string assemblyFile = Assembly.GetExecutingAssembly().Location;
			// The help file is looked up relative to the assembly's folder, one level up in a help
			// directory, so moving the add-in DLL breaks the path.
			string manualFile = "file:\\\\" + System.IO.Path.Combine(
				System.IO.Path.GetDirectoryName(assemblyFile), "../help/RenvinixMobile.chm");
			Help.ShowHelp(MobileCloudPad.getAddinControl(), manualFile);
		}
	}
}
