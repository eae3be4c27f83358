/*
 * Loads updater settings either from a config.xml file in the current directory or from a fixed
 * registry key under HKEY_LOCAL_MACHINE, depending on the From value given to the constructor.
 * ReadConfig fills the plain properties from that source. In file mode it also writes a default
 * client id back through WriteConfig when the file has none. Interval, BasePath, ExecNameAlt and
 * the proxy properties read the registry directly on each call and may create missing keys or
 * values as they do so. Failures in ReadConfig and WriteConfig are logged through the supplied
 * logger and rethrown.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;


namespace UpdateLib {
    /// <summary>
    /// Summary description for Config.
    /// </summary>
    public class Config: IUpdateLib.IConfig {
        /// <summary>
        /// Backing fields for the plain properties. basepath is only ever assigned, because the
        /// BasePath getter reads the registry instead of returning it.
        /// </summary>
        private string idgrupy,idklienta,execname,execnamealt,servname,webserv,basepath,serviceexecname;
        /// <summary>
        /// Last object read from config.xml in file mode; its values are copied into the
        /// properties.
        /// </summary>
        private config confxml;
        private IUpdateLib.ILoger loger;
        /// <summary>
        /// Poll interval in milliseconds. The Interval getter overwrites it on each call, either
        /// from the registry or with a one-day fallback.
        /// </summary>
        public int interval=60000;//  1 minuta
        /// <summary>
        /// Updater registry key, opened by ReadConfig or WriteConfig in registry mode and reused by
        /// the ExecNameAlt getter.
        /// </summary>
        private RegistryKey rk = null;
        /// <summary>
        /// Null means the config has not been loaded yet, and BasePath calls ReadConfig when it
        /// finds null here.
        /// </summary>
        public string humanprogname = null;
        /// <summary>
        /// Source selector: 0 reads and writes config.xml, and any other value uses the registry.
        /// </summary>
        private int From = 0;

        /// <summary>
        /// Uses file mode, since From keeps its default of 0.
        /// </summary>
        public Config(IUpdateLib.ILoger l) {
            loger = l;
        }

        /// <summary>
        /// zrodlo danych z rejestru
        /// </summary>
        public Config(IUpdateLib.ILoger l, int from) {
            loger = l;
            From = from;
        }

        public string GroupId {
            get { return idgrupy; }
            set { idgrupy = value; }
        }

        public string ExecName {
            get { return execname; }
            set { execname = value; }
        }

        public string ExecNameAlt {
            // rk is set only by ReadConfig or WriteConfig in registry mode; until one of those has
            // run, this getter returns the stored field.
            get {
                if (rk == null) return execnamealt;
                // When the value exists, it is copied into the field through the setter. When it
                // is missing, an empty value is created and the field keeps its old content.
                if (rk.GetValue("ExecNameAlt")!=null)
                    ExecNameAlt = rk.GetValue("ExecNameAlt","").ToString();
                else rk.SetValue("ExecNameAlt","");
                return execnamealt;
            }
            set { execnamealt = value; }
        }

        public string MELRENEXConnectorProxy {
            get {
                RegistryKey rkProxy = null; 
                // CreateSubKey opens the authorization key on every call and creates it if absent.
                // It sits outside the try, so only a failed read falls back to an empty string.
                rkProxy = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
                try {
                    return rkProxy.GetValue("proxy_server", "").ToString();   
                }catch { return "";}
            }
        }

        public bool MELRENEXConnectorProxyEnabled {
            get {
                RegistryKey rkProxy = null; 
                rkProxy = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
                try {
                    // Only the exact string "False" disables the proxy. A missing value reads as
                    // "" and, like "false" or "0", counts as enabled.
                    if (rkProxy.GetValue("proxy_enabled", "").ToString().Equals("False")) return false;
                    return true;
                }catch { return false;}
            }
        }

        public string MELRENEXConnectorProxyLogin {
            get {
                RegistryKey rkProxy = null; 
                rkProxy = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
                try {
                    return rkProxy.GetValue("proxy_user", "").ToString();   
                }catch { return "";}
            }
        }

        public string MELRENEXConnectorProxyPass {
            get {
                RegistryKey rkProxy = null; 
                rkProxy = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
                try {
                    return rkProxy.GetValue("proxy_pass", "").ToString();   
                }catch { return "";}
            }
        }

        public string ClientId {
            get { return idklienta; }
            set { idklienta = value; }
        }

        public string WebServiceName {
            get { return webserv; }
            set {	webserv = value; }
        }

        public string ServiceName {
            get { return servname; }
            set { servname = value; }
        }

        public string ServiceExecName {
            get { return serviceexecname; }
            set {serviceexecname = value; }
        }

        public string ReadableProgName {
            get { return humanprogname; }
            set {humanprogname = value; }
        }

        public int Interval {
            get {
                try {
                    string iin;
                    RegistryKey rk = null;
                    // Opened with CreateSubKey, so the Updater key is created when missing.
                    rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
                    // A missing value is created from the current field (60000 on first use), and
                    // that field is returned unchanged.
                    if (rk.GetValue("Interval")!=null) {
                        iin = rk.GetValue("Interval","").ToString();
                        // An empty value is replaced with the current interval and then forced
                        // into the catch, so this call returns the one-day fallback rather than
                        // the value just written.
                        if (iin == "") { 
                            rk.SetValue("Interval",interval);
                            throw new Exception("");
                        }
                        // A non-numeric string makes int.Parse throw and also ends in the
                        // fallback; for example, "3600000" gives 3600000 and "abc" gives 86400000.
                        interval = int.Parse(iin);
                    }
                    else rk.SetValue("Interval",interval);
                }
                catch {
                    // The fallback also replaces the field, so a later call that finds no registry
                    // value writes 86400000 rather than 60000.
                    interval = 86400000; //START PROGRAMU 1 RAZ DZIENNIE
                }
                return interval;
            }
            set { interval = value; }
        }

        public string BasePath {
            get {
                RegistryKey rk = null;
                rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix");
                // Loading sets ReadableProgName: to a fixed name in file mode, or from the
                // ReadableProgName registry value in registry mode. ReadConfig may throw first.
                if (ReadableProgName == null) ReadConfig();
                if (ReadableProgName == "") throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
				// The value name is the program name plus "_basepath", e.g.
				// "MELRENEXConnector_basepath" in file mode.
				string st = rk.GetValue(ReadableProgName+"_basepath", "").ToString();
                // A missing value reads as "", so missing and empty both end in the exception
                // below. On success the field is updated as well.
                if (st != "") {
                    basepath = st;
                    return st;
                }
				else throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
            }
            set { basepath = value; }
        }

        public void ReadConfig() {
            // File mode resolves config.xml against the process's current directory.
            if (From == 0) {
                try {
                    XmlSerializer srl = new XmlSerializer(typeof(config));
                    // FileMode.Open throws when the file does not exist, and the catch below logs
                    // and rethrows that exception.
                    using (FileStream fs = new FileStream(@"config.xml",FileMode.Open)) {
                        confxml = (config) srl.Deserialize(fs);

                        ExecName = confxml.execname;
                        ServiceName = confxml.servicename;
                        GroupId = confxml.idgrupy;
                        ClientId = confxml.idklienta;
                        WebServiceName = confxml.webservice;
                        // File mode always uses this fixed name, so BasePath looks up the matching
                        // _basepath value.
                        humanprogname = "MELRENEXConnector";
                        fs.Close();
                    }
                    // A null ClientId (from a missing element) throws here and ends in the catch.
                    // An empty one makes WriteConfig store "01" in the file, while the ClientId
                    // property stays empty until the file is read again.
                    if (ClientId.Equals(""))
                        WriteConfig("01");
                    }
                catch(Exception ex) {
                    loger.Log(new IUpdateLib.LogStruct(loger.SessionGuid,IUpdateLib.LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
                    throw ex;
                }
            } 
            else {
                try {
                    // Each value is checked in turn. A missing one is created empty and reading
                    // stops with an exception, so at most one missing value is created per call.
                    // Values that are present but empty are accepted.
                    rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");

                    if (rk.GetValue("ExecName")!=null)
                        ExecName = rk.GetValue("ExecName","").ToString();
                    else {
                            rk.SetValue("ExecName","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }

                    if (rk.GetValue("ServiceName")!=null)
                        ServiceName = rk.GetValue("ServiceName","").ToString();
                    else {
                            rk.SetValue("ServiceName","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }

                    if (rk.GetValue("GroupId")!=null)
                        GroupId = rk.GetValue("GroupId","").ToString();
                    else {
                            rk.SetValue("GroupId","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }

                    // ClientId is the one value whose absence does not stop reading: it is created
                    // empty and reading continues.
                    if (rk.GetValue("ClientId")!=null)
                        ClientId = rk.GetValue("ClientId","").ToString();
                    else rk.SetValue("ClientId","");

                    if (rk.GetValue("WebServiceName")!=null)
                        WebServiceName = rk.GetValue("WebServiceName","").ToString();
                    else {
                            rk.SetValue("WebServiceName","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }

                    if (rk.GetValue("ReadableProgName")!=null)
                        humanprogname = rk.GetValue("ReadableProgName","").ToString();
                    else {
                            rk.SetValue("ReadableProgName","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }

                    // Read from the value named ServiceEName, not ServiceExecName.
                    if (rk.GetValue("ServiceEName")!=null)
                        serviceexecname = rk.GetValue("ServiceEName","").ToString();
                    else {
                            rk.SetValue("ServiceEName","");
                            throw new Exception("Bledny wpis w rejestrze. Kontynuacja nie mozliwa");
                        }
                }
                catch(Exception ex) {
                    loger.Log(new IUpdateLib.LogStruct(loger.SessionGuid,IUpdateLib.LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Saves a client id to the active source; any failure is logged and rethrown to the
        /// caller.
        /// </summary>
        private void WriteConfig(string idklt) {
            try {
                if (From == 0) {
                    XmlSerializer srl = new XmlSerializer(typeof(config));
                    // FileMode.Create replaces the whole file, so every field is rewritten from
                    // the current properties, with idklt as the client id.
                    using (FileStream fs = new FileStream(@"config.xml",FileMode.Create)) {
                        config confS = new config();
                        confS.execname = ExecName;
                        confS.servicename = ServiceName;
                        // Uses the field directly; GroupId returns the same value.
                        confS.idgrupy = idgrupy;
                        confS.idklienta = idklt;
                        confS.webservice = WebServiceName;
                        srl.Serialize(fs,confS);
                        fs.Close();
                    }
                }
                else {
                    // Registry mode writes only ClientId and leaves rk pointing at the Updater
                    // key.
                    rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
                    rk.SetValue("ClientId",idklt);
                }
            }
            catch(Exception ex) {
                loger.Log(new IUpdateLib.LogStruct(loger.SessionGuid,IUpdateLib.LogStruct.errorType.ERROR,ex.Source,ex.Message,ex.ToString(),""));
                throw ex;
            }
        }
    }
}
