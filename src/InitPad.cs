/*
 * Once the workbench exists, listens for active-content changes so the add-in's pad can be brought
 * to the front at the first suitable moment.
 */
using System;
using HP.Utt.UttCore;
using System.Timers;
using ICSharpCode.SharpDevelop.Gui;
using WebControlLib;

namespace MobileCloud
{
    public class InitPad : UttAutoStartCommand
    {
        public override void AfterWorkbenchCreated()
        {
            WorkbenchSingleton.Workbench.ActiveContentChanged += OnActiveContentChanged;
        }

        private void OnActiveContentChanged(object sender, EventArgs e)
        {
            IWorkbench workbench = WorkbenchSingleton.Workbench;
            // Changes that leave no active content, or that happen while the workbench window is
            // inactive, are ignored and keep the handler subscribed.
            if (workbench.ActiveContent != null && workbench.IsActiveWindow)
            {
                ICSharpCode.SharpDevelop.PadDescriptor padDescriptor = MobileCloudPad.getPadDescriptor();
                if (padDescriptor != null)
                {
                    padDescriptor.BringPadToFront();   
                }
                    
                // Unsubscribing here makes this a one-time action, even when no pad descriptor was
                // found.
                workbench.ActiveContentChanged -= OnActiveContentChanged;
            }
        }
    }
}
