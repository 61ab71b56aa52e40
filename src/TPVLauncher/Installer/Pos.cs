/*
 * Loads installer assemblies from the startup folder and calls each one's Run method by
 * reflection. Main builds one shared argument array and runs the required Common.dll, then the
 * optional VfpDitron.dll and SpecificDrivers.dll, in that order. The exit code is the sum of their
 * results, plus one if a step throws, which skips the remaining assemblies.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
namespace GARDAREN
{
	public class Installer
	{
		[STAThread]
		public static int Main(string[] args)
		{
			// The slots hold the install flag, the startup path and the trailing arguments; the
			// flag stays null unless INSTALL or UNINSTALL appears, and the last one wins.
			object[] args2 = new object[3];
			int ret = 0;
			bool showErrors = true;

			if (args.Length == 0)
				return ret;

			foreach (string sarg in args)
			{
				string arg = sarg.ToUpper();
				
				if (arg == "INSTALL") { args2[0] = true; CreateEventSource(); }
				else if (arg == "UNINSTALL") args2[0] = false;
				else if (arg.StartsWith("GUI=") && arg.Length > 4) showErrors = (arg.Substring(4,1) != "0");
			}

			try
			{
				args2[1] = Application.StartupPath;
				// The first argument is dropped, so "INSTALL GUI=0" passes { "GUI=0" }.
				string[] args1 = new string[args.Length-1];
				Array.Copy(args, 1, args1, 0, args.Length-1);
				args2[2] = args1;

				ret += Run(@"\Common.dll", true, args2);
				ret += Run(@"\VfpDitron.dll", false, args2);
				ret += Run(@"\SpecificDrivers.dll", false, args2);
			}
			catch (Exception ex)
			{
				SafeWriteToEventLog(ex.ToString(), EventLogEntryType.Error);
				if (showErrors) MessageBox.Show(ex.ToString(), "Installer", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				ret++;
			}

			return ret;
		}

		private static int Run(string file, bool required, object[] args)
		{
			// A missing optional file counts as 0; a missing required one throws into Main's
			// handler.
			if (!required && !File.Exists(Application.StartupPath+file))
				return 0;

			Assembly assInstaller = Assembly.LoadFrom(Application.StartupPath+file);
			if (assInstaller == null)
				throw new ApplicationException(string.Format("'{0}' not found", file));

			object objInstaller = assInstaller.CreateInstance("GARDAREN.Installer");
			if (objInstaller == null)
				throw new ApplicationException("Class 'GARDAREN.Installer' not found");

			MethodInfo mi = objInstaller.GetType().GetMethod("Run");
			if (mi == null)
				throw new ApplicationException("Method 'Run' not found");

			// The target Run must accept the three arguments and return an int.
			return (int)mi.Invoke(objInstaller, args);
		}

		private static void CreateEventSource()
		{
			if (!EventLog.SourceExists("CHDPOS"))
				EventLog.CreateEventSource("CHDPOS", "Application");
		}
		private static void SafeWriteToEventLog(string message, EventLogEntryType type)
		{
			//Si no hay privilegios para escribir en el event log no se escribe nada
			try
			{
				if (EventLog.SourceExists("CHDPOS"))
					EventLog.WriteEntry("CHDPOS", message, type);
			}
			catch (System.Security.SecurityException)
			{}
			catch (System.ComponentModel.Win32Exception)
			{}
			catch (Exception)
			{}
		}
	}
}
