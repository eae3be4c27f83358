using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MELRENEXInstallation;
using Xunit;

namespace FrontEnd.Tests
{
	// The wizard and the language chooser work on the machine-wide settings, which their tests set up and delete: they
	// run alone, after the parallel tests.
	[CollectionDefinition("Installation", DisableParallelization = true)]
	public class InstallationCollection { }

	// Windows of the programs, created in the test as their Main creates them and clicked through.
	static class Gui
	{
		// Runs the steps on their own STA thread; a message box waiting for a user fails the test instead of hanging it.
		public static void Run(Action steps)
		{
			Exception error = null;
			Thread t = new Thread(() => { try { steps(); } catch (Exception e) { error = e; } });
			t.SetApartmentState(ApartmentState.STA);
			t.IsBackground = true;
			t.Start();
			if (!t.Join(60000)) throw new TimeoutException("the window waits for a user");
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		public static Control Find(Control parent, string name) { return parent.Controls.Find(name, true)[0]; }

		public static object Value(string key, string name)
		{
			using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key)) return rk == null ? null : rk.GetValue(name);
		}
	}

	[Collection("Installation")]
	public class MigrationTests
	{
		const string EC1 = @"SOFTWARE\DalneRix\MELRENEXConnector", EC2 = @"SOFTWARE\DalneRix\MELRENEXConnector2";
		const string DefaultURL = "https://www.edi-platform.example/EdiWebService/EDIservice.asmx";
		// The folder the wizard was started from, as it writes it for the updater.
		static readonly string ExeFolder = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar;

		// A machine as the setup leaves it: the updater's group name and no settings of either version.
		static void NewMachine()
		{
			Registry.LocalMachine.DeleteSubKeyTree(EC1, false);
			Registry.LocalMachine.DeleteSubKeyTree(EC2, false);
			Helpers.SetValues(@"SOFTWARE\DalneRix\Updater", "ReadableProgName", "MigrationTest");
			Helpers.SetValues(@"SOFTWARE\DalneRix", "MigrationTest_basepath", "old");
		}

		static void Version2()
		{
			NewMachine();
			Helpers.SetValues(EC2 + @"\authorization", "EDIWebServiceURL", "https://localhost:1/EDIservice.asmx");
			Helpers.SetValues(EC2 + @"\relations", "basePath", "/base2");
			Helpers.SetValues(EC2 + @"\relations\list\R1", "folder", "/base2/r1");
			Helpers.SetValues(EC2 + @"\scheduler", "runningTimeH", "7");
			Helpers.SetValues(EC2 + @"\Languages", "Language", "en-gb");
		}

		// Starts the wizard as Main does without arguments; on a first page picks the choice and clicks Next. Gives the
		// summary's text.
		static string Wizard(string choice)
		{
			string summary = null;
			Gui.Run(() =>
			{
				using (MELRENEXParamsMigrationMain form = new MELRENEXParamsMigrationMain(new string[] { "i", "Serv" }))
				{
					form.Show();
					Assert.Equal(choice != null, Gui.Find(form, "groupBox1").Visible);
					if (choice != null)
					{
						((RadioButton)Gui.Find(form, choice)).Checked = true;
						((Button)form.AcceptButton).PerformClick();
					}
					Assert.True(Gui.Find(form, "groupBox2").Visible);
					summary = Gui.Find(form, "textBox1").Visible ? Gui.Find(form, "textBox1").Text : "";
				}
			});
			Assert.Equal(ExeFolder, Gui.Value(@"SOFTWARE\DalneRix", "MigrationTest_basepath"));
			return summary;
		}

		[Fact]
		public void NoPreviousVersionWritesTheDefaults()
		{
			NewMachine();
			string summary = Wizard(null);
			Assert.Equal(DefaultURL, Gui.Value(EC2 + @"\authorization", "EDIWebServiceURL"));
			Assert.Equal("False", Gui.Value(EC2 + @"\scheduler", "active"));
			Assert.Equal("daily", Gui.Value(EC2 + @"\scheduler", "runningMode"));
			Assert.Equal("5017", Gui.Value(EC2, "tcp_portNumber"));
			Assert.Equal("pl", Gui.Value(EC2 + @"\Languages", "Language"));
			Assert.Contains(DefaultURL, summary);
		}

		[Fact]
		public void Version1IsMigrated()
		{
			NewMachine();
			// the wizard lower-cases version 1's paths, and Mono's file names keep their case: the old base is lower-case
			string b = "/tmp/" + Guid.NewGuid().ToString("N") + "/";
			Helpers.SetValues(EC1, "BaseFilePath", b + @"base\", "URL", "https://localhost:1/v1", "TrybAuto", "1", "CodziennieEnable", "0", "CoCzasEnable", "1", "CoCzas", "1:30");
			Directory.CreateDirectory(b + "base");
			File.WriteAllText(b + "base/rel.xml", "<relation-response>"
				+ "<relation><relation-id>101</relation-id><partner-iln>590001</partner-iln><direction>IN</direction><document-type>ORDERS</document-type><document-version>1</document-version><document-standard>EANCOM</document-standard><document-test>0</document-test></relation>"
				+ "<relation><relation-id>102</relation-id><partner-iln>590002</partner-iln><direction>OUT</direction><document-type>INVOIC</document-type><document-version>1</document-version><document-standard>EANCOM</document-standard><document-test>0</document-test></relation>"
				+ "</relation-response>");
			// version 1 kept its relations in %ProgramFiles%\MELRENEXConnector\conf.xml; Mono gives "" for ProgramFiles
			string conf = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\MELRENEXConnector\conf.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(conf));
			File.WriteAllText(conf, "<konfiguracja><relacja><id>590001INORDERS1EANCOM0</id><folder>" + b + "in1</folder></relacja></konfiguracja>");
			try
			{
				Wizard("radioButton1");
			}
			finally
			{
				Directory.Delete(Path.GetDirectoryName(conf), true);
				Directory.Delete(b, true);
			}
			Assert.Equal("True", Gui.Value(EC2 + @"\scheduler", "active"));
			Assert.Equal("interval", Gui.Value(EC2 + @"\scheduler", "runningMode"));
			Assert.Equal("1", Gui.Value(EC2 + @"\scheduler", "runningTimeH"));
			Assert.Equal("30", Gui.Value(EC2 + @"\scheduler", "runningTimeM"));
			Assert.Equal((b + "base").ToLower(), Gui.Value(EC2 + @"\relations", "basePath"));
			Assert.Equal((b + "in1").ToLower(), Gui.Value(EC2 + @"\relations\list\101", "folder"));
			Assert.Null(Registry.LocalMachine.OpenSubKey(EC2 + @"\relations\list\102"));
		}

		[Fact]
		public void Version2KeptWritesOnlyTheBasePath()
		{
			Version2();
			Assert.Equal("", Wizard("radioButton1"));
			Assert.Equal("https://localhost:1/EDIservice.asmx", Gui.Value(EC2 + @"\authorization", "EDIWebServiceURL"));
			Assert.Equal("7", Gui.Value(EC2 + @"\scheduler", "runningTimeH"));
			Assert.Equal("/base2/r1", Gui.Value(EC2 + @"\relations\list\R1", "folder"));
		}

		[Fact]
		public void Version2ResetRewritesTheDefaults()
		{
			Version2();
			Wizard("radioButton2");
			Assert.Equal(DefaultURL, Gui.Value(EC2 + @"\authorization", "EDIWebServiceURL"));
			Assert.Equal("0", Gui.Value(EC2 + @"\scheduler", "runningTimeH"));
			Assert.Null(Registry.LocalMachine.OpenSubKey(EC2 + @"\relations\list\R1"));
			Assert.Equal("en-gb", Gui.Value(EC2 + @"\Languages", "Language"));
		}
	}
}
