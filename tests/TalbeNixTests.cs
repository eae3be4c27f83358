/*
 * Tests the configuration save and read round trip, remoting between the panel and a service, and
 * error logging with rotation and mail alerts. Settings go through SharedData and ECLogger, which
 * hold them in static fields. Each test therefore resets both classes, through their
 * setDefaultValues methods, before it starts. The remoting test runs the service in a second
 * application domain, which gets its own copy of those statics.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	// TalbeNix keeps its state in statics (SharedData, ECLogger), as the panel and the service do.
	public class TalbeNixTests
	{
		/// <summary>
		/// Registry path under HKEY_LOCAL_MACHINE that the save writes and the read loads.
		/// </summary>
		const string Key = @"SOFTWARE\DalneRix\MELRENEXConnector2";

		// each test starts from settings of its own, whatever another part's test left in the registry
		public TalbeNixTests()
		{
			// Passing false means a key that is already missing raises no exception.
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
		}

		// What the configuration form hands to setParams (ConfigurationForm.SaveParams.cs): no thread_priority.
		static Hashtable FormParameters(string basePath)
		{
			// Numbers go in as decimals (DeleteStatsAfter as an int), but the test reads them back
			// as ints, so the save must convert each type.
			Hashtable t = new Hashtable();
			t["relations_basePath"] = basePath;
			t["authorization_state_ErrorCOnfig_repair"] = false;
			t["authorization_EDIWebServiceURL"] = "https://localhost:15199/EdiWebService/EDIservice.asmx";
			t["authorization_loginID"] = "5900000000001";
			t["authorization_pass"] = "pa:ss;żółw";
			t["authorization_save"] = true;
			t["authorization_proxy_enabled"] = true;
			t["authorization_proxy_server"] = "proxy.local:3128";
			t["authorization_proxy_user"] = "pu";
			t["authorization_proxy_pass"] = "proxy secret";
			t["scheduler_active"] = true;
			t["scheduler_runningMode"] = "timer";
			t["scheduler_runningTimeH"] = 2m;
			t["scheduler_runningTimeM"] = 30m;
			// The test compares only nine of these fifteen arguments: the first six and the tenth
			// to twelfth, read back as 6, 18, 2, true, false, true, 5, 0, 45.
			t["scheduler_Timer_config"] = new TimerConfig(6, 18, 2, true, false, true, false, false, false, 5, 0, 45, 0, 0, 0);
			t["ECLogger.logsBuffering"] = false;
			t["ECLogger.maxLogLength"] = 500m;
			t["ECLogger.maxLogLife"] = 21m;
			t["ECLogger.logger_activityPath"] = basePath + "a";
			t["ECLogger.logger_activityFilePrefix"] = "act";
			t["ECLogger.logger_activityLevel"] = "DEBUG";
			t["ECLogger.logger_errorsPath"] = basePath + "e";
			t["ECLogger.logger_errorsFilePrefix"] = "err";
			t["ECLogger.logger_errorsLevel"] = "INFO";
			t["ECLogger.logger_clientPath"] = basePath + "c";
			t["ECLogger.logger_clientFilePrefix"] = "cli";
			t["ECLogger.logger_clientLevel"] = "ERROR";
			t["statusesCount"] = 120m;
			t["maxStatusesAge"] = 40m;
			t["documentsDeleteAge"] = 7m;
			t["StatusesRefresh"] = 3m;
			// The strings "2" and "1" come back as the ints fileNameFormat 2 and generate_stats 1.
			t["fileNameFormat"] = "2";
			t["GenerateStats"] = "1";
			t["DeleteStatsAfter"] = 4;
			t["itemsVisibleCount"] = 50m;
			t["tcp_portNumber"] = 5020m;
			t["serviceTimeout"] = 90000m;
			return t;
		}

		static Hashtable FormRelations(string basePath)
		{
			// id0 names the relation, and every other entry is keyed by that id plus a suffix.
			Hashtable r = new Hashtable();
			r["id0"] = "R1";
			r["R1"] = basePath + "OUT_ORDERS_R1";
			r["R1_is_blocked"] = true;
			r["R1_Endline"] = 2;
			r["R1_encoding"] = "windows-1250";
			return r;
		}

		/// <summary>
		/// Resets both static classes in client mode, so values left by an earlier test or by the
		/// save cannot pass the read-back checks.
		/// </summary>
		static void ClientStart()
		{
			SharedData.am_I_server = false;
			ECLogger.setDefaultValues();
			SharedData.setDefaultValues();
		}

		[Fact]
		public void SettingsSavedByThePanelReadBackEqual()
		{
			string b = Helpers.NewFolder();
			ClientStart();
			// The values follow the key as name and value pairs.
			Helpers.SetValues(Key, "licenceFile", b + "licence.lic", "lastRunningTime", "2024-05-06 07:08:09");
			// as the installation (004) writes them
			Helpers.SetValues(Key + @"\logger\mailalerts", "smtpserver", "mail.local", "from", "a@x", "to", "b@x", "level", "WARNING", "login", "ml", "pass", "mp");
			// RegistryKey.SetValue stores a bool as the string "True", which the read must still
			// take as enabled.
			using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(Key + @"\logger\mailalerts")) { rk.SetValue("enabled", true); rk.SetValue("Auth", true); }

			Assert.True(SharedData.saveParametersToConfig(FormParameters(b), FormRelations(b)));

			ClientStart();
			// Clearing the credentials proves that the values checked below came from the registry
			// and not from statics left over from the save.
			SharedData.authorization_loginID = SharedData.authorization_pass = SharedData.authorization_proxy_pass = null;
			Assert.True(SharedData.readConfigFile());

			Assert.False(SharedData.parametersErrors);
			Assert.Equal("https://localhost:15199/EdiWebService/EDIservice.asmx", SharedData.authorization_EDIWebServiceURL);
			Assert.Equal("5900000000001", SharedData.authorization_loginID);
			Assert.Equal("pa:ss;żółw", SharedData.authorization_pass);
			Assert.True(SharedData.authorization_proxy_enabled);
			Assert.Equal("proxy.local:3128", SharedData.authorization_proxy_server);
			Assert.Equal("pu", SharedData.authorization_proxy_user);
			Assert.Equal("proxy secret", SharedData.authorization_proxy_pass);
			Assert.True(SharedData.scheduler_active);
			Assert.Equal("timer", SharedData.scheduler_runningMode);
			Assert.Equal(2, SharedData.scheduler_runningTimeH);
			Assert.Equal(30, SharedData.scheduler_runningTimeM);
			TimerConfig tc = SharedData.timerConfig;
			Assert.Equal(new object[] { 6, 18, 2, true, false, true, 5, 0, 45 }, new object[] { tc.hoursFrom, tc.hoursTo, tc.interval, tc.cbMinutes1, tc.cbMinutes2, tc.cbMinutes3, tc.tbMinutes1, tc.tbMinutes2, tc.tbMinutes3 });
			Assert.Equal(b, SharedData.relations_basePath);
			// Assert.Single returns the one relation id, compared here ignoring case.
			Assert.Equal("R1", Assert.Single(SharedData.listOfRelIDs), true);
			Assert.Equal(b + "OUT_ORDERS_R1", SharedData.relations["R1"]);
			// Relations come back as strings, so the blocked flag is parsed.
			Assert.True(bool.Parse((string)SharedData.relations["R1_is_blocked"]));
			Assert.Equal("2", SharedData.relations["R1_Endline"]);
			Assert.Equal("windows-1250", SharedData.relations["R1_encoding"]);
			// The form never gave R1_is_active, so the save or the read must supply it.
			Assert.Equal("true", SharedData.relations["R1_is_active"]);
			Assert.Equal(new[] { 120, 40, 7, 3, 2, 1, 4, 50 }, new[] { SharedData.statusesCount, SharedData.maxStatusesAge, SharedData.documentsDeleteAge, SharedData.GetStatusesFromDays, SharedData.fileNameFormat, SharedData.generate_stats, SharedData.DeleteAdditionaStatusesDays, SharedData.itemsVisibleCount });
			// the form gives no thread priority: the save must still reach the port and the timeout
			Assert.Equal(5020, SharedData.tcp_portNumber);
			Assert.Equal(90000, SharedData.ServiceTimeout);
			Assert.Equal(new[] { b + "a", "act", "DEBUG", b + "c", "cli", "ERROR" }, new[] { ECLogger.logger_activityPath, ECLogger.logger_activityFilePrefix, ECLogger.logger_activityLevel, ECLogger.logger_clientPath, ECLogger.logger_clientFilePrefix, ECLogger.logger_clientLevel });
			Assert.True(ECLogger.logger_mailalerts_enabled && ECLogger.logger_mailalerts_Auth);
			Assert.Equal(new[] { "mail.local", "a@x", "b@x", "WARNING", "ml", "mp" }, new[] { ECLogger.logger_mailalerts_smtpserver, ECLogger.logger_mailalerts_from,
				ECLogger.logger_mailalerts_to, ECLogger.logger_mailalerts_level, ECLogger.logger_mailalerts_login, ECLogger.logger_mailalerts_pass });
			Assert.Equal(b + "licence.lic", SharedData.licenceFile);
			// The text stored under lastRunningTime must parse into this value.
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), SharedData.lastRunningTimeWithSuccess);
			// credentials are not stored readable
			using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(Key + @"\authorization"))
				Assert.NotEqual("pa:ss;żółw", (string)rk.GetValue("pass"));
		}

		// The service side of the remoting test: its own application domain, as its own process would have.
		static void StartService()
		{
			SharedData.am_I_server = true;
			ECLogger.setDefaultValues();
			SharedData.setDefaultValues();
			SharedData.readConfigFile();
			// The port comes through domain data, and it overrides the saved 5020 after
			// readConfigFile so the service listens where the client will call.
			SharedData.tcp_portNumber = (int)AppDomain.CurrentDomain.GetData("port");
			ECMain.getECMain();
			new DelegateServer();
			// Sets the state that the client expects to read back through getStatus.
			SharedData.actualState = SharedData.stateRecvDoc;
		}

		static void ReadServiceState()
		{
			// The test's domain sees only its own statics, so the service values are copied into
			// domain data for the test to read.
			AppDomain d = AppDomain.CurrentDomain;
			d.SetData("goWorker", SharedData.goWorker);
			d.SetData("encoding", SharedData.relations["R1_encoding"]);
		}

		[Fact]
		public void PanelReachesTheServiceThroughRemoting()
		{
			string b = Helpers.NewFolder();
			ClientStart();
			Assert.True(SharedData.saveParametersToConfig(FormParameters(b), FormRelations(b)));
			int port = Helpers.FreePort(15110);
			// Set after the save so the client targets the same port that the service is given.
			SharedData.tcp_portNumber = port;
			ECMain ec = ECMain.getECMain();

			// nothing listens yet: no proxy, no answer
			Assert.Null(DelegateClient.getDelegateClient().getStatus("<STATUS_KEY>"));

			// Uses the test's setup information so the new domain loads the same assemblies, while
			// its static fields stay separate.
			AppDomain service = AppDomain.CreateDomain("service", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				service.SetData("port", port);
				// DoCallBack runs the static method inside the service domain.
				service.DoCallBack(StartService);

				// ECMain.getStatus asks this once the service controller reports Running
				Hashtable status = DelegateClient.getDelegateClient().getStatus("<STATUS_KEY>");
				Assert.NotNull(status);
				Assert.Equal(SharedData.stateRecvDoc, status["actualState"]);
				Assert.Equal(SharedData.stateTypeWorking, status["stateType"]);

				// Expected to set goWorker in the service, which is checked through
				// ReadServiceState below.
				ec.runWorkerNow();
				// the form's encoding button sends four entries per relation, no _Endline
				Hashtable enc = new Hashtable();
				enc["id0"] = "R1";
				enc["R1"] = b + "OUT_ORDERS_R1";
				enc["R1_is_blocked"] = false;
				enc["R1_encoding"] = "ISO-8859-2";
				Assert.True(ec.changeEncoding(enc));

				service.DoCallBack(ReadServiceState);
				Assert.True((bool)service.GetData("goWorker"));
				Assert.Equal("ISO-8859-2", service.GetData("encoding"));
			}
			finally
			{
				// Unloading ends the service domain even when an assertion fails.
				AppDomain.Unload(service);
			}
		}

		static string[] Lines(string file)
		{
			// FileShare.ReadWrite lets the file be read while another handle may still have it
			// open.
			using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (StreamReader r = new StreamReader(fs))
				return r.ReadToEnd().Split('\n');
		}

		[Fact]
		public void LoggerWritesRotatesAndDeletesOldFiles()
		{
			string e = Helpers.NewFolder() + "e";
			SharedData.am_I_server = true;
			ECLogger.setDefaultValues();
			ECLogger.logger_errorsPath = e;
			ECLogger.logger_errorsLevel = "INFO";
			// With a limit of 1 KB, twelve entries of over a hundred characters each pass the
			// limit, so the log must move on to a file named with today's date.
			ECLogger.maxLogLength = 1;
			// Two days old, this is the newest of the kept files, so logging continues in it.
			string recent = "error-" + DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") + "-10-00.log";
			// The errors folder and its service subfolder are prepared alike, and both are checked
			// for the same result.
			foreach (string d in new[] { e, e + "/service" })
			{
				Directory.CreateDirectory(d);
				File.WriteAllText(d + "/error-2000-01-01-10-00.log", "old\n");
				File.WriteAllText(d + "/" + recent, "recent\n");
				// older files that are kept: the log goes on in the newest, in whatever order the folder lists them
				for (int days = 3; days < 7; days++)
					File.WriteAllText(d + "/error-" + DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd") + "-10-00.log", "older\n");
			}

			// A null result means the log file opened.
			Assert.Null(ECLogger.openErrorsLogFile());
			try
			{
				for (int i = 0; i < 12; i++)
					ECLogger.logErrors("ERROR", "Test" + i, "ECLogger.Error.log.SharedData20", new string('x', 100));
				// DEBUG is below the INFO level set above, so this line must not appear.
				ECLogger.logErrors("DEBUG", "Test", "ECLogger.Error.log.SharedData20", "below the level");
			}
			finally
			{
				ECLogger.closeErrorsLogFile();
			}

			foreach (string d in new[] { e, e + "/service" })
			{
				string[] first = Lines(d + "/" + recent);
				Assert.Equal("recent", first[0]);
				Assert.EndsWith(";INFO;ECLogger.openErrorsLogFile;Errors log opened.", first[2]);
				Assert.EndsWith(";ERROR;Test0;Cannot save to the registry: " + new string('x', 100), first[4]);
				// past 1 KB the log goes on in a new file, and files older than maxLogLife are deleted
				Assert.False(File.Exists(d + "/error-2000-01-01-10-00.log"));
				string[] files = Directory.GetFiles(d, "error-" + DateTime.Now.ToString("yyyy-MM-dd") + "-*.log");
				Assert.Single(files);
				string all = string.Join("\n", Lines(files[0]));
				Assert.Contains(";ERROR;Test11;Cannot save to the registry:", all);
				Assert.Contains(";INFO;ECLogger.closeErrorsLogFile;Errors log closed.", all);
				Assert.DoesNotContain("below the level", all);
			}
		}

		[Fact]
		public void ErrorsAreMailedOnlyWhenAlertsAreEnabled()
		{
			int port = Helpers.FreePort(15125);
			using (Helpers.Sink sink = Helpers.StartSmtpSink(port))
			{
				SharedData.am_I_server = true;
				ECLogger.setDefaultValues();
				ECLogger.logger_errorsPath = Helpers.NewFolder() + "e";
				Assert.Null(ECLogger.openErrorsLogFile());
				try
				{
					// Alerts are still off, so this error must only be logged and not mailed.
					ECLogger.logErrors("ERROR", "Before", "ECLogger.Error.log.SharedData20", "alerts off");
					ECLogger.logger_mailalerts_enabled = true;
					ECLogger.logger_mailalerts_smtpserver = "localhost:" + port;
					ECLogger.logger_mailalerts_from = "connector@localhost";
					ECLogger.logger_mailalerts_to = "admin@localhost";
					// WARNING is expected to fall below the default alert level, so it goes
					// unmailed.
					ECLogger.logErrors("WARNING", "Below", "ECLogger.Error.log.SharedData20", "under the alert level");
					ECLogger.logErrors("ERROR", "After", "ECLogger.Error.log.SharedData20", "alerts on");
					// Waits up to 40000 ms for the sink to receive the mail, and shows the sink's
					// output if the wait fails.
					Assert.True(sink.WaitFor("alerts on", 40000), sink.Output);
				}
				finally
				{
					// Reset in finally so that later tests sharing the static logger send no mail.
					ECLogger.logger_mailalerts_enabled = false;
					ECLogger.closeErrorsLogFile();
				}
				Assert.Contains("Subject: MELRENEX Connector: Error notifications.", sink.Output);
				// The mail lists each error as an HTML table row of level, source and message.
				Assert.Contains("<td>ERROR</td><td>After</td><td>Cannot save to the registry: alerts on</td>", sink.Output);
				Assert.DoesNotContain("alerts off", sink.Output);
				Assert.DoesNotContain("under the alert level", sink.Output);
			}
		}
	}
}
