using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using FenriRen;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	// The control panel's main window and its small windows, through their own handlers (the windows are not shown; the
	// status thread sets the panel's labels on the panel's thread), against the service run by the service control stand-in.
	public class PanelTests : IDisposable
	{
		const string Key = @"SOFTWARE\DalneRix\MELRENEXConnector2";
		ECAppMain panel;
		ServiceController sc;
		Process edi;
		string basePath, ediData;
		CustomResources rm = new CustomResources();

		public void Dispose()
		{
			if (panel != null)
			{
				if (panel.updateControl != null) panel.updateControl.Abort();
				if (panel.ec != null) panel.ec.stopClient();
				panel.exitflag = true;
				panel.Dispose();
			}
			if (sc != null && sc.Status != ServiceControllerStatus.Stopped) sc.Stop();
			if (edi != null && !edi.HasExited) edi.Kill();
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
		}

		// Saves the connector's settings the panel's way, with the service registered as the setup registers it; a
		// scheduler mode of null means runs by hand only.
		void Settings(string url, string mode, int hours, int minutes)
		{
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
			string d = Helpers.NewFolder();
			basePath = d + "base";
			SharedData.setDefaultValues();
			Hashtable t = new Hashtable();
			t["authorization_state_ErrorCOnfig_repair"] = false; t["authorization_save"] = true; t["authorization_proxy_enabled"] = false;
			t["authorization_EDIWebServiceURL"] = url; t["authorization_loginID"] = "demo"; t["authorization_pass"] = "demo123";
			t["scheduler_active"] = mode != null; t["scheduler_runningMode"] = mode; t["scheduler_runningTimeH"] = (decimal)hours; t["scheduler_runningTimeM"] = (decimal)minutes;
			t["scheduler_Timer_config"] = new TimerConfig(); t["relations_basePath"] = basePath;
			t["ECLogger.logsBuffering"] = false; t["ECLogger.maxLogLength"] = 500m; t["ECLogger.maxLogLife"] = 21m;
			foreach (string log in new string[] { "activity", "errors", "client" })
			{
				t["ECLogger.logger_" + log + "Path"] = d + log; t["ECLogger.logger_" + log + "FilePrefix"] = log; t["ECLogger.logger_" + log + "Level"] = "WARNING";
			}
			t["statusesCount"] = 100m; t["maxStatusesAge"] = 30m; t["documentsDeleteAge"] = 0m; t["StatusesRefresh"] = 1m; t["fileNameFormat"] = "0";
			t["GenerateStats"] = "0"; t["DeleteStatsAfter"] = 0; t["itemsVisibleCount"] = 100m;
			t["tcp_portNumber"] = (decimal)Helpers.FreePort(14700); t["serviceTimeout"] = 60000m;
			Assert.True(SharedData.saveParametersToConfig(t, new Hashtable()));
			Helpers.SetValues(Key + @"\Languages", "Language", "en-gb");
			Helpers.SetValues(@"SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService", "ImagePath", Path.Combine(Helpers.TestBin, "MELRENEXConnectorService.exe"));
		}

		// The EDI service stand-in on a free port, on a copy of its data; gives its URL.
		string StartEdi()
		{
			ediData = Helpers.CopyOfEdiServiceData();
			return Helpers.StartEdiService(15700, ediData, out edi);
		}

		void StartPanel()
		{
			sc = new ServiceController();
			panel = Helpers.StartPanel(sc);
		}

		T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		static void Click(object form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		// The tray shows the resource's icon (the placeholders differ in colour).
		bool TrayShows(string icon)
		{
			return panel.MELRENEXNotifyIcon.Icon.ToBitmap().GetPixel(16, 16) == ((Icon)rm.GetObject(icon)).ToBitmap().GetPixel(16, 16);
		}

		// Answers, in order, the modal windows that a handler opens (message boxes, file dialogs, dialogs) by clicking
		// the button with the answer's text; "file|button" first types the file name. Keeps each window's title and
		// text box contents.
		sealed class Answers : IDisposable
		{
			readonly Queue<string> answers;
			readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			Form last;
			public readonly List<string> Seen = new List<string>();

			public Answers(params string[] answers)
			{
				// Mono posts Application.Exit's quit to the first window thread; an earlier test's quit would end the
				// next modal loop there at once
				Application.DoEvents();
				this.answers = new Queue<string>(answers);
				timer.Interval = 200;
				timer.Tick += Tick;
				timer.Start();
			}

			void Tick(object sender, EventArgs e)
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
					if (f.Modal && f.Visible && f != last && answers.Count > 0)
					{
						last = f;
						string[] a = answers.Dequeue().Split('|');
						string seen = f.Text;
						foreach (Control c in new ArrayList(f.Controls))
						{
							if (c is TextBox) seen += "\n" + c.Text;
							if (a.Length > 1 && c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = a[0];
						}
						Seen.Add(seen);
						foreach (Control c in new ArrayList(f.Controls))
							if (c is Button && c.Text == a[a.Length - 1]) { ((Button)c).PerformClick(); break; }
						return;
					}
			}

			public void Dispose() { timer.Dispose(); }
		}

		// The panel's start: ECAppMain, built as Main builds it, starts the installed service through the service
		// control manager, and its status thread shows the state that the service reports over remoting.
		[Fact]
		public void PanelStartShowsTheLiveStateOfTheService()
		{
			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			StartPanel();
			Assert.True(Helpers.WaitFor(() => Find<Label>(panel, "labelActualState").Text == "Waiting for task"));
			Assert.NotNull(panel.MELRENEXNotifyIcon.Icon);
		}

		// Job 1: Stop pauses the service and Start continues it; the state label and the tray icon follow, the icon
		// blinking while the service waits for its task.
		[Fact]
		public void StartAndStopButtonsDriveTheServiceAndTheStateAndTrayIconFollow()
		{
			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			StartPanel();
			Label state = Find<Label>(panel, "labelActualState");
			Assert.True(Helpers.WaitFor(() => state.Text == "Waiting for task"));
			Assert.True(Helpers.WaitFor(() => TrayShows("$this.Icon2"), 5));
			Assert.True(Helpers.WaitFor(() => TrayShows("$this.Icon"), 5));

			Click(panel, "buttonStop_Click");
			sc.Refresh();
			Assert.Equal(ServiceControllerStatus.Paused, sc.Status);
			Assert.True(Helpers.WaitFor(() => state.Text == "Suspended" && TrayShows("$this.IconStopped"), 10));
			Assert.True(Find<Button>(panel, "buttonStart").Enabled);
			Assert.False(Find<Button>(panel, "buttonStop").Enabled);

			Click(panel, "buttonStart_Click");
			sc.Refresh();
			Assert.Equal(ServiceControllerStatus.Running, sc.Status);
			Assert.True(Helpers.WaitFor(() => state.Text == "Waiting for task", 10));
			Assert.False(Find<Button>(panel, "buttonStart").Enabled);
		}

		// Job 2: "Send and receive" on the panel and "Send and receive all" in the documents window's menu each make
		// the service run a pass at once: the first reads the relations, the second sends the file put out meanwhile.
		[Fact]
		public void SendAndReceiveNowFromThePanelAndTheDocumentsMenuRunsAPass()
		{
			Settings(StartEdi(), null, 0, 0);
			StartPanel();
			Label state = Find<Label>(panel, "labelActualState"), lastRun = Find<Label>(panel, "labelInfoLastRunningTime");
			Assert.True(Helpers.WaitFor(() => state.Text == "Waiting for task"));
			Assert.Equal("", lastRun.Text);

			Click(panel, "buttonRun_Click");
			Assert.True(Helpers.WaitFor(() => lastRun.Text != "" && state.Text == "Waiting for task", 30));
			Assert.True(File.Exists(Path.Combine(basePath, "rel.xml")));

			string order = Path.Combine(basePath, "OUT_ORDERS_1001", "order.xml");
			File.WriteAllText(order, "<?xml version=\"1.0\"?><Order><OrderNumber>Z/8</OrderNumber></Order>");
			DataForm documents = (DataForm)typeof(ECAppMain).GetField("df", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
			Click(documents, "menuItemRunAll_Click");
			Assert.True(Helpers.WaitFor(() => !File.Exists(order) && state.Text == "Waiting for task", 30));
			Assert.Single(Directory.GetFiles(Path.Combine(ediData, "demo", "sent")));
		}

		// Job 3: every second the panel shows the state, the mode and its schedule in words, the last, last successful
		// and next run; the schedule's $...$ tokens of each mode are replaced by resource texts.
		[Fact]
		public void LiveStatusShowsModeScheduleAndRunTimes()
		{
			Settings(StartEdi(), "interval", 1, 30);
			StartPanel();
			Label state = Find<Label>(panel, "labelActualState"), mode = Find<Label>(panel, "labelInfoMode"), schedule = Find<Label>(panel, "labelInfoParams");
			Label last = Find<Label>(panel, "labelInfoLastRunningTime"), success = Find<Label>(panel, "labelInfoLastRunningTimeWithSuccess");
			Label next = Find<Label>(panel, "labelInfoNextRunningTime"), now = Find<Label>(panel, "labelInfoCurrentTime");
			// the first run of an interval schedule is at once
			Assert.True(Helpers.WaitFor(() => state.Text == "Waiting for task" && last.Text != "" && next.Text != ""));
			Assert.Equal("Automatic", mode.Text);
			Assert.Equal("every 01 hour(s) 30 min.", schedule.Text);
			Assert.Equal(last.Text, success.Text);
			// the next run counts from the start of the run, which the label shows to the minute
			Assert.InRange((DateTime.Parse(next.Text) - DateTime.Parse(last.Text)).TotalMinutes, 89, 90);
			string time = now.Text;
			Assert.True(Helpers.WaitFor(() => now.Text != time, 3));

			SharedData.scheduler_runningMode = "timer";
			Assert.True(Helpers.WaitFor(() => mode.Text == "Timer" && schedule.Text == "details in the configuration ", 3));
			SharedData.scheduler_runningMode = null;
			Assert.True(Helpers.WaitFor(() => mode.Text == "Automatic" && schedule.Text == "not specified", 3));
			SharedData.scheduler_active = false;
			Assert.True(Helpers.WaitFor(() => mode.Text == "Manual" && schedule.Text == "", 3));
		}

		// Job 8: About shows the product, its version and build, on top.
		[Fact]
		public void AboutShowsProductVersionAndBuild()
		{
			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			StartPanel();
			Click(panel, "buttonAbout_Click");
			AboutForm about = null;
			foreach (Form f in Application.OpenForms) if (f is AboutForm) about = (AboutForm)f;
			try
			{
				Assert.True(about.TopMost);
				Assert.Equal(SharedData.appName, Find<Label>(about, "labelProduct").Text);
				Assert.Equal("Version " + SharedData.version + ", build " + SharedData.build, Find<Label>(about, "labelVersion").Text);
			}
			finally
			{
				about.Close();
			}
		}

		// Job 9: Exit asks first; No keeps the panel; Yes and then Yes to the second question stops the service and
		// closes the panel, its status thread and its tray icon.
		[Fact]
		public void ExitAsksThenStopsTheServiceAndClosesThePanel()
		{
			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			StartPanel();
			Assert.True(Helpers.WaitFor(() => Find<Label>(panel, "labelActualState").Text == "Waiting for task"));
			using (new Answers("No"))
				Click(panel, "buttonClose_Click");
			Assert.False(panel.IsDisposed);
			Assert.True(panel.MELRENEXNotifyIcon.Visible);

			using (new Answers("Yes", "Yes"))
				Click(panel, "buttonClose_Click");
			// Application.Exit leaves a quit for this thread's next message loop
			Application.DoEvents();
			sc.Refresh();
			Assert.Equal(ServiceControllerStatus.Stopped, sc.Status);
			Assert.True(panel.IsDisposed);
			Assert.Null(panel.MELRENEXNotifyIcon);
			Assert.True(panel.updateControl.Join(5000));
		}

		// The start-up errors: a service that is not installed gives its one message; settings that fail the check (here
		// no EDI address) give the error dialog with the reason, and Close there ends the start. Either way the panel is gone.
		[Fact]
		public void StartUpErrorsAreShownAndThePanelCloses()
		{
			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService");
			int failed = 0;
			using (Answers answers = new Answers("OK"))
			{
				panel = new ECAppMain(ref failed);
				Application.DoEvents();
				Assert.Equal(new string[] { "MELRENEX Connector 2 - start-up error" }, answers.Seen);
			}
			Assert.True(panel.IsDisposed);

			Settings("https://localhost:1/EdiWebService/EDIservice.asmx", null, 0, 0);
			using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(Key + @"\authorization", true)) rk.DeleteValue("EDIWebServiceURL");
			using (Answers answers = new Answers("Close"))
			{
				panel = new ECAppMain(ref failed);
				Application.DoEvents();
				Assert.Single(answers.Seen);
				Assert.StartsWith(rm.GetString("ErrorParametersDialog.Text") + "\n", answers.Seen[0]);
				Assert.Contains(new CustomResourcesLib().GetString("util.checkConfigParams.websw"), answers.Seen[0]);
			}
			Assert.Equal(1, failed);
			Assert.True(panel.IsDisposed);
		}

		// Job 10, the registration window opened directly (start-up opens it only on a "licence:" result, which the
		// licence reader never gives): the request key is made of the four fields and this machine's hash, only with an
		// e-mail address, and saved to the chosen file; a licence file is chosen and checked through readLicence.
		[Fact]
		public void RegistrationMakesAndSavesTheRequestKeyAndChecksALicenceFile()
		{
			string d = Helpers.NewFolder();
			RegistrationForm registration = new RegistrationForm("missing file", null, rm);
			try
			{
				Assert.Equal(rm.GetString("RegistrationForm.labelInfo_1.Text"), Find<Label>(registration, "labelInfo").Text);
				Click(registration, "buttonNewLicence_Click");
				Find<TextBox>(registration, "textBoxCompanyName").Text = "Example Ltd";
				Find<TextBox>(registration, "textBoxILN").Text = "5901234123457";
				Find<TextBox>(registration, "textBoxPhone").Text = "+48 22 000 00 00";
				Find<TextBox>(registration, "textBoxEmail").Text = "office.example.com";
				TextBox key = Find<TextBox>(registration, "textBoxHash");
				using (Answers answers = new Answers("OK"))
				{
					Click(registration, "buttonGenerate_Click");
					Assert.Equal(new string[] { rm.GetString("RegistrationForm.MessageBox.Error") }, answers.Seen);
				}
				Assert.Equal("", key.Text);

				Find<TextBox>(registration, "textBoxEmail").Text = "office@example.com";
				Click(registration, "buttonGenerate_Click");
				Assert.Equal("Example Ltd:::5901234123457:::+48 22 000 00 00:::office@example.com:::" + crypto.createHash(),
					crypto.decode(crypto.decodeLicenceString(key.Text)));
				using (new Answers(d + "request.dat|Save"))
					Click(registration, "buttonSaveToFile_Click");
				Assert.Equal(key.Text, File.ReadAllText(d + "request.dat"));

				File.WriteAllText(d + "licence.melrenex", "licence");
				Click(registration, "buttonLoadLicence_Click");
				using (new Answers(d + "licence.melrenex|Open"))
					Click(registration, "buttonSearchNewLicence_Click");
				Assert.Equal(d + "licence.melrenex", Find<TextBox>(registration, "textBoxNewLicence").Text);
				Click(registration, "buttonNLcheck_Click");
				Assert.Equal(d + "licence.melrenex", SharedData.licenceFile);
				Assert.Equal(rm.GetString("RegistrationForm.labelErr1.Text"), Find<Label>(registration, "labelErr").Text);
				Assert.True(Find<Button>(registration, "buttonNLaccept").Enabled);
			}
			finally
			{
				registration.Dispose();
			}
		}
	}
}
