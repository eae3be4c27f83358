using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace FrontEnd.Tests
{
	// The update chain as UpdateApplication joins it: the starter (UpdateLib.Main) against the update stand-in
	// serving a release folder made here, with the install folder and settings in the test's registry.
	[Collection("Updater registry")]
	public class UpdateTests
	{
		const string Release = @"<Program Name=""UpdateTest"" MajorVersion=""{0}"" MinorVersion=""{1}"" BuildNumber=""0""><Tasks>
			<Task Name=""Download"" Status=""""><File Source=""./a.txt"" MajorVersion=""{0}"" MinorVersion=""{1}"" BuildNumber=""0"" Status=""""/>
			<File Source=""./sub/b.txt"" MajorVersion=""{0}"" MinorVersion=""{1}"" BuildNumber=""0"" Status=""""/></Task>{2}</Tasks></Program>";
		const string ApplyTasks = @"<Task Name=""ExitProgram"" Status=""""/><Task Name=""CopyFiles"" Status=""""/>
			<Task Name=""Registry"" Status=""""><Item Path=""SOFTWARE\DalneRix\UpdateTest"" ValueName=""Applied"" ValueData=""yes"" Status=""""/></Task>
			<Task Name=""StartProgram"" Status=""""/>";

		// An install folder registered for the updater, and a release folder with the given descriptor and its
		// two files, served by the update stand-in; the updater's version record starts empty.
		static string Prepare(string deploy, out string release, out Process service)
		{
			string b = Helpers.NewFolder();
			release = Helpers.NewFolder();
			File.WriteAllText(release + "Deploy.xml", deploy);
			File.WriteAllText(release + "a.txt", "new a");
			Directory.CreateDirectory(release + "sub");
			File.WriteAllText(release + "sub/b.txt", "new b");
			// the program that the starter starts after an update: one that ends at once without arguments
			File.Copy(Path.Combine(Helpers.TestBin, "UpdaterForUpdater.exe"), b + "UpdaterForUpdater.exe");

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string url = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Helpers.TestBin, "UpdateService.exe") + "\" "
				+ url + " \"" + release + "\" \"" + release + "UpdateService.log\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			service = Process.Start(psi);
			service.StandardOutput.ReadLine(); // it says so once it listens

			Helpers.SetValues(@"SOFTWARE\DalneRix\Updater", "ExecName", "UpdaterForUpdater.exe", "ExecNameAlt", "", "ServiceName", "",
				"ServiceEName", "", "GroupId", "G1", "ClientId", "C1", "WebServiceName", url + "Service1.asmx",
				"ReadableProgName", "UpdateTest", "Interval", "60000");
			Helpers.SetValues(@"SOFTWARE\DalneRix", "UpdateTest_basepath", b);
			Helpers.SetValues(@"SOFTWARE\DalneRix\MELRENEXConnector2\authorization", "proxy_enabled", "False");
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DalneRix\Updater\Info", false);
			return b;
		}

		static string GetValue(string key, string name)
		{
			using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key))
				return rk == null ? null : (string)rk.GetValue(name);
		}

		[Fact]
		public void WatchdogStartsTheStarterOfTheInstallFolder()
		{
			string release;
			Process service;
			string b = Prepare(string.Format(Release, 1, 2, ""), out release, out service);
			foreach (string f in new string[] { "UpdateStarterForService.exe", "UpdateLib.dll" })
				File.Copy(Path.Combine(Helpers.TestBin, f), b + f);
			// the release is installed already: the starter only asks and ends
			Helpers.SetValues(@"SOFTWARE\DalneRix\Updater\Info", "main", "1", "minor", "2", "./a.txt", "1:2:0", "./sub/b.txt", "1:2:0");
			Process watchdog = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Helpers.TestBin, "UpdateApplication.exe") + "\"") { UseShellExecute = false });
			try
			{
				// the first tick comes after 5 s; the starter it starts asks the update service
				Assert.True(Helpers.WaitFor(() => File.Exists(release + "UpdateService.log"), 30, 500));
			}
			finally
			{
				watchdog.Kill();
				// the starter ends on its own; until then it keeps the registry's Updater keys that the next tests set
				Helpers.WaitFor(() => !Helpers.Runs(b + "UpdateStarterForService.exe"), 30, 500);
				service.Kill();
			}
		}

		[Fact]
		public void StarterDownloadsOnlyANewerRelease()
		{
			string release;
			Process service;
			string b = Prepare(string.Format(Release, 1, 2, ""), out release, out service);
			try
			{
				// this version, with these files, is installed already: the starter only asks and logs
				Helpers.SetValues(@"SOFTWARE\DalneRix\Updater\Info", "main", "1", "minor", "2", "./a.txt", "1:2:0", "./sub/b.txt", "1:2:0");
				Helpers.RunExe("UpdateStarterForService.exe", "");
				Assert.False(Directory.Exists(b + "tmp"));
				Assert.Contains("GetVersionDescription", File.ReadAllText(release + "UpdateService.log"));

				// an older version is installed: the release's files are downloaded, sub-folders kept
				Helpers.SetValues(@"SOFTWARE\DalneRix\Updater\Info", "minor", "1");
				Helpers.RunExe("UpdateStarterForService.exe", "");
				Assert.Equal("new a", File.ReadAllText(b + "tmp/a.txt"));
				Assert.Equal("new b", File.ReadAllText(b + "tmp/sub/b.txt"));
			}
			finally
			{
				service.Kill();
			}
		}

		[Fact]
		public void StarterAppliesTheTasksOfTheRelease()
		{
			string release;
			Process service;
			string b = Prepare(string.Format(Release, 2, 0, ApplyTasks), out release, out service);
			try
			{
				File.WriteAllText(b + "a.txt", "old a");
				Helpers.RunExe("UpdateStarterForService.exe", "");

				Assert.Equal("new a", File.ReadAllText(b + "a.txt"));
				Assert.Equal("new b", File.ReadAllText(b + "sub/b.txt"));
				Assert.Equal("yes", GetValue(@"SOFTWARE\DalneRix\UpdateTest", "Applied"));
				Assert.Equal("2", GetValue(@"SOFTWARE\DalneRix\Updater\Info", "main"));
				Assert.Equal("2:0:0", GetValue(@"SOFTWARE\DalneRix\Updater\Info", "./sub/b.txt"));
				Assert.False(Directory.Exists(b + "tmp"));
				Assert.False(File.Exists(b + "Deploy.xml"));
				Assert.Contains("Update zakonczony pomyslnie", File.ReadAllText(release + "UpdateService.log"));
			}
			finally
			{
				service.Kill();
			}
		}
	}
}
