/*
 * Replaces the updater's own binaries in place and restarts it. Main takes a session id and an
 * install folder from the command line, then stops the two updater executables. It keeps each
 * current file as an "_old" copy, gives its "_new" copy the current name, and starts the service
 * executable. If the swap or the start fails, the _old copies are renamed back, chosen by the
 * per-step flags BackupFiles set, and the start is tried again; whenever the arguments are
 * accepted, any leftover _old and _new files are deleted at the end. Config supplies registry or
 * config.xml settings, LogStruct carries log entries, and Service1 with its result types is a SOAP
 * client.
 */
using System;
using System.IO;
using System.Web.Services;
using UpdaterForUpdater;
using System.Xml.Serialization;


namespace UpdaterForUpdater
{
	/// <summary>
	/// One instance is built by Main per run. Its methods must run in the order KillUpdater,
	/// BackupFiles, StartUpdater, because ReverseBackupFiles decides what to restore from the flags
	/// BackupFiles leaves behind.
	/// </summary>
	class UpdaterForUpdater
	{
		/// <summary>
		/// Set by Main before the instance is built. Paths are formed by plain concatenation, so it
		/// must end with a path separator, e.g. "C:\App\" + "UpdateLib.dll".
		/// </summary>
		private static string base_path;
		/// <summary>
		/// Each of the three names must contain exactly one dot: the constructor splits on '.' and
		/// keeps only the first two parts to build the _old and _new names.
		/// </summary>
		private string APP_FILE = "UpdateStarterForService.exe";
		private string SERV_FILE = "UpdateApplication.exe";
		private string LIB_FILE = "UpdateLib.dll";
		
		/// <summary>
		/// Results of the three main phases, written by Main in order; a later one stays false if
		/// an earlier one failed.
		/// </summary>
		public bool OK_KILL=false;
		public bool OK_BACKUP=false;
		public bool OK_START=false;

		/// <summary>
		/// Derived in the constructor, e.g. "UpdateLib.dll" gives "UpdateLib_old.dll" and
		/// "UpdateLib_new.dll"; all are relative to base_path.
		/// </summary>
		private string old_app_file;
		private string new_app_file;
		private string old_serv_file;
		private string new_serv_file;
		private string old_lib_file;
		private string new_lib_file;
		private string serv_name;
		//parametry oznaczające poprawne wykonanie sie funkcji
		private bool OK_APP_CURR_TO_OLD_REN = false;
		/// <summary>
		/// With the flag above, these record how far BackupFiles got, in the order app, lib,
		/// service, and current-to-old before new-to-current. ReverseBackupFiles picks its restore
		/// set from the longest run of true flags.
		/// </summary>
		private bool OK_APP_NEW_TO_CURR_REN = false;
		private bool OK_SERV_CURR_TO_OLD_REN = false;
		private bool OK_SERV_NEW_TO_CURR_REN = false;
		private bool OK_LIB_CURR_TO_OLD_REN = false;
		private bool OK_LIB_NEW_TO_CURR_REN = false;

		private Loger loger;
		private Config config;
		private AppOperations appOp;
		/// <summary>
		/// Konstruktor 
		/// </summary>
		public UpdaterForUpdater()
		{
			// Config is built with 1 so its settings come from the registry under
			// SOFTWARE\DalneRix\Updater rather than from config.xml.
			loger = new Loger(3);
			this.config = new Config(loger,1); // podaj 1 w konstruktorze bo klasa ta uruchamiana jest tylko wtedy gdy app jest service
			// ReadConfig throws if a required registry value is missing. The constructor does not
			// catch it, so Main stops before any file is stopped or renamed.
			this.config.ReadConfig();
			try
			{
				// A failure while passing the ids to the logger is swallowed so the update still
				// goes ahead.
				loger.SetAddParams(this.config.GroupId, this.config.ClientId, this.config.WebServiceName);
			}
			catch(Exception ex)
			{
			}


			appOp = new AppOperations(loger);
			// Example: "UpdateStarterForService.exe" splits into "UpdateStarterForService" and
			// "exe", giving "UpdateStarterForService_old.exe" and
			// "UpdateStarterForService_new.exe".
			string[] app_nt = APP_FILE.Split(new Char[] {'.'});
			
			old_app_file = app_nt[0] + "_old." + app_nt[1];
			new_app_file = app_nt[0] + "_new." + app_nt[1];

			string[] lib_nt = LIB_FILE.Split(new Char[] {'.'});
			
			old_lib_file = lib_nt[0] + "_old." + lib_nt[1];
			new_lib_file = lib_nt[0] + "_new." + lib_nt[1];
			
			string[] serv_nt = SERV_FILE.Split(new Char[] {'.'});
			serv_name = serv_nt[0];
			// The service names take their extension from the APP_FILE split, so
			// "UpdateApplication" becomes "UpdateApplication_old.exe".
			old_serv_file = serv_nt[0] + "_old." + app_nt[1];
			new_serv_file = serv_nt[0] + "_new." + app_nt[1];


		}
		[STAThread]
		public static void Main(string[] args)
		{
			base_path="";
			// With fewer than two arguments nothing at all is done. args[0] is the session id. The
			// rest are joined with single spaces to rebuild a folder split at its spaces, e.g.
			// {"id","C:\My","App\"} gives "C:\My App\".
			if(args.Length >= 2)
			{	
				for(int i=1;i<=args.Length-1;i++)
				{
					base_path += args[i];
					if(i<args.Length-1) base_path += " ";
				
				}
				UpdaterForUpdater upd = new UpdaterForUpdater();
			
				// The session id is set only after construction, so entries logged while reading
				// config do not carry it.
				upd.loger.SessionGuid = args[0];
				// If stopping fails, no file is renamed and no start is attempted; only the
				// cleanup at the end runs.
				upd.OK_KILL = upd.KillUpdater();
				if(upd.OK_KILL)
				{
					upd.OK_BACKUP = upd.BackupFiles();
					if(upd.OK_BACKUP)
					{
						upd.OK_START = upd.StartUpdater();
						if(!upd.OK_START) //jak nie start new to restore backup i wystartuj restorowany stary
						{
							// Puts the _old copies back under the current names and starts that
							// restored version; the result of this second start is not checked.
							upd.ReverseBackupFiles();
							upd.StartUpdater();
						}
					}
					else
					{
						// BackupFiles stopped at some step; the flags it set decide which files
						// are renamed back before restarting.
						upd.ReverseBackupFiles();
						upd.StartUpdater();
					}
				}
				// Runs after every outcome above, removing any _old and _new files still in
				// base_path.
				upd.DelOldNew();
			}
		}
		/// <summary>
		/// Metoda rozpoczyna procedurę updatowania. 
		/// </summary>
		private bool KillUpdater()
		{
			VersionInfo appVersion;
			appVersion = new VersionInfo();
			appVersion.majorVersion="";
			appVersion.minorVersion="";
			appVersion.buildNumber="";
			try
			{
				// Stops the starter before the service executable. Both stops receive the same
				// VersionInfo with empty fields. An exception from either ends the method with
				// false, and the second stop is skipped if the first throws.
				appOp.ApplicationStop(APP_FILE,appVersion);
				appOp.ApplicationStop(SERV_FILE,appVersion);
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message + " : " + ex.StackTrace);
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,"UpdaterForFiles.KillUpdater",ex.Message,ex.ToString(),""));
				LocalLog(ex.Message + " : " + ex.StackTrace);
				return false;
			}
			loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO,"UpdaterForUpdater.Main","Operacja zatrzymania updatera zakończyła się pomyślnie","","")); 

			return true;
		}
		/// <summary>
		/// Metoda backupuje pliki
		/// </summary>
		private bool BackupFiles()
		{
			// Each step must succeed before the next. The current file is first kept as _old, then
			// the _new file takes its name. On the first failure the method returns false, and
			// every later flag stays false for ReverseBackupFiles.
			OK_APP_CURR_TO_OLD_REN = RenameFile(APP_FILE,old_app_file);
			if(!OK_APP_CURR_TO_OLD_REN) return false; 
				
			OK_APP_NEW_TO_CURR_REN = RenameFile(new_app_file,APP_FILE);
			if(!OK_APP_NEW_TO_CURR_REN) return false; 

			OK_LIB_CURR_TO_OLD_REN = RenameFile(LIB_FILE,old_lib_file);
			if(!OK_LIB_CURR_TO_OLD_REN) return false; 
				
			OK_LIB_NEW_TO_CURR_REN = RenameFile(new_lib_file,LIB_FILE);
			if(!OK_LIB_NEW_TO_CURR_REN) return false; 
			

			OK_SERV_CURR_TO_OLD_REN = RenameFile(SERV_FILE,old_serv_file);
			if(!OK_SERV_CURR_TO_OLD_REN) return false; 

			OK_SERV_NEW_TO_CURR_REN = RenameFile(new_serv_file,SERV_FILE);
			if(!OK_SERV_NEW_TO_CURR_REN) return false; 
			
			loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO,"UpdaterForUpdater.Main","Operacja backupu zakończyła się pomyślnie","",""));

			return true;			
		}
		/// <summary>
		/// Odzyskuje  
		/// </summary>
		private void ReverseBackupFiles()
		{
			bool ok_rename = false;
			// Checks from the most to the least complete backup state. If the service
			// current-to-old rename succeeded, all three _old copies are renamed back. If only the
			// lib current-to-old rename was reached, app and lib are restored. If only app renames
			// succeeded, only the app is restored; with no flag set nothing happens.
			if(OK_APP_CURR_TO_OLD_REN && OK_APP_NEW_TO_CURR_REN && OK_LIB_CURR_TO_OLD_REN && OK_LIB_NEW_TO_CURR_REN && OK_SERV_CURR_TO_OLD_REN && OK_SERV_NEW_TO_CURR_REN)
			{
				ok_rename = RenameFile(old_app_file,APP_FILE);
				ok_rename = RenameFile(old_lib_file,LIB_FILE);
				ok_rename = RenameFile(old_serv_file,SERV_FILE);
			}
			else
			{
				if(OK_APP_CURR_TO_OLD_REN && OK_APP_NEW_TO_CURR_REN && OK_LIB_CURR_TO_OLD_REN && OK_LIB_NEW_TO_CURR_REN && OK_SERV_CURR_TO_OLD_REN)
				{
					ok_rename = RenameFile(old_app_file,APP_FILE);
					ok_rename = RenameFile(old_lib_file,LIB_FILE);
					ok_rename = RenameFile(old_serv_file,SERV_FILE);
				}
				else
				{
					if(OK_APP_CURR_TO_OLD_REN && OK_APP_NEW_TO_CURR_REN && OK_LIB_CURR_TO_OLD_REN && OK_LIB_NEW_TO_CURR_REN)
					{
						// Example: the lib new-to-current rename failed, so UpdateLib.dll is gone.
						// UpdateLib_old.dll is renamed back to it, and the app's _old copy
						// overwrites the new starter already placed under APP_FILE.
						ok_rename = RenameFile(old_app_file,APP_FILE);
						ok_rename = RenameFile(old_lib_file,LIB_FILE);
					}
					else
					{
						if(OK_APP_CURR_TO_OLD_REN && OK_APP_NEW_TO_CURR_REN && OK_LIB_CURR_TO_OLD_REN)
						{
							ok_rename = RenameFile(old_app_file,APP_FILE);
							ok_rename = RenameFile(old_lib_file,LIB_FILE);

						}
						else
						{
							if(OK_APP_CURR_TO_OLD_REN && OK_APP_NEW_TO_CURR_REN)
							{
								ok_rename = RenameFile(old_app_file,APP_FILE);
							}
							else
							{
								if(OK_APP_CURR_TO_OLD_REN)
								{
									ok_rename = RenameFile(old_app_file,APP_FILE);
								}
							}
						}
					}
				}
			}
			// ok_rename is overwritten by each rename, so this entry reflects only the last rename
			// tried. Nothing is logged when no flag was set.
			if(ok_rename)
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO,"UpdaterForUpdater.ReverseBackup","Operacja odzyskiwania z backupu zakończyła się pomyślnie","",""));
		}

		/// <summary>
		/// kasuje pliki old i new
		/// </summary>
		private void DelOldNew()
		{
			// Old copies are deleted first, then new ones. The first exception skips the remaining
			// deletes and is only logged.
			try
			{
				if(System.IO.File.Exists(base_path + old_app_file))
				{
					System.IO.File.Delete(base_path + old_app_file);
				}
				if(System.IO.File.Exists(base_path + old_lib_file))
				{
					System.IO.File.Delete(base_path + old_lib_file);
				}
				if(System.IO.File.Exists(base_path + old_serv_file))
				{
					System.IO.File.Delete(base_path + old_serv_file);
				}
				if(System.IO.File.Exists(base_path + new_app_file))
				{
					System.IO.File.Delete(base_path + new_app_file);
				}
				if(System.IO.File.Exists(base_path + new_lib_file))
				{
					System.IO.File.Delete(base_path + new_lib_file);
				}
				if(System.IO.File.Exists(base_path + new_serv_file))
				{
					System.IO.File.Delete(base_path + new_serv_file);
				}
				

			}
			catch(System.Exception ex)
			{
				
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,"UpdaterForFiles.DelOldNew","Blad przy wymazywaniu plikow old i new",ex.StackTrace,""));
				LocalLog(ex.Message + ":" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Zmieniamy nazwę oryginalnego pliku
		/// </summary>
		/// <param name="old_name">Oryginalna nazwa pliku</param>
		/// <param name="new_name">Nowa nazwa pliku</param>
		private bool RenameFile(string old_name,string new_name)
		{
			// Done as copy-with-overwrite followed by delete, so an existing file at the target
			// name is replaced rather than causing an error. A missing source is logged and
			// returns false.
			if(System.IO.File.Exists(base_path + old_name))
			{
				try
				{					
					System.IO.FileInfo fi;
					fi = new System.IO.FileInfo(base_path + old_name);
					// If the copy succeeds but the delete throws, both files exist and the method
					// still returns false.
					fi.CopyTo(base_path + new_name,true);
					fi.Delete();
				}
				catch(Exception ex)
				{
					loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,"UpdaterForFiles.RenameFile","Nie udala sie zamiana nazwy pliku z " + old_name + " na " + new_name,ex.StackTrace,""));
					LocalLog(ex.Message + ":" + ex.StackTrace);
					return false;
				}
			}
			else
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,"UpdaterForFiles.RenameFile","Plik " + old_name + " nie istnieje","",""));
				LocalLog("ERROR:UpdaterForFiles.RenameFile:Plik " +base_path + old_name + " nie istnieje");
				return false;
			}
			return true;
		}

		private bool StartUpdater()
		{
			VersionInfo appVersion;
			appVersion = new VersionInfo();
			appVersion.majorVersion="";
			appVersion.minorVersion="";
			appVersion.buildNumber="";
			try
			{
				// Only SERV_FILE is started, from base_path, with empty version fields; any
				// exception means false and leaves OK_START false in Main.
				appOp.ApplicationStart(base_path,SERV_FILE,"",appVersion,true,false);
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message + " : " + ex.StackTrace);
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,"UpdaterForFiles.StartUpdater",ex.Message,ex.ToString(),""));
				LocalLog(ex.Message + " : " + ex.StackTrace);
				return false;
			}
			loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.INFO,"UpdaterForUpdater.Main","Operacja startu updatera zakończyła się pomyślnie","",""));
			return true;

		}


		/// <summary>
		/// Writes to the console only, as a local trace next to the loger entries.
		/// </summary>
		private void LocalLog(string message)
		{
			
			Console.WriteLine(message);
		}


	}
}


namespace UpdaterForUpdater
{
   

	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol 
	{
		
		/// <remarks/>
		public Service1() 
		{
			// The parameterless constructor fixes the endpoint; the string constructor lets the
			// caller supply the service URL instead.
			this.Url = "http://203.0.113.34/MelrenexUpdaterServ/Service1.asmx";
		}
		
		/// <remarks/>
		public Service1(string s)
		{
			this.Url = s;
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetActualVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public VersionInfoResult GetActualVersion(string group, string client) 
		{
			// Synchronous SOAP call. Parameters are sent in this order, and the first element of
			// the response array is cast to the typed result.
			object[] results = this.Invoke("GetActualVersion", new object[] {
																				group,
																				client});
			return ((VersionInfoResult)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetActualVersion(string group, string client, System.AsyncCallback callback, object asyncState) 
		{
			// Starts the same call asynchronously. The matching End method must be given the
			// returned IAsyncResult to get the result or see any error.
			return this.BeginInvoke("GetActualVersion", new object[] {
																		 group,
																		 client}, callback, asyncState);
		}
		
		/// <remarks/>
		public VersionInfoResult EndGetActualVersion(System.IAsyncResult asyncResult) 
		{
			object[] results = this.EndInvoke(asyncResult);
			return ((VersionInfoResult)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVersionDescription", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public XmlDocumentResult GetVersionDescription(string group, string client) 
		{
			object[] results = this.Invoke("GetVersionDescription", new object[] {
																					 group,
																					 client});
			return ((XmlDocumentResult)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetVersionDescription(string group, string client, System.AsyncCallback callback, object asyncState) 
		{
			return this.BeginInvoke("GetVersionDescription", new object[] {
																			  group,
																			  client}, callback, asyncState);
		}
		
		/// <remarks/>
		public XmlDocumentResult EndGetVersionDescription(System.IAsyncResult asyncResult) 
		{
			object[] results = this.EndInvoke(asyncResult);
			return ((XmlDocumentResult)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ObjectResult GetFile(string group, string client, string file, VersionInfo version) 
		{
			// The VersionInfo is serialized into the request with the other arguments. The
			// result's value is typed object, so the caller must cast it.
			object[] results = this.Invoke("GetFile", new object[] {
																	   group,
																	   client,
																	   file,
																	   version});
			return ((ObjectResult)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetFile(string group, string client, string file, VersionInfo version, System.AsyncCallback callback, object asyncState) 
		{
			return this.BeginInvoke("GetFile", new object[] {
																group,
																client,
																file,
																version}, callback, asyncState);
		}
		
		/// <remarks/>
		public ObjectResult EndGetFile(System.IAsyncResult asyncResult) 
		{
			object[] results = this.EndInvoke(asyncResult);
			return ((ObjectResult)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddToLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void AddToLog(string group, string client, LogInfo log) 
		{
			// No result is returned; the response array is discarded.
			this.Invoke("AddToLog", new object[] {
													 group,
													 client,
													 log});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginAddToLog(string group, string client, LogInfo log, System.AsyncCallback callback, object asyncState) 
		{
			return this.BeginInvoke("AddToLog", new object[] {
																 group,
																 client,
																 log}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndAddToLog(System.IAsyncResult asyncResult) 
		{
			// Completes the asynchronous log call; a failure of the call surfaces here.
			this.EndInvoke(asyncResult);
		}
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class VersionInfoResult 
	{
		/// <remarks/>
		public VersionInfo value;
	
		/// <remarks/>
		public string errorCode;
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class VersionInfo 
	{
		
		/// <remarks/>
		public string majorVersion;
		
		/// <remarks/>
		public string minorVersion;
		
		/// <remarks/>
		public string buildNumber;
	}


	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class LogInfo 
	{
		
		/// <remarks/>
		public LogType type;
		
		/// <remarks/>
		public System.DateTime date;
		
		/// <remarks/>
		public string method;
		
		/// <remarks/>
		public string message;
		
		/// <remarks/>
		public string stack;
		
		/// <remarks/>
		public string majorVersion;
		
		/// <remarks/>
		public string minorVersion;
		
		/// <remarks/>
		public string buildNumber;
		
		/// <remarks/>
		public string filename;

		/// <remarks/>
		public string sesionguid;
	}


	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class ObjectResult 
	{
		/// <remarks/>
		public object value;
	
		/// <remarks/>
		public string errorCode;
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class XmlDocumentResult 
	{
		/// <remarks/>
		public System.Xml.XmlDocument value;
	
		/// <remarks/>
		public string errorCode;
	}


	/// <summary>
	/// Zajmuje sie pobieraniem wartosci konfiguracyjnych
	/// </summary>
	public class Config
	{
		private string idgrupy;
		private string idklienta;
		private string execname;
		private string execnamealt;
		private string servname;
		private string webserv;
		private string basepath;
		private string serviceexecname;
		/// <summary>
		/// 0 selects config.xml in the current working directory; any other value selects registry
		/// key SOFTWARE\DalneRix\Updater. ReadConfig and WriteConfig both branch on it.
		/// </summary>
		private int From = 0; //default = 0;
		
			
		/// <summary>
		/// Last deserialized config.xml contents; set only in XML mode.
		/// </summary>
		private config confxml;

		/// <summary>
		/// Starting value in milliseconds (60000 = one minute). The Interval getter may replace it
		/// with the registry value or with 86400000, which is one day.
		/// </summary>
		public int interval = 60000; //co minute
		private Loger loger;

		/// <summary>
		/// Shared registry key handle, assigned by ReadConfig and WriteConfig in registry mode.
		/// </summary>
		private Microsoft.Win32.RegistryKey rk = null;
			
		/// <summary>
		/// Also exposed through ReadableProgName. Null means not loaded yet, which makes BasePath
		/// call ReadConfig first.
		/// </summary>
		public string humanprogname = null;

		public Config(Loger l)
		{
			loger = l;
		}
		public Config(Loger l,int from)
		{
			loger = l;
			this.From = from;
		}
		#region "POLA"
		/// <summary>
		/// GroupId - indetyfikator grupy programow 
		/// </summary>
		public string GroupId
		{
			get
			{
				return idgrupy;
			}
			set
			{
				idgrupy = value;
			}
		}
		/// <summary>
		/// Nazwa głównego programu
		/// </summary>
		public string ExecName
		{
			get
			{
				return execname;
			}
			set
			{
				execname = value;
			}
		}
		#region ExecNameAlt
		public string ExecNameAlt
		{
			get
			{
				// Reads the registry on every get; CreateSubKey opens the key, creating it if
				// absent. When the value is missing it is created empty, and the stored field is
				// returned, null unless set earlier.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
				if(rk.GetValue("ExecNameAlt") != null)
				{
					ExecNameAlt = rk.GetValue("ExecNameAlt","").ToString();
				}
				else
				{
					rk.SetValue("ExecNameAlt","");
				}
				return execnamealt;
			}
			set
			{
				execnamealt = value;
			}
		}
		#endregion
		/// <summary>
		/// ClientId - indetyfikator grupy klienta
		/// </summary>
		public string ClientId
		{
			get
			{
				return idklienta;
			}
			set
			{
				idklienta = value;
			}
		}
		
		/// <summary>
		/// Nazwa web servisu
		/// </summary>
		public string WebServiceName
		{
			get
			{
				return webserv;
			}
			set
			{
				webserv = value;
			}
		}
		/// <summary>
		/// Nazwa glownego servisu
		/// </summary>
		public string ServiceName
		{
			get
			{
				return servname;
			}
			set
			{
				servname = value;
			}
		}
		public string ServiceExecName
		{
			get
			{
				return serviceexecname;
			}
			set
			{
				serviceexecname = value;
			}
		}
		/// <summary>
		/// Nazwa aplikacji używana w rejestrach
		/// </summary>
		public string ReadableProgName
		{
			get
			{
				return humanprogname;
			}
			set
			{
				humanprogname = value;
			}
		}
		public int Interval
		{
			get
			{
				try
				{
					Microsoft.Win32.RegistryKey rk;
					// If the value is missing, the current interval is written and returned. If it
					// is present but empty, the current interval is written, then the throw
					// reaches the catch, which returns 86400000. A non-numeric value also ends in
					// the catch. Example: a stored "120000" returns 120000.
					rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
					if(rk.GetValue("Interval") != null)
					{
						string intvalue;
						intvalue = rk.GetValue("Interval","").ToString();
						if(intvalue=="") 
						{
							rk.SetValue("Interval",interval);
							throw new Exception("");
						}
						interval = int.Parse(intvalue);
					}
					else
					{
						rk.SetValue("Interval",interval);
					}
				}
				catch
				{
					//Ustaw domyślny
					interval = 86400000;
				}
				return interval;
			}
			set
			{
				interval = value;
			}
		}
		/// <summary>
		/// The value is read from SOFTWARE\DalneRix under "&lt;ReadableProgName&gt;_basepath". For
		/// example, with ReadableProgName "X", the value name is "X_basepath". If the name is not
		/// loaded yet, ReadConfig runs first. An empty name or an empty path throws.
		/// </summary>
		public string BasePath
		{
			get
			{
				Microsoft.Win32.RegistryKey rk;
				// Always rereads the registry; the basepath field is written on success but never
				// read back here.
				rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix");
					//SOFTWARE\DalneRix\nazwaprogramu
				if(humanprogname == null) ReadConfig();
				if(humanprogname == "") 
				{
					throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");
					
				}
				string bpth;
				bpth = rk.GetValue(humanprogname + "_basepath","").ToString();
				if(bpth != "") 
				{
					basepath = bpth;
					return bpth;
				}
				else 
				{
					throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
				}
			}
			set
			{
				// Only stores the field; the getter ignores it.
				basepath = value;
			}
		}

		#endregion
		
		/// <summary>
		/// Fills the properties from the source chosen by From. Any error is logged and rethrown,
		/// so callers such as the UpdaterForUpdater constructor see the failure.
		/// </summary>
		public void ReadConfig()
		{		
			
			// In XML mode, humanprogname is always set to "MELRENEXConnector" rather than read from
			// the file.
			if(From==0)
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(config));
					// config.xml is opened relative to the current working directory, so the
					// process must be started there in XML mode.
					using(System.IO.FileStream fs = new System.IO.FileStream("config.xml", System.IO.FileMode.Open))
					{
						confxml = (config)serializer.Deserialize(fs);
						ExecName = confxml.execname;
						ServiceName = confxml.servicename;
						GroupId = confxml.idgrupy;
						ClientId = confxml.idklienta;
						WebServiceName = confxml.webservice;
						humanprogname = "MELRENEXConnector";
						fs.Close();
					}
					// An empty client id makes WriteConfig rewrite config.xml with "01", but
					// ClientId in memory stays empty for this run. A missing idklienta element
					// leaves it null, and Equals then throws into the catch.
					if(ClientId.Equals(""))
					{
						this.WriteConfig("01");
					}
				}
				catch(Exception ex)
				{
					loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
					throw ex;
				}
			}
			else
			{
				
				try
				{
			
					// Each required value (all but ClientId) that is missing is created empty and
					// then causes an exception. Because of this, each run creates only the first
					// missing value and stops. Present but empty values are accepted as they are.
					rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
					
					if(rk.GetValue("ExecName")!=null)
					{
						ExecName = rk.GetValue("ExecName","").ToString();
					}
					else
					{
						rk.SetValue("ExecName","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
					
					if(rk.GetValue("ServiceName")!=null)
					{
						ServiceName = rk.GetValue("ServiceName","").ToString();
					}
					else
					{
						rk.SetValue("ServiceName","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
					if(rk.GetValue("GroupId")!=null)
					{
						GroupId = rk.GetValue("GroupId","").ToString();
					}
					else
					{
						rk.SetValue("GroupId","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
					if(rk.GetValue("ServiceEName")!=null)
					{
						serviceexecname = rk.GetValue("ServiceEName","").ToString();
					}
					else
					{
						rk.SetValue("ServiceEName","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
					if(rk.GetValue("ClientId")!=null)
					{
						ClientId = rk.GetValue("ClientId","").ToString();
					}
					else
					{
						rk.SetValue("ClientId","");
					}
					if(rk.GetValue("WebServiceName")!=null)
					{
						WebServiceName = rk.GetValue("WebServiceName","").ToString();
					}
					else
					{
						rk.SetValue("WebServiceName","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
					if(rk.GetValue("ReadableProgName")!=null)
					{
						humanprogname = rk.GetValue("ReadableProgName","").ToString();
					}
					else
					{
						rk.SetValue("ReadableProgName","");
						throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
					}
				}
				catch(Exception ex)
				{
					loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
					throw ex;
				}
			}
		}
		/// <summary>
		/// Called only from ReadConfig when the client id is empty. In XML mode FileMode.Create
		/// truncates config.xml and writes all five fields back, with idklt as the client id.
		/// </summary>
		private void WriteConfig(string idklt)
		{
			try
			{
				if(From==0)
				{
					XmlSerializer serializer = new XmlSerializer(typeof(config));
		
					using(System.IO.FileStream fs = new System.IO.FileStream("config.xml", System.IO.FileMode.Create))
					{
						config newconfxml = new config();
						newconfxml.execname = this.ExecName;
						newconfxml.servicename = this.ServiceName;
						newconfxml.idgrupy = idgrupy;
						newconfxml.idklienta= idklt;
						newconfxml.webservice = this.WebServiceName;
						serializer.Serialize(fs, newconfxml);
						fs.Close();
					}
				}
				else
				{			
					// In registry mode only ClientId is written; the other values are left as they
					// are.
					rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
					rk.SetValue("ClientId",idklt);
				}
			
			}
			catch(Exception ex)
			{
				loger.Log(new LogStruct(loger.SessionGuid,LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
				throw ex;
			}
		}

	}

   

	/// <summary>
	/// Zajmuje się logowaniem do serwera webowego 
	/// </summary>
	public class LogStruct
	{
		/// <summary>
		/// ToString writes the member name of the type, e.g. "ERROR".
		/// </summary>
		public enum errorType
		{
			ERROR,
			INFO,
			WARNING,
			DOWN,
			FILE,
			SUCCESS,
			START,
			SELF
		}

		public string method;
		public string myMessage;
		public string stack;
		public string majorVersion;
		public string minorVersion;
		public string buildNumber;
		public string filename;
		public string sesionguid;
		public errorType etype;
		/// <summary>
		/// Timestamp taken when the entry is constructed, not when it is logged or sent.
		/// </summary>
		public DateTime date = DateTime.Now;

		public LogStruct(string sguid,errorType et,string method, string mymessage,string stack, string filename,string majorVersion,string minorVersion,string buildNumber)
		{
			etype=et;
			this.method = method;
			myMessage = mymessage;
			this.stack = stack;
			this.majorVersion = majorVersion;
			this.minorVersion = minorVersion;
			this.buildNumber = buildNumber;
			this.filename = filename;
			this.sesionguid=sguid;
		}
		public LogStruct(string sguid,errorType et,string method, string mymessage,string stack, string filename)
		{
			etype=et;
			this.method = method;
			myMessage = mymessage;
			this.stack = stack;
			this.majorVersion = "";
			this.minorVersion = "";
			this.buildNumber = "";
			this.filename = "";
			this.sesionguid=sguid;
		}
		public LogStruct(string sguid)
		{
			etype=errorType.INFO;
			this.method = "";
			myMessage = "";
			this.stack = "";
			this.majorVersion = "";
			this.minorVersion = "";
			this.buildNumber = "";
			this.filename = "";
			this.sesionguid=sguid;
		}
		public override string ToString()
		{
			// Fields are joined with '+' in this order: date, session, type, message, method,
			// file, major, minor, build, stack. Example: an INFO entry with empty file, version
			// and stack ends in "+INFO+msg+method+++++".
			return date.ToString() + "+" + sesionguid + "+" + etype.ToString()+ "+" + myMessage + "+" + method + "+" + filename + "+" + majorVersion + "+" + minorVersion + "+" + buildNumber + "+" + stack;
		}
	}
	/// <summary>
	/// Keeps its own text and returns it from Message; the no-argument form reports
	/// "ComunicationException".
	/// </summary>
	public class ComunicationException:Exception
	{
		private string s;
		public ComunicationException(string s)
		{
			this.s = s;
		}
		public ComunicationException()
		{
			this.s = "ComunicationException";
		}
		public override string Message
		{
			get
			{
				return s;
			}
		}
	}

}


/// <summary>
/// XML shape with a NewDataSet root holding any number of config elements. ReadConfig and
/// WriteConfig serialize the config class below directly, whose fields map to elements of the same
/// names in the config.xsd namespace.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/config.xsd")]
[System.Xml.Serialization.XmlRootAttribute("NewDataSet", Namespace="http://tempuri.org/config.xsd", IsNullable=false)]
public class NewDataSet1 {
	
	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute("config")]
	public config[] Items;
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/config.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/config.xsd", IsNullable=false)]
public class config {
	
	/// <remarks/>
	public string idgrupy;
	
	/// <remarks/>
	public string idklienta;
	
	/// <remarks/>
	public string execname;
	
	/// <remarks/>
	public string servicename;
	
	/// <remarks/>
	public string webservice;
}
