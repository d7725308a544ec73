// Stand-in for Siebel Test Automation (CAS): the methods of the task pane and task assistant.
using System.Collections.Generic;
using System.Globalization;

namespace Interop.cascomLib
{
	/// <summary>
	/// The task pane (SiebTaskUIPane) holds tasks (SiebTask, in a Group), each of steps
	/// (SiebTaskStep) holding applets, and a link (SiebTaskLink) for each task. Starting a task
	/// runs it from its first step; only the running task, and its active step, are shown. The
	/// task assistant (SiebTaskAssistant) holds tasks as items with their steps as subitems.
	/// </summary>
	internal static class TaskMethods
	{
		internal static object Invoke(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			if (o.ClassName == "SiebTaskLink")
			{
				a.Count(0);
				Start(o.Parent, o.Parent.ChildrenOf("SiebTask").Find(delegate (SiebelObject t) { return t.RepositoryName == o.RepositoryName; }));
				return null;
			}
			if (o.ClassName == "SiebTaskAssistant")
			{
				return Assistant(app, o, method, a);
			}
			List<SiebelObject> tasks = o.ChildrenOf("SiebTask");
			switch (method)
			{
				case "Start":
					a.Count(1, 2);
					string name = a.String(0);
					string group = a.Length > 1 ? a.String(1) : "";
					SiebelObject task = tasks.Find(delegate (SiebelObject t) { return (t.RepositoryName == name || t.UIName == name) && (group == "" || t.Attribute("Group", "") == group); });
					if (task == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + o + " has no task \"" + name + "\"" + (group == "" ? "" : " in the group \"" + group + "\""));
					}
					Start(o, task);
					return null;
				case "Close":
					a.Count(0);
					o.IsOpen = false;
					return null;
				case "GotoInbox":
					a.Count(0);
					SiebelObject inbox = app.FindView(o.Attribute("InboxView", ""));
					if (inbox == null)
					{
						throw new CasException(CasException.ExecutionFailure, "The " + o + " has no inbox view");
					}
					app.GotoView(inbox, true);
					return null;
				case "GetTaskByIndex":
					a.Count(1);
					return ItemMethods.At(ItemMethods.Entries(app, o, ""), a.Int(0), o).RepositoryName;
				case "GetStepByIndex":
					a.Count(1);
					int index = a.Int(0);
					List<SiebelObject> steps = Running(o).ChildrenOf("SiebTaskStep");
					if (index < 0 || index >= steps.Count)
					{
						throw new CasException(CasException.InvalidArgValue, "The task \"" + o.Active.RepositoryName + "\" has no step " + index + "; it has " + steps.Count);
					}
					return steps[index].RepositoryName;
				default:
					a.Count(0);
					return ItemMethods.Column(ItemMethods.Entries(app, o, ""), false);
			}
		}

		/// <summary>
		/// StepCount (of the running task), TaskCount, ActiveTask; of the assistant also
		/// ActiveStepNum (from 1; 0 when no task runs) and ActiveTaskId (-1 when none).
		/// </summary>
		internal static object Property(SiebelObject o, string name)
		{
			bool assistant = o.ClassName == "SiebTaskAssistant";
			SiebelItem item = assistant && o.TaskIndex >= 0 ? o.Items[o.TaskIndex] : null;
			switch (name)
			{
				case "StepCount":
					return assistant ? (item == null ? 0 : item.Children.Count) : o.Active == null ? 0 : o.Active.ChildrenOf("SiebTaskStep").Count;
				case "TaskCount":
					return assistant ? o.Items.Count : o.ChildrenOf("SiebTask").Count;
				case "ActiveTask":
					return assistant ? (item == null ? "" : item.RepositoryName) : o.Active == null ? "" : o.Active.RepositoryName;
				case "ActiveStepNum":
					return o.StepNumber;
				default:
					return o.TaskIndex;
			}
		}

		/// <summary>
		/// A task step's button: NextStep or PreviousStep shows the step after or before the active
		/// one; FinishTask ends the task. The task is the button's, or else the one running.
		/// </summary>
		internal static void Navigate(SiebelApplication app, SiebelObject task, string verb)
		{
			if (task == null)
			{
				SiebelObject pane = app.Root.ChildrenOf("SiebTaskUIPane").Find(delegate (SiebelObject p) { return p.Active != null; });
				task = pane == null ? null : pane.Active;
			}
			if (task == null)
			{
				throw new CasException(CasException.ExecutionFailure, "No task is running");
			}
			if (verb == "FinishTask")
			{
				task.Parent.Active = null;
				return;
			}
			List<SiebelObject> steps = task.ChildrenOf("SiebTaskStep");
			int step = steps.IndexOf(task.Active) + (verb == "NextStep" ? 1 : -1);
			if (step < 0 || step >= steps.Count)
			{
				throw new CasException(CasException.ExecutionFailure, "The task \"" + task.RepositoryName + "\" has no " + (step < 0 ? "previous" : "next") + " step");
			}
			task.Active = steps[step];
		}

		private static void Start(SiebelObject pane, SiebelObject task)
		{
			pane.IsOpen = true;
			pane.Active = task;
			task.Active = task.FirstChildOf("SiebTaskStep");
		}

		private static SiebelObject Running(SiebelObject pane)
		{
			if (pane.Active == null)
			{
				throw new CasException(CasException.ExecutionFailure, "No task of the " + pane + " is running");
			}
			return pane.Active;
		}

		/// <summary>
		/// Start (a task's index from 0, or its name), Step and StepView (a step's number from 1;
		/// StepView also shows the step's View), Next, Done (the task ends), Close (the assistant
		/// closes, and its task ends).
		/// </summary>
		private static object Assistant(SiebelApplication app, SiebelObject o, string method, CasArguments a)
		{
			a.Count(method == "Start" || method == "Step" || method == "StepView" ? 1 : 0);
			if (method == "Start")
			{
				string task = a.String(0);
				int index;
				if (!int.TryParse(task, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
				{
					index = o.Items.IndexOf(ItemMethods.Find(o.Items, task, o));
				}
				ItemMethods.At(o.Items, index, o);
				o.IsOpen = true;
				o.TaskIndex = index;
				o.StepNumber = 1;
				return null;
			}
			if (method == "Close")
			{
				o.IsOpen = false;
				o.TaskIndex = -1;
				o.StepNumber = 0;
				return null;
			}
			if (!o.IsOpen || o.TaskIndex < 0)
			{
				throw new CasException(CasException.ExecutionFailure, "No task of the " + o + " is running");
			}
			List<SiebelItem> steps = o.Items[o.TaskIndex].Children;
			switch (method)
			{
				case "Step":
				case "StepView":
					string text = a.String(0);
					int number;
					if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number < 1 || number > steps.Count)
					{
						throw new CasException(CasException.InvalidArgValue, "The task has steps 1 to " + steps.Count + ", not \"" + text + "\"");
					}
					o.StepNumber = number;
					if (method == "StepView")
					{
						SiebelObject view = app.FindView(steps[number - 1].Attribute("View", ""));
						if (view == null)
						{
							throw new CasException(CasException.ExecutionFailure, "The step " + number + " has no view");
						}
						app.GotoView(view, false);
					}
					return null;
				case "Next":
					if (o.StepNumber >= steps.Count)
					{
						throw new CasException(CasException.ExecutionFailure, "The task has no next step");
					}
					o.StepNumber++;
					return null;
				default:
					o.TaskIndex = -1;
					o.StepNumber = 0;
					return null;
			}
		}
	}
}
