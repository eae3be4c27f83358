/*
 * Writes log entries to a dated local file, to a remote logging service, or to both, using an
 * integer mode fixed at construction. The constructors read a base directory from the local
 * machine registry and build the file name once. Each Log call appends one LogStruct line to that
 * file. For the remote modes it copies the entry into a LogInfo and sends it through Service1,
 * optionally via a proxy read from the registry. SetAddParams must supply the group, client and
 * service values before remote logging uses them, and errors while writing the file or sending are
 * swallowed.
 */
using IUpdateLib;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.IO;
using UpdateLib.WebReference;

namespace UpdateLib
{
  public class Loger : ILoger
  {
    /// <summary>
    /// Mode 1 writes the file only, 2 sends remotely only, 3 does both; any other value logs
    /// nothing.
    /// </summary>
    private int whereToLog;
    private string logPath = null;
    private string logFileName = null;
    private string idGrupy;
    private string idKlienta;
    private string service;
    /// <summary>
    /// Exposed through SessionGuid; Logit writes and sends the guid stored in each LogStruct, not
    /// this one.
    /// </summary>
    private string sesionguid;
    private AsyncCallback AsyncColback;

    /// <summary>
    /// Defaults to file-only mode. A missing registry entry surfaces as a ConfigurationException
    /// with an empty message that wraps the original error, while a bad file name keeps its own
    /// ConfigurationException.
    /// </summary>
    public Loger()
    {
      this.whereToLog = 1;
      this.sesionguid = Guid.NewGuid().ToString();
      this.AsyncColback = new AsyncCallback(this.asyncfunc);
      try
      {
        this.logPath = this.BasePath;
        // The date is fixed into the name here, so a Loger that lives past midnight keeps writing
        // to the file of the day it was created.
        this.logFileName = Loger.GenLogFileName("updater_log\\updater_log.log");
      }
      catch (ConfigurationException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        throw new ConfigurationException("", ex);
      }
    }

    /// <summary>
    /// Same as the parameterless constructor, but the caller picks the mode.
    /// </summary>
    public Loger(int whereToLog)
    {
      this.sesionguid = Guid.NewGuid().ToString();
      this.whereToLog = whereToLog;
      this.AsyncColback = new AsyncCallback(this.asyncfunc);
      try
      {
        this.logPath = this.BasePath;
        this.logFileName = Loger.GenLogFileName("updater_log\\updater_log.log");
      }
      catch (ConfigurationException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        throw new ConfigurationException("", ex);
      }
    }

    private void asyncfunc(IAsyncResult res)
    {
    }

    public string SessionGuid
    {
      set => this.sesionguid = value;
      get => this.sesionguid;
    }

    /// <summary>
    /// All three values are required together; if any is null, the previous values stay untouched
    /// and an exception is thrown.
    /// </summary>
    public void SetAddParams(string groupid, string klientid, string serv1name)
    {
      if (groupid != null && klientid != null && serv1name != null)
      {
        this.idGrupy = groupid;
        this.idKlienta = klientid;
        this.service = serv1name;
      }
      else
        throw new Exception("Nie ustawione parametry logowania zdalnego");
    }

    /// <summary>
    /// Creates and disposes a Service1 for every entry, and rereads the proxy settings from the
    /// registry each time.
    /// </summary>
    public void LogWeb(LogInfo li, string groupid, string klientid, string serv1name)
    {
      using (Service1 service1 = new Service1(serv1name))
      {
        if (this.MELRENEXConnectorProxyEnabled)
          service1.Proxy = new ProxyClass(this.MELRENEXConnectorProxy, this.MELRENEXConnectorProxyLogin, this.MELRENEXConnectorProxyPass).MyWebProxy;
        service1.AddToLog(groupid, klientid, li, "");
      }
    }

    public void Log(LogStruct logStruct) => this.Logit(logStruct, this.whereToLog);

    private void Logit(LogStruct logStruct, int whereToLog)
    {
      if (whereToLog == 1 || whereToLog == 3)
      {
        // The two parts are joined with no separator, so the registry base path must end with a
        // backslash for the file to land inside it.
        string fileName = this.logPath + this.logFileName;
        // Any file error is swallowed, so a failed write silently loses the entry.
        try
        {
          string[] dirs = this.logFileName.Split('\\');
          if (dirs.Length > 1)
            Directory.CreateDirectory(this.BasePath + dirs[dirs.Length - 2]);
          FileStream fileStream;
          if (File.Exists(fileName))
            fileStream = new FileStream(fileName, FileMode.Append);
          else
            fileStream = new FileStream(fileName, FileMode.Create);
          StreamWriter streamWriter = new StreamWriter(fileStream);
          streamWriter.WriteLine(logStruct.ToString());
          streamWriter.Close();
          fileStream.Close();
        }
        catch (Exception)
        {
        }
      }
      // Modes 2 and 3 continue to the remote copy; mode 1 stops here.
      if (whereToLog != 2 && whereToLog != 3)
        return;
      LogInfo li = new LogInfo();
      li.date = logStruct.date;
      switch (logStruct.etype)
      {
        case LogStruct.errorType.ERROR:
          li.type = LogType.ERROR;
          break;
        case LogStruct.errorType.INFO:
          li.type = LogType.INFO;
          break;
        case LogStruct.errorType.WARNING:
          li.type = LogType.WARNING;
          break;
        case LogStruct.errorType.DOWN:
          li.type = LogType.DOWN;
          break;
        case LogStruct.errorType.FILE:
          li.type = LogType.FILE;
          break;
        case LogStruct.errorType.SUCCESS:
          li.type = LogType.SUCCESS;
          break;
        case LogStruct.errorType.START:
          li.type = LogType.START;
          break;
        case LogStruct.errorType.SELF:
          li.type = LogType.SELF;
          break;
        // IMPORTANTINFO is sent with the remote SUCCESS type.
        case LogStruct.errorType.IMPORTANTINFO:
          li.type = LogType.SUCCESS;
          break;
      }
      li.method = logStruct.method;
      li.stack = logStruct.stack;
      li.buildNumber = logStruct.buildNumber;
      li.filename = logStruct.filename;
      li.majorVersion = logStruct.majorVersion;
      li.minorVersion = logStruct.minorVersion;
      li.message = logStruct.myMessage;
      li.sesionguid = logStruct.sesionguid;
      // Remote failures are swallowed too; if SetAddParams was never called, null ids and a null
      // service are passed.
      try
      {
        this.LogWeb(li, this.idGrupy, this.idKlienta, this.service);
      }
      catch (Exception)
      {
      }
    }

    private static string GenLogFileName(string logName)
    {
      if (logName == "")
        throw new ConfigurationException("Logger filename is empty in configuration file");
      string[] nameAndExtension = logName.Split('.');
      if (nameAndExtension.Length != 2)
        throw new ConfigurationException("In logger filename in configuration file there isn't one dot");
      return nameAndExtension[0] + "_" + DateTime.Now.Date.Year.ToString() + "_" + DateTime.Now.Date.Month.ToString() + "_" + DateTime.Now.Date.Day.ToString() + "." + nameAndExtension[1];
    }

    /// <summary>
    /// Reads a program name from the Updater subkey, then the value "&lt;name&gt;_basepath" from
    /// its parent key; an empty result at either step throws. CreateSubKey creates missing keys,
    /// which needs write access to the local machine hive.
    /// </summary>
    private string BasePath
    {
      get
      {
        string str1 = null;
        RegistryKey subKey1 = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix");
        RegistryKey subKey2 = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater");
        if (str1 == null)
          str1 = subKey2.GetValue("ReadableProgName", "").ToString();
        if (str1 == "")
          throw new Exception("Brak wpisu w rejestrach, kontynuacja nie mozliwa");
        string str2 = subKey1.GetValue(str1 + "_basepath", "").ToString();
        if (str2 != "")
          return str2;
        throw new Exception("Nie ustawiona scieżka globalna, kontynuacja nie mozliwa");
      }
    }

    private string MELRENEXConnectorProxy
    {
      get
      {
        // Each proxy getter opens the same authorization key and falls back to an empty string if
        // reading fails.
        RegistryKey subKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
        try
        {
          return subKey.GetValue("proxy_server", "").ToString();
        }
        catch
        {
          return "";
        }
      }
    }

    private bool MELRENEXConnectorProxyEnabled
    {
      get
      {
        RegistryKey subKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
        try
        {
          // Anything other than the exact text "False" counts as enabled, including a missing
          // value, which reads as "".
          return !subKey.GetValue("proxy_enabled", "").ToString().Equals("False");
        }
        catch
        {
          return false;
        }
      }
    }

    private string MELRENEXConnectorProxyLogin
    {
      get
      {
        RegistryKey subKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
        try
        {
          return subKey.GetValue("proxy_user", "").ToString();
        }
        catch
        {
          return "";
        }
      }
    }

    private string MELRENEXConnectorProxyPass
    {
      get
      {
        RegistryKey subKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\authorization");
        try
        {
          return subKey.GetValue("proxy_pass", "").ToString();
        }
        catch
        {
          return "";
        }
      }
    }
  }
}
