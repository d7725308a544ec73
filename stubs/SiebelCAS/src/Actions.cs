// Stand-in for Siebel Test Automation (CAS): what buttons, menu and toolbar items do.
namespace Interop.cascomLib
{
	/// <summary>
	/// The Action of a button, menu item, toolbar item or keyboard accelerator, done on an applet:
	///   NewRecord           a new, empty row in the applet's list, before the active row
	///   DeleteRecord        the active row leaves the applet's list
	///   GotoView:&lt;view&gt;    the view (of any screen, by repository name) is shown
	///   NextStep, PreviousStep, FinishTask   the running task (of the applet, or of the task pane)
	/// No Action: nothing more happens.
	/// </summary>
	internal static class Actions
	{
		internal static void Do(SiebelApplication app, string action, SiebelObject applet)
		{
			if (action.Length == 0)
			{
				return;
			}
			int colon = action.IndexOf(':');
			string verb = colon < 0 ? action : action.Substring(0, colon).Trim();
			string argument = colon < 0 ? "" : action.Substring(colon + 1).Trim();
			switch (verb)
			{
				case "NewRecord":
					ListMethods.NewRecord(ListOf(applet));
					break;
				case "DeleteRecord":
					ListMethods.DeleteRecord(ListOf(applet));
					break;
				case "GotoView":
					SiebelObject view = app.FindView(argument);
					if (view == null)
					{
						throw new CasException(CasException.ExecutionFailure, "The application has no view \"" + argument + "\"");
					}
					app.GotoView(view, false);
					break;
				case "NextStep":
				case "PreviousStep":
				case "FinishTask":
					TaskMethods.Navigate(app, applet == null ? null : applet.Ancestor("SiebTask"), verb);
					break;
				default:
					throw new CasException(CasException.ExecutionFailure, "The stand-in does no action \"" + action + "\"");
			}
		}

		/// <summary>
		/// ProcessKeyboardAccelerator: the accelerator (an item of the application, such as
		/// Ctrl+N, with its Action) is done on the applet; false when there is no such accelerator.
		/// </summary>
		internal static bool Accelerator(SiebelApplication app, string keys, SiebelObject applet)
		{
			SiebelItem accelerator = app.Root.Items.Find(delegate (SiebelItem i) { return i.RepositoryName == keys; });
			if (accelerator == null)
			{
				return false;
			}
			Do(app, accelerator.Attribute("Action", ""), applet);
			return true;
		}

		private static SiebelObject ListOf(SiebelObject applet)
		{
			SiebelObject list = applet == null ? null : applet.FirstChildOf("SiebList");
			if (list == null)
			{
				throw new CasException(CasException.ExecutionFailure, (applet == null ? "No applet is active" : "The " + applet + " has no list"));
			}
			return list;
		}
	}
}
