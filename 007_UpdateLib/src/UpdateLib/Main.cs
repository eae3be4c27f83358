/*
 * Checks a remote service for a newer program version, downloads changed files into a tmp folder
 * under the base directory, and later applies them by running the ordered task list of a
 * deployment descriptor. Main wires together the logger, config, application and remote operations
 * and two descriptors: descript holds the task and file list with per-item statuses and is
 * re-serialized after every status change, while infdescript holds the installed version and
 * per-file versions. RequestGo runs MainLoop, which compares versions, downloads, and stores the
 * pending update kind in corobic; Update must be called afterwards to apply it. The host learns of
 * progress, errors and stop requests only through events, each raised only when a handler is
 * attached.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using Microsoft.Win32;
using System.Collections.Generic;
using UpdateLib.WebReference;
using System.Threading;
using System.Timers;

using IUpdateLib;

namespace UpdateLib
{
    /// <summary>
    /// Holds all update state in instance fields, so one instance drives one update cycle at a
    /// time; MainLoop fills bPPT, vi, ifUpdated and corobic, and Update consumes them.
    /// </summary>
    public class Main : IMain
    {
        /// <summary>
        /// Shared by every collaborator built in the constructor; all error paths here log through
        /// it with the session guid.
        /// </summary>
        private ILoger loger;
        private IConfig config;
        private IAppOperations appoperations;
        private IRemoteOperations remoperations;
        /// <summary>
        /// Task and file list with statuses; every call to its Serialize after a status change
        /// persists progress, so a failed run can resume with already-finished items marked "OK".
        /// </summary>
        private IDescriptor descript;
        /// <summary>
        /// Installed version (Info.main, Info.minor) and per-file versions used by CheckIfNew; its
        /// temporary entries are cleared by TempClear at the start of MainLoop and after Update.
        /// </summary>
        private IInfoDescriptor infdescript;
        /// <summary>
        /// Its Elapsed handler has an empty body, so the interval set in GoMain and RequestGo
        /// triggers no work of its own here; RequestGo only stops and restarts it around a check.
        /// </summary>
        private System.Timers.Timer t;
        private System.Timers.Timer t2;
        private int t2int;
        /// <summary>
        /// Set only by GetAllFiles: true when at least one file was actually downloaded in the last
        /// download pass, reset to false at the start of MainLoop and on any download error.
        /// </summary>
        private bool ifUpdated = false;
        /// <summary>
        /// Starts as 0.0.0 until MainLoop replaces it with the server version; until then log
        /// entries carry these zero version parts.
        /// </summary>
        private VersionInfo vi;
        /// <summary>
        /// Task array saved by MainLoop when an update becomes pending; Update passes it to the
        /// chosen apply method and FilesCopy scans it for a finished Download task.
        /// </summary>
        private ProgramTasksTask[] bPPT;

        /// <summary>
        /// Last failure text produced by RequestGo or Update, also passed to ErrorLabel.
        /// </summary>
        public string error = "";
        /// <summary>
        /// The default is replaced in the constructor by the configured readable name, which
        /// TryStatusShow receives.
        /// </summary>
        public string progname = "MELRENEXConnector";
        /// <summary>
        /// Used as a plain string prefix ("tmp", "Deploy.xml" and relative paths are appended
        /// directly), so the configured base path must end with a directory separator.
        /// </summary>
        public string baseDir = "";
        /// <summary>
        /// Set by a StartProgramAlt task during Update and passed on to ApplicationStart, which
        /// receives it alongside both ExecName and ExecNameAlt.
        /// </summary>
        public bool Alt = false;

        public delegate void dErrorLabel( string s );
        public event dErrorLabel ErrorLabel;

        public delegate void dTryStatusShow( string s );
        public event dTryStatusShow TryStatusShow;

        /// <summary>
        /// Raised once per processed task in the apply methods, except for StartProgramAlt, so a
        /// progress bar sized to the task count minus alternate-start tasks reaches its end.
        /// </summary>
        public event EventHandler StatusBarrIncrement;

        public event EventHandler UpdateSucces;

        public delegate void dCriticalError( string s );
        public event dCriticalError CriticalError;

        public delegate void dTryIcon( int i);
        /// <summary>
        /// Receives 2 while RequestGo runs a check and 1 once it finishes or fails.
        /// </summary>
        public event dTryIcon TryIconChange;

        public delegate void dStopMe();
        /// <summary>
        /// Raised whenever the cycle ends without a pending update: after a critical error, a
        /// failed check, or when there is nothing to apply.
        /// </summary>
        public event dStopMe StopMe;

        // ************************************** Constructor ********************
        public Main()
        {
            // Order matters: the config must be read before baseDir, the logger's extra parameters
            // and the remote operations are set up, because all of them take values from it.
            this.loger = new Loger(3);
            this.config = new Config(loger, 1);
            this.config.ReadConfig();
            this.baseDir = this.config.BasePath;
            this.loger.SetAddParams( this.config.GroupId, this.config.ClientId, this.config.WebServiceName );
            this.appoperations = new AppOperations(this.loger);
            this.remoperations = new RemoteOperations( this.config.WebServiceName, this.loger, this.config);
            this.descript = new Descriptor( this.baseDir);
            // Created with an empty path while descript receives baseDir.
            this.infdescript = new InfoDescriptor( "", 1);
            this.t = new System.Timers.Timer();
            this.t2 = new System.Timers.Timer();
            this.t2.Elapsed += new ElapsedEventHandler( t2_Elapsed);
            this.t.Elapsed += new ElapsedEventHandler( t_Elapsed );

            this.progname = this.config.ReadableProgName;

            // nic means no update is pending, which lets RequestGo run MainLoop.
            this.corobic = CoRobic.nic;
            corobic = CoRobic.nic;
            t2int = 0;

            // Placeholder version so logging in any method works before MainLoop has contacted the
            // server.
            vi = new VersionInfo();
            vi.majorVersion = "0";
            vi.minorVersion = "0";
            vi.buildNumber = "0";
        }

        // ************************************** TryIconShow ************************
        private void TryIconShow( int i)
        {
            // Raised only when a handler is attached; the host decides what icon 1 or 2 means.
            if( TryIconChange != null)
                TryIconChange( i);
        }

        // ************************************** GoMain *****************************
        public void GoMain()
        {
            // Any exception from the first check ends the program: CriticalError is raised and
            // then StopMe, and nothing is rethrown to the caller.
            try
            {
                t.Interval = this.config.Interval;
                t.Enabled = true;
            
                RequestGo();
            }
            catch( Exception e)
            {
                if ( this.CriticalError != null)
                    CriticalError( "Błąd krytyczny: " + e.Message + ". Kontynuacja nie mozliwa.");
                if ( this.StopMe != null)
                    StopMe();
            }

        }

        // ************************************** RequestGo **************************
        public void RequestGo()
        {
            // The timer is held for the whole check and started again at the end, including after
            // a caught failure, so checks are never overlapped by a timer tick.
            t.Stop();
            
                // While an update is pending (corobic not nic) the check is skipped; only Update
                // resets corobic, so a pending update blocks further checks until it is applied.
                if( corobic == CoRobic.nic)
                {
                    try
                    {
                        TryIconShow(2);
			            MainLoop();
                        TryIconShow(1);
                        // Resets the interval only after a successful check, picking up the
                        // configured value again.
                        this.t.Interval = this.config.Interval;
                      }
                    catch( Exception e)
                    {

                        // Failures are logged with the version known at that moment, which is
                        // 0.0.0 if the server was never reached.
                        loger.Log( new LogStruct( loger.SessionGuid, LogStruct.errorType.ERROR, "Main.RequestGo", "Operacja updatu nie powiodla sie " + e.Message, e.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        error = "Szczegóły: " + e.Message.ToString();
                        TryIconShow(1);
                       
                        if ( this.ErrorLabel != null)
                            this.ErrorLabel( error );

                       // A failed check always ends the cycle through StopMe after the error text
                       // is shown.
                       if ( this.StopMe != null)
                            StopMe();
                    }
                }
            
            t.Start();
        }

        // ************************************** Update *****************************
        public void Update()
        {
            // Does nothing unless MainLoop left a pending update; the switch chooses the apply
            // method, e.g. mala runs UpdateNewMinor and duza runs UpdateNewMajor, while stare is
            // never set by the shown code.
            if( corobic != CoRobic.nic)
            {
                try
                {
                    switch( corobic)
                    {
                        case CoRobic.stare:
                            UpdateOld( bPPT, vi, ifUpdated);
                            break;
                        case CoRobic.mala:
                            UpdateNewMinor( bPPT, vi, ifUpdated);
                            break;
                        case CoRobic.duza:
                            UpdateNewMajor( bPPT, vi, ifUpdated);
                            break;
                    }
                    // Reset only on success; if an apply method throws, corobic keeps its value
                    // and RequestGo keeps skipping MainLoop.
                    corobic = CoRobic.nic;
                    if ( UpdateSucces != null)
                        UpdateSucces( this, new EventArgs());

                    // Clears temporary version entries on both success and failure so the next
                    // check starts from recorded versions only.
                    infdescript.TempClear();
              
                    }
                catch( Exception ex)
                {
                    loger.Log( new LogStruct( loger.SessionGuid, LogStruct.errorType.ERROR, "Main.Update", "Operacja updatu nie powiodla sie " + ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    infdescript.TempClear();
                    // Unlike RequestGo, a failed apply raises only ErrorLabel and does not raise
                    // StopMe.
                    error = "Wystapil blad: " + ex.Message.ToString(); 
                    if ( this.ErrorLabel != null)
                        this.ErrorLabel( error );
                }
            }
        }
        
        // ************************************** ApplicationStart *************************
        public void ApplicationStart(bool startall)
        {
            try
            {
                // The two calls differ only in the fifth argument, which is startall itself.
                if( startall)
                    appoperations.ApplicationStart( baseDir, this.config.ExecName, this.config.ExecNameAlt, vi, true, Alt);
                else
                    appoperations.ApplicationStart( baseDir, this.config.ExecName, this.config.ExecNameAlt, vi, false, Alt);
            }
            catch
            {
                // Any failure, whatever its cause, is reported as a missing executable named by
                // config.ExecName.
                if ( this.CriticalError != null)
                    CriticalError( "Błąd krytyczny, brak pliku: " + this.config.ExecName + ". Kontynuacja nie mozliwa.");
            }
        }

		// ************************************** MainLoop ***************************
		public void MainLoop()
		{
            // Runs one check: fetches the server version, decides between the branches below,
            // downloads files, and either leaves a pending update in corobic or applies registry
            // entries, cleans up and raises StopMe. Exceptions propagate to RequestGo.
            this.ifUpdated = false;

            ProgramTasksTask bPTT = null;
            this.infdescript.TempClear();

            // The server version becomes vi immediately, so later log entries carry it even if no
            // update follows.
            VersionInfo provi = this.remoperations.GetActualVersion( this.config.GroupId, this.config.ClientId);
            this.vi = provi;

            // A descriptor that already loads before any new description is fetched is discarded:
            // Deploy.xml is deleted and RequestGo starts the check again; since corobic is still
            // nic, this re-enters MainLoop.
            if( this.descript.DeSerialize())
            {
                try{if( File.Exists( baseDir + "Deploy.xml")) File.Delete( baseDir + "Deploy.xml");}catch( Exception e){ throw new Exception("Nie mozna usunac pliku Deploy.xml: " + e.Message, e);}
                this.RequestGo();
            }
            else
            {
                string major = "";
                string minor = "";
                if( infdescript.DeSerialize())
                {
                    major = this.infdescript.Info.main;
                    minor = this.infdescript.Info.minor;
                    // An empty installed version is seeded with the server version and saved, so a
                    // fresh installation is treated as current and falls into the equal-major
                    // branch.
                    if( major == "" || minor == "")
                    {
                        infdescript.Info.main = provi.majorVersion;
                        infdescript.Info.minor = provi.minorVersion;
                        major = provi.majorVersion;
                        minor = provi.minorVersion;
                        if( !infdescript.Serialize()) 
                            throw new Exception("Zapis do rejestrow w kluczu Info nie udany");
                    }
                }
                else
                    throw new Exception("17%Plik info.xml nie istnieje badz ma niepoprawny format");

               // int.Parse throws on non-numeric text. Examples: server 2.0 vs installed 1.5 takes
               // this branch; server 1.6 vs installed 2.3 also takes it because 6 > 3; server 1.3
               // vs 1.5 and server 1.5 vs 1.5 go to the next branch; server 1.2 vs 2.3 goes to the
               // last one.
               if( int.Parse(provi.majorVersion) > int.Parse(major) || int.Parse(provi.minorVersion) > int.Parse(minor))//zmiana duza
                {
                    // The version description is downloaded into baseDir and then loaded into
                    // descript, replacing the task list.
                    this.remoperations.GetVersionDescription( baseDir, this.config.GroupId, this.config.ClientId, provi);
                    descript.DeSerialize();

                    foreach( ProgramTasksTask pt in descript.Program.Tasks)
                    {
                        switch( pt.Name)
                        {
                            // Task names are matched exactly; tasks other than Download are left
                            // for Update.
                            case "Download":
                                if( !CheckTaskStatus( pt))
                                {
                                    // compare and vercheck are both false here, so every file of
                                    // the task is downloaded regardless of its status or recorded
                                    // version.
                                    GetAllFiles( pt.File, false, false);
                                    ChangeTaskStaus( pt, true);
                                }

                                // A Download task already marked "OK" from an earlier run is not
                                // downloaded again, leaving ifUpdated false, so the check below
                                // goes to cleanup instead of marking an update pending.
                                if( !CheckAllFilesStatus( pt.File) || !CheckTaskStatus( pt))
                                {
                                    ChangeTaskStaus( pt, false);
                                    throw new Exception("22%Nie wszystkie pliki sciagniete poprawnie");
                                }
                                else
                                    bPTT = pt;
                                // bPTT ends as the last Download task in the list; it stays null
                                // when there is none, which the short-circuit on ifUpdated below
                                // keeps from being read.
                                break;
                        }
                    }

                    // An update becomes pending only when files were actually downloaded and the
                    // last Download task is "OK"; Update must then be called to apply it.
                    if( ifUpdated && CheckTaskStatus( bPTT))
                    {
                       if ( this.TryStatusShow != null)
                            TryStatusShow( progname );

                        this.bPPT = descript.Program.Tasks;
                        vi = provi;
                        this.corobic = CoRobic.duza;
                    }
                    else
                    {
                        // Nothing to apply: tmp and Deploy.xml are removed and the cycle ends.
                        this.DelAllTemps();
                        if ( this.StopMe != null)
                            StopMe();
                    }
               }
                else if( provi.majorVersion == major)//zmiana mala
                {
                    this.remoperations.GetVersionDescription( baseDir, this.config.GroupId, this.config.ClientId, provi);
                    descript.DeSerialize();

                    foreach( ProgramTasksTask pt in descript.Program.Tasks)
                    {
                        switch( pt.Name)
                        {
                            case "Download":
                                if( !CheckTaskStatus( pt))
                                {
                                    // compare and vercheck are true, so files already "OK" are
                                    // skipped and a file is downloaded only when CheckIfNew finds
                                    // its recorded version differs.
                                    GetAllFiles( pt.File, true, true);
                                    ChangeTaskStaus( pt, true);
                                }

                                if( !CheckAllFilesStatus( pt.File) || !CheckTaskStatus( pt))
                                {
                                    ChangeTaskStaus( pt, false);
                                    throw new Exception("12%Nie wszystkie pliki sciagniete poprawnie");
                                }
                                else
                                    bPTT = pt;
                                break;

                        }
                    }

                    if( ifUpdated && CheckTaskStatus( bPTT))
                    {
                        if ( this.TryStatusShow != null)
                            TryStatusShow( this.progname );
                        this.bPPT = descript.Program.Tasks;
                        this.vi = provi;

                        this.corobic = CoRobic.mala;
                    }
                    else
                    {
                        // With nothing downloaded, Registry tasks are still applied without
                        // persisting item statuses (checkstatus false) before cleanup.
                        if( descript.DeSerialize())
                        {
                            foreach( ProgramTasksTask pt in descript.Program.Tasks)
                                if( pt.Name == "Registry")
                                    this.RegWriter( pt, false);
                        }

                        this.DelAllTemps();
                        if ( this.StopMe != null)
                            StopMe();
                    }

                }
			    else
                {
                    // Reached when the majors differ and neither server part is larger, e.g.
                    // server 1.2 vs installed 2.3: only registry entries from the fetched
                    // description are applied, then the cycle ends.
                    this.remoperations.GetVersionDescription( baseDir, this.config.GroupId, this.config.ClientId, provi);
                    if( descript.DeSerialize())
                    {
                        foreach( ProgramTasksTask pt in descript.Program.Tasks)
                            if( pt.Name == "Registry")
                                this.RegWriter( pt, false);
                    }
                
                    this.DelAllTemps();
                    if ( this.StopMe != null)
                        StopMe();
                }
            }
		}

        // ************************************** GetAllFiles ************************
        private void GetAllFiles( ProgramTasksTaskFile[] filelist, bool compare, bool vercheck)
        {
            // Collects whether any file was downloaded; copied into ifUpdated only when the whole
            // list succeeds.
            bool localifupdated = false;

            string majversion = "";
            string minversion = "";
            string buildnumber = "";

            try
            {
                // The last file's versions stay in these locals, so the error log names the file
                // being handled when the failure occurred.
                foreach( ProgramTasksTaskFile ptf in filelist)
                {
                    majversion = ptf.MajorVersion;
                    minversion = ptf.MinorVersion;
                    buildnumber = ptf.BuildNumber;
                    if( compare)
                    {
                        // With compare on, a file already "OK" is skipped completely, which lets
                        // an interrupted download resume where it stopped.
                        if( ptf.Status != "OK")
                           if( vercheck)
                                if( !this.CheckIfNew( ptf))
                                {
                                    // Downloads only when CheckIfNew reports the recorded version
                                    // differs; that call has already written the new version with
                                    // a ":tmp" build suffix into the info descriptor.
                                    this.remoperations.GetFile(  baseDir, ptf.Source, this.config.GroupId, this.config.ClientId, ptf.MajorVersion, ptf.MinorVersion, ptf.BuildNumber);
                                    ptf.Status = "OK";
                                    if(!descript.Serialize())
                                        throw new Exception("Blad zmiany statusu sciagnietego pliku");
                                    localifupdated = true;
                                }
                               else
                               {
                                    // Recorded version already matches, so the file is only marked
                                    // "OK" without downloading.
                                    ptf.Status = "OK";
                                    if(!descript.Serialize())
                                        throw new Exception("Blad zmiany statusu sciagnietego pliku");
                               }
                            else
                            {
                                // Without vercheck the file is always downloaded; CheckIfNew is
                                // called only for its side effect of recording the version, and
                                // its result is ignored.
                                this.remoperations.GetFile( baseDir, ptf.Source , this.config.GroupId, this.config.ClientId, ptf.MajorVersion, ptf.MinorVersion, ptf.BuildNumber);
                                this.CheckIfNew( ptf);
                                ptf.Status = "OK";
                                if(!descript.Serialize())
                                    throw new Exception("Blad zmiany statusu sciagnietego pliku");
                                localifupdated = true;
                            }
                    }
                    else
                    {
                       // Same logic as the compare branch, but files already "OK" are processed
                       // again.
                       if( vercheck)
                            if( !this.CheckIfNew( ptf))
                            {
                                this.remoperations.GetFile( baseDir, ptf.Source, this.config.GroupId, this.config.ClientId, ptf.MajorVersion, ptf.MinorVersion, ptf.BuildNumber);
                                ptf.Status = "OK";
                                if(!descript.Serialize())
                                    throw new Exception("Blad zmiany statusu sciagnietego pliku");
                                localifupdated = true;
                            }
                           else
                            {
                                ptf.Status = "OK";
                                if(!descript.Serialize())
                                    throw new Exception("Blad zmiany statusu sciagnietego pliku");
                            }
                        else
                        {
                            this.remoperations.GetFile( baseDir, ptf.Source, this.config.GroupId, this.config.ClientId, ptf.MajorVersion, ptf.MinorVersion, ptf.BuildNumber);
                            this.CheckIfNew( ptf);
                            ptf.Status = "OK";
                            if(!descript.Serialize())
                                throw new Exception("Blad zmiany statusu sciagnietego pliku");
                            localifupdated = true;
                        }
                    }
                }
            }
            catch( Exception e)
            {
                // Logs with the failing file's version, clears ifUpdated and rethrows so MainLoop
                // aborts the check.
                loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "Main.GetAllFiles", e.Message, e.ToString(), "", majversion, minversion, buildnumber));
                this.ifUpdated = false;
                throw e;
            }

            this.ifUpdated = localifupdated;
        }

        // ************************************** CheckTaskStatus ********************
        private bool CheckTaskStatus( ProgramTasksTask pt)
        {
            // Only the exact string "OK" counts as finished; any other status, including empty,
            // means not done, and a null task throws.
            if( pt.Status == "OK")
                return true;
            else
                return false;
        }

        // ************************************** CheckAllFilesStatus ****************
        private bool CheckAllFilesStatus( ProgramTasksTaskFile[] filelist)
        {
            bool ret = true;

            // An empty file list counts as fully downloaded and returns true.
            foreach( ProgramTasksTaskFile ptf in filelist)
                if( ptf.Status != "OK")
                    ret = false;

            return ret;
        }

        // ************************************** ChangeTaskStaus ********************
        private void ChangeTaskStaus( ProgramTasksTask pt, bool status)
        {
            try
            {
                // Sets "OK" or "" and persists immediately, so task progress survives a crash
                // between apply steps; a failed save is logged and rethrown.
                if( status)
                {
                    pt.Status = "OK";

                    if(!descript.Serialize())
                        throw new Exception("Blad zmiany statusu tasku " + pt.Name + " na OK");
                }
                else
                {
                    pt.Status = "";
                
                    if(!descript.Serialize())
                        throw new Exception("Blad zmiany statusu tasku" + pt.Name + " na \"\"");
                }
            }
            catch( Exception e)
            {
                loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "Main.ChangeTaskStaus", e.Message, e.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw( e);
            }
        }

        // ************************************** CheckIfNew *************************
        private bool CheckIfNew( ProgramTasksTaskFile file)
        {
            // Returns true only when the info descriptor loads and contains an entry named like
            // file.Source with equal major, minor and build parts; every other outcome, including
            // any exception, returns false.
            bool ret = false;

            try
            {
                // Parallel lists: index i in arrName and arrFiles refers to the same info entry,
                // so a name lookup gives the entry; with duplicate names IndexOf finds the first.
                ArrayList arrName = new ArrayList();
                ArrayList arrFiles = new ArrayList();

                if( this.infdescript.DeSerialize())
                {
                    foreach( infoFile info in this.infdescript.Info.file)
                    {
                        arrName.Add( info.name);
                        arrFiles.Add( info);
                    }

                    if( arrName.Contains( file.Source))
                    {
                        infoFile inf =(infoFile) arrFiles[ arrName.IndexOf( file.Source)];
                        if( inf.MajorVersion == file.MajorVersion && inf.MinorVersion == file.MinorVersion && inf.BuildNumber == file.BuildNumber)
                            ret = true;
                        else
                        {
                            infoFile temp = inf;
                            temp.MajorVersion = file.MajorVersion;
                            temp.MinorVersion = file.MinorVersion;
                            // Stores the new build with ":tmp" appended, e.g. build "12" is saved
                            // as "12:tmp"; since "12:tmp" never equals "12", the file still counts
                            // as not current until that entry is rewritten.
                            temp.BuildNumber = file.BuildNumber + ":tmp";

                            // Writes the changed entry back into Info.file at the position found
                            // in arrFiles, which mirrors the order of Info.file.
                            this.infdescript.Info.file[ arrFiles.IndexOf( inf)] = (object)temp;

                            if( !this.infdescript.Serialize())
                                throw new Exception("Zapis do rejestru w kluczu Info dodatkowego pliku bez wersji nie udany");

                            ret = false;
                        }
                    }
                    else
                    {
                        // A file unknown to the info descriptor gets a new entry, also marked with
                        // the ":tmp" build suffix, and is reported as not current.
                        infoFile info = new infoFile();
                        info.name = file.Source;
                        info.MajorVersion = file.MajorVersion;
                        info.MinorVersion = file.MinorVersion;
                        info.BuildNumber = file.BuildNumber + ":tmp";
                        this.infdescript.Info.file.Add( info);

                        if( !this.infdescript.Serialize())
                            throw new Exception("Zapis do rejestru w kluczu Info dodatkowego pliku bez wersji nie udany");

                        ret = false;
                    }
                }
                else
                    ret = false;
            }
            catch ( Exception)
            {
                ret = false;
            }

            return ret;
        }

        // ************************************** FilesCopy **************************
        private void FilesCopy()
        {
            try
            {
                // With a tmp folder present, its whole tree is copied over baseDir.
                if( Directory.Exists( baseDir + "tmp"))
                {
                    RecursiveCopy( baseDir + "tmp");
                }
                else
                {
                    // Without a tmp folder, copying counts as done only if some Download task in
                    // bPPT is already "OK"; otherwise it fails.
                    bool rok = false;

                    if( bPPT.Length != 0)
                        foreach ( ProgramTasksTask ppt in bPPT)
                            if( ppt.Name == "Download" && CheckTaskStatus( ppt))
                                rok = true;

                    if( !rok)
                        throw new Exception("Nie znaleziono katalogu ./tmp podaczas proby kopiowania plikow");
                }
            }
            catch( Exception e)
            {
                loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "Main.FilesCopy", e.Message, e.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw( e);
            }
        }

        // ************************************** RecursiveCopy **********************
        private void RecursiveCopy( string path)
        {
            // Paths are always made relative to the tmp root, not to the current subfolder, so
            // nested folders map to the same nesting under baseDir.
            DirectoryInfo dir = new DirectoryInfo( baseDir + "tmp");
            DirectoryInfo tempdir = new DirectoryInfo( path);

            DirectoryInfo[] dirs = tempdir.GetDirectories();
            FileInfo[] files = tempdir.GetFiles();

            foreach( FileInfo file in files)
            {
                // Strips the tmp root and its separator. Example: baseDir "C:\App\" and file
                // "C:\App\tmp\lib\a.dll" give root length 10, so 11 characters are removed,
                // leaving "lib\a.dll".
                string tempstring = file.FullName.Remove( 0, dir.FullName.Length+1);
                int index = tempstring.LastIndexOf( Path.DirectorySeparatorChar);
                // A file directly in tmp has no separator, so index -1 becomes 0 and the target
                // folder is baseDir itself.
                if( index < 0)
                    index = 0;
                        
                string tempdiresto = tempstring.Substring( 0, index);

                // Creates the matching folder, e.g. "C:\App\lib", before copying, overwriting any
                // existing file.
                if( !Directory.Exists( baseDir + tempdiresto))
                    Directory.CreateDirectory( baseDir + tempdiresto);

                file.CopyTo( baseDir + tempstring, true);
                // Clears the temporary mark for the copied file using "./" plus the relative path,
                // then reloads the info descriptor so later lookups see the change.
                this.infdescript.UnsetTemp("./" + tempstring);
                this.infdescript.DeSerialize();
                loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.FILE, "Main.RecursiveCopy", "Zastapiono plik", "", "."+ "\\" + tempstring, "", "", ""));

            }

            // Recurses depth-first into each subfolder of the current one.
            if( dirs.Length > 0)
            {
                foreach( DirectoryInfo dirss in dirs)
                    RecursiveCopy( dirss.FullName);
            }

        }

        // ************************************** RegWriter **************************
        private void RegWriter( ProgramTasksTask ptt, bool checkstatus)
        {
            // Writes every registry item of the task under HKEY_LOCAL_MACHINE, creating missing
            // subkeys; a task without items is ignored.
            if( ptt.Item != null)
            {
                foreach ( ProgramTasksTaskItem item in ptt.Item)
                {
                    RegistryKey key = Registry.LocalMachine.CreateSubKey( item.Path);
                    string[] valuenames = key.GetValueNames();
                
                    bool ifset = false;
                    // Search stops at the first value with the same name and the same data as
                    // text; a value with the same name but different data is overwritten below.
                    if( valuenames != null)
                        for( int i=0; ifset != true && i<valuenames.Length; i++)
                            if( valuenames[i].Equals( item.ValueName))
                                if( key.GetValue( valuenames[i]).ToString().Equals(item.ValueData))
                                   ifset = true;

                    if( !ifset)
                    {
                        // SetValue with string data, so the value is stored as a registry string;
                        // only actual writes are logged.
                        key.SetValue( item.ValueName, item.ValueData);
                        loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "Main.RegWriter", "wpisano klucz " + item.Path + "/" + item.ValueName +" o wartosci " + item.ValueData,"", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }

                    // Each item is marked "OK" whether or not it was written, but the status is
                    // saved only when checkstatus is true.
                    item.Status = "OK";
                    if(checkstatus)
                        if(!descript.Serialize())
                            throw new Exception("Blad zmiany statusu wpisanego klucza: " + item.Path +"/"+ item.ValueName);
                 }
            }
        }

        // ************************************** DelAllTemps ************************
        private void DelAllTemps()
        {
            try
            {
                // Removes the downloaded tree and the descriptor file; errors are only logged, so
                // cleanup never stops the caller.
                if( Directory.Exists( baseDir + "tmp"))
                    Directory.Delete( baseDir + "tmp", true);
                
                if( File.Exists( baseDir + "Deploy.xml"))
                    File.Delete( baseDir + "Deploy.xml");
            }
            catch( Exception e)
            {
                loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "Main.DelAllTemps", "Blad przy wymazywaniu katalogu tmp albo pliku Deploy", e.StackTrace , "" , vi.majorVersion, vi.minorVersion, vi.buildNumber));
            }
        }

        // ************************************** Update Old *************************
        private void UpdateOld( ProgramTasksTask[] PTT, VersionInfo vi, bool ifUpdated)
        {
            // Walks the tasks in array order, so descriptor order sets the order of stop, copy,
            // registry and start steps. Unlike the other two apply methods, Registry tasks are
            // only marked "OK" here without writing anything.
            foreach( ProgramTasksTask pt in PTT)
            {
                switch( pt.Name)
                {
                    case "Download":
                        // Download work happened in MainLoop, so here it only counts toward
                        // progress.
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StopWindowsService":
                        this.appoperations.ServiceStop( this.config.ServiceName, this.config.BasePath + this.config.ServiceExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "ExitProgram":
                        this.appoperations.ApplicationStop( this.config.ExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "CopyFiles":
                        this.FilesCopy();
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "Registry":
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    // Only the task status is set; no service start call is made in this method.
                    case "StartWindowsService":
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                                StatusBarrIncrement( this, new EventArgs());
                        break;
                    // Only sets Alt for ApplicationStart; this task never receives a status, which
                    // is why it is excluded from the final check.
                    case "StartProgramAlt":
                        Alt = true;
                        break;
                    case "StartProgram":
                        // Final check: every other task must be "OK" at this point, so any tracked
                        // task listed after StartProgram would still be pending and make this
                        // throw.
                        ChangeTaskStaus( pt, true);

                        foreach( ProgramTasksTask ppt in descript.Program.Tasks)
                            if( !CheckTaskStatus(ppt) && ppt.Name != "StartProgramAlt")
                                throw new Exception("07%Nie wszystkie zadania zakonczyly sie poprawnie");

                        // The installed version is updated only after all tasks succeeded, so a
                        // failed update is retried on the next check.
                        this.infdescript.Info.main = vi.majorVersion;
                        this.infdescript.Info.minor = vi.minorVersion;
                        if( !this.infdescript.Serialize())
                            throw new Exception("Zapis do rejestru w kluczu Info po updatcie nie udany");
                        this.DelAllTemps();
                        if( ifUpdated)
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.IMPORTANTINFO, "Main.MainLoop", "Update zakonczony pomyslnie. Aktualna wersja to: "+vi.majorVersion+"."+vi.minorVersion+"."+vi.buildNumber, "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        else
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "Main.MailLoop", "Nie bylo nowej wersji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));

                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                }
            }
        }

        // ************************************** Update New Minor *******************
         private void UpdateNewMinor( ProgramTasksTask[] PTT, VersionInfo vi, bool ifUpdated)
        {
            // Same sequence as UpdateOld, except Registry tasks really write their items and
            // persist each item's status.
            foreach( ProgramTasksTask pt in PTT)
            {
                switch( pt.Name)
                {
                    case "Download":
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StopWindowsService":
                        this.appoperations.ServiceStop( this.config.ServiceName, this.config.BasePath + this.config.ServiceExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "ExitProgram":
                        this.appoperations.ApplicationStop( this.config.ExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "CopyFiles":
                        this.FilesCopy();
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "Registry":
                        // Writes registry items with checkstatus true so each item's "OK" is
                        // persisted before the task itself is marked.
                        this.RegWriter( pt, true);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StartWindowsService":
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StartProgramAlt":
                        Alt = true;
                        break;
                    case "StartProgram":
                        ChangeTaskStaus( pt, true);

                        // All tasks other than StartProgramAlt must be "OK" by now; the thrown
                        // message carries its own prefix, different from the other apply methods.
                        foreach( ProgramTasksTask ppt in descript.Program.Tasks)
                            if( !CheckTaskStatus(ppt) && ppt.Name != "StartProgramAlt")
                                throw new Exception("17%Nie wszystkie zadania zakonczyly sie poprawnie");

                        this.infdescript.Info.main = vi.majorVersion;
                        this.infdescript.Info.minor = vi.minorVersion;
                        if( !this.infdescript.Serialize())
                            throw new Exception("Zapis do rejestru w kluczu Info po updatcie nie udany");
                        this.DelAllTemps();
                        if( ifUpdated)
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.IMPORTANTINFO, "Main.MainLoop", "Update zakonczony pomyslnie. Aktualna wersja to: "+vi.majorVersion+"."+vi.minorVersion+"."+vi.buildNumber, "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        else
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "Main.MailLoop", "Nie bylo nowej wersji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));

                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                }
            }
        }

        // ************************************** Update New Major *******************
        private void UpdateNewMajor( ProgramTasksTask[] PTT, VersionInfo vi, bool ifUpdated)
        {
            // Same steps as UpdateNewMinor, with its own prefix in the final-check message.
            foreach( ProgramTasksTask pt in PTT)
            {
                switch( pt.Name)
                {
                    case "Download":
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StopWindowsService":
                        this.appoperations.ServiceStop( this.config.ServiceName, this.config.BasePath + this.config.ServiceExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "ExitProgram":
                        this.appoperations.ApplicationStop( this.config.ExecName, vi);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "CopyFiles":
                        this.FilesCopy();
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "Registry":
                        // Registry items are written and each item status persisted before the
                        // task is marked "OK".
                        this.RegWriter( pt, true);
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StartWindowsService":
                        ChangeTaskStaus( pt, true);
                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                    case "StartProgramAlt":
                        Alt = true;
                        break;
                    case "StartProgram":
                        ChangeTaskStaus( pt, true);

                        // A task listed after StartProgram would still be pending here and make
                        // this throw.
                        foreach( ProgramTasksTask ppt in descript.Program.Tasks)
                            if( !CheckTaskStatus(ppt) && ppt.Name != "StartProgramAlt")
                                throw new Exception("27%Nie wszystkie zadania zakonczyly sie poprawnie");

                        this.infdescript.Info.main = vi.majorVersion;
                        this.infdescript.Info.minor = vi.minorVersion;
                        if( !this.infdescript.Serialize())
                            throw new Exception("Zapis do rejestru w kluczu Info po updatcie nie udany");
                        this.DelAllTemps();
                        if( ifUpdated)
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.IMPORTANTINFO, "Main.MainLoop", "Update zakonczony pomyslnie. Aktualna wersja to: "+vi.majorVersion+"."+vi.minorVersion+"."+vi.buildNumber, "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        else
                            loger.Log( new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "Main.MailLoop", "Nie bylo nowej wersji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));

                        if( StatusBarrIncrement != null)
                            StatusBarrIncrement( this, new EventArgs());
                        break;
                }
            }
         
        }

        // ******************************** CoRobic **********************************
        public enum CoRobic{ nic, stare, mala, duza};
        /// <summary>
        /// Pending-update state shared by MainLoop, which sets mala or duza, Update, which
        /// dispatches on it and resets it to nic, and RequestGo, which runs checks only while it is
        /// nic.
        /// </summary>
        public CoRobic corobic;

        // ******************************** EventHandlers ****************************
        private void t_Elapsed( object sender, ElapsedEventArgs e) 
        {
        }
        /// <summary>
        /// Elapsed handler for t2, wired in the constructor; its body is empty.
        /// </summary>
        private void t2_Elapsed( object sender, ElapsedEventArgs e) 
        {
         }
    }
}
