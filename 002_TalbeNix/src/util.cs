/*
 * Static helpers for a file-exchange program. They parse short digit strings, make GUID-based
 * names, and lay out a working folder with its archiwum, backup, temp and buffer subfolders. They
 * also rotate backup copies, move and archive files, read and write text in a named encoding with
 * line-ending and XML-declaration handling, and sort string tables through index permutations.
 * Further helpers list directories, clean names, check configuration and step four-character
 * base-36 IDs. Most failures are logged through ECLogger, whose type object also serves as the
 * lock around logging, and then become false, null or an empty string. createBackupFiles moves
 * files into the backup subfolder that createDirectories makes when create_backup is set, while
 * GetNextID and generateFilename share the 36-symbol table string.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Globalization;

namespace TalbeNix
{
    /// <summary>
    /// A collection of auxiliary functions for easier accomplishing of many programming tasks.
    /// </summary>
    public class util
    {
        /// <summary>
        /// Every member is static, so the constructor has nothing to set up.
        /// </summary>
        public util() { }

        /// <summary>
        /// Transform a string into an integer type variable.
        /// </summary>
        /// <param name="val">A string to be tranformed.</param>
        /// <returns>Convertion result of type int or -1 if an error occured</returns>
        public static int stringToInt(String val)
        {
            // Parses by position rather than with int.Parse: each character contributes its code
            // minus 48, the code of '0', times the power of ten for its place. For "305" the
            // three-character branch gives 3*100 + 0*10 + 5 = 305.
            char[] stringInChars=null;
            // A null or empty string yields -1, the same sentinel returned for inputs longer than
            // seven characters.
            if(val==null ||val.Length<1) return -1;
            int tmp=0;
            
            stringInChars = val.ToCharArray();
            // Only lengths 1 through 7 are handled, so the largest result is 9999999, well inside
            // the int range. Length 8 and above falls to the default branch and gives -1.
            switch (val.Length)
            {
                case 1: tmp= (stringInChars[0]-48); break;
                case 2: tmp = (stringInChars[0] - 48) *10 + (stringInChars[1] - 48); break;
                case 3: tmp = (stringInChars[0] - 48)*100 + (stringInChars[1] - 48)*10 + (stringInChars[2] - 48); break;
                case 4: tmp = (stringInChars[0] - 48)*1000 + (stringInChars[1] - 48)*100 + (stringInChars[2] - 48)*10 + (stringInChars[3] - 48); break;
                case 5: tmp = (stringInChars[0] - 48)*10000 + (stringInChars[1] - 48)*1000 + (stringInChars[2] - 48)*100 + (stringInChars[3] - 48)*10 + (stringInChars[4] - 48); break;
                case 6: tmp = (stringInChars[0] - 48 )*100000 + (stringInChars[1] - 48 )*10000 + (stringInChars[2] - 48 )*1000 + (stringInChars[3] - 48 )*100 + (stringInChars[4] - 48 )*10 + (stringInChars[5] - 48 ); break;
                case 7: tmp = (stringInChars[0] - 48 )*1000000 + (stringInChars[1] - 48 )*100000 + (stringInChars[2] - 48 )*10000 + (stringInChars[3] - 48 )*1000 + (stringInChars[4] - 48 )*100 + (stringInChars[5] -48 )*10 + (stringInChars[6] - 48 ); break;
                default:  tmp = -1;  break;
            }
            stringInChars = null;
            return tmp;
        }
        /// <summary>
        /// Creates a random file name based on a current time stamp.
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Full path name of the random file.</returns>		
        public static String getRandomFileName(String path)
        {
            String fileName = null;
            try
            {
                // The name is path, a new GUID in its hyphenated form and ".xml", joined with
                // nothing between them, so path must already end with a separator for the file to
                // land inside that folder.
                fileName = path + Guid.NewGuid().ToString() + ".xml";
                // The loop keeps drawing new GUIDs until File.Exists reports no such file, so the
                // returned name was free at the moment of the check.
                while (File.Exists(fileName))
                {
                    fileName = path + Guid.NewGuid().ToString() + ".xml";
                }
                return fileName;
            }
            catch (Exception e)
            {
                // Each failure is logged as an ERROR entry and a DEBUG entry with the message and
                // stack trace, and the caller gets null. Holding the lock on the ECLogger type
                // keeps the two entries together relative to other code that locks the same
                // object.
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.getRandomFileName", "ECLogger.Activities.Error.util1", null);
                    ECLogger.logActivities("DEBUG", "util.getRandomFileName", "ECLogger.Activities.Debug.util2", new String[]{e.Message, e.StackTrace});
                }
                return null;
            }
            finally
            {
                // Clearing the local does not affect the caller, because the return value was
                // already evaluated before the finally block runs.
                fileName = null;
            }
        }

        public static String getRandomControlNumber()
        {
            String controlNumber = null;
            try
            {
                // Returns a new GUID as its 36-character hyphenated string. No state is kept, so
                // every call gives an independent value; any exception yields null.
                controlNumber = Guid.NewGuid().ToString();
                return controlNumber;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                controlNumber = null;
            }
        }

        /// <summary>
        /// Creates directories for a backups and an archiwa, if they do not exist yet in a given path.
        /// </summary>
        public static bool createDirectories(String path, bool create_backup)
        {
            // Builds the folder layout step by step: the base path first, then archiwum under it,
            // and with create_backup also backup, temp and archiwum\backup. Each step logs a DEBUG
            // entry, then either creates the folder and logs INFO or notes that it already exists.
            // The first failure returns false at once, leaving later folders uncreated, so true
            // means every requested folder exists.
            if (!Directory.Exists(path))
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path });
                }
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(path);
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("INFO", "util.createDirectories", "ECLogger.Activities.Info.util4", new String[] { path });
                    }
                }
                catch (DirectoryNotFoundException e)
                {
                    lock (typeof(ECLogger))
                    {
                        // A DirectoryNotFoundException is reported under its own message key with
                        // the base path. Any other exception goes to the generic key below with
                        // the failing folder.
                        ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return false;
                }
                catch (Exception e)
                {
                    
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path, e.Message });
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return false;
                }
            }
            else
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path });
                }
            }

            // archiwum is checked even when the base folder already existed, so a partly built
            // layout is completed on a later call.
            if (!Directory.Exists(path + "\\archiwum"))
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path + "\\archive" });
                }
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(path + "\\archiwum");
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("INFO", "util.createDirectories", "ECLogger.Activities.Info.util4", new String[] { path + "\\archive" });
                    }
                }
                catch (DirectoryNotFoundException e)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return false;
                }
                catch (Exception e)
                {
                    
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path + "\\archiwum", e.Message });
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return false;
                }


            }
            else
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path + "\\archive" });
                }
            }
            // The remaining three folders are only created on request; archiwum\backup comes last,
            // after archiwum is known to exist.
            if (create_backup)
            {
                if (!Directory.Exists(path + "\\backup"))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path + "\\backup" });
                    }
                    try
                    {
                        DirectoryInfo di = Directory.CreateDirectory(path + "\\backup");
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("INFO", "util.createDirectories", "ECLogger.Activities.Info.util4", new String[] { path + "\\backup" });
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                    catch (Exception e)
                    {
                        
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path + "\\backup", e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path + "\\backup" });
                    }
                }

                if (!Directory.Exists(path + "\\temp"))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path + "\\temp" });
                    }
                    try
                    {
                        DirectoryInfo di = Directory.CreateDirectory(path + "\\temp");
                        lock (typeof(ECLogger))
                        {
                            // This INFO call passes three arguments instead of four, so it goes to
                            // a different logActivities overload than the neighbouring calls.
                            ECLogger.logActivities("INFO", "ECLogger.Activities.Info.util4", new String[] { path + "\\temp" });
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                    catch (Exception e)
                    {
                        
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path + "\\temp", e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path + "\\temp" });
                    }
                }

                // Directory.CreateDirectory would also create a missing parent, but archiwum has
                // already been made or confirmed earlier in this method.
                if (!Directory.Exists(path + "\\archiwum\\backup"))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path + "\\archive\\backup" });
                    }
                    try
                    {
                        DirectoryInfo di = Directory.CreateDirectory(path + "\\archiwum\\backup");
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("INFO", "util.createDirectories", "ECLogger.Activities.Info.util4", new String[] { path + "\\archiwum\\backup" });
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                    catch (Exception e)
                    {
                        
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path + "\\archiwum\\backup", e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path + "\\archive\\backup" });
                    }
                }
            }
            // Reached only when every requested folder existed or was created.
            return true;
        }

        public static bool createDirectories(String path, bool create_backup, bool create_buffer)
        {
            // The buffer folder is only tried after the shared layout succeeded. If
            // createDirectories returned false, rr stays false and nothing more is touched.
            bool rr = createDirectories(path, create_backup);
            if (rr)
                if (!Directory.Exists(path + "\\buffer"))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util3", new String[] { path + "\\buffer" });
                    }
                    try
                    {
                        DirectoryInfo di = Directory.CreateDirectory(path + "\\buffer");
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("INFO", "util.createDirectories", "ECLogger.Activities.Info.util4", new String[] { path + "\\buffer" });
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "util.createDirectoriesBadServiceRights", new String[] { path, e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        return false;
                    }
                    catch (Exception e)
                    {
                        
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.createDirectories", "ECLogger.Activities.Error.util5", new String[] { path + "\\buffer", e.Message });
                            ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                        }
                        // Both failure paths end in false: the DirectoryNotFoundException branch
                        // returns at once, while any other exception sets rr and falls through to
                        // the same return.
                        rr = false;
                    }
                }
                else
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("DEBUG", "util.createDirectories", "ECLogger.Activities.Debug.util7", new String[] { path + "\\buffer" });
                    }
                }

            return rr;
        }
        /// <summary>
        /// Creates backup files.
        /// </summary>
        /// <param name="path">Backup directory path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Backup files are created.</returns>
        public static bool createBackupFiles(String path, String fileName)
        {
            String fileN = null;
            try
            {
                fileN = "";
                // A trailing ".xml" is cut off to form the backup stem; the check is
                // case-sensitive. So "orders.xml" becomes "orders", and its copies are named
                // orders.bakup.0.xml to orders.bakup.2.xml. A name shorter than four characters
                // makes Substring throw, and the catch below turns that into false.
                if (fileName.Substring(fileName.Length - 4, 4).Equals(".xml"))
                    fileN = fileName.Substring(0, fileName.Length - 4);
                else
                    fileN = fileName;
                // Rotation runs from the oldest generation down: .2 is deleted, .1 becomes .2, .0
                // becomes .1, and last the live file becomes .0. File.Move throws when its target
                // exists, so each slot must be cleared before it is reused.
                if (File.Exists(path + "\\backup\\" + fileN +".bakup.2.xml"))
                    File.Delete(path + "\\backup\\" + fileN + ".bakup.2.xml");
                if (File.Exists(path + "\\backup\\" + fileN + ".bakup.1.xml"))
                    File.Move(path + "\\backup\\" + fileN + ".bakup.1.xml", path + "\\backup\\" +fileN + ".bakup.2.xml");
                if (File.Exists(path + "\\backup\\" + fileN + ".bakup.0.xml"))
                    File.Move(path + "\\backup\\" + fileN + ".bakup.0.xml", path + "\\backup\\" + fileN + ".bakup.1.xml");
                // If the live file is missing, the older copies are still shifted and the method
                // still reports true. All copies live in path\backup.
                if (File.Exists(path + "\\" + fileName))
                    File.Move(path + "\\" + fileName, path + "\\backup\\" + fileN + ".bakup.0.xml");
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("INFO", "util.createBackupFiles", "ECLogger.Activities.Info.util33", new String[] { fileName });
                }
                return true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.createBackupFiles", "ECLogger.Activities.Error.util34", new String[] { fileName, e.Message });
                    ECLogger.logActivities("DEBUG", "util.createBackupFiles", "ECLogger.Activities.Debug.util35", new String[] { e.Message, e.StackTrace });
                }
            }
            finally
            {
                fileN = null;
            }
            return false;
        }
        /// <summary>
        /// Moves files from one foler to another.
        /// </summary>
        /// <param name="OldPath">Source file.</param>
        /// <param name="NewPath">Destination directory.</param>
        /// <returns>A file is moved.</returns>
        public static bool moveFile(String OldPath, String NewPath, String path)
        {
            try
            {
                // Creates the folder named by path if needed, then delegates. path is not combined
                // with NewPath; the move itself goes to NewPath exactly as given, and any
                // exception from creating the folder is logged and gives false.
                if (!Directory.Exists(path))
                     Directory.CreateDirectory(path);
                return moveFile(OldPath, NewPath);
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.moveFile", "ECLogger.Activities.Error.util39", new String[] { e.StackTrace });
                }
                return false;
            }
        }

        /// <summary>
        /// Moves files from one foler to another.
        /// </summary>
        /// <param name="OldPath">Source file.</param>
        /// <param name="NewPath">Destination directory.</param>
        /// <returns>A file is moved.</returns>
        public static bool moveFile(String OldPath, String NewPath)
        {
            // A missing source is logged and reported as false before any move is tried. This
            // logging call uses the three-argument logActivities overload.
            if (!File.Exists(OldPath))
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "ECLogger.Activities.Error.util36",  new String[] { OldPath });
                }
                return false;
            }
            try
            {
                // File.Move takes NewPath as the complete target file name. It throws when that
                // file already exists or its folder is missing, and such failures are logged at
                // DEBUG only and become false.
                File.Move(OldPath, NewPath);
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("INFO", "util.moveFile", "ECLogger.Activities.Info.util37", new String[] { OldPath, NewPath });
                }
            }
            catch (Exception e)
            {
                
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.moveFile", "ECLogger.Activities.Debug.util38", new String[] { e.Message, e.StackTrace });
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves data to a file in an archive directory.
        /// </summary>
        /// <param name="Dir">Destination directory.</param>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="Data">File content.</param>
        /// <returns>A file is saved.</returns>
        public static bool moveFileToArchiveEx(String Dir, String FileName, String Data)
        {
            bool result = true;
            try
            {
                // Writes Data as a new file named FileName inside Dir, creating Dir first. No
                // existing file is moved, and the result is whatever saveFile returns. Exceptions
                // caught here come from creating Dir and are logged with the exception's Source as
                // the location.
                if (!Directory.Exists(Dir))
                    Directory.CreateDirectory(Dir);
                result = util.saveFile(Dir + "\\" + FileName, Data);
            }
            catch (Exception e)
            {
                result = false;
                ECLogger.logActivities("ERROR", e.Source, "ECLogger.Activities.Error.util39", new String[] { e.StackTrace });
            }
            return result;
        }

        /// <summary>
        /// Saves data to a file in an archive directory using the given encoding.
        /// </summary>
        /// <param name="Dir">Destination directory.</param>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="Data">File content.</param>
        /// <returns>A file is saved.</returns>
        public static bool moveFileToArchiveEx(String Dir, String FileName, String Data, String scoding, String sEdiFormat, int endlines)
        {
            bool result = true;
            try
            {
                // Works like the overload above but passes the encoding name, format and
                // line-ending mode on to the five-argument saveFile.
                if (!Directory.Exists(Dir))
                    Directory.CreateDirectory(Dir);
                result = util.saveFile(Dir + "\\" + FileName, Data, scoding, sEdiFormat, endlines);
            }
            catch (Exception e)
            {
                result = false;
                ECLogger.logActivities("ERROR", e.Source, "ECLogger.Activities.Error.util39", new String[] { e.StackTrace });
            }
            return result;
        }
        public static bool moveFileToArchiveEx2(String Dir, String src_File, String FileName)
        {
            bool result = true;
            try
            {
                // Unlike the two overloads above, this one moves the existing file src_File into
                // Dir under FileName. A missing source or an existing target makes File.Move
                // throw, which is logged and gives false.
                if (!Directory.Exists(Dir))
                    Directory.CreateDirectory(Dir);
                File.Move(src_File, Dir + "\\" + FileName);
            }
            catch (Exception e)
            {
                result = false;
                ECLogger.logActivities("ERROR", e.Source, "ECLogger.Activities.Error.util39", new String[] { e.StackTrace });
            }
            return result;
        }

        /// <summary>
        /// Moves a file into a dated archive directory.
        /// </summary>
        /// <param name="path">Base directory.</param>
        /// <param name="oldF">Source file name.</param>
        /// <param name="newF">Destination file name.</param>
        /// <returns>A file is moved.</returns>
        public static bool moveFileToArchive(String path, String oldF, String newF)
        {
            String date = null;
            try
            {
                // oldF and newF are bare file names. The source is path\oldF and the target is
                // path\archiwum\<first seven characters of newF>\newF.
                if (!File.Exists(path + "\\" + oldF))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.moveFileToArchive", "ECLogger.Activities.Error.util40", new String[] { path, oldF });
                    }
                    return false;
                }
                // The subfolder name is the first seven characters of newF, so files whose names
                // start the same way land together. For example, newF "ABCDEFG_1.xml" goes to
                // archiwum\ABCDEFG. A newF shorter than seven characters makes Substring throw,
                // and the outer catch returns false.
                date = newF.Substring(0, 7);
                if (!Directory.Exists(path + "\\archiwum\\" + date))
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("INFO", "util.moveFileToArchive", "ECLogger.Activities.Info.util41", new String[] { path, date });
                    }
                    try
                    {
                        DirectoryInfo rs;
                        // CreateDirectory also creates archiwum itself if it is missing.
                        rs = Directory.CreateDirectory(path + "\\archiwum\\" + date);
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("INFO", "util.moveFileToArchive", "ECLogger.Activities.Info.util42", new String[] { path, date });
                        }
                    }
                    catch (Exception e)
                    {
                        
                        // A failure to create the subfolder returns false before anything is
                        // moved, so the source file stays where it was.
                        lock (typeof(ECLogger))
                        {
                            ECLogger.logActivities("ERROR", "util.moveFileToArchive", "ECLogger.Activities.Error.util43", new String[] { path, date });
                            ECLogger.logActivities("DEBUG", "util.moveFileToArchive", "ECLogger.Activities.Debug.util44", new String[] { e.Message, e.StackTrace });
                        }
                        return false;
                    }
                }
                // File.Move throws if a file named newF is already in that subfolder; the outer
                // catch logs both paths and returns false.
                File.Move(path + "\\" + oldF, path + "\\archiwum\\" + date + "\\" + newF);
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("INFO", "util.moveFileToArchive", "ECLogger.Activities.Info.util45", new String[] { path, oldF, path, date, newF });
                }

                return true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.moveFileToArchive", "ECLogger.Activities.Error.util46", new String[] { path, oldF, path, date, newF, e.Message });
                    ECLogger.logActivities("DEBUG", "util.moveFileToArchive", "ECLogger.Activities.Debug.util47", new String[] { e.Message, e.StackTrace });
                }
            }
            finally
            {
                date = null;
            }
            return false;
        }

        /// <summary>
        /// Creates a file and saves the content.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="content">File content.</param>
        /// <returns>A file is created.</returns>
        public static bool saveFile(String fileName, String content)
        {
            FileStream fs;
            StreamWriter sw;
            try
            {
                // FileMode.Create makes a new file or truncates an existing one, and
                // FileShare.Read lets other readers open it during the write. The StreamWriter
                // uses its default encoding, UTF-8 without a byte order mark.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                sw = new StreamWriter(fs);
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.saveFile", "ECLogger.Activities.Error.util48", new String[] { fileName });
                    ECLogger.logActivities("DEBUG", "util.saveFile", "ECLogger.Activities.Debug.util47", new String[] { e.Message, e.StackTrace });
                }
                sw = null;
                fs = null;
                return false;
            }
            // Opening, writing and flushing sit in separate try blocks so that each stage is
            // logged under its own message key; a failure at any stage returns false.
            try
            {
                sw.Write(content);
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.saveFile", "ECLogger.Activities.Error.util50", new String[] { fileName });
                    ECLogger.logActivities("DEBUG", "util.saveFile", "ECLogger.Activities.Debug.util47", new String[] { e.Message, e.StackTrace });
                }
                sw = null;
                fs = null;
                return false;
            }
            try
            {
                // Flush and Close push the buffered text to disk and release the file; only after
                // both succeed does the method return true.
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.saveFile", "ECLogger.Activities.Error.util52", new String[] { fileName });
                    ECLogger.logActivities("DEBUG", "util.saveFile", "ECLogger.Activities.Debug.util47", new String[] { e.Message, e.StackTrace });
                }
                return false;
            }
            finally
            {
                sw = null;
                fs = null;
            }
            return true;
        }

        public static bool saveFile(String fileName, String sCnt, String sCoding, String sEDIFormat, int endlines)
        {
            // result only becomes true after the writer is disposed, so any exception from
            // normalising, parsing or writing leaves false.
            bool result = false;
            Encoding enc = null;
            try
            {
                // Line endings are normalised first. Mode 1 turns every CRLF into LF and then
                // every LF into CRLF, so existing pairs do not become CR CR LF: "a\r\nb\nc"
                // becomes "a\nb\nc" and then "a\r\nb\r\nc". Mode 2 leaves LF only, and any other
                // value leaves the text unchanged.
                if (endlines == 1)
                {
                    sCnt = sCnt.Replace("\r\n", "\n");
                    sCnt = sCnt.Replace("\n", "\r\n");
                }
                if (endlines == 2)
                    sCnt = sCnt.Replace("\r\n", "\n");

                // Maps the encoding name to an Encoding. Names are matched exactly and
                // case-sensitively, and any other name, including null, falls back to UTF-8. The
                // readFile overloads that take sCoding use the same table.
                switch (sCoding)
                {
                    case "ascii": enc = Encoding.ASCII; break;
                    case "UTF-8": enc = Encoding.UTF8; break;
                    case "Unicode": enc = Encoding.Unicode; break;
                    case "Windows-1250": enc = Encoding.GetEncoding(1250); break;
                    case "Windows-1252": enc = Encoding.GetEncoding(1252); break;
                    case "Windows-1254": enc = Encoding.GetEncoding(1254); break;
                    case "Windows-1257": enc = Encoding.GetEncoding(1257); break;
                    case "Windows-1251": enc = Encoding.GetEncoding(1251); break;
                    case "ISO-8859-2": enc = Encoding.GetEncoding("ISO-8859-2"); break;
                    case "ISO-8859-1": enc = Encoding.GetEncoding("ISO-8859-1"); break;
                    case "ISO-8859-4": enc = Encoding.GetEncoding("ISO-8859-4"); break;
                    case "ISO-8859-5": enc = Encoding.GetEncoding("ISO-8859-5"); break;
                    case "ISO-8859-9": enc = Encoding.GetEncoding("ISO-8859-9"); break;
                    case "IBM852": enc = Encoding.GetEncoding("IBM852"); break;
                    default: { enc = Encoding.UTF8; } break;
                }
                // For XML content the text is parsed, and a declaration naming sCoding as its
                // encoding is inserted before the root element, so the declared encoding matches
                // the bytes written below. InnerXml then serialises the document back to a string.
                // Content that is not well-formed makes LoadXml throw, and the method returns
                // false without writing.
                if (sEDIFormat.Equals("XML"))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With XmlResolver set to null the parser does not fetch external resources
                    // such as a referenced DTD.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(sCnt);
                    XmlDeclaration xmldecl;
                    xmldecl = xmlDoc.CreateXmlDeclaration("1.0", sCoding, null);
                    XmlElement root = xmlDoc.DocumentElement;
                    xmlDoc.InsertBefore(xmldecl, root);
                    sCnt = xmlDoc.InnerXml.ToString();
                    // The full serialised content is written to the log at INFO level.
                    ECLogger.logActivities("INFO", "util.saveFile", "ECLogger.Activities.Info.util54", new String[] { sCnt });
                }
                // The writer overwrites any existing file because append is false, and it encodes
                // with enc. With Encoding.UTF8 or Encoding.Unicode it also writes a byte order
                // mark first.
                using (StreamWriter sw = new StreamWriter(fileName, false, enc))
                {
                    sw.Write(sCnt);
                }
                result = true;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.saveFile", "ECLogger.Activities.Error.util55", new String[] { fileName });
                    ECLogger.logActivities("DEBUG", "util.saveFile", "ECLogger.Activities.Debug.util47", new String[] { e.Message, e.StackTrace });
                }
            }
            return result;

        }

        /// <summary>
        /// Reads a file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Content of the file.</returns>
        public static String readFile(String fileName)
        {
            FileStream fs;
            StreamReader sr;
            String fileContent = null;
            try
            {
                // FileShare.Read lets others keep reading the file while it is open here. The
                // StreamReader decodes as UTF-8 by default and honours a byte order mark.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs);
                // A read failure and a close failure are logged under separate keys and both
                // return null, as does a failure to open, which the outer handler catches.
                try
                {
                    fileContent = sr.ReadToEnd();
                }
                catch (Exception e)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.readFile", "ECLogger.Activities.Error.util59", new String[] { fileName, e.Message });
                        ECLogger.logActivities("DEBUG", "util.readFile", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return null;
                }
                try
                {
                    sr.Close();
                }
                catch (Exception e)
                {
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logActivities("ERROR", "util.readFile", "ECLogger.Activities.Error.util61", new String[] { fileName, e.Message });
                        ECLogger.logActivities("DEBUG", "util.readFile", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                    }
                    return null;
                }
                return fileContent;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.readFile", "ECLogger.Activities.Error.util63", new String[] { e.Message });
                }
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.readFile", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                }
                return null;
            }


            finally
            {
                // Clearing the locals does not change the return value, which was already
                // evaluated.
                sr = null;
                fs = null;
                fileContent = null;
            }
        }
        /// <summary>
        /// Reads a file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Content of the file.</returns>
        public static String readFile(String fileName, String sCoding)
        {
            String fileContent = null;
            Encoding enc = null;
            byte[] sourceByte = null;

            // Because the encoding table matches the five-argument saveFile, a file written under
            // a given name is read back with the same Encoding; an unknown name falls back to
            // UTF-8.
            switch (sCoding)
            {
                case "ascii": enc = Encoding.ASCII; break;
                case "UTF-8": enc = Encoding.UTF8; break;
                case "Unicode": enc = Encoding.Unicode; break;
                case "Windows-1250": enc = Encoding.GetEncoding(1250); break;
                case "Windows-1252": enc = Encoding.GetEncoding(1252); break;
                case "Windows-1254": enc = Encoding.GetEncoding(1254); break;
                case "Windows-1257": enc = Encoding.GetEncoding(1257); break;
                case "Windows-1251": enc = Encoding.GetEncoding(1251); break;
                case "ISO-8859-2": enc = Encoding.GetEncoding("ISO-8859-2"); break;
                case "ISO-8859-1": enc = Encoding.GetEncoding("ISO-8859-1"); break;
                case "ISO-8859-4": enc = Encoding.GetEncoding("ISO-8859-4"); break;
                case "ISO-8859-5": enc = Encoding.GetEncoding("ISO-8859-5"); break;
                case "ISO-8859-9": enc = Encoding.GetEncoding("ISO-8859-9"); break;
                case "IBM852": enc = Encoding.GetEncoding("IBM852"); break;
                default: { enc = Encoding.UTF8; } break;
            }
            try
            {
                // For any name other than "UTF-8", the decoded text is encoded again with enc,
                // converted to UTF-8 bytes by Encoding.Convert and decoded from those bytes, so
                // the returned string is rebuilt from its UTF-8 form. A null sCoding reaches
                // Equals, and the resulting exception makes the method return null.
                using (StreamReader sr = new StreamReader(fileName, enc))
                {
                    fileContent = sr.ReadToEnd();
                    if (!sCoding.Equals("UTF-8"))
                    {
                        sourceByte = enc.GetBytes(fileContent);
                        byte[] destBytes = Encoding.Convert(enc, Encoding.UTF8, sourceByte, 0, sourceByte.Length);

                        // The char buffer is sized with GetCharCount so that GetChars fills it
                        // exactly.
                        Char[] UTFChars = new Char[Encoding.UTF8.GetCharCount(destBytes, 0, destBytes.Length)];
                        Encoding.UTF8.GetChars(destBytes, 0, destBytes.Length, UTFChars, 0);
                        fileContent = new String(UTFChars);
                    }
                }
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.readFile", "ECLogger.Activities.Error.util63", new String[] { e.Message });
                }
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.readFile", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                }
                fileContent = null;
            }
            return fileContent;
        }

        public static String readFile(String fileName, String sCoding, String EDIFormat, int endlines)
        {
            // Reads like the two-argument overload, then strips an XML declaration and adjusts
            // line endings with the same modes as saveFile, so it reverses what the five-argument
            // saveFile adds.
            String fileContent = null;
            Encoding enc = null;
            byte[] sourceByte = null;

            switch (sCoding)
            {
                case "ascii": enc = Encoding.ASCII; break;
                case "UTF-8": enc = Encoding.UTF8; break;
                case "Unicode": enc = Encoding.Unicode; break;
                case "Windows-1250": enc = Encoding.GetEncoding(1250); break;
                case "Windows-1252": enc = Encoding.GetEncoding(1252); break;
                case "Windows-1254": enc = Encoding.GetEncoding(1254); break;
                case "Windows-1257": enc = Encoding.GetEncoding(1257); break;
                case "Windows-1251": enc = Encoding.GetEncoding(1251); break;
                case "ISO-8859-2": enc = Encoding.GetEncoding("ISO-8859-2"); break;
                case "ISO-8859-1": enc = Encoding.GetEncoding("ISO-8859-1"); break;
                case "ISO-8859-4": enc = Encoding.GetEncoding("ISO-8859-4"); break;
                case "ISO-8859-5": enc = Encoding.GetEncoding("ISO-8859-5"); break;
                case "ISO-8859-9": enc = Encoding.GetEncoding("ISO-8859-9"); break;
                case "IBM852": enc = Encoding.GetEncoding("IBM852"); break;
                default: { enc = Encoding.UTF8; } break;
            }
            try
            {
                using (StreamReader sr = new StreamReader(fileName, enc))
                {
                    fileContent = sr.ReadToEnd();
                    if (!sCoding.Equals("UTF-8"))
                    {
                        sourceByte = enc.GetBytes(fileContent);
                        byte[] destBytes = Encoding.Convert(enc, Encoding.UTF8, sourceByte, 0, sourceByte.Length);

                        Char[] UTFChars = new Char[Encoding.UTF8.GetCharCount(destBytes, 0, destBytes.Length)];
                        Encoding.UTF8.GetChars(destBytes, 0, destBytes.Length, UTFChars, 0);
                        fileContent = new String(UTFChars);
                    }
                }
                // For XML input, a leading declaration is removed and the document is
                // re-serialised with OuterXml. Text with no declaration is returned as read. Text
                // that does not parse is also returned as read, because its parse error is caught
                // here and never reaches the outer handler.
                if (EDIFormat.Equals("XML"))
                {
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(fileContent);
                        // FirstChild is the declaration only when the document begins with one.
                        if (xmlDoc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                        {
                            xmlDoc.RemoveChild(xmlDoc.FirstChild);
                            fileContent = xmlDoc.OuterXml;
                        }
                    }
                    catch (Exception) { Console.WriteLine(""); }

                }
            }
            catch (Exception e)
            {
                // Any failure in opening, decoding or comparing EDIFormat, including a null
                // EDIFormat, is logged and leaves fileContent null.
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("ERROR", "util.readFile", "ECLogger.Activities.Error.util63", new String[] { e.Message });
                }
                lock (typeof(ECLogger))
                {
                    ECLogger.logActivities("DEBUG", "util.readFile", "ECLogger.Activities.Debug.util6", new String[] { e.StackTrace });
                }
                fileContent = null;
            }
            // Line endings are adjusted last, after any XML re-serialisation: 1 gives CRLF
            // throughout and 2 gives LF only. A failed read leaves fileContent null, and this step
            // is skipped.
            if (fileContent != null)
            {
                if ((endlines == 1))
                {
                    fileContent = fileContent.Replace("\r\n", "\n");
                    fileContent = fileContent.Replace("\n", "\r\n");
                }
                if ((endlines == 2))
                    fileContent = fileContent.Replace("\r\n", "\n");
            }
            return fileContent;
        }

        /// <summary>
        /// Romoves path form the name.
        /// </summary>
        /// <param name="fileName">File path and name.</param>
        /// <param name="path">Path.</param>
        /// <returns>Name of file.</returns>
        public static String removePath(String fileName, String path)
        {
            // A null or empty value for either argument returns null.
            if (fileName == null || fileName.Length == 0)
                return null;

            if (path == null || path.Length == 0)
                return null;

            // Only the length of path is used; its characters are not compared with fileName. One
            // extra character is skipped when path lacks a trailing backslash, to step over the
            // separator. With path "C:\in" (5 characters) and fileName "C:\in\a.xml" (11), i is 6
            // and the result is the last 5 characters, "a.xml".
            int i = path.Length;
            if (path[path.Length - 1] != '\\')
            {
                i = i + 1;
            }
            int len = fileName.Length;
            // A fileName no longer than the computed prefix has no name part left, so null is
            // returned.
            if (len <= i)
                return null;

            len = len - i;
            return fileName.Substring(i, len);
        }
        /// <summary>
        /// Sorts by one column; -1 marks the unused secondary key.
        /// </summary>
        public static String[,] sortTables(String[,] inTable, int s1)
        {
            return sortTables(inTable, s1, -1);
        }
        public static String[,] sortTables(String[,] inTable, int s1, int s2)
        {
            return sortTables(inTable, s1, s2, -1);
        }
        /// <summary>
        /// Sorts rows by up to three columns, with s1 as the primary key, s2 the secondary and s3
        /// the tertiary, and -1 for an unused key. It sorts by the least significant key first and
        /// the primary key last. Because sort is a stable merge sort, rows equal in s1 keep the
        /// order produced by s2, and so on. Each pass copies rows into a new array in the order of
        /// the index permutation.
        /// </summary>
        public static String[,] sortTables(String[,] inTable, int s1, int s2, int s3)
        {
            int[] order = null;
            String[,] t1 = null, t2 = null, outTable = null;
            try
            {
                // A null or empty table, or a missing primary key, returns null. So does any
                // exception, such as a column index outside the table.
                if (inTable == null || inTable.Length == 0)
                    return null;
                if (s1 == -1)
                    return null;
                if (s3 != -1)
                {
                    // sort returns row indexes in sorted order without changing inTable. Row j of
                    // the copy receives input row order[j], so with order [1,0,2] the second input
                    // row becomes the first.
                    order = sort(0, inTable.GetLength(0), ref inTable, s3);
                    t2 = new String[inTable.GetLength(0), inTable.GetLength(1)];
                    for (int j = 0; j < inTable.GetLength(0); j++)
                    {
                        for (int k = 0; k < inTable.GetLength(1); k++)
                            t2[j, k] = inTable[order[j], k];
                    }
                }
                else t2 = inTable;
                if (s2 != -1)
                {
                    order = sort(0, t2.GetLength(0), ref t2, s2);
                    t1 = new String[t2.GetLength(0), t2.GetLength(1)];
                    for (int j = 0; j < t2.GetLength(0); j++)
                    {
                        for (int k = 0; k < t2.GetLength(1); k++)
                            t1[j, k] = t2[order[j], k];
                    }
                }
                else t1 = t2;
                // The primary sort runs last, over the table already ordered by the lesser keys.
                order = sort(0, t1.GetLength(0), ref t1, s1);
                outTable = new String[t1.GetLength(0), t1.GetLength(1)];
                for (int j = 0; j < t1.GetLength(0); j++)
                {
                    for (int k = 0; k < t1.GetLength(1); k++)
                        outTable[j, k] = t1[order[j], k];
                }
                return outTable;
            }
            catch (Exception) { return null; }
            finally
            {
                order = null;
                outTable = null;
                t1 = null;
                t2 = null;
            }
        }
        /// <summary>
        /// Merge sort over the half-open row range [first, last) that returns a permutation of row
        /// indexes instead of moving rows. Column s is compared case-insensitively in the current
        /// culture, and a tie takes the earlier row, which keeps the sort stable. For keys "b",
        /// "a", "c", the range splits at 1: the left half gives [0], the right gives [1,2], and the
        /// merge yields [1,0,2].
        /// </summary>
        public static int[] sort(int first, int last, ref String[,] inTable, int s)
        {
            int[] outTable = new int[last - first];
            int[] t1 = null;
            int[] t2 = null;
            try
            {
                // Ranges of one or two rows are solved directly; longer ones split at the midpoint
                // and are merged.
                if (last - first == 1)
                    outTable[0] = first;
                else
                    if (last - first == 2)
                    if (String.Compare(inTable[first, s], inTable[last - 1, s], true, CultureInfo.CurrentCulture) <= 0)
                    {
                        outTable[0] = first;
                        outTable[1] = first + 1;
                    }
                    else
                    {
                        outTable[0] = first + 1;
                        outTable[1] = first;
                    }
                else
                {
                    int pivot = (last + first) / 2;
                    t1 = sort(first, pivot, ref inTable, s);
                    t2 = sort(pivot, last, ref inTable, s);
                    // s1 and s2 are the position in and length of t1, and s3 and s4 the same for
                    // t2. Once one side is used up the rest comes from the other; otherwise the
                    // smaller key is taken, the left one on ties.
                    int s1 = 0;
                    int s2 = t1.Length;
                    int s3 = 0;
                    int s4 = t2.Length;
                    for (int j = 0; j < last - first; j++)
                        if (s1 == s2)
                            outTable[j] = t2[s3++];
                        else
                            if (s3 == s4)
                            outTable[j] = t1[s1++];
                        else
                                if (String.Compare(inTable[t1[s1], s], inTable[t2[s3], s], true, CultureInfo.CurrentCulture) <= 0)
                            outTable[j] = t1[s1++];
                        else
                            outTable[j] = t2[s3++];
                }
                return outTable;
            }
            catch (Exception) { return null; }
            finally
            {
                // Clearing the locals does not affect the array already chosen as the return
                // value; any exception inside the method makes it return null.
                outTable = null;
                t1 = null;
                t2 = null;
            }
        }
        /// <summary>
        /// Returns last file name in directory.
        /// </summary>
        /// <param name="path">Directory.</param>
        /// <param name="filePrefix">File name prefix.</param>
        public static String getLastFileName(String path, String filePrefix)
        {
            String result = null;
            FileInfo fi = null;
            String[] fileNames = null;
            // Returns null for a null or empty path, an empty directory, no file matching
            // filePrefix, or any exception. A null filePrefix accepts every file.
            if (path == null || path.Length == 0)
                return null;
            try
            {
                // Directory.GetFiles lists only the files directly in path, not those in
                // subfolders.
                fileNames = Directory.GetFiles(path);
                int size = fileNames.Length;
                if (size == 0)
                {
                    return null;
                }
                result = null;
                for (int i = 0; i < size; i++)
                {
                    // FileInfo supplies the bare name for the prefix test and the full path that
                    // is compared and returned.
                    fi = new FileInfo(fileNames[i]);
                    if (filePrefix != null && !fi.Name.StartsWith(filePrefix))
                        continue;
                    // Compares the current best full path against the full path of the candidate
                    // file, so "last" means the greatest path in case-insensitive culture order
                    // (the newest where the names carry their date).
                    if (result == null || String.Compare(result, fi.FullName, true, CultureInfo.CurrentCulture) < 0)
                        result = fi.FullName;
                }
                return result;
            }
            catch (Exception) { return null; }
            finally
            {
                result = null;
                fi = null;
                fileNames = null;
            }
        }
        /// <summary>
        /// Converts text with Polish chars into ASCII text.
        /// </summary>
        /// <param name="text">String with polish chars.</param>
        /// <returns>ASCII text.</returns>
        public static String removePolishLetters(String text)
        {
            // A null or empty input returns an empty string.
            if (text == null || text.Length == 0)
                return "";
            String result = "";
            try
            {
                for (int i = 0; i < text.Length; i++)
                {
                    // Characters below 128 pass through unchanged, except the space, which becomes
                    // an underscore; "a b" gives "a_b".
                    if (text[i] < 128)
                    {
                        if (text[i] == ' ')
                            result += '_';
                        else
                            result += text[i];
                        continue;
                    }
                    // Each listed code point is replaced by the plain letter given beside it,
                    // keeping upper and lower case apart. Any other non-ASCII character becomes an
                    // underscore, so the result holds only ASCII.
                    switch (text[i])
                    {
                        case (char)261: result = result + 'a'; break;
                        case (char)281: result = result + 'e'; break;
                        case (char)263: result = result + 'c'; break;
                        case (char)324: result = result + 'n'; break;
                        case (char)322: result = result + 'l'; break;
                        case (char)243: result = result + 'o'; break;
                        case (char)347: result = result + 's'; break;
                        case (char)380: result = result + 'z'; break;
                        case (char)378: result = result + 'z'; break;
                        case (char)260: result = result + 'A'; break;
                        case (char)280: result = result + 'E'; break;
                        case (char)262: result = result + 'C'; break;
                        case (char)323: result = result + 'N'; break;
                        case (char)321: result = result + 'L'; break;
                        case (char)211: result = result + 'O'; break;
                        case (char)346: result = result + 'S'; break;
                        case (char)379: result = result + 'Z'; break;
                        case (char)377: result = result + 'Z'; break;
                        default: result = result + '_'; break;
                    }
                }
                return result;
            }
            catch (Exception) { return ""; }
            finally
            {
                result = null;
            }
        }
        /// <summary>
        /// Checks if forbidden characters are in the string.
        /// </summary>
        /// <param name="text">String</param>
        /// <returns>String without forbidden characters.</returns>
        private const String forbiddenChars = "\\/\"?*<>:|";
        /// <summary>
        /// Replaces every character found in forbiddenChars, the characters Windows does not accept
        /// in file names, with a hyphen and keeps the rest; "a/b:c" becomes "a-b-c". A null or
        /// empty input returns an empty string.
        /// </summary>
        public static String removeForeignLetters(String text)
        {
            if (text == null || text.Length == 0)
                return "";
            String result = "";
            try
            {
                for (int i = 0; i < text.Length; i++)
                    if (forbiddenChars.IndexOf(text[i]) != -1)
                        result += "-";
                    else
                        result += text[i];
                return result;
            }
            catch (Exception) { return ""; }
            finally
            {
                result = null;
            }
        }
        /// <summary>
        /// Lists files in a directory.
        /// </summary>
        /// <param name="path">Directory to list.</param>
        /// <param name="filePrefix">Filter files.</param>
        /// <returns>File names, sizes and times, sorted by name.</returns>
        public static String[,] getDirListing(String path, String filePrefix)
        {
            // A null or empty path, or an empty directory, returns null.
            if (path == null || path.Length == 0)
                return null;
            try
            {
                String[] fileNames = Directory.GetFiles(path);
                int size = fileNames.Length;
                if (size == 0)
                {
                    return null;
                }
                // The buffer has a row for every file, and index counts the matching ones. Six
                // columns are allocated but only four are filled: name, size in bytes, creation
                // time and last write time, with the times in the current culture's default
                // format.
                String[,] tempStr = new String[size, 6];
                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    FileInfo fi = new FileInfo(fileNames[i]);
                    if (filePrefix != null && !fi.Name.StartsWith(filePrefix))
                        continue;
                    tempStr[index, 0] = fi.Name;
                    tempStr[index, 1] = fi.Length.ToString();
                    tempStr[index, 2] = fi.CreationTime.ToString();
                    tempStr[index, 3] = fi.LastWriteTime.ToString();
                    index++;
                }
                // Copies only the matching rows into a table of the exact size, then sorts them by
                // name, case-insensitively, through sortTables. When no file matched, the table
                // has no rows and sortTables returns null, so this method does too.
                String[,] result = new String[index, 6];
                for (int i = 0; i < index; i++)
                {
                    for (int j = 0; j < 4; j++)
                        result[i, j] = tempStr[i, j];
                }
                result = sortTables(result, 0);
                return result;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                // A ThreadAbortException is logged only at DEBUG through logClient. Any other
                // failure is logged as a WARNING with the path plus a DEBUG entry.
                lock (typeof(ECLogger))
                {
                    ECLogger.logClient("DEBUG", "DataForm.getDirListing", "ECLogger.Client.log.util1", new String[] { e.Message });
                }
                return null;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logClient("WARNING", "DataForm.getDirListing", "ECLogger.Client.log.util2", new String[] { path });
                    ECLogger.logClient("DEBUG", "DataForm.getDirListing", "ECLogger.Client.log.util3", new String[] { e.Message, e.StackTrace });
                }
                return null;
            }
        }
        /// <summary>
        /// Checks if config params are all correct.
        /// </summary>
        /// <param name="logError">String with error info.</param>
        public static bool checkConfigParams(ref String logError, CustomResourcesLib rm, CultureInfo ci)
        {
            // Collects every failed check into one message instead of stopping at the first: each
            // failure appends a resource text line and clears result. logError is both input and
            // output; a non-null value on entry counts as a failure, and it is overwritten with
            // the collected message only when some check failed.
            String errorMsg = "";
            bool result = true;
            errorMsg = rm.GetString("util.checkConfigParams.start", ci) + "\n\n";
            if (logError != null)
            {
                errorMsg += rm.GetString("util.checkConfigParams.log", ci) + "\n";
                result = false;
            }
            if (!SharedData.authorization_EDIWebServiceURL.Trim().ToLower().StartsWith("https://") || !SharedData.authorization_EDIWebServiceURL.Trim().ToLower().EndsWith(".asmx"))
            {
                errorMsg += rm.GetString("util.checkConfigParams.websw", ci) + "\n";
                result = false;
            }
            // Port numbers below 1024 are rejected; no upper bound is checked here.
            if (SharedData.tcp_portNumber < 1024)
            {
                errorMsg += rm.GetString("util.checkConfigParams.port", ci) + "\n";
                result = false;
            }
            if (SharedData.listOfRelIDs != null && SharedData.relations != null)
            {
                // sprawdza poprawnosc parametrów dla kazdej relacji/adaptera
                for (int i = 0, size = SharedData.listOfRelIDs.Length; i < size; i++)
                {
                    bool ValidDir;
                    try
                    {
                        // Only relations whose "<id>_is_active" entry equals "true" are checked,
                        // and every other relation counts as valid. The relation's folder comes
                        // from the entry keyed by the id itself.
                        if (SharedData.relations[SharedData.listOfRelIDs[i] + "_is_active"] != null && ((String)SharedData.relations[SharedData.listOfRelIDs[i] + "_is_active"]).Equals("true"))
                        {
                            // An existing folder is accepted without a write test. A missing one
                            // must be creatable, and a small test file named TeSt plus the tick
                            // count must be writable and deletable there; any exception marks the
                            // relation invalid.
                            if (!Directory.Exists((String)SharedData.relations[SharedData.listOfRelIDs[i]]))
                            {
                                try
                                {
                                    string Test = "" + System.Environment.TickCount;
                                    Directory.CreateDirectory((String)SharedData.relations[SharedData.listOfRelIDs[i]]);
                                    var myFile = File.Open((String)SharedData.relations[SharedData.listOfRelIDs[i]] + "\\TeSt" + Test + ".txt", FileMode.Create);
                                    byte[] ByteArraytoWrite = { 100, 100, 100, 100, };
                                    myFile.Write(ByteArraytoWrite, 0, 4);
                                    myFile.Flush();
                                    myFile.Close();
                                    FileInfo ss = new FileInfo((String)SharedData.relations[SharedData.listOfRelIDs[i]] + "\\TeSt" + Test + ".txt");
                                    ss.Delete();
                                    ValidDir = true;
                                }
                                catch (Exception)
                                {
                                    ValidDir = false;
                                }
                            }
                            else
                                ValidDir = true;
                        }
                        else
                            ValidDir = true;
                    }
                    catch (Exception)
                    {
                        ValidDir = false;
                    }
                    if (!ValidDir)
                    {
                        // The resource text for an invalid relation carries a $param0$
                        // placeholder, which is replaced with the relation id.
                        errorMsg += rm.GetString("util.checkConfigParams.rel", ci).Replace("$param0$", SharedData.listOfRelIDs[i]) + "\n";
                        result = false;
                    }
                }
            }
            if (!result)
                logError = errorMsg;
            return result;
        }

        public static bool checkErrorLogFile()
        {
            try
            {
                // Creates the error log folder if needed, then writes a test file named with the
                // tick count and deletes it. Any exception along the way gives false.
                string Test = "" + System.Environment.TickCount;
                Directory.CreateDirectory(ECLogger.logger_errorsPath);
                var myFile = File.Open(ECLogger.logger_errorsPath + "\\TeSt" + Test + ".txt", FileMode.Create);
                byte[] ByteArraytoWrite = { 100, 100, 100, 100, };
                myFile.Write(ByteArraytoWrite, 0, 4);
                myFile.Flush();
                myFile.Close();
                FileInfo ss = new FileInfo(ECLogger.logger_errorsPath + "\\TeSt" + Test + ".txt");
                ss.Delete();
            }
            catch (Exception)
            {                
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks whether the prefix of new Id string is valid or not(whether contains only characters- a to z or A to Z or digits 1 to 9 or underscore).
        /// </summary>
        /// <param name="str">Prefix string.</param>
        /// <returns>Returns true if new Id prefix is valid else false.</returns>
        public static bool checkPrefix(string str)
        {
            // Accepts only ASCII letters, the digits 0 to 9 and underscore, and the first other
            // character returns false. An empty string has nothing to reject and returns true; a
            // null string makes the Length access throw.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] <= 'z' && str[i] >= 'a' || str[i] >= '0' && str[i] <= '9' || str[i] <= 'Z' && str[i] >= 'A' || str[i] == '_')
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 36 symbols in digit order. GetNextID uses them as the digits of a base-36 counter, and
        /// generateFilename uses them as replacement first characters.
        /// </summary>
        private static String table = "0123456789abcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// Gets the next Id string needed to create a directory name.
        /// </summary>
       /// <param name="p_svalue">Current Id string.</param>
       /// <returns>Returns the next Id string.</returns>
       public static String GetNextID(String p_svalue)
        {
            // make sure the length is 4
            if (p_svalue.Length < 4)
                p_svalue = "0000" + p_svalue;
            // After padding, any string longer than four characters is cut to its last four. For
            // example, "7" becomes "00007" and then "0007".
            if (p_svalue.Length > 4)
                p_svalue = p_svalue.Substring(p_svalue.Length - 4, 4);
            // if not valid chars, start over 
            for (int i = 3; i >= 0; i--)
            {
                // Characters outside table, including upper-case letters, are replaced by '0', so
                // "00A1" is treated as "0001".
                int index = table.IndexOf(p_svalue[i]);
                if (index == -1)
                {
                    char[] ch = p_svalue.ToCharArray();
                    ch[i] = table[0];
                    p_svalue = new String(ch);
                }
            }
            // add 1 to the value 
            bool Finish = true;
            // Adds one starting at the rightmost position. A 'z' rolls over to '0' and the carry
            // moves left, and the first position that is not 'z' is incremented, which ends the
            // loop. So "00az" becomes "00b0", and "zzzz" wraps to "0000".
            for (int i = 3; i >= 0 && Finish != false; i--)
            {
                int Index = table.IndexOf(p_svalue[i]);
                if (Index == -1)
                    Index = 0;
                if (table.Length == Index + 1)
                {
                    char[] Ch = p_svalue.ToCharArray();
                    Ch[i] = table[0];
                    p_svalue = new String(Ch);
                }
                else
                {
                    char[] Ch = p_svalue.ToCharArray();
                    Ch[i] = table[Index + 1];
                    p_svalue = new String(Ch);
                    Finish = false;
                }
            }
            return p_svalue;
        }

       /// <summary>
       /// Generates a special file name.
       /// </summary>
       /// <param name="path">Path.</param>
       /// <param name="name">Filename.</param>
       /// <returns>Returns file name.</returns>
        public static String generateFilename(String path, String name)
        {
            int CharIndex = 0;
             // While path\name exists, the first character of name is replaced by table[0],
             // table[1] and so on, for at most 36 variants. For "x1.xml" it tries "01.xml", then
             // "11.xml". Only the name is returned, without path; if every variant exists, the
             // last one tried is returned.
             while (File.Exists(path + "\\" + name) && CharIndex < table.Length)
            {
                name = name.Substring(1, name.Length - 1);
                name = table[CharIndex] + name;
                CharIndex++;
            }
            return name;

        }
    }
}
