/*
 * Collects the configuration form's controls into two Hashtables, one of general settings and one
 * of per-relation definitions, and hands both to ec.setParams. Before that, it moves the base and
 * relation folders on disk when their paths changed. When a restart is needed in state 0, it stops
 * the server application or the client, moves the log folders, and starts the application or
 * client again, all under the SharedData.monitor lock. The relocation helpers use mkdir and cp to
 * copy files into the new location and remove old data only after every copy succeeded. The mkdir
 * and rmdir helpers log through ECLogger under lock(typeof(ECLogger)) and report failures in
 * message boxes, returning false instead of throwing.
 */
using System;
using System.Collections;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using TalbeNix;
using System.IO;
using System.Diagnostics;

namespace FenriRen
{
    public partial class ConfigurationForm : Form
    {
        /// <summary>
        /// Reads the form's fields: state, needRestart, the restart_* flags, relationsList and
        /// SharedData. It then writes files on disk and the settings, shows message boxes, and may
        /// restart the running application or client. The steps run in this order: build the
        /// tables, move folders, save, restart, then refresh.
        /// </summary>
        private void saveParams()
        {
            // General settings, keyed by flat strings such as "authorization_loginID" or
            // "ECLogger.maxLogLength".
            Hashtable parameters = new Hashtable();            

            parameters["relations_basePath"] = textBoxBasePath.Text;

            // Per-relation settings. A row whose fifth column reads "ABC" yields "id0"="ABC",
            // "ABC"=folder, "ABC_is_blocked", "ABC_Endline" and "ABC_encoding". Two rows with the
            // same fifth-column text overwrite each other's keyed entries but keep separate "idN"
            // entries.
            Hashtable paradef = new Hashtable();
            for (int i = 0; i < listViewRelations.Items.Count; i++)
            {
                ListViewItem li = this.listViewRelations.Items[i];
                // The "idN" keys record row order, so a reader can walk id0, id1, … and look up
                // each relation's other keys by its name.
                paradef["id" + i] = li.SubItems[4].Text;
                paradef[li.SubItems[4].Text] = li.SubItems[1].Text;
                // The fourth column is cast to CustItem, so every row must carry that subitem type
                // there or the cast throws InvalidCastException.
                if (((CustItem)li.SubItems[3]).getFlag()) paradef[li.SubItems[4].Text + "_is_blocked"] =true;
                else paradef[li.SubItems[4].Text + "_is_blocked"] = false;
                // The sixth column must be an EndlineItem. Its flag is stored exactly as getFlag
                // returns it, with no conversion to bool.
                paradef[li.SubItems[4].Text + "_Endline"] = ((EndlineItem)li.SubItems[5]).getFlag();
                paradef[li.SubItems[4].Text + "_encoding"] = li.SubItems[2].Text;
                
            }

            // Only state 1 sets the repair flag; any other state value stores false.
            if (state == 1) parameters["authorization_state_ErrorCOnfig_repair"] = true;
            else parameters["authorization_state_ErrorCOnfig_repair"] = false;
            parameters["authorization_EDIWebServiceURL"] = textBoxEDIWebServiceURL.Text;
            parameters["authorization_loginID"] = textBoxAuthID.Text;
            parameters["authorization_pass"] = textBoxAuthPass.Text;
            if (checkBoxAuthRemember.Checked == true) parameters["authorization_save"] = true;
            else parameters["authorization_save"] = false;
            // The proxy server, user and password keys are written only when the proxy box is
            // checked; otherwise they are absent from the table, not empty.
            if (checkBoxProxy.Checked == true)
            {
                parameters["authorization_proxy_enabled"] = true;
                parameters["authorization_proxy_server"] = textBoxProxyServer.Text;
                parameters["authorization_proxy_user"] = textBoxProxyUser.Text;
                parameters["authorization_proxy_pass"] = textBoxProxyPass.Text;
            }
            else parameters["authorization_proxy_enabled"] = false;
            // Automatic running takes its hours and minutes from either the interval controls or
            // the daily controls, depending on which radio button is set.
            if (radioButtonRunAuto.Checked == true)
            {
                parameters["scheduler_active"] = true;
                if (radioButtonInterval.Checked == true)
                {
                    parameters["scheduler_runningMode"] = "interval";
                    parameters["scheduler_runningTimeH"] = numericUpDownIntervalH.Value;
                    parameters["scheduler_runningTimeM"] = numericUpDownIntervalM.Value;
                }
                else
                {
                    parameters["scheduler_runningMode"] = "daily";
                    parameters["scheduler_runningTimeH"] = numericUpDownDailyH.Value;
                    parameters["scheduler_runningTimeM"] = numericUpDownDailyM.Value;
                }
            }
            else parameters["scheduler_active"] = false;
            // This check runs after the automatic block and overrides it. With RBTimer checked and
            // the run-auto button not checked, the scheduler is still stored as active, in "timer"
            // mode, with the interval controls' hours and minutes.
            if (RBTimer.Checked == true)
            {
                parameters["scheduler_runningMode"] = "timer";
                parameters["scheduler_runningTimeH"] = numericUpDownIntervalH.Value;
                parameters["scheduler_runningTimeM"] = numericUpDownIntervalM.Value;
                parameters["scheduler_active"] = true;
            }

            // Each advanced timer value starts at 0. Any exception while reading or casting the
            // decimal, such as an overflow on the cast to int, leaves it at 0 instead of aborting
            // the save.
            int _advHourFrom = 0;
            try  {_advHourFrom = (int)advHourFrom.Value; }
            catch {}
            int _advHourTo = 0;
            try { _advHourTo = (int)advHourTo.Value; }  
            catch { }
            int _advHours = 0;
            try { _advHours = (int)advHours.Value; }  
            catch { }

            int _advMinutes1 = 0;
            try  { _advMinutes1 = (int)advMinutes1.Value; }  
            catch { }
            int _advMinutes2 = 0;
            try { _advMinutes2 = (int)advMinutes2.Value; }  
            catch { }
            int _advMinutes3 = 0;
            try { _advMinutes3 = (int)advMinutes3.Value; }  
            catch { }
            int _advMinutes4 = 0;
            try { _advMinutes4 = (int)advMinutes4.Value; }  
            catch { }
            int _advMinutes5 = 0;
            try { _advMinutes5 = (int)advMinutes5.Value; }  
            catch { }
            int _advMinutes6 = 0;
            try { _advMinutes6 = (int)advMinutes6.Value; }  
            catch { }

            // The arguments go in this order: hour from, hour to, hours, then the six minute
            // checkboxes, then the six minute values. The checkbox and value with the same number
            // belong together.
            TimerConfig TC = new TimerConfig(_advHourFrom, _advHourTo, _advHours, advMinutesC1.Checked, advMinutesC2.Checked, advMinutesC3.Checked, advMinutesC4.Checked, advMinutesC5.Checked, advMinutesC6.Checked,
                                                                                 _advMinutes1, _advMinutes2, _advMinutes3, _advMinutes4, _advMinutes5, _advMinutes6);

            // The TimerConfig object is stored in the table itself, not broken into keys, and it
            // is written whatever scheduler mode was chosen.
            parameters["scheduler_Timer_config"] = TC;

            if (checkBoxLogsBuffering.Checked== true) parameters["ECLogger.logsBuffering"] = true;
            else parameters["ECLogger.logsBuffering"] = false;
            parameters["ECLogger.maxLogLength"] = numericUpDownMaxLogLength.Value;
            parameters["ECLogger.maxLogLife"] = numericUpDownMaxLogLife.Value;
            parameters["ECLogger.logger_activityPath"] = textBoxActivitiesPath.Text;
            parameters["ECLogger.logger_activityFilePrefix"] = textBoxActivitiesFilePrefix.Text;
            // Each logging level is the selected combo item itself. If a combo box has no
            // selection, SelectedIndex is -1 and the Items indexer throws
            // ArgumentOutOfRangeException.
            parameters["ECLogger.logger_activityLevel"] = comboBoxActivitiesLevel.Items[comboBoxActivitiesLevel.SelectedIndex];
            parameters["ECLogger.logger_errorsPath"] = textBoxErrorsPath.Text;
            parameters["ECLogger.logger_errorsFilePrefix"] = textBoxErrorsFilePrefix.Text;
            parameters["ECLogger.logger_errorsLevel"] = comboBoxErrorsLevel.Items[comboBoxErrorsLevel.SelectedIndex];
            parameters["ECLogger.logger_clientPath"] = textBoxClientPath.Text;
            parameters["ECLogger.logger_clientFilePrefix"] = textBoxClientFilePrefix.Text;
            parameters["ECLogger.logger_clientLevel"] = comboBoxClientLevel.Items[comboBoxClientLevel.SelectedIndex];
            // NumericUpDown.Value is a decimal, so these entries are stored as decimal, whereas
            // DeleteStatsAfter is stored as an int.
            parameters["statusesCount"] = numericUpDownStatusesCount.Value;
            parameters["maxStatusesAge"] = numericUpDownStatusesAge.Value;
            parameters["documentsDeleteAge"] = numericUpDownDeleteAge.Value;
            parameters["StatusesRefresh"] = numericUpDownStatusesRefresh.Value;

            // The first checked button in the order 1 to 4 decides the format, which is stored as
            // a string; "0" is stored when none of the four is checked.
            if (radioButtonFNF1.Checked == true) parameters["fileNameFormat"] = "1";
            else if (radioButtonFNF2.Checked == true) parameters["fileNameFormat"] = "2";
            else if (radioButtonFNF3.Checked == true) parameters["fileNameFormat"] = "3";
            else if (radioButtonFNF4.Checked == true) parameters["fileNameFormat"] = "4";
            else parameters["fileNameFormat"] = "0"; 
            
            // GenerateStats is stored as the string "1" or "0", not as a bool like the other
            // switches.
            if (CBSTatuses.Checked == true) parameters["GenerateStats"] = "1";
            else parameters["GenerateStats"] = "0";


            // The control's value is truncated to int and kept within 0 to 10, so 15 is stored as
            // 10 and -3 as 0.
            int numero = (int)nudADDStatuses.Value;
            if (numero < 0) numero = 0;
            if (numero > 10) numero = 10;
            
            parameters["DeleteStatsAfter"] = numero;

            parameters["itemsVisibleCount"] = numericUpDownItemsVisibleCount.Value;
            parameters["tcp_portNumber"] = numericUpDownTCPportNumber.Value;
            // The decimal value is multiplied before storing, so 30 is saved as 30000.
            parameters["serviceTimeout"] = numericUpDownServiceTimeout.Value*1000;
            
            // Both folder moves run before the save and in every state. Their returned flags are
            // not read here; each helper reports its own failures through message boxes.
            this.moveRelBaseFolder();
            this.moveRelationsFolder();

            // With state 1 the parameters go to setParams with false, and with state 0 with true.
            // Any other state value saves nothing, but the success box below still appears.
            // The running service keeps its port until the restart below sets the new one.
            int port = SharedData.tcp_portNumber;
            if (state == 1) ec.setParams(parameters,paradef, false);
            if (state == 0) ec.setParams(parameters,paradef, true);
            SharedData.tcp_portNumber = port;
            parameters = null;
            paradef = null;

            //Kontrola czy wymagany jest restart usługi
            if (needRestart > 0 && state == 0)
            {
                // The box offers only an OK button; the restart steps run only when it returns OK.
                DialogResult res = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc1"), resourcem.GetString(this.Name + ".MessageBox1"), MessageBoxButtons.OK,MessageBoxIcon.Warning);


                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    // The whole stop, move and start sequence holds SharedData.monitor, so other
                    // code locking that monitor waits until the new port is set.
                    lock (SharedData.monitor)
                    {
                        
                        // Selects which side to stop: the application when this process is the
                        // server, otherwise the client and its ECODservice.
                        if (SharedData.am_I_server)
                        {
                            ec.stopApplication();
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "ConfigurationForm.saveParams", "ECLogger.Client.log.ConfigurationForm1", null);
                            }
                        }
                        else
                        {
                            // Any exception while stopping the client or service is swallowed. The
                            // log moves and the client start below still run.
                            try
                            {
                                ec.stopClient();
                                ec.ECODservice.Stop();
                                lock (typeof(ECLogger))
                                {
                                    ECLogger.logClient("INFO", "ConfigurationForm.saveParams", "ECLogger.Client.log.ConfigurationForm2", null);
                                }
                            }
                            catch (Exception) { }
                        }


                        // Log folders move only while the application or client is stopped. The
                        // old path and prefix are read from ECLogger's current static values, and
                        // the new path comes from the text box.
                        if (restart_logger_activityPath) this.moveLogFolder(ECLogger.logger_activityPath, textBoxActivitiesPath.Text.ToString(), ECLogger.logger_activityFilePrefix);
                        if (restart_logger_errorsPath) this.moveLogFolder(ECLogger.logger_errorsPath, textBoxErrorsPath.Text.ToString(), ECLogger.logger_errorsFilePrefix);
                        if (restart_logger_clientPath) this.moveLogFolder(ECLogger.logger_clientPath, textBoxClientPath.Text.ToString(), ECLogger.logger_clientFilePrefix);
                        
                        if (SharedData.am_I_server)
                        {
                            // The start call mirrors the stop branch chosen above, using the same
                            // am_I_server flag.
                            ec.startApplication(false); 
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "ConfigurationForm.saveParams", "ECLogger.Client.log.ConfigurationForm3", null);
                            }
                        }
                        else
                        {
                            ec.startClient(false); 
                            lock (typeof(ECLogger))
                            {
                                ECLogger.logClient("INFO", "ConfigurationForm.saveParams", "ECLogger.Client.log.ConfigurationForm4", null);
                            }
                        }

                        SharedData.tcp_portNumber =(int) numericUpDownTCPportNumber.Value;
                    }

                    // Called after the monitor lock is released, and only in the confirmed restart
                    // path.
                    this.setDefaultLocalParams();
                    
                }

            }



            // This success box appears after every call, whatever the state value and whether the
            // folder moves succeeded.
            MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc2"), resourcem.GetString(this.Name + ".MessageBox2"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The data form's relation and document lists are refreshed only in state 0.
            if (state == 0)
            {
                df.fillRelationsList();
                df.fillDocumentsList();
            }

        }


        /// <summary>
        /// Relocates the relations base folder when restart_relations_basePath is set; otherwise it
        /// returns true and touches nothing. It copies files from the archiwum, archiwum\backup,
        /// backup and temp subfolders and the root .xml files. It then deletes the old copies only
        /// if every step succeeded, so a failure leaves data in both places.
        /// </summary>
        private bool moveRelBaseFolder()
        {
            
            bool ret = true;

            if (restart_relations_basePath)
            {
                string oldDir = SharedData.relations_basePath;
                string newDir = textBoxBasePath.Text.ToString();

                // If the new base folder cannot be created, nothing is copied or deleted and the
                // result is false.
                if (mkdir(newDir))
                {
                    
                    // Only the files directly inside archiwum are copied, not subfolders;
                    // archiwum\backup is handled by the next step.
                    if (mkdir(newDir + "\\archiwum"))
                    {
                        if (Directory.Exists(oldDir + "\\archiwum") && Directory.GetFiles(oldDir + "\\archiwum") != null && Directory.GetFiles(oldDir + "\\archiwum").Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir + "\\archiwum"))
                            {
                                FileInfo f = new FileInfo(file);
                                // The first failed copy stops this loop. Files already copied stay
                                // in the new folder, and because ret is false nothing old is
                                // deleted later.
                                if (!cp(oldDir + "\\archiwum\\" + f.Name, newDir + "\\archiwum\\" + f.Name))
                                {
                                    ret = false;
                                    break;
                                }
                                f = null;
                            }
                        }


                    }
                    else ret = false;

                    // This step runs even when the archiwum step failed. The backup, temp and .xml
                    // steps below are skipped once ret is false.
                    if (mkdir(newDir + "\\archiwum\\backup"))
                    {
                        if (Directory.Exists(oldDir + "\\archiwum\\backup") && Directory.GetFiles(oldDir + "\\archiwum\\backup") != null && Directory.GetFiles(oldDir + "\\archiwum\\backup").Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir + "\\archiwum\\backup"))
                            {
                                FileInfo f = new FileInfo(file);
                                if (!cp(oldDir + "\\archiwum\\backup\\" + f.Name, newDir + "\\archiwum\\backup\\" + f.Name))
                                {
                                    ret = false;
                                    break;
                                }
                                f = null;
                            }
                        }


                    }
                    else ret = false;

                    if (ret && mkdir(newDir + "\\backup"))
                    {
                        if (Directory.Exists(oldDir + "\\backup") && Directory.GetFiles(oldDir + "\\backup") != null && Directory.GetFiles(oldDir + "\\backup").Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir + "\\backup"))
                            {
                                FileInfo f = new FileInfo(file);
                                if (!cp(oldDir + "\\backup\\" + f.Name, newDir + "\\backup\\" + f.Name))
                                {
                                    ret = false;
                                    break;
                                }
                                f = null;
                            }
                        }


                    }
                    else ret = false;

                    if (ret && mkdir(newDir + "\\temp"))
                    {
                        if (Directory.Exists(oldDir + "\\temp") && Directory.GetFiles(oldDir + "\\temp") != null && Directory.GetFiles(oldDir + "\\temp").Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir + "\\temp"))
                            {
                                FileInfo f = new FileInfo(file);
                                if (!cp(oldDir + "\\temp\\" + f.Name, newDir + "\\temp\\" + f.Name))
                                {
                                    ret = false;
                                    break;
                                }
                                f = null;
                            }
                        }


                    }
                    else ret = false;

                    // Only root files ending in ".xml" are copied. EndsWith is case-sensitive
                    // here, so a file named "A.XML" stays behind.
                    if (ret && Directory.Exists(oldDir) && Directory.GetFiles(oldDir) != null && Directory.GetFiles(oldDir).Length > 0)
                    {
                        foreach (String file in Directory.GetFiles(oldDir))
                            if (file.EndsWith(".xml"))
                            {
                                FileInfo f = new FileInfo(file);
                                if (!cp(oldDir + "\\" + f.Name, newDir + "\\" + f.Name))
                                {
                                    ret = false;
                                    break;
                                }
                                f = null;
                            }
                    }

                    if (ret) // akcja wykonana prawidlowo, w procesie przenoszenia folderów i plików Bazowych
                    {

                        // Removing archiwum recursively also removes archiwum\backup with it.
                        rmdir(oldDir + "\\archiwum", true);
                        rmdir(oldDir + "\\backup", true);
                        rmdir(oldDir + "\\temp", true);
                        // Only the old root's .xml files are removed; any other root files stay.
                        if (Directory.Exists(oldDir) && Directory.GetFiles(oldDir) != null && Directory.GetFiles(oldDir).Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir))
                                if (file.EndsWith(".xml")) rm(file);
                        }
                        // The old root is removed non-recursively and only when it is empty. For
                        // example, a leftover .txt file or an extra subfolder keeps it in place.
                        if (Directory.Exists(oldDir) && Directory.GetFiles(oldDir).Length == 0 && Directory.GetDirectories(oldDir).Length == 0)
                            rmdir(oldDir, false);
                    }

                }
                else ret = false;



                oldDir = null;
                newDir = null;
            }


            return ret;

        }

        /// <summary>
        /// Moves each relation's folder whose path in the list view differs from the path recorded
        /// in relationsList. It copies the archiwum delivery subfolders, statuses, buffer and all
        /// root files, then clears the old folder when everything succeeded.
        /// </summary>
        private bool moveRelationsFolder()
        {
            bool ret = true;

            // Row 0 of relationsList is not matched to a list row, so three list rows need four
            // array rows. On any other count, or a null array, no folder moves and true is
            // returned.
            if (relationsList != null && relationsList.GetLength(0)==listViewRelations.Items.Count+1)
                for (int i = 0; i < listViewRelations.Items.Count; i++)
                {
                    ListViewItem li = this.listViewRelations.Items[i];
                    
                    // List row i pairs with array row i+1, and column 1 holds the folder path
                    // recorded there.
                    String oldDir = relationsList[i + 1, 1];
                    String newDir = li.SubItems[1].Text;

                    // The comparison is ordinal and case-sensitive, so "C:\A" and "c:\a" count as
                    // different paths. Unchanged rows do nothing at all, because the else below
                    // belongs to the mkdir check.
                    if (!oldDir.Equals(newDir))
                    if (mkdir(newDir))
                    {

                        // ret is shared across rows. After one row fails, later changed rows still
                        // get their new root folder created, but nothing else is copied or deleted
                        // for them.
                        if (ret && mkdir(newDir + "\\archiwum"))
                        {
                            if (Directory.Exists(oldDir + "\\archiwum") && Directory.GetDirectories(oldDir + "\\archiwum") != null && Directory.GetDirectories(oldDir + "\\archiwum").Length > 0)
                            {
                                // Copying goes one level deep: each delivery subfolder of archiwum
                                // is recreated, and only the files directly inside it are copied.
                                foreach (String del in Directory.GetDirectories(oldDir + "\\archiwum"))
                                {

                                    // The subfolder name, taken relative to the old archiwum path,
                                    // is reused under both the old and the new archiwum paths.
                                    String delivery_id = util.removePath(del, oldDir + "\\archiwum");

                                    if (ret && mkdir(newDir + "\\archiwum\\"+delivery_id))
                                    {
                                        // A failed copy breaks only this inner file loop. The
                                        // outer loop still visits the remaining deliveries, but
                                        // its ret check then skips their mkdir and keeps ret
                                        // false.
                                        if (Directory.GetFiles(oldDir + "\\archiwum\\"+delivery_id) != null && Directory.GetFiles(oldDir + "\\archiwum\\" + delivery_id).Length > 0)
                                        {
                                            foreach (String file in Directory.GetFiles(oldDir + "\\archiwum\\" + delivery_id))
                                            {
                                                FileInfo f = new FileInfo(file);
                                                if (!cp(oldDir + "\\archiwum\\" + delivery_id + "\\"  + f.Name, newDir + "\\archiwum\\" + delivery_id + "\\" + f.Name))
                                                {
                                                    ret = false;
                                                    break;
                                                }
                                                f = null;
                                            }
                                        }


                                    }
                                    else ret = false;

                                }
                            }


                        }
                        else ret = false;

                        // The new statuses folder is created even when the old one does not exist.
                        if (ret && mkdir(newDir+"\\statuses"))
                        {
                            // The second mkdir targets the folder just created, so it returns true
                            // without logging.
                            if (Directory.Exists(oldDir + "\\statuses"))

                                if (ret && mkdir(newDir + "\\statuses\\"))
                                {
                                    if (Directory.GetFiles(oldDir + "\\statuses\\") != null && Directory.GetFiles(oldDir + "\\statuses\\").Length > 0)
                                    {
                                        foreach (String file in Directory.GetFiles(oldDir + "\\statuses\\"))
                                        {
                                            FileInfo f = new FileInfo(file);
                                            if (!cp(oldDir + "\\statuses\\" + f.Name, newDir + "\\statuses\\" + f.Name))
                                            {
                                                ret = false;
                                                break;
                                            }
                                            f = null;
                                        }
                                    }

                                }
                                else ret = false;

                        }
                        else ret = false;

                        // Unlike statuses, a buffer folder is created in the new place only when
                        // the old one exists.
                        if (Directory.Exists(oldDir + "\\buffer"))
                            if (ret && mkdir(newDir + "\\buffer\\"))
                            {
                                if (Directory.GetFiles(oldDir + "\\buffer\\") != null && Directory.GetFiles(oldDir + "\\buffer\\").Length > 0)
                                {
                                    foreach (String file in Directory.GetFiles(oldDir + "\\buffer\\"))
                                    {
                                        FileInfo f = new FileInfo(file);
                                        if (!cp(oldDir + "\\buffer\\" + f.Name, newDir + "\\buffer\\" + f.Name))
                                        {
                                            ret = false;
                                            break;
                                        }
                                        f = null;
                                    }
                                }
                            }
                            else ret = false;

                        // Every root file is copied here, whatever its extension, unlike the .xml
                        // filter used for the base folder.
                        if (ret && Directory.Exists(oldDir) && Directory.GetFiles(oldDir) != null && Directory.GetFiles(oldDir).Length > 0)
                        {
                            foreach (String file in Directory.GetFiles(oldDir))
                                
                                {
                                    FileInfo f = new FileInfo(file);
                                    if (!cp(oldDir + "\\" + f.Name, newDir + "\\" + f.Name))
                                    {
                                        ret = false;
                                        break;
                                    }
                                    f = null;
                                }
                        }

                        if (ret) // akcja wykonana prawidlowo, w procesie przenoszenia folderów i plików relacji
                        {

                            // This cleanup runs only after all copies for this row succeeded. It
                            // removes the three subfolders recursively and then every old root
                            // file.
                            rmdir(oldDir + "\\archiwum", true);
                            rmdir(oldDir + "\\statuses", true);                            
                            rmdir(oldDir + "\\buffer", true);
                            if (Directory.Exists(oldDir) && Directory.GetFiles(oldDir) != null && Directory.GetFiles(oldDir).Length > 0)
                            {
                                foreach (String file in Directory.GetFiles(oldDir)) rm(file);
                            }
                            // If any other subfolder remains, the old relation folder is left in
                            // place.
                            if (Directory.Exists(oldDir) && Directory.GetFiles(oldDir).Length == 0 && Directory.GetDirectories(oldDir).Length == 0)
                                rmdir(oldDir, false);
                        }

                    }
                    else ret = false;

                    oldDir = null;
                    newDir = null;
                }

            return ret;
        }

        /// <summary>
        /// Moves only the files whose names start with prefix from oldF to newF. The old copies are
        /// deleted, and oldF removed if it ends up empty, only after all of those files copied.
        /// Files with other names are neither copied nor deleted.
        /// </summary>
        private bool moveLogFolder(String oldF, String newF, String prefix)
        {
            bool ret=true;
            // If the new folder cannot be created, no file is copied or deleted.
            if (mkdir(newF))
            {
                if (Directory.Exists(oldF) && Directory.GetFiles(oldF) != null && Directory.GetFiles(oldF).Length > 0)
                {
                    foreach (String file in Directory.GetFiles(oldF))
                    {
                        FileInfo f = new FileInfo(file);
                        // StartsWith is case-sensitive, so with the prefix "err" the file
                        // "err20.log" matches but "Err20.log" does not.
                        if (f.Name.StartsWith(prefix) && !cp(oldF + "\\" + f.Name, newF + "\\" + f.Name))
                        {
                            ret = false;
                            break;
                        }
                        f = null;
                    }
                }


                // Deletion runs only when every matching file copied, so a failure leaves the old
                // log files untouched.
                if (ret)
                {
                    if (Directory.Exists(oldF) && Directory.GetFiles(oldF) != null && Directory.GetFiles(oldF).Length > 0)
                    {
                        foreach (String file in Directory.GetFiles(oldF))
                        {
                            FileInfo f = new FileInfo(file);
                            if (f.Name.StartsWith(prefix))                            
                            rm(file);
                            f = null;
                        }
                    }
                    // The old folder is removed only when no files and no subfolders remain, so
                    // non-matching files keep it in place.
                    if (Directory.Exists(oldF) && Directory.GetFiles(oldF).Length == 0 && Directory.GetDirectories(oldF).Length == 0)
                            rmdir(oldF, false);
                }
            }
            else ret = false;


            return true; 
        }

        /// <summary>
        /// Returns true when the folder already exists or was created. It logs a DEBUG entry only
        /// when the folder is actually created.
        /// </summary>
        private bool mkdir(String name)
        {
            try
            {
                // Directory.CreateDirectory also creates any missing parent folders along the
                // path.
                if (!Directory.Exists(name))
                {
                    Directory.CreateDirectory(name);
                    lock (typeof(ECLogger))
                    {
                        ECLogger.logClient("DEBUG", "ConfigurationForm.mkdir", "ECLogger.Client.log.ConfigurationForm5", new String[] { name });
                    }
                }


                return true;
            }
            catch (System.Security.SecurityException)
            {
                // A SecurityException gets its own log key and message box, which shows only the
                // folder name.
                lock (typeof(ECLogger))
                {
                    ECLogger.logClient("ERROR", "ConfigurationForm.mkdir", "ECLogger.Client.log.ConfigurationForm6", new String[] { name });
                }
                // The resource text carries a "$dirname$" placeholder that is replaced with the
                // folder path before it is shown.
                MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc3").Replace("$dirname$",name), resourcem.GetString(this.Name + ".MessageBox3"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception e)
            {
                // Any other exception logs its message and stack trace. The box fills both
                // "$dirname$" and "$exception$", and false is returned instead of rethrowing.
                lock (typeof(ECLogger))
                {
                    ECLogger.logClient("ERROR", "ConfigurationForm.mkdir", "ECLogger.Client.log.ConfigurationForm7", new String[] { e.Message });
                    ECLogger.logClient("DEBUG", "ConfigurationForm.mkdir", "ECLogger.Error.log.DataForm3", new String[] { e.Message, e.StackTrace });
                }
                MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc4").Replace("$dirname$", name).Replace("$exception$", e.Message), resourcem.GetString(this.Name + ".MessageBox4"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the folder is missing or was deleted. Failures are logged, shown in a
        /// message box and reported as false.
        /// </summary>
        private bool rmdir(String name, bool recursive)
        {
            try
            {
                if (Directory.Exists(name))
                {
                    // A non-recursive delete of a folder that is not empty throws IOException,
                    // which the general handler below catches. Callers check for emptiness before
                    // passing false.
                    Directory.Delete(name, recursive);
                    lock (typeof(ECLogger))
                    {
                        // Recursive and non-recursive deletes are logged under different resource
                        // keys.
                        if (recursive) ECLogger.logClient("DEBUG", "ConfigurationForm.rmdir", "ECLogger.Client.log.ConfigurationForm8", new String[] { name });
                        else ECLogger.logClient("DEBUG", "ConfigurationForm.rmdir", "ECLogger.Client.log.ConfigurationForm9", new String[] { name });
                    }
                }



                return true;
            }
            catch (System.Security.SecurityException)
            {
                lock (typeof(ECLogger))
                {
                    // As in mkdir, a SecurityException shows only the folder name, while the
                    // general handler below also shows the exception message.
                    ECLogger.logClient("ERROR", "ConfigurationForm.rmdir", "ECLogger.Client.log.ConfigurationForm10", new String[] { name });
                }
                MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc5").Replace("$dirname$", name), resourcem.GetString(this.Name + ".MessageBox5"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception e)
            {
                lock (typeof(ECLogger))
                {
                    ECLogger.logClient("ERROR", "ConfigurationForm.rmdir", "ECLogger.Client.log.ConfigurationForm11", new String[] { e.Message });
                    ECLogger.logClient("DEBUG", "ConfigurationForm.rmdir", "ECLogger.Error.log.DataForm3", new String[] { e.Message, e.StackTrace });
                }
                MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc6").Replace("$dirname$", name).Replace("$exception$", e.Message), resourcem.GetString(this.Name + ".MessageBox6"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

    }
}
