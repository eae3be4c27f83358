/*
 * Stops and starts a desktop executable and a Windows service, logging each outcome through the
 * injected logger along with the major, minor and build numbers from a VersionInfo. Executables
 * are matched by process name, which is the file name up to ".exe". Services are driven through
 * ServiceController with a 60-second wait. After a service stops, CheckIfFree polls its executable
 * file until it can be opened for read/write. Most failures are logged and rethrown, but a failed
 * start of the alternate executable is only logged.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using System.IO;


using IUpdateLib;
using UpdateLib.WebReference;

namespace UpdateLib
{
	public class AppOperations : IAppOperations
	{
		
		private ILoger					loger;
		/// <summary>
		/// Wait limit shared by ServiceStop and ServiceStart; if the status is not reached within
		/// 60 seconds, WaitForStatus throws, and the catch blocks log and rethrow that exception.
		/// </summary>
		private TimeSpan				ts = new TimeSpan(0,0,60);

		public AppOperations(ILoger l)
		{
			loger = l;
		}

		public void ApplicationStop(string filename, VersionInfo vi)	  
		{
			
			try 
			{
                // For "App.exe" this gives "App", the process name without the extension. A name
                // without ".exe" makes IndexOf return -1, so Substring throws; that exception is
                // logged and rethrown.
                string trimmedname = filename.Substring(0, filename.IndexOf(".exe"));
                Process[] p = Process.GetProcessesByName(trimmedname);
                if (p.Length != 0)
                {
                    // Only the first process with that name is killed.
                    p[0].Kill();
                    // Blocks with no timeout until the killed process has exited.
                    p[0].WaitForExit();
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStop", "Zatrzymano aplikacje", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                }
                else
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStop", "Proba zatrzymania NIE wloczonej aplikacji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));

			}
			catch (Exception ex)
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR , "AppOperations.ApplicationStop", ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
				// Rethrows after logging, so the caller still sees the failure.
				throw(ex);
			}				
		}

		/// <summary>
		/// The main executable is started only when mainapp is true. The alternate is started only
		/// when t is true and filenamealt is non-empty and ends in ".exe". In both cases the start
		/// is skipped if a process with that name is already running.
		/// </summary>
		public void ApplicationStart(string baseDir, string filename, string filenamealt, VersionInfo vi, bool mainapp, bool t)						
		{
			try 
			{
				if (mainapp)
				{
                    string trimmedname = filename.Substring(0, filename.IndexOf(".exe"));
                    Process[] p = Process.GetProcessesByName(trimmedname);
                    if (p.Length == 0)
                    {
                        // The path is built by plain concatenation, so baseDir must already end
                        // with a directory separator.
                        Process MyProcess = System.Diagnostics.Process.Start(baseDir + filename);
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Wlaczono aplikacje", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }
                    else
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Proba wlaczenia WLONCZONEJ aplikacji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));

			    }
				
                // The EndsWith test guarantees that IndexOf below finds ".exe", so Substring
                // cannot get -1.
                if ((t) && (filenamealt != null)&&(filenamealt != "")&&(filenamealt.EndsWith(".exe")))
				{	
					// Failures here are caught and only logged, so the call does not fail even if
					// the alternate cannot start.
					try
					{
                        string trimmedname = filenamealt.Substring(0, filenamealt.IndexOf(".exe"));
                        Process[] p = Process.GetProcessesByName(trimmedname);
                        if (p.Length == 0)
                        {
                            // The logging session GUID and baseDir are passed as a space-separated
                            // command line.
                            Process MyProcessAlt = System.Diagnostics.Process.Start(baseDir + filenamealt, loger.SessionGuid + " " + baseDir);
                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Wlaczono aplikacje Alt " + filenamealt, "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        }
                        else
                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Proba wlaczenia WLONCZONEJ aplikacji Alt " + filenamealt, "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
					catch (Exception ex)
					{
						loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR , "AppOperations.ApplicationStart", "Blad przy starcir aplikacji Alt " + filenamealt, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
				}			
			}
			catch (Exception ex)
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR , "ApplicationStart", ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw(ex);
			}			

		}

		public void ServiceStop(string filename, string execname, VersionInfo vi)	  
		{
			try 
			{
				// An empty service name skips all work, and nothing is logged.
				if (filename != "")
				{
					ServiceController sc = new ServiceController();  
					sc.ServiceName = filename;

					// Only a service that reports Running is stopped; any other state, including
					// pending ones, is logged as not running.
					if ( ServiceControllerStatus.Running == sc.Status)
					{
						sc.Stop();			
						sc.WaitForStatus(ServiceControllerStatus.Stopped, ts);
					
						// After the service reports Stopped, this waits until execname can be
						// opened for read/write.
						CheckIfFree(execname);

						loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO , "ServiceStop", "Zatrzymano serwis", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
					else
					{
						loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO , "ServiceStop", "Proba zatrzymania NIE wlaczonego serwisu", "", "",  vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}

				}
			}
			catch (Exception ex)
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR , "ServiceStop", ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw(ex);
			}			
		}

		/// <summary>
		/// Tries up to three times to open the file for read/write. Each failure sleeps 5 seconds
		/// and then logs, so the worst case is about 15 seconds. Nothing is returned, so the caller
		/// carries on even if the file is still locked.
		/// </summary>
		private void CheckIfFree(string filename)
		{
			bool ret=false;
			int count = 3;

			while ((!ret)&&(count>0))
			{
				count--;

				try
				{
					FileStream m_fStream = null;
					m_fStream = new FileStream(filename,FileMode.Open,FileAccess.ReadWrite);
					ret = true;
					// Closes the handle at once, so the check does not itself leave the file
					// locked.
					m_fStream.Close();
				}
				catch
				{
					ret = false;
					Thread.Sleep(5000);
					loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO , "ServiceStop -> CheckIfFree", "Czekanie na zwolnienie uchwytu do pliku " + filename, "", ""));
				}
			}
		}

		public void ServiceStart(string filename, VersionInfo vi)
		{
			try 
			{
				if (filename != "")
				{
					ServiceController sc = new ServiceController();  
					sc.ServiceName = filename;

					// Only a service that reports Stopped is started; any other state is logged as
					// already running.
					if ( ServiceControllerStatus.Stopped == sc.Status)
					{
						sc.Start();			
						sc.WaitForStatus(ServiceControllerStatus.Running, ts); 

						loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO , "ServiceStart", "Wlaczono serwis ", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
					else
					{
						loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO , "ServiceStart", "Proba wlaczenia wlaczonego serwisu", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
				}
			}
			catch (Exception ex)
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR , "ServiceStop", ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw(ex);
			}			
		}

    }
}
