/*
 * Fills the configuration form from static settings in SharedData and ECLogger and from the
 * relations file, all in one call to setParams. Each relation row read from rel.xml under the base
 * path becomes a list view item, with custom sub-items for the block flag and the line-ending
 * choice. Each numeric setting is clamped to its spin box's range and the clamped value is written
 * back to the shared static field. Each spin box is first set to a nearby value and then to the
 * real one. Scheduler mode, proxy, logging and status controls are then checked, enabled or shown
 * to match the loaded values.
 */
namespace FenriRen
{
    using TalbeNix;

    using System;
    using System.Windows.Forms;

    public partial class ConfigurationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Relies on this.resourcem holding strings keyed by the form's Name plus a suffix, and
        /// replaces this.relationsList on every call.
        /// </summary>
        public void setParams()
        {
            textBoxBasePath.Text = SharedData.relations_basePath;
            // Clearing first means calling setParams again reloads the list instead of appending
            // duplicate rows.
            listViewRelations.Items.Clear();

            // The file path is the base path plus a backslash and rel.xml; the result can be null,
            // which the next check handles.
            this.relationsList = XMLProcessing.getRelationsEntries(SharedData.relations_basePath + @"\rel.xml");

            // Row 0 is never shown, because the loop starts at 1. A table with only row 0, or a
            // null table, leaves the list empty.
            if (this.relationsList != null && this.relationsList.GetLength(0) > 1)
            {
                for (int i = 1; i < this.relationsList.GetLength(0); i++)
                {
                    // Column 9 becomes the item text. Sub-items follow in the order column 1,
                    // column 12, block flag, column 0, line ending, and this order must match the
                    // list view's columns.
                    ListViewItem newItem = new ListViewItem(this.relationsList[i, 9]);

                    newItem.SubItems.Add(this.relationsList[i, 1]);

                    newItem.SubItems.Add(this.relationsList[i, 12]);

                    // Only the exact lowercase string "true" marks a row as blocked; such rows
                    // also get red text. Any other value gets the "No" sub-item and the default
                    // color.
                    if (this.relationsList[i, 11].Equals("true"))
                    {
                        newItem.SubItems.Add((System.Windows.Forms.ListViewItem.ListViewSubItem)new CustItem(this.resourcem.GetString(this.Name + ".listViewRelations.blockDescYes"), true, newItem));
                        newItem.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                        newItem.SubItems.Add((System.Windows.Forms.ListViewItem.ListViewSubItem)new CustItem(this.resourcem.GetString(this.Name + ".listViewRelations.blockDescNo"), false, newItem));

                    // Column 0 is added after the block flag, so it sits in the fifth column
                    // position rather than the first.
                    newItem.SubItems.Add(this.relationsList[i, 0]);
                    // Column 13 is trimmed and compared to "0", "1" and "2", which map to the
                    // default, Windows and Unix line-ending sub-items. Any other value adds no
                    // line-ending sub-item, so that row ends one sub-item short.
                    if (this.relationsList[i, 13].Trim().Equals("0"))
                        newItem.SubItems.Add((System.Windows.Forms.ListViewItem.ListViewSubItem)new EndlineItem(this.resourcem.GetString(this.Name + ".listViewRelations.EndlineDefault"), 0, newItem));
                    if (this.relationsList[i, 13].Trim().Equals("1"))
                        newItem.SubItems.Add((System.Windows.Forms.ListViewItem.ListViewSubItem)new EndlineItem(this.resourcem.GetString(this.Name + ".listViewRelations.EndlineWindows"), 1, newItem));
                    if (this.relationsList[i, 13].Trim().Equals("2"))
                        newItem.SubItems.Add((System.Windows.Forms.ListViewItem.ListViewSubItem)new EndlineItem(this.resourcem.GetString(this.Name + ".listViewRelations.EndlineUnix"), 2, newItem));
                    listViewRelations.Items.Add(newItem);
                }
            }

            textBoxEDIWebServiceURL.Text = SharedData.authorization_EDIWebServiceURL;

            // When state is 1, the auth ID box keeps both its current text and its ReadOnly
            // setting.
            if (this.state != 1)
            {
                textBoxAuthID.ReadOnly = false;
                textBoxAuthID.Text = SharedData.authorization_loginID;
            }

            textBoxAuthPass.Text = SharedData.authorization_pass;
            textBoxProxyServer.Text = SharedData.authorization_proxy_server;
            textBoxProxyUser.Text = SharedData.authorization_proxy_user;
            textBoxProxyPass.Text = SharedData.authorization_proxy_pass;

            // The proxy checkbox and the enabled state of every proxy label and text box always
            // follow the one shared flag together.
            if (SharedData.authorization_proxy_enabled)
            {
                checkBoxProxy.Checked = true;
                labelProxyServer.Enabled = true;
                textBoxProxyServer.Enabled = true;
                labelProxyInfo.Enabled = true;
                labelProxyInfo2.Enabled = true;
                labelProxyPass.Enabled = true;
                labelProxyUser.Enabled = true;
                textBoxProxyPass.Enabled = true;
                textBoxProxyUser.Enabled = true;
            }
            else
            {
                checkBoxProxy.Checked = false;
                labelProxyServer.Enabled = false;
                textBoxProxyServer.Enabled = false;
                labelProxyInfo.Enabled = false;
                labelProxyInfo2.Enabled = false;
                labelProxyPass.Enabled = false;
                labelProxyUser.Enabled = false;
                textBoxProxyPass.Enabled = false;
                textBoxProxyUser.Enabled = false;
            }

            // Each spin box is first given a neighbour of its target value, so the final
            // assignment is a real change and ValueChanged fires. For example, with an hour range
            // of 0 to 23 and a stored hour of 5, the box gets 6 first and then 5 inside the mode
            // branch below.
            var allowedH = SharedData.scheduler_runningTimeH + 1;
            var allowedM = SharedData.scheduler_runningTimeM + 1;
            // An out-of-range stored hour is clamped, and the clamped value is written back to
            // SharedData. The neighbour then points inward: Minimum+1 at the low edge, Maximum-1
            // at the high edge, so it stays in range.
            if (SharedData.scheduler_runningTimeH <= (int)this.numericUpDownDailyH.Minimum)
            {
                SharedData.scheduler_runningTimeH = (int)this.numericUpDownDailyH.Minimum;
                allowedH = SharedData.scheduler_runningTimeH + 1;
            }
            else if (
                SharedData.scheduler_runningTimeH >= (int)this.numericUpDownDailyH.Maximum)
            {
                SharedData.scheduler_runningTimeH = (int)this.numericUpDownDailyH.Maximum;
                allowedH = SharedData.scheduler_runningTimeH - 1;
            }
            // Minutes use the same clamp-and-neighbour rule against the daily minute box's own
            // range.
            if (SharedData.scheduler_runningTimeM <= (int)this.numericUpDownDailyM.Minimum)
            {
                SharedData.scheduler_runningTimeM = (int)this.numericUpDownDailyM.Minimum;
                allowedM = SharedData.scheduler_runningTimeM + 1;
            }
            else if (
                SharedData.scheduler_runningTimeM >= this.numericUpDownDailyM.Maximum)
            {
                SharedData.scheduler_runningTimeM = (int)this.numericUpDownDailyM.Maximum;
                allowedM = SharedData.scheduler_runningTimeM - 1;
            }
            // Only the neighbour values are set here. The real hour and minute are assigned in
            // whichever mode branch runs next.
            this.numericUpDownDailyH.Value = allowedH;
            this.numericUpDownDailyM.Value = allowedM;

            // The interval hour box gets the daily neighbour as is. The interval minute neighbour
            // is pulled one step inside that box's own range when it falls outside.
            this.numericUpDownIntervalH.Value = allowedH;
            if (allowedM < numericUpDownIntervalM.Minimum)
                this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Minimum + 1;
            else if (allowedM > numericUpDownIntervalM.Maximum)
                this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Maximum - 1;
            else
                this.numericUpDownIntervalM.Value = allowedM;

            // A null mode checks the daily radio button but disables every time box. This differs
            // from the fallback branch at the end, which enables the daily boxes.
            if (SharedData.scheduler_runningMode == null)
            {
                this.panelTimer.Visible = false;
                this.groupBox2.SendToBack();
                this.radioButtonDaily.Checked = true;
                this.numericUpDownDailyH.Enabled = false;
                this.numericUpDownDailyM.Enabled = false;
                this.labelInterval1.Enabled = false;
                this.labelInterval2.Enabled = false;
                this.labelInterval3.Enabled = false;
                this.numericUpDownIntervalH.Enabled = false;
                this.numericUpDownIntervalM.Enabled = false;
                // In every branch the interval hour box shows the same stored hour as the daily
                // hour box.
                this.numericUpDownDailyH.Value = SharedData.scheduler_runningTimeH;
                this.numericUpDownDailyM.Value = SharedData.scheduler_runningTimeM;
                this.numericUpDownIntervalH.Value = SharedData.scheduler_runningTimeH;

                // Here the stored minute is clamped to the interval box's exact edges, not one
                // step inside them as for the neighbour value.
                if (SharedData.scheduler_runningTimeM < numericUpDownIntervalM.Minimum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Minimum;
                else if (SharedData.scheduler_runningTimeM > numericUpDownIntervalM.Maximum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Maximum;
                else
                    this.numericUpDownIntervalM.Value = SharedData.scheduler_runningTimeM;

                // Refresh repaints the boxes so their new values show at once.
                this.numericUpDownDailyH.Refresh();
                this.numericUpDownDailyM.Refresh();
                this.numericUpDownIntervalH.Refresh();
                this.numericUpDownIntervalM.Refresh();
            }
            else if (SharedData.scheduler_runningMode.Equals("interval"))
            {
                // The "interval" mode checks the interval radio button and enables only the
                // interval labels and boxes; the daily boxes stay disabled.
                this.panelTimer.Visible = false;
                this.groupBox2.SendToBack();
                this.radioButtonInterval.Checked = true;
                this.numericUpDownDailyH.Enabled = false;
                this.numericUpDownDailyM.Enabled = false;
                this.labelInterval1.Enabled = true;
                this.labelInterval2.Enabled = true;
                this.labelInterval3.Enabled = true;
                this.numericUpDownIntervalH.Enabled = true;
                this.numericUpDownIntervalM.Enabled = true;
                this.numericUpDownDailyH.Value = SharedData.scheduler_runningTimeH;
                this.numericUpDownDailyM.Value = SharedData.scheduler_runningTimeM;
                this.numericUpDownIntervalH.Value = SharedData.scheduler_runningTimeH;

                if (SharedData.scheduler_runningTimeM < numericUpDownIntervalM.Minimum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Minimum;
                else if (SharedData.scheduler_runningTimeM > numericUpDownIntervalM.Maximum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Maximum;
                else
                    this.numericUpDownIntervalM.Value = SharedData.scheduler_runningTimeM;

                this.numericUpDownDailyH.Refresh();
                this.numericUpDownDailyM.Refresh();
                this.numericUpDownIntervalH.Refresh();
                this.numericUpDownIntervalM.Refresh();
            }
            else if (SharedData.scheduler_runningMode.Equals("timer"))
            {
                    // The "timer" mode brings groupBox2 to the front instead of sending it back
                    // and checks the interval radio button. RBTimer is checked later in the
                    // method, labelInterval1 keeps its state, and no Refresh calls follow.
                    this.panelTimer.Visible = false;
                    this.groupBox2.BringToFront();
                    this.radioButtonInterval.Checked = true;
                    this.numericUpDownDailyH.Enabled = false;
                    this.numericUpDownDailyM.Enabled = false;
                    this.labelInterval2.Enabled = true;
                    this.labelInterval3.Enabled = true;
                    this.numericUpDownIntervalH.Enabled = true;
                    this.numericUpDownIntervalM.Enabled = true;
                    this.numericUpDownDailyH.Value = SharedData.scheduler_runningTimeH;
                    this.numericUpDownDailyM.Value = SharedData.scheduler_runningTimeM;
                    this.numericUpDownIntervalH.Value = SharedData.scheduler_runningTimeH;

                    if (SharedData.scheduler_runningTimeM < numericUpDownIntervalM.Minimum)
                        this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Minimum;
                    else if (SharedData.scheduler_runningTimeM > numericUpDownIntervalM.Maximum)
                        this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Maximum;
                    else
                        this.numericUpDownIntervalM.Value = SharedData.scheduler_runningTimeM;
            }
            else
            {
                // Any other mode string is treated as daily, with the daily boxes enabled and the
                // interval controls disabled.
                this.panelTimer.Visible = false;
                this.groupBox2.SendToBack();
                this.radioButtonDaily.Checked = true;
                this.numericUpDownDailyH.Enabled = true;
                this.numericUpDownDailyM.Enabled = true;
                this.labelInterval1.Enabled = false;
                this.labelInterval2.Enabled = false;
                this.labelInterval3.Enabled = false;
                this.numericUpDownIntervalH.Enabled = false;
                this.numericUpDownIntervalM.Enabled = false;
                this.numericUpDownDailyH.Value = SharedData.scheduler_runningTimeH;
                this.numericUpDownDailyM.Value = SharedData.scheduler_runningTimeM;
                this.numericUpDownIntervalH.Value = SharedData.scheduler_runningTimeH;

                if (SharedData.scheduler_runningTimeM < numericUpDownIntervalM.Minimum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Minimum;
                else if (SharedData.scheduler_runningTimeM > numericUpDownIntervalM.Maximum)
                    this.numericUpDownIntervalM.Value = numericUpDownIntervalM.Maximum;
                else
                    this.numericUpDownIntervalM.Value = SharedData.scheduler_runningTimeM;
                this.numericUpDownDailyH.Refresh();
                this.numericUpDownDailyM.Refresh();
                this.numericUpDownIntervalH.Refresh();
                this.numericUpDownIntervalM.Refresh();
            }

            // tc holds the shared timer settings; its fields feed the advanced timer controls
            // below.
            var tc = SharedData.timerConfig;

            // Each neighbour is the stored value minus one, wrapped into range. For example,
            // hoursFrom 0 gives -1, which becomes 23, so the box goes to 23 and then back to 0,
            // and the last assignment is a change.
            int advHourFromReal = tc.hoursFrom - 1;
            if (advHourFromReal < 0)
                advHourFromReal = 23;

            int advHourToReal = tc.hoursTo - 1;
            if (advHourToReal < 0)
                advHourToReal = 23;

            // The interval neighbour wraps differently: anything below 1 becomes 10. So an
            // interval of 1 gives 0, then 10, while an interval of 2 gives 1.
            int advHoursReal = tc.interval - 1;
            if (advHoursReal < 1)
                advHoursReal = 10;

            // Minute neighbours wrap from -1 to 59, so a stored 0 minute is preceded by 59.
            int advMinutes1Real = tc.tbMinutes1 - 1;
            if (advMinutes1Real < 0)
                advMinutes1Real = 59;

            int advMinutes2Real = tc.tbMinutes2 - 1;
            if (advMinutes2Real < 0)
                advMinutes2Real = 59;

            int advMinutes3Real = tc.tbMinutes3 - 1;
            if (advMinutes3Real < 0)
                advMinutes3Real = 59;

            int advMinutes4Real = tc.tbMinutes4 - 1;
            if (advMinutes4Real < 0)
                advMinutes4Real = 59;

            int advMinutes5Real = tc.tbMinutes5 - 1;
            if (advMinutes5Real < 0)
                advMinutes5Real = 59;

            int advMinutes6Real = tc.tbMinutes6 - 1;
            if (advMinutes6Real < 0)
                advMinutes6Real = 59;

            // The neighbour values go in first and the stored values are assigned right after, in
            // the same control order.
            this.advHourFrom.Value = advHourFromReal;
            this.advHourTo.Value = advHourToReal;
            this.advHours.Value = advHoursReal;
            this.advMinutes1.Value = advMinutes1Real;
            this.advMinutes2.Value = advMinutes2Real;
            this.advMinutes3.Value = advMinutes3Real;
            this.advMinutes4.Value = advMinutes4Real;
            this.advMinutes5.Value = advMinutes5Real;
            this.advMinutes6.Value = advMinutes6Real;

            this.advHourFrom.Value = tc.hoursFrom;
            this.advHourTo.Value = tc.hoursTo;
            this.advHours.Value = tc.interval;
            this.advMinutes1.Value = tc.tbMinutes1;
            this.advMinutes2.Value = tc.tbMinutes2;
            this.advMinutes3.Value = tc.tbMinutes3;
            this.advMinutes4.Value = tc.tbMinutes4;
            this.advMinutes5.Value = tc.tbMinutes5;
            this.advMinutes6.Value = tc.tbMinutes6;
            // The six minute checkboxes are copied straight from the matching cbMinutes flags,
            // with no neighbour step, since they are not spin boxes.
            this.advMinutesC1.Checked = tc.cbMinutes1;
            this.advMinutesC2.Checked = tc.cbMinutes2;
            this.advMinutesC3.Checked = tc.cbMinutes3;
            this.advMinutesC4.Checked = tc.cbMinutes4;
            this.advMinutesC5.Checked = tc.cbMinutes5;
            this.advMinutesC6.Checked = tc.cbMinutes6;

            // groupBoxAuto is enabled only when the scheduler is active, matching the auto/manual
            // radio buttons.
            if (SharedData.scheduler_active)
            {
                this.radioButtonRunAuto.Checked = true;
                this.groupBoxAuto.Enabled = true;
            }
            else
            {
                this.radioButtonRunManual.Checked = true;
                this.groupBoxAuto.Enabled = false;
            }
            // Because the literal is the receiver, a null mode simply compares unequal here
            // instead of raising an error.
            if ("timer".Equals(SharedData.scheduler_runningMode))
                this.RBTimer.Checked = true;

            if (ECLogger.logsBuffering)
                this.checkBoxLogsBuffering.Checked = true;
            else
                this.checkBoxLogsBuffering.Checked = false;

            // Maximum log length follows the clamp-and-neighbour pattern; any clamping is written
            // back to ECLogger.maxLogLength.
            var l1 = ECLogger.maxLogLength + 1;
            if (ECLogger.maxLogLength <= ((int)this.numericUpDownMaxLogLength.Minimum))
            {
                ECLogger.maxLogLength = (int)this.numericUpDownMaxLogLength.Minimum;
                l1 = ECLogger.maxLogLength + 1;
            }
            else if (ECLogger.maxLogLength >= ((int)this.numericUpDownMaxLogLength.Maximum))
            {
                ECLogger.maxLogLength = (int)this.numericUpDownMaxLogLength.Maximum;
                l1 = ECLogger.maxLogLength - 1;
            }
            // Setting the neighbour and then the real value makes the second assignment a change,
            // as with the scheduler boxes.
            this.numericUpDownMaxLogLength.Value = l1;
            this.numericUpDownMaxLogLength.Value = ECLogger.maxLogLength;
            this.numericUpDownMaxLogLength.Refresh();

            // Maximum log life uses the same pattern, and any clamping is written back to
            // ECLogger.maxLogLife.
            var l2 = ECLogger.maxLogLife + 1;
            if (ECLogger.maxLogLife <= ((int)this.numericUpDownMaxLogLife.Minimum))
            {
                ECLogger.maxLogLife = (int)this.numericUpDownMaxLogLife.Minimum;
                l2 = ECLogger.maxLogLife + 1;
            }
            else if (ECLogger.maxLogLife >= ((int)this.numericUpDownMaxLogLife.Maximum))
            {
                ECLogger.maxLogLife = (int)this.numericUpDownMaxLogLife.Maximum;
                l2 = ECLogger.maxLogLife - 1;
            }

            this.numericUpDownMaxLogLife.Value = l2;
            this.numericUpDownMaxLogLife.Value = ECLogger.maxLogLife;
            this.numericUpDownMaxLogLife.Refresh();

            this.textBoxActivitiesPath.Text = ECLogger.logger_activityPath;
            this.textBoxActivitiesFilePrefix.Text = ECLogger.logger_activityFilePrefix;
            // Each log level setting is looked up in ECLogger.logLevels and cast to int to pick
            // the combo box index. The combo items must therefore be in the same order as those
            // numbers.
            this.comboBoxActivitiesLevel.SelectedIndex = (int)ECLogger.logLevels[ECLogger.logger_activityLevel];
            this.textBoxErrorsPath.Text = ECLogger.logger_errorsPath;
            this.textBoxErrorsFilePrefix.Text = ECLogger.logger_errorsFilePrefix;
            this.comboBoxErrorsLevel.SelectedIndex = (int)ECLogger.logLevels[ECLogger.logger_errorsLevel];
            this.textBoxClientPath.Text = ECLogger.logger_clientPath;
            this.textBoxClientFilePrefix.Text = ECLogger.logger_clientFilePrefix;
            this.comboBoxClientLevel.SelectedIndex = (int)ECLogger.logLevels[ECLogger.logger_clientLevel];

            // The Activities tab is selected each time, and only its group box is visible; the
            // errors and client groups stay hidden.
            this.radioButtonActivities.Checked = true;

            this.groupBoxActivities.Visible = true;
            this.groupBoxErrors.Visible = false;
            this.groupBoxClientmg.Visible = false;

            // Statuses count follows the clamp-and-neighbour pattern, and any clamped value is
            // written back to SharedData.
            var sc1 = SharedData.statusesCount + 1;
            if (SharedData.statusesCount <= ((int)this.numericUpDownStatusesCount.Minimum))
            {
                SharedData.statusesCount = (int)this.numericUpDownStatusesCount.Minimum;
                sc1 = SharedData.statusesCount + 1;
            }
            else if (SharedData.statusesCount >= ((int)this.numericUpDownStatusesCount.Maximum))
            {
                SharedData.statusesCount = (int)this.numericUpDownStatusesCount.Maximum;
                sc1 = SharedData.statusesCount - 1;
            }

            this.numericUpDownStatusesCount.Value = sc1;
            this.numericUpDownStatusesCount.Value = SharedData.statusesCount;
            this.numericUpDownStatusesCount.Refresh();

            // The days for fetching statuses are clamped to the refresh box's range and written
            // back the same way.
            var sr1 = SharedData.GetStatusesFromDays + 1;
            if (SharedData.GetStatusesFromDays <= ((int)this.numericUpDownStatusesRefresh.Minimum))
            {
                SharedData.GetStatusesFromDays = (int)this.numericUpDownStatusesRefresh.Minimum;
                sr1 = SharedData.GetStatusesFromDays + 1;
            }
            else if (SharedData.GetStatusesFromDays >= ((int)this.numericUpDownStatusesRefresh.Maximum))
            {
                SharedData.GetStatusesFromDays = (int)this.numericUpDownStatusesRefresh.Maximum;
                sr1 = SharedData.GetStatusesFromDays - 1;
            }

            this.numericUpDownStatusesRefresh.Value = sr1;
            this.numericUpDownStatusesRefresh.Value = SharedData.GetStatusesFromDays;
            this.numericUpDownStatusesRefresh.Refresh();

            // The maximum statuses age is clamped to its box's range and written back the same
            // way.
            var s21 = SharedData.maxStatusesAge + 1;
            if (SharedData.maxStatusesAge <= ((int)this.numericUpDownStatusesAge.Minimum))
            {
                SharedData.maxStatusesAge = (int)this.numericUpDownStatusesAge.Minimum;
                s21 = SharedData.maxStatusesAge + 1;
            }
            else if (SharedData.maxStatusesAge >= ((int)this.numericUpDownStatusesAge.Maximum))
            {
                SharedData.maxStatusesAge = (int)this.numericUpDownStatusesAge.Maximum;
                s21 = SharedData.maxStatusesAge - 1;
            }

            this.numericUpDownStatusesAge.Value = s21;
            this.numericUpDownStatusesAge.Value = SharedData.maxStatusesAge;
            this.numericUpDownStatusesAge.Refresh();

            // The document delete age is clamped to its box's range and written back the same way.
            var d31 = SharedData.documentsDeleteAge + 1;
            if (SharedData.documentsDeleteAge <= ((int)this.numericUpDownDeleteAge.Minimum))
            {
                SharedData.documentsDeleteAge = (int)this.numericUpDownDeleteAge.Minimum;
                d31 = SharedData.documentsDeleteAge + 1;
            }
            else if (SharedData.documentsDeleteAge >= ((int)this.numericUpDownDeleteAge.Maximum))
            {
                SharedData.documentsDeleteAge = (int)this.numericUpDownDeleteAge.Maximum;
                d31 = SharedData.documentsDeleteAge - 1;
            }

            this.numericUpDownDeleteAge.Value = d31;
            this.numericUpDownDeleteAge.Value = SharedData.documentsDeleteAge;
            this.numericUpDownDeleteAge.Refresh();

            // Formats 1 to 4 check their own radio buttons. Every other value, including 0 and
            // negative numbers, checks radioButtonFNF0.
            switch (SharedData.fileNameFormat)
            {
                case 1:
                    this.radioButtonFNF1.Checked = true;
                    break;
                case 2:
                    this.radioButtonFNF2.Checked = true;
                    break;
                case 3:
                    this.radioButtonFNF3.Checked = true;
                    break;
                case 4:
                    this.radioButtonFNF4.Checked = true;
                    break;
                default:
                    this.radioButtonFNF0.Checked = true;
                    break;
            }

            // Any nonzero generate_stats value counts as enabled.
            if (SharedData.generate_stats == 0)
                this.CBSTatuses.Checked = false;
            else
                this.CBSTatuses.Checked = true;

            // The extra status days are forced into 0..10 in SharedData before use, without
            // reference to the spin box's own limits.
            if (SharedData.DeleteAdditionaStatusesDays > 10)
                SharedData.DeleteAdditionaStatusesDays = 10;

            if (SharedData.DeleteAdditionaStatusesDays < 0)
                SharedData.DeleteAdditionaStatusesDays = 0;

            // The neighbour is the value plus one, unless that passes 10, in which case it is 0.
            // So 3 gives 4 and then 3, and 10 gives 0 and then 10.
            var nudADDStatusesValue = (SharedData.DeleteAdditionaStatusesDays + 1 > 10) ? 0 : SharedData.DeleteAdditionaStatusesDays + 1;
            this.nudADDStatuses.Value = nudADDStatusesValue;
            this.nudADDStatuses.Value = SharedData.DeleteAdditionaStatusesDays;

            // The extra-days box is usable only while the statuses checkbox is checked.
            if (!this.CBSTatuses.Checked)
                this.nudADDStatuses.Enabled = false;
            else
                this.nudADDStatuses.Enabled = true;


            #region First Screen
            // Visible item count follows the clamp-and-neighbour pattern; the int values are cast
            // to decimal for the spin box.
            var v51 = SharedData.itemsVisibleCount + 1;
            if (SharedData.itemsVisibleCount <= ((int)this.numericUpDownItemsVisibleCount.Minimum))
            {
                SharedData.itemsVisibleCount = (int)this.numericUpDownItemsVisibleCount.Minimum;
                v51 = SharedData.itemsVisibleCount + 1;
            }
            else if (SharedData.itemsVisibleCount >= ((int)this.numericUpDownItemsVisibleCount.Maximum))
            {
                SharedData.itemsVisibleCount = (int)this.numericUpDownItemsVisibleCount.Maximum;
                v51 = SharedData.itemsVisibleCount - 1;
            }
            this.numericUpDownItemsVisibleCount.Value = (decimal)v51;
            this.numericUpDownItemsVisibleCount.Value = (decimal)SharedData.itemsVisibleCount;
            this.numericUpDownItemsVisibleCount.Refresh();
            #endregion // First Screen

            #region TCP and timeout
            // The TCP port is clamped to its box's range and written back to SharedData the same
            // way.
            var v53 = SharedData.tcp_portNumber + 1;
            if (SharedData.tcp_portNumber <= ((int)this.numericUpDownTCPportNumber.Minimum))
            {
                SharedData.tcp_portNumber = (int)this.numericUpDownTCPportNumber.Minimum;
                v53 = SharedData.tcp_portNumber + 1;
            }
            else if (SharedData.tcp_portNumber >= ((int)this.numericUpDownTCPportNumber.Maximum))
            {
                SharedData.tcp_portNumber = (int)this.numericUpDownTCPportNumber.Maximum;
                v53 = SharedData.tcp_portNumber - 1;
            }
            this.numericUpDownTCPportNumber.Value = (decimal)v53;
            this.numericUpDownTCPportNumber.Value = (decimal)SharedData.tcp_portNumber;
            this.numericUpDownTCPportNumber.Refresh();
            #endregion // TCP and timeout

            #region Service Timeout
            // ServiceTimeout is stored in milliseconds, while the box shows seconds, so the limits
            // are multiplied by 1000 for the comparison. For example, 30000 ms gives a neighbour
            // of 31, and the box ends at 30.
            var v55 = SharedData.ServiceTimeout / 1000 + 1;
            if (SharedData.ServiceTimeout <= ((int)this.numericUpDownServiceTimeout.Minimum * 1000))
            {
                SharedData.ServiceTimeout = (int)this.numericUpDownServiceTimeout.Minimum * 1000;
                v55 = SharedData.ServiceTimeout / 1000 + 1;
            }
            else if (SharedData.ServiceTimeout >= ((int)this.numericUpDownServiceTimeout.Maximum * 1000))
            {
                SharedData.ServiceTimeout = (int)this.numericUpDownServiceTimeout.Maximum * 1000;
                v55 = SharedData.ServiceTimeout / 1000 - 1;
            }
            this.numericUpDownServiceTimeout.Value = (decimal)v55;
            // Integer division drops any part below a second, so 30500 ms shows as 30 while
            // SharedData keeps 30500.
            this.numericUpDownServiceTimeout.Value = (decimal)(SharedData.ServiceTimeout / 1000);
            this.numericUpDownServiceTimeout.Refresh();
            #endregion
        }
    }
}
