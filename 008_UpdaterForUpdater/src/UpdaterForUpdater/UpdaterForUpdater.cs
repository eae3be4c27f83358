/*
 * Swaps in new versions of the updater's starter program, service program and library inside a
 * directory given on the command line. Main first stops the updater, then moves each current file
 * to an "_old" copy and each "_new" file into its place, and then starts the service again. If the
 * swap or the start fails, the "_old" copies are moved back and the service is started again.
 * Private flags record how far the swap got, so the rollback touches only files that were actually
 * moved. Every path is the static base_path joined to a file name.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Principal;

namespace UpdaterForUpdater
{
	class UpdaterForUpdater
	{
		/// <summary>
		/// The three file names being swapped; the constructor builds each one's "_old" and "_new"
		/// sibling names from them.
		/// </summary>
		private string APP_FILE = "UpdateStarterForService.exe";
		private string SERV_FILE  = "UpdateService.exe";
		private string LIB_FILE = "UpdateLib.dll";

		string old_app_file;
		string new_app_file;

		string old_serv_file;
		string new_serv_file;

		string old_lib_file;
		string new_lib_file;

		string serv_name;

		private Loger loger;
		private Config config;
		private AppOperations appOp;

		/// <summary>
		/// Outcome of each stage Main runs, in order: stop, swap, start.
		/// </summary>
		public bool OK_KILL = false;
		public bool OK_BACKUP = false;
		public bool OK_START = false;


		/// <summary>
		/// Set by BackupFiles one after another and left false for any step not reached;
		/// ReverseBackupFiles reads them to see how far the swap got.
		/// </summary>
		private bool OK_APP_CURR_TO_OLD_REN = false;
		private bool OK_APP_NEW_TO_CURR_REN = false;

		private bool OK_SERV_CURR_TO_OLD_REN = false;
		private bool OK_SERV_NEW_TO_CURR_REN = false;

		private bool OK_LIB_CURR_TO_OLD_REN = false;
		private bool OK_LIB_NEW_TO_CURR_REN = false;


		//---------------------------------------------------------------
		public UpdaterForUpdater()
		{
			loger = new Loger(3);
			this.config = new Config(loger,1);

			this.config.ReadConfig();
			// Any exception from handing the config's group, client and web service values to the
			// logger is swallowed, so the update goes ahead without them.
			try
			{
				loger.SetAddParams(this.config.GroupId, this.config.ClientId, this.config.WebServiceName);
			}
			catch
			{ 
			}

			appOp = new AppOperations(loger);

			// Splitting on '.' and keeping pieces 0 and 1 assumes one dot in the name:
			// "UpdateStarterForService.exe" gives "UpdateStarterForService_old.exe" and
			// "UpdateStarterForService_new.exe".
			string[] arr_split = APP_FILE.Split('.');
			this.old_app_file = arr_split[0]+"_old."+arr_split[1];
			this.new_app_file = arr_split[0]+"_new."+arr_split[1];


			string[] arr_split_lib = LIB_FILE.Split('.');
			this.old_lib_file = arr_split_lib[0]+"_old."+arr_split_lib[1];
			this.new_lib_file = arr_split_lib[0]+"_new."+arr_split_lib[1];

			string[] arr_split_serv = SERV_FILE.Split('.');
			// serv_name becomes "UpdateService" and is the name used to stop and start the
			// service; the service file names become "UpdateService_old.exe" and
			// "UpdateService_new.exe".
			serv_name = arr_split_serv[0];
			this.old_serv_file = arr_split_serv[0]+"_old."+arr_split[1];
			this.new_serv_file = arr_split_serv[0]+"_new."+arr_split[1];
		}

		/// <summary>
		/// Filled in by Main before any file work and joined to file names by plain concatenation,
		/// so it must end with a directory separator.
		/// </summary>
		static string base_path;
		[STAThread]
		public static void Main(string[] args)
		{

			// With fewer than two arguments nothing runs. Arguments after the first are rejoined
			// with single spaces, so a path split at spaces is rebuilt: {"id", "C:\Program",
			// "Files\App\"} gives "C:\Program Files\App\".
			if(args.Length >= 2) //przyjmuje sie, ze pierwszy parametr - sessionId, a pozostale to sciezka do katalogu gdzie sie wszystko toczy
			{
				for(int i=1; i<args.Length; i++)
				{
					base_path = base_path + args[i];
					if(i < (args.Length-1))
						base_path = base_path + " ";
				}


				UpdaterForUpdater uu_c = new UpdaterForUpdater();
				// Set right after construction, so every later log entry carries the session id
				// from the first argument.
				uu_c.loger.SessionGuid = args[0];

				// When stopping fails, no files are renamed and nothing is started.
				uu_c.OK_KILL = uu_c.KillUpdater();
				if(uu_c.OK_KILL)
				{
					uu_c.OK_BACKUP = uu_c.BackupFiles();
					if(uu_c.OK_BACKUP)
					{
						uu_c.OK_START = uu_c.StartUpdater();
						if(!uu_c.OK_START)
						{
							// Restores the "_old" files and starts the service again; the result
							// of this second start is not checked.
							uu_c.ReverseBackupFiles();
							uu_c.StartUpdater();
						}
					}
					else
					{
						uu_c.ReverseBackupFiles();
						uu_c.StartUpdater();
					}
				}

				// Runs whatever the outcome, removing any "_old" and "_new" files left in
				// base_path.
				uu_c.DelOldNew();
			}
		}
		//-------------------------------------------------------------
		/// <summary>
		/// Metoda zatrzymuje nowy Updater
		/// </summary>
		private bool KillUpdater()
		{
			VersionInfo vInfo_old = new VersionInfo();
			vInfo_old.majorVersion = "";
			vInfo_old.minorVersion = "";
			vInfo_old.buildNumber ="";
			try
			{
				// The starter program is stopped before the service. A failure in either call
				// returns false, and Main then skips all file changes.
				appOp.ApplicationStop(APP_FILE, vInfo_old);
				appOp.ServiceStop(serv_name, base_path+SERV_FILE, vInfo_old);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message+" : "+e.StackTrace);
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "UpdaterForFiles.KillUpdater", e.Message, e.ToString() ,"","","",""));
				LocalLog(e.Message+" : "+e.StackTrace);
				return false;
			}
			loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "UpdaterForUpdater.Main", "Operacja zatrzymania updatera zakończyła się pomyślnie", "", ""));
			return true;
		}
		//------------------------------------------------------------
		/// <summary>
		/// Metoda przemianowujaca nowe jako aktywne (backup)
		/// </summary>
		private bool BackupFiles()
		{
			// Order is app, library, service, and for each the current file goes to "_old" before
			// "_new" becomes current. The first failed rename returns false at once and leaves the
			// later flags false.
			OK_APP_CURR_TO_OLD_REN = RenameFile(APP_FILE, old_app_file);
			if(!OK_APP_CURR_TO_OLD_REN)
				return false;

			OK_APP_NEW_TO_CURR_REN = RenameFile(new_app_file, APP_FILE);
			if(!OK_APP_NEW_TO_CURR_REN)
				return false;

			OK_LIB_CURR_TO_OLD_REN = RenameFile(LIB_FILE, old_lib_file);
			if(!OK_LIB_CURR_TO_OLD_REN)
				return false;

			OK_LIB_NEW_TO_CURR_REN = RenameFile(new_lib_file, LIB_FILE);
			if(!OK_LIB_NEW_TO_CURR_REN)
				return false;

			OK_SERV_CURR_TO_OLD_REN = RenameFile(SERV_FILE, old_serv_file);
			if(!OK_SERV_CURR_TO_OLD_REN)
				return false;

			OK_SERV_NEW_TO_CURR_REN = RenameFile(new_serv_file, SERV_FILE);
			if(!OK_SERV_NEW_TO_CURR_REN)
				return false;

			loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "UpdaterForUpdater.Main", "Operacja backupu zakończyła się pomyślnie", "", ""));
			return true;
		}
		//------------------------------------------------------------
		/// <summary>
		/// Metoda przywracajaca stare pliki jako aktywne (powrot z backupu)
		/// </summary>
		private void ReverseBackupFiles()
		{
			bool ok = false;

			// Branches are tried from the most completed swap down to the least. Each branch
			// restores the "_old" copy of every file whose current version had already been moved
			// aside.
			if(	OK_APP_CURR_TO_OLD_REN	& OK_APP_NEW_TO_CURR_REN &
				OK_LIB_CURR_TO_OLD_REN	& OK_LIB_NEW_TO_CURR_REN &
				OK_SERV_CURR_TO_OLD_REN	& OK_SERV_NEW_TO_CURR_REN
				)
			{
				ok = RenameFile(old_app_file, APP_FILE);
				ok = RenameFile(old_lib_file, LIB_FILE);
				ok = RenameFile(old_serv_file, SERV_FILE);
			}
			else if(	OK_APP_CURR_TO_OLD_REN	& OK_APP_NEW_TO_CURR_REN &
				OK_LIB_CURR_TO_OLD_REN	& OK_LIB_NEW_TO_CURR_REN &
				OK_SERV_CURR_TO_OLD_REN)
			{
				ok = RenameFile(old_app_file, APP_FILE);
				ok = RenameFile(old_lib_file, LIB_FILE);
				ok = RenameFile(old_serv_file, SERV_FILE);
			}
			else if(	OK_APP_CURR_TO_OLD_REN	& OK_APP_NEW_TO_CURR_REN &
				OK_LIB_CURR_TO_OLD_REN	& OK_LIB_NEW_TO_CURR_REN)
			{
				ok = RenameFile(old_app_file, APP_FILE);
				ok = RenameFile(old_lib_file, LIB_FILE);
			}
			else if(	OK_APP_CURR_TO_OLD_REN	& OK_APP_NEW_TO_CURR_REN &
				OK_LIB_CURR_TO_OLD_REN)
			{
				ok = RenameFile(old_app_file, APP_FILE);
				ok = RenameFile(old_lib_file, LIB_FILE);
			}
			else if(	OK_APP_CURR_TO_OLD_REN	& OK_APP_NEW_TO_CURR_REN)
			{
				ok = RenameFile(old_app_file, APP_FILE);
			}
			else if(	OK_APP_CURR_TO_OLD_REN)
			{
				ok = RenameFile(old_app_file, APP_FILE);
			}


			// ok holds only the result of the last rename in the chosen branch. If no flag was
			// set, nothing is renamed and nothing is logged.
			if(ok)
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "UpdaterForUpdater.ReverseBackup", "Operacja odzyskiwania z backupu zakończyła się pomyślnie", "", ""));
		}
		//-------------------------------------------------------------
		/// <summary>
		/// Usuwa nowe oraz stare pliki, ktore pozostaly po uruchomieniu UpdaterForUpdater. Tak aby mogly byc
		/// poprawnie stworzone nowe backupy
		/// </summary>
		private void DelOldNew()
		{
			try
			{				
				// Each file is checked for existence first, so a missing file is simply skipped.
				if(System.IO.File.Exists(base_path+old_app_file))
					System.IO.File.Delete(base_path+old_app_file);
				if(System.IO.File.Exists(base_path+old_lib_file))
					System.IO.File.Delete(base_path+old_lib_file);
				if(System.IO.File.Exists(base_path+old_serv_file))
					System.IO.File.Delete(base_path+old_serv_file);

				if(System.IO.File.Exists(base_path+new_app_file))
					System.IO.File.Delete(base_path+new_app_file);
				if(System.IO.File.Exists(base_path+new_lib_file))
						System.IO.File.Delete(base_path+new_lib_file);
				if(System.IO.File.Exists(base_path+new_serv_file))
					System.IO.File.Delete(base_path+new_serv_file);
			}
			catch(Exception e)
			{
				// The first failed delete stops the ones after it, and the error is only logged.
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "UpdaterForFiles.DelOldNew", "Blad przy wymazywaniu plikow old i new", e.StackTrace, "", "", "", ""));
				LocalLog(e.Message+":"+e.StackTrace);
			}
		}
		//-------------------------------------------------------------
		/// <summary>
		/// Metoda zmienia nazwe pliku old_name na new_name (kopiuje i usuwa oryginal)
		/// </summary>
		private bool RenameFile(string old_name, string new_name)
		{
			// A missing source returns false without touching the target. Otherwise the file is
			// copied over any existing target and the source is deleted, so a failed delete
			// returns false even though the target was already written.
			if(System.IO.File.Exists(base_path+old_name))
			{
				try
				{
					System.IO.FileInfo fi = new System.IO.FileInfo(base_path+old_name);
					fi.CopyTo(base_path+new_name, true);
					fi.Delete();
				}
				catch(Exception e)
				{
					loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "UpdaterForFiles.RenameFile", "Nie udala sie zamiana nazwy pliku z "+old_name+" na "+new_name , e.StackTrace, "", "", "", ""));
					LocalLog(e.Message+":"+e.StackTrace);
					return false;
				}
			}
			else
			{
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "UpdaterForFiles.RenameFile", "Plik "+old_name+" nie istnieje" , "", ""));
				LocalLog("ERROR:UpdaterForFiles.RenameFile:Plik "+base_path+old_name+" nie istnieje");
				return false;
			}
			return true;
		}
		//------------------------------------------------------------
		/// <summary>
		/// Metoda uruchamiajaca Updater (w wersji nowej lub starej)
		/// </summary>
		private bool StartUpdater()
		{
			VersionInfo vInfo_old = new VersionInfo();
			vInfo_old.majorVersion = "";
			vInfo_old.minorVersion = "";
			vInfo_old.buildNumber ="";
			try
			{
				// Only the service is started here; the starter program is not launched by this
				// method.
				appOp.ServiceStart(serv_name, vInfo_old);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message+" : "+e.StackTrace);
				loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "UpdaterForFiles.StartUpdater", e.Message, e.ToString() ,"","","",""));
				LocalLog(e.Message+" : "+e.StackTrace);
				return false;
			}
			loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "UpdaterForUpdater.Main", "Operacja startu updatera zakończyła się pomyślnie", "", ""));
			return true;
		}
		//------------------------------------------------------------
		/// <summary>
		/// Metoda logujace w przypadku arhciwer serwisu nie dziala
		/// </summary>
		/// <param name="message"></param>
		private void LocalLog(string message)
		{
			// Writes only to the console, so it still works when the logger cannot deliver its
			// entries.
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Serialized to XML under the tempuri.org namespace.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public enum LogType 
	{
		ERROR = 0,
		INFO = 1,
		WARNING = 2,
		DOWN = 3,
		FILE = 4,
		SUCCESS = 5,
		START = 6,
		SELF = 7
	}
}
