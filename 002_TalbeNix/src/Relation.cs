/*
 * Keeps per-relation error entries and loads and saves the application's settings in the Windows
 * registry under HKLM. ErrorStatus entries are keyed only by relation id and tracking id, so list
 * lookups ignore file name, date and counter. WorkerConfig holds its settings in static fields
 * shared by the whole process. Typed readers all go through two string readers: a required one
 * that raises parametersErrors when a value is missing, and an optional one that only warns and
 * treats a "___" value as empty. readSchedulerData refreshes the scheduler fields from those
 * readers, and saveRelations writes the relation list back as one registry subkey per relation.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Timers;

namespace TalbeNix
{
    /// <summary>
    /// Describes one problem document: relation, file, tracking id, timestamp, counter and PartILN;
    /// two entries are equal when they share a tracking id and relation id, whatever else differs.
    /// </summary>
    public class ErrorStatus
    {
        public string id_rel, file_name, tracking_id;
        /// <summary>
        /// Defaults to creation time; the six-argument constructor replaces it with the parsed text
        /// when parsing succeeds.
        /// </summary>
        public DateTime date = DateTime.Now;
        /// <summary>
        /// Starts at 0 for entries made with the four-argument constructor; only the six-argument
        /// constructor sets it from outside.
        /// </summary>
        public int counter = 0;
        public string PartILN = "";

        /// <summary>
        /// Builds a fresh entry, so date is the moment of creation and counter stays 0.
        /// </summary>
        public ErrorStatus(string id_rel, string file_name, string tracking_id, string PartILN)
        {
            this.id_rel = id_rel;
            this.file_name = file_name;
            this.tracking_id = tracking_id;
            this.PartILN = PartILN;
        }
        /// <summary>
        /// Rebuilds an entry from stored fields, with the date as text in the exact pattern
        /// four-digit year, dash, month, dash, day, space, 24-hour hours:minutes:seconds.
        /// </summary>
        public ErrorStatus(string id_rel, string file_name, string tracking_id, string date, int counter, string PartILN)
        {
            this.id_rel = id_rel;
            this.file_name = file_name;
            this.tracking_id = tracking_id;
            this.counter = counter;
            this.PartILN = PartILN;
            try
            {
                // us holds a pl-PL culture; ParseExact with a fixed pattern accepts only text laid
                // out exactly as that pattern, so extra spaces or a missing seconds part fail.
                IFormatProvider us = new CultureInfo("pl-pl", true);
                this.date = DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", us);
            }
            catch
            {
                // Any parse failure, including null text, falls back to the current time instead
                // of throwing, so a damaged stored row still loads.
                this.date = DateTime.Now;
            }
        }

        //equals do testu contains
        //zewnetrzna klasa stanowi klucz
        public override bool Equals(object obj)
        {
            // Both ids are compared after ToLower, so ("R1", "a.xml", "ABC") equals ("r1",
            // "b.xml", "abc"); file_name, date, counter and PartILN play no part, which is what
            // lets Contains find an existing entry for a tracking id.
            if (obj != null && obj is ErrorStatus && ((ErrorStatus)obj).tracking_id.ToLower().Equals(this.tracking_id.ToLower()) && ((ErrorStatus)obj).id_rel.ToLower().Equals(this.id_rel.ToLower()))
                return true;
            else
                return false;
        }
    }// end class ErrorStatus

    /// <summary>
    /// Konfiguracja aplikacji (odczytywana z pliku, rejestru i modyfikowana ponownie w rejestrze).
    /// </summary>
    public class WorkerConfig
    {
        //zmienne pomocnicze
        private const string EMPTY_STRING = "___";
        public const int emptyFileLength = 10;
        public const string errorFolderName = @"\BadDocuments";
        private const int GetStatusesFromDaysMin = 1;
        private const int GetStatusesFromDaysMax = 7;
        /// <summary>
        /// Instance property over a static field, so every WorkerConfig instance reports the same
        /// count.
        /// </summary>
        public int AmountOfRegRelations { get { return amountOfRegRelations; } }
        private static int amountOfRegRelations; //liczba relacji zarejestrowanych w rejestrze Windows np. 3
        public static TimerConfig timerConfig;
        public static int GetStatusesFromDays; //liczba dni, dla której program pobiera statusy

        public static int DeleteAdditionaStatusesDays; //usuwanie statusów

        /// <summary>
        /// Static registry handles shared by every caller; readSchedulerData reassigns reg2 and
        /// saveRelations reassigns reg, so concurrent calls overwrite each other's handles.
        /// </summary>
        public static RegistryKey reg;
        public static RegistryKey reg2;
        public static bool appInit;
        public static bool paramsRead;

        //zmienne harmonogramu
        public static DateTime ZeroDate;
        public static DateTime lastRunningTimeWithSuccess;
        public static DateTime lastRunningTime;
        public static DateTime nextRunningTime;
        public static int generate_stats;

        //zmienne parametrów
        public static bool parametersErrors; //błędy wczytania parametrów
        public static string authorization_EDIWebServiceURL;
        public static string authorization_loginID, authorization_loginID_support;
        public static string authorization_pass;
        public static bool authorization_proxy_enabled;
        public static string authorization_proxy_server;
        public static string authorization_proxy_user;
        public static string authorization_proxy_pass;
        private static int serviceTimeout;
        /// <summary>
        /// Enforces a floor of 60000 on both read and write: setting 30000 stores 60000, setting
        /// 90000 stores 90000, and a first read before any set finds 0, stores 60000 in the backing
        /// field and returns it.
        /// </summary>
        public static int ServiceTimeout
        {
            get
            {
                if (serviceTimeout < 60000)
                {
                    serviceTimeout = 60000;
                    return 60000;
                }
                else
                    return serviceTimeout;
            }
            set
            {
                if (value < 60000)
                    serviceTimeout = 60000;
                else
                    serviceTimeout = value;
            }
        }

        //zmienne harmonogramu
        public static bool scheduler_active;
        public static string scheduler_runningMode;
        public static int scheduler_runningTimeH;
        public static int scheduler_runningTimeM;
        public static bool scheduler_changedSettings;//to musi być niezmienne i wczytane na wejściu do aplikacji!!!!!

        public static bool goWorker;//zmienna odpowiadająca za zatrzymanie workera, dobre działanie batch
        public const string schedulerActiveAuto = "Auto";
        public const string schedulerActiveManual = "Manual";

        #region zmienne wejścia/wyjścia

        //zmienne wejścia/wyjścia
        public static string relations_basePath; //ścieżka podstawowa relacji (C:\MELRENEXConnector_2.1\)

        public static Hashtable relations; //{relation.relation_id,relation}

        #endregion
        #region zmienne maksymalnych wartości

        //kiedy następuje usunięcie statusów
        public static int statusesCount; //kiedy przycinanie: liczba statusów w pliku
        public static int maxStatusesAge; //kiedy przycinanie: wiek wpisu w pliku z archiwum (w dniach)
        public static int maxEntriesInArchiveFile; //kiedy przycinanie: liczba wpisów w pliku z archiwum
        public static int documentsDeleteAge; //kiedy usuwanie: wiek wpisu w pliku z archiwum (w dniach)

        #endregion
        #region inne zmienne

        //zmienne hierarchii tworzonych plików
        public static int fileNameFormat, tcp_portNumber;

        //zmienna do odczytu statusów (wyswietlanie tylu statusow w obiekcie offsetY)
        public static int itemsVisibleCount;

        #endregion
        /// <summary>
        /// Konstruktor domyślny WorkerConfig.
        /// </summary>
        public WorkerConfig()
        {
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getNotNeededValue(RegistryKey reg, string path, string key, ref int ret)
        {
            // Reads an optional value as text and converts it with util.stringToInt; any -1 result
            // counts as failure, and a missing value leaves ret at -1 as well.
            string rett = null;
            if (WorkerConfig.getNotNeededValue(reg, path, key, ref rett))
            {
                ret = util.stringToInt(rett);
                if (ret == -1)
                {
                    rett = null;
                    return false;
                }
                else
                {
                    rett = null;
                    return true;
                }
            }
            else
            {
                ret = -1;
                rett = null;
                return false;
            }
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getValue(RegistryKey reg, string path, string key, ref string ret)
        {
            // Reads a required string: with a null path the value comes straight from reg,
            // otherwise from the named subkey. Every failure logs an ERROR and sets
            // parametersErrors, and a successful read logs the value at INFO.
            RegistryKey subReg = null;
            try
            {
                if (path != null)
                    subReg = reg.OpenSubKey(path);
            }
            catch (Exception)
            {
                lock (typeof(ECLogger)) ECLogger.logErrors("ERROR", "WorkerConfig.getValue", "ECLogger.Client.log.SharedData1", new string[1] { path });
                parametersErrors = true;
                subReg = null;
                return false;
            }
            try
            {
                // A subkey that does not exist makes OpenSubKey return null, so the read below
                // throws and ends in the second catch as a failed, logged read. A value that is
                // not a string, such as a DWORD, fails the cast the same way, so these settings
                // must be stored as text.
                if (path != null)
                    ret = (string)subReg.GetValue(key);
                else
                    ret = (string)reg.GetValue(key);

                if (ret == null)
                {
                    lock (typeof(ECLogger)) ECLogger.logErrors("ERROR", "WorkerConfig.getValue", "ECLogger.Client.log.SharedData2", new string[2] { path, key });
                    parametersErrors = true;
                    return false;
                }
                else
                {
                    lock (typeof(ECLogger)) ECLogger.logErrors("INFO", "WorkerConfig.getValue", "ECLogger.Error.log.SharedData1", new string[3] { path, key, ret.ToString() });
                    return true;
                }
            }
            catch (Exception)
            {
                lock (typeof(ECLogger)) ECLogger.logErrors("ERROR", "WorkerConfig.getValue", "ECLogger.Client.log.SharedData2", new string[2] { path, key });
                parametersErrors = true;
                return false;
            }
            finally
            {
                subReg = null;
            }
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getNotNeededValue(RegistryKey reg, string path, string key, ref string ret)
        {
            // Same read as getValue(string) but for values that may be absent: failures log only a
            // WARNING and leave parametersErrors alone.
            RegistryKey subReg = null;
            try
            {
                if (path != null)
                    subReg = reg.OpenSubKey(path);
            }
            catch (Exception)
            {
                lock (typeof(ECLogger)) ECLogger.logErrors("WARNING", "WorkerConfig.getNotNeededValue", "ECLogger.Client.log.SharedData1", new string[1] { path });
                subReg = null;
                return false;
            }
            try
            {
                if (path != null)
                    ret = (string)subReg.GetValue(key);
                else
                    ret = (string)reg.GetValue(key);

                if (ret == null)
                {
                    lock (typeof(ECLogger)) ECLogger.logErrors("WARNING", "WorkerConfig.getNotNeededValue", "ECLogger.Client.log.SharedData2", new string[2] { path, key });
                    return false;
                }
                else
                {
                    lock (typeof(ECLogger)) ECLogger.logErrors("INFO", "WorkerConfig.getNotNeededValue", "ECLogger.Error.log.SharedData1", new string[3] { path, key, ret.ToString() });
                }

                // "___" in the registry marks a deliberately empty setting; it is turned into null
                // and reported as not read, so callers keep their defaults.
                if (ret != null && ret.Equals(WorkerConfig.EMPTY_STRING))
                {
                    ret = null;
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                lock (typeof(ECLogger)) ECLogger.logErrors("WARNING", "WorkerConfig.getNotNeededValue", "ECLogger.Client.log.SharedData2", new string[2] { path, key });
                if (ret != null && ret.Equals(WorkerConfig.EMPTY_STRING))
                    ret = null;
                subReg = null;
                return false;
            }
            finally
            {
                subReg = null;
            }
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getValue(RegistryKey reg, string path, string key, ref int ret)
        {
            // Required integer: a missing value is already flagged by the string reader. A text
            // that converts to -1 returns false without setting parametersErrors. In both cases
            // ret ends as -1.
            string rett = null;
            if (WorkerConfig.getValue(reg, path, key, ref rett))
            {
                ret = util.stringToInt(rett);
                if (ret == -1)
                {
                    rett = null;
                    return false;
                }
                else
                {
                    rett = null;
                    return true;
                }
            }
            else
            {
                ret = -1;
                rett = null;
                return false;
            }
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getValue(RegistryKey reg, string path, string key, ref bool ret)
        {
            // Only "true" in any letter case gives true; "1", "yes" or "False" all give false, and
            // the call still returns true because a value was read.
            string rett = null;
            if (WorkerConfig.getValue(reg, path, key, ref rett))
            {
                if (string.Compare(rett, "true", true) == 0)
                    ret = true;
                else
                    ret = false;
                rett = null;
                return true;
            }
            else
            {
                ret = false;
                rett = null;
                return false;
            }
        }

        /// <summary>
        /// Pobranie wartości zmiennej z rejestru.
        /// </summary>
        /// <param name="reg">Klucz w rejestrze.</param>
        /// <param name="path">Ścieżka do klucza.</param>
        /// <param name="key">Nazwa klucza.</param>
        /// <param name="ret">Zmienna do której wpisana zostanie wartość.</param>
        /// <returns>True, jeśli odcztano wartość zmiennej.</returns>
        private static bool getNotNeededValue(RegistryKey reg, string path, string key, ref bool ret)
        {
            // Optional boolean with the same "true" test; a missing value or the "___" marker
            // returns false with ret set to false.
            string rett = null;
            if (WorkerConfig.getNotNeededValue(reg, path, key, ref rett))
            {
                if (string.Compare(rett, "true", true) == 0)
                    ret = true;
                else
                    ret = false;
                rett = null;
                return true;
            }
            else
            {
                ret = false;
                rett = null;
                return false;
            }
        }


        /// <summary>
        /// Dekodowanie hasła.
        /// </summary>
        private static string decodePass(string pass)
        {
            // First tries crypto.decoder with a fixed key and mode 1; a null result means that
            // attempt failed, and crypto.decode is used instead.
            string pom = crypto.decoder(pass, "DECODER_KEY_PLACEHOLDER", 1);
            if (pom == null)
                return crypto.decode(pass);
            else
            {
                // Cuts off the last occurrence of the marker and everything after it: a decoded
                // "abc" followed by the marker and more text returns "abc". Text without the
                // marker is returned whole.
                int index = pom.LastIndexOf(":::11111111111");
                if (index == -1)
                    return pom;
                else
                    return pom.Substring(0, index);
            }
        }

        /// <summary>
        /// przeczytanie ustawień schedulera, gdy wykryta zostanie zmiana tak, iż scheduler musi zostać zrestartowany (2011-04-05)
        /// </summary>
        /// <returns>Zwraca:<br>
        ///         0 wszystko wczytano OK;<br>
        ///         2 wyjątek przy otwieraniu klucza w rejestrze.</returns>
        public static int readSchedulerData()
        {
            // Refreshes the scheduler fields from the scheduler subkey. A field is overwritten
            // only when its value is read successfully, so settings that fail to read keep their
            // earlier values. Returns 2 only when opening the key throws something other than a
            // SecurityException, and 0 otherwise.
            string string_ = null;
            int value_ = 0;
            bool bool1_ = false;

            /*2011-04-05 - aktualizacja schedulera*/
            try
            {
                // OpenSubKey opens read-only and returns null for a missing key; each read below
                // then fails and is logged, every field stays as it was, and the method still
                // returns 0.
                reg2 = Registry.LocalMachine;
                reg2 = reg2.OpenSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2");
            }
            catch (System.Security.SecurityException s)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "WorkerConfig.readSchedulerData", "ECLogger.Error.log.SharedData2", new string[1] { s.Message });
                    ECLogger.logErrors("ERROR", "WorkerConfig.readSchedulerData", "ECLogger.Error.log.SharedData3", new string[2] { s.Message, s.StackTrace });
                }
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "WorkerConfig.readSchedulerData", "ECLogger.Error.log.SharedData4", new string[1] { e.Message });
                    ECLogger.logErrors("ERROR", "WorkerConfig.readSchedulerData", "ECLogger.Error.log.SharedData3", new string[2] { e.Message, e.StackTrace });
                }
                // jeżeli nie znaleziono danych scheduler_active ... itd. w rejestrze, gdy był to index po jego obliczeniu, to nie nadpisuj nowymi danymi
                string_ = null;
                reg = null;
                // Leaves every scheduler field untouched and skips the Close call at the end.
                return 2;
            }

            //aktywność schedulera
            if (WorkerConfig.getValue(reg2, "scheduler", "active", ref bool1_))
            {
                scheduler_active = bool1_;
            }

            //tryb pracy schedulera
            if (WorkerConfig.getValue(reg2, "scheduler", "runningMode", ref string_))
            {
                // The comparison is case-sensitive, so "Daily" is rejected and logged.
                if (string_.Equals("interval") || string_.Equals("daily") || string_.Equals("timer"))
                    scheduler_runningMode = string_;
                else
                    lock (typeof(ECLogger)) ECLogger.logErrors("WARNING", "WorkerConfig.readSchedulerData", "ECLogger.Error.log.SharedData5", new string[1] { "MELRENEXConnector/scheduler/runningMode" });
            }

            // If runningMode was never read successfully and no earlier value exists,
            // scheduler_runningMode is null here and the timer settings are skipped; a rejected mode
            // keeps the previously loaded value.
            if ("timer".Equals(scheduler_runningMode))
            {
                //2011-05-09 otrzymane dane z nowego portalu - czyli Custom

                bool CBMin1 = false;
                // Each CBMin flag starts as false and takes the registry value only when the read
                // succeeds; bool1_ is reused as scratch for every flag.
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin1", ref bool1_))
                    CBMin1 = bool1_;
                bool CBMin2 = false;
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin2", ref bool1_))
                    CBMin2 = bool1_;
                bool CBMin3 = false;
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin3", ref bool1_))
                    CBMin3 = bool1_;
                bool CBMin4 = false;
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin4", ref bool1_))
                    CBMin4 = bool1_;
                bool CBMin5 = false;
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin5", ref bool1_))
                    CBMin5 = bool1_;
                bool CBMin6 = false;
                if (WorkerConfig.getValue(reg2, "scheduler", "CBMin6", ref bool1_))
                    CBMin6 = bool1_;

                // TBMin values, hFrom and hTo default to 0; value_ is scratch and is set to -1 on
                // a failed read, but it is copied only on success.
                int TBMin1 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin1", ref value_))
                    TBMin1 = value_;
                int TBMin2 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin2", ref value_))
                    TBMin2 = value_;
                int TBMin3 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin3", ref value_))
                    TBMin3 = value_;
                int TBMin4 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin4", ref value_))
                    TBMin4 = value_;
                int TBMin5 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin5", ref value_))
                    TBMin5 = value_;
                int TBMin6 = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "TBMin6", ref value_))
                    TBMin6 = value_;
                int hFrom = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "hFrom", ref value_))
                    hFrom = value_;
                int hTo = 0;
                if (WorkerConfig.getValue(reg2, "scheduler", "hTo", ref value_))
                    hTo = value_;
                // Defaults to 1, unlike the other timer numbers. The TimerConfig built from these
                // values replaces timerConfig only in timer mode; other modes keep whatever
                // timerConfig already held.
                int hInterval = 1;
                if (WorkerConfig.getValue(reg2, "scheduler", "hInterval", ref value_))
                    hInterval = value_;

                //<--2011-05-09 otrzymane dane z nowego portalu - czyli Custom

                timerConfig = new TimerConfig(hFrom, hTo, hInterval, CBMin1, CBMin2, CBMin3, CBMin4, CBMin5, CBMin6, TBMin1, TBMin2, TBMin3, TBMin4, TBMin5, TBMin6);
            }

            //czas pracy schedulera
            if (WorkerConfig.getValue(reg2, "scheduler", "runningTimeH", ref value_))
            {
                // Hour and minute are read in every running mode, not only in interval mode.
                scheduler_runningTimeH = value_;
            }
            if (WorkerConfig.getValue(reg2, "scheduler", "runningTimeM", ref value_))
            {
                scheduler_runningTimeM = value_;
            }
            // In interval mode a stored 0 h 0 m becomes 0 h 1 m, so the interval never has both
            // parts zero; daily and timer modes keep 0:00.
            if ("interval".Equals(scheduler_runningMode) && scheduler_runningTimeH == 0 && scheduler_runningTimeM == 0)
            {
                scheduler_runningTimeM = 1;
            }
            //end 2011-04-05

            //zamykanie rejestru
            try
            {
                // Close failures are only logged at INFO and do not change the return value of 0.
                reg2.Close();
            }
            catch (Exception)
            {
                lock (typeof(ECLogger)) ECLogger.logErrors("INFO", "WorkerConfig.readSchedulerData", "ECLogger.Client.log.SharedData6", null);
            }
            return 0;
        }

        /// <summary>
        /// Syncs the registry relation list with p_relations, where each row holds the id in column
        /// 0, the folder in column 1, a blocked flag in column 11 and an encoding in column 12.
        /// Existing relations are only re-flagged active or inactive, and ids not yet present are
        /// created with all four values. Returns false if any step throws, and true otherwise.
        /// </summary>
        public static bool saveRelations(string[,] p_relations)
        {
            lock (typeof(ECLogger))
            {
                ECLogger.logErrors("DEBUG", "SharedData.saveParametersToConfig", "ECLogger.Client.log.SharedData20", null);
            }
            try
            {
                reg = Registry.LocalMachine;

                //stworzenie klucza rejestru, jeżeli nieistnieje w celach poprawnego uwierzytelniania aplikacji
                reg = reg.CreateSubKey(@"SOFTWARE\DalneRix\MELRENEXConnector2");

                // This local reg2 hides the static field, so the subkey handles opened here never
                // change WorkerConfig.reg2.
                RegistryKey reg2 = null;
                string[] keySubkeys = null;
                // A missing relations\list key gives reg2 null, which leaves keySubkeys null; the
                // empty catch also swallows other open errors.
                try
                {
                    reg2 = reg.OpenSubKey(@"relations\list");
                    if (reg2 != null)
                        keySubkeys = reg2.GetSubKeyNames();
                }
                catch
                {
                }

                // Locks SharedData.relations, so this update waits for, and blocks, other code
                // locking the same object.
                lock (SharedData.relations)
                {

                    int length = p_relations.GetLength(0);
                    bool insertNew = false, found = false;

                    try
                    {
                        for (int i = 0; i < keySubkeys.Length; i++)
                        {

                            // CreateSubKey opens an existing subkey with write access, which the
                            // read-only handle from OpenSubKey lacks.
                            reg2 = reg.CreateSubKey(@"relations\list\" + keySubkeys[i]);
                            found = false;
                            for (int j = 0; j < length; j++)
                            {
                                string str = p_relations[j, 0];
                                if (String.Compare(keySubkeys[i], str, true) == 0)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            // Example: existing subkeys A and B with incoming ids "a" and "C": A
                            // gets is_active "true" because names match ignoring case, B gets
                            // "false", and nothing is deleted.
                            if (found)
                                reg2.SetValue("is_active", "true");
                            else
                                reg2.SetValue("is_active", "false");
                            reg2.Close();
                        }
                    }
                    catch
                    {
                    }

                    for (int i = 0; i < length; i++)
                    {

                        string id_rel = p_relations[i, 0];

                        // keySubkeys is null when the list could not be read, and then every
                        // incoming row is written as a new relation.
                        if (keySubkeys != null)
                        {
                            insertNew = true;
                            for (int j = 0; j < keySubkeys.Length; j++)
                                if (String.Compare(keySubkeys[j], id_rel, true) == 0)
                                {
                                    insertNew = false;
                                    break;
                                }
                        }
                        else
                            insertNew = true;

                        if (insertNew)
                        {
                            // Continuing the example, only "C" reaches this point. Folder, blocked
                            // flag and encoding are written only for new relations, so changes to
                            // those fields for an existing id are not saved.
                            reg2 = reg.CreateSubKey(@"relations\list\" + id_rel);
                            reg2.SetValue("folder", p_relations[i, 1]);
                            bool isBlock = false;
                            try
                            {
                                // Boolean.Parse accepts "True" or "false" in any case; null or any
                                // other text ends in the catch and counts as not blocked.
                                isBlock = Boolean.Parse(p_relations[i, 11]);
                            }
                            catch
                            {
                                isBlock = false;
                            }
                            // A bool passed to SetValue is stored as the string "True" or "False",
                            // unlike the lowercase is_active text; the boolean readers compare
                            // ignoring case, so both forms read back correctly.
                            reg2.SetValue("is_blocked", isBlock);
                            // A null encoding makes SetValue throw, which ends the method with
                            // false; rows written before it stay in the registry.
                            reg2.SetValue("encoding", p_relations[i, 12]);
                            reg2.SetValue("is_active", "true");
                            reg2.Close();
                        }
                    }
                }//lock

                // Closes only the root handle; the per-relation handles are closed inside the
                // loops.
                reg.Close();
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logErrors("ERROR", "WorkerConfig.saveRelations", "ECLogger.Client.log.SharedData22", new string[1] { e.Message });
                    ECLogger.logErrors("DEBUG", "WorkerConfig.saveRelations", "ECLogger.Client.log.SharedData19", new string[2] { e.Message, e.StackTrace });
                }
                // Registry changes made before the exception are not rolled back.
                return false;
            }
            return true;
        }
    }// end class WorkerConfig
}
