using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

// The programs under test share one Mono registry (files that each process caches): one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FrontEnd.Tests
{
	// Shared by the tests: temp folders, the Mono registry that tests/run.sh gives them, and programs started as a user starts them.
	static class Helpers
	{
		public static string TestBin { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		public static string NewFolder()
		{
			string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(d);
			return d;
		}

		public static void SetValues(string key, params string[] nameValue)
		{
			using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(key))
				for (int i = 0; i < nameValue.Length; i += 2) rk.SetValue(nameValue[i], nameValue[i + 1]);
		}

		// Starts a program of the test folder under mono, waits for it and gives its output.
		public static string RunExe(string exe, string args, int timeoutMs = 60000)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(TestBin, exe) + "\" " + args);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe); }
				return output;
			}
		}
	}
}
