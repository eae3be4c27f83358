using System;
using System.Collections;
using System.IO;
using System.ServiceProcess;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	public class ServiceControlTests
	{
		const string Name = "MELRENEXConnectorService";

		static string State(ECMain ec)
		{
			Hashtable status = ec.getStatus();
			return status == null ? null : (string)status["actualState"];
		}

		// getStatus polled as the panel polls it, until it gives what is expected or 30 s have passed.
		static bool Until(Func<bool> condition)
		{
			return Helpers.WaitFor(condition, 30, 250);
		}

		[Fact]
		public void PanelStartsPausesContinuesAndStopsTheService()
		{
			Helpers.SetValues(@"SYSTEM\CurrentControlSet\Services\" + Name, "ImagePath", Path.Combine(Helpers.TestBin, Name + ".exe"));
			Helpers.SetValues(@"SOFTWARE\DalneRix\MELRENEXConnector2\logger", "clientPath", Helpers.NewFolder() + "c");
			// the panel's controller (ECAppMain); the ECMain instance may exist already from another test
			ServiceController sc = new ServiceController();
			sc.ServiceName = Name;
			ECMain ec = ECMain.getECMain(sc);
			ec.ECODservice = sc;
			try
			{
				// the configuration form's restart path: client mode, and startWorker: Continue fails, Start runs it
				Assert.Null(ec.startClient(false));
				Assert.True(Until(() => sc.Status == ServiceControllerStatus.Running));
				Assert.True(Until(() => State(ec) != null && State(ec) != SharedData.stateStopped && State(ec) != SharedData.stateSuspended));

				Assert.True(ec.stopWorker());
				Assert.Equal(SharedData.stateSuspended, State(ec));

				Assert.True(ec.startWorker());
				Assert.True(Until(() => State(ec) != SharedData.stateSuspended));
				Assert.NotEqual(SharedData.stateStopped, State(ec));

				// the panel's close path
				sc.Stop();
				Assert.Equal(SharedData.stateStopped, State(ec));
			}
			finally
			{
				if (sc.Status != ServiceControllerStatus.Stopped) sc.Stop();
				ec.stopClient();
			}
		}
	}
}
