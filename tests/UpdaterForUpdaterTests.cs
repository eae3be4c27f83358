/*
 * Runs UpdaterForUpdater.exe with a session argument and an install folder, then checks how it
 * treats the three updater files there and their "_new" counterparts. Prepare writes the Updater
 * registry settings and "old" copies of each file; each test adds some "_new" files before the run
 * and checks the folder after. Every run must leave no "*_old.*" or "*_new.*" file behind.
 */
using System.IO;
using Xunit;

namespace FrontEnd.Tests
{
	/// <summary>
	/// Shares the xUnit collection with UpdateTests, so the two classes do not run in parallel
	/// while both write the Updater registry keys.
	/// </summary>
	[Collection("Updater registry")]
	public class UpdaterForUpdaterTests
	{
		static readonly string[] Files = { "UpdateStarterForService.exe", "UpdateLib.dll", "UpdateApplication.exe" };

		static string Prepare()
		{
			string b = Helpers.NewFolder();
			Helpers.SetValues(@"SOFTWARE\DalneRix\Updater", "ExecName", "UpdateStarterForService.exe", "ServiceName", "",
				"GroupId", "G1", "ServiceEName", "", "ClientId", "C1", "WebServiceName", "https://localhost:1/Service1.asmx",
				"ReadableProgName", "SwapTest");
			Helpers.SetValues(@"SOFTWARE\DalneRix", "SwapTest_basepath", b);
			Helpers.SetValues(@"SOFTWARE\DalneRix\MELRENEXConnector2\authorization", "proxy_enabled", "False");
			// Each file holds "old " plus its own name, so a file put back in the wrong place
			// would fail the check.
			foreach (string f in Files) File.WriteAllText(b + f, "old " + f);
			return b;
		}

		[Fact]
		public void SwapsTheNewFilesInAndStartsTheWatchdog()
		{
			string b = Prepare();
			File.WriteAllText(b + "UpdateStarterForService_new.exe", "new starter");
			File.WriteAllText(b + "UpdateLib_new.dll", "new lib");
			// the new watchdog must start: a managed program that ends at once without arguments
			File.Copy(Path.Combine(Helpers.TestBin, "UpdaterForUpdater.exe"), b + "UpdateApplication_new.exe");

			Helpers.RunExe("UpdaterForUpdater.exe", "session-1 " + b);

			Assert.Equal("new starter", File.ReadAllText(b + "UpdateStarterForService.exe"));
			Assert.Equal("new lib", File.ReadAllText(b + "UpdateLib.dll"));
			// Compared by bytes because the new watchdog is a copy of the real test program.
			Assert.Equal(File.ReadAllBytes(Path.Combine(Helpers.TestBin, "UpdaterForUpdater.exe")), File.ReadAllBytes(b + "UpdateApplication.exe"));
			Assert.Empty(Directory.GetFiles(b, "*_old.*"));
			Assert.Empty(Directory.GetFiles(b, "*_new.*"));
		}

		[Fact]
		public void PutsTheOldFilesBackWhenANewOneIsMissing()
		{
			string b = Prepare();
			File.WriteAllText(b + "UpdateStarterForService_new.exe", "new starter");
			// There is no UpdateLib_new.dll, so the run must keep all three old files.
			File.WriteAllText(b + "UpdateApplication_new.exe", "new watchdog");

			Helpers.RunExe("UpdaterForUpdater.exe", "session-2 " + b);

			foreach (string f in Files) Assert.Equal("old " + f, File.ReadAllText(b + f));
			Assert.Empty(Directory.GetFiles(b, "*_old.*"));
			Assert.Empty(Directory.GetFiles(b, "*_new.*"));
		}
	}
}
