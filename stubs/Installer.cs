// Stand-in for the component installers (Common.dll, VfpDitron.dll, SpecificDrivers.dll) that the launcher loads.
using System;
using System.IO;
namespace GARDAREN
{
	public class Installer
	{
		public int Run(bool install, string path, string[] args)
		{
			string name = GetType().Assembly.GetName().Name;
			string joined = string.Join(" ", args);
			string file = Path.Combine(path, name + ".installed");
			if (install) File.WriteAllText(file, joined);
			else File.Delete(file);
			Console.WriteLine("{0}: {1} {2}", name, install ? "install" : "uninstall", joined);
			return 0;
		}
	}
}
