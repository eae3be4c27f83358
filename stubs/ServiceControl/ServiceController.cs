// Stand-in for the client of the Windows service control manager (System.ServiceProcess.ServiceController and
// ServiceControllerStatus, which Mono leaves unimplemented), with the members this product calls. It drives mono-service:
// a service is installed when HKLM\SYSTEM\CurrentControlSet\Services\<name>\ImagePath names its exe; Start runs that
// exe under mono-service with the lock file <name>.lock in the folder that holds the Mono registry (MONO_REGISTRY_PATH),
// as run.sh does, and the service gets the caller's environment. The lock file holds the service's PID while it runs.
// Stop sends SIGTERM, Pause SIGUSR1, Continue SIGUSR2, as mono-service maps them. mono-service catches these signals
// only once OnStart has returned (until then the service is StartPending, and a signal would end it), and acts on one
// only while it waits for it (a signal that comes while OnPause or OnContinue runs stays unseen until the next one),
// so each is sent when mono-service waits. mono-service keeps no paused state: Pause records the PID in <name>.paused
// beside the lock file.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7
	}

	public class ServiceController
	{
		const int SIGTERM = 15, SIGUSR1 = 10, SIGUSR2 = 12;
		const ulong controlSignals = 1UL << (SIGTERM - 1) | 1UL << (SIGUSR1 - 1) | 1UL << (SIGUSR2 - 1);
		// How long Start, Stop and the control calls wait for the service process, in ms.
		const int processTimeout = 30000;

		[DllImport("libc")]
		static extern int kill(int pid, int sig);

		public string ServiceName { get; set; }

		public ServiceControllerStatus Status
		{
			get
			{
				int pid = processId();
				if (pid == 0)
					return ServiceControllerStatus.Stopped;
				if (!catchesControlSignals(pid))
					return ServiceControllerStatus.StartPending;
				return readPid(file(".paused")) == pid ? ServiceControllerStatus.Paused : ServiceControllerStatus.Running;
			}
		}

		/// <summary>
		/// Status is read from the lock file at each call, so there is no cached state to refresh.
		/// </summary>
		public void Refresh()
		{
		}

		public void Start()
		{
			string exe = imagePath();
			if (processId() != 0)
				throw new InvalidOperationException("An instance of the service " + ServiceName + " is already running.");
			// mono-service refuses to start while a lock file is left by a process that died.
			File.Delete(file(".lock"));
			File.Delete(file(".paused"));
			ProcessStartInfo psi = new ProcessStartInfo("mono-service",
				"-l:\"" + file(".lock") + "\" -d:\"" + Path.GetDirectoryName(exe) + "\" \"" + exe + "\"");
			psi.UseShellExecute = false;
			using (Process p = Process.Start(psi))
				p.WaitForExit();
			if (!waitForProcess(true))
				throw new InvalidOperationException("Cannot start service " + ServiceName + ".");
		}

		public void Stop()
		{
			kill(waitingForControl(), SIGTERM);
			waitForProcess(false);
			File.Delete(file(".paused"));
		}

		public void Pause()
		{
			int pid = waitingForControl();
			if (readPid(file(".paused")) == pid)
				return;
			kill(pid, SIGUSR1);
			File.WriteAllText(file(".paused"), pid.ToString());
		}

		public void Continue()
		{
			if (Status != ServiceControllerStatus.Paused)
				throw new InvalidOperationException("Cannot resume " + ServiceName + " service: it is not paused.");
			kill(waitingForControl(), SIGUSR2);
			File.Delete(file(".paused"));
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			while (Status != desiredStatus)
			{
				if (DateTime.Now > end)
					throw new TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(250);
			}
		}

		/// <summary>
		/// The service's exe; a service without it is not installed.
		/// </summary>
		private string imagePath()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName))
			{
				object path = key == null ? null : key.GetValue("ImagePath");
				if (path == null)
					throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
				return path.ToString().Trim('"');
			}
		}

		/// <summary>
		/// ServiceName + extension in the folder that holds Mono's registry (its default when MONO_REGISTRY_PATH is not set).
		/// </summary>
		private string file(string extension)
		{
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry";
			return Path.Combine(Path.GetDirectoryName(registry.TrimEnd('/')), ServiceName + extension);
		}

		/// <summary>
		/// The PID of the running service, 0 when it does not run; throws when it is not installed.
		/// </summary>
		private int processId()
		{
			imagePath();
			int pid = readPid(file(".lock"));
			string status = pid == 0 ? "" : procFile(pid, "status");
			// an ended process that its parent has not yet reaped (a zombie) does not run either
			return status != "" && !status.Contains("State:\tZ") ? pid : 0;
		}

		/// <summary>
		/// The PID of the service once mono-service waits for a control signal (it catches them, and its main thread
		/// waits in poll, as /proc shows); throws when that does not come.
		/// </summary>
		private int waitingForControl()
		{
			for (int waited = 0; ; waited += 250)
			{
				int pid = processId();
				if (pid != 0 && catchesControlSignals(pid) && procFile(pid, "wchan").Contains("poll"))
					return pid;
				if (pid == 0 || waited >= processTimeout)
					throw new InvalidOperationException("Service " + ServiceName + " cannot accept control messages at this time.");
				Thread.Sleep(250);
			}
		}

		private static bool catchesControlSignals(int pid)
		{
			foreach (string line in procFile(pid, "status").Split('\n'))
				if (line.StartsWith("SigCgt:"))
					return (Convert.ToUInt64(line.Substring(7).Trim(), 16) & controlSignals) == controlSignals;
			return false;
		}

		/// <summary>
		/// A file of the process in /proc, empty when the process has just ended.
		/// </summary>
		private static string procFile(int pid, string name)
		{
			try
			{
				return File.ReadAllText("/proc/" + pid + "/" + name);
			}
			catch (IOException)
			{
				return "";
			}
		}

		private static int readPid(string path)
		{
			int pid;
			return File.Exists(path) && int.TryParse(File.ReadAllText(path).Trim(), out pid) ? pid : 0;
		}

		private bool waitForProcess(bool running)
		{
			for (int waited = 0; (processId() != 0) != running; waited += 250)
			{
				if (waited >= processTimeout)
					return false;
				Thread.Sleep(250);
			}
			return true;
		}
	}
}
