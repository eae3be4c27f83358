using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenriRen;
using Microsoft.Win32;
using TalbeNix;
using Xunit;

// The parts keep their state in statics and share one registry per run: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FrontEnd.Tests
{
	// Shared by the tests: temp folders, the Mono registry that tests/run.sh gives them, and programs started as a user starts them.
	static class Helpers
	{
		public static string TestBin { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		public static string NewFolder()
		{
			string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(d);
			return d;
		}

		public static void SetValues(string key, params string[] nameValue)
		{
			using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(key))
				for (int i = 0; i < nameValue.Length; i += 2) rk.SetValue(nameValue[i], nameValue[i + 1]);
		}

		// Whether a process runs the given program: Mono lists its programs as mono, so their command lines are read.
		public static bool Runs(string program)
		{
			foreach (string d in Directory.GetDirectories("/proc"))
				try { if (File.ReadAllText(d + "/cmdline").Contains(program)) return true; }
				catch (IOException) { }
			return false;
		}

		// Starts a program of the test folder under mono, waits for it and gives its output.
		public static string RunExe(string exe, string args, int timeoutMs = 60000)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(TestBin, exe) + "\" " + args);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe); }
				return output;
			}
		}

		// The panel as Main builds it; it starts the installed service through the service control stand-in, here
		// `service`. ECMain is one per process: an instance made by another test gets the controller the panel gives it.
		public static ECAppMain StartPanel(ServiceController service)
		{
			service.ServiceName = "MELRENEXConnectorService";
			ECMain.getECMain(service).ECODservice = service;
			int failed = 0;
			ECAppMain panel = new ECAppMain(ref failed);
			Assert.Equal(0, failed);
			// the window's handle, which Main makes when it shows the panel: the status thread sets the labels once it exists
			IntPtr handle = panel.Handle;
			return panel;
		}

		// Runs C# statements in another process (Mono's csharp shell); gives what they print.
		public static string InAnotherProcess(string code)
		{
			ProcessStartInfo psi = new ProcessStartInfo("csharp");
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			using (Process p = Process.Start(psi))
			{
				p.StandardInput.WriteLine(code);
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd().Trim();
				p.WaitForExit();
				return output;
			}
		}

		// The first port from `from` on that nothing listens on (loopback).
		public static int FreePort(int from)
		{
			for (int port = from; ; port++)
			{
				try
				{
					TcpListener l = new TcpListener(IPAddress.Loopback, port);
					l.Start();
					l.Stop();
					return port;
				}
				catch (SocketException) { }
			}
		}

		// Waits until `done` holds, at most `seconds`, looking every `step` ms, and pumps the thread's window messages
		// meanwhile (the windows' timers and the status thread's changes run through them). Gives whether it holds.
		public static bool WaitFor(Func<bool> done, int seconds = 60, int step = 200)
		{
			for (int waited = 0; waited < seconds * 1000 && !done(); waited += step)
			{
				Application.DoEvents();
				Thread.Sleep(step);
			}
			return done();
		}

		// Whether something listens on the port (loopback).
		public static bool Listens(int port)
		{
			try { new TcpClient("localhost", port).Close(); return true; }
			catch (SocketException) { return false; }
		}

		// A copy of the EDI service stand-in's data folder (its accounts and the demo account's inbox), for it to work on.
		public static string CopyOfEdiServiceData()
		{
			string data = NewFolder();
			Process.Start("cp", "-r " + Path.Combine(TestBin, "EdiServiceData") + "/. " + data).WaitForExit();
			return data;
		}

		// Starts the EDI service stand-in on the first free port from `from`, with its TLS files and trust from the setup
		// stand-in, on the data folder `data`, and waits until it listens. Gives the service's URL.
		public static string StartEdiService(int from, string data, out Process stub)
		{
			int port = FreePort(from);
			ProcessStartInfo install = new ProcessStartInfo("bash", "../../stubs/install.sh .");
			install.WorkingDirectory = TestBin;
			install.UseShellExecute = false;
			install.EnvironmentVariables["EDI_PORT"] = port.ToString();
			Process.Start(install).WaitForExit();
			stub = Process.Start("mono", "\"" + Path.Combine(TestBin, "EdiService.exe") + "\" " + port + " " + data);
			Assert.True(WaitFor(() => Listens(port)));
			return "https://localhost:" + port + "/EdiWebService/EDIservice.asmx";
		}

		// Python's smtpd debugging server: prints every mail it receives.
		public class Sink : IDisposable
		{
			public Process Process;
			StringBuilder output = new StringBuilder();
			public string Output { get { lock (output) return output.ToString(); } }
			public void Add(string line) { if (line != null) lock (output) output.AppendLine(line); }
			public bool WaitFor(string text, int timeoutMs)
			{
				for (int waited = 0; !Output.Contains(text); waited += 500)
				{
					if (waited > timeoutMs) return false;
					Thread.Sleep(500);
				}
				return true;
			}
			public void Dispose() { try { Process.Kill(); } catch (InvalidOperationException) { } Process.Dispose(); }
		}

		public static Sink StartSmtpSink(int port)
		{
			ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-u -m smtpd -n -c DebuggingServer localhost:" + port);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			Sink sink = new Sink();
			sink.Process = Process.Start(psi);
			sink.Process.OutputDataReceived += (s, e) => sink.Add(e.Data);
			sink.Process.ErrorDataReceived += (s, e) => sink.Add(e.Data);
			sink.Process.BeginOutputReadLine();
			sink.Process.BeginErrorReadLine();
			return sink;
		}
	}
}
