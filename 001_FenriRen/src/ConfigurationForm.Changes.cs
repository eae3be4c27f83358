/*
 * Event handlers for the configuration form that compare the editable logger folders, file
 * prefixes and TCP port against the values currently in force in ECLogger and SharedData. Each
 * such field has its own restart_ flag, so it adds at most one to the shared needRestart counter
 * while it differs and gives that one back when it matches again; setRestartLabel is called after
 * each update. The Leave-time validators check path and prefix text for emptiness, invalid
 * characters, clashes with relation folders and the base path, and clashes between two loggers
 * that would share a folder and a prefix. A failed check shows an OK/Cancel error box: OK returns
 * focus to the box (the path validators also reload the stored value), and Cancel restores the
 * stored value. All user-facing text comes from resourcem, with $param0$ or $message$ placeholders
 * filled in by string Replace.
 */
namespace FenriRen {
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using System.ServiceProcess;
  using System.IO;
  using TalbeNix;

  public partial class ConfigurationForm : Form {
    
    /// <summary>
    /// Marks the activities folder as pending when its text differs from
    /// ECLogger.logger_activityPath (ordinal, case-sensitive comparison) and paints it blue. Trace:
    /// the stored value is "C:\log", the user types "C:\logs", so needRestart goes 0→1 and the flag
    /// is set; further keystrokes leave the count at 1; deleting back to "C:\log" sets it 1→0 and
    /// restores WindowText.
    /// </summary>
    void textBoxActivitiesPath_TextChanged(object sender, EventArgs e) {
      if (textBoxActivitiesPath.Text != ECLogger.logger_activityPath) {
        textBoxActivitiesPath.ForeColor = System.Drawing.Color.Blue;
        // The flag keeps this field from counting twice, because TextChanged fires on every
        // keystroke.
        if (!restart_logger_activityPath) {
          needRestart++; restart_logger_activityPath = true;
        }
      } else {
        textBoxActivitiesPath.ForeColor = System.Drawing.SystemColors.WindowText;
        // Decrement only if this field was counted, so needRestart never drops below the number of
        // fields that are really pending.
        if (restart_logger_activityPath) {
          needRestart--; restart_logger_activityPath = false;
        }
      }
      // Refreshed on every change so the label follows needRestart whether it went up, went down
      // or stayed the same.
      setRestartLabel();
    }

    /// <summary>
    /// Same counter pattern as the activities folder, measured against ECLogger.logger_errorsPath
    /// with the restart_logger_errorsPath flag.
    /// </summary>
    void textBoxErrorsPath_TextChanged(object sender, EventArgs e) {
      if (textBoxErrorsPath.Text != ECLogger.logger_errorsPath) {
        textBoxErrorsPath.ForeColor = System.Drawing.Color.Blue; 
        if (!restart_logger_errorsPath) {
          needRestart++; restart_logger_errorsPath = true;
        }
      } else {
        textBoxErrorsPath.ForeColor = System.Drawing.SystemColors.WindowText;
        if (restart_logger_errorsPath) {
          needRestart--; restart_logger_errorsPath = false;
        }
      }
      setRestartLabel();
    }

    /// <summary>
    /// Same counter pattern for the client log folder against ECLogger.logger_clientPath; this
    /// handler also runs when a validator below writes the stored value back, which clears the
    /// pending mark.
    /// </summary>
    void textBoxClientPath_TextChanged(object sender, EventArgs e) {
      if (textBoxClientPath.Text != ECLogger.logger_clientPath) {
        textBoxClientPath.ForeColor = System.Drawing.Color.Blue; 
        if (!restart_logger_clientPath) {
          needRestart++; restart_logger_clientPath = true;
        }
      } else {
        textBoxClientPath.ForeColor = System.Drawing.SystemColors.WindowText;
        if (restart_logger_clientPath) {
          needRestart--; restart_logger_clientPath = false;
        }
      }
      setRestartLabel();
    }

    /// <summary>
    /// Same pattern for the activities file prefix against ECLogger.logger_activityFilePrefix; the
    /// comparison is case-sensitive here, though the clash checks in the Leave handlers ignore
    /// case.
    /// </summary>
    void textBoxActivitiesFilePrefix_TextChanged(object sender, EventArgs e) {
      if (textBoxActivitiesFilePrefix.Text != ECLogger.logger_activityFilePrefix) {
        textBoxActivitiesFilePrefix.ForeColor = System.Drawing.Color.Blue; 
        if (!restart_logger_activityFilePrefix) {
          needRestart++; restart_logger_activityFilePrefix = true;
        }
      } else {
        textBoxActivitiesFilePrefix.ForeColor = System.Drawing.SystemColors.WindowText;
        if (restart_logger_activityFilePrefix) {
          needRestart--; restart_logger_activityFilePrefix = false;
        }
      }
      setRestartLabel();
    }

    /// <summary>
    /// Same pattern for the errors file prefix against ECLogger.logger_errorsFilePrefix.
    /// </summary>
    void textBoxErrorsFilePrefix_TextChanged(object sender, EventArgs e) {
      if (textBoxErrorsFilePrefix.Text != ECLogger.logger_errorsFilePrefix) {
        textBoxErrorsFilePrefix.ForeColor = System.Drawing.Color.Blue;
        if (!restart_logger_errorsFilePrefix) {
          needRestart++; restart_logger_errorsFilePrefix = true;
        }
      } else {
        textBoxErrorsFilePrefix.ForeColor = System.Drawing.SystemColors.WindowText;
        if (restart_logger_errorsFilePrefix) {
          needRestart--; restart_logger_errorsFilePrefix = false;
        }
      }
      setRestartLabel();
    }

    /// <summary>
    /// Same pattern for the client file prefix against ECLogger.logger_clientFilePrefix.
    /// </summary>
    void textBoxClientFilePrefix_TextChanged(object sender, EventArgs e) {
      if (textBoxClientFilePrefix.Text != ECLogger.logger_clientFilePrefix) {
        textBoxClientFilePrefix.ForeColor = System.Drawing.Color.Blue; 
        if (!restart_logger_clientFilePrefix) {
          needRestart++; restart_logger_clientFilePrefix = true;
        }
      } else {
        textBoxClientFilePrefix.ForeColor = System.Drawing.SystemColors.WindowText;
        if (restart_logger_clientFilePrefix) {
          needRestart--; restart_logger_clientFilePrefix = false;
        }
      }
      setRestartLabel();
    }

    void comboBoxActivitiesLevel_SelectionChangeCommitted(object sender, EventArgs e) {
    }

    void comboBoxErrorsLevel_SelectionChangeCommitted(object sender, EventArgs e) {
    }

    void comboBoxClientLevel_SelectionChangeCommitted(object sender, EventArgs e) {
    }

    void numericUpDownStatusesCount_ValueChanged(object sender, EventArgs e) {
    }

    /// <summary>
    /// Keeps the refresh interval strictly below the age: if age is set to 5 while refresh is 5 (or
    /// more), refresh becomes 4. This depends on age − 1 lying within the refresh control's
    /// Minimum..Maximum, because NumericUpDown rejects out-of-range values with an exception.
    /// </summary>
    void numericUpDownStatusesAge_ValueChanged(object sender, EventArgs e) {
      if (numericUpDownStatusesAge.Value <= numericUpDownStatusesRefresh.Value) numericUpDownStatusesRefresh.Value = numericUpDownStatusesAge.Value - 1;
    }

    void numericUpDownDeleteAge_ValueChanged(object sender, EventArgs e) {
    }

    void numericUpDownItemsVisibleCount_ValueChanged(object sender, EventArgs e) {
    }

    /// <summary>
    /// Port edits are counted toward needRestart against SharedData.tcp_portNumber, like the text
    /// fields but without a colour change. The value is first kept within the control's own
    /// Minimum..Maximum.
    /// </summary>
    void numericUpDownTCPportNumber_ValueChanged(object sender, EventArgs e) {
      if (numericUpDownTCPportNumber.Value > numericUpDownTCPportNumber.Maximum) numericUpDownTCPportNumber.Value = numericUpDownTCPportNumber.Maximum;
      if (numericUpDownTCPportNumber.Value < numericUpDownTCPportNumber.Minimum) numericUpDownTCPportNumber.Value = numericUpDownTCPportNumber.Minimum;
      if (numericUpDownTCPportNumber.Value != SharedData.tcp_portNumber) {
        // The control is only redrawn on a difference; unlike the text boxes, no colour marks the
        // pending state.
        numericUpDownTCPportNumber.Refresh();
        // At most one pending restart is counted for the port, however many times the value
        // changes before it returns to SharedData.tcp_portNumber.
        if (!restart_tcp_portNumber) {
          needRestart++; restart_tcp_portNumber = true;
        }
      } else {
        if (restart_tcp_portNumber) {
          needRestart--; restart_tcp_portNumber = false;
        }
      }
      setRestartLabel();
    }

    /// <summary>
    /// Sets a floor of 60 on the timeout. Writing Value raises ValueChanged again, and that second
    /// call passes the check, so the recursion stops after one step.
    /// </summary>
    void numericUpDownServiceTimeout_ValueChanged(object sender, EventArgs e) {
      if (numericUpDownServiceTimeout.Value < 60) numericUpDownServiceTimeout.Value = 60;
    }

    /// <summary>
    /// Validates the base folder when focus leaves it, except when focus has moved to the browse,
    /// restore or close buttons, so those clicks are not interrupted by the error dialog. Later
    /// checks overwrite messagestr, so the dialog shows the text of the last failing check.
    /// </summary>
    void textBoxBasePath_Leave(object sender, EventArgs e) {
      if (!buttonBasePath.Focused && !buttonRestore.Focused && !buttonClose.Focused) {
        string messagestr = null;
        bool right = true;
        // Whitespace-only input counts as empty.
        if (textBoxBasePath.Text.Trim().Length == 0) {
          right = false; 
          messagestr = resourcem.GetString(this.Name + ".message1.text");
        }
        // Every invalid character present overwrites the message, so when the text holds several,
        // the dialog names the one that comes last in Path.InvalidPathChars order.
        for (int i = 0; i < Path.InvalidPathChars.Length; i++) 
          if (textBoxBasePath.Text.IndexOf(Path.InvalidPathChars[i]) != -1) {
            right = false; 
            messagestr = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", Path.InvalidPathChars[i].ToString());
          }
        // The relation comparison runs only while relationsList has exactly one more row than the
        // list view has items. Column 1 holds the folder and column 0 the label shown in the
        // message, and they are matched case-insensitively; scanning continues after a hit, so the
        // last matching row is reported.
        if (right && relationsList != null && relationsList.GetLength(0) == listViewRelations.Items.Count + 1) {
          for (int i = 0; i < listViewRelations.Items.Count; i++) {
            ListViewItem chosenItem = listViewRelations.Items[i];
            string chosenPath = chosenItem.SubItems[1].Text;
            if (String.Compare(chosenPath, textBoxBasePath.Text, true) == 0) {
              right = false; 
              messagestr = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", chosenItem.SubItems[0].Text);
            }
          }
        }
        // From here each check is gated on right, so the first clash with a logger folder sets the
        // message and the later ones are skipped.
        if (right && String.Compare(textBoxActivitiesPath.Text, textBoxBasePath.Text, true) == 0) {
          right = false; 
          messagestr = resourcem.GetString("ConfigurationForm.message6.text");
        }
        if (right && String.Compare(textBoxErrorsPath.Text, textBoxBasePath.Text, true) == 0) {
          right = false; 
          messagestr = resourcem.GetString("ConfigurationForm.message7.text");
        }
        if (right && String.Compare(textBoxClientPath.Text, textBoxBasePath.Text, true) == 0) {
          right = false; 
          messagestr = resourcem.GetString("ConfigurationForm.message8.text");
        }
        // OK sends the user back to fix the text. Cancel restores SharedData.relations_basePath,
        // and the next Leave validates that text again. The message is placed in both the body and
        // the caption.
        if (!right) {
          string MessageBoxDesc = resourcem.GetString(this.Name + ".MessageBoxDesc16").Replace("$message$", messagestr);
          DialogResult r = MessageBox.Show(MessageBoxDesc, resourcem.GetString(this.Name + ".MessageBox16").Replace("$message$", messagestr), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
          if (r == DialogResult.OK) textBoxBasePath.Focus();
          else textBoxBasePath.Text = SharedData.relations_basePath;
        }
        messagestr = null;
      }
    }

    /// <summary>
    /// Checks the trimmed proxy text in three independent steps: scheme, a separate port colon, and
    /// a numeric port. With the proxy checkbox ticked, each failure switches to the auth tab, shows
    /// an error, focuses the box and makes the result false. Unticked, a failure only clears the
    /// box and the result stays true. The steps are not short-circuited and keep using the local
    /// copy txt, so one bad entry can raise up to three dialogs in a row.
    /// </summary>
    bool validateProxyTextBox() {
      bool res = true;
      string txt = textBoxProxyServer.Text.Trim();
      if (!(txt.StartsWith("http://") || txt.StartsWith("https://"))) {
        if (checkBoxProxy.Checked) {
          tabControlConf.SelectedTab = tabPageAuth;
          MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc17"), resourcem.GetString(this.Name + ".MessageBox17"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          textBoxProxyServer.Focus(); 
          res = false;
        } else {
          textBoxProxyServer.Text = "";
        }
      }
      int index = txt.IndexOf(":");
      int lastIndex = txt.LastIndexOf(":");
      if (index == lastIndex || txt.Length - lastIndex - 1 == 0) {
        if (checkBoxProxy.Checked) {
          tabControlConf.SelectedTab = tabPageAuth;
          MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc18"), resourcem.GetString(this.Name + ".MessageBox18"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          textBoxProxyServer.Focus();
          res = false;
        } else {
          textBoxProxyServer.Text = "";
        }    
      }
      // Takes everything after the last colon. With no colon at all, lastIndex is −1 and the whole
      // text is used; with a trailing colon the result is "".
      string port = txt.Substring(lastIndex + 1, txt.Length - lastIndex - 1);
      // A −1 from TalbeNix.util.stringToInt is taken to mean a port that is not valid.
      if (TalbeNix.util.stringToInt(port) == -1) {
        if (checkBoxProxy.Checked) {
          tabControlConf.SelectedTab = tabPageAuth;
          MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc19"), resourcem.GetString(this.Name + ".MessageBox19"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          textBoxProxyServer.Focus();
          res = false;
        } else {
          textBoxProxyServer.Text = "";
        }      
      }
      txt = null; port = null;
      return res;
    }

    void textBoxProxyServer_Leave(object sender, EventArgs e) {
    }

    /// <summary>
    /// Validates the client log folder and returns true only when a check failed and the user chose
    /// OK, in which case focus goes back to the box. Both OK and Cancel reload
    /// ECLogger.logger_clientPath into the box, and that fires TextChanged, which undoes this
    /// field's pending restart and blue colour. A valid folder or a cancelled dialog returns false.
    /// </summary>
    bool textBoxClientPath_Leave() {
      string messagestr = null; 
      bool right = true;
      if (textBoxClientPath.Text.Trim().Length == 0) {
        right = false; messagestr = resourcem.GetString(this.Name + ".message1.text");
      }
      // As in the base path check, several invalid characters leave the message naming the last
      // one found in Path.InvalidPathChars order.
      for (int i = 0; i < Path.InvalidPathChars.Length; i++)
        if (textBoxClientPath.Text.IndexOf(Path.InvalidPathChars[i]) != -1) {
          right = false;
          messagestr = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", Path.InvalidPathChars[i].ToString());
        }
      // The relation folders are matched case-insensitively, and this runs only while
      // relationsList has one more row than the list view.
      if (right && relationsList != null && relationsList.GetLength(0) == listViewRelations.Items.Count + 1) {
        for (int i = 0; i < listViewRelations.Items.Count; i++) {
          ListViewItem chosenItem = listViewRelations.Items[i];
          string chosenPath = chosenItem.SubItems[1].Text;
          if (String.Compare(chosenPath, textBoxClientPath.Text, true) == 0) {
            right = false;
            messagestr = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", chosenItem.SubItems[0].Text);
          }
        }
      }
      // A logger folder may not be the base folder.
      if (right && String.Compare(textBoxClientPath.Text, textBoxBasePath.Text, true) == 0) {
        right = false; messagestr = resourcem.GetString("ConfigurationForm.message3.text");
      }
      // Another logger in the same folder is allowed as long as its file prefix differs; only a
      // match on both folder and prefix (case-insensitive) is rejected. For example, Activities
      // and Client both in "D:\logs" with prefixes "act" and "cli" pass, but "Act" and "act" fail.
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message19.text");
        right = false;
      }
      if (right && String.Compare(textBoxErrorsPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxErrorsFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message20.text");
        right = false;
      }
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc20").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox20"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        // Focus is set before the text is reloaded, so the user returns to the box already showing
        // the stored folder.
        if (r == DialogResult.OK) {
          textBoxClientPath.Focus();
          textBoxClientPath.Text = ECLogger.logger_clientPath;
          return true;
        }
        else {
          textBoxClientPath.Text = ECLogger.logger_clientPath;
          return false;
        }
      } else {
        messagestr = null; 
        return false;
      }
    }
    
    /// <summary>
    /// Same validation and return convention as the client folder, for the errors folder against
    /// ECLogger.logger_errorsPath. It checks for a folder-and-prefix clash with the activities
    /// logger and with the client logger, each with its own message key.
    /// </summary>
    bool textBoxErrorsPath_Leave() {
      string messagestr = null; 
      bool right = true;
      if (textBoxErrorsPath.Text.Trim().Length == 0) {
        right = false; messagestr = resourcem.GetString(this.Name + ".message1.text");
      }
      for (int i = 0; i < Path.InvalidPathChars.Length; i++)
        if (textBoxErrorsPath.Text.IndexOf(Path.InvalidPathChars[i]) != -1) {
          right = false;
          messagestr = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", Path.InvalidPathChars[i].ToString());
        }
      if (right && relationsList != null && relationsList.GetLength(0) == listViewRelations.Items.Count + 1) {
        for (int i = 0; i < listViewRelations.Items.Count; i++) {
          ListViewItem chosenItem = listViewRelations.Items[i];
          string chosenPath = chosenItem.SubItems[1].Text;
          if (String.Compare(chosenPath, textBoxErrorsPath.Text, true) == 0) {
            right = false;
            messagestr = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", chosenItem.SubItems[0].Text);
          }
        }
      }
      if (right && String.Compare(textBoxErrorsPath.Text, textBoxBasePath.Text, true) == 0) {
        right = false; messagestr = resourcem.GetString("ConfigurationForm.message3.text");
      }
      // Pairs the errors logger with the activities logger; both the folder and the prefix have to
      // match for the check to fail.
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxErrorsPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxErrorsFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message19.text");
        right = false;
      }
      // Pairs the errors logger with the client logger, using the same rule that both folder and
      // prefix must match.
      if (right && String.Compare(textBoxErrorsPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxErrorsFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message26.text");
        right = false;
      }
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc20").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox20"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        if (r == DialogResult.OK) {
          textBoxErrorsPath.Focus();
          textBoxErrorsPath.Text = ECLogger.logger_errorsPath;
          return true;
        }
        else {
          textBoxErrorsPath.Text = ECLogger.logger_errorsPath;
          return false;
        }
      } else {
        messagestr = null; 
        return false;
      }
    }

    /// <summary>
    /// Same validation and return convention for the activities folder against
    /// ECLogger.logger_activityPath, testing for clashes with the errors logger and then the client
    /// logger.
    /// </summary>
    bool textBoxActivitiesPath_Leave() {
      string messagestr = null; 
      bool right = true;
      if (textBoxActivitiesPath.Text.Trim().Length == 0) {
        right = false; messagestr = resourcem.GetString(this.Name + ".message1.text");
      }
      for (int i = 0; i < Path.InvalidPathChars.Length; i++)
        if (textBoxActivitiesPath.Text.IndexOf(Path.InvalidPathChars[i]) != -1) {
          right = false;
          messagestr = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", Path.InvalidPathChars[i].ToString());
        }
      if (right && relationsList != null && relationsList.GetLength(0) == listViewRelations.Items.Count + 1) {
        for (int i = 0; i < listViewRelations.Items.Count; i++) {
          ListViewItem chosenItem = listViewRelations.Items[i];
          string chosenPath = chosenItem.SubItems[1].Text;
          if (String.Compare(chosenPath, textBoxActivitiesPath.Text, true) == 0) {
            right = false;
            messagestr = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", chosenItem.SubItems[0].Text);
          }
        }
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxBasePath.Text, true) == 0) {
        right = false; messagestr = resourcem.GetString("ConfigurationForm.message3.text");
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxErrorsPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxErrorsFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message20.text");
        right = false;
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message26.text");
        right = false;
      }
      // A true result means the user chose OK and was sent back to this box; false covers both a
      // valid folder and a cancelled dialog.
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc20").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox20"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        if (r == DialogResult.OK) { 
          textBoxActivitiesPath.Focus();
          textBoxActivitiesPath.Text = ECLogger.logger_activityPath;
          return true;
        }
        else { 
          textBoxActivitiesPath.Text = ECLogger.logger_activityPath;
          return false;
        }
      } else return false;
    }

    /// <summary>
    /// Validates the client file prefix on Leave. It rejects empty text, any prefix that
    /// TalbeNix.util.checkPrefix refuses, and a prefix that, together with the same folder, matches
    /// another logger's prefix (case-insensitive).
    /// </summary>
    void textBoxClientFilePrefix_Leave(object sender, EventArgs e) {
      string messagestr = null; 
      bool right = true;
      if (textBoxClientFilePrefix.Text.Trim().Length == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message33.text");
        right = false;
      }
      // When checkPrefix rejects the trimmed prefix, the stored prefix is written back at once,
      // before the dialog is shown.
      if (!TalbeNix.util.checkPrefix(textBoxClientFilePrefix.Text.Trim())) {
        textBoxClientFilePrefix.Text = ECLogger.logger_clientFilePrefix; 
        right = false;
      }
      // These clash checks run only if the earlier checks passed. They compare the current folder
      // and prefix text of both loggers, so changing either the folder or the prefix can clear a
      // clash.
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message19.text");
        right = false;
      }
      if (right && String.Compare(textBoxErrorsPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxErrorsFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message20.text");
        right = false;
      }
      // OK keeps focus on the prefix box for correction; Cancel restores
      // ECLogger.logger_clientFilePrefix, which also clears the pending restart through
      // TextChanged.
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc21").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox21"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        if (r == DialogResult.OK) textBoxClientFilePrefix.Focus();
        else textBoxClientFilePrefix.Text = ECLogger.logger_clientFilePrefix;
      }
      messagestr = null;
    }
    
    /// <summary>
    /// Same prefix validation for the errors logger, checked against the activities and client
    /// loggers and restored from ECLogger.logger_errorsFilePrefix.
    /// </summary>
    void textBoxErrorsFilePrefix_Leave(object sender, EventArgs e) {
      string messagestr = null;
      bool right = true;
      if (textBoxErrorsFilePrefix.Text.Trim().Length == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message33.text");
        right = false;
      }
      // A prefix that checkPrefix rejects is replaced with the stored one right away, whatever the
      // user then picks in the dialog.
      if (!TalbeNix.util.checkPrefix(textBoxErrorsFilePrefix.Text.Trim())) {
        textBoxErrorsFilePrefix.Text = ECLogger.logger_errorsFilePrefix; 
        right = false;
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxErrorsPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxErrorsFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message19.text");
        right = false;
      }
      if (right && String.Compare(textBoxErrorsPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxErrorsFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message26.text");
        right = false;
      }
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc21").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox21"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        if (r == DialogResult.OK) textBoxErrorsFilePrefix.Focus();
        else textBoxErrorsFilePrefix.Text = ECLogger.logger_errorsFilePrefix;
      }
      messagestr = null;
    }
    
    /// <summary>
    /// Same prefix validation for the activities logger, checked against the errors and client
    /// loggers and restored from ECLogger.logger_activityFilePrefix.
    /// </summary>
    void textBoxActivitiesFilePrefix_Leave(object sender, EventArgs e) {
      string messagestr = null;
      bool right = true;
      if (textBoxActivitiesFilePrefix.Text.Trim().Length == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message33.text");
        right = false;
      }
      // A prefix that checkPrefix rejects is replaced with the stored one right away, before the
      // dialog.
      if (!TalbeNix.util.checkPrefix(textBoxActivitiesFilePrefix.Text.Trim())) {
        textBoxActivitiesFilePrefix.Text = ECLogger.logger_activityFilePrefix; 
        right = false;
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxErrorsPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxErrorsFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message20.text");
        right = false;
      }
      if (right && String.Compare(textBoxActivitiesPath.Text, textBoxClientPath.Text, true) == 0
          && String.Compare(textBoxActivitiesFilePrefix.Text, textBoxClientFilePrefix.Text, true) == 0) {
        messagestr = resourcem.GetString("ConfigurationForm.message26.text");
        right = false;
      }
      if (!right) {
        DialogResult r = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc21").Replace("$message$", messagestr), resourcem.GetString(this.Name + ".MessageBox21"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        if (r == DialogResult.OK) textBoxActivitiesFilePrefix.Focus();
        else textBoxActivitiesFilePrefix.Text = ECLogger.logger_activityFilePrefix;
      }
      messagestr = null;
    }

    /// <summary>
    /// Hover hints: each MouseEnter handler puts a localized string in the status bar. The resource
    /// key is "ConfigurationForm." followed by the handler's own name.
    /// </summary>
    void buttonSave_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonSave_MouseEnter");
    }

    void buttonRestore_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonRestore_MouseEnter");
    }

    void buttonClose_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonClose_MouseEnter");
    }

    /// <summary>
    /// The hint keys follow the same naming rule, so renaming a handler without renaming its
    /// resource entry leaves the key with no matching string.
    /// </summary>
    void textBoxBasePath_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.textBoxBasePath_MouseEnter");
    }

    void buttonBasePath_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonBasePath_MouseEnter");
    }

    void listViewRelations_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.listViewRelations_MouseEnter");
    }

    void textBoxRelationsFolder_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.textBoxRelationsFolder_MouseEnter");
    }

    void buttonRelationsFolder_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonRelationsFolder_MouseEnter");
    }

    void checkBoxRelationsBlocked_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.checkBoxRelationsBlocked_MouseEnter");
    }

    void buttonRelationsSet_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.buttonRelationsSet_MouseEnter");
    }

    /// <summary>
    /// Same hint pattern for the EDI web service URL box.
    /// </summary>
    void textBoxEDIWebServiceURL_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.textBoxEDIWebServiceURL_MouseEnter");
    }

    void textBoxAuthID_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.textBoxAuthID_MouseEnter");
    }

    void textBoxAuthPass_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.textBoxAuthPass_MouseEnter");
    }

    /// <summary>
    /// Same hint pattern for the proxy checkbox, which also decides whether validateProxyTextBox
    /// reports errors or only clears the proxy text.
    /// </summary>
    void checkBoxProxy_MouseEnter(object sender, EventArgs e) {
      this.statusBarPanelInfo.Text = resourcem.GetString("ConfigurationForm.checkBoxProxy_MouseEnter");
    }
    
  }
}
