/*
 * Hosts an ECMain instance as a Windows service and registers it for installation. OnStart gets
 * the instance from ECMain.getECMain and calls startService, and a non-null result counts as a
 * failure: it is logged to the event log and the service is stopped. Pause and continue only stop
 * and restart the worker, while stop, shutdown and disposal stop the whole ECMain. Installer1
 * registers the service under the same name, running as LocalSystem with manual start.
 */
using System;
using System.Diagnostics;
using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;
using TalbeNix;


namespace MELRENEXConnectorService
{
	public class ECServMain : System.ServiceProcess.ServiceBase
	{
		private ECMain ec = null;
		private System.ComponentModel.Container components = null;

		public ECServMain()
		{
			InitializeComponent();
		}

		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun = new System.ServiceProcess.ServiceBase[] { new ECServMain() };
			System.ServiceProcess.ServiceBase.Run(ServicesToRun);
		}

		private void InitializeComponent()
		{
			this.CanPauseAndContinue = true;
			this.CanShutdown = true;
			this.ServiceName = String.Format("MELRENEXConnectorService");
		}

		/// <summary>
		/// Stops an ECMain that is still held before components are released, and clears ec so a
		/// later call does not stop it again.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (ec != null)
            {
                ec.stopService();
                ec = null;
            }
			if( disposing )
			{
				if (components != null) {
                    components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnStart(string[] args)
		{
			if (ec != null)
                ec = null;
            ec = ECMain.getECMain();
            String ret = ec.startService();
            // startService returns null on success, and any other string is an error. For example,
            // a result starting with "licence: incorrect date" is replaced by a fixed Polish
            // message, and text that matches no prefix is logged unchanged.
            if (ret != null)
            {
                String rstr = "";
                if (ret.StartsWith("licence: missing file"))
                    rstr = "Nie znaleziono pliku licencji!";
                else if (ret.StartsWith("licence: incorrect licence"))
                    rstr = "Plik licencji jest niepoprawny!";
                else if (ret.StartsWith("licence: incorrect hash"))
                    rstr = "Licencja nie została wygenerowana dla tego komputera!";
                else if (ret.StartsWith("licence: incorrect date"))
                    rstr = "Wygasła ważność licencji!";
                else rstr = ret;
                this.EventLog.WriteEntry(rstr,System.Diagnostics.EventLogEntryType.Error);          
                ec.stopService();
                // OnStop clears ec, so later pause, continue and custom commands do nothing.
                OnStop();
            }
		}

		protected override void OnStop()
		{
            if(ec!=null)
            {
                ec.stopService();
                ec = null;
            }
		}

		/// <summary>
		/// Pausing stops only the worker, and ECMain stays started so that OnContinue can resume it
		/// through startWorker.
		/// </summary>
		protected override void OnPause()
		{
            if (ec != null)
                ec.stopWorker();
		}

		protected override void OnContinue()
		{
			if (ec!=null)
				ec.startWorker();
		}

		protected override void OnShutdown()
		{
            if (ec != null)
                ec.stopService();
		}

		protected override void OnCustomCommand(int command)
		{
            if (ec != null)
			{
				// Codes 100, 101 and 102 each trigger an immediate worker run, and other codes are
				// ignored.
				switch (command)
				{
					case 100:
						ec.runWorkerNow();
						break;
					case 101:
						ec.runWorkerNow();
						break;
					case 102:
						ec.runWorkerNow();
						break;
				}
			}
		}
	}
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private ServiceInstaller serviceInstaller1;
        private ServiceProcessInstaller processInstaller;
        private System.ComponentModel.Container components = null;

        public Installer1()
        {
            InitializeComponent();
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller1 = new ServiceInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller1.StartType = ServiceStartMode.Manual;
            // This must equal the ServiceName set in ECServMain so that the installed entry
            // matches the service that ServiceBase.Run hosts.
            serviceInstaller1.ServiceName = "MELRENEXConnectorService";
            Installers.Add(serviceInstaller1);
            Installers.Add(processInstaller);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
