/*
 * Keeps the application's settings and run state in static fields and moves them between memory
 * and the local-machine registry. setDefaultValues sets the starting values. readConfigFile loads
 * the settings through three families of helpers: getValue for required values, getNotNeededValue
 * for optional values, and getValueQuitely for silent reads. readParamsService runs readConfigFile
 * again after a save. saveParametersToConfig and changeEncoding write Hashtables of edited
 * settings back, and saveParametersToConfig then reloads. Smaller methods store the last
 * successful run time, run a port-change handshake through a temporary key, keep per-relation
 * counters, check a licence file and turn the state into display text. The static reg field is
 * reused by most methods, and am_I_server picks the errors log or the client log.
 */
using System;
using System.Collections;
using System.ServiceProcess;
using System.Diagnostics;
using System.Security.Principal;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;

namespace TalbeNix
{
	public partial class SharedData
	{
		/// <summary>
		/// Marker stored for an optional value that was deliberately left empty. getNotNeededValue
		/// turns it into null and reports the value as not set, so the caller keeps its current
		/// field.
		/// </summary>
		private const String EMPTY_STRING = "___";
        public const string appName = "MELRENEX Connector 2";
        public const string version = "2.805.2";
        public const string build = "2006-10-27";
        /// <summary>
        /// Port in effect until readConfigFile finds a stored tcp_portNumber; setDefaultValues
        /// copies it into tcp_portNumber.
        /// </summary>
        public const int default_tcp_portNumber = 5017;

        public const string id_support = "csoumpaorrcth";
        

        /// <summary>
        /// Shared lock object for other classes; nothing in this class locks on it.
        /// </summary>
        public static object monitor;

        /// <summary>
        /// Chooses the coding scheme. When true, the licence and saved credentials go through
        /// crypto.decoder and crypto.coder with a key; otherwise they go through crypto.decode and
        /// crypto.code. Only isLoaded changes it.
        /// </summary>
        private static bool UseRSA = false;

        /// <summary>
        /// Read-only view of UseRSA for other classes.
        /// </summary>
        public static bool Param1
        {
            get { return UseRSA; }
        }

        /// <summary>
        /// Relation ids are the subkey names under relations\list. readConfigFile sets this array
        /// and setDefaultValues resets it to null. The relations table is keyed by these ids.
        /// </summary>
        public static string[] listOfRelIDs = null;

        /// <summary>
        /// When true, most log calls go to ECLogger.logErrors, otherwise to ECLogger.logClient.
        /// Several methods call logErrors in both roles.
        /// </summary>
        public static bool am_I_server = false;
        public static string service;

        public static string appBasePath;

        /// <summary>
        /// Filled from the optional DeleteStatsAfter value in readConfigFile.
        /// </summary>
        public static int DeleteAdditionaStatusesDays;

        /// <summary>
        /// State texts. getStatus maps the running text to normal, and the starting, stopped and
        /// interrupted texts to stopped. It maps the five error texts to warning, and any other
        /// text, such as the step texts below, to working.
        /// </summary>
        public const string stateRunning = "Waiting for task";
        public const string stateStarting = "Starting";
        public const string stateStopped = "Stopped";
        public const string stateSuspended = "Interrupted";
        public const string stateAuthorizeError = "Authorisation error";
        public const string stateCriticalError = "Critical error";
        public const string stateCommunicationError = "Communication error";
        public const string stateErrorsOccured = "Errors occurred";
        public const string stateLicenceError = "Licence error";

        public const string stateCheckURL = "Checking URL";
        public const string stateAuthorize = "Authorisation";
        public const string stateSendDoc = "Sending documents";
        public const string stateRecvStat = "Getting document statuses";
        public const string stateRecvList = "Getting the list of documents";
        public const string stateRecvDoc = "Getting documents";

        /// <summary>
        /// Both start as the starting text through setDefaultValues. A null actualState makes
        /// getStatus throw and return null.
        /// </summary>
        public static string actualState;
        public static string lastState;
        /// <summary>
        /// Scratch registry key reassigned by nearly every method here, so its value is only
        /// meaningful inside the method that just set it.
        /// </summary>
        public static RegistryKey reg;

        public static bool appInit, paramsRead;

        /// <summary>
        /// Stays -1 until readConfigFile finds the optional GenerateStats value.
        /// </summary>
        public static int generate_stats = -1;

        /// <summary>
        /// ZeroDate, 1 January 1900, stands for never. getStatus shows any time whose year is 1900
        /// as an empty string.
        /// </summary>
        public static DateTime ZeroDate;
        public static DateTime lastRunningTimeWithSuccess;
        public static DateTime lastRunningTime;
        public static DateTime nextRunningTime;
        public static TimerConfig timerConfig;

        /// <summary>
        /// Set true whenever a required value cannot be read; only setDefaultValues clears it.
        /// </summary>
        public static bool parametersErrors;
        public static string authorization_EDIWebServiceURL;
        public static string authorization_loginID;
        /// <summary>
        /// Copy of the login ID used when saving. readConfigFile sets both IDs from the stored
        /// value. readLicenceOptional overwrites only authorization_loginID, either from the
        /// licence or with an empty string.
        /// </summary>
        public static string authorization_loginID_support;
        public static string authorization_pass;
        public static bool authorization_proxy_enabled;
        public static string authorization_proxy_server;
        public static string authorization_proxy_user;
        public static string authorization_proxy_pass;

        /// <summary>
        /// Kept at 60000 or more whenever it goes through the ServiceTimeout property.
        /// </summary>
        private static int serviceTimeout;

        public static bool scheduler_active;
        /// <summary>
        /// Mode text; getStatus recognises daily, interval and timer.
        /// </summary>
        public static string scheduler_runningMode;
        public static int scheduler_runningTimeH;
        public static int scheduler_runningTimeM;
        /// <summary>
        /// Set true by saveParametersToConfig and readParamsService so the scheduler recomputes its
        /// times; nothing in this class sets it back.
        /// </summary>
        public static bool scheduler_changedSettings;

        public static bool goWorker;

        public static string relations_basePath;
        /// <summary>
        /// Relation settings as text, keyed by "&lt;id&gt;" and "&lt;id&gt;" plus a suffix. Lookups
        /// ignore case, and the bulk fills and writes below lock on this table.
        /// </summary>
        public static Hashtable relations;

        public static int statusesCount;
        public static int maxStatusesAge;
        public static int GetStatusesFromDays;
        private const int GetStatusesFromDaysMin = 1;
        private const int GetStatusesFromDaysMax = 7;        
        public static int maxEntriesInArchiveFile;
        public static int documentsDeleteAge;

        public static int fileNameFormat;

        public const int min_tcp_portNumber = 5000;
        public const int max_tcp_portNumber = 15000;

        public static int tcp_portNumber;

        public static int itemsVisibleCount;

        public static string licenceCompany;
        public static string licenceFile;
        public static string licenceHash;
        public static string licencePhone;
        public static string licenceEmail;
        /// <summary>
        /// Set by readLicenceOptional when field 5 of the licence is exactly "gold".
        /// </summary>
        public static bool licenceGold;
        public static DateTime licenceDateFrom;
        public static DateTime licenceDateTo;
        /// <summary>
        /// Set true by readLicenceOptional when the licence ends within the last five days of its
        /// term; nothing here sets it back to false.
        /// </summary>
        public static bool licenceDateWarning;

        /// <summary>
        /// Applies a floor of 60000 on both read and write. For example, 30000 becomes 60000 and
        /// 90000 stays as it is. The getter also stores the floor back into the field when it
        /// raises a smaller value.
        /// </summary>
        public static int ServiceTimeout
        {
            get
            {
                if (SharedData.serviceTimeout < 60000)
                {
                    SharedData.serviceTimeout = 60000;
                    return 60000;
                }
                else
                    return SharedData.serviceTimeout;
            }
            set
            {
                if (value < 60000) SharedData.serviceTimeout = 60000;
                else SharedData.serviceTimeout = value;
            }
        }
        /// <summary>
        /// getStatus also compares hours and minutes against this value, adding a leading zero to
        /// anything below 10.
        /// </summary>
        public const int emptyFileLength = 10;
		
	
		
		public const string errorFolderName = "\\BadDocuments";
		
		/// <summary>
		/// Values of the stateType entry that getStatus returns.
		/// </summary>
		public const string stateTypeNormal = "normal";
        public const string stateTypeWarning = "warning";
        public const string stateTypeStopped = "stopped";
        public const string stateTypeWorking = "working";
		
        /// <summary>
        /// Values of getStatus's scheduler_active entry; Timer replaces Auto or Manual when the
        /// mode is timer.
        /// </summary>
        public const string schedulerActiveAuto = "Auto";
        public const string schedulerActiveTimer = "Timer";
        public const string schedulerActiveManual = "Manual";
		
		/// <summary>
		/// Reads a required string value from subkey path of reg, or from reg itself when path is
		/// null. A missing subkey makes OpenSubKey return null, so the GetValue below throws and
		/// ends in the second catch. A missing value, or one not stored as text so that the cast
		/// throws, is logged as an error and sets parametersErrors. Returns true only with a
		/// non-null string in ret.
		/// </summary>
		private static bool getValue(RegistryKey reg, String path, String key, ref String ret)
		{
			RegistryKey tmpReg = null;
			
			try
			{
				if(path != null) tmpReg = reg.OpenSubKey(path);
				else tmpReg = null;
			}
			catch
			{
                // An exception while opening the subkey is logged to the errors log in the server
                // and to the client log otherwise.
                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData1", path);
                    }
                }
                else
                { 
                    lock(typeof(ECLogger))
                    {
                        ECLogger.logClient("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData1", path);
                    }
                }
                SharedData.parametersErrors = true;
				if(tmpReg != null) tmpReg.Close();
				tmpReg = null;
				return false;
			}
			
			try
			{
				if(path != null) ret = (String)tmpReg.GetValue(key);
				else ret = (String)reg.GetValue(key);
				// RegistryKey.GetValue returns null for an absent value instead of throwing, so
				// absence is handled here rather than in the catch.
				if(ret == null)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logErrors("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData2", path, key);
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData2", path, key);
						}
					}
                    SharedData.parametersErrors = true;
					return false;
				}
				
				// Only the server logs the value it read, at INFO level; the client logs nothing
				// on success.
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logErrors("INFO", "SharedData.getValue", "ECLogger.Error.log.SharedData1", path, key, ret.ToString());
					}
				}
				return true;
			}
			catch
			{
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logErrors("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData2", path, key);
					}
				}
				else
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logClient("ERROR", "SharedData.getValue", "ECLogger.Client.log.SharedData2", path, key);
					}
				}
                SharedData.parametersErrors = true;
				return false;
			}
			finally
			{
				// Runs after every return of the second block, so the subkey is closed on success
				// and on failure alike.
				if(tmpReg != null) tmpReg.Close();
				tmpReg = null;
			}
		}
		
		/// <summary>
		/// Reads an optional string value the same way getValue does. It logs problems as warnings
		/// and never sets parametersErrors. Returns false when nothing usable was found, so callers
		/// that test the result keep their current field.
		/// </summary>
		private static bool getNotNeededValue(RegistryKey reg, String path, String key, ref String ret)
		{
			RegistryKey tmpReg = null;
			
			try
			{
				if(path != null) tmpReg = reg.OpenSubKey(path);
				else tmpReg = null;
			}
			catch
			{
                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData1", path);
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData1", path);
                    }
                }
                if (tmpReg != null) tmpReg.Close();
                tmpReg = null;
                return false;
            }
			
			try
			{
				if(path != null) ret = (String)tmpReg.GetValue(key);
				else ret = (String)reg.GetValue(key);
				if(ret == null)
				{
					if(SharedData.am_I_server)
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logErrors("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData2", path, key);
						}
					}
					else
					{
						lock(typeof(ECLogger))
						{
							ECLogger.logClient("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData2", path, key);
						}
					}
					return false;
				}
				
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logErrors("INFO", "SharedData.getNotNeededValue", "ECLogger.Error.log.SharedData1", path, key, ret.ToString());
					}
				}
				
				// Checked after logging, so the server log shows the marker itself as the value
				// read, while the caller gets null and false.
				if(ret != null && ret.Equals(SharedData.EMPTY_STRING))
				{
					ret = null;
					return false;
				}
				
				return true;
			}
			catch
			{
				if(SharedData.am_I_server)
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logErrors("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData2", path, key);
					}
				}
				else
				{
					lock(typeof(ECLogger))
					{
						ECLogger.logClient("WARNING", "SharedData.getNotNeededValue", "ECLogger.Client.log.SharedData2", path, key);
					}
				}
				if(ret != null && ret.Equals(SharedData.EMPTY_STRING)) ret = null;
				return false;
			}
			finally
			{
				if(tmpReg != null) tmpReg.Close();
				tmpReg = null;
			}
		}
		
		/// <summary>
		/// Int form of getValue. The text goes through util.stringToInt, and a result of -1 counts
		/// as unreadable. A stored -1 therefore also returns false, although ret still holds -1. On
		/// every failure ret is set to -1, so a variable passed by ref is overwritten even when
		/// false comes back.
		/// </summary>
		private static bool getValue(RegistryKey reg, String path, String key, ref int ret)
		{
			String tmp = null;
			
			if(SharedData.getValue(reg, path, key, ref tmp))
			{
				ret = util.stringToInt(tmp);
				
				if(ret == -1)
				{
					tmp = null;
					return false;
				}
				
				tmp = null;
				return true;
			}
			else
			{
				ret = -1;
				tmp = null;
				return false;
			}
		}

        /// <summary>
        /// Reads a value like getValue but silently: no log entry and no parametersErrors.
        /// readTempPortValue uses it for the proposed port.
        /// </summary>
        private static bool getValueQuitely(RegistryKey reg, String path, String key, ref String ret)
        {
            RegistryKey tmpReg = null;

            try
            {
                if (path != null) tmpReg = reg.OpenSubKey(path);
                else tmpReg = null;
            }
            catch
            {
                if (tmpReg != null) tmpReg.Close();
                tmpReg = null;
                return false;
            }

            try
            {
                if (path != null) ret = (String)tmpReg.GetValue(key);
                else ret = (String)reg.GetValue(key);
                if (ret == null) return false;

                return true;
            }
            catch
            {
                if (ret != null && ret.Equals(SharedData.EMPTY_STRING)) ret = null;
                return false;
            }
            finally
            {
                if (tmpReg != null) tmpReg.Close();
                tmpReg = null;
            }
        }
		/// <summary>
		/// Int form of getNotNeededValue with the same -1 rules. The empty marker also ends as -1
		/// with false.
		/// </summary>
		private static bool getNotNeededValue(RegistryKey reg, String path, String key, ref int ret)
		{
			String tmp = null;
			
			if(SharedData.getNotNeededValue(reg, path, key, ref tmp))
			{
				ret = util.stringToInt(tmp);
				
				if(ret == -1)
				{
					tmp = null;
					return false;
				}
				
				tmp = null;
				return true;
			}
			else
			{
				ret = -1;
				tmp = null;
				return false;
			}
		}

        /// <summary>
        /// Silent int form; the same -1 handling as the int getValue.
        /// </summary>
        private static bool getValueQuitely(RegistryKey reg, String path, String key, ref int ret)
        {
            String tmp = null;

            if (SharedData.getValueQuitely(reg, path, key, ref tmp))
            {
                ret = util.stringToInt(tmp);

                if (ret == -1)
                {
                    tmp = null;
                    return false;
                }

                tmp = null;
                return true;
            }
            else
            {
                ret = -1;
                tmp = null;
                return false;
            }
        }
        /// <summary>
        /// Silent bool form. Text equal to "true" in any letter case gives true, and any other text
        /// gives false; both return true. Only a value that cannot be read returns false, with ret
        /// forced to false.
        /// </summary>
        private static bool getValueQuitely(RegistryKey reg, String path, String key, ref bool ret)
        {
            String tmp = null;

            if (SharedData.getValueQuitely(reg, path, key, ref tmp))
            {
                if (String.Compare(tmp, "true", true) == 0) ret = true;
                else ret = false;
                tmp = null;
                return true;
            }
            else
            {
                ret = false;
                tmp = null;
                return false;
            }
        }
        /// <summary>
        /// Bool form of getValue. "True", "TRUE" and "true" all give true. Bools saved by
        /// saveParametersToConfig through SetValue(object) are stored as the text True or False,
        /// which this accepts.
        /// </summary>
        private static bool getValue(RegistryKey reg, String path, String key, ref bool ret)
        {
            String tmp = null;
            
            if(SharedData.getValue(reg, path, key, ref tmp))
            {
                if(String.Compare(tmp, "true", true) == 0) ret = true;
                else ret = false;
                tmp = null;
                return true;
            }
            else
            {
                ret = false;
                tmp = null;
                return false;
            }
        }
        
        /// <summary>
        /// Bool form of getNotNeededValue. A missing value or the marker gives false with ret set
        /// to false, which overwrites any field or array item passed by ref.
        /// </summary>
        private static bool getNotNeededValue(RegistryKey reg, String path, String key, ref bool ret)
        {
            String tmp = null;
            
            if(SharedData.getNotNeededValue(reg, path, key, ref tmp))
            {
                if(String.Compare(tmp, "true", true) == 0) ret = true;
                else ret = false;
                tmp = null;
                return true;
            }
            else
            {
                ret = false;
                tmp = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the port proposed through the temporary key when its ChannellNeedReestablish
        /// flag is 1, otherwise -1. savePortChangeRequest writes flag 1 with the port and
        /// clientSavePort writes flag 0, so a request is seen only between those two calls. A
        /// missing temporary key leaves reg null; the flag read then throws inside getValue, sets
        /// retFlagValue to -1 and is logged, and -1 is returned.
        /// </summary>
        public static int readTempPortValue()
        {
            int retPort = -1;
            int retFlagValue = 0;
            int retPortValue = -1;

            lock (typeof(ECLogger))
            {
            }

            try
            {
                reg = Registry.LocalMachine;
                reg = reg.OpenSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\TMPValues");
            }
            catch
            {
                reg = null;
                return -1;
            }

            // The flag is read as a required value, so an absent flag is logged and sets
            // parametersErrors; the port itself is read silently.
            SharedData.getValue(reg, null, "ChannellNeedReestablish", ref retFlagValue);
            if (retFlagValue == 1)
            {
                if(SharedData.getValueQuitely(reg, null, "ProposedPort", ref retPortValue))
                  retPort = retPortValue;
            }

            return retPort;
        }
        /// <summary>
        /// Refreshes only the "&lt;id&gt;_encoding" entries of relations from each subkey under
        /// relations\list, using UTF-8 where a relation has no readable encoding. Requires the
        /// relations table created by setDefaultValues. Returns true also when the list key cannot
        /// be opened, and false only when reading the subkeys throws.
        /// </summary>
        public static bool readEncodingService()
        {
            RegistryKey tempReg;
            string[] tempTab;
            string tempTemp;
            int i;

            lock (typeof(ECLogger))
            {
                ECLogger.logErrors("DEBUG", "SharedData.readEncodingService", "ECLogger.Error.log.SharedData9", null);
            }

            try
            {
                reg = Registry.LocalMachine;
                reg = reg.OpenSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
            }
            catch
            {
                lock(typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "SharedData.readEncodingService", "ECLogger.Error.log.SharedData10", "SOFTWARE\\DalneRix\\MELRENEXConnector2");
                }
                reg = null;
                return false;
            }

            tempReg = null;
            // getValue sets this to null when a value is absent, which is why the else branch
            // writes UTF-8 itself instead of reusing the variable.
            string tempEncodingToSave = "UTF-8";

            try
            {
                tempReg = reg.OpenSubKey("relations\\list");
            }
            catch
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "SharedData.readEncodingService", "ECLogger.Error.log.SharedData10", "relations\\list");
                }
            }

            if (tempReg != null)
            {
                try
                {
                    tempTab = tempReg.GetSubKeyNames();
                    for (i = 0; i < tempTab.Length; i++)
                    {
                        tempTemp = null;
                        tempTemp = tempTab[i];
                        // A relation without an encoding value also sets parametersErrors, because
                        // getValue treats the value as required.
                        if (SharedData.getValue(tempReg, tempTab[i], "encoding", ref tempEncodingToSave))
                            SharedData.relations[tempTab[i] + "_encoding"] = tempEncodingToSave;
                        else
                            SharedData.relations[tempTab[i] + "_encoding"] = "UTF-8";
                        
                    }
                    tempTab = null;
                    tempTemp = null;
                    tempReg.Close();
                    reg.Close();
                    return true;
                }
                catch
                {
                    lock(typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readEncodingService", "ECLogger.Error.log.SharedData11", "relations\\list\\...");
                    }
                    return false;
                }
            }
            // A relation list that cannot be opened counts as success, leaving the table
            // untouched.
            return true;

        }
        /// <summary>
        /// Starting values before readConfigFile: the tables and the lock object exist, the state
        /// is "Starting", times of year 1900 mean "never", the port is the default one.
        /// </summary>
        public static void setDefaultValues()
        {
            // Created only once, so code already locking on monitor keeps the same object when
            // defaults are set again.
            if (monitor == null) monitor = new object();
            // Relation ids are registry key names, which are not case-sensitive (Mono's registry
            // gives them back in lower case).
            relations = new Hashtable(StringComparer.OrdinalIgnoreCase);
            listOfRelIDs = null;
            actualState = stateStarting;
            lastState = stateStarting;
            parametersErrors = false;
            // ZeroDate must be set before the three run times below copy it.
            ZeroDate = new DateTime(1900, 1, 1);
            lastRunningTime = ZeroDate;
            lastRunningTimeWithSuccess = ZeroDate;
            nextRunningTime = ZeroDate;
            tcp_portNumber = default_tcp_portNumber;
            authorization_EDIWebServiceURL = "";
            // Built by TimerConfig's parameterless constructor until readConfigFile builds one
            // from the registry.
            timerConfig = new TimerConfig();
        }

        /// <summary>
        /// Reads every setting that saveParametersToConfig and the installation write. Missing
        /// required values are logged and set parametersErrors; optional ones keep their values.
        /// Returns false when the settings key cannot be read.
        /// </summary>
        public static bool readConfigFile()
        {
            // tmp, val and yesno are reused for every read, and a field receives them only where
            // the read returned true. The scheduler values are instead passed by ref and can be
            // overwritten on failure.
            String tmp = null;
            int val = 0;
            bool yesno = false;

            lock (typeof(ECLogger))
            {
                if (SharedData.am_I_server) ECLogger.logErrors("DEBUG", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData3");
                else ECLogger.logClient("DEBUG", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData3");
            }

            try
            {
                reg = Registry.LocalMachine;
                // OpenSubKey returns null when the key is absent. The helpers then fail and return
                // false, and the later OpenSubKey on relations\list throws, so the whole method
                // ends in the catch and returns false.
                reg = reg.OpenSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");

                if (getValue(reg, "authorization", "EDIWebServiceURL", ref tmp)) authorization_EDIWebServiceURL = tmp;
                // The login ID is optional. When present it is decoded by decodePass and also
                // becomes the support copy that saveParametersToConfig writes back.
                if (getNotNeededValue(reg, "authorization", "ID", ref tmp))
                {
                    authorization_loginID = decodePass(tmp);
                    authorization_loginID_support = authorization_loginID;
                }
                if (getNotNeededValue(reg, "authorization", "pass", ref tmp)) authorization_pass = decodePass(tmp);
                // saveParametersToConfig writes the proxy server, user and password only while the
                // proxy is enabled, so after it is disabled their older values can still be read
                // here.
                if (getNotNeededValue(reg, "authorization", "proxy_enabled", ref yesno)) authorization_proxy_enabled = yesno;
                if (getNotNeededValue(reg, "authorization", "proxy_server", ref tmp)) authorization_proxy_server = tmp;
                if (getNotNeededValue(reg, "authorization", "proxy_user", ref tmp)) authorization_proxy_user = tmp;
                if (getNotNeededValue(reg, "authorization", "proxy_pass", ref tmp)) authorization_proxy_pass = decodePass(tmp);

                // A time that cannot be read is left at -1, which getStatus shows as not specified.
                getValue(reg, "scheduler", "active", ref scheduler_active);
                getNotNeededValue(reg, "scheduler", "runningMode", ref scheduler_runningMode);
                getNotNeededValue(reg, "scheduler", "runningTimeH", ref scheduler_runningTimeH);
                getNotNeededValue(reg, "scheduler", "runningTimeM", ref scheduler_runningTimeM);

                // Six checkbox and minute pairs, CBMin1 to CBMin6 and TBMin1 to TBMin6, as written
                // from a TimerConfig. A pair that cannot be read stays false or becomes -1 through
                // the by-ref helpers.
                bool[] cbMin = new bool[6];
                int[] tbMin = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    getNotNeededValue(reg, "scheduler", "CBMin" + (i + 1), ref cbMin[i]);
                    getNotNeededValue(reg, "scheduler", "TBMin" + (i + 1), ref tbMin[i]);
                }
                // Hour range used when the values are absent: from hour 0 to hour 23, every 1
                // hour.
                int hFrom = 0, hTo = 23, hInterval = 1;
                if (getNotNeededValue(reg, "scheduler", "hFrom", ref val)) hFrom = val;
                if (getNotNeededValue(reg, "scheduler", "hTo", ref val)) hTo = val;
                if (getNotNeededValue(reg, "scheduler", "hInterval", ref val)) hInterval = val;
                timerConfig = new TimerConfig(hFrom, hTo, hInterval, cbMin[0], cbMin[1], cbMin[2], cbMin[3], cbMin[4], cbMin[5],
                    tbMin[0], tbMin[1], tbMin[2], tbMin[3], tbMin[4], tbMin[5]);

                // basePath is required and passed by ref. A missing value under an existing
                // relations key sets relations_basePath to null.
                getValue(reg, "relations", "basePath", ref relations_basePath);
                RegistryKey listReg = reg.OpenSubKey("relations\\list");
                if (listReg != null)
                {
                    // Per relation id the table holds "<id>" (folder), "<id>_is_blocked",
                    // "<id>_encoding", "<id>_Endline" and "<id>_is_active", all as text; the
                    // saved bool "True"/"False" in lower case, as the relation lists compare it.
                    string[] names = { "folder", "is_blocked", "encoding", "_Endline", "is_active" };
                    // suffixes[i] pairs with names[i]. The folder is keyed by the bare id, and
                    // _Endline keeps its own name. For example, id "r1" with is_blocked "True"
                    // gives relations["r1_is_blocked"] = "true".
                    string[] suffixes = { "", "_is_blocked", "_encoding", "_Endline", "_is_active" };
                    string[] ids = listReg.GetSubKeyNames();
                    // Only the subkey names are needed from this key; the values are then read
                    // through reg with the full path.
                    listReg.Close();
                    // Entries are added or replaced but never removed here. A relation deleted
                    // from the registry keeps its table entries until setDefaultValues creates a
                    // new table, while listOfRelIDs no longer lists it.
                    lock (relations)
                    {
                        foreach (string id in ids)
                            for (int i = 0; i < names.Length; i++)
                                if (getNotNeededValue(reg, "relations\\list\\" + id, names[i], ref tmp))
                                    relations[id + suffixes[i]] = i == 1 ? tmp.ToLower() : tmp;
                    }
                    listOfRelIDs = ids;
                }

                // Required numeric settings stored on the settings key itself; each field changes
                // only when its read succeeds.
                if (getValue(reg, null, "statusesCount", ref val)) statusesCount = val;
                if (getValue(reg, null, "maxStatusesAge", ref val)) maxStatusesAge = val;
                if (getValue(reg, null, "documentsDeleteAge", ref val)) documentsDeleteAge = val;
                if (getValue(reg, null, "StatusesRefreshDays", ref val)) GetStatusesFromDays = val;
                if (getNotNeededValue(reg, null, "GenerateStats", ref val)) generate_stats = val;
                if (getNotNeededValue(reg, null, "DeleteStatsAfter", ref val)) DeleteAdditionaStatusesDays = val;
                if (getValue(reg, null, "fileNameFormat", ref val)) fileNameFormat = val;
                if (getValue(reg, null, "itemsVisibleCount", ref val)) itemsVisibleCount = val;
                if (getValue(reg, null, "tcp_portNumber", ref val)) tcp_portNumber = val;
                // Goes through the property, so a stored value below 60000 becomes 60000.
                if (getValue(reg, null, "serviceTimeout", ref val)) ServiceTimeout = val;
                getNotNeededValue(reg, null, "licenceFile", ref licenceFile);
                // The stored text must match yyyy-MM-dd HH:mm:ss exactly, the pattern
                // saveLastRunningTimeToConfig writes. A failed parse leaves DateTime.MinValue,
                // which the next line turns into ZeroDate.
                if (getNotNeededValue(reg, null, "lastRunningTime", ref tmp))
                    DateTime.TryParseExact(tmp, "yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo,
                        System.Globalization.DateTimeStyles.None, out lastRunningTimeWithSuccess);
                if (lastRunningTimeWithSuccess == DateTime.MinValue) lastRunningTimeWithSuccess = ZeroDate;

                // The errors log settings, buffering and sizes are read by ECLogger.readConfigFile.
                if (getValue(reg, "logger", "activitiesPath", ref tmp)) ECLogger.logger_activityPath = tmp;
                if (getValue(reg, "logger", "activitiesFilePrefix", ref tmp)) ECLogger.logger_activityFilePrefix = tmp;
                // A level is accepted only when ECLogger.logLevels has it as a key; otherwise the
                // current level stays.
                if (getValue(reg, "logger", "activitiesLevel", ref tmp) && ECLogger.logLevels.ContainsKey(tmp)) ECLogger.logger_activityLevel = tmp;
                if (getValue(reg, "logger", "clientPath", ref tmp)) ECLogger.logger_clientPath = tmp;
                if (getValue(reg, "logger", "clientFilePrefix", ref tmp)) ECLogger.logger_clientFilePrefix = tmp;
                if (getValue(reg, "logger", "clientLevel", ref tmp) && ECLogger.logLevels.ContainsKey(tmp)) ECLogger.logger_clientLevel = tmp;

                if (getNotNeededValue(reg, "logger\\mailalerts", "enabled", ref yesno)) ECLogger.logger_mailalerts_enabled = yesno;
                if (getNotNeededValue(reg, "logger\\mailalerts", "smtpserver", ref tmp)) ECLogger.logger_mailalerts_smtpserver = tmp;
                if (getNotNeededValue(reg, "logger\\mailalerts", "from", ref tmp)) ECLogger.logger_mailalerts_from = tmp;
                if (getNotNeededValue(reg, "logger\\mailalerts", "to", ref tmp)) ECLogger.logger_mailalerts_to = tmp;
                if (getNotNeededValue(reg, "logger\\mailalerts", "level", ref tmp) && ECLogger.logLevels.ContainsKey(tmp)) ECLogger.logger_mailalerts_level = tmp;
                if (getNotNeededValue(reg, "logger\\mailalerts", "Auth", ref yesno)) ECLogger.logger_mailalerts_Auth = yesno;
                if (getNotNeededValue(reg, "logger\\mailalerts", "login", ref tmp)) ECLogger.logger_mailalerts_login = tmp;
                if (getNotNeededValue(reg, "logger\\mailalerts", "pass", ref tmp)) ECLogger.logger_mailalerts_pass = tmp;

                // paramsRead becomes true only on this success path.
                reg.Close();
                paramsRead = true;
                return true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    if (SharedData.am_I_server)
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData4", e.Message);
                        ECLogger.logErrors("DEBUG", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData19", e.Message, e.StackTrace);
                    }
                    else
                    {
                        ECLogger.logClient("ERROR", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData4", e.Message);
                        ECLogger.logClient("DEBUG", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData19", e.Message, e.StackTrace);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Called in the service when the panel has saved new settings: reads them again and lets
        /// the scheduler recompute its times.
        /// </summary>
        public static bool readParamsService()
        {
            lock (typeof(ECLogger))
            {
                ECLogger.logErrors("INFO", "SharedData.readParamsService", "ECLogger.Error.log.SharedData6");
            }
            // ECLogger reloads its own part of the settings before this class reads the rest.
            ECLogger.readConfigFile();
            bool result = readConfigFile();
            // Set even when the read failed, so the scheduler recomputes with whatever values are
            // then in memory.
            scheduler_changedSettings = true;
            return result;
        }

        /// <summary>
        /// Encoding.ASCII gives one byte per character and turns characters outside ASCII into '?'.
        /// </summary>
        public static byte[] convertToByteArray(string text)
        {
            return System.Text.Encoding.ASCII.GetBytes(text);
        }

        public static string readLicence()
        {
            return null;
        }
        /// <summary>
        /// Checks the file named by licenceFile. Returns null when the licence is valid, otherwise
        /// a short error text. The content is unwrapped by crypto.decodeLicenceString, decoded with
        /// the scheme UseRSA selects, and split by crypto.splitKey into exactly 8 fields. Then
        /// crypto.createHash must equal licenceHash, and today must lie between licenceDateFrom and
        /// licenceDateTo as they already stand.
        /// </summary>
        public static string readLicenceOptional()
        {
            string licenseContent = null;
            string licData = null;
            string licDataDecode = null;
            string[] licTab = null;
            string hashValue = null;

            // Only this branch clears authorization_loginID. Failures after field 1 has been read
            // leave the licence's ID in place.
            if (SharedData.licenceFile == null || SharedData.licenceFile.Trim().Length==0 || !File.Exists(SharedData.licenceFile) )
            {
                SharedData.authorization_loginID = "";

                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData9");
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData9");
                    }
                }

                licenseContent = null;
                licData = null;
                licDataDecode = null;
                licTab = null;
                hashValue = null;
                return "licence: missing file";  
            }

            try
            {
                // Opened read-only with shared read access. Any error while opening or reading is
                // reported as a missing file.
                FileStream fs = new FileStream(SharedData.licenceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader reader = new StreamReader(fs);
                licenseContent = reader.ReadToEnd();
                reader.Close();
            }
            catch { return "licence: missing file"; }

            if (licenseContent == null || licenseContent.Trim().Length == 0)
            {
                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("INFO", "SharedData.readConfigFileOptional", "ECLogger.Client.log.SharedData10");
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData10");
                    }
                }
                licenseContent = null;
                licData = null;
                licDataDecode = null;
                licTab = null;
                hashValue = null;
                return "licence: incorrect licence";
            }

            // A null or blank result here, or an exception in either of the next two steps, gives
            // the incorrect-licence text.
            licData = crypto.decodeLicenceString(licenseContent);

            if (licData == null || licData.Trim().Length == 0)
            {
                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData11");
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData11");
                    }
                }
                licenseContent = null;
                licData = null;
                licDataDecode = null;
                licTab = null;
                hashValue = null;
                return "licence: incorrect licence";
            }

            try
            {
                if (!UseRSA)
                    licDataDecode = crypto.decode(licData);
                else
                    licDataDecode = crypto.decoder(licData, "CRYPTO_KEY_PLACEHOLDER", 0);
            }
            catch
            {
                return "licence: incorrect licence";
            }

            try
            {
                licTab = crypto.splitKey(licDataDecode);
            }
            catch
            {
                return "licence: incorrect licence";
            }

            // Exactly 8 fields are required; any other count is logged and reported the same way
            // as a bad decode.
            if (licTab.GetLength(0) == 8)
            {
                try
                {
                    // Field 1 becomes the login ID and field 5 decides the licence type; a missing
                    // field throws into the catch below.
                    SharedData.authorization_loginID = licTab[1];
                    if (licTab[5].Equals("gold")) licenceGold = true;
                    else licenceGold = false;

                    // crypto.createHash takes no arguments and is compared with licenceHash, which
                    // this method does not set.
                    hashValue = crypto.createHash();
                    if (!hashValue.Equals(licenceHash))
                    {
                        if (SharedData.am_I_server)
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData12");
                            }
                        }
                        else
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData12");
                            }
                        }

                        licenseContent = null;
                        licData = null;
                        licDataDecode = null;
                        licTab = null;
                        hashValue = null;
                        return "licence: incorrect hash";
                    }

                    // Dates are compared by year, month and day only, so the time of day never
                    // matters. A licence that starts on today's date is accepted.
                    DateTime checkDate = System.DateTime.Now;
                    if (licenceDateFrom.Year > checkDate.Year
                    || (licenceDateFrom.Year == checkDate.Year && licenceDateFrom.Month > checkDate.Month)
                    || (licenceDateFrom.Year == checkDate.Year && licenceDateFrom.Month == checkDate.Month && licenceDateFrom.Day > checkDate.Day))
                    {
                        if (SharedData.am_I_server)
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData13");
                            }
                        }
                        else
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData13");
                            }
                        }
                        licenseContent = null;
                        licData = null;
                        licDataDecode = null;
                        licTab = null;
                        hashValue = null;
                        return "licence: incorrect date";

                    }
                    // A licence ending today is still accepted; it fails only from the next day
                    // on.
                    if (licenceDateTo.Year < checkDate.Year
                    || (licenceDateTo.Year == checkDate.Year && licenceDateTo.Month < checkDate.Month)
                    || (licenceDateTo.Year == checkDate.Year && licenceDateTo.Month == checkDate.Month && licenceDateTo.Day < checkDate.Day))
                    {
                        if (SharedData.am_I_server)
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData14");
                            }
                        }
                        else
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData14");
                            }
                        }
                        licenseContent = null;
                        licData = null;
                        licDataDecode = null;
                        licTab = null;
                        hashValue = null;
                        return "licence: incorrect date";
                    }

                    // Looks five days ahead. With the end on day D, today D-4 gives D+1, which is
                    // after D, so the warning is set; today D-5 gives D, so it is not. The warning
                    // therefore covers days D-4 through D.
                    checkDate = checkDate.AddDays(5);
                    if (licenceDateTo.Year < checkDate.Year
                    || (licenceDateTo.Year == checkDate.Year && licenceDateTo.Month < checkDate.Month)
                    || (licenceDateTo.Year == checkDate.Year && licenceDateTo.Month == checkDate.Month && licenceDateTo.Day < checkDate.Day))
                    {
                        SharedData.licenceDateWarning = true;
                        if (SharedData.am_I_server)
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData15");
                            }
                        }
                        else
                        {
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData15");
                            }
                        }
                    }

                    if (SharedData.am_I_server)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData16");
                        }
                    }
                    else
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData16");
                        }
                    }

                    licenseContent = null;
                    licData = null;
                    licDataDecode = null;
                    licTab = null;
                    hashValue = null;
                    // null means every check passed.
                    return null;
                }
                catch (Exception)
                {
                    // An exception anywhere in the field, hash or date checks is logged and
                    // reported as an incorrect licence.
                    if (SharedData.am_I_server)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData11");
                        }
                    }
                    else
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData11");
                        }
                    }
                    licenseContent = null;
                    licData = null;
                    licDataDecode = null;
                    licTab = null;
                    hashValue = null;
                    return "licence: incorrect licence";
                }
            }
            else
            {
                if (SharedData.am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("INFO", "SharedData.readLicence", "ECLogger.Client.log.SharedData11");
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("INFO", "SharedData.readConfigFile", "ECLogger.Client.log.SharedData11");
                    }
                }
                licenseContent = null;
                licData = null;
                licDataDecode = null;
                licTab = null;
                hashValue = null;
                return "licence: incorrect licence";
            }
        }
		
        /// <summary>
        /// Writes only the encodings from rel to the registry and to the in-memory relations table.
        /// rel uses the "id&lt;i&gt;" and "&lt;id&gt;_encoding" keys of saveParametersToConfig.
        /// </summary>
        public static bool changeEncoding(Hashtable rel)
		{
			RegistryKey tmpReg = null;
			String tempID;
            int tempCount;

            lock (typeof(ECLogger))
            {
                if(SharedData.am_I_server)
                    ECLogger.logErrors("DEBUG", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData17");
                else
                    ECLogger.logClient("DEBUG", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData17");
            }

			try
			{
				reg = Registry.LocalMachine;
				// CreateSubKey opens the key for writing and creates it when it is absent.
				reg = reg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
		
				tmpReg = reg.CreateSubKey("relations");
				
				tempCount = rel.Count;

				lock(SharedData.relations)
				{
					// rel holds "id<i>" for each relation i = 0, 1, ... and, per id, at least
					// "<id>_encoding"; the loop ends at the first missing "id<i>".
					for(int i=0; rel.ContainsKey("id" + i); i++)
					{
						tempID = (String)rel["id" + i];
						
						tmpReg = reg.CreateSubKey("relations\\list\\" + tempID);
						tmpReg.SetValue("encoding", (String)rel[tempID+"_encoding"]);
						tmpReg.Close();
		
						// Only encodings already held in memory are updated. A relation not loaded
						// yet gets its new encoding in the registry only, until the next read.
						if(SharedData.relations.ContainsKey(tempID+"_encoding"))
							SharedData.relations[tempID+"_encoding"]=(String)rel[tempID+"_encoding"];
					}
				}

				return true;
			}
			catch(Exception e)
			{
                lock (typeof(ECLogger))
                {
                    if (SharedData.am_I_server)
                    {
                        ECLogger.logErrors("ERROR", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData18", e.Message);
                        ECLogger.logErrors("DEBUG", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData19", e.Message
                            , e.StackTrace);
                    }
                    else
                    {
                        ECLogger.logClient("ERROR", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData18", e.Message);
                        ECLogger.logClient("DEBUG", "SharedData.changeEncoding", "ECLogger.Client.log.SharedData19", e.Message
                            , e.StackTrace);
                    }
                }
				return false;
			}
		}
		
        /// <summary>
        /// Writes the settings in tab and the relations in rel to the registry and copies many of
        /// them into the static fields. It then reruns readConfigFile unless tab's
        /// authorization_state_ErrorCOnfig_repair flag is true. Entries are unboxed with fixed
        /// types: bools, strings, decimals, a TimerConfig and ints. A missing value-typed entry or
        /// a wrong type throws, is logged, and returns false with the settings written so far left
        /// in place.
        /// </summary>
        public static bool saveParametersToConfig(Hashtable tab, Hashtable rel)
		{
			RegistryKey tmpReg = null;
			String tmp, temp, tempID;
			int i;
            bool yesno;
			
			lock(typeof(ECLogger))
			{
				if(SharedData.am_I_server) ECLogger.logErrors("DEBUG", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData20");
				else ECLogger.logClient("DEBUG", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData20");
			}

			tmpReg = null;
			
			try
			{
				SharedData.reg = Registry.LocalMachine;
				SharedData.reg = SharedData.reg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
				
				tmpReg = SharedData.reg.CreateSubKey("authorization");
				
				// The URL is written on every save; readConfigFile reads it as a required value.
				tmpReg.SetValue("EDIWebServiceURL", (String)tab["authorization_EDIWebServiceURL"]);

                // In the server, while in the authorisation error state, a password different from
                // the one in memory moves the state back to the running text; the same password
                // only logs a warning.
                if (am_I_server && actualState.Equals(stateAuthorizeError))
                {
                    yesno = false;
                    // Compared before authorization_pass is overwritten a few lines below, which
                    // is why this block has to come first.
                    if (!((String)tab["authorization_pass"]).Equals(SharedData.authorization_pass))
                        yesno = true;

                    if (yesno)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("INFO", "SharedData.saveParametersToConfig", "ECLogger.Error.log.SharedData16");
                        }
                        SharedData.actualState = stateRunning;
                    }
                    else
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("WARNING", "SharedData.saveParametersToConfig", "ECLogger.Error.log.SharedData17");
                        }
                    }
                }

                // With the repair flag set, the login ID is neither taken from tab nor saved, so
                // the stored ID stays as it was.
                if (!(bool)tab["authorization_state_ErrorCOnfig_repair"]) SharedData.authorization_loginID_support = (String)tab["authorization_loginID"];
				SharedData.authorization_pass = (String)tab["authorization_pass"];

				// Credentials are stored only when authorization_save is true. Otherwise the
				// password changes in memory only and the registry keeps the older values.
				if((bool)tab["authorization_save"])
				{
                    if (!(bool)tab["authorization_state_ErrorCOnfig_repair"])
                    {
                        temp = "";
                        // Which coder writes the ID depends on UseRSA. decodePass in
                        // readConfigFile tries the keyed decoder first and falls back to
                        // crypto.decode when that returns null.
                        if (!UseRSA)
                            temp = crypto.code(SharedData.authorization_loginID_support);
                        else
                        {
                            int idLen = 0;
                            temp = crypto.coder(SharedData.authorization_loginID_support, "CRYPTO_KEY_PLACEHOLDER", 1, ref idLen);
                        }

                        tmpReg.SetValue("ID", temp);
                    }

					temp = "";
										
					if(!UseRSA)
						temp = crypto.code(SharedData.authorization_pass);
					else
					{
						int len=0;
						temp = crypto.coder(SharedData.authorization_pass, "CRYPTO_KEY_PLACEHOLDER", 1, ref len);
					}
											
					tmpReg.SetValue("pass", temp);
					temp=null;
				}

				// Written as a bool object, which the registry keeps as the text True or False for
				// the bool helpers to read back.
				tmpReg.SetValue("proxy_enabled", (bool)tab["authorization_proxy_enabled"]);

				if((bool)tab["authorization_proxy_enabled"])
				{
					tmpReg.SetValue("proxy_server", (String)tab["authorization_proxy_server"]);
					tmpReg.SetValue("proxy_user", (String)tab["authorization_proxy_user"]);
					
					temp = "";
					
					int tempLen=0;
					if(SharedData.UseRSA)
						temp = crypto.coder((String)tab["authorization_proxy_pass"], "CRYPTO_KEY_PLACEHOLDER", 1, ref tempLen);
					else
						temp = crypto.code((String)tab["authorization_proxy_pass"]);
					
					tmpReg.SetValue("proxy_pass", temp);
					temp = null;
				}
				
				// Each key is closed before the next is opened: closing writes it out at once, so
				// the service, told right after the save, reads the new values.
				tmpReg.Close();
				tmpReg = SharedData.reg.CreateSubKey("scheduler");
				tmpReg.SetValue("active", (bool)tab["scheduler_active"]);
				SharedData.scheduler_active = (bool)tab["scheduler_active"];
				// Mode and times are written and copied only while the scheduler is active. An
				// inactive save leaves the older mode and times in the registry and in memory.
				if((bool)tab["scheduler_active"])
				{
					tmpReg.SetValue("runningMode", (String)tab["scheduler_runningMode"]);
					tmpReg.SetValue("runningTimeH", (decimal)tab["scheduler_runningTimeH"]);
					tmpReg.SetValue("runningTimeM", (decimal)tab["scheduler_runningTimeM"]);
					
					SharedData.scheduler_runningMode = (String)tab["scheduler_runningMode"];
					// Unboxed as decimal first, because a boxed decimal cannot be unboxed straight
					// to int.
					SharedData.scheduler_runningTimeH = (int)(decimal)tab["scheduler_runningTimeH"];
					SharedData.scheduler_runningTimeM = (int)(decimal)tab["scheduler_runningTimeM"];
				}

                // The TimerConfig from tab replaces the one in memory. Its fields are stored as
                // text, and readConfigFile reads them back with the bool and int helpers into a
                // new TimerConfig.
                timerConfig = (TimerConfig)tab["scheduler_Timer_config"];

                tmpReg.SetValue("CBMin1", timerConfig.cbMinutes1.ToString());
                tmpReg.SetValue("CBMin2", timerConfig.cbMinutes2.ToString());
                tmpReg.SetValue("CBMin3", timerConfig.cbMinutes3.ToString());
                tmpReg.SetValue("CBMin4", timerConfig.cbMinutes4.ToString());
                tmpReg.SetValue("CBMin5", timerConfig.cbMinutes5.ToString());
                tmpReg.SetValue("CBMin6", timerConfig.cbMinutes6.ToString());

                tmpReg.SetValue("TBMin1", timerConfig.tbMinutes1.ToString());
                tmpReg.SetValue("TBMin2", timerConfig.tbMinutes2.ToString());
                tmpReg.SetValue("TBMin3", timerConfig.tbMinutes3.ToString());
                tmpReg.SetValue("TBMin4", timerConfig.tbMinutes4.ToString());
                tmpReg.SetValue("TBMin5", timerConfig.tbMinutes5.ToString());
                tmpReg.SetValue("TBMin6", timerConfig.tbMinutes6.ToString());

                tmpReg.SetValue("hFrom", timerConfig.hoursFrom.ToString());
                tmpReg.SetValue("hTo", timerConfig.hoursTo.ToString());
                tmpReg.SetValue("hInterval", timerConfig.interval.ToString());            

                // Flagged on every save, whether or not the scheduler is active.
                SharedData.scheduler_changedSettings = true;           

				tmpReg.Close();
				tmpReg = SharedData.reg.CreateSubKey("relations");
				tmpReg.SetValue("basePath", (String)tab["relations_basePath"]);
				
				// rel holds five entries per relation: "id<i>", the folder under "<id>",
				// "<id>_is_blocked", "<id>_Endline" and "<id>_encoding". count/5 is therefore the
				// number of relations; for example, 15 entries give relations 0, 1 and 2.
				int count = rel.Count;		
				
				lock(SharedData.relations)
				{
					for(i=0; i< count/5; i++)
					{
						tempID = (String)rel["id" + i];
						
						// Closes the key left open by the previous step, first the relations key
						// and then the previous relation's subkey, before the next one is opened.
						tmpReg.Close();
						tmpReg = SharedData.reg.CreateSubKey("relations\\list\\" + tempID);
						tmpReg.SetValue("folder", (String)rel[tempID]);
						tmpReg.SetValue("is_blocked", (bool)rel[tempID+"_is_blocked"]);
						tmpReg.SetValue("_Endline", rel[tempID+"_Endline"].ToString());
						tmpReg.SetValue("encoding", (String)rel[tempID+"_encoding"]);

						if(SharedData.relations.ContainsKey(tempID+"_encoding"))
							SharedData.relations[tempID+"_encoding"]=(String)rel[tempID+"_encoding"];

						// Every saved relation is marked active. Relations that are not in rel
						// keep their registry subkeys and values.
						tmpReg.SetValue("is_active", "true");
					}
				}
				
				tmpReg.Close();
				tmpReg = SharedData.reg.CreateSubKey("logger");
				// Among the errors-log settings, only the level is copied to ECLogger here. Paths,
				// prefixes and buffering are only written to the registry.
				tmpReg.SetValue("logsBuffering", (bool)tab["ECLogger.logsBuffering"]);
				tmpReg.SetValue("maxLogLength", (double)(decimal)tab["ECLogger.maxLogLength"]);
				tmpReg.SetValue("maxLogLife", (double)(decimal)tab["ECLogger.maxLogLife"]);
				
				ECLogger.maxLogLife = (int)(decimal)tab["ECLogger.maxLogLife"];
				ECLogger.maxLogLength = (int)(decimal)tab["ECLogger.maxLogLength"];
				
				tmpReg.SetValue("activitiesPath", (String)tab["ECLogger.logger_activityPath"]);
				tmpReg.SetValue("activitiesFilePrefix", (String)tab["ECLogger.logger_activityFilePrefix"]);
				tmpReg.SetValue("activitiesLevel", (String)tab["ECLogger.logger_activityLevel"]);

				tmpReg.SetValue("errorsPath", (String)tab["ECLogger.logger_errorsPath"]);
				tmpReg.SetValue("errorsFilePrefix", (String)tab["ECLogger.logger_errorsFilePrefix"]);
				tmpReg.SetValue("errorsLevel", (String)tab["ECLogger.logger_errorsLevel"]);

				tmpReg.SetValue("clientPath", (String)tab["ECLogger.logger_clientPath"]);
				tmpReg.SetValue("clientFilePrefix", (String)tab["ECLogger.logger_clientFilePrefix"]);
				tmpReg.SetValue("clientLevel", (String)tab["ECLogger.logger_clientLevel"]);

				ECLogger.logger_activityLevel = (String)tab["ECLogger.logger_activityLevel"];
				ECLogger.logger_errorsLevel = (String)tab["ECLogger.logger_errorsLevel"];
				ECLogger.logger_clientLevel = (String)tab["ECLogger.logger_clientLevel"];
				
				// These top-level values go to reg, the settings key itself, while tmpReg still
				// points at the logger key.
				SharedData.statusesCount=(int)(decimal)tab["statusesCount"];
				reg.SetValue("statusesCount", (double)(decimal)tab["statusesCount"]);
                SharedData.maxStatusesAge=(int)(decimal)tab["maxStatusesAge"];
                reg.SetValue("maxStatusesAge", (double)(decimal)tab["maxStatusesAge"]);  
                SharedData.documentsDeleteAge = (int)(decimal)tab["documentsDeleteAge"];
                reg.SetValue("documentsDeleteAge", (double)(decimal)tab["documentsDeleteAge"]);
                SharedData.GetStatusesFromDays = (int)(decimal)tab["StatusesRefresh"];
                reg.SetValue("StatusesRefreshDays", (double)(decimal)tab["StatusesRefresh"]);

                // Stored as a double after the same util.stringToInt conversion that
                // readConfigFile applies on reading.
                SharedData.fileNameFormat = util.stringToInt((String)tab["fileNameFormat"]);
                reg.SetValue("fileNameFormat", (double)util.stringToInt((String)tab["fileNameFormat"]));
                
                // GenerateStats and DeleteStatsAfter are written but not copied to fields here.
                // They reach generate_stats and DeleteAdditionaStatusesDays only through the
                // readConfigFile call at the end, when it runs.
                reg.SetValue("GenerateStats", (String)tab["GenerateStats"]);
                reg.SetValue("DeleteStatsAfter", ((int)tab["DeleteStatsAfter"]).ToString());


                SharedData.itemsVisibleCount = (int)(decimal)tab["itemsVisibleCount"];
                reg.SetValue("itemsVisibleCount", (double)(decimal)tab["itemsVisibleCount"]);
				
				tmpReg.Close();
				tmpReg = reg.CreateSubKey("thread");
				// The priority is written only when tab holds one; readConfigFile does not read
				// it.
				if (tab["thread_priority"] != null) tmpReg.SetValue("priority", ((int)tab["thread_priority"]).ToString());

               // Stored from a decimal, which SetValue keeps as text. readConfigFile converts it
               // back with util.stringToInt.
               SharedData.tcp_portNumber = (int)(decimal)tab["tcp_portNumber"];
                reg.SetValue("tcp_portNumber", (decimal)tab["tcp_portNumber"]);

                // Assigned to the field directly, skipping the setter's 60000 floor; the
                // ServiceTimeout getter raises a smaller value when it is next read.
                SharedData.serviceTimeout = (int)(decimal)tab["serviceTimeout"];
                reg.SetValue("serviceTimeout", (double)(decimal)tab["serviceTimeout"]);
				
				reg.Close();
				
				lock(typeof(ECLogger))
				{
					if(SharedData.am_I_server) ECLogger.logErrors("INFO", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData21");
					else ECLogger.logClient("INFO", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData21");
				}
                // The reload replaces the in-memory values with what was just stored, including
                // the decoded login ID and optional values such as GenerateStats. In repair mode
                // the values copied above stay as they are.
                if (!(bool)tab["authorization_state_ErrorCOnfig_repair"])
                    SharedData.readConfigFile();


				return true;
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					if(SharedData.am_I_server)
					{
						ECLogger.logErrors("ERROR", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData22", e.Message);
						ECLogger.logErrors("DEBUG", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData19", e.Message
						                   , e.StackTrace);
					}
					else
					{
						ECLogger.logClient("ERROR", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData22", e.Message);
						ECLogger.logClient("DEBUG", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData19", e.Message
						                   , e.StackTrace);
					}
				}
				return false;
			}
			finally
			{
				if(tmpReg != null) tmpReg.Close();
				tmpReg = null;
				tmp = null;
			}
		}
		
        /// <summary>
        /// Requests a port change by writing flag 1 and the proposed port, both as text, to the
        /// temporary key that readTempPortValue reads; clientSavePort later sets the flag back to
        /// 0.
        /// </summary>
        public static bool savePortChangeRequest(int portNumber)
		{
			RegistryKey tempReg = null;

			lock(typeof(ECLogger))
			{
			}
			
			try
			{
                tempReg = Registry.LocalMachine;
                tempReg = tempReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\TMPValues");

                tempReg.SetValue("ChannellNeedReestablish", "1");
                tempReg.SetValue("ProposedPort", portNumber.ToString());
				tempReg.Close();
				
				lock(typeof(ECLogger))
				{
					ECLogger.logErrors("INFO", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData19");
				}
				return true;
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logErrors("ERROR", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData20",e.Message);
					ECLogger.logErrors("DEBUG", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData3",e.Message
					                   ,e.StackTrace);
				}
				return false;
			}
			finally
			{
				tempReg = null;
			}
		}
        /// <summary>
        /// Writes the port as text into a different application's settings key under the same
        /// parent key, not into this application's own tcp_portNumber.
        /// </summary>
        public static bool saveTCPPortInConf(int portNumber)
        {
            RegistryKey tempReg = null;

            lock (typeof(ECLogger))
            {
            }

            try
            {
                tempReg = Registry.LocalMachine;
                tempReg = tempReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXFileManager");
                
                tempReg.SetValue("tcp_portNumber", portNumber.ToString());
                tempReg.Close();

                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("INFO", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData19");
                }
                return true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData20", e.Message);
                    ECLogger.logErrors("DEBUG", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData3", e.Message
                                       , e.StackTrace);
                }
                return false;
            }
            finally
            {
                tempReg = null;
            }
        }
		/// <summary>
		/// Stores lastRunningTimeWithSuccess in the pattern readConfigFile parses. A value still at
		/// ZeroDate is stored as a 1900 time, which reads back as never.
		/// </summary>
		public static bool saveLastRunningTimeToConfig()
		{
			RegistryKey tempReg = null;
			
			lock(typeof(ECLogger))
			{
				ECLogger.logErrors("DEBUG", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData18");
			}
			
			try
			{
				tempReg = Registry.LocalMachine;
				tempReg = tempReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
                
				tempReg.SetValue("lastRunningTime", SharedData.lastRunningTimeWithSuccess.ToString("yyyy-MM-dd HH:mm:ss"));
				tempReg.Close();
				
				lock(typeof(ECLogger))
				{
					ECLogger.logErrors("INFO", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData19");
				}
				return true;
			}
			catch(Exception e)
			{
				lock(typeof(ECLogger))
				{
					ECLogger.logErrors("ERROR", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData20",e.Message);
					ECLogger.logErrors("DEBUG", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData3",e.Message
					                   ,e.StackTrace);
				}
				return false;
			}
			finally
			{
				tempReg = null;
			}
		}

        /// <summary>
        /// Builds the display table: state text and its type, version, scheduler mode and
        /// parameters, the three run times, and the licence fields. Any exception, for example a
        /// null actualState, is logged and gives null.
        /// </summary>
        public static Hashtable getStatus()
        {
            Hashtable data = null;            

            try
            {
                data = new Hashtable();

                data["actualState"] = actualState;
                // For example, "Sending documents" matches none of the lists and is reported as
                // working, while "Licence error" is reported as warning.
                if (actualState.Equals(stateRunning))
                    data["stateType"] = stateTypeNormal;
                else if (actualState.Equals(stateStarting) || actualState.Equals(stateStopped) || actualState.Equals(stateSuspended))
                    data["stateType"] = stateTypeStopped;
                else if (actualState.Equals(stateAuthorizeError) || actualState.Equals(stateCriticalError) || actualState.Equals(stateCommunicationError) || actualState.Equals(stateErrorsOccured) || actualState.Equals(stateLicenceError))
                    data["stateType"] = stateTypeWarning;
                else
                    data["stateType"] = stateTypeWorking;
                data["version"] = version;


                if (SharedData.scheduler_active)
                    data["scheduler_active"] = schedulerActiveAuto;
                else
                    data["scheduler_active"] = schedulerActiveManual;

                // A -1 hour or minute, as left by a failed read in readConfigFile, shows as not
                // specified whatever the mode.
                if (SharedData.scheduler_runningMode == null || SharedData.scheduler_runningMode.Length == 0 || SharedData.scheduler_runningTimeH == -1 || SharedData.scheduler_runningTimeM == -1)
                    data["scheduler_runningParams"] = "$<not_specified>$";
                else if (SharedData.scheduler_runningMode.Equals("daily"))
                {
                    data["scheduler_runningParams"] = "$daily_at$ ";
                    // For example, hour 7 and minute 5 give "$daily_at$ 07:05", while interval
                    // mode gives "$every$ 07 $hour(s)$ 05 $min$.".
                    if (SharedData.scheduler_runningTimeH < SharedData.emptyFileLength) data["scheduler_runningParams"] += "0";
                    data["scheduler_runningParams"] += SharedData.scheduler_runningTimeH + ":";
                    if (SharedData.scheduler_runningTimeM < SharedData.emptyFileLength) data["scheduler_runningParams"] += "0";
                    data["scheduler_runningParams"] += SharedData.scheduler_runningTimeM.ToString();
                }
                else if (SharedData.scheduler_runningMode.Equals("interval"))
                {
                    data["scheduler_runningParams"] = "$every$ ";
                    if (SharedData.scheduler_runningTimeH < SharedData.emptyFileLength) data["scheduler_runningParams"] += "0";
                    data["scheduler_runningParams"] += SharedData.scheduler_runningTimeH + " $hour(s)$ ";
                    if (SharedData.scheduler_runningTimeM < SharedData.emptyFileLength) data["scheduler_runningParams"] += "0";
                    data["scheduler_runningParams"] += SharedData.scheduler_runningTimeM + " $min$.";
                }
                else if (SharedData.scheduler_runningMode.Equals("timer"))
                {
                    // Timer mode replaces scheduler_active with the timer text even when the
                    // scheduler is off. The parameters entry is still null here, so += gives just
                    // this token. A mode other than daily, interval or timer leaves the entry out.
                    data["scheduler_active"] = schedulerActiveTimer;
                    data["scheduler_runningParams"] += "$details_in_configuration$ ";
                }

                // Year 1900 is ZeroDate, meaning not yet, shown as an empty string.
                if (SharedData.nextRunningTime.Year == 1900)
                    data["nextRunningTime"] = "";
                else
                    data["nextRunningTime"] = SharedData.nextRunningTime.ToString("yyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                if (SharedData.lastRunningTimeWithSuccess.Year == 1900)
                    data["lastRunningTimeWithSuccess"] = "";
                else
                    data["lastRunningTimeWithSuccess"] = SharedData.lastRunningTimeWithSuccess.ToString("yyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                if (SharedData.lastRunningTime.Year == 1900)
                    data["lastRunningTime"] = "";
                else
                    data["lastRunningTime"] = SharedData.lastRunningTime.ToString("yyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                if (SharedData.licenceDateWarning)
                    data["licenceDateWarning"] = "true";
                else
                    data["licenceDateWarning"] = "false";

                if (SharedData.licenceGold)
                    data["licenceType"] = "$gold$";
                else
                    data["licenceType"] = "$light$";

                // Both licence dates are always formatted yyyy-MM-dd with the invariant format.
                data["licenceDates"] = SharedData.licenceDateFrom.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + " - " + SharedData.licenceDateTo.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                return data;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    if (SharedData.am_I_server)
                    {
                        ECLogger.logErrors("ERROR", "SharedData.getStatus", "ECLogger.Client.log.SharedData24", e.Message);
                        ECLogger.logErrors("DEBUG", "SharedData.getStatus", "ECLogger.Client.log.SharedData19", e.Message, e.StackTrace);
                    }
                    else
                    {
                        ECLogger.logClient("ERROR", "SharedData.getStatus", "ECLogger.Client.log.SharedData24", e.Message);
                        ECLogger.logClient("DEBUG", "SharedData.getStatus", "ECLogger.Client.log.SharedData19", e.Message, e.StackTrace);
                    }
                }
                return null;
            }
            finally
            {
                // Clearing the local variable does not affect the table already returned to the
                // caller.
                data = null;
            }
        }

        /// <summary>
        /// Returns the culture named by the Language value under the Languages key. Returns null
        /// when the key or value is missing or names no culture. The true argument lets user
        /// overrides of that culture apply.
        /// </summary>
        public static System.Globalization.CultureInfo getRegCulture()
        {
            try
            {
                RegistryKey tempReg = Registry.LocalMachine;
                tempReg = tempReg.OpenSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\Languages");
                string culture = (string)tempReg.GetValue("Language");
                tempReg.Close();

                return new System.Globalization.CultureInfo(culture, true);
            }
            catch
            {
                return null;
            }
            
        }
        /// <summary>
        /// Tries the keyed crypto.decoder first and falls back to crypto.decode when it returns
        /// null, so values written by either coder can be read. The keyed result is cut at the last
        /// occurrence of the marker string; without the marker it is returned whole.
        /// </summary>
        private static string decodePass(string pass)
        {
            string retVal;

            retVal = crypto.decoder(pass, "CRYPTO_KEY_PLACEHOLDER", 1);

            if (retVal == null)
                return crypto.decode(pass);

            int indexOsak = retVal.LastIndexOf(":::11111111111");
            if (indexOsak == -1) return retVal;

            return retVal.Substring(0, indexOsak);
        }
		
		/// <summary>
		/// Reads the application's base path into appBasePath. A missing parent key makes
		/// OpenSubKey return null, so the GetValue below throws; the error is logged and
		/// appBasePath keeps its value.
		/// </summary>
		public static void readPath()
		{
			RegistryKey tmpReg = null;
			
			try
			{
				tmpReg = Registry.LocalMachine;
				tmpReg = tmpReg.OpenSubKey("SOFTWARE\\DalneRix");
				
			}
			catch(System.Security.SecurityException sex)
			{
                if (am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData2", sex.Message);
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData3", sex.Message, sex.StackTrace);
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData2", sex.Message);
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData3", sex.Message, sex.StackTrace);
                    }
                }
                    
			}
			catch(Exception ex)
			{
                if (am_I_server)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData4", ex.Message);
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData3", ex.Message, ex.StackTrace);
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData4", ex.Message);
                        ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                           , "ECLogger.Error.log.SharedData3", ex.Message, ex.StackTrace);
                    }
                }
			}
			
			try
			{
				
				appBasePath = (String)tmpReg.GetValue("MELRENEXConnector_basepath");
			}
			catch(Exception e)
			{
				ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
				                   , "ECLogger.Error.log.SharedData4", e.Message);
				ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
				                   , "ECLogger.Error.log.SharedData3", e.Message, e.StackTrace);
			}
		}
		
		/// <summary>
		/// Returns the next document number for relation relId. The stored _Number is advanced by
		/// util.GetNextID, written back, and joined to the last four characters of relId. For
		/// example, "ABCDEF" gives "CDEF" followed by the new number, and an id of four characters
		/// or fewer is used whole. The first call for a relation stores "0000" and returns an empty
		/// string.
		/// </summary>
		public static String readNumber(String relId)
		{
			RegistryKey tmpReg = null;
			String nr = "";
			String number = "";
			
			try
			{
				try
				{
					tmpReg = Registry.LocalMachine; 
					// CreateSubKey creates the list key when it is absent.
					tmpReg = tmpReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\relations\\list");
				}
				catch(System.Security.SecurityException sex)
				{
                    if (am_I_server)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData2", sex.Message);
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData3", sex.Message, sex.StackTrace);
                        }
                    }
                    else
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData2", sex.Message);
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData3", sex.Message, sex.StackTrace);
                        }
                    }
				}
				catch(Exception ex)
				{
                    if (am_I_server)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData4", ex.Message);
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData3", ex.Message, ex.StackTrace);
                        }
                    }
                    else
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData4", ex.Message);
                            ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
                                               , "ECLogger.Error.log.SharedData3", ex.Message, ex.StackTrace);
                        }
                    }
				}
				
				
				
				
				try
				{
					// A missing counter is read through the required-value getValue, so it is
					// logged as an error and sets parametersErrors even on the first call for a
					// relation.
					if(SharedData.getValue(tmpReg, relId, "_Number", ref number))
					{
						 nr = number;
						 nr = util.GetNextID(nr);
						 
						 tmpReg = tmpReg.CreateSubKey(relId);
						 tmpReg.SetValue("_Number", nr);
					}
					else
					{
						 tmpReg = tmpReg.CreateSubKey(relId);
						 tmpReg.SetValue("_Number", "0000");
						 return "";
					}
					
					if(relId.Length > 4)
						relId = relId.Substring(relId.Length-4, 4);
					
					return relId+nr;
				}
				catch(Exception e)
				{
					ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
					                   , "ECLogger.Error.log.SharedData4", e.Message);
					ECLogger.logErrors("ERROR", "SharedData.readConfigFile"
					                   , "ECLogger.Error.log.SharedData3", e.Message, e.StackTrace);
					return "";
				}
			}
			finally
			{
				try
				{
					// Wrapped so that an exception from Close, including on a null key, cannot
					// leave finally and replace the value being returned.
					tmpReg.Close();
				}
				catch { ; }
			}
		}

        /// <summary>
        /// Switches UseRSA when str equals one of two key strings: the one ending in 0 turns it off
        /// and the one ending in 1 turns it on. Null, one-character or other text leaves it
        /// unchanged. The result is always true.
        /// </summary>
        public static bool isLoaded(String str)
        {
            if (str != null && str.Length > 1)
            {
                if (str.Equals("CRYPTO_KEY_PLACEHOLDER0")) UseRSA = false;
                if (str.Equals("CRYPTO_KEY_PLACEHOLDER1")) UseRSA = true;
            }
            return true;
        }

        /// <summary>
        /// Completes the port handshake. It resets the temporary flag to 0 along with the port, so
        /// readTempPortValue returns -1 again, and stores the port as text in tcp_portNumber for
        /// readConfigFile. The in-memory tcp_portNumber is not changed here.
        /// </summary>
        public static bool clientSavePort(int port)
        {
            RegistryKey tempReg = null;

            lock (typeof(ECLogger))
            {
                ECLogger.logErrors("DEBUG", "SharedData.savePortChangeRequest", "ECLogger.Error.log.SharedData18");
            }

            try
            {
                tempReg = Registry.LocalMachine;
                tempReg = tempReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2\\TMPValues");
                tempReg.SetValue("ChannellNeedReestablish", "0");
                tempReg.SetValue("ProposedPort", port.ToString());
                tempReg.Close();

                tempReg = Registry.LocalMachine;
                tempReg = tempReg.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
                tempReg.SetValue("tcp_portNumber", port.ToString());
                tempReg.Close();

                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("INFO", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData19");
                }
                return true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData20", e.Message);
                    ECLogger.logErrors("DEBUG", "SharedData.savelastRunningTimeToConfig", "ECLogger.Error.log.SharedData3", e.Message
                                       , e.StackTrace);
                }
                return false;
            }
            finally
            {
                tempReg = null;
            }
        }	
	}
}
