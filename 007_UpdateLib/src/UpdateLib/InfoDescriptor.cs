/*
 * Keeps a version record (main and minor values plus a list of per-file major, minor and build
 * strings) and moves it between memory and either an XML file or a local-machine registry key. The
 * constructor's mode flag fixes the backing store for the object's lifetime, and Serialize and
 * DeSerialize dispatch on it. The registry form stores one value per file as "major:minor:build".
 * A fourth colon-separated part marks a temporary entry: TempClear resets such entries, UnsetTemp
 * strips the marker, and registry loading skips them.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using Microsoft.Win32;

using IUpdateLib;

namespace UpdateLib
{
    public class InfoDescriptor : IInfoDescriptor
    {
        /// <summary>
        /// In file mode this stays null until DeSerialize succeeds or Info is assigned, so
        /// Serialize in that state writes a null record.
        /// </summary>
        private info inf = null;
        private string path = null;
        /// <summary>
        /// 0 selects the XML file and 1 selects the registry; no other value is ever assigned.
        /// </summary>
        private int whereToRW = 0;

        /// <summary>
        /// Only i == 1 switches to registry mode and pre-creates an empty record with a file list,
        /// which RegDeSerialize relies on when it clears that list.
        /// </summary>
        public InfoDescriptor(string filePath, int i)
        {
            // Plain concatenation, so filePath must end with a directory separator; "C:\\app\\"
            // gives "C:\\app\\info.xml".
            path = filePath + "info.xml";
            if (i == 1)
            {
                whereToRW = 1;
                inf = new info();
                inf.file = new ArrayList();
            }

        }

        /// <summary>
        /// Uses file mode with the bare name "info.xml", which resolves against the current working
        /// directory.
        /// </summary>
        public InfoDescriptor()
            : this("", 0)
        {

        }

        public info Info
        {
            get { return inf; }
            set { inf = value; }
        }

        /// <summary>
        /// Every exception is swallowed and reported only as false, whichever store is used.
        /// </summary>
        public bool Serialize()
        {
            try
            {
                if (whereToRW == 0)
                {
                    XmlSerializer ser = new XmlSerializer(typeof(info));
                    // FileMode.Create truncates an existing file, so the whole record is rewritten
                    // each time.
                    FileStream fs = new FileStream(path, FileMode.Create);
                    ser.Serialize(fs, inf);
                    fs.Close();
                }
                else
                {
                    RegSerialize();
                }

                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Only writes values, so registry entries for files that are no longer in the list are
        /// left in place.
        /// </summary>
        private void RegSerialize()
        {
            RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater\\Info");
            rk.SetValue("main", inf.main);
            rk.SetValue("minor", inf.minor);

            foreach (infoFile ifl in inf.file)
            {
                // A file at 2, 0, 15 is stored as "2:0:15", the three-part shape that
                // RegDeSerialize reads back.
                string val = ifl.MajorVersion + ":" + ifl.MinorVersion + ":" + ifl.BuildNumber;
                rk.SetValue(ifl.name, val);
            }
        }


        /// <summary>
        /// Any failure, including a missing registry value, is rethrown as a plain Exception
        /// carrying a fixed message, so the original cause is lost.
        /// </summary>
        public void TempClear()
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater\\Info");
                string[] names = rk.GetValueNames();
                string val;
                string[] ver;

                foreach (string name in names)
                {
                    val = rk.GetValue(name).ToString();
                    ver = val.Split(":".ToCharArray());
                    // Only four-part values count as temporary; they are reset to the three-part
                    // "0:0:0", which a later load reads as version 0.0.0.
                    if (ver.Length == 4)
                        rk.SetValue(name, "0:0:0");
                }


            }
            catch
            {
                throw (new Exception("Nie udane skasowanie wiadomosci tymczasowych z klucza Info"));
            }

        }


        /// <summary>
        /// The name is normalised to forward slashes first, because value names are compared
        /// exactly; "bin\\a.dll" is looked up as "bin/a.dll".
        /// </summary>
        public void UnsetTemp(string file)
        {
            try
            {
                file = file.Replace("\\", "/");
                RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater\\Info");

                string val;
                string[] ver;

                // A missing value yields the "" default, so an unknown file leaves the registry
                // unchanged.
                if ((val = rk.GetValue(file, "").ToString()) != "")
                {
                    ver = val.Split(":".ToCharArray());
                    if (ver.Length == 4)
                        rk.SetValue(file, val.TrimEnd(":tmp".ToCharArray()));
                }

            }
            catch
            {
                throw (new Exception("Nie udane odtempowienie dla pliku: " + file));
            }

        }

        /// <summary>
        /// In file mode this replaces the whole record object; a missing or malformed file returns
        /// false and leaves the previous record in place.
        /// </summary>
        public bool DeSerialize()
        {
            try
            {
                if (whereToRW == 0)
                {
                    XmlSerializer ser = new XmlSerializer(typeof(info));
                    FileStream fs = new FileStream(path, FileMode.Open);
                    inf = (info)ser.Deserialize(fs);
                    fs.Close();
                }
                else
                {
                    RegDeSerialize();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the file list from the registry key, creating the key if it is absent.
        /// </summary>
        private void RegDeSerialize()
        {
            RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\DalneRix\\Updater\\Info");

            string[] names = rk.GetValueNames();
            // Throws if the record was never created, which happens in file mode; DeSerialize then
            // reports false.
            inf.file.Clear();

            // Fewer than two values is treated as an uninitialised key, so main and minor are
            // seeded with "0" and the name list is re-read to include them.
            if (names.Length < 2)
            {
                rk.SetValue("main", "0");
                rk.SetValue("minor", "0");
                inf.main = "0";
                inf.minor = "0";
                names = rk.GetValueNames();
            }


            foreach (string name in names)
                if (name.Equals("main"))
                {
                    inf.main = rk.GetValue("main", "").ToString();
                    // An empty stored value is rewritten as "0" in the registry, but the in-memory
                    // value stays "".
                    if (inf.main == "")
                        rk.SetValue("main", "0");
                }
                else
                    if (name.Equals("minor"))
                    {
                        inf.minor = rk.GetValue("minor", "").ToString();
                        if (inf.minor == "")
                            rk.SetValue("minor", "0");
                    }
                    else
                    {
                        string[] keyval = rk.GetValue(name).ToString().Split(":".ToCharArray());
                        // Only three-part values are loaded; "1:4:20" becomes major "1", minor
                        // "4", build "20", and four-part temporary entries are skipped.
                        if (keyval.Length == 3)
                        {
                            infoFile ifl = new infoFile();
                            ifl.name = name;
                            ifl.MajorVersion = keyval[0];
                            ifl.MinorVersion = keyval[1];
                            ifl.BuildNumber = keyval[2];
                            inf.file.Add(ifl);
                        }
                    }
        }

    }
}
