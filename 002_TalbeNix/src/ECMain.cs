using System;
using System.ServiceProcess;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Diagnostics;

namespace TalbeNix
{
	/// <summary>
	/// Starts and stops the connector as application, as service or as client of the service.
	/// </summary>
	public partial class ECMain
	{
		/// <summary>
		/// Starter thread runs Worker.starterThread; startWorker creates the one Worker that both
		/// threads run, before it starts them.
		/// </summary>
		private Thread starterThread = null;
		private Thread workerThread = null;
		private Thread tcpServerThread = null;
		Worker worker = null;
		public ServiceController ECODservice = null;
		/// <summary>
		/// Default culture for log messages; replaced by the registry culture when
		/// SharedData.getRegCulture returns one.
		/// </summary>
		private CultureInfo ci = new CultureInfo("en-gb");

		private DelegateServer dserver = null;
		/// <summary>
		/// Single shared instance; the first getECMain call decides whether ECODservice is set,
		/// later calls return the same object and ignore their argument.
		/// </summary>
		private static ECMain ecMain = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		private ECMain(){
			ECLogger.setCultureInfo(ci);
			setServiceCulture();
		}
		/// <summary>
		/// makes new instance of MELRENEXConnector service
		/// </summary>
		/// <param name="p_ecs">null when not called as service</param>
		public static ECMain getECMain(ServiceController p_ecs)
		{
			// A ServiceController passed after the instance already exists is not stored, so
			// ECODservice stays as first set.
			if (ecMain == null) ecMain = new ECMain(p_ecs);
			return ecMain;
		}
		/// <summary>
		/// if ecMain exist, then get ecMain 
		/// </summary>
		public static ECMain getECMainifnotnull()
		{
			return ecMain;
		}
		/// <summary>
		/// makes new instance of MELRENEXConnector as application
		/// </summary>
		public static ECMain getECMain()
		{
			if (ecMain == null) ecMain = new ECMain();
			return ecMain;
		}
		/// <summary>
		/// if am_I_server =true, set new culture
		/// else calls DelegateClient to send new culture information
		/// </summary>
		public void setCultureInfo(CultureInfo p_ci)
		{
			ci = p_ci;
			ECLogger.setCultureInfo(ci);
			// Only a client forwards the change; the server keeps the culture locally.
			if (SharedData.am_I_server == false)
			{
				DelegateClient dc = DelegateClient.getDelegateClient();
				dc.SetCulture("<CULTURE_KEY>");
			}
		}
		public void setServiceCulture()
		{
			// A null result leaves the current culture unchanged.
			CultureInfo ci2 = SharedData.getRegCulture();
			if (ci2 != null)
			{
				ci = ci2;
				ECLogger.setCultureInfo(ci);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ecs">ecs is a reference to MELRENEXConnectorService</param>
		private ECMain(ServiceController ecs)
		{
			// ECODservice is used by startWorker and getStatus in client mode, so a client must be
			// built through this overload with a non-null controller.
			if (ecs != null)
				this.ECODservice = ecs;
			ECLogger.setCultureInfo(ci);
			setServiceCulture();
		}
		/// <summary>
		/// Destructor
		/// </summary>
		~ECMain()
		{
		}

		/// <summary>
		/// Start MELRENEX application
		/// </summary>
		/// <returns>returns errors</returns>
		public string startApplication(bool isFirstTime)
		{
			string errors="";
			string info=null;
			try{
				// Mode flags are set first because startWorker, getStatus, changeEncoding and
				// runWorkerNow branch on am_I_server.
				SharedData.am_I_server = true;
				SharedData.service="application";

				// Logger defaults and its config come before the log files are opened, since the
				// files depend on those settings.
				ECLogger.setDefaultValues();
				info = ECLogger.readConfigFile();
				if (info != null)
					errors = errors +info + "\n";
				else
					info = null;
				info = ECLogger.openErrorsLogFile();
				// Connector settings are loaded before checkConfigParams validates them.
				SharedData.setDefaultValues();
				SharedData.readConfigFile();
				// The config check runs only on the first start; on failure its message is
				// returned and no log or worker is started.
				if (isFirstTime && !util.checkConfigParams(ref info, new CustomResourcesLib(),ci)) 
					return info;
				ECLogger.openActivitiesLogFile();
				ECLogger.openClientLogFile();
				SharedData.appInit = true;

				// A non-null licence result is an error text; the worker is not started.
				info = SharedData.readLicence();
				if (info != null)
					return info;

				if(!startWorker())return "Error when starting WorkerThread";

			}
			catch(Exception ec){
				return "Error when starting application: "+ec.Message;
			}
			finally
			{
				// Clearing locals here has no effect on the returned value; null from the method
				// means success.
				errors = null;
				info = null;
			}
			return null;
		}

		/// <summary>
		/// Stop MELRENEX application
		/// </summary>
		public bool stopApplication()
		{		
			// Stop order: worker first, then log files, so the worker can still log while shutting
			// down.
			lock (typeof(ECLogger))
				ECLogger.logErrors("DEBUG", "ECMain.stopApplication", "ECLogger.Error.log.ECMain1", null);
			stopWorker();
			ECLogger.closeClientLogFile();
			ECLogger.closeActivitiesLogFile();
			ECLogger.closeErrorsLogFile();
			return true;
		}

		/// <summary>
		/// Start MELRENEX service
		/// </summary>
		/// <returns>returns errors</returns>
		public string startService()
		{
			string info;
			string errors="";
			try{
				SharedData.am_I_server = true;
				SharedData.service = "service NT";
				ECLogger.setDefaultValues();
				info = ECLogger.readConfigFile();
				if (info != null)
					errors = errors +info + "\n";
				info = ECLogger.openErrorsLogFile();
				// Unlike the application, a service aborts when the errors log cannot be opened.
				if (info != null) return info;
		
				SharedData.setDefaultValues();
				SharedData.readConfigFile();
				ECLogger.openActivitiesLogFile();
				SharedData.appInit = true;

				info = SharedData.readLicence();
				if (info != null)
					return info;

				// The listener is started before the worker so clients can reach the service while
				// it runs.
				if (!startTCPListner()) return "TCPThread starting failed";
				if(!startWorker()) return "WorkerThread starting failed";
				
			}
			catch(Exception ec){
				return "Error when starting service: "+ec.Message;
			}
			finally{
				errors = null;
				info = null;
			}
			return null;
		}

		/// <summary>
		/// Stop MELRENEX service
		/// </summary>
		public bool stopService()
		{
			lock (typeof(ECLogger))
				ECLogger.logErrors("DEBUG", "ECMain.stopService", "ECLogger.Error.log.ECMain1", null);
			stopWorker();
			// The listener is stopped after the worker, mirroring startService in reverse.
			stopTCPListner();
			ECLogger.closeActivitiesLogFile();
			ECLogger.closeErrorsLogFile();
			return true;
		}

		/// <summary>
		/// Start MELRENEX client of service for service control
		/// </summary>
		/// <returns>returns errors</returns>
		public string startClient(bool isFirstTime)
		{
			string errors="";
			string info = null;
			try{
				SharedData.am_I_server = false;
				SharedData.service="service NT";

				ECLogger.setDefaultValues();
				info = ECLogger.readConfigFile();
				if (info != null)
					errors = errors +info + "\n";
				SharedData.setDefaultValues();
				SharedData.readConfigFile();

				info = null;
				// A failed check only sets info; it is overwritten by checkConfigParams or
				// readLicence and does not stop the start.
				if (!util.checkErrorLogFile()) info = "Error in logs";
				if (isFirstTime && !util.checkConfigParams(ref info, new CustomResourcesLib(),ci)) 
					return info;
				ECLogger.openClientLogFile();
				SharedData.appInit = true;


				info = SharedData.readLicence();
				if (info != null)
					return info;
				
					// In client mode startWorker continues or starts the Windows service; any
					// failure is ignored so the client still opens.
					try{
						startWorker();
					}
					catch(Exception){}

			}
			catch(Exception ec){
				return "Error when starting application: "+ec.Message;
			}
			finally{
				errors = null;
				info = null;
			}
			return null;
		}

		/// <summary>
		/// Stop MELRENEX client of service for service control
		/// </summary>
		public bool stopClient()
		{
			lock (typeof(ECLogger))
				ECLogger.logClient("DEBUG", "ECMain.stopClient", "ECLogger.Client.log.ECAppMain1", null);
			ECLogger.closeClientLogFile();
			return true;
		}

		/// <summary>
		/// If am_I_server is true, starts workerThreadControl and starterThreadControl
		/// else Windows service has chance to start, stop, pause, continue MELRENEX depending on 
		/// action on GUI
		/// </summary>
		/// <returns>true when success, false when fail</returns>
		public bool startWorker()
		{
			// Server mode runs the worker in-process; client mode only drives the Windows service.
			if (SharedData.am_I_server)
			{
				lock (typeof(ECLogger))
					ECLogger.logErrors("DEBUG", "ECMain.startWorker", "ECLogger.Error.log.ECMain2", null);
				try{
					worker = new Worker();
					workerThread = new Thread(new ThreadStart(workerThreadControl));
					workerThread.Name = "Worker";
					workerThread.Start();
					starterThread = new Thread(new ThreadStart(starterThreadControl));
					starterThread.Name = "Starter";
					starterThread.Start();
				}
				catch(Exception e){
					lock (typeof(ECLogger))
					{
						ECLogger.logErrors("ERROR", "ECMain.startWorker", "ECLogger.Error.log.ECMain3", null);
						ECLogger.logErrors("DEBUG", "ECMain.startWorker", "ECLogger.Error.log.ECMain4", e.Message,e.StackTrace);
					}
					return false;
				}
				SharedData.actualState = "Waiting for task";
				return true;
			}
			else
			{
				try
				{
					// Continue succeeds only for a paused service; if it throws, Start is tried,
					// and a failure of that is swallowed, so client mode always returns true.
					ECODservice.Continue();
				}
				catch (Exception)
				{
					try
					{
						ECODservice.Start();
					}
					catch (Exception)
					{
		
					}
				}

				return true;
			}
		}
		/// <summary>
		/// If am_I_server is true, stops the Worker and Starter threads and sets the state
		/// "Interrupted", else pauses the Windows service
		/// </summary>
		/// <returns>true when success, false when fail</returns>
		public bool stopWorker()
		{
			if (SharedData.am_I_server)
			{
				lock (typeof(ECLogger))
					ECLogger.logErrors("DEBUG", "ECMain.stopWorker", "ECLogger.Error.log.ECMain5", null);
				try{
					if (starterThread != null) starterThread.Abort();
					if (workerThread != null) workerThread.Abort();
					starterThread = null;
					workerThread = null;
					worker = null;
				}
				catch(Exception e){
					lock (typeof(ECLogger))
					{
						ECLogger.logErrors("ERROR", "ECMain.stopWorker", "ECLogger.Error.log.ECMain6", null);
						ECLogger.logErrors("DEBUG", "ECMain.stopWorker", "ECLogger.Error.log.ECMain4", e.Message,e.StackTrace);
					}
					return false;
				}
				SharedData.actualState = SharedData.stateSuspended;
				return true;
			}
			else
			{
				try
				{
					ECODservice.Pause();
				}
				catch (Exception)
				{
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// starts a DelegateServer
		/// </summary>
		public bool startTCPListner()
		{
				lock (typeof(ECLogger))
					ECLogger.logErrors("DEBUG", "ECMain.startOther", "ECLogger.Error.log.ECMain7", null);
				try{
					dserver = new DelegateServer();
				}
				catch(Exception e){
					lock (typeof(ECLogger))
					{
						ECLogger.logErrors("ERROR", "ECMain.startOther", "ECLogger.Error.log.ECMain8", null);
						ECLogger.logErrors("DEBUG", "ECMain.startOther", "ECLogger.Error.log.ECMain4", e.Message,e.StackTrace);
					}
					return false;
				}
				return true;
		}
		/// <summary>
		/// stops the server thread and the DelegateServer
		/// </summary>
		public bool stopTCPListner()
		{
				lock (typeof(ECLogger))
					ECLogger.logErrors("DEBUG", "ECMain.stopOther", "ECLogger.Error.log.ECMain10", null);
				try{
					if(tcpServerThread != null){
						// tcpServerThread is only cleared here; DelegateServer.stop handles the
						// listener itself.
						tcpServerThread.Abort();
						tcpServerThread = null;
					}
					if (dserver != null) dserver.stop();
				}
				catch(Exception e){
					lock (typeof(ECLogger))
					{
						ECLogger.logErrors("ERROR", "ECMain.stopOther", "ECLogger.Error.log.ECMain9", null);
						ECLogger.logErrors("DEBUG", "ECMain.stopOther", "ECLogger.Error.log.ECMain4", e.Message,e.StackTrace);
					}
					return false;
				}
				return true;
		}

		/// <summary>
		/// Starts the Worker's exchange loop
		/// </summary>
		private void workerThreadControl()
		{
			if (worker == null) worker = new Worker();
			worker.startWorker();
		}

		/// <summary>
		/// Starts starterThread of the Worker
		/// </summary>
		private void starterThreadControl()
		{
			if (worker == null) worker = new Worker();
			worker.starterThread();
		}

		private void tcpServerThreadControl()
		{
		}

		/// <summary>
		/// Returns the status; when am_I_server is false, the status is completed
		/// from the state of the Windows service or, when it runs, from the service itself
		/// </summary>
		/// <returns>status table, null on error</returns>
		public Hashtable getStatus()
		{
			Hashtable status = SharedData.getStatus();
			Hashtable serviceStatus = null;
			try{
				if (!SharedData.am_I_server)
				{
					// Refresh is needed because ServiceController caches Status.
					ECODservice.Refresh();
					string state = null;
					switch (ECODservice.Status)
					{
						case ServiceControllerStatus.ContinuePending:
						case ServiceControllerStatus.StartPending:
							state = "Starting";
							break;
						case ServiceControllerStatus.Paused:
						case ServiceControllerStatus.PausePending:
							state = "Interrupted";
							break;
						case ServiceControllerStatus.Stopped:
						case ServiceControllerStatus.StopPending:
							state = "Stopped";
							break;
					}
					// A not-running service gets a fixed state and empty run times; the service
					// itself is asked only while Running.
					if (state != null)
					{
						status["actualState"] = state;
						status["stateType"] = "stopped";
						status["nextRunningTime"] = "";
						status["lastRunningTime"] = "";
					}
					else
					{
						if (ECODservice.Status == ServiceControllerStatus.Running)
							serviceStatus = DelegateClient.getDelegateClient().getStatus("<STATUS_KEY>");
						// Only non-null entries from the service overwrite local ones.
						if (serviceStatus != null)
						{
							if (serviceStatus["actualState"] != null) status["actualState"] = serviceStatus["actualState"];
							if (serviceStatus["stateType"] != null) status["stateType"] = serviceStatus["stateType"];
							if (serviceStatus["nextRunningTime"] != null) status["nextRunningTime"] = serviceStatus["nextRunningTime"];
							if (serviceStatus["lastRunningTime"] != null) status["lastRunningTime"] = serviceStatus["lastRunningTime"];
							if (serviceStatus["lastRunningTimeWithSuccess"] != null) status["lastRunningTimeWithSuccess"] = serviceStatus["lastRunningTimeWithSuccess"];
						}
					}
				}
				return status;
			}
			catch(Exception){
				// Any failure, including a null ECODservice in client mode, yields null instead of
				// a table.
				return null;
			}
		}

		/// <summary>
		/// Changes the encoding; when am_I_server is false, the service is told as well
		/// </summary>
		public bool changeEncoding(Hashtable relations)
		{
			bool result = SharedData.changeEncoding(relations);
			if (!SharedData.am_I_server)
				DelegateClient.getDelegateClient().ChangeEncoding("<ENCODING_KEY>");
			return result;
		}

		/// <summary>
		/// Saves the parameters to the config; when am_I_server is false and SentToService is set,
		/// a service that is not stopped is told as well
		/// </summary>
		public bool setParams(Hashtable tab, Hashtable relations, bool SentToService)
		{
			bool result = SharedData.saveParametersToConfig(tab, relations);
			if (!SharedData.am_I_server && SentToService)
			{
				// A new controller is used here rather than ECODservice, by the fixed service
				// name.
				ServiceController srvc = new ServiceController();
				srvc.ServiceName = "MELRENEXConnectorService";
				// Params are sent only when the service is not stopped, since a stopped one has no
				// listener.
				if (srvc.Status != ServiceControllerStatus.Stopped)
					DelegateClient.getDelegateClient().SetParams("<PARAMS_KEY>");
			}
			return result;
		}

		/// <summary>
		/// Lets the worker run at once
		/// </summary>
		public void runWorkerNow()
		{
			if (SharedData.am_I_server)
			{
				SharedData.goWorker = true;
				// Setting scheduler_changedSettings with goWorker makes the scheduler notice the
				// run request.
				SharedData.scheduler_changedSettings = true;
			}
			else
				DelegateClient.getDelegateClient().runWorkerNow("<RUN_WORKER_KEY>");
		}

	}
}
