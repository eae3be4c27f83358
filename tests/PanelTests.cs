using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using FenriRen;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	public class PanelTests
	{
		const string Key = @"SOFTWARE\DalneRix\MELRENEXConnector2";

		// The panel's start: ECAppMain, built as Main builds it, starts the installed service through the service
		// control manager, and its status thread shows the state that the service reports over remoting.
		[Fact]
		public void PanelStartShowsTheLiveStateOfTheService()
		{
			string d = Helpers.NewFolder();
			foreach (string f in new[] { "a", "e", "c" }) Directory.CreateDirectory(d + f);
			Helpers.SetValues(@"SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService", "ImagePath", Path.Combine(Helpers.TestBin, "MELRENEXConnectorService.exe"));
			Helpers.SetValues(Key + @"\Languages", "Language", "en-gb");
			Helpers.SetValues(Key + @"\authorization", "EDIWebServiceURL", "https://localhost:1/EdiWebService/EDIservice.asmx");
			Helpers.SetValues(Key + @"\scheduler", "active", "False");
			Helpers.SetValues(Key + @"\relations", "basePath", d + "base");
			Helpers.SetValues(Key + @"\logger", "activitiesPath", d + "a", "errorsPath", d + "e", "clientPath", d + "c");
			Helpers.SetValues(Key, "tcp_portNumber", Helpers.FreePort(14600).ToString());
			// a service that ran before left its port for clients there; the panel's client would follow it
			Registry.LocalMachine.DeleteSubKeyTree(Key + @"\TMPValues", false);

			// ECMain is one per process: an instance made by another test gets the controller the panel gives it
			ServiceController sc = new ServiceController();
			sc.ServiceName = "MELRENEXConnectorService";
			ECMain.getECMain(sc).ECODservice = sc;

			int failed = 0;
			ECAppMain panel = new ECAppMain(ref failed);
			Label state = (Label)panel.Controls.Find("labelActualState", true)[0];
			try
			{
				Assert.Equal(0, failed);
				for (int i = 0; i < 120 && state.Text != "Waiting for task"; i++) Thread.Sleep(500);
				Assert.Equal("Waiting for task", state.Text);
				Assert.NotNull(panel.MELRENEXNotifyIcon.Icon);
			}
			finally
			{
				panel.updateControl.Abort();
				if (sc.Status != ServiceControllerStatus.Stopped) sc.Stop();
				panel.ec.stopClient();
				panel.exitflag = true;
				panel.Dispose();
				Registry.LocalMachine.DeleteSubKeyTree(Key + @"\TMPValues", false);
			}
		}
	}
}
