/*
 * Stops and starts processes and Windows services, logging each outcome through the shared Loger
 * along with the version numbers the caller supplies. A process is found by its file name with
 * everything from ".exe" onward removed, and it is started from baseDir plus that file name. A
 * service is driven through ServiceController, and each state change is awaited for at most 15
 * seconds. After a service stops, CheckIfFree retries opening the service's executable until the
 * open succeeds or three attempts pass. Most failures are logged as ERROR and rethrown to the
 * caller; a failure starting the alternate executable is only logged.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.ServiceProcess;

namespace UpdaterForUpdater
{
	/// <summary>
	/// Summary description for AppOperations.
	/// </summary>
	public class AppOperations
	{
		/// <summary>
		/// Shared logger; every entry written by this class carries its SessionGuid.
		/// </summary>
		Loger loger;
		/// <summary>
		/// Timeout for WaitForStatus in ServiceStop and ServiceStart, fixed at 15 seconds by the
		/// constructor.
		/// </summary>
		TimeSpan ts;

		public AppOperations(Loger l) 
		{ 
			loger=l;
			ts=new TimeSpan(0,0,15);
		}

		/// <param name="filename"></param>
		/// <param name="vi"></param>
		public void ApplicationStop(string filename, VersionInfo vi)
		{
			try 
			{ 
				// Process name is the text before the first ".exe", e.g. "app.exe" gives "app";
				// without ".exe" IndexOf returns -1, Substring throws, and the catch below logs
				// and rethrows.
				string proctokill= filename.Substring(0,filename.IndexOf(".exe"));
				Process[] procy= Process.GetProcessesByName(proctokill);
				if(procy.Length!=0)
				{ 
					// Only the first process found with that name is killed.
					procy[0].Kill();
					// Waits at most 120000 ms for the killed process to exit before logging the
					// stop.
					procy[0].WaitForExit(120*1000);
					loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO,"AppOperations.ApplicationStop","Zatrzymano aplikacje","","",vi.majorVersion, vi.minorVersion, vi.buildNumber));					
				} else 
				{ 
					loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO,"AppOperations.ApplicationStop","Proba zatrzymania NIE wloczonej aplikacji","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
				}
			} catch(Exception e) 
			{ 
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "AppOperations.ApplicationStop", e.Message,e.ToString(), "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
				// Rethrown after logging so the caller still sees the failure.
				throw e;
			}
		}

		/// <param name="baseDir"></param>
		/// <param name="filename"></param>
		/// <param name="filenamealt"></param>
		/// <param name="vi"></param>
		/// <param name="mainapp"></param>
		/// <param name="t"></param>
		public void ApplicationStart(string baseDir, string filename, string filenamealt, VersionInfo vi, bool mainapp, bool t)
		{
			try 
			{
				// The main executable starts only when no process with its name is running, so a
				// second instance is never launched.
				if(mainapp)
				{ 
					string proctokill= filename.Substring(0,filename.IndexOf(".exe"));
					Process[] procy= Process.GetProcessesByName(proctokill);
					if(procy.Length==0)
					{ 
						// baseDir is joined by plain concatenation, so it must already end with a
						// path separator.
						Process proc= Process.Start (baseDir+filename);
						loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart","Wlaczono aplikacje","","",vi.majorVersion, vi.minorVersion, vi.buildNumber));					
					} else 
					{ 
						loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart","Proba wlaczenia WLONCZONEJ aplikacji","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
				}
				// The EndsWith(".exe") check also guarantees that IndexOf below finds ".exe", so
				// Substring cannot get -1.
				if(t&&filenamealt!=null&&filenamealt!=""&&filenamealt.EndsWith(".exe"))
				{ 
					try { 
						string proctokill= filenamealt.Substring(0,filenamealt.IndexOf(".exe"));
						Process[] procy= Process.GetProcessesByName(proctokill);
						if(procy.Length==0)
						{ 
							// The alternate executable receives baseDir as its command-line
							// argument.
							Process proc= Process.Start (baseDir+filenamealt, baseDir);
							loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart","Wlaczono aplikacje Alt "+filenamealt,"","",vi.majorVersion, vi.minorVersion, vi.buildNumber));					
						} else 
						{ 
							loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart","Proba wlaczenia WLONCZONEJ aplikacji Alt "+filenamealt,"","",vi.majorVersion, vi.minorVersion, vi.buildNumber));
						}
					} catch(Exception e) 
					{ 
						// Errors in the alternate start are logged and swallowed, so they never
						// reach the outer catch or the caller.
						loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "AppOperations.ApplicationStart","Blad przy starcir aplikacji Alt "+filenamealt,e.ToString(), "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
				}
			} catch(Exception e) 
			{ loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ApplicationStart", e.Message,e.ToString(),"",vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw e;
			}
		}

		/// <param name="filename"></param>
		/// <param name="fileexecname"></param>
		/// <param name="vi"></param>
		public void ServiceStop(string filename, string fileexecname, VersionInfo vi)
		{
			try 
			{ 
				// An empty service name means there is no service to stop, and the method does
				// nothing.
				if(filename!="")
				{ 
					ServiceController service= new ServiceController();
					try { 
						service.ServiceName= filename;
						// Only a Running service is stopped; stopped, paused or pending states are
						// just logged.
						if(ServiceControllerStatus.Running==service.Status)
						{ 
							service.Stop();
							// WaitForStatus throws a timeout exception if Stopped is not reached
							// within 15 s; the outer catch logs it and rethrows.
							service.WaitForStatus(ServiceControllerStatus.Stopped, ts);
							
							// zaloza ze trzeba sprawdzic czy plik .exe serwisu nie jest wlaczony
							CheckIfFree(fileexecname);

							loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStop","Zatrzymano serwis","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
						} else 
						{ 
							loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStop","Proba zatrzymania NIE wlaczonego serwisu","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
						}
					} finally
					{ 
						// Runs whether or not Status, Stop or the wait threw, so the controller is
						// always released.
						if(service!=null) service.Dispose();
					}
				}
			} catch(Exception e) 
			{ 
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ServiceStop", e.Message,e.ToString(), "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw e;
			}
		}

		/// <param name="filename"></param>
		private void CheckIfFree(string filename)
		{ 
			//flaga mowiaca czy udalo si otworzyc plik
			bool ios=false;
			// Worst case is three failed opens, each followed by a 5-second sleep, so about 15
			// seconds; the method returns without an exception either way.
			int attempt=3;
			// 3 proby otworzenia pliku i sprawdzenia czy nie jest uzywany przez kogos

			while( !ios && attempt > 0 )
			{ 
				attempt--;
				try 
				{ 
					// Opening for ReadWrite fails while another process still holds the file, e.g.
					// a service executable that has not yet released it.
					FileStream fs=new FileStream(filename, FileMode.Open, FileAccess.ReadWrite);
					try
					{ 
						// Success ends the loop; the stream only probes access and is closed at
						// once.
						ios=true;
					} finally 
					{ 
						if(fs!=null) fs.Dispose();
					}
				} catch 
				{ 
					ios=false;
					// czeka sobie 5 sekund zanim powie ze nie moze miec dostepu
					
					Thread.Sleep(5000);
					// This entry carries no version numbers, unlike the other log calls in this
					// class.
					loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "CheckIfFree","Czekanie na zwolnienie uchwytu do pliku "+filename,"",""));
				}
			}
		}

		/// <param name="filename"></param>
		/// <param name="vi"></param>
		public void ServiceStart(string filename, VersionInfo vi)
		{
			try 
			{ 
				if(filename!="")
				{ 
					ServiceController service= new ServiceController();
					service.ServiceName= filename;
					// Only a Stopped service is started; running or pending states are just
					// logged.
					if(ServiceControllerStatus.Stopped==service.Status)
					{ 
						service.Start();
						// Throws a timeout exception if Running is not reached within 15 s; it is
						// logged and rethrown below.
						service.WaitForStatus(ServiceControllerStatus.Running, ts);
						loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStart","Wlaczono serwis ","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
					} else 
					{ 
						loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStart","Proba wlaczenia wlaczonego serwisu","", "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
					}
				}
			} catch(Exception e) 
			{ 
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ServiceStop", e.Message,e.ToString(), "",vi.majorVersion, vi.minorVersion, vi.buildNumber));
				throw e;
			}
		}
	}
}
