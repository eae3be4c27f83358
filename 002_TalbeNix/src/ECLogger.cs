/*
 * Keeps three logs (errors, activities and client), each written as a pair of files: one under its
 * base directory with message text looked up in the changeable culture ci, and one under base +
 * service_path with the same text in the fixed culture cieng. setDefaultValues must run first
 * because it builds logLevels and the default paths, and readConfigFile may then override some of
 * them from the registry. The open methods choose and open each file and write header lines. The
 * log methods filter by level, roll the file over when it grows too big, fill placeholders and
 * write "date;level;obj;message" lines. The close methods write a footer and release the streams.
 * During rollover removeOldFiles deletes files older than maxLogLife days, and error and activity
 * entries can also be handed to the mail alert queue.
 */
using System;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using System.Collections;
using Microsoft.Win32;

namespace TalbeNix
{	
	public class ECLogger
	{
    /// <summary>
    /// Created by CheckEventLog on the first writeEvent call and then reused for every later event
    /// entry.
    /// </summary>
    public static EventLog eventLog;
    /// <summary>
    /// Appended to each of the three base paths; that subdirectory receives the second copy of
    /// every line, with its text taken from cieng rather than ci.
    /// </summary>
    public const string service_path = @"\service";
    
    /// <summary>
    /// Each flag is set to true by the matching open method, but only after its header lines have
    /// been written. The close methods read these flags to decide whether to write a footer; they
    /// do not reset them.
    /// </summary>
    public static bool isErrorLogOpened;
    public static bool isActivityLogOpened;
    public static bool isClientLogOpened;
    /// <summary>
    /// Maps each level name to a severity number, where 0 is the most severe. Every level check
    /// indexes this table, so it must exist (via setDefaultValues) before any log call.
    /// </summary>
    public static Hashtable logLevels;
    public const string WARNING = "WARNING";
    public const string DEBUG = "DEBUG";

    /// <summary>
    /// Together with the prefix, this path forms file names of the form
    /// path\prefix-yyyy-MM-dd-HH-mm.log. The level is the least severe level that still gets
    /// written.
    /// </summary>
    public static string logger_errorsPath;
    public static string logger_errorsFilePrefix;
    public static string logger_errorsLevel;

    public static string logger_activityPath;
    public static string logger_activityFilePrefix;
    public static string logger_activityLevel;

    public static string logger_clientPath;
    public static string logger_clientFilePrefix;
    public static string logger_clientLevel;

    /// <summary>
    /// When false, every write is followed by a Flush of both writers. When true, lines wait in the
    /// StreamWriter buffers until a close or until a buffer fills.
    /// </summary>
    public static bool logsBuffering;
    /// <summary>
    /// A size in kilobytes, because it is compared against file length divided out as
    /// maxLogLength*1024. The default of 500 gives a limit of 512000 bytes.
    /// </summary>
    public static int maxLogLength;
    /// <summary>
    /// A number of days. removeOldFiles subtracts it from today to get the cutoff date for
    /// deletion.
    /// </summary>
    public static int maxLogLife;

    /// <summary>
    /// sendEmailAlert reads the enabled flag and addEmailAlertToTable reads the level;
    /// readConfigFile does not set any of these fields.
    /// </summary>
    public static bool logger_mailalerts_enabled;
    public static string logger_mailalerts_level;
    public static string logger_mailalerts_smtpserver;
    public static string logger_mailalerts_from;
    public static string logger_mailalerts_to;
    public static bool logger_mailalerts_Auth;
    public static string logger_mailalerts_login;
    public static string logger_mailalerts_pass;

    /// <summary>
    /// Each log owns two stream/writer pairs: one for the base directory and one for the service
    /// copy. The writers wrap these streams, and the close methods close the writers before the
    /// streams.
    /// </summary>
    private static FileStream fsE = null;
    private static FileStream fsES = null;
    
    private static FileStream fsA = null;
    private static FileStream fsAS = null;
    
    private static FileStream fsC = null;
    private static FileStream fsCS = null;

    private static StreamWriter errorsFileStream;
    private static StreamWriter errorsFileStreamS;
    
    private static StreamWriter activitiesFileStream;
    private static StreamWriter activitiesFileStreamS;
    
    private static StreamWriter clientFileStream;
    private static StreamWriter clientFileStreamS;

    /// <summary>
    /// eventstarted is set at the start of CheckEventLog, so the event source setup is attempted
    /// once even if it throws. eventwrite gates writeEvent and starts out false.
    /// </summary>
    private static bool eventstarted = false;
    private static bool eventwrite = false;

    /// <summary>
    /// Registers the event source on the Application log when it does not yet exist, which needs
    /// the right to create a source. It then writes a start entry.
    /// </summary>
    private static void CheckEventLog()
    {
      eventstarted = true;
      try
      {
        if(!EventLog.SourceExists("MelrenexConnectorLoggerTest"))
        {
          EventLog.CreateEventSource("MelrenexConnectorLoggerTest","Application");
        }
        eventLog = new EventLog();
        eventLog.Source="MelrenexConnectorLoggerTest";
        eventLog.WriteEntry("MelrenexConnectorLoggerTest - Start",EventLogEntryType.Information);
      }
      catch(Exception _catch_exc)
      {
        eventLog.WriteEntry(_catch_exc.Message, EventLogEntryType.Error);
      }
    }

    /// <summary>
    /// Does nothing unless eventwrite is set. On the first enabled call it sets up eventLog through
    /// CheckEventLog before writing.
    /// </summary>
    public static void writeEvent(String message)
    {
      if(eventwrite)
      {
        if(!eventstarted) CheckEventLog();
        eventLog.WriteEntry(message);
      }
    }

    /// <summary>
    /// Looks up message text by key for a given culture; every log line's text comes through it.
    /// </summary>
    static CustomResourcesLib rm = new CustomResourcesLib();
    /// <summary>
    /// cieng stays fixed and feeds the service copies. ci starts with the same culture but can be
    /// replaced by setCultureInfo.
    /// </summary>
    internal static CultureInfo cieng = new CultureInfo("en-gb");
    internal static CultureInfo ci = new CultureInfo("en-gb");
    /// <summary>
    /// Affects the text of the main-file lines written after this call, including headers and
    /// footers; service copies keep using cieng. On a non-server instance the notice also goes to
    /// writeEvent, which is silent unless eventwrite is set.
    /// </summary>
    public static void setCultureInfo(CultureInfo p_ci)
    {
      ci = p_ci;
      Console.WriteLine("zmieniono culture:" + ci.DisplayName);
      if(!SharedData.am_I_server)
        writeEvent("zmieniono culture:" + ci.DisplayName);
    }

		public ECLogger()		{	}

    /// <summary>
    /// Resets the open flags without closing any stream, so calling it while logs are open leaves
    /// the writers alive but the close methods skip their footer. Call it before readConfigFile so
    /// that registry values override these defaults and missing ones keep them.
    /// </summary>
    public static void setDefaultValues() 
    { 
      isErrorLogOpened = false;
      isActivityLogOpened = false;
      isClientLogOpened = false;

      ECLogger.logLevels = new Hashtable();
      // Lower numbers are more severe. An entry is written when its number is at most the number
      // of the configured level: with WARNING (1), ERROR 0 and WARNING 1 pass and INFO 2 is
      // skipped.
      logLevels["ERROR"] = 0;
      logLevels["WARNING"] = 1;
      logLevels["INFO"] = 2;
      logLevels["DEBUG"] = 3; 
      
      logsBuffering = false;
      maxLogLength = 500;
      maxLogLife = 21;

      logger_errorsPath = "C:\\MELRENEXConnector2\\logs\\e";
      logger_errorsFilePrefix = "error";
      logger_errorsLevel = "WARNING";

      logger_activityPath = "C:\\MELRENEXConnector2\\logs\\a";
      logger_activityFilePrefix = "activity";
      logger_activityLevel = "INFO";

      logger_clientPath = "C:\\MELRENEXConnector2\\logs\\c";
      logger_clientFilePrefix = "client";
      logger_clientLevel = "WARNING";

      logger_mailalerts_enabled = false;
      logger_mailalerts_level = "ERROR";
      logger_mailalerts_smtpserver = "";
      logger_mailalerts_from = "";
      logger_mailalerts_to = "";
      logger_mailalerts_Auth = false;
    }

    /// <summary>
    /// Returns null when all six values were read and accepted; otherwise it returns a text naming
    /// the problem. Only the errors path, prefix and level, buffering, maxLogLength and maxLogLife
    /// are read here; the activity, client and mail fields keep whatever they held.
    /// </summary>
    public static string readConfigFile() 
    { 
      string checker = "";
      string buf = null;
      RegistryKey key = null;

      try 
      {
        try
        {
          // OpenSubKey returns null when the subkey is absent. In that case each GetValue call
          // below throws, lands in its own catch, and all six entries end up listed in checker.
          key = Registry.LocalMachine;
          key = key.OpenSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\logger");
        }
        catch (System.Security.SecurityException e)
        {
          checker = null;
          buf = null;
          key = null;
          return "No authorisation to read from the register!!\n" +
                 "Application cannot operate properly.";
        }
        catch (Exception e)
        {
          checker = null;
          buf = null;
          key = null;
          return "no entry in the register: " + 
                 "SOFTWARE\\DalneRix\\MELRENEXConnector2\\logger";
        }

        try
        {
          // Each value sits in its own try so that one bad value does not stop the others. A
          // failed value leaves its field unchanged and adds its name to checker. A registry value
          // that is not a string fails the cast and is reported the same way.
          buf = (string)key.GetValue("errorsPath");
          if (buf != null)
            logger_errorsPath = buf;
          else
            checker += "MELRENEXConnector/logger/errorsPath, ";
        }
        catch (Exception e)
	      {
          checker += "MELRENEXConnector/logger/errorsPath, ";
	      }
          
        try
        {
          buf = (string)key.GetValue("errorsFilePrefix");
          if (buf != null) 
            logger_errorsFilePrefix = buf;
          else
            checker += "MELRENEXConnector/logger/errorsFilePrefix, ";
        }
        catch (Exception e)
	      {
          checker += "MELRENEXConnector/logger/errorsFilePrefix, ";
	      }
                  
        try
        {
          buf = (string)key.GetValue("errorsLevel");
          if (buf != null) 
          {
            // Equals is case-sensitive, so "warning" is rejected and the previous level is kept.
            if (buf.Equals("ERROR") ||
                buf.Equals("WARNING") ||
                buf.Equals("INFO") ||
                buf.Equals("DEBUG"))
            {
              logger_errorsLevel = buf;
            }
            else
              checker += "MELRENEXConnector/logger/errorsLevel, ";
          }
          else
            checker += "MELRENEXConnector/logger/errorsLevel, ";
        }
        catch (Exception e)
	      {
          checker += "MELRENEXConnector/logger/errorsLevel, ";
	      }
                          
        try
        {
          buf = (string)key.GetValue("logsBuffering");
          if (buf != null) 
          {
            // The comparison ignores case. Any other text, for example "yes", sets buffering to
            // false without being reported.
            if (String.Compare(buf, "true", true) == 0)
              logsBuffering = true;
            else
              logsBuffering = false;
          }
          else
            checker += "MELRENEXConnector/logger/logsBuffering, ";
        }
        catch (Exception e)
	      {
          checker += "MELRENEXConnector/logger/logsBuffering, ";
	      }

        try
        {
          buf = (string)key.GetValue("maxLogLength");
          if (buf != null) 
          {
            // A result of -1 from util.stringToInt is taken as a parse failure; any other value is
            // stored as is.
            int tmpInt = util.stringToInt(buf);
            if (tmpInt != -1)
              maxLogLength = tmpInt;
            else
              checker += "MELRENEXConnector/logger/maxLogLength, ";
          }
          else
            checker += "MELRENEXConnector/logger/maxLogLength, ";
        }
        catch (Exception e)
	      {
            checker += "MELRENEXConnector/logger/maxLogLength, ";
	      }

        try
        {
          buf = (string)key.GetValue("maxLogLife");
          if (buf != null)
          {
            int tmpInt = util.stringToInt(buf);
            if (tmpInt != -1)
              maxLogLife = tmpInt;
            else
              checker += "MELRENEXConnector/logger/maxLogLife, ";
          }
          else
            checker += "MELRENEXConnector/logger/maxLogLife, ";
        }
        catch (Exception e)
	      {
            checker += "MELRENEXConnector/logger/maxLogLife, ";
	      }

        // The list ends with a trailing ", ", for example "No or incorrect parameters:
        // MELRENEXConnector/logger/maxLogLife, ".
        if (checker.Length > 0)
          return "No or incorrect parameters: " + checker;
  
        return null; 
      }
      catch (Exception e)
      {
        // Any exception not caught above also yields null, the same value that means success.
        return null;
      }
      finally
      {
        // The finally block runs on every return, including the early returns from the first try;
        // in those cases key is null and nothing is closed.
        if (key != null) key.Close();
        checker = null;
        buf = null;
        key = null;
      }
    }

		/// <summary>
		/// Returns null on success or an error text otherwise, so callers must check the result. It
		/// creates the base and service directories, opens one file in each, writes the header
		/// lines and then sets isErrorLogOpened.
		/// </summary>
		public static string openErrorsLogFile()
		{
			if (!Directory.Exists(logger_errorsPath))
			{
				try
				{
					Directory.CreateDirectory(logger_errorsPath);
				}
				catch (Exception e)
				{
					return "Error when creating logs directory:\nMessage: " + e.Message + 
                 "\tStackTrace: " + e.StackTrace;
				}
			}
			if (!Directory.Exists(logger_errorsPath + service_path))
			{
				try
				{
					Directory.CreateDirectory(logger_errorsPath + service_path);
				}
				catch (Exception e)
				{
					return "Error when creating logs directory:\nMessage: " + e.Message + 
                 "\tStackTrace: " + e.StackTrace;
				}
			}
      string firstFile = null;
      string firstFileS = null;
      string filename = null;
      string filenameS = null;
			string datepart = null;
		
      try 
      {
        // The stamp is taken to the minute and shared by both sides, so a rollover gives both new
        // files the same name.
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        // An existing latest file is reused unless it is over the size limit. With the default
        // 500, a 600000-byte file exceeds 512000 bytes, so a new file named prefix-<this
        // minute>.log is started. A null result also starts a new file.
        firstFile = util.getLastFileName(logger_errorsPath, logger_errorsFilePrefix);
        filename = "";
        if (firstFile != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFile);
	        if (fi.Length > maxLogLength*1024) {
            filename = logger_errorsPath + @"\" + logger_errorsFilePrefix + "-" + datepart + ".log";
          }
          else
            filename = firstFile;
        }
        else
          filename = logger_errorsPath + @"\" + logger_errorsFilePrefix + "-" + datepart + ".log";
        
        // FileMode.Append creates the file when missing and writes at its end, so reopening
        // continues an existing file. FileShare.ReadWrite lets other processes read or write it
        // while it is open.
        fsE = new FileStream(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        errorsFileStream = new StreamWriter(fsE);
        
        // The service side is chosen independently from its own directory, so its file name can
        // differ from the main side's.
        firstFileS = util.getLastFileName(logger_errorsPath + service_path, logger_errorsFilePrefix);
        filenameS = "";
        if (firstFileS != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFileS);
	        if (fi.Length > maxLogLength*1024) {
            filenameS = logger_errorsPath + @"\service\" + logger_errorsFilePrefix + "-" + datepart + ".log";
          }
          else
            filenameS = firstFileS;
        }
        else
          filenameS = logger_errorsPath + @"\service\" + logger_errorsFilePrefix + "-" + datepart + ".log";
        
        fsES = new FileStream(filenameS, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        errorsFileStreamS = new StreamWriter(fsES);  
      }
			catch (Exception e)
			{
				return "Error when opening log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
			}
      finally
      {
        firstFile = null;
        firstFileS = null;
        filename = null;
        filenameS = null;
        datepart = null;
      }

      try
      {
        // The three header lines are a separator, the localized open message and a product line
        // that ends with SharedData.service. The service copy repeats them with cieng text.
        errorsFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;=============================");
        errorsFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;" + rm.GetString("ECLogger.openErrorsLog", ci));
        errorsFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
        
        errorsFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;=============================");
        errorsFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;" + rm.GetString("ECLogger.openErrorsLog", cieng));
        errorsFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openErrorsLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
        
        // The flag is only set once all header lines were written; if a write throws, the method
        // returns an error text with the flag unchanged.
        isErrorLogOpened = true;

        if(!logsBuffering)
        {
          errorsFileStream.Flush();
          errorsFileStreamS.Flush();
        }
      }
      catch (Exception e)
      {
        return "Error when writing into log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
      }
      return null;
    }
      
		/// <summary>
		/// Writes the footer only when the open flag is set, but always closes both writers and
		/// sets them to null. Nulling the writers is what makes logErrors do nothing after a close.
		/// Returns null or an error text.
		/// </summary>
		public static string closeErrorsLogFile()
		{
			try
			{
				if(isErrorLogOpened)
				{
          errorsFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeErrorsLogFile;" + 
            rm.GetString("ECLogger.closeErrorsLog", ci));
            
          errorsFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeErrorsLogFile;" + 
            rm.GetString("ECLogger.closeErrorsLog", cieng));

          errorsFileStream.Flush();
          errorsFileStreamS.Flush();
				}
       
        errorsFileStream.Close();
        errorsFileStreamS.Close();
        errorsFileStream = null;
        errorsFileStreamS = null;
      }
      catch (Exception e)
      {
        return "Error when closing log file:\nMessage: " + e.Message + 
                "\tStackTrace: " + e.StackTrace;
      }
      
      // Reached only when the writers closed without error; the FileStreams are closed after their
      // writers and then dropped.
      try
      {
        fsE.Close();
        fsES.Close();
        fsES = null;
        fsE = null;
      }
      catch (Exception e)
      {
        return "Error when closing log file:\nMessage: " + e.Message + 
                "\tStackTrace: " + e.StackTrace;
      }
      return null;
		}
      
		/// <summary>
		/// Called before every written error entry. It rolls over only when two conditions hold:
		/// the current file's name is not this minute's name, and the file is larger than the
		/// limit. The name test stops a repeat within the same minute, because reopening would then
		/// pick the same name again.
		/// </summary>
		private static void archiveErrorsLogFile()
		{
			string datepart = null;
		
      try 
      {
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        string fileToWrite = fsE.Name;
        if (!Path.GetFileName(fileToWrite).Equals(logger_errorsFilePrefix + "-" + datepart + ".log"))
        {
          System.IO.FileInfo fi = new FileInfo(fsE.Name);
          if (fi.Length > maxLogLength*1024)
          {
            // Close and reopen recompute both sides. removeOldFiles then logs through logErrors,
            // which re-enters this method; by that point the file is new and small, so no second
            // rollover happens.
            closeErrorsLogFile();
            openErrorsLogFile(); 
            removeOldFiles(logger_errorsPath, logger_errorsFilePrefix);
          }
        }
      }
			catch (Exception e)
			{
        // Failures are reported into the error log itself, but only while it is open.
        if (isErrorLogOpened) 
          {
            logErrors("ERROR", "ECLogger.archiveErrorsLogFile", "ECLogger.Error.log.ECLogger1", null);
            logErrors("DEBUG", "ECLogger.archiveErrorsLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
          }
      }
      finally
      {
        datepart = null;
      }
    }
      
    /// <summary>
    /// Returns a bool instead of a message; the reasons for a failure go only into the error log.
    /// The error log should therefore be opened first if those reasons are to be kept.
    /// </summary>
    public static bool openActivitiesLogFile()
		{
			if (!Directory.Exists(logger_activityPath))
			{
				try
				{
					Directory.CreateDirectory(logger_activityPath);
				}
				catch (Exception e)
				{
          // Unlike the errors variant, a directory failure is only logged. The method carries on,
          // and the file open below then decides the result.
          if (isErrorLogOpened) 
          {
            logErrors("ERROR", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger3", null);
            logErrors("DEBUG", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
          }
				}
			}
			if (!Directory.Exists(logger_activityPath + service_path))
			{
				try
				{
					Directory.CreateDirectory(logger_activityPath + service_path);
				}
				catch (Exception e)
				{
          if (isErrorLogOpened) 
          {
            logErrors("ERROR", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger3", null);
            logErrors("DEBUG", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
          }
				}
			}
      string firstFile = null;
      string firstFileS = null;
      string filename = null;
      string filenameS = null;
			string datepart = null;
		
      try
      {
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        firstFile = util.getLastFileName(logger_activityPath, logger_activityFilePrefix);
        filename = "";
        if (firstFile != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFile);
	        if (fi.Length > maxLogLength*1024) 
            filename = logger_activityPath + @"\" + logger_activityFilePrefix + "-" + 
                             datepart + ".log";
          else
            filename = firstFile;
        }
        else
        {
          datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
          filename = logger_activityPath + @"\" + logger_activityFilePrefix + "-" + 
                             datepart + ".log";
        }
        
        // Same reuse-or-new rule and sharing mode as the errors log: the latest file is reused
        // unless it is over maxLogLength*1024 bytes.
        fsA = new FileStream(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        activitiesFileStream = new StreamWriter(fsA);
        
        firstFileS = util.getLastFileName(logger_activityPath + service_path, logger_activityFilePrefix);
        filenameS = "";
        if (firstFileS != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFileS);
	        if (fi.Length > maxLogLength*1024) 
            filenameS = logger_activityPath + @"\service\" + logger_activityFilePrefix + "-" + 
                             datepart + ".log";
          else
            filenameS = firstFileS;
        }
        else
          filenameS = logger_activityPath + @"\service\" + logger_activityFilePrefix + "-" + 
                             datepart + ".log";
        
        fsAS = new FileStream(filenameS, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        activitiesFileStreamS = new StreamWriter(fsAS);
      }
			catch (Exception e)
			{
        if (isErrorLogOpened) 
        {
          logErrors("ERROR", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger4", null);
          logErrors("DEBUG", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
        }
        return false;
			}
      finally
      {
        firstFile = null;
        firstFileS = null;
        filename = null;
        filenameS = null;
        datepart = null;
      }
      try
      {
        activitiesFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;=============================");
        activitiesFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;" + rm.GetString("ECLogger.openActivitesLog", ci));
        activitiesFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
          
        activitiesFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;=============================");
        activitiesFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;" + rm.GetString("ECLogger.openActivitesLog", cieng));
        activitiesFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openActivitiesLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
          
        // Set only after the six header lines succeed; on a write failure false is returned and
        // the flag keeps its old value.
        isActivityLogOpened = true;
          
        if(!logsBuffering)
        {
          activitiesFileStream.Flush();
          activitiesFileStreamS.Flush();
        }
      }
      catch (Exception e)
      {
        if (isErrorLogOpened) 
        {
          logErrors("ERROR", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger5", null);
          logErrors("DEBUG", "ECLogger.openActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
        }
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Always returns true. Failures while closing are only written to the error log, and only when
    /// it is open.
    /// </summary>
    public static bool closeActivitiesLogFile()
		{
			try
			{
        if(isActivityLogOpened)
        {
          activitiesFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeActivitiesLogFile;" + rm.GetString("ECLogger.closeActivitesLog", ci));
          activitiesFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeActivitiesLogFile;" + rm.GetString("ECLogger.closeActivitesLog", cieng));

          activitiesFileStream.Flush();
          activitiesFileStreamS.Flush();
        }
        // The writers are closed even when no footer was written, then nulled so that
        // logActivities stops writing.
        activitiesFileStream.Close();
        activitiesFileStreamS.Close();
        activitiesFileStream = null;
        activitiesFileStreamS = null;
      }
      catch (Exception e)
      {
        if (isErrorLogOpened) 
        {
          logErrors("ERROR", "ECLogger.closeActivitiesLogFile", "ECLogger.Error.log.ECLogger6", null);
          logErrors("DEBUG", "ECLogger.closeActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
        }
      }
      
      try
      {
        fsA.Close();
        fsAS.Close();
        fsA = null;
        fsAS = null;
      }
      catch (Exception e)
      {
        if (isErrorLogOpened) 
        {
          logErrors("ERROR", "ECLogger.closeActivitiesLogFile", "ECLogger.Error.log.ECLogger6", null);
          logErrors("DEBUG", "ECLogger.closeActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
        }
      }
      return true;
    }
    
		/// <summary>
		/// Same two-condition rollover as archiveErrorsLogFile, applied to the main activity file.
		/// Old activity files are then removed, and removeOldFiles reports through the error or
		/// client log, not the activity log.
		/// </summary>
		private static void archiveActivitiesLogFile()
		{
			string datepart = null;
		
      try 
      {
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        string fileToWrite = fsA.Name;
        if (!Path.GetFileName(fileToWrite).Equals(logger_activityFilePrefix + "-" + datepart + ".log"))
        {
          System.IO.FileInfo fi = new FileInfo(fsA.Name);
          if (fi.Length > maxLogLength*1024)
          {
            closeActivitiesLogFile();
            openActivitiesLogFile(); 
            removeOldFiles(logger_activityPath, logger_activityFilePrefix);
          }
        }
      }
			catch (Exception e)
			{
        if (isErrorLogOpened) 
          {
            logErrors("ERROR", "ECLogger.archiveActivitiesLogFile", "ECLogger.Error.log.ECLogger1", null);
            logErrors("DEBUG", "ECLogger.archiveActivitiesLogFile", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
          }
      }
      finally
      {
        datepart = null;
      }
    }
      
    /// <summary>
    /// Uses the current ci for the main file's text.
    /// </summary>
    public static bool logErrors(string level, string obj, string key, params string[] tab)
    { return logErrors(level, obj, key, ci, tab); }
        
    /// <summary>
    /// Returns true when the entry was written, filtered out, or the log is closed; it returns
    /// false only when looking up the text or writing failed.
    /// </summary>
    public static bool logErrors(string level, string obj, string key, CultureInfo p_ci, string[] tab)
    {
      // While either writer is null (never opened, or after a close), the call writes nothing,
      // mails nothing and still returns true.
      if (errorsFileStream != null && errorsFileStreamS != null) 
      {
        string message = null;
        string date = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
        
        // Both level and logger_errorsLevel must be keys of logLevels; unlike logActivities, there
        // is no null test before the casts here.
        if ( isErrorLogOpened && (int)logLevels[level] <= (int)logLevels[logger_errorsLevel] )
        {
          // The rollover runs before the write so that the entry lands in the new file.
          archiveErrorsLogFile();
          try
          {
            if (p_ci == null)
              p_ci = ci;
            message = rm.GetString(key, p_ci);
            string messageS = rm.GetString(key, cieng);

            // For text "file $param0$ failed: $param1$" with tab {"a.txt", null}, the result is
            // "file a.txt failed: ". Placeholders with no matching tab element stay in the text as
            // they are.
            if (tab != null)
            {
              for (int index = 0; index < tab.Length; index++)
              {
                string param = "$param" + index + "$";
                if (tab[index] != null)
                {
                  message = message.Replace(param, tab[index]);
                  messageS = messageS.Replace(param, tab[index]);
                } 
                else
                {
                  message = message.Replace(param, "");
                  messageS = messageS.Replace(param, "");
                }
              }
            }
               
            // Fields are joined with ";" without escaping, so a semicolon inside obj or message
            // passes through unchanged.
            errorsFileStream.WriteLine(date + ";" + level + ";" + obj + ";" + message);
            errorsFileStreamS.WriteLine(date + ";" + level + ";" + obj + ";" + messageS);
            
            if (!logsBuffering)
            {
              errorsFileStream.Flush();
              errorsFileStreamS.Flush();
            }
          }
          catch (Exception e)
          {
            // A failure here is not logged, because logging it would re-enter this same method.
            date = null;
            return false;
          }
        }
        // This line is also reached for filtered entries. There message is still null, so
        // sendEmailAlert mails nothing; only written entries, in ci text, can become alerts.
        sendEmailAlert(date, level, obj, message);
        date = null;
      }
      return true;
    }
      
    /// <summary>
    /// The overloads without a level or object fill in the fixed values "UNKNOWN" and "unknown",
    /// and those without a culture pass ci.
    /// </summary>
    public static bool logActivities(string key, CultureInfo p_ci, string[] tab)
    { return logActivities("UNKNOWN", "unknown", key, p_ci, tab); }
            
    public static bool logActivities(string key, string[] tab)
    { return logActivities("UNKNOWN", "unknown", key, ci, tab); }

    public static bool logActivities(string level, string key, CultureInfo p_ci, string[] tab)
    { return logActivities(level, "unknown", key, p_ci, tab); }
            
    public static bool logActivities(string level, string key, string[] tab)
    { return logActivities(level, "unknown", key, ci, tab); }
            
    public static bool logActivities(string level, string obj, string key, string[] tab)
    { return logActivities(level, obj, key, ci, tab); }

    /// <summary>
    /// Mirrors logErrors, but writes to the activity pair and tests the level against
    /// logger_activityLevel.
    /// </summary>
    public static bool logActivities(string level, string obj, string key, CultureInfo p_ci, string[] tab)
    {
      if (activitiesFileStream != null && activitiesFileStreamS != null) {
        string message = null;
        string date = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
  
        // The null test lets a level name missing from logLevels be skipped quietly instead of
        // failing on the cast.
        if ( isActivityLogOpened && logLevels[level] != null && (int)logLevels[level] <= (int)logLevels[logger_activityLevel] )
        {
          archiveActivitiesLogFile();
          try
          {
            if (p_ci == null)
              p_ci = ci;
            message = rm.GetString(key, p_ci);
            string messageS = rm.GetString(key, cieng);

            if (tab != null)
            {
              for (int index = 0; index < tab.Length; index++)
              {
                string param = "$param" + index + "$";
                if (tab[index] != null)
                {
                  message = message.Replace(param, tab[index]);
                  messageS = messageS.Replace(param, tab[index]);
                } 
                else
                {
                  message = message.Replace(param, "");
                  messageS = messageS.Replace(param, "");
                }
              }
            }

            activitiesFileStream.WriteLine(date + ";" + level + ";" + obj + ";" + message);
            activitiesFileStreamS.WriteLine(date + ";" + level + ";" + obj + ";" + messageS);
            if (!logsBuffering)
            {
              activitiesFileStream.Flush();
              activitiesFileStreamS.Flush();
            }
          }
          catch (Exception e)
          {
            // A failed activity write is reported into the error log. The activity entry itself is
            // lost, and the method returns false.
            logErrors("ERROR", "ECLogger.logActivities", "ECLogger.Error.log.ECLogger7", new String[] {e.Message});
            logErrors("DEBUG", "ECLogger.logActivities", "ECLogger.Error.log.ECLogger2", new String[] {e.Message, e.StackTrace});
            date = null;
            return false;
          }
        }
        sendEmailAlert(date, level, obj, message);
        date = null;
      }
      return true;
    }
      
    /// <summary>
    /// Returns four HTML table cells (date, level, object, message) when level is at least as
    /// severe as logger_mailalerts_level, and an empty string otherwise. With the alert level at
    /// ERROR, an ERROR entry gives a row and a WARNING entry gives "". Values are inserted without
    /// HTML escaping.
    /// </summary>
    public static string addEmailAlertToTable(string date, string level, string obj, string message)
    {
      string temp = "";
      if ((int)logLevels[level] <= (int)logLevels[logger_mailalerts_level]) 
      {
        temp += "<td>" + date + "</td>";
        temp += "<td>" + level + "</td>";
        temp += "<td>" + obj + "</td>";
        temp += "<td>" + message + "</td>";
      }
      return temp;
    }
    
    /// <summary>
    /// When mail alerts are enabled, hands the entry's table row to MailerThread; entries below
    /// the alert level give an empty row, which the mailer ignores. The mailer's own entries are
    /// not mailed, so a failing or logging mailer cannot feed itself.
    /// </summary>
    public static bool sendEmailAlert(string date, string level, string obj, string message)
    {
      if (logger_mailalerts_enabled && message != null && obj != "MailerThread")
        MailerThread.createInstance(rm).addMessage(addEmailAlertToTable(date, level, obj, message));
      return true;
    }

		/// <summary>
		/// Follows the same steps as openErrorsLogFile, except that the service writer is opened
		/// before the main one. It returns null or an error text.
		/// </summary>
		public static string openClientLogFile()
		{
			if (!Directory.Exists(logger_clientPath))
			{
				try
				{
					Directory.CreateDirectory(logger_clientPath);
				}
				catch (Exception e)
				{
					return "Error when creating logs directory:\nMessage: " + e.Message + 
                 "\tStackTrace: " + e.StackTrace;
				}
			}
			if (!Directory.Exists(logger_clientPath + service_path))
			{
				try
				{
					Directory.CreateDirectory(logger_clientPath + service_path);
				}
				catch (Exception e)
				{
					return "Error when creating logs directory:\nMessage: " + e.Message + 
                 "\tStackTrace: " + e.StackTrace;
				}
			}
      string firstFile = null;
      string firstFileS = null;
      string filename = null;
      string filenameS = null;
			string datepart = null;
		
      try
      {
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        firstFile = util.getLastFileName(logger_clientPath, logger_clientFilePrefix);
        filename = "";
        if (firstFile != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFile);
	        if (fi.Length > maxLogLength*1024) {
            filename = logger_clientPath + @"\" + logger_clientFilePrefix + "-" + datepart + ".log";
          }
          else
            filename = firstFile;
        }
        else
        {
          filename = logger_clientPath + @"\" + logger_clientFilePrefix + "-" + datepart + ".log";
        }

        firstFileS = util.getLastFileName(logger_clientPath + service_path, logger_clientFilePrefix);
        filenameS = "";
        if (firstFileS != null)
        {
	        System.IO.FileInfo fi = new FileInfo(firstFileS);
	        if (fi.Length > maxLogLength*1024) {
            filenameS = logger_clientPath + @"\service\" + logger_clientFilePrefix + "-" + datepart + ".log";
          }
          else
            filenameS = firstFileS;
        }
        else
        {
          filenameS = logger_clientPath + @"\service\" + logger_clientFilePrefix + "-" + datepart + ".log";
        }

        fsCS = new FileStream(filenameS, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        clientFileStreamS = new StreamWriter(fsCS);
        
        // If this open throws, the service pair opened just above stays assigned while the method
        // returns an error text.
        fsC = new FileStream(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        clientFileStream = new StreamWriter(fsC);
      }
			catch (Exception e)
			{
				return "Error when opening log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
			}
      finally
      {
        firstFile = null;
        firstFileS = null;
        filename = null;
        filenameS = null;
        datepart = null;
      }
      try
      {
        clientFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;=============================");
        clientFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;" + rm.GetString("ECLogger.openClientLog", ci));
        clientFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
          
        clientFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;=============================");
        clientFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;" + rm.GetString("ECLogger.openClientLog", cieng));
        clientFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
          DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.openClientLogFile;MELRENEX Connector 2, version 2.805.2, build 2006-10-27, " + SharedData.service);
         
        isClientLogOpened = true;
        
        if(!logsBuffering)
        {
          clientFileStream.Flush();
          clientFileStreamS.Flush();
        }
      }
      catch (Exception e)
      {
        return "Error when writing into log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
      }
      return null;
    }
      
		/// <summary>
		/// Closes the service writer before the main one, the reverse of the errors log. Nulling
		/// the writers stops logClient from writing.
		/// </summary>
		public static string closeClientLogFile()
		{
			try
			{
				if(isClientLogOpened)
				{
          clientFileStream.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeClientLogFile;" + rm.GetString("ECLogger.closeClientLog", ci));
          clientFileStreamS.WriteLine(DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", 
            DateTimeFormatInfo.InvariantInfo) + ";" + "INFO" + ";ECLogger.closeClientLogFile;" + rm.GetString("ECLogger.closeClientLog", cieng));

          clientFileStreamS.Flush();
          clientFileStream.Flush();
				}
				clientFileStreamS.Close();
				clientFileStream.Close();
				clientFileStreamS = null;
        clientFileStream = null;
      }
      catch (Exception e)
      {
        return "Error when closing log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
      }
      
      try
      {
        fsCS.Close();
        fsC.Close();
        fsCS = null;
        fsC = null;
      }
      catch (Exception e)
      {
        return "Error when closing log file:\nMessage: " + e.Message + 
               "\tStackTrace: " + e.StackTrace;
      }
      return null;
    }
      
		/// <summary>
		/// Same rollover rule as the other archive methods. Any exception is dropped, and the
		/// caller then writes to whatever file is still open.
		/// </summary>
		private static void archiveClientLogFile()
		{
			string datepart = null;
		
      try 
      {
        datepart = DateTime.Now.ToString("yyyy-MM-dd-HH-mm", DateTimeFormatInfo.InvariantInfo);
        string fileToWrite = fsC.Name;
        if (!Path.GetFileName(fileToWrite).Equals(logger_clientFilePrefix + "-" + datepart + ".log"))
        {
          System.IO.FileInfo fi = new FileInfo(fsC.Name);
          if (fi.Length > maxLogLength*1024)
          {
            closeClientLogFile();
            openClientLogFile(); 
            removeOldFiles(logger_clientPath, logger_clientFilePrefix);
          }
        }
      }
			catch (Exception e)
			{

			}
      finally
      {
        datepart = null;
      }
    }
    
    /// <summary>
    /// Uses the current ci for the main file's text.
    /// </summary>
    public static bool logClient(string level, string obj, string key, params string[] tab)
    { return logClient(level, obj, key, ci, tab); }
        
    /// <summary>
    /// Unlike the other two log methods, this one never calls sendEmailAlert. On failure it returns
    /// false and records nothing.
    /// </summary>
    public static bool logClient(string level, string obj, string key, CultureInfo p_ci, string[] tab)
    {
      if (clientFileStream != null && clientFileStreamS != null) {
        string message = null;
        string date = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
  
        if ( isClientLogOpened && (int)logLevels[level] <= (int)logLevels[logger_clientLevel] )
        {
          archiveClientLogFile();
          try
          {
            if (p_ci == null)
              p_ci = ci;
            message = rm.GetString(key, p_ci);
            string messageS = rm.GetString(key, cieng);

            if (tab != null)
            {
              for (int index = 0; index < tab.Length; index++)
              {
                string param = "$param" + index + "$";
                if (tab[index] != null)
                {
                  message = message.Replace(param, tab[index]);
                  messageS = messageS.Replace(param, tab[index]);
                } 
                else
                {
                  message = message.Replace(param, "");
                  messageS = messageS.Replace(param, "");
                }
              }
            }

            clientFileStream.WriteLine(date + ";" + level + ";" + obj + ";" + message);
            clientFileStreamS.WriteLine(date + ";" + level + ";" + obj + ";" + messageS);
            if (!logsBuffering)
            {
              clientFileStream.Flush();
              clientFileStreamS.Flush();
            }
          }
          catch (Exception e)
          {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Deletes files whose names sort before prefix-&lt;cutoff&gt;, where cutoff is today minus
    /// maxLogLife days. With 21, a file stamped 22 days ago sorts lower and is deleted. A file from
    /// the cutoff day itself, prefix-&lt;cutoff&gt;-HH-mm.log, is longer than prefix-&lt;cutoff&gt;
    /// with the same start, so it sorts higher and is kept.
    /// </summary>
    private static bool removeOldFiles(string path, string filePrefix)
    {
      string[] files = null;
      string[] filesS = null;
			// An empty or null path returns false before anything is logged or deleted.
			if ( path == null || path.Length == 0 ) return false;
      
      DateTime ddd = DateTime.Now;
      ddd = ddd.AddDays(-maxLogLife);
      string dateDel = ddd.ToString("yyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
      
      // A server instance reports to the error log and any other instance to the client log; the
      // same choice is repeated for each message below.
      if (SharedData.am_I_server)
        logErrors("INFO", "ECLogger.removeOldFiles", "ECLogger.Error.log.ECLogger10", new String[] {
        path, filePrefix, dateDel});
      else
        logClient("INFO", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger2", new String[] {
        path, filePrefix, dateDel});
      
      try
      {
        files = Directory.GetFiles(path);
        // If the service subdirectory is missing, GetFiles throws and the outer catch returns
        // false before any file is deleted.
        filesS = Directory.GetFiles(path + service_path);
        int length = files.Length;
        int lengthS = filesS.Length;

        // Service copies are handled first. Each delete has its own try, so one locked file does
        // not stop the rest.
        if (lengthS > 0)
        {
          for (int i = 0; i < lengthS; i++)
          {
            FileInfo file = new FileInfo(filesS[i]);
            // A null prefix matches every file name, and the date comparison then runs against "-"
            // plus the cutoff. String.Compare with true ignores case.
            if ( filePrefix == null || file.Name.StartsWith(filePrefix) )
              if ( String.Compare(file.Name, filePrefix + "-" + dateDel, true) < 0 )
              {
                try
                {
                  File.Delete(file.FullName);
                  if (SharedData.am_I_server)
                    logErrors("DEBUG", "ECLogger.removeOldFiles \\service", "ECLogger.Client.log.ECLogger3", new String[] {
                        file.FullName
                          });
                  else
                    logClient("DEBUG", "ECLogger.removeOldFiles  \\service", "ECLogger.Client.log.ECLogger3", new String[] {
                        file.FullName
                          });
                }
                catch (Exception e)
                {
                  if (SharedData.am_I_server)
                    logErrors("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger4", new String[] {
                        file.FullName, e.Message, e.StackTrace
                          });
                  else
                    logClient("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger4", new String[] {
                        file.FullName, e.Message, e.StackTrace
                          });
                }
              }
          }
        }
        
        // With no files in the base directory, the method is done once the service copies have
        // been handled.
        if (length == 0) return true;
        
        for (int i = 0; i < length; i++)
        {
          FileInfo file = new FileInfo(files[i]);
          if ( filePrefix == null || file.Name.StartsWith(filePrefix) )
            if ( String.Compare(file.Name, filePrefix + "-" + dateDel, true) < 0 )
            {
              try
              {
                File.Delete(file.FullName);
                if (SharedData.am_I_server)
                  logErrors("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger5", new String[] {
                      file.FullName
                        });
                else
                  logClient("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger5", new String[] {
                      file.FullName
                        });
              }
              catch (Exception e)
              {
                if (SharedData.am_I_server)
                  logErrors("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger6", new String[] {
                      file.FullName, e.Message, e.StackTrace
                        });
                else
                  logClient("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger6", new String[] {
                      file.FullName, e.Message, e.StackTrace
                        });
              }
            }
        }
        return true;

      }
			catch (Exception e)
			{
        // Any failure to list files lands here and returns false; the deletions already done
        // remain.
        if (SharedData.am_I_server)
          logErrors("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger7", new String[] {
          e.Message, e.StackTrace});
        else
          logClient("DEBUG", "ECLogger.removeOldFiles", "ECLogger.Client.log.ECLogger7", new String[] {
          e.Message, e.StackTrace});
        return false;
			}
      finally
      {
        files = null;
        filesS = null;
      }

    }
	
    /// <summary>
    /// Calls GetString without a culture, unlike the log methods, which always pass ci or cieng.
    /// </summary>
    public static string getResource(String Key) {
      return rm.GetString(Key);
    }
	}
}
