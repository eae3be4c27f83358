/*
 * Controls the program's processes and Windows services, with logging and configuration taken from
 * the registry or a local XML file. Loger writes each LogStruct as one '+'-separated line to a
 * dated file, sends it to a SOAP log service through Service1, or does both, depending on a mode
 * fixed at construction. Config fills its settings from config.xml or from registry values under
 * HKLM, and its BasePath reads that configuration on first use to find the install path.
 * AppOperations kills and starts processes and stops and starts services, logging each outcome
 * with the version numbers of a VersionInfo and rethrowing failures after logging them. Config and
 * AppOperations both log through a Loger, so one must be built first, and its constructor already
 * fails when the registry lacks the base path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Configuration;

namespace UpdaterForUpdater {
    #region CLASSES
    /// <summary>
    /// Exception whose Message returns the text given to its constructor, or a fixed default text.
    /// The text is kept in its own field, so the base Exception message is never set and only this
    /// override reports it.
    /// </summary>
    public class ComunicationException : Exception
    {
        string s;

        public ComunicationException( string s ) {
            this.s = s;
        }

        public ComunicationException( ) {
            s = "ComunicationException";
        }

        public override string Message
        {
            get { return s; }
        }
    }

    public class Loger
    {
        /// <summary>
        /// Chooses the targets in Logit: 1 writes to the file, 2 sends to the web log, 3 does both,
        /// and any other value logs nothing at all.
        /// </summary>
        private int whereToLog;
        /// <summary>
        /// Logit joins logPath and logFileName by plain concatenation, so the base path read from
        /// the registry needs a trailing backslash for the file to land inside it.
        /// </summary>
        private string logPath = null;
        private string logFileName = null;
        /// <summary>
        /// Group, client and service URL for remote logging; they stay null until SetAddParams
        /// succeeds.
        /// </summary>
        private string idGrupy;
        private string idKlienta;
        private string service;
        /// <summary>
        /// A new GUID for each instance. Callers read it through SessionGuid and pass it into every
        /// LogStruct they create, so all entries from this instance carry the same value.
        /// </summary>
        private string sesionguid;
        /// <summary>
        /// Completion callback for the asynchronous log call, built once per instance; asyncfunc
        /// does nothing with the result.
        /// </summary>
        private AsyncCallback AsyncColback;

        public string SessionGuid
        {
            get
            {
                return sesionguid;
            }
            set
            {
                sesionguid = value;
            }
        }


        /// <summary>
        /// The default mode is file only. The date in the log file name is computed once here, so
        /// an instance still running on a later day keeps writing to the file named for its start
        /// day. Any failure while reading the base path, such as a missing registry value, is
        /// rethrown as a ConfigurationException that wraps the original.
        /// </summary>
        public Loger( )
        {
            whereToLog = 1;
            sesionguid = Guid.NewGuid( ).ToString( );
            AsyncColback = new AsyncCallback( asyncfunc );
            try
            {
                logPath = BasePath;
                logFileName = GenLogFileName( @"updater_log\updater_log.log" );
            }
            catch( ConfigurationException ) { throw; }
            catch( Exception e )
            {
                throw new ConfigurationException( "", e );
            }
        }

        /// <summary>
        /// Same steps as the default constructor, with the logging mode given explicitly (see
        /// whereToLog).
        /// </summary>
        public Loger(int whereToLog)
        {
            this.whereToLog = whereToLog;
            sesionguid = Guid.NewGuid( ).ToString( );
            AsyncColback = new AsyncCallback( asyncfunc );
            try
            {
                logPath = BasePath;
                logFileName = GenLogFileName(@"updater_log\updater_log.log");
            }
            catch (ConfigurationException) { throw; }
            catch (Exception e)
            {
                throw new ConfigurationException("", e);
            }
        }

        private void asyncfunc( IAsyncResult res ) { }

        /// <summary>
        /// Stores the remote logging parameters only when all three are non-null. Otherwise it
        /// throws and leaves any earlier values in place. Logit uses these values in modes 2 and 3,
        /// so this must be called before logging in those modes.
        /// </summary>
        public void SetAddParams( string groupid, string klientid, string serv1name ) {
            if( groupid != null && klientid != null && serv1name != null ) {
                idGrupy = groupid;
                idKlienta = klientid;
                service = serv1name;
            }
            else
                throw new Exception( "Nie ustawione parametry logowania zdalnego" );
        }

        /// <summary>
        /// Starts an asynchronous AddToLog call on the service at serv1name and returns without
        /// waiting for the reply. When the registry enables a proxy, the proxy is applied first.
        /// Errors raised while starting the call reach the caller, and Logit catches them.
        /// </summary>
        public void LogWeb( LogInfo li, string groupid, string klientid, string serv1name ) {
            using( Service1 s = new Service1( serv1name ) ) {
                if( MELRENEXConnectorProxyEnabled ) {
                    ProxyClass pc = new ProxyClass( MELRENEXConnectorProxy, MELRENEXConnectorProxyLogin, MELRENEXConnectorProxyPass );
                    s.Proxy = pc.MyWebProxy;
                }
                IAsyncResult r = s.BeginAddToLog( groupid, klientid, li, AsyncColback, new object( ) );
            }
        }


        /// <summary>
        /// Handles the file and then the web target, each with its own try block. An error writing
        /// the file does not stop the web send, and errors from the file write or from the remote
        /// call are caught here.
        /// </summary>
        private void Logit( LogStruct logStruct, int whereToLog )
        {
            if( whereToLog == 1 || whereToLog == 3 )
            {
	            string  fName =  logPath + logFileName;
	            try
	            {
                            // A backslash in the file name means it includes a subfolder, here
                            // updater_log. That folder is created under logPath before the file is
                            // opened; CreateDirectory does nothing when the folder already exists.
                            string[] retdirs = logFileName.Split(new char[] { '\\' });
                            // Creates the folder that holds the log file, under logPath.
                            if (retdirs.Length > 1) Directory.CreateDirectory(Path.GetDirectoryName(fName));

                            FileStream fs;
                            if (File.Exists(fName))
                                fs = new System.IO.FileStream(fName, System.IO.FileMode.Append);
                            else
                                fs = new System.IO.FileStream(fName, System.IO.FileMode.Create);

                            StreamWriter w = new System.IO.StreamWriter(fs);
		            // Zapisz w strumieni
		            w.WriteLine(logStruct.ToString() );
		            // Closing the writer flushes the buffered line to the file. Without this the
		            // entry could stay unwritten.
		            w.Close();
                        fs.Close();
	            }
	            // po prostu jak juz nie mozna cus zapisac tto  sie  nie uda   :)
	            // ale to jeszcze nie koniec  !
                catch ( System.Exception )
	            {
	            }
	        }


			// Copies the entry into the SOAP LogInfo shape. Each errorType value maps by name onto
			// the LogType value of the same name.
			if( whereToLog == 2 || whereToLog == 3 ) {
				LogInfo li=new LogInfo();

				li.date = logStruct.date;
				switch( logStruct.etype ) {
					case LogStruct.errorType.ERROR: li.type = LogType.ERROR; break;
					case LogStruct.errorType.INFO: li.type = LogType.INFO; break;
					case LogStruct.errorType.WARNING: li.type = LogType.WARNING; break;
					case LogStruct.errorType.DOWN: li.type = LogType.DOWN; break;
					case LogStruct.errorType.FILE: li.type = LogType.FILE; break;
					case LogStruct.errorType.SUCCESS: li.type = LogType.SUCCESS; break;
					case LogStruct.errorType.SELF: li.type = LogType.SELF; break;
					case LogStruct.errorType.START: li.type = LogType.START; break;
				}

				li.method = logStruct.method;
				li.stack = logStruct.stack;
				li.buildNumber = logStruct.buildNumber;
				li.filename = logStruct.filename;
				li.majorVersion = logStruct.majorVersion;
				li.minorVersion = logStruct.minorVersion;
				li.message = logStruct.myMessage;
				li.sesionguid = logStruct.sesionguid;

				// Any exception from starting the remote call is caught and dropped here. A failed
				// web log therefore does not surface to the caller of Log.
				try { 
					LogWeb( li, idGrupy, idKlienta, service ); 
				} catch( Exception e ) {
					string ss=e.ToString();
				}
			}			
		}

        /// <summary>
        /// Uses the mode fixed at construction for every entry.
        /// </summary>
        public void Log( LogStruct logStruct ) {
            Logit( logStruct, whereToLog );
        }

        private static string GenLogFileName( string logName )
        {
            if (logName == "") throw new ConfigurationException("Logger filename is empty in configuration file");

            string[] tmp = logName.Split(new char[] { '.' });
	        if (tmp.Length != 2) throw new ConfigurationException("In logger filename in configuration file there isn't one dot");

            return tmp[0] + "_"
			    + DateTime.Now.Date.Year + "_"
			    + DateTime.Now.Date.Month + "_"
			    + DateTime.Now.Date.Day
			    + "." + tmp[1];
        }

        /// <summary>
        /// Finds the install directory in two registry steps. ReadableProgName under the Updater
        /// key names the program, and the value "&lt;name&gt;_basepath" under the parent key holds
        /// the path. CreateSubKey creates either key when it is missing, which needs write access
        /// to HKLM. Throws when either value is missing or empty.
        /// </summary>
        private string BasePath
        {
			get {
                string relativePath = null;

                Microsoft.Win32.RegistryKey rkG = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix");
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix\Updater");
                            if (relativePath == null )
                                relativePath = rk.GetValue("ReadableProgName", "").ToString();
                            if (relativePath == "")
                                throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");

                string basepath = rkG.GetValue(relativePath+"_basepath", "").ToString();
                if (basepath != "" )
                    return basepath;
                else
                    throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
            }
        }

		#region ECODPROXY PART
		/// <summary>
		/// Each proxy getter reopens the same authorization key and returns an empty string when
		/// reading fails.
		/// </summary>
		private string MELRENEXConnectorProxy {
			get {
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"SOFTWARE\DalneRix\MELRENEXConnector2\authorization" );
				try  { return rk.GetValue( "proxy_server", "" ).ToString( ); }
				catch { return ""; }
			}
		}

		/// <summary>
		/// Only the exact text "False" disables the proxy. A missing value reads as "" and so
		/// counts as enabled, and so does "false" in lower case.
		/// </summary>
		private bool MELRENEXConnectorProxyEnabled {
			get {
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"SOFTWARE\DalneRix\MELRENEXConnector2\authorization" );
				try { 
					if( rk.GetValue( "proxy_enabled", "" ).ToString( ).Equals( "False" ) )
						return false;
					
					return true;
				} catch { return false; }
			}
		}

		private string MELRENEXConnectorProxyLogin {
			get {
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"SOFTWARE\DalneRix\MELRENEXConnector2\authorization" );
				try  { return rk.GetValue( "proxy_user", "" ).ToString( ); }
				catch { return ""; }
			}
		}

		private string MELRENEXConnectorProxyPass {
			get {
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"SOFTWARE\DalneRix\MELRENEXConnector2\authorization" );
				try  { return rk.GetValue( "proxy_pass", "" ).ToString( ); }
				catch { return ""; }
			}
		}
		#endregion
	} 

    // this is fine structure where we are storing all neccessery configuration info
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
        /// Null means the configuration has not been read yet; BasePath checks for null to trigger
        /// ReadConfig.
        /// </summary>
        public string humanprogname = null;

        /// <summary>
        /// Contents of the last config.xml read, set only when From is 0.
        /// </summary>
        private config confxml;
        private Loger loger;
        private Microsoft.Win32.RegistryKey rk = null;

        /// <summary>
        /// 0 reads and writes config.xml in the current directory. Any other value uses registry
        /// values under the Updater key instead.
        /// </summary>
        private int From = 0;

        /// <summary>
        /// Default of 60000, written to the registry by Interval when the value there is missing.
        /// </summary>
        public int interval = 60000;

        public Config( Loger l ) {
            loger = l;
        }

        public Config( Loger l, int from )
        {
            loger = l;
            From = from;
        }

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

        /// <summary>
        /// Each read refreshes the field from the registry. When the value is absent, it is created
        /// empty and the field is returned as it stands, which is null if nothing ever set it.
        /// </summary>
        public string ExecNameAlt
        {
            get
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix\Updater");
                if (rk.GetValue("ExecNameAlt") != null)
                    ExecNameAlt = rk.GetValue("ExecNameAlt", "").ToString();
                else
                    rk.SetValue("ExecNameAlt", "");

                return execnamealt;
            }

            set
            {
                execnamealt = value;
            }
        }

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

        public string ReadableProgName
        {
            get { return humanprogname; }
            set { humanprogname = value; }
        }


        /// <summary>
        /// Reads Interval from the registry on every access. When the value is missing, the current
        /// field (60000 unless changed) is written there and returned. When the value parses, it
        /// becomes the field and is returned.
        /// </summary>
        public int Interval
        {
            get
            {
                // oblicza interval 
                try
                {
                    string ret;

                    Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix\Updater");
                    if (rk.GetValue("Interval") != null)
                    {
                        ret = rk.GetValue("Interval", "").ToString();
                        // An empty value has the current field written back, and then the throw
                        // sends control to the fallback. That fallback, also reached by a
                        // non-numeric value such as "abc", sets the field to 86400000. The field
                        // keeps 86400000 until a later read parses a valid value.
                        if (ret == "")
                        {
                            rk.SetValue("Interval", interval);
                            throw new Exception("");
                        }
                        interval = int.Parse(ret);
                    }
                    else
                        rk.SetValue("Interval", interval);
                 }
                catch
                {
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
        /// Reads the configuration on first use when ReadableProgName is still null. With From 0
        /// the name is fixed as "MELRENEXConnector".
        /// </summary>
        public string BasePath
        {
            get
            {
                // The registry is read on every call; a successful read also stores the path in
                // the basepath field.
                Microsoft.Win32.RegistryKey rkG = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix");
							if (ReadableProgName == null )
                                ReadConfig();
							
							if (ReadableProgName == "")
								throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");

				string _basepath = rkG.GetValue(ReadableProgName+"_basepath", "").ToString();
                if (_basepath != "")
                {
                    basepath = _basepath;
                    return basepath; 
                }
                else
                    throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
            }

            set
            {
                basepath = value;
            }
        }

        /// <summary>
        /// Fills the properties from the source chosen by From. Every error is logged through loger
        /// and then rethrown, so callers must handle the failure.
        /// </summary>
        public void ReadConfig()
        {
            if (From == 0)
            {
                try
                {
                    // "config.xml" resolves against the current working directory, which depends
                    // on how the process was started. Deserialize throws when the root element
                    // name or namespace does not match the config class.
                    XmlSerializer serializer = new XmlSerializer(typeof(config));
                    using (FileStream fs = new System.IO.FileStream("config.xml", System.IO.FileMode.Open))
                    {
                        confxml = (config)serializer.Deserialize(fs);
                        ExecName = confxml.execname;
                        ServiceName = confxml.servicename;
                        GroupId = confxml.idgrupy;
                        ClientId = confxml.idklienta;
                        WebServiceName = confxml.webservice;
                        this.humanprogname = "MELRENEXConnector";
                        fs.Close();
                    }
                    // An empty client id is replaced with "01" only in the saved file; ClientId on
                    // this instance stays empty. If the element is absent, ClientId is null, so
                    // Equals throws and the catch logs and rethrows.
                    if (ClientId.Equals(""))
                        WriteConfig("01");
                }
                catch (Exception e)
                {
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, e.Source, e.Message, e.ToString(), ""));
                    throw;
                }
            }
            else
            {
                try
                {
                    // Each required value that is missing is created empty and then reported by an
                    // exception, so the next run finds the value but it still has to be filled in.
                    // A value that exists but is empty passes. ClientId alone is optional and is
                    // created empty without failing.
                    rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix\Updater");
                    if (rk.GetValue("ExecName") != null)
                        ExecName = rk.GetValue("ExecName", "").ToString();
                    else
                    {
                        rk.SetValue("ExecName", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }

                    if (rk.GetValue("ServiceName") != null)
                        ServiceName = rk.GetValue("ServiceName", "").ToString();
                    else
                    {
                        rk.SetValue("ServiceName", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }

                    if (rk.GetValue("GroupId") != null)
                        GroupId = rk.GetValue("GroupId", "").ToString();
                    else
                    {
                        rk.SetValue("GroupId", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }

                    if (rk.GetValue("ServiceEName") != null)
                        serviceexecname = rk.GetValue("ServiceEName", "").ToString();
                    else
                    {
                        rk.SetValue("ServiceEName", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }

                    if (rk.GetValue("ClientId") != null)
                        ClientId = rk.GetValue("ClientId", "").ToString();
                    else
                        rk.SetValue("ClientId", "");

                    if (rk.GetValue("WebServiceName") != null)
                        WebServiceName = rk.GetValue("WebServiceName", "").ToString();
                    else
                    {
                        rk.SetValue("WebServiceName", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }

                    if (rk.GetValue("ReadableProgName") != null)
                        humanprogname = rk.GetValue("ReadableProgName", "").ToString();
                    else
                    {
                        rk.SetValue("ReadableProgName", "");
                        throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                    }
                }
                catch (Exception e)
                {
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, e.Source, e.Message, e.ToString(), ""));
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves a client id. With From 0 it rewrites all of config.xml from the current property
        /// values plus idklt, truncating the old file. Otherwise it sets only ClientId in the
        /// registry.
        /// </summary>
        private void WriteConfig( string idklt )
        {
            try {
                if (From == 0)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(config));
                    using (FileStream fs = new System.IO.FileStream("config.xml", System.IO.FileMode.Create))
                    {

                        config conf = new config();
                        conf.execname = ExecName;
                        conf.servicename = ServiceName;
                        conf.idgrupy = idgrupy;
                        conf.idklienta = idklt;
                        conf.webservice = WebServiceName;

                        serializer.Serialize(fs, conf);
                        fs.Close();
                    }
                }
                else
                {
                    rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DalneRix\Updater");
                    rk.SetValue("ClientId", idklt);
                }
            }
            catch( Exception e )
            {
                loger.Log( new LogStruct ( loger.SessionGuid, LogStruct.errorType.ERROR, e.Source, e.Message, e.ToString( ), "" ) );
                throw;
            }
        }
    }

    /// <summary>
    /// One log entry. Its date is taken when the object is created, not when it is written.
    /// </summary>
    public class LogStruct
    {
        public enum errorType { ERROR, INFO, WARNING, DOWN, FILE, SUCCESS, START, SELF }
        public DateTime date = DateTime.Now;

        public string method;
        public string myMessage;
        public string stack;
        public string majorVersion;
        public string minorVersion;
        public string buildNumber;
        public string filename;
        public string sesionguid;

        public LogStruct.errorType etype;

        public LogStruct( string sguid, LogStruct.errorType et, string method, string mymessage, string stack,
            string filename, string majorVersion, string minorVersion, string buildNumber )
        {
            etype = et;
            this.method = method;
            this.myMessage = mymessage;
            this.stack = stack;
            this.majorVersion = majorVersion;
            this.minorVersion = minorVersion;
            this.buildNumber = buildNumber;
            this.filename = filename;
            sesionguid = sguid;
        }

        /// <summary>
        /// Stores empty strings for filename and the three version fields.
        /// </summary>
        public LogStruct( string sguid, LogStruct.errorType et, string method, string mymessage, string stack, string filename )
        {
            etype = et;
            this.method = method;
            this.myMessage = mymessage;
            this.stack = stack;
            this.majorVersion = "";
            this.minorVersion = "";
            this.buildNumber = "";
            this.filename = "";
            sesionguid = sguid;
        }

        /// <summary>
        /// An INFO entry with every text field empty.
        /// </summary>
        public LogStruct( string sguid )
        {
            etype = LogStruct.errorType.INFO;
            this.method = "";
            this.myMessage = "";
            this.stack = "";
            this.majorVersion = "";
            this.minorVersion = "";
            this.buildNumber = "";
            this.filename = "";
            sesionguid = sguid;
        }


        /// <summary>
        /// Joins the fields with '+' in a fixed order for the file log. An ERROR entry from the
        /// six-argument constructor with message "X", method "M" and stack "S" prints as
        /// "&lt;date&gt;+&lt;guid&gt;+ERROR+X+M+++++S". A '+' inside a field is not escaped, and
        /// the date uses the current culture's format.
        /// </summary>
        public override string ToString( )
        {
            return     date.ToString( )
                    + "+" + sesionguid
                    + "+" + etype.ToString( )
                    + "+" + myMessage
                    + "+" + method
                    + "+" + filename
                    + "+" + majorVersion
                    + "+" + minorVersion
                    + "+" + buildNumber
                    + "+" + stack;
        }
    }

    /// <summary>
    /// Holds a WebProxy with network credentials for assignment to a SOAP client.
    /// </summary>
    public class ProxyClass : IDisposable
    {
        private System.Net.WebProxy proxy;
        private System.Net.NetworkCredential nc;

        private string adress;
        private string login;
        private string pass;

        public ProxyClass(string adress, string login, string pass)
        {
            this.adress = adress;
            this.login = login;
            this.pass = pass;

            nc = new NetworkCredential(this.login, this.pass);
            // Passing false for bypassOnLocal sends local addresses through the proxy as well.
            proxy = new WebProxy(this.adress, false);
            proxy.Credentials = nc;
        }

        public IWebProxy MyWebProxy
        {
            get
            {
                return proxy as IWebProxy;
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Only drops the references, so MyWebProxy returns null afterwards.
        /// </summary>
        public void Dispose()
        {
            nc = null;
            proxy = null;
        }

        #endregion
    }
    #endregion CLASSES

    // class to do some file operations
    public class AppOperations
    {
        Loger loger;
        /// <summary>
        /// Fifteen-second limit for each service state wait in ServiceStop and ServiceStart.
        /// </summary>
        TimeSpan ts;

        public AppOperations(Loger l)
        {
            loger = l;
            ts = new TimeSpan(0,0,15);
        }

        /// <summary>
        /// The process name is filename up to its first ".exe", so "app.exe" looks up processes
        /// named "app". A name without ".exe" makes Substring throw, which is logged and rethrown.
        /// Only the first matching process is killed and then waited on for up to 120000 ms; any
        /// other instances keep running.
        /// </summary>
        public void ApplicationStop(string filename, VersionInfo vi)
        {
            try
            {
                string proc = filename.Substring(0,filename.IndexOf(".exe"));
                Process[] procArray =  Process.GetProcessesByName(proc);
                int len = procArray.Length;

                if (len != 0)
                {
                    procArray[0].Kill();
                    procArray[0].WaitForExit(120000);
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStop", "Zatrzymano aplikacje", "",
                            "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                }
                else
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStop", "Proba zatrzymania NIE wloczonej aplikacji", "",
                            "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
            }
            catch (Exception e)
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "AppOperations.ApplicationStop", e.Message, e.ToString(),
                            "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw;
            }
        }

        /// <summary>
        /// With mainapp, starts filename from baseDir if no process of that name runs. With t, does
        /// the same for filenamealt and passes baseDir as its command-line argument. baseDir is
        /// joined by concatenation, so it needs a trailing separator. Failures for the alternate
        /// program are logged and not rethrown; failures for the main program are logged and
        /// rethrown.
        /// </summary>
        public void ApplicationStart(string baseDir, string filename, string filenamealt, VersionInfo vi, bool mainapp, bool t )
        {
            try
            {
                if (mainapp)
                {
                    string proc = filename.Substring(0, filename.IndexOf(".exe"));
                    Process[] procArray = Process.GetProcessesByName(proc);
                    int len = procArray.Length;

                    if (len == 0)
                    {
                        Process toStart = Process.Start(baseDir+filename);
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Wlaczono aplikacje", "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }
                    else
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Proba wlaczenia WLONCZONEJ aplikacji", "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                }

                if (t)
                {
                    // The alternate program is skipped unless its name is non-empty and ends in
                    // ".exe".
                    if (filenamealt != null && filenamealt != "" && filenamealt.EndsWith(".exe"))
                    {
                        try
                        {
                            string proc = filenamealt.Substring(0, filenamealt.IndexOf(".exe"));
                            Process[] procArray = Process.GetProcessesByName(proc);
                            int len = procArray.Length;

                            if (len == 0)
                            {
                                Process toStart = Process.Start(baseDir+filenamealt, baseDir);
                                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Wlaczono aplikacje Alt " + filenamealt, "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                            }
                            else
                                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "AppOperations.ApplicationStart", "Proba wlaczenia WLONCZONEJ aplikacji Alt " + filenamealt, "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        }
                        catch (Exception e)
                        {
                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "AppOperations.ApplicationStart", "Blad przy starcir aplikacji Alt " + filenamealt, e.ToString(),
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        }

                    }
                }
            }
            catch (Exception e)
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ApplicationStart", e.Message, e.ToString(),
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw;
            }
        }

        /// <summary>
        /// An empty service name does nothing. A service in any state other than Running, including
        /// a pending one, is only logged. A wait that times out throws, and like every failure here
        /// it is logged and rethrown.
        /// </summary>
        public void ServiceStop(string filename, string fileexecname, VersionInfo vi)
        {
            try
            {
                if (filename != "")
                {
                    using (ServiceController service = new ServiceController())
                    {
                        service.ServiceName = filename;

                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            service.Stop();

                            // Waits at most 15 seconds for the service to report that it has stopped.
                            service.WaitForStatus(ServiceControllerStatus.Stopped, ts);

                            // Waits until the executable can be opened for read and write, which
                            // fails while another process still holds it open.
                            CheckIfFree(fileexecname);
                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStop", "Zatrzymano serwis", "",
                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                        }
                        else
                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStop", "Proba zatrzymania NIE wlaczonego serwisu", "",
                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }
                }
            }
            catch (Exception e)
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ServiceStop", e.Message, e.ToString(),
                            "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw;
            }
        }

        /// <summary>
        /// Tries at most three times to open the file for read and write, sleeping 5000 ms and
        /// logging after each failure, so it waits up to 15 seconds in all. It returns normally
        /// even if the file never opens. A relative filename resolves against the current
        /// directory.
        /// </summary>
        private void CheckIfFree(string filename)
        {
            bool isAlive = false;
            int i = 3;
            while (!isAlive && i > 0)
            {
                i--;
                try
                {
                    using (FileStream st = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite))
                    {
                        isAlive = true;
                    }
                }
                catch
                {
                    isAlive = false;
                    Thread.Sleep(5000);
                    loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "CheckIfFree", "Czekanie na zwolnienie uchwytu do pliku " + filename, "", ""));
                }
            }
        }

        /// <summary>
        /// Starts the service only when it is fully Stopped, then waits up to ts for Running. A
        /// start that does not finish in time throws, and the error is logged and rethrown. Any
        /// other state is only logged.
        /// </summary>
        public void ServiceStart(string filename, VersionInfo vi)
        {
            try
            {
                if( filename != "" )
                {
                    ServiceController service = new ServiceController( );
                    service.ServiceName = filename;

                    if( service.Status == ServiceControllerStatus.Stopped )
                    {
                        service.Start( );
                        service.WaitForStatus( ServiceControllerStatus.Running, ts );
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStart", "Wlaczono serwis ", "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }
                    else
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.INFO, "ServiceStart", "Proba wlaczenia wlaczonego serwisu", "",
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                }
            }
            catch( Exception e )
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "ServiceStop", e.Message, e.ToString( ),
                                                "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw;
            }
        }
    }
}
