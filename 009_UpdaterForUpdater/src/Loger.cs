/*
 * Writes log entries to a dated file, to a web service, or to both, chosen by whereToLog: 1 is the
 * file, 2 is the web, 3 is both. Each constructor creates a new session GUID, reads the base
 * directory from the registry and builds the file name from the current date. A failure in that
 * setup reaches the caller as a ConfigurationException. Log turns a LogStruct into a text line
 * that is appended to the file. It can also turn the LogStruct into a LogInfo, which is sent
 * asynchronously through Service1 using the group, client and service values stored by
 * SetAddParams. Errors in either output are swallowed, so Log itself does not throw.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Configuration;

namespace UpdaterForUpdater
{
	/*Miejsce zapisu: 1 - plik, 2 - www, 3 - plik i www*/
	public class Loger
	{
		//Te rzeczy sa potrzebne do zdalnego logowania klientow
		private int whereToLog;
		/// <summary>
		/// Group, client and service identifiers passed to LogWeb; they stay null until
		/// SetAddParams stores all three.
		/// </summary>
		private string idGrupy;
		private string idKlienta;
		private string service;
		// ************

		private string logPath=null;
		private string logFileName=null;
		private string sesionguid;
		/// <summary>
		/// Callback handed to BeginAddToLog; it points to the empty asyncfunc.
		/// </summary>
		private AsyncCallback AsyncColback;

		/// <summary>
		/// Domyslny konstruktor logera ustawia wszystko na zapis do pliku
		/// updater_log_YEAR_MONTH_DAY.log
		/// </summary>
		public Loger()
		{
			// The default constructor writes to the file only.
			whereToLog=1;
			sesionguid=Guid.NewGuid().ToString();
			AsyncColback = new AsyncCallback(asyncfunc);
			try 
			{ logPath=BasePath;
				// The date is fixed here, so a Loger that lives past midnight keeps writing to the
				// file of the day it was created.
				logFileName=GenLogFileName("updater_log\\updater_log.log");
			} catch(ConfigurationException ce)
			{
				throw ce;
			} catch(Exception e) { throw new ConfigurationException("", e);}
		}

		/// <summary>
		/// Konstruktor logera wg whereToLog. W przypadku zapisu do pliku nazwa pliku
		/// jest generowana wedlug wzoru
		/// updater_log_YEAR_MONTH_DAY.log
		/// </summary>
		/// <param name="whereToLog"></param>
		public Loger(int whereToLog)
		{ 
			// Any value other than 1, 2 or 3 makes Log write nothing.
			this.whereToLog=whereToLog;
			sesionguid=Guid.NewGuid().ToString();
			AsyncColback = new AsyncCallback(asyncfunc);
			try 
			{ logPath=BasePath;
				logFileName=GenLogFileName("updater_log\\updater_log.log");
			} catch(ConfigurationException ce)
			{
				throw ce;
			} catch(Exception e) { throw new ConfigurationException("", e);}
		}

		/// <summary>
		/// Empty: the result of the asynchronous web call is never read.
		/// </summary>
		private void asyncfunc(IAsyncResult res)
		{
		}

		/// <summary>
		/// Zwraca sessionguid
		/// </summary>
		public string SessionGuid 
		{
			get {return sesionguid;}
			set {sesionguid=value;}
		}


		public void SetAddParams(string groupid, string klientid, string serv1name)
		{
			
			// All three values must be non-null; otherwise the method throws and leaves the
			// previous values unchanged.
			if((groupid!=null)&&(klientid!=null)&&(serv1name!=null))
			{ 
				idGrupy=groupid;
				idKlienta=klientid;
				service=serv1name;
			} else 
			{ 
				throw new Exception("Nie ustawione parametry logowania zdalnego");
			}
		}

		public void LogWeb(LogInfo li, string groupid, string klientid, string serv1name)
		{ 
			// A new Service1 is created for every entry.
			Service1 ser=new Service1(serv1name);
			try 
			{ 
				// Proxy settings are read from the registry on every web call.
				if(MELRENEXConnectorProxyEnabled)
				{ 
					ProxyClass pc=new ProxyClass(MELRENEXConnectorProxy, MELRENEXConnectorProxyLogin, MELRENEXConnectorProxyPass);
					ser.Proxy=pc.MyWebProxy;
				}
				// Begins the call and returns without waiting for it to finish.
				ser.BeginAddToLog(groupid , klientid, li, AsyncColback, new object());
			} finally 
			{ 
				// Disposed in the finally block, whether or not the begin call threw.
				if(ser!=null) ser.Dispose();
			}
		}

		/// <summary>
		/// Metoda wedlug parametru whereToLog zapisuje do pliku i/lub przez serwis www
		/// </summary>
		/// <param name="logStruct"></param>
		public void Log(LogStruct logStruct)
		{ 
			// Uses the mode fixed by the constructor.
			Logit(logStruct, whereToLog);
		}

		
		private void Logit(LogStruct logStruct, int whereToLog)
		{
			if((whereToLog==1)||(whereToLog==3))
			{ //ulozenie nazwy pliku do zalogowania
				// logPath and the relative name are concatenated directly, so the registry base
				// path must end with a separator.
				string filename=logPath+logFileName;
				FileStream aFileStream=null; 
				StreamWriter internalwriter=null;
				
				try 
				{ 
					string[] dir=logFileName.Split('\\');
					//Sprawdza czy nie ma katalogu docelowego do utworzenie wcale
					if(dir.Length>1) Directory.CreateDirectory(logPath+dir[dir.Length-2]);
					
					if(File.Exists(filename))
					{ 
						aFileStream = new FileStream(filename, FileMode.Append);
					} else 
					{ 
						aFileStream = new FileStream( filename, FileMode.Create);
					}
	            
					internalwriter = new StreamWriter(aFileStream);
					// One line per entry, in the format produced by LogStruct.ToString.
					internalwriter.WriteLine(logStruct.ToString());
					internalwriter.Close();
					aFileStream.Close();
				}
				catch(Exception e11) { }
			}

			if((whereToLog==2)||(whereToLog==3))
			{ LogInfo l=new LogInfo();
				l.date=logStruct.date;
				// Each errorType maps to the LogType member of the same name.
				switch (logStruct.etype)
				{ case LogStruct.errorType.ERROR:
						l.type=LogType.ERROR; break;
					case LogStruct.errorType.INFO:
						l.type=LogType.INFO; break;
					case LogStruct.errorType.WARNING:
						l.type=LogType.WARNING; break;
					case LogStruct.errorType.DOWN:
						l.type=LogType.DOWN; break;
					case LogStruct.errorType.FILE:
						l.type=LogType.FILE; break;
					case LogStruct.errorType.SUCCESS:
						l.type=LogType.SUCCESS; break;
					case LogStruct.errorType.SELF:
						l.type=LogType.SELF; break;
					case LogStruct.errorType.START:
						l.type=LogType.START; break;
				}
				l.method=logStruct.method;
				l.stack=logStruct.stack;
				l.buildNumber= logStruct.buildNumber;
				l.filename=logStruct.filename;
				l.majorVersion=logStruct.majorVersion;
				l.minorVersion=logStruct.minorVersion;
				l.message=logStruct.myMessage;
				l.sesionguid=logStruct.sesionguid;
				// Failures from LogWeb, such as unset parameters or network errors, are swallowed.
				try
				{ 
					//Logowanie musi zawierac kod klienta i id grupy 
					LogWeb(l, idGrupy, idKlienta, service);
				} catch (Exception e)
				{ 
				}
			}
		}

		/// <summary>
		/// Metoda generuje nazwe pliku wedlug daty
		/// </summary>
		/// <param name="logName"></param>
		/// <returns></returns>
		static private string GenLogFileName(string logName)
		{ string[] linked=logName.Split('.');
			if(logName=="") throw new ConfigurationException("Logger filename is empty in configuration file");
			if(linked.Length!=2) throw new ConfigurationException("In logger filename in configuration file there isn't one dot");
			// Inserts the date before the extension, without zero padding, e.g. month 3 becomes
			// "3", not "03".
			return linked[0]+"_"+DateTime.Now.Date.Year.ToString()+"_"+DateTime.Now.Date.Month.ToString()+"_"+DateTime.Now.Date.Day.ToString()+"."+linked[1];
		}

		/// <summary>
		/// Ustawia sobie BasePath z rejestru
		/// </summary>
		private string BasePath
		{ 
			get
			{ 
				string releasename=null;
				// CreateSubKey opens the key for writing, or creates it, so reading the path needs
				// write access to HKLM.
				RegistryKey key=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix");
				RegistryKey ukey=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
				// releasename is always null at this point, so the registry value is always read.
				if(releasename==null)
				{ 
					releasename=ukey.GetValue("ReadableProgName", "").ToString();
				}
				// Constructors turn this exception into a ConfigurationException.
				if(releasename=="") { throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");}
				// The base path comes from a value named after the program name plus "_basepath".
				string basepath=key.GetValue(releasename+"_basepath","").ToString();
				if(basepath!="")
				{ 
					return basepath;
				} else throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
			}
		}

		private string MELRENEXConnectorProxy
		{ 
			get 
			{ 
				RegistryKey ukey=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
				try 
				{ 
					// A missing value gives ""; a registry error also gives "".
					return ukey.GetValue("proxy_server", "").ToString();
				} catch(Exception e) { return "";}
			}
		}

		private bool MELRENEXConnectorProxyEnabled
		{ 
			get 
			{ 
				RegistryKey ukey=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
				try 
				{ 
					// Only the exact string "False" disables the proxy; a missing value ("")
					// counts as enabled.
					if(ukey.GetValue("proxy_enabled", "").ToString().Equals("False")) { return false;}
					else return true;
				} catch(Exception e) { return false;}
			}
		}

		private string MELRENEXConnectorProxyLogin
		{ 
			get 
			{ 
				RegistryKey ukey=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
				try 
				{ 
					// A missing value or a registry error gives "".
					return ukey.GetValue("proxy_user", "").ToString();
				} catch(Exception e) { return "";}
			}
		}

		private string MELRENEXConnectorProxyPass
		{ 
			get 
			{ 
				RegistryKey ukey=Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
				try 
				{ 
					// A missing value or a registry error gives "".
					return ukey.GetValue("proxy_pass", "").ToString();
				} catch(Exception e) { return "";}
			}
		}
	}
}
