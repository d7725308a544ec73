// Stand-in for SAP GUI Scripting: SAP Logon, which starts SAP GUI and offers its scripting engine.
using System;
using System.IO;
using System.Reflection;

namespace Interop.SAPScripting
{
	/// <summary>
	/// Starts the stand-in SAP GUI: the session.txt beside the program.
	/// </summary>
	public static class SapLogon
	{
		/// <summary>
		/// Builds the SAP GUI of session.txt and hands it to the SAP domain where it reads the
		/// running SAP GUI's scripting engine (SAPUtils.SAPApp, which the running object table
		/// fills on Windows); without the SAP domain loaded, there is no one to hand it to. It is
		/// built by the Interop.SAPScripting the domain was built against (another copy of this
		/// program, when the two were loaded from different folders).
		/// </summary>
		public static void Main(string[] args)
		{
			string session = Path.Combine(Path.GetDirectoryName(typeof(SapLogon).Assembly.Location), "session.txt");
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type utils = assembly.GetType("Rational.Test.Ft.Domain.SAP.SAPUtils");
				if (utils != null)
				{
					FieldInfo engine = utils.GetField("SAPApp", BindingFlags.NonPublic | BindingFlags.Static);
					MethodInfo load = engine.FieldType.Assembly.GetType(typeof(SessionFile).FullName).GetMethod("Load");
					engine.SetValue(null, load.Invoke(null, new object[] { session }));
					return;
				}
			}
		}
	}
}
