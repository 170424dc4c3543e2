/*
 * A menu command that shows the login form as a modal dialog and disposes of it once the dialog
 * closes.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HP.Utt.UttCore;
using WebControlLib;
using System.Timers;
using ICSharpCode.Core;

namespace MobileCloud
{
    public class ShowLoginForm : AbstractMenuCommand
    {
        public override void Run()
        {
            LoginForm login = new LoginForm();
            login.ShowDialog();
            login.Dispose();
        }
    }
}
