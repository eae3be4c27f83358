using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using FenriRen;
using ListViewCust;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

namespace FrontEnd.Tests
{
	// The panel's configuration window, made as the panel's Config button makes it, driven through its own handlers
	// against the running service. Message boxes are answered as a user answers them.
	public class ConfigurationTests : IDisposable
	{
		const string Key = @"SOFTWARE\DalneRix\MELRENEXConnector2";
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		string d, basePath;
		ServiceController sc = new ServiceController();
		ECAppMain panel;
		ConfigurationForm cf;
		System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
		// the button that answers the next message boxes (when offered), and the texts of the boxes answered
		string answer = "OK";
		List<string> boxes = new List<string>();
		CustomResources rm = new CustomResources();

		// The panel started on settings of its own (an OUT and two IN relations in rel.xml, three log folders, a free
		// remoting port), as PanelTests starts it.
		public ConfigurationTests()
		{
			Application.DoEvents(); // an earlier test's quit, as in PanelTests.Answers
			d = Helpers.NewFolder();
			basePath = d + "base";
			Directory.CreateDirectory(basePath);
			File.WriteAllText(basePath + "/rel.xml", "<relation-response>" + Relation("1001", "OUT", "ORDERS", "Orders out")
				+ Relation("1002", "IN", "INVOIC", "Invoices in") + Relation("1003", "IN", "DESADV", "Advices in") + "</relation-response>");
			foreach (string f in new[] { "a", "e", "c" }) Directory.CreateDirectory(d + f);
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
			Helpers.SetValues(@"SYSTEM\CurrentControlSet\Services\MELRENEXConnectorService", "ImagePath", Path.Combine(Helpers.TestBin, "MELRENEXConnectorService.exe"));
			Helpers.SetValues(@"SOFTWARE\DalneRix", "MELRENEXConnector_basepath", Helpers.TestBin);
			Helpers.SetValues(Key + @"\Languages", "Language", "en-gb");
			Helpers.SetValues(Key + @"\authorization", "EDIWebServiceURL", "https://localhost:1/EdiWebService/EDIservice.asmx", "proxy_enabled", "False");
			Helpers.SetValues(Key + @"\scheduler", "active", "False");
			Helpers.SetValues(Key + @"\relations", "basePath", basePath);
			Helpers.SetValues(Key + @"\logger", "activitiesPath", d + "a", "errorsPath", d + "e", "clientPath", d + "c",
				"activitiesFilePrefix", "activity", "errorsFilePrefix", "error", "clientFilePrefix", "client");
			Helpers.SetValues(Key, "tcp_portNumber", Helpers.FreePort(14900).ToString(), "itemsVisibleCount", "25");

			// unset in the registry, so unset as in a new panel process (another test's stay in the statics)
			SharedData.authorization_proxy_server = SharedData.authorization_proxy_user = SharedData.authorization_proxy_pass = null;
			panel = Helpers.StartPanel(sc);
			WaitFor(() => State() == "Waiting for task");

			answerer.Interval = 200;
			answerer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
					{
						boxes.Add((string)f.GetType().GetField("msgbox_text", Members).GetValue(f));
						// the answer when the box offers it, else its first button
						Button click = null;
						foreach (Control c in f.Controls)
							if (c is Button && (click == null || c.Text == answer)) click = (Button)c;
						click.PerformClick();
						return;
					}
			};
			answerer.Start();
		}

		public void Dispose()
		{
			answerer.Dispose();
			if (cf != null) cf.Dispose();
			panel.updateControl.Abort();
			if (sc.Status != ServiceControllerStatus.Stopped) sc.Stop();
			panel.ec.stopClient();
			panel.exitflag = true;
			panel.Dispose();
			Registry.LocalMachine.DeleteSubKeyTree(Key, false);
			using (RegistryKey k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DalneRix", true))
				k.DeleteValue("MELRENEXConnector_basepath", false);
		}

		// The panel's Config button opens the window (modal); the steps run in it, as the user's clicks do, and the
		// window is closed after them unless a step closed it.
		void InWindow(Action steps)
		{
			Exception failure = null;
			System.Windows.Forms.Timer start = new System.Windows.Forms.Timer();
			start.Interval = 100;
			start.Tick += delegate
			{
				start.Stop();
				cf = Get<ConfigurationForm>(panel, "cf");
				try { steps(); }
				catch (Exception e) { failure = e; }
				if (cf.Visible) cf.Close();
			};
			start.Start();
			Call(panel, "buttonConfig_Click", null, EventArgs.Empty);
			start.Dispose();
			if (failure != null) throw new Exception("in the window", failure);
		}

		// What another process, as the service, reads from the registry now.
		static string ReadByAnotherProcess(string key, string name)
		{
			return Helpers.InAnotherProcess("print(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@\"" + Key + key + "\").GetValue(\"" + name + "\"));");
		}

		static string Relation(string id, string direction, string type, string description)
		{
			return "<relation><relation-id>" + id + "</relation-id><direction>" + direction + "</direction><partner-iln>5900000000001</partner-iln>"
				+ "<document-type>" + type + "</document-type><document-version>1</document-version><document-standard>XML</document-standard>"
				+ "<document-test>0</document-test><test>0</test><description>" + description + "</description><form>" + type + "</form></relation>";
		}

		static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, Members).GetValue(o);
		}

		static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, Members).Invoke(o, args);
		}

		T Control<T>(string name) where T : Control
		{
			return Get<T>(cf, name);
		}

		ListViewItem Row(int i)
		{
			return Control<ListViewCust.ListViewCust>("listViewRelations").Items[i];
		}

		string State()
		{
			return ((Label)panel.Controls.Find("labelActualState", true)[0]).Text;
		}

		// Lets the window work (its timers, the status thread's labels) until the condition holds.
		static void WaitFor(Func<bool> condition)
		{
			Assert.True(Helpers.WaitFor(condition, 60, 250));
		}

		static string Saved(string key, string name)
		{
			using (RegistryKey k = Registry.LocalMachine.OpenSubKey(Key + key))
				return (string)k.GetValue(name);
		}

		// The relation's row is selected and the folder dialog ("...") answered with the folder, as the user does.
		void ChooseRelationFolder(int row, string folder)
		{
			Row(row).Selected = true;
			Control<TextBox>("textBoxRelationsFolder").Text = folder;
			Call(cf, "CheckRelationPath");
		}

		[Fact]
		public void ConfigurationSavesSetsMovesAndSwitchesLanguage()
		{
			DataForm df = Get<DataForm>(panel, "df");
			ListView dfRelations = Get<ListView>(df, "listViewRelations");
			int hour = (DateTime.Now.Hour + 12) % 24;
			InWindow(delegate
			{
				// every tab shows the saved settings
				Assert.Equal(basePath, Control<TextBox>("textBoxBasePath").Text);
				Assert.Equal(new[] { "Orders out", "Invoices in", "Advices in" }, new[] { Row(0).Text, Row(1).Text, Row(2).Text });
				Assert.Equal(basePath + @"\IN_INVOIC_1002", Row(1).SubItems[1].Text);
				Assert.Equal("https://localhost:1/EdiWebService/EDIservice.asmx", Control<TextBox>("textBoxEDIWebServiceURL").Text);
				Assert.True(Control<RadioButton>("radioButtonRunManual").Checked);
				Assert.Equal(25m, Control<NumericUpDown>("numericUpDownItemsVisibleCount").Value);
				Assert.Equal(d + "e", Control<TextBox>("textBoxErrorsPath").Text);
				Assert.Equal((decimal)SharedData.tcp_portNumber, Control<NumericUpDown>("numericUpDownTCPportNumber").Value);

				// the grid's cells edited in place: encoding and line ending of the OUT relation, the blocked flag of an IN
				Call(cf, "listViewEx1_SubItemClicked", null, new SubItemEventArgs(Row(0), 2));
				Control<ComboBox>("comboBox1").SelectedItem = "Windows-1250";
				Call(cf, "listViewEx1_SubItemClicked", null, new SubItemEventArgs(Row(0), 5));
				Control<ComboBox>("comboBox2").SelectedIndex = 2;
				Call(cf, "listViewEx1_SubItemClicked", null, new SubItemEventArgs(Row(2), 3));
				Control<CheckBox>("checkBoxRelationsBlocked").Checked = true;
				Assert.Equal("Windows-1250", Row(0).SubItems[2].Text);
				Assert.Equal(rm.GetString("ConfigurationForm.listViewRelations.blockDescYes"), Row(2).SubItems[3].Text);
				// the editors are back in their place under the list
				Control.ControlCollection group = Control<GroupBox>("groupBox12").Controls;
				foreach (string editor in new[] { "comboBox1", "checkBoxRelationsBlocked" })
					Assert.True(group.GetChildIndex(Control<Control>(editor)) > group.GetChildIndex(Control<Control>("listViewRelations")), editor);

				// runs daily at hh:05; the interval's minutes touched on the way leave the daily minute as it is
				Control<TabControl>("tabControlConf").SelectedIndex = 2;
				Control<RadioButton>("radioButtonRunAuto").PerformClick();
				Control<RadioButton>("radioButtonDaily").PerformClick();
				Control<NumericUpDown>("numericUpDownDailyH").Value = hour;
				Control<NumericUpDown>("numericUpDownDailyM").Value = 5;
				Control<RadioButton>("radioButtonInterval").PerformClick();
				Control<NumericUpDown>("numericUpDownIntervalM").Value = 20;
				Control<RadioButton>("radioButtonDaily").PerformClick();

				Call(cf, "buttonSave_Click", null, EventArgs.Empty);
			});
			// nothing saved needed a restart; the registry holds it all, the service reschedules, the documents window
			// shows the blocked relation
			Assert.Equal(new[] { rm.GetString("ConfigurationForm.MessageBoxDesc2") }, boxes.ToArray());
			Assert.Equal("Windows-1250", Saved(@"\relations\list\1001", "encoding"));
			Assert.Equal("2", Saved(@"\relations\list\1001", "_Endline"));
			Assert.Equal("True", Saved(@"\relations\list\1003", "is_blocked"));
			Assert.Equal("daily", Saved(@"\scheduler", "runningMode"));
			Assert.Equal("5", Saved(@"\scheduler", "runningTimeM"));
			WaitFor(() => ((string)panel.ec.getStatus()["nextRunningTime"]).EndsWith(hour.ToString("00") + ":05:00"));
			Assert.Equal(System.Drawing.Color.Red, dfRelations.Items[2].ForeColor);
			Assert.NotEqual(System.Drawing.Color.Red, dfRelations.Items[1].ForeColor);

			Directory.CreateDirectory(basePath + "/IN_INVOIC_1002/archiwum/2024-01");
			Directory.CreateDirectory(basePath + "/IN_INVOIC_1002/statuses");
			foreach (string f in new[] { "in.xml", "archiwum/2024-01/old.xml", "statuses/s.xml" })
				File.WriteAllText(basePath + "/IN_INVOIC_1002/" + f, f);
			foreach (string f in new[] { "archiwum/a.xml", "archiwum/backup/b.xml", "backup/c.xml", "temp/t.xml", "IN_INVOIC_1002.xml" })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(basePath + "/" + f));
				File.WriteAllText(basePath + "/" + f, f);
			}
			int port = Helpers.FreePort(SharedData.tcp_portNumber + 1);
			boxes.Clear();
			// the boxes are read for a while now, as a user does, while the panel asks the service for its state
			answerer.Interval = 2500;
			InWindow(delegate
			{
				// opened again: the blocked relation reads back blocked
				Assert.True(((CustItem)Row(2).SubItems[3]).getFlag());
				Assert.Equal("Windows-1250", Row(0).SubItems[2].Text);

				// "Set" on an IN relation, with the folder its "..." gave and an encoding: the encoding is saved at once
				Row(1).Selected = true;
				Control<TextBox>("textBoxRelationsFolder").Text = d + "in2";
				Control<ComboBox>("comboBox1").Text = "Windows-1251";
				Call(cf, "buttonRelationsSet_Click", null, EventArgs.Empty);
				Assert.Equal(d + "in2", Row(1).SubItems[1].Text);
				Assert.Equal("Windows-1251", Saved(@"\relations\list\1002", "encoding"));

				// a new base folder, as its "..." sets it, and a new remoting port: a restart is needed
				Assert.True((bool)Call(cf, "CheckBasePath", d + "base2"));
				Control<TextBox>("textBoxBasePath").Text = d + "base2";
				Control<NumericUpDown>("numericUpDownTCPportNumber").Value = port;
				Assert.Equal(rm.GetString("ConfigurationForm.labelRequiredRestartRequired.Text"), Control<Label>("labelRestart").Text);
				Call(cf, "buttonSave_Click", null, EventArgs.Empty);
			});
			// Save asked for the restart, moved the files, and the service came back on the new port
			Assert.Equal(new[] { rm.GetString("ConfigurationForm.MessageBoxDesc1"), rm.GetString("ConfigurationForm.MessageBoxDesc2") }, boxes.ToArray());
			foreach (string f in new[] { "rel.xml", "IN_INVOIC_1002.xml", "archiwum/a.xml", "archiwum/backup/b.xml", "backup/c.xml", "temp/t.xml" })
			{
				Assert.True(File.Exists(d + "base2/" + f), f);
				Assert.False(File.Exists(basePath + "/" + f), f);
			}
			foreach (string f in new[] { "in.xml", "archiwum/2024-01/old.xml", "statuses/s.xml" })
				Assert.True(File.Exists(d + "in2/" + f), f);
			Assert.False(Directory.Exists(basePath + "/IN_INVOIC_1002"));
			Assert.Equal(d + "base2", Saved(@"\relations", "basePath"));
			Assert.Equal(d + "in2", Saved(@"\relations\list\1002", "folder"));
			Assert.Equal(port.ToString(), Saved("", "tcp_portNumber"));
			WaitFor(() => Helpers.Listens(port) && State() == "Waiting for task");

			// Languages: every open window switches to Polish, and the service, told at once, reads it; and back
			CultureInfo pl = new CultureInfo("pl"), en = new CultureInfo("en-gb");
			InWindow(delegate
			{
				// an edit not saved yet, which the switch drops as it loads the saved settings again
				ChooseRelationFolder(0, d + "out2");
				Assert.Equal(rm.GetString("ConfigurationForm.labelRequiredRestartRequired.Text"), Control<Label>("labelRestart").Text);
				Control<TabControl>("tabControlConf").SelectedIndex = 6;
				GroupBox languages = Control<GroupBox>("groupBoxLanguages");
				((RadioButton)languages.Controls["pl"]).PerformClick();
				Assert.Equal("pl", ReadByAnotherProcess(@"\Languages", "Language"));
				Assert.Equal(rm.GetString("ConfigurationForm.Text", pl), cf.Text);
				Assert.NotEqual(rm.GetString("ConfigurationForm.Text", en), cf.Text);
				Assert.Equal(rm.GetString("ECAppMain.buttonData.Text", pl), panel.Controls.Find("buttonData", true)[0].Text);
				Assert.Equal(rm.GetString("DataForm.listViewRelations.header0", pl), dfRelations.Columns[0].Text);
				Assert.Equal(basePath + @"\OUT_ORDERS_1001", Row(0).SubItems[1].Text);
				Assert.Equal("", Control<Label>("labelRestart").Text);
				((RadioButton)languages.Controls["en-gb"]).PerformClick();
				Assert.Equal(rm.GetString("ConfigurationForm.Text", en), cf.Text);
				Assert.Equal(rm.GetString("ECAppMain.buttonData.Text", en), panel.Controls.Find("buttonData", true)[0].Text);
			});
		}
	
		// The rules the window checks folders and prefixes by, each answered by a message box naming the clash.
		[Fact]
		public void ConfigurationRejectsClashingFoldersAndPrefixes()
		{
			string out1 = basePath + @"\OUT_ORDERS_1001", in2 = basePath + @"\IN_INVOIC_1002", in3 = basePath + @"\IN_DESADV_1003";
			answer = "Cancel";
			InWindow(delegate
			{
				// a relation's folder: an IN relation may share an IN relation's folder
				ChooseRelationFolder(1, in3);
				Assert.Equal(in3, Row(1).SubItems[1].Text);
				Assert.Empty(boxes);
				cf.setParams();
				// but not an OUT relation's, nor an OUT relation any other's; Cancel puts the relation's folder back
				ChooseRelationFolder(1, out1.ToUpper());
				Assert.Contains(rm.GetString("ConfigurationForm.message5.text").Replace("$param0$", "Orders out"), boxes[0]);
				Assert.Equal(in2, Control<TextBox>("textBoxRelationsFolder").Text);
				ChooseRelationFolder(0, in3);
				Assert.Contains(rm.GetString("ConfigurationForm.message4.text").Replace("$param0$", "Advices in"), boxes[1]);
				Assert.Equal(out1, Row(0).SubItems[1].Text);
				// nor the base folder or a log folder; "Set" checks the same, and an empty folder too
				ChooseRelationFolder(0, basePath);
				Assert.Contains(rm.GetString("ConfigurationForm.message3.text"), boxes[2]);
				ChooseRelationFolder(0, d + "a");
				Assert.Contains(rm.GetString("ConfigurationForm.message6.text"), boxes[3]);
				Control<TextBox>("textBoxRelationsFolder").Text = " ";
				Call(cf, "buttonRelationsSet_Click", null, EventArgs.Empty);
				Assert.Contains(rm.GetString("ConfigurationForm.message1.text"), boxes[4]);
				Assert.Equal(out1, Row(0).SubItems[1].Text);
				// with no relation selected, "Set" changes no relation
				Control<ListViewCust.ListViewCust>("listViewRelations").SelectedItems.Clear();
				Control<TextBox>("textBoxRelationsFolder").Text = in3;
				Call(cf, "buttonRelationsSet_Click", null, EventArgs.Empty);
				Assert.Equal(out1, Row(0).SubItems[1].Text);

				// the base folder: no relation's folder, no log folder
				Assert.False((bool)Call(cf, "CheckBasePath", in2.ToUpper()));
				Assert.Contains(rm.GetString("ConfigurationForm.message4.text").Replace("$param0$", "Invoices in"), boxes[5]);
				Assert.False((bool)Call(cf, "CheckBasePath", d + "c"));
				Assert.Contains(rm.GetString("ConfigurationForm.message8.text"), boxes[6]);
				Assert.True((bool)Call(cf, "CheckBasePath", d + "base2"));

				// a log folder may be another log's with another prefix, not with the same one (in any case)
				TextBox errors = Control<TextBox>("textBoxErrorsPath");
				errors.Text = d + "a";
				Assert.False((bool)Call(cf, "textBoxErrorsPath_Leave"));
				Assert.Equal(d + "a", errors.Text);
				Control<TextBox>("textBoxErrorsFilePrefix").Text = "ACTIVITY";
				Assert.False((bool)Call(cf, "textBoxErrorsPath_Leave"));
				Assert.Contains(rm.GetString("ConfigurationForm.message19.text"), boxes[7]);
				Assert.Equal(d + "e", errors.Text);

				// a prefix: letters, digits and '_' only, else the saved one comes back; and not empty
				TextBox prefix = Control<TextBox>("textBoxClientFilePrefix");
				prefix.Text = "client-2";
				Call(cf, "textBoxClientFilePrefix_Leave", null, EventArgs.Empty);
				Assert.Equal("client", prefix.Text);
				prefix.Text = "";
				Call(cf, "textBoxClientFilePrefix_Leave", null, EventArgs.Empty);
				Assert.Contains(rm.GetString("ConfigurationForm.message33.text"), boxes[9]);
				Assert.Equal("client", prefix.Text);
				prefix.Text = "client_2";
				Call(cf, "textBoxClientFilePrefix_Leave", null, EventArgs.Empty);
				Assert.Equal(10, boxes.Count);

				// the proxy, when used: http(s)://server:port
				answer = "OK";
				Control<CheckBox>("checkBoxProxy").Checked = true;
				TextBox proxy = Control<TextBox>("textBoxProxyServer");
				foreach (string wrong in new[] { "proxy:3128", "http://proxy", "https://proxy:" })
				{
					proxy.Text = wrong;
					Assert.False((bool)Call(cf, "validateProxyTextBox"), wrong);
				}
				proxy.Text = "https://proxy:3128";
				Assert.True((bool)Call(cf, "validateProxyTextBox"));
				Control<CheckBox>("checkBoxProxy").Checked = false;
				proxy.Text = "proxy";
				Assert.True((bool)Call(cf, "validateProxyTextBox"));
				Assert.Equal("", proxy.Text);
			});
		}
	}
}
