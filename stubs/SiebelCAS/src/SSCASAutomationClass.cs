// Stand-in for Siebel Test Automation (CAS): the automation server of a Siebel page, and its user.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Interop.cascomLib
{
	/// <summary>
	/// The automation server over a running Siebel application, and the application's user. The
	/// user acts through PerformAction, one line each; each action raises CASEvent while a
	/// handler is subscribed. Once the first handler is subscribed, the user's lines are read
	/// from the console until it ends.
	/// </summary>
	public class SSCASAutomationClass : ISSCASAutomation
	{
		private readonly SiebelApplication application;
		private CASEventHandler casEvent;
		private Thread user;
		private int submitTimeout;
		private string lastError = "";

		/// <summary>
		/// The server of the application.txt beside this assembly.
		/// </summary>
		public SSCASAutomationClass() : this(ApplicationFile.Read(Path.Combine(Path.GetDirectoryName(typeof(SSCASAutomationClass).Assembly.Location), "application.txt")))
		{
		}

		internal SSCASAutomationClass(SiebelApplication application)
		{
			this.application = application;
		}

		public event CASEventHandler CASEvent
		{
			add
			{
				lock (application)
				{
					casEvent += value;
					if (user == null)
					{
						user = new Thread(ReadUserActions);
						user.IsBackground = false;
						user.Start();
					}
				}
			}
			remove
			{
				lock (application)
				{
					casEvent -= value;
				}
			}
		}

		public int Submit(string ods, string method, object args, out object ret, out string err)
		{
			ret = null;
			lock (application)
			{
				Stopwatch watch = Stopwatch.StartNew();
				try
				{
					SiebelObject o = application.Resolve(ods);
					Check(o, method);
					if (ClassTable.IsAction(method))
					{
						SiebelApplication.Focus(o);
					}
					ret = CasMethods.Invoke(application, o, method, new CasArguments(args));
					if (ClassTable.IsAction(method))
					{
						Done(watch);
					}
					err = "";
					return 0;
				}
				catch (CasException e)
				{
					return Failed(e, out err);
				}
			}
		}

		public int SetSubmitTimeout(int timeOut, out string err)
		{
			lock (application)
			{
				if (timeOut < 0)
				{
					return Failed(new CasException(CasException.InvalidArgValue, "A timeout is no less than 0 seconds, not " + timeOut), out err);
				}
				submitTimeout = timeOut;
				err = "";
				return 0;
			}
		}

		public int GetObjectFromId(string htmlId, out string ods, out string err)
		{
			lock (application)
			{
				SiebelObject o = application.FindHtmlId(application.Root, htmlId);
				ods = o == null ? null : application.Ods(o);
				if (o == null)
				{
					return Failed(new CasException(CasException.InvalidArgValue, "No object shown has the HTML id \"" + htmlId + "\""), out err);
				}
				err = "";
				return 0;
			}
		}

		public int GetObjectContents(int mode, string ods, out string xml, out string err)
		{
			xml = null;
			lock (application)
			{
				try
				{
					if (mode != 1)
					{
						throw new CasException(CasException.InvalidArgValue, "The stand-in gives the contents of mode 1, not " + mode);
					}
					xml = application.Contents(string.IsNullOrEmpty(ods) ? application.Root : application.Resolve(ods));
					err = "";
					return 0;
				}
				catch (CasException e)
				{
					return Failed(e, out err);
				}
			}
		}

		public int GetObjectDefinitions(string ver, out string xml, out string err)
		{
			lock (application)
			{
				xml = application.Definitions();
				err = "";
				return 0;
			}
		}

		public int GetRootObject(out string ods, out string err)
		{
			lock (application)
			{
				ods = application.Ods(application.Root);
				err = "";
				return 0;
			}
		}

		public int GetLastError(out string err)
		{
			lock (application)
			{
				err = lastError;
				return 0;
			}
		}

		/// <summary>
		/// Performs a user's line on the application and raises CASEvent. A line is
		///   path | method | argument | argument ...
		/// path: repository names from below the application to the object, separated by "/"
		/// (see SiebelApplication.ResolvePath); method: a CAS action of the object's class; the
		/// arguments as the method takes them (numbers, true/false, text). The event gives the
		/// object's ODS, the method and the arguments in the types the method takes (an object[],
		/// or null when there are none).
		/// </summary>
		public void PerformAction(string line)
		{
			string[] fields = line.Split('|');
			if (fields.Length < 2)
			{
				throw new FormatException("A user's line is: path | method | arguments..., not: " + line);
			}
			string method = fields[1].Trim();
			object[] words = new object[fields.Length - 2];
			for (int i = 2; i < fields.Length; i++)
			{
				words[i - 2] = fields[i].Trim();
			}
			string ods;
			object args;
			lock (application)
			{
				Stopwatch watch = Stopwatch.StartNew();
				SiebelObject o = application.ResolvePath(fields[0]);
				Check(o, method);
				if (!ClassTable.IsAction(method))
				{
					throw new CasException(CasException.InvalidMethod, method + " is no action a user does");
				}
				CasArguments arguments = new CasArguments(words);
				SiebelApplication.Focus(o);
				CasMethods.Invoke(application, o, method, arguments);
				Done(watch);
				ods = application.Ods(o);
				args = arguments.Read;
			}
			CASEventHandler handler = casEvent;
			if (handler != null)
			{
				handler(ods, method, args);
			}
		}

		private static void Check(SiebelObject o, string method)
		{
			if (string.IsNullOrEmpty(method))
			{
				throw new CasException(CasException.MethodEmpty, "The method is empty");
			}
			if (!ClassTable.HasMethod(o.ClassName, method))
			{
				throw new CasException(CasException.InvalidMethod, o.ClassName + " has no method " + method);
			}
		}

		/// <summary>
		/// An action was done (its object's applet took the focus as it began, so what the action
		/// does to the focus, such as a Tab key's move, stays): the action is counted.
		/// </summary>
		private void Done(Stopwatch watch)
		{
			application.Operations++;
			application.LastOpTime = (int)watch.ElapsedMilliseconds;
			application.BusyTime += application.LastOpTime;
		}

		private int Failed(CasException e, out string err)
		{
			err = e.Message;
			lastError = e.Message;
			application.LastErrorCode = e.Code;
			application.LastErrorMessage = e.Message;
			return e.Code;
		}

		private void ReadUserActions()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}
				try
				{
					PerformAction(line);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(line + ": " + e.Message);
				}
			}
		}
	}
}
