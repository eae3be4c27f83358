/*
 * Talks to the update web service for a group and client: GetActualVersion returns the current
 * VersionInfo, GetVersionDescription saves the version descriptor as Deploy.xml under baseDir, and
 * GetFile downloads one file of a version into baseDir's tmp folder. Each call builds a fresh
 * Service1 from the stored service name, routes it through ProxyClass when config enables the
 * proxy, and sends the logger's SessionGuid. A result counts as good only when its errorCode is
 * "0000"; anything else becomes an exception that is logged before it leaves the method. GetFile
 * checks each target path with IsWithinFolder so downloads stay inside tmp.
 */
using System;

using System.Xml;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net;

using UpdateLib.WebReference;

using IUpdateLib;


namespace UpdateLib
{
    public class RemoteOperations : IRemoteOperations
    {
        /// <summary>
        /// Shared by all calls: supplies SessionGuid for every request and receives every success,
        /// warning and error entry.
        /// </summary>
        private ILoger loger;
        private IConfig config;
        private String serv1name;


        public RemoteOperations(String webservicename, ILoger l, IConfig c)
        {
            serv1name = webservicename;
            loger = l;
            config = c;
        }


        /// <summary>
        /// Returns vi.value on code "0000". Any other code, and any transport or proxy failure, is
        /// logged as ERROR and replaced by a bare ComunicationException, so callers see only that
        /// type, not the service code.
        /// </summary>
        public VersionInfo GetActualVersion(string idgrupy, string idklienta)
        {
            try
            {
                VersionInfoResult vi;
                using (Service1 wssrv1 = new WebReference.Service1(serv1name))
                {
                    // Proxy settings are read from config at each call rather than kept in this
                    // object.
                    if (config.MELRENEXConnectorProxyEnabled)
                    {
                        ProxyClass prox = new ProxyClass(config.MELRENEXConnectorProxy, config.MELRENEXConnectorProxyLogin, config.MELRENEXConnectorProxyPass);
                        wssrv1.Proxy = prox.MyWebProxy;
                    }
                    vi = wssrv1.GetActualVersion(idgrupy, idklienta, loger.SessionGuid);
                    if (vi.errorCode.Equals("0000"))
                    {
                        return vi.value;
                    }
                    else
                    {
                        // Thrown inside the try, so the catch below logs it like any transport
                        // failure.
                        throw new Exception("Blad serwisu nr " + vi.errorCode.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "RemoteOperations.GetActualVersion", ex.Message, ex.ToString(), ""));
                throw new ComunicationException();
            }
        }

        /// <summary>
        /// Downloads one file of the given version and writes it under baseDir + "tmp", mirroring
        /// the folders of the slash-separated source path minus its first segment. baseDir is
        /// joined by plain concatenation, so it must end with a path separator.
        /// </summary>
        public void GetFile(string baseDir, string file, string group, string client, string MajorVersion, string MinorVersion, string BuildNumber)
        {
            try
            {
                // Attempt budget: up to 12 tries with a five-minute pause after each failure but
                // the last, so a file that never arrives blocks for about 55 minutes (11 × 5)
                // before the error reaches the caller.
                int i = 12;
                bool try_again = true;
                while (i > 0 && try_again != false)
                {
                    try
                    {
                        WebReference.ObjectResult fileresult;
                        WebReference.VersionInfo vi = new VersionInfo();
                        vi.majorVersion = MajorVersion;
                        vi.minorVersion = MinorVersion;
                        vi.buildNumber = BuildNumber;
                        using (WebReference.Service1 wssrv1 = new WebReference.Service1(serv1name))
                        {
                            if (config.MELRENEXConnectorProxyEnabled)
                            {
                                ProxyClass prox = new ProxyClass(config.MELRENEXConnectorProxy, config.MELRENEXConnectorProxyLogin, config.MELRENEXConnectorProxyPass);
                                wssrv1.Proxy = prox.MyWebProxy;
                            }
                            fileresult = wssrv1.GetFile(group, client, file, vi, loger.SessionGuid);
                            if (fileresult.errorCode.Equals("0000"))
                            {
                                // The payload is cast to a byte array; any other payload type
                                // fails the cast and counts as a failed attempt.
                                Byte[] fileblob = (Byte[])fileresult.value;
                                if (!Directory.Exists(baseDir + "tmp")) Directory.CreateDirectory(baseDir + "tmp");
                                // Example: "x/a/b/c.dll" splits into x, a, b, c.dll; the first
                                // segment is dropped, so the folder is baseDir + "tmp\a\b" and the
                                // file name c.dll.
                                string[] parts = file.Split(@"/".ToCharArray());
                                if (parts.Length > 0)
                                {
                                    if (parts.Length > 2)
                                    {
                                        string katalog = "";
                                        for (int f = 1; f < parts.Length - 1; f++) katalog += parts[f] + "\\";
                                        katalog = baseDir + "tmp\\" + katalog.TrimEnd(@"\".ToCharArray());
                                        // Both the folder and the final file path are checked,
                                        // since a ".." segment in the middle or as the file name
                                        // could resolve outside tmp.
                                        if (!IsWithinFolder(baseDir + "tmp", katalog) || !IsWithinFolder(baseDir + "tmp", katalog + "\\" + parts[parts.Length - 1]))
                                            throw new Exception("Zly format zrodel aktualizacji w pliku deploy.xml");
                                        if (!Directory.Exists(katalog))
                                        {
                                            Directory.CreateDirectory(katalog);
                                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.DOWN, "RemoteOperations.GetFile", "Utworzony katalog", "", katalog));
                                        }
                                        // FileMode.Create overwrites a file left by an earlier
                                        // attempt or version.
                                        using (FileStream stream = new FileStream(katalog + "\\" + parts[parts.Length - 1], FileMode.Create))
                                        {
                                            stream.Write(fileblob, 0, fileblob.Length);
                                            stream.Close();
                                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.DOWN, "RemoteOperations.GetFile", "Sciagniety plik", "", katalog + "\\" + parts[parts.Length - 1], vi.majorVersion, vi.minorVersion, vi.buildNumber));
                                        }
                                    }
                                    else
                                    {
                                        // With two segments, such as "x/c.dll", the file goes
                                        // straight into tmp as tmp\c.dll.
                                        if (!IsWithinFolder(baseDir + "tmp", baseDir + "tmp\\" + parts[1]))
                                            throw new Exception("Zly format zrodel aktualizacji w pliku deploy.xml");
                                        using (FileStream stream = new FileStream(baseDir + "tmp\\" + parts[1], FileMode.Create))
                                        {
                                            stream.Write(fileblob, 0, fileblob.Length);
                                            stream.Close();
                                            loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.DOWN, "RemoteOperations.GetFile", "Sciagniety plik", "", "tmp\\" + parts[1], vi.majorVersion, vi.minorVersion, vi.buildNumber));
                                        }
                                    }
                                }
                                else throw new Exception("Zly format zrodel aktualizacji w pliku deploy.xml");
                            }
                            else throw new ComunicationException("Blad serwisu nr " + fileresult.errorCode.ToString());
                        }
                        // Reached only after the file was written, which ends the retry loop.
                        try_again = false;
                    }
                    catch (Exception ex)
                    {
                        // Every exception from the attempt lands here, including non-"0000" codes
                        // and failed path checks, so each is logged as WARNING and retried.
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.WARNING, "RemoteOperations.GetFile", "Blad przy probie sciagania pliku, ponawiam! " + ex.Message, ex.ToString(), file, MajorVersion, MinorVersion, BuildNumber));
                        try_again = true;
                        i--;
                        // After the twelfth failure i is 0, and the exception goes to the outer
                        // catch, which logs it again as ERROR before rethrowing.
                        if (i == 0) throw ex;
                        System.Threading.Thread.Sleep(300000); //timeout 5min
                    }
                }

            }
            catch (Exception ex)
            {
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.ERROR, "RemoteOperations.GetFile", ex.Message, ex.ToString(), file, MajorVersion, MinorVersion, BuildNumber));
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the version descriptor XML and saves it as baseDir + "Deploy.xml", overwriting
        /// an earlier copy; vi supplies only the version fields of the log entries.
        /// </summary>
        public void GetVersionDescription(string baseDir, string idgrupy, string idklienta, VersionInfo vi)
        {
            try
            {
                XmlDocumentResult xmldr;
                using (WebReference.Service1 wssrv1 = new WebReference.Service1(serv1name))
                {
                    if (config.MELRENEXConnectorProxyEnabled)
                    {
                        ProxyClass prox = new ProxyClass(config.MELRENEXConnectorProxy, config.MELRENEXConnectorProxyLogin, config.MELRENEXConnectorProxyPass);
                        wssrv1.Proxy = prox.MyWebProxy;
                    }
                    xmldr = wssrv1.GetVersionDescription(idgrupy, idklienta, loger.SessionGuid);
                    if (xmldr.errorCode.Equals("0000"))
                    {
                        XmlDocument doc = xmldr.value;
                        doc.Save(baseDir + "Deploy.xml");
                        loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.START, "RemoteOperations.GetVersionDescription", "Porbano deskryptor wersji", "", "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                    }
                    else throw new Exception("blad serwisu nr " + xmldr.errorCode.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the START type as well, then rethrown to the caller.
                loger.Log(new LogStruct(loger.SessionGuid, LogStruct.errorType.START, "RemoteOperations.GetVersionDescription", ex.Message, ex.ToString(), "", vi.majorVersion, vi.minorVersion, vi.buildNumber));
                throw ex;
            }
        }

        /// <summary>
        /// Tells whether path resolves to baseFolder itself or somewhere below it. GetFullPath
        /// resolves "." and ".." segments first, trailing separators are trimmed, and the
        /// comparison ignores case.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Appending the separator keeps a sibling such as C:\app\tmp2 from matching root
            // C:\app\tmp, while C:\app\tmp\..\x.dll resolves to C:\app\x.dll and fails.
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }


    }

    /// <summary>
    /// Wraps a WebProxy for one address with optional credentials; RemoteOperations only reads
    /// MyWebProxy from it.
    /// </summary>
    public class ProxyClass : IDisposable
    {
        private WebProxy proxy;
        private NetworkCredential nc;
        private string adress;
        private string login;
        private string pass;

        public ProxyClass(string adress, string login, string pass)
        {
            this.adress = adress;
            this.login = login;
            this.pass = pass;
            // A named credential is used only when both login and password are non-empty;
            // otherwise an empty NetworkCredential is attached.
            if (this.login != "" && this.pass != "")
                nc = new NetworkCredential(this.login, this.pass);
            else
                nc = new NetworkCredential();
            // The false argument means local addresses are not bypassed, so they also go through
            // the proxy.
            proxy = new WebProxy(this.adress, false);
            proxy.Credentials = nc;
        }

        public System.Net.IWebProxy MyWebProxy
        {
            get
            {
                return proxy;
            }
        }

        /// <summary>
        /// Only drops the references; afterwards MyWebProxy returns null.
        /// </summary>
        public void Dispose()
        {
            nc = null;
            proxy = null;
        }
    }
}
