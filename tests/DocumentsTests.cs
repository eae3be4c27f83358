using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using FenriRen;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	// The Documents window (DataForm) that the panel makes, on the lists that the running service's passes write
	// against the EDI service stand-in: 25 orders sent (20 stay in the list, the oldest 5 go to its archive) and
	// 25 invoices received. The tests drive the window's own handlers; the window shows 10 documents a page.
	public class DocumentsTests : IClassFixture<DocumentsTests.Panel>
	{
		const string Key = @"SOFTWARE\DalneRix\MELRENEXConnector2";
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		const int Documents = 25;
		readonly Panel p;
		readonly DataForm df;
		readonly CustomResources rm = new CustomResources();

		// The stand-in, the settings saved the panel's way, the panel with the service it starts, and two passes.
		public class Panel : IDisposable
		{
			public ECAppMain App;
			public DataForm Form;
			public ServiceController Service;
			public Process Stub;
			public string Data, Base, Logs;

			public Panel()
			{
				try { Start(); }
				catch { Dispose(); throw; }
			}

			void Start()
			{
				// the stand-in's accounts, and an inbox that the invoices below fill
				Data = Helpers.NewFolder();
				Directory.CreateDirectory(Data + "demo/inbox/1002");
				File.Copy(Path.Combine(Helpers.TestBin, "EdiServiceData", "accounts.xml"), Data + "accounts.xml");
				string url = Helpers.StartEdiService(15800, Data, out Stub);

				Base = Helpers.NewFolder() + "base";
				Logs = Base + "-logs";
				Directory.CreateDirectory(Logs);
				SharedData.setDefaultValues();
				SharedData.am_I_server = true;
				Hashtable t = new Hashtable();
				t["authorization_state_ErrorCOnfig_repair"] = false; t["authorization_save"] = true; t["authorization_proxy_enabled"] = false;
				t["authorization_EDIWebServiceURL"] = url;
				t["authorization_loginID"] = "demo"; t["authorization_pass"] = "demo123";
				t["scheduler_active"] = false; t["scheduler_Timer_config"] = SharedData.timerConfig; t["relations_basePath"] = Base;
				t["ECLogger.logsBuffering"] = false; t["ECLogger.maxLogLength"] = 500m; t["ECLogger.maxLogLife"] = 21m;
				foreach (string log in new string[] { "activity", "errors", "client" })
				{
					t["ECLogger.logger_" + log + "Path"] = Logs; t["ECLogger.logger_" + log + "FilePrefix"] = log; t["ECLogger.logger_" + log + "Level"] = "DEBUG";
				}
				t["statusesCount"] = 20m; t["maxStatusesAge"] = 30m; t["documentsDeleteAge"] = 0m; t["StatusesRefresh"] = 1m; t["fileNameFormat"] = "0";
				t["GenerateStats"] = "0"; t["DeleteStatsAfter"] = 0; t["itemsVisibleCount"] = 10m;
				t["tcp_portNumber"] = (decimal)Helpers.FreePort(14800); t["serviceTimeout"] = 60000m;
				Assert.True(SharedData.saveParametersToConfig(t, new Hashtable()));
				Helpers.SetValues(@"SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService", "ImagePath", Path.Combine(Helpers.TestBin, "MELRENEXConnectorService.exe"));
				Helpers.SetValues(Key + @"\Languages", "Language", "en-gb");
				Registry.LocalMachine.DeleteSubKeyTree(Key + @"\TMPValues", false);

				// orders and invoices whose numbers and dates are in different orders
				Directory.CreateDirectory(Base + "/OUT_ORDERS_1001");
				for (int i = 0; i < Documents; i++)
				{
					File.WriteAllText(Base + "/OUT_ORDERS_1001/order" + i + ".xml", "<Order><OrderNumber>ZAM/" + i.ToString("000")
						+ "</OrderNumber><OrderDate>2026-05-" + (1 + i * 7 % Documents).ToString("00") + "</OrderDate></Order>");
					File.WriteAllText(Data + "demo/inbox/1002/invoice" + i + ".xml", "<Invoice><InvoiceNumber>FV/" + i.ToString("000")
						+ "</InvoiceNumber><InvoiceDate>2026-06-" + (1 + i * 3 % Documents).ToString("00") + "</InvoiceDate></Invoice>");
				}

				Service = new ServiceController();
				App = Helpers.StartPanel(Service);
				Form = (DataForm)typeof(ECAppMain).GetField("df", Private).GetValue(App);
				Label state = (Label)App.Controls.Find("labelActualState", true)[0];
				Helpers.WaitFor(() => state.Text == "Waiting for task", 60, 500);
				Assert.Equal("Waiting for task", state.Text);
				// the panel's status thread has done its part: the documents window alone works on the controls now
				App.updateControl.Abort();
				Pass(() => Directory.GetFiles(Base + "/OUT_ORDERS_1001").Length == 0 && Count(Base + "/IN_INVOIC_1002.xml", "<document-info>") == Documents);
				Pass(() => Directory.GetFiles(Base + "/archiwum", "OUT_ORDERS_1001_*").Length == 1);
			}

			// Asks the service for a pass, as the panel's "Send and receive now" does, and waits until it is done.
			public void Pass(Func<bool> done)
			{
				App.ec.runWorkerNow();
				Until(done, 120);
			}

			public void Dispose()
			{
				try
				{
					if (App != null)
					{
						App.updateControl.Abort();
						Form.Dispose();
						if (Service.Status != ServiceControllerStatus.Stopped) Service.Stop();
						App.ec.stopClient();
						App.exitflag = true;
						App.Dispose();
					}
				}
				finally
				{
					if (Stub != null && !Stub.HasExited) Stub.Kill();
					Registry.LocalMachine.DeleteSubKeyTree(Key, false);
				}
			}
		}

		public DocumentsTests(Panel panel)
		{
			p = panel;
			df = p.Form;
			Application.DoEvents(); // an earlier test's quit, as in PanelTests.Answers
			df.Show();
			df.fillRelationsList();
		}

		static int Count(string file, string text)
		{
			return File.Exists(file) ? File.ReadAllText(file).Split(new string[] { text }, StringSplitOptions.None).Length - 1 : -1;
		}

		// Pumps the window's messages (the log thread changes the controls through them) until `done`.
		static void Until(Func<bool> done, int seconds)
		{
			Assert.True(Helpers.WaitFor(done, seconds, 100));
		}

		T Get<T>(string field)
		{
			return (T)typeof(DataForm).GetField(field, Private).GetValue(df);
		}

		// Runs a handler of the window and waits for the list it fills. A message box that it shows is closed and its
		// text given back; a file dialog that it opens is answered with `files` (names in its initial folder).
		string Call(string handler, string files = null)
		{
			string message = null;
			OpenFileDialog dialog = Get<OpenFileDialog>("openFileDialog");
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 200;
			answer.Tick += delegate
			{
				ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog);
				if (files != null && name.Visible)
				{
					name.Text = files;
					((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
				}
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
					{
						message = (string)f.GetType().GetField("msgbox_text", Private).GetValue(f);
						f.DialogResult = DialogResult.OK;
						break;
					}
			};
			answer.Start();
			typeof(DataForm).GetMethod(handler, Private).Invoke(df, new object[] { df, EventArgs.Empty });
			answer.Dispose();
			Thread fill = Get<Thread>("docThread");
			if (fill != null) fill.Join();
			return message;
		}

		ListViewItem Relation(string direction)
		{
			foreach (ListViewItem r in Get<ListView>("listViewRelations").Items)
				r.Selected = r.SubItems[2].Text == direction;
			foreach (ListViewItem r in Get<ListView>("listViewRelations").Items)
				if (r.Selected) return r;
			return null;
		}

		static string[] Column(ListView list, int column)
		{
			string[] values = new string[list.Items.Count];
			for (int i = 0; i < values.Length; i++) values[i] = list.Items[i].SubItems[column].Text;
			return values;
		}

		string OutList { get { return p.Base + @"\OUT_ORDERS_1001.xml"; } }
		string InList { get { return p.Base + @"\IN_INVOIC_1002.xml"; } }

		[Fact]
		public void DocumentsWindowShowsTheRelationsAndTheirLists()
		{
			Assert.Equal(2, Get<ListView>("listViewRelations").Items.Count);
			Assert.Equal(p.Base + @"\OUT_ORDERS_1001", Relation("OUT").SubItems[8].Text);
			Call("listViewRelations_DoubleClick");
			ListView sent = Get<ListView>("listViewDocsOUT");
			string[,] entries = XMLProcessing.getOutEntries(OutList, null, null);
			Assert.Equal(20, entries.GetLength(0));
			Assert.Equal(rm.GetString("DataForm.labelInfo2Display").Replace("$list$", "20"), Get<Label>("labelInfo2").Text);
			Assert.Equal(10, sent.Items.Count);
			System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
			for (int i = 0; i < entries.GetLength(0); i++) ids.Add(entries[i, 12]);
			foreach (string id in Column(sent, 13))
				Assert.Contains(id, ids);

			// the folder view: what waits in the relation's folder
			File.WriteAllText(p.Base + "/OUT_ORDERS_1001/waiting.xml", "<Order/>");
			try
			{
				Call("buttonChangeList_Click");
				Assert.Equal(new[] { "waiting.xml" }, Column(Get<ListView>("listViewFolderView"), 0));
				Call("buttonChangeList_Click");
			}
			finally { File.Delete(p.Base + "/OUT_ORDERS_1001/waiting.xml"); }

			Relation("IN");
			Call("listViewRelations_DoubleClick");
			ListView received = Get<ListView>("listViewDocsIN");
			Assert.Equal(rm.GetString("DataForm.labelInfo2Display").Replace("$list$", Documents.ToString()), Get<Label>("labelInfo2").Text);
			Assert.Equal(10, received.Items.Count);
			Assert.Equal(rm.GetString("DataForm.statusDocNew"), received.Items[0].SubItems[7].Text);
			Assert.True(File.Exists(p.Base + "/IN_INVOIC_1002/" + received.Items[0].SubItems[11].Text));
		}

		[Fact]
		public void FindAndArchiveSearchShowTheMatchingDocuments()
		{
			Relation("OUT");
			Call("listViewRelations_DoubleClick");
			ListView sent = Get<ListView>("listViewDocsOUT");
			string[,] entries = XMLProcessing.getOutEntries(OutList, null, null);
			Call("buttonFilter_Click");
			Get<CheckBox>("checkBoxFilterDocNr").Checked = true;
			Get<TextBox>("textBoxFilterDocNr").Text = entries[3, 5];
			Call("buttonFilterGo_Click");
			Assert.Equal(new[] { entries[3, 5] }, Column(sent, 5));
			Get<CheckBox>("checkBoxFilterDocDate").Checked = true;
			Get<DateTimePicker>("dateTimePickerFilterDocDate").Value = DateTime.Parse(entries[4, 6], CultureInfo.InvariantCulture);
			Call("buttonFilterGo_Click");
			Assert.Equal(new[] { entries[4, 5] }, Column(sent, 5));

			// the archive: the documents of the list's archive whose date lies in the range
			string[,] archived = XMLProcessing.getOutEntriesFromArchive(OutList, false, false, false, null, null, null, null, null);
			string[] dates = new string[archived.GetLength(0)];
			for (int i = 0; i < dates.Length; i++) dates[i] = archived[i, 6];
			Array.Sort(dates);
			System.Collections.Generic.List<string> inRange = new System.Collections.Generic.List<string>();
			for (int i = 0; i < dates.Length; i++)
				if (String.CompareOrdinal(archived[i, 6], dates[1]) >= 0 && String.CompareOrdinal(archived[i, 6], dates[3]) <= 0) inRange.Add(archived[i, 5]);
			Call("menuItemArchive_Click");
			try
			{
				Call("buttonFilter_Click");
				Get<CheckBox>("checkBoxArchDocDate").Checked = true;
				Get<DateTimePicker>("dateTimePickerArchDocDateFrom").Value = DateTime.Parse(dates[1], CultureInfo.InvariantCulture);
				Get<DateTimePicker>("dateTimePickerArchDocDateTo").Value = DateTime.Parse(dates[3], CultureInfo.InvariantCulture);
				Call("buttonArchFilterGo_Click");
				string[] found = Column(sent, 5);
				Array.Sort(found);
				inRange.Sort();
				Assert.Equal(inRange.ToArray(), found);
				Get<CheckBox>("checkBoxArchDocDate").Checked = false;
				Get<CheckBox>("checkBoxArchDocNr").Checked = true;
				Get<TextBox>("textBoxArchDocNr").Text = archived[0, 5];
				Call("buttonArchFilterGo_Click");
				Assert.Contains(archived[0, 5], Column(sent, 5));
				Assert.All(Column(sent, 5), n => Assert.Equal(archived[0, 5], n));
			}
			finally
			{
				Get<CheckBox>("checkBoxArchDocNr").Checked = false;
				Call("menuItemArchive_Click");
			}
		}

		// Mono here opens no document (its runtime does not hand a file to xdg-open), so the handler reports the file
		// it tried to open: the one that the row names.
		[Fact]
		public void DoubleClickOpensTheDocumentTheRowNames()
		{
			Relation("OUT");
			Call("listViewRelations_DoubleClick");
			ListView sent = Get<ListView>("listViewDocsOUT");
			sent.Items[0].Selected = true;
			string id = sent.Items[0].SubItems[13].Text;
			Assert.True(File.Exists(Path.Combine(p.Base, "OUT_ORDERS_1001", "archiwum", id.Substring(0, 7), id)));
			string cannotOpen = rm.GetString("DataForm.messageBoxDesc4").Replace("$filename$", p.Base + @"\OUT_ORDERS_1001\archiwum\\" + id.Substring(0, 7) + @"\" + id);
			Assert.StartsWith(cannotOpen.Substring(0, cannotOpen.IndexOf("$exception$")), Call("listViewDocsOUT_DoubleClick"));

			Relation("IN");
			Call("listViewRelations_DoubleClick");
			ListView received = Get<ListView>("listViewDocsIN");
			received.Items[0].Selected = true;
			string name = received.Items[0].SubItems[11].Text;
			cannotOpen = rm.GetString("DataForm.messageBoxDesc6").Replace("$filename$", p.Base + @"\IN_INVOIC_1002\\" + name);
			Assert.StartsWith(cannotOpen.Substring(0, cannotOpen.IndexOf("$exception$")), Call("listViewDocsIN_DoubleClick"));
		}

		// Each entry of the sort combo sorts by the list's column that it names, one way and the other.
		[Fact]
		public void EachSortEntrySortsByTheColumnItNames()
		{
			// the list columns that the entries name, the XMLProcessing columns shown in them, and where the tracking id is
			Sorted("OUT", "listViewDocsOUT", new[] { 6, 12, 7, 5, 9 }, new[] { 6, 11, 7, 5, 13 }, XMLProcessing.getOutEntries(OutList, null, null), 12, 13);
			Sorted("IN", "listViewDocsIN", new[] { 6, 8, 5, 11 }, new[] { 6, 8, 5, 11 }, XMLProcessing.getInEntries(InList, null, null), 10, 10);
		}

		void Sorted(string direction, string listName, int[] columns, int[] fields, string[,] entries, int idField, int idColumn)
		{
			Relation(direction);
			Call("listViewRelations_DoubleClick");
			ListView list = Get<ListView>(listName);
			ComboBox sort = Get<ComboBox>("comboBoxSort");
			Assert.Equal(columns.Length, sort.Items.Count);
			for (int e = 0; e < columns.Length; e++)
			{
				Assert.EndsWith(list.Columns[columns[e]].Text, sort.Items[e].ToString(), StringComparison.OrdinalIgnoreCase);
				sort.SelectedIndex = e;
				Call("comboBoxSort_SelectionChangeCommitted");
				for (int way = 0; way < 2; way++)
				{
					// the documents of the page, in the list's order, with the value of the sorted column
					string[] shown = new string[list.Items.Count], all = new string[entries.GetLength(0)];
					for (int i = 0; i < all.Length; i++)
					{
						all[i] = entries[i, fields[e]];
						for (int r = 0; r < shown.Length; r++)
							if (list.Items[r].SubItems[idColumn].Text == entries[i, idField]) shown[r] = entries[i, fields[e]];
					}
					int order = Get<Label>("labelSort2").Text == rm.GetString("DataForm.labelSort2Descending.Text") ? -1 : 1;
					Array.Sort(all, (a, b) => order * String.Compare(a, b, true, CultureInfo.CurrentCulture));
					Assert.Equal(all[0], shown[0]);
					for (int r = 1; r < shown.Length; r++)
						Assert.True(order * String.Compare(shown[r - 1], shown[r], true, CultureInfo.CurrentCulture) <= 0, sort.Items[e] + ": " + shown[r - 1] + " before " + shown[r]);
					Call("buttonSortType_Click");
				}
			}
		}

		// The pages of "documents visible" (10) cover the list once, the last one shorter.
		[Fact]
		public void PagesSplitTheListByDocumentsVisible()
		{
			Relation("IN");
			Call("listViewRelations_DoubleClick");
			ListView received = Get<ListView>("listViewDocsIN");
			ComboBox pages = Get<ComboBox>("comboBoxGroup");
			Assert.Equal(new object[] { "1-10", "11-20", "21-25" }, new ArrayList(pages.Items).ToArray());
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			for (int page = 0; page < 3; page++)
			{
				pages.SelectedIndex = page;
				Call("comboBoxGroup_SelectionChangeCommitted");
				Assert.Equal(page < 2 ? 10 : 5, received.Items.Count);
				seen.AddRange(Column(received, 10));
			}
			string[,] entries = XMLProcessing.getInEntries(InList, null, null);
			System.Collections.Generic.List<string> all = new System.Collections.Generic.List<string>();
			for (int i = 0; i < entries.GetLength(0); i++) all.Add(entries[i, 10]);
			all.Sort();
			seen.Sort();
			Assert.Equal(all, seen);
		}

		[Fact]
		public void AddFilesCopiesIntoTheOutFolderAndTheNextPassSendsThem()
		{
			string from = Helpers.NewFolder();
			File.WriteAllText(from + "a.xml", "<Order><OrderNumber>ADD/1</OrderNumber><OrderDate>2026-07-01</OrderDate></Order>");
			File.WriteAllText(from + "b.xml", "<Order><OrderNumber>ADD/2</OrderNumber><OrderDate>2026-07-02</OrderDate></Order>");
			Relation("OUT");
			Get<OpenFileDialog>("openFileDialog").InitialDirectory = from;
			Assert.Null(Call("buttonAddFiles_Click", "\"a.xml\" \"b.xml\""));
			string folder = p.Base + "/OUT_ORDERS_1001/";
			Assert.Equal(File.ReadAllText(from + "a.xml"), File.ReadAllText(folder + "a.xml"));
			Assert.Equal(File.ReadAllText(from + "b.xml"), File.ReadAllText(folder + "b.xml"));

			p.Pass(() => Directory.GetFiles(folder).Length == 0 && XMLProcessing.getOutEntries(OutList, "ADD/2", null) != null);
			Assert.NotNull(XMLProcessing.getOutEntries(OutList, "ADD/1", null));
		}

		[Fact]
		public void LogsAreListedTailedAndFilteredByLevel()
		{
			ListView lines = Get<ListView>("listViewLogs");
			Button follow = Get<Button>("buttonThreadControl");
			try
			{
				Call("menuItemActivitiesList_Click");
				Until(() => lines.Items.Count > 0, 30);
				string[] files = Directory.GetFiles(p.Logs, "activity-*");
				Array.Sort(files);
				Assert.Equal(Path.GetFileName(files[files.Length - 1]), Get<ComboBox>("comboBoxFiles").Items[0]);
				// level 2 of the filter: INFO, WARNING and ERROR; 3 adds DEBUG
				Assert.Contains("INFO", Column(lines, 1));
				Assert.DoesNotContain("DEBUG", Column(lines, 1));
				Get<ComboBox>("comboBoxFilterType").SelectedIndex = 3;
				Call("comboBoxFilterType_SelectedIndexChanged");
				Until(() => Array.IndexOf(Column(lines, 1), "DEBUG") >= 0, 30);

				// new lines of a pass show while auto refresh is on, and not while it is off
				int count = Settled(lines), ends = Ends(lines);
				p.Pass(() => Ends(lines) > ends);
				Call("buttonThreadControl_Click");
				Assert.Equal(rm.GetString("DataForm.buttonThreadControlRefresh"), follow.Text);
				count = lines.Items.Count;
				ends = Count(files[files.Length - 1], "ended: Waiting for task.");
				p.Pass(() => Count(files[files.Length - 1], "ended: Waiting for task.") > ends);
				Assert.Equal(count, Settled(lines));
				Call("buttonThreadControl_Click");
				Until(() => lines.Items.Count > count && follow.Text == rm.GetString("DataForm.buttonThreadControlStop"), 30);
			}
			finally { Call("menuItemRelationsList_Click"); }
		}

		// The passes that the shown log lines tell the end of.
		static int Ends(ListView lines)
		{
			return Array.FindAll(Column(lines, 3), m => m.StartsWith("Exchange with the EDI web service ended")).Length;
		}

		// The number of lines once the log thread has read to the end of the file.
		static int Settled(ListView lines)
		{
			int count = -1;
			while (count != lines.Items.Count)
			{
				count = lines.Items.Count;
				DateTime until = DateTime.Now.AddSeconds(4);
				while (DateTime.Now < until)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}
			return count;
		}
	}
}
