using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	// The service's Worker on its own threads, as ECMain starts them, with settings saved the panel's way, against
	// the EDI service stand-in.
	public class WorkerTests : IDisposable
	{
		Process stub;
		Thread thread;
		string data, basePath;

		public void Dispose()
		{
			if (thread != null) thread.Abort();
			if (stub != null && !stub.HasExited) stub.Kill();
			// the relations read from the stand-in stay out of the other tests' settings
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DalneRix\MELRENEXConnector2", false);
		}

		// Starts the stand-in on a free port, on a copy of its data; gives its URL.
		string StartStub()
		{
			data = Helpers.CopyOfEdiServiceData();
			return Helpers.StartEdiService(15200, data, out stub);
		}

		// Saves the connector's settings through saveParametersToConfig, as the panel's Save does, and reads them back.
		void Settings(string url, string password)
		{
			basePath = Helpers.NewFolder() + "base";
			SharedData.setDefaultValues();
			SharedData.am_I_server = true;
			Hashtable t = new Hashtable();
			t["authorization_state_ErrorCOnfig_repair"] = false; t["authorization_save"] = true; t["authorization_proxy_enabled"] = false;
			t["authorization_EDIWebServiceURL"] = url; t["authorization_loginID"] = "demo"; t["authorization_pass"] = password;
			t["scheduler_active"] = false;
			t["scheduler_Timer_config"] = SharedData.timerConfig; t["relations_basePath"] = basePath;
			t["ECLogger.logsBuffering"] = false; t["ECLogger.maxLogLength"] = 500m; t["ECLogger.maxLogLife"] = 21m;
			foreach (string log in new string[] { "activity", "errors", "client" })
			{
				t["ECLogger.logger_" + log + "Path"] = basePath + "-logs"; t["ECLogger.logger_" + log + "FilePrefix"] = log; t["ECLogger.logger_" + log + "Level"] = "DEBUG";
			}
			t["statusesCount"] = 100m; t["maxStatusesAge"] = 30m; t["documentsDeleteAge"] = 0m; t["StatusesRefresh"] = 1m; t["fileNameFormat"] = "0";
			t["GenerateStats"] = "0"; t["DeleteStatsAfter"] = 0; t["itemsVisibleCount"] = 100m;
			t["tcp_portNumber"] = 5017m; t["serviceTimeout"] = 60000m;
			Assert.True(SharedData.saveParametersToConfig(t, new Hashtable()));
		}

		// One exchange pass on the Worker's thread; gives the state it ends in.
		string Pass()
		{
			if (thread != null) thread.Abort();
			SharedData.actualState = SharedData.stateStarting;
			SharedData.goWorker = true;
			thread = new Thread(new ThreadStart(new Worker().startWorker));
			thread.IsBackground = true;
			thread.Start();
			string[] ends = { SharedData.stateRunning, SharedData.stateAuthorizeError, SharedData.stateCommunicationError, SharedData.stateErrorsOccured };
			Helpers.WaitFor(() => Array.IndexOf(ends, SharedData.actualState) >= 0, 60, 100);
			return SharedData.actualState;
		}

		// The panel, another process, sets the OUT relation's blocked flag and tells the service.
		static void Blocked(bool blocked)
		{
			Helpers.InAnotherProcess("Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@\"SOFTWARE\\DalneRix\\MELRENEXConnector2\\relations\\list\\1001\", true).SetValue(\"is_blocked\", " + (blocked ? "true" : "false") + ");");
			SharedData.readParamsService();
		}

		[Fact]
		public void OnePassSendsTheOutFilesAndReceivesTheInbox()
		{
			Settings(StartStub(), "demo123");
			string outFolder = Path.Combine(basePath, "OUT_ORDERS_1001");
			Directory.CreateDirectory(outFolder);
			File.WriteAllText(Path.Combine(outFolder, "order.xml"), "<?xml version=\"1.0\"?><Order><OrderNumber>Z/7</OrderNumber></Order>");

			Assert.Equal(SharedData.stateRunning, Pass());

			// sent: the stand-in holds it under its tracking id, the file is in the relation's archive, the OUT list has its status
			string[] sent = Directory.GetFiles(data + "demo/sent");
			string trackingId = Path.GetFileName(Assert.Single(sent));
			Assert.Equal("<Order><OrderNumber>Z/7</OrderNumber></Order>", File.ReadAllText(sent[0]));
			Assert.False(File.Exists(Path.Combine(outFolder, "order.xml")));
			Assert.True(File.Exists(Path.Combine(outFolder, "archiwum", trackingId.Substring(0, 7), trackingId)));
			string[,] status = XMLProcessing.getOutEntries(Path.Combine(basePath, "OUT_ORDERS_1001.xml"), "Z/7", null);
			Assert.Equal(trackingId, status[0, 12]);
			// received: in the IN folder and the IN list, marked received at the stand-in
			string[,] received = XMLProcessing.getInEntries(Path.Combine(basePath, "IN_INVOIC_1002.xml"), "FV/2024/0001", null);
			Assert.Contains("<InvoiceNumber>FV/2024/0001</InvoiceNumber>", File.ReadAllText(Path.Combine(basePath, "IN_INVOIC_1002", received[0, 11])));
			Assert.Contains("<document-status>R</document-status>", File.ReadAllText(data + "demo/mailbox.xml"));

			// the panel, another process, blocks the OUT relation and tells the service: the next pass leaves its file
			Blocked(true);
			File.WriteAllText(Path.Combine(outFolder, "order2.xml"), "<Order/>");
			Assert.Equal(SharedData.stateRunning, Pass());
			Assert.True(File.Exists(Path.Combine(outFolder, "order2.xml")));
			Assert.Single(Directory.GetFiles(data + "demo/sent"));

			// unblocked, an order whose number holds an apostrophe and an ampersand: the list finds it, the day's report keeps both orders
			Blocked(false);
			Helpers.SetValues(@"SOFTWARE\DalneRix\MELRENEXConnector2", "GenerateStats", "1");
			File.WriteAllText(Path.Combine(outFolder, "order2.xml"), "<Order><OrderNumber>O'R&amp;7</OrderNumber></Order>");
			Assert.Equal(SharedData.stateRunning, Pass());
			Assert.NotNull(XMLProcessing.getOutEntries(Path.Combine(basePath, "OUT_ORDERS_1001.xml"), "O'R&7", null));
			ArrayList stats;
			string statsName;
			Assert.True(StatusItem.loadFile(basePath + "/", out stats, out statsName));
			Assert.Equal(2, stats.Count);
		}

		[Fact]
		public void RefusedLoginAndUnreachableServiceEndThePassInTheirStates()
		{
			string url = StartStub();
			Settings(url, "wrong");
			Assert.Equal(SharedData.stateAuthorizeError, Pass());
			Assert.False(File.Exists(basePath + "/rel.xml"));

			stub.Kill();
			stub.WaitForExit();
			Settings(url, "demo123");
			Assert.Equal(SharedData.stateCommunicationError, Pass());
		}

		[Fact]
		public void TheSchedulerComputesTheNextRunOfEachMode()
		{
			DateTime now = DateTime.Now;
			DateTime in2h = now.AddHours(2), in1h = now.AddHours(1);
			SharedData.setDefaultValues();
			thread = new Thread(new ThreadStart(new Worker().starterThread));
			thread.IsBackground = true;
			thread.Start();

			Assert.Equal(in2h.Date.AddHours(in2h.Hour).AddMinutes(in2h.Minute), Next("daily", in2h.Hour, in2h.Minute));
			Assert.Equal(now.AddHours(-2).Date.AddHours(now.AddHours(-2).Hour).AddMinutes(now.AddHours(-2).Minute).AddDays(1),
				Next("daily", now.AddHours(-2).Hour, now.AddHours(-2).Minute));

			SharedData.lastRunningTime = now.AddMinutes(-10);
			Assert.Equal(now.AddMinutes(20), Next("interval", 0, 30));

			SharedData.timerConfig = new TimerConfig(in1h.Hour, in1h.Hour, 1, false, true, false, false, false, false, 10, 30, 0, 0, 0, 0);
			Assert.Equal(in1h.Date.AddHours(in1h.Hour).AddMinutes(30), Next("timer", 0, 0));
		}

		DateTime Next(string mode, int h, int m)
		{
			SharedData.scheduler_active = true;
			SharedData.scheduler_runningMode = mode;
			SharedData.scheduler_runningTimeH = h;
			SharedData.scheduler_runningTimeM = m;
			SharedData.nextRunningTime = SharedData.ZeroDate;
			SharedData.scheduler_changedSettings = true;
			Helpers.WaitFor(() => SharedData.nextRunningTime != SharedData.ZeroDate, 5, 100);
			return SharedData.nextRunningTime;
		}
	}
}
