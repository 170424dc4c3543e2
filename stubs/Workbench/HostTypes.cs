// Stand-in for the IDE host: only the host types and members that the MobileCloud add-in calls.
using System;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.Core
{
	public abstract class AbstractMenuCommand
	{
		public abstract void Run();
	}
}

namespace HP.Utt.UttCore
{
	public abstract class UttAutoStartCommand
	{
		public abstract void AfterWorkbenchCreated();
	}
}

namespace ICSharpCode.SharpDevelop
{
	public class PadDescriptor
	{
		internal readonly Type PadClass;
		private AbstractPadContent padContent;

		public PadDescriptor(Type padClass)
		{
			this.PadClass = padClass;
		}

		/// <summary>Created from the pad's class on first use.</summary>
		public AbstractPadContent PadContent {
			get {
				if (padContent == null) {
					padContent = (AbstractPadContent)Activator.CreateInstance(PadClass);
				}
				return padContent;
			}
		}

		public void BringPadToFront()
		{
			((Workbench.MainWindow)WorkbenchSingleton.Workbench).ShowPad(this);
		}
	}
}

namespace ICSharpCode.SharpDevelop.Gui
{
	public abstract class AbstractPadContent : IDisposable
	{
		public abstract object Control { get; }

		public virtual void Dispose()
		{
		}
	}

	public abstract class OptionPanel
	{
		public abstract object Control { get; }

		public abstract void LoadOptions();

		public abstract bool SaveOptions();
	}

	public interface IWorkbench
	{
		ICSharpCode.SharpDevelop.PadDescriptor GetPad(Type type);

		object ActiveContent { get; }

		bool IsActiveWindow { get; }

		event EventHandler ActiveContentChanged;
	}

	public static class WorkbenchSingleton
	{
		public static IWorkbench Workbench { get; set; }
	}
}
