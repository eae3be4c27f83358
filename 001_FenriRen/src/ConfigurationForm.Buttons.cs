/*
 * Event handlers for a configuration form that edits relation folders, log paths, proxy and
 * scheduling settings, and track how many edited values differ from those held in SharedData. Each
 * TextChanged or CheckedChanged handler compares one control with its SharedData value and uses a
 * per-setting restart_* flag, so the shared needRestart counter goes up at most once when that
 * value first differs and down once when it matches again; setRestartLabel is called after each
 * change. The relation editor checks the folder typed for the selected list row against the base
 * path, the log paths and the other rows, then writes it back into the ListView. Rows of
 * relationsList line up with ListView items shifted by one, since row 0 has no item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ServiceProcess;
using System.Resources;
using System.Text;
using TalbeNix;

namespace FenriRen
{
	/// <summary>
	/// Summary description for ConfigurationForm.
	/// </summary>
	public partial class ConfigurationForm : Form
	{
		/// <summary>
		/// Oldal Click eventje, visszatőlt öröklött paraméterekkel lezárja a Formot 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved and the form stays open unless validateProxyTextBox returns true.
			if (validateProxyTextBox())
			{
				saveParams(); //Paraméterek mentése
				// setParams is the same call the restore button makes; when state is 1 it is
				// skipped and the form closes right after saving.
				if (state != 1) //Ha csak a beállítások nyomógombhoz lett hozzárendelve a menüből, akkor nem kell kiolvasni
					setParams(); //Paraméterek visszatöltése
				this.Close();
			}
		}

		/// <summary>
		/// Alapértelmezett értékek visszatöltése 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonRestore_Click(object sender, EventArgs e)
		{
			// Only a Yes answer reaches setParams; No leaves every control as it is.
			DialogResult ret = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc12"), resourcem.GetString(this.Name + ".MessageBox12"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (ret == DialogResult.Yes)
			{
				setParams();
			}
		}

		/// <summary>
		/// Close button Click eventje, bezárja a Formot 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		///  Könyvtár kiválasztása, ellenőrzés után bejegyzi az elérési útvonal mezőbe a kiválasztott directory-t 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonBasePath_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();			
			// A path starting with two backslashes is a UNC network path, and it is not used as
			// the dialog's start folder; the dialog then opens at its default location.
			if(!this.textBoxBasePath.Text.ToString().StartsWith("\\\\"))
				folderBrowserDialog1.SelectedPath = this.textBoxBasePath.Text.ToString();
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				// A folder that clashes with another path is rejected by CheckBasePath, which has
				// already shown the error, so the text box keeps its old value.
				if (CheckBasePath(folderBrowserDialog1.SelectedPath))
					this.textBoxBasePath.Text = folderBrowserDialog1.SelectedPath;
				this.textBoxBasePath.Focus();
			}
			// The dialog is created on every click and disposed here after ShowDialog returns,
			// whether the user picked a folder or cancelled.
			folderBrowserDialog1.Dispose();
		}

		/// <summary>
		/// Selection changed event for Relations listview
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewRelations_Click(object sender, System.EventArgs e)
		{
			if (listViewRelations.SelectedItems.Count > 0)
			{
				ListViewItem Line = listViewRelations.SelectedItems[0];
				if (Line!=null)
				{
					textBoxRelationsFolder.Text = Line.SubItems[1].Text;
					// Sub-item 3 of each row is a CustItem whose flag holds the blocked state, and
					// the checkbox mirrors it so the Set button can write it back.
					if (((CustItem)Line.SubItems[3]).getFlag())
						checkBoxRelationsBlocked.Checked = true;
					else 
						checkBoxRelationsBlocked.Checked = false;

					// Row Index + 1 of relationsList belongs to list item Index, because row 0 has
					// no item; column 12 holds the encoding text shown in comboBox1.
					if (Line.Index < relationsList.Length - 1)
						comboBox1.Text = relationsList[Line.Index + 1, 12];
				}
			}
		}

		/// <summary>
		/// Checking for base path
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private bool CheckBasePath(string val)
		{
			// start stays true until the first clash is found; later checks test it, so only the
			// first clash's message is shown.
			bool start = true;
			string checkRes = "";

			//The listview and the relation list have to have the same length
			if ((relationsList != null) && (relationsList.GetLength(0) == listViewRelations.Items.Count+1))
			{
				for (int i = 0; i < listViewRelations.Items.Count; i++)
				{
					ListViewItem Line = listViewRelations.Items[i];
					string strNewFolder = Line.SubItems[1].Text;
					// The comparison ignores case, so a base path of C:\Data clashes with a
					// relation folder c:\data, and the message names the relation from sub-item 0.
					if (String.Compare(strNewFolder, val, true) == 0)
					{
						start = false;
						checkRes = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", Line.SubItems[0].Text);
						break;
					}
				}
			}

			if (start && String.Compare(this.textBoxActivitiesPath.Text, val, true) == 0)
			{
				start = false;
				checkRes = resourcem.GetString("ConfigurationForm.message6.text");
			}

			if (start && String.Compare(this.textBoxErrorsPath.Text, val, true) == 0)
			{
				start = false;
				checkRes = resourcem.GetString("ConfigurationForm.message7.text");
			}

			if (start && String.Compare(this.textBoxClientPath.Text, val, true) == 0)
			{
				start = false;
				checkRes = resourcem.GetString("ConfigurationForm.message8.text");
			}
			
			if (start == false)
			{
				MessageBox.Show(checkRes, resourcem.GetString(this.Name + ".MessageBox13"),MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Returns false after the error box and true when no path matched; callers keep
				// the old text on false.
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Checking for directory
		/// </summary>
		/// <returns></returns>
		private bool CheckRelationPath()
		{
			// Uses the same checks as buttonRelationsSet_Click, but on success it only writes the
			// folder and does not touch the blocked flag or the encoding.
			string checkRes = null;
			bool start = true;
			CRelationCollection relationCollection = CRelationCollection.GetRelationCollection();

			// With no relation collection none of the checks run; the last branch shows a separate
			// error box.
			if (relationCollection != null)
			{
				//Relations path has to be filled up
				if (textBoxRelationsFolder.Text.Trim().Length == 0)
				{
					start = false;
					checkRes = resourcem.GetString(this.Name + ".message1.text");
				}

				//With regular creatable path name
				for (int i = 0; i < System.IO.Path.InvalidPathChars.Length; i++)
				{
					if (this.textBoxRelationsFolder.Text.IndexOf(System.IO.Path.InvalidPathChars[i]) != -1)
					{
						start = false;
						checkRes = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", System.IO.Path.InvalidPathChars[i].ToString());
					}
				}

				if (start && String.Compare(this.textBoxBasePath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message3.text");
				}

				CRelation actualRelation = null;
				// The direction checks run only when the collection and the ListView have the same
				// number of entries, so GetRelationByName can be looked up from each row's text.
				if ((start == true) && (relationCollection.Count == listViewRelations.Items.Count))
				{
					for (int i = 0; i < listViewRelations.Items.Count; i++)
					{
						ListViewItem Line = listViewRelations.Items[i];
						if (Line.Selected == true)
						{
							actualRelation = relationCollection.GetRelationByName(Line.Text);
							// Setting i to Count ends the loop at the first selected row, so
							// actualRelation is the relation of that row.
							i = listViewRelations.Items.Count;
						}
					}
					for (int i = 0; i < listViewRelations.Items.Count; i++)
					{
						ListViewItem Line = listViewRelations.Items[i];
						if (Line.Selected == false && actualRelation != null)
						{							
							// For an OUT relation, any other row with the same folder (case
							// ignored) is a clash, whatever its direction.
							if (actualRelation["Direction"].Equals("OUT"))
							{
								string strNewFolder = Line.SubItems[1].Text;
								if (String.Compare(strNewFolder, this.textBoxRelationsFolder.Text, true) == 0)
								{

									start = false;
									checkRes = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", Line.SubItems[0].Text);
								}
							}
							else if (actualRelation["Direction"].Equals("IN"))
							{
								if (relationCollection.GetRelationByName(Line.Text)["Direction"].Equals("OUT"))
								{
									string strNewFolder = Line.SubItems[1].Text;
									
									if (String.Compare(strNewFolder, this.textBoxRelationsFolder.Text, true) == 0)
									{

										start = false;
										checkRes = resourcem.GetString("ConfigurationForm.message5.text").Replace("$param0$",
											Line.SubItems[0].Text);
									}
								}
							} 
						}
					}
				}

				//Activities path
				if (start && String.Compare(this.textBoxActivitiesPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message6.text");
				}

				//Errors path
				if (start && String.Compare(this.textBoxErrorsPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message7.text");
				}

				//Client logging path
				if (start && String.Compare(this.textBoxClientPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message8.text");
				}

				if (start == false)
				{
					// OK returns focus to the folder box for another try; Cancel puts the selected
					// row's stored folder back into the box.
					DialogResult tryagain = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc13").Replace("$message$", checkRes),resourcem.GetString(this.Name + ".MessageBox13"),MessageBoxButtons.OKCancel,MessageBoxIcon.Error);
					if (tryagain == DialogResult.OK)
						textBoxRelationsFolder.Focus();
					else
					{
						try
						{
						    // With no row selected, SelectedItems[0] throws, and the empty catch
						    // leaves the box as it is; the restart check below still runs.
						    ListViewItem Line = listViewRelations.SelectedItems[0];
							textBoxRelationsFolder.Text = Line.SubItems[1].Text;
						}
						catch (Exception){}
						listViewRelations_TextChanged(this, null);
					}
				}
				else
				{
					try
					{
						// When state is 0 the folder is written to the row without creating it;
						// for any other state util.createDirectories must return true first.
						if (state == 0)
						{
							ListViewItem Line = listViewRelations.SelectedItems[0];
							// Clearing the box after writing the row and then calling
							// listViewRelations_TextChanged updates the restart count from the
							// changed row.
							Line.SubItems[1].Text = textBoxRelationsFolder.Text;
							textBoxRelationsFolder.Text = "";
							listViewRelations_TextChanged(this, null);
						}
						else if (util.createDirectories(textBoxRelationsFolder.Text, false))
						{
							ListViewItem Line = listViewRelations.SelectedItems[0];
							Line.SubItems[1].Text = textBoxRelationsFolder.Text;
							textBoxRelationsFolder.Text = "";
							listViewRelations_TextChanged(this, null);
						}
						else
						{
							// When the directory cannot be created, the row keeps its old folder
							// and the box keeps the typed path, whichever button is pressed.
							DialogResult tryagain = MessageBox.Show(resourcem.GetString("ConfigurationForm.message34.text") + textBoxRelationsFolder.Text, resourcem.GetString(this.Name + ".MessageBox13"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
						}
					}
					catch (Exception){}
				}
			}
			else
				MessageBox.Show(this, resourcem.GetString(this.Name + ".MessageBoxDesc14"), resourcem.GetString(this.Name + ".MessageBox14"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Every path through this method ends here with false; its work is done through the
			// dialogs and the ListView changes above.
			return false;
		}

		/// <summary>
		/// Browse button click event for Relations
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonRelationsFolder_Click(object sender, System.EventArgs e)
		{
			// The browse dialog opens only when both the relation folder box and the base path box
			// already hold text.
			if ((textBoxRelationsFolder.Text != null)&&(textBoxRelationsFolder.Text.ToString().Length > 0)
				&& (textBoxBasePath.Text != null)&&(textBoxBasePath.Text.ToString().Length > 0))
			{
				FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
				if (!this.textBoxRelationsFolder.Text.ToString().StartsWith("\\\\"))
					folderBrowserDialog1.SelectedPath = this.textBoxRelationsFolder.Text.ToString();
				if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					textBoxRelationsFolder.Text = folderBrowserDialog1.SelectedPath;
					// The chosen folder goes through CheckRelationPath, which either writes it to
					// the selected row or shows the error dialog.
					CheckRelationPath();
					textBoxRelationsFolder.Focus();
				}
				folderBrowserDialog1.Dispose();
			}
		}

		/// <summary>
		/// Checking if the send relationship for the new folder already exists
		/// </summary>
		/// <param name="strNewFolder"></param>
		/// <param name="strNameOfRel"></param>
		/// <returns></returns>
		private bool CheckSendRelationship(string strNewFolder, ref string strNameOfRel)
		{
			// Returns true when no row from 1 up has this exact folder in column 1 and "OUT" in
			// column 2. On the first match it returns false and sets strNameOfRel from column 9.
			// The match is case-sensitive, unlike the String.Compare checks elsewhere.
			bool start = true;
			strNameOfRel = "";
			for (int i = 1; i < relationsList.GetLength(0); i++)
			{
				if (relationsList[i, 1] == strNewFolder && relationsList[i, 2] == "OUT")
				{
					start = false;
					strNameOfRel = relationsList[i, 9];
					break;
				}
			}
			return start;
		}

		/// <summary>
		/// OK button for relations tree
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonRelationsSet_Click(object sender, System.EventArgs e)
		{
			// Runs the same folder checks as CheckRelationPath; on success it writes the folder,
			// blocked flag and encoding into the selected row and passes the data of all rows to
			// ec.changeEncoding.
			string checkRes = null;
			bool start = true;
			CRelationCollection relationCollection = CRelationCollection.GetRelationCollection();

			if (relationCollection != null)
			{
				//Relations path has to be filled up
				if (textBoxRelationsFolder.Text.Trim().Length == 0)
				{
					start = false;
					checkRes = resourcem.GetString(this.Name + ".message1.text");
				}

				//With regular creatable path name
				for (int i = 0; i < System.IO.Path.InvalidPathChars.Length; i++)
				{
					if (this.textBoxRelationsFolder.Text.IndexOf(System.IO.Path.InvalidPathChars[i]) != -1)
					{
						start = false;
						checkRes = resourcem.GetString("ConfigurationForm.message2.text").Replace("$param0$", System.IO.Path.InvalidPathChars[i].ToString());
					}
				}

				if (start && String.Compare(this.textBoxBasePath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message3.text");
				}

				// The selected row is found first so that its direction decides which other rows
				// count as clashes in the second loop.
				CRelation actualRelation = null;
				if ((start == true) && (relationCollection.Count == listViewRelations.Items.Count))
				{
					for (int i = 0; i < listViewRelations.Items.Count; i++)
					{
						ListViewItem Line = listViewRelations.Items[i];
						if (Line.Selected == true)
						{
							actualRelation = relationCollection.GetRelationByName(Line.Text);
							i = listViewRelations.Items.Count;
						}
					}
					for (int i = 0; i < listViewRelations.Items.Count; i++)
					{
						ListViewItem Line = listViewRelations.Items[i];
						if (Line.Selected == false && actualRelation != null)
						{
							// An OUT relation clashes with any other row's folder (message4); an
							// IN relation clashes only with OUT rows (message5).
							if (actualRelation["Direction"].Equals("OUT"))
							{
								string strNewFolder = Line.SubItems[1].Text;
								if (String.Compare(strNewFolder, this.textBoxRelationsFolder.Text, true) == 0)
								{

									start = false;
									checkRes = resourcem.GetString("ConfigurationForm.message4.text").Replace("$param0$", Line.SubItems[0].Text);
								}
							}
							else if (actualRelation["Direction"].Equals("IN"))
							{
								if (relationCollection.GetRelationByName(Line.Text)["Direction"].Equals("OUT"))
								{
									string strNewFolder = Line.SubItems[1].Text;
									if (String.Compare(strNewFolder, this.textBoxRelationsFolder.Text, true) == 0)
									{

										start = false;
										checkRes = resourcem.GetString("ConfigurationForm.message5.text").Replace("$param0$",
											Line.SubItems[0].Text);
									}
								}
							}
						}
					}
				}

				//Activities path
				if (start && String.Compare(this.textBoxActivitiesPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message6.text");
				}

				//Errors path
				if (start && String.Compare(this.textBoxErrorsPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message7.text");
				}

				//Client logging path
				if (start && String.Compare(this.textBoxClientPath.Text, this.textBoxRelationsFolder.Text, true) == 0)
				{
					start = false;
					checkRes = resourcem.GetString("ConfigurationForm.message8.text");
				}

				if (start == false)
				{
					// The error text from the failed check is put in place of $message$ in the
					// dialog text.
					DialogResult tryagain = MessageBox.Show(resourcem.GetString(this.Name + ".MessageBoxDesc13").Replace("$message$", checkRes),resourcem.GetString(this.Name + ".MessageBox13"),MessageBoxButtons.OKCancel,MessageBoxIcon.Error);
					if (tryagain == DialogResult.OK)
						textBoxRelationsFolder.Focus();
					else
					{
						try
						{
							// With nothing selected this throws and the empty catch skips the
							// restore, so the typed text stays in the box.
							ListViewItem Line = listViewRelations.SelectedItems[0];
							textBoxRelationsFolder.Text = Line.SubItems[1].Text;
						}
						catch (Exception){}
						// The sender and e received by the click handler are passed on, unlike
						// CheckRelationPath, which passes this and null.
						listViewRelations_TextChanged(sender, e);
					}
				}
				else
				{
					try
					{
						ListViewItem Line = listViewRelations.SelectedItems[0];
						// The write-back needs a selected row; without one the exception is
						// swallowed and neither the row nor relationsList changes.
						Line.SubItems[1].Text = textBoxRelationsFolder.Text;
						// The text of sub-item 3 and its CustItem flag are set together, so the
						// label shown matches the flag read by listViewRelations_Click and
						// listViewRelations_TextChanged.
						if (checkBoxRelationsBlocked.Checked)
						{
							((CustItem)Line.SubItems[3]).Text = resourcem.GetString(this.Name + ".listViewRelations.blockDescYes");
							((CustItem)Line.SubItems[3]).setFlag(true);
						}
						else
						{
							((CustItem)Line.SubItems[3]).Text = resourcem.GetString(this.Name + ".listViewRelations.blockDescNo");
							((CustItem)Line.SubItems[3]).setFlag(false);
						}
						textBoxRelationsFolder.Text = "";
						checkBoxRelationsBlocked.Checked = false;
						Line.SubItems[2].Text = comboBox1.Text;
						// The encoding is stored twice: in sub-item 2 for display and in
						// relationsList column 12, which listViewRelations_Click reads back.
						relationsList[Line.Index + 1, 12] = comboBox1.Text;
					}
					catch (Exception){}

					try
					{
						// The table is built from every row, not just the edited one. With rows
						// whose ids are X and Y it holds id0 → X, id1 → Y, X → X's folder,
						// X_is_blocked → true or false, X_encoding → X's encoding text, and the
						// same three keys for Y.
						Hashtable param = new Hashtable();
						for (int i = 0; i < listViewRelations.Items.Count; i++)
						{
							ListViewItem lvi = listViewRelations.Items[i];
							// Sub-item 4 holds the row id, and the id is used as the prefix of
							// that row's keys, so two rows with the same id would overwrite each
							// other's entries.
							param["id" + i] = lvi.SubItems[4].Text;
							param[lvi.SubItems[4].Text] = lvi.SubItems[1].Text;
							if (((CustItem)lvi.SubItems[3]).getFlag())
								param[lvi.SubItems[4].Text + "_is_blocked"] = true;
							else
								param[lvi.SubItems[4].Text + "_is_blocked"] = false;

							param[lvi.SubItems[4].Text + "_encoding"] = lvi.SubItems[2].Text;
					}
						ec.changeEncoding(param);
					}
					catch
					{
						// Any exception from building the table or from ec.changeEncoding ends up
						// here; the row edits made above are kept.
						MessageBox.Show("Error ocured while saving encoding", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					// Re-evaluates the restart state from all rows after the edit.
					listViewRelations_TextChanged(sender, e);
				}
			}
			else
				MessageBox.Show(this, resourcem.GetString(this.Name + ".MessageBoxDesc14"), resourcem.GetString(this.Name + ".MessageBox14"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			// checkRes is a local, so this has no effect outside the method.
			checkRes = null;
		}

		/// <summary>
		/// Usage or nonusage
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxProxy_Click(object sender, EventArgs e)
		{
			// The proxy labels and text boxes follow the checkbox together; their values are kept
			// when they are disabled.
			if (checkBoxProxy.Checked)
			{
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
				labelProxyServer.Enabled = false;
				textBoxProxyServer.Enabled = false;
				labelProxyInfo.Enabled = false;
				labelProxyInfo2.Enabled = false;
				labelProxyPass.Enabled = false;
				labelProxyUser.Enabled = false;
				textBoxProxyPass.Enabled = false;
				textBoxProxyUser.Enabled = false;
			}
		}

		/// <summary>
		/// Enable/Disable text and edit for Scheduling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void enableDisableSchedulerChanged(object sender, System.EventArgs e)
		{
			// The daily time fields and the interval fields are never enabled at the same time:
			// Interval enables the interval fields, and any other choice enables the daily ones.
			if (radioButtonInterval.Checked)
			{
				numericUpDownDailyH.Enabled = false;
				numericUpDownDailyM.Enabled = false;
				labelInterval1.Enabled = true;
				labelInterval2.Enabled = true;
				labelInterval3.Enabled = true;
				numericUpDownIntervalH.Enabled = true;
				numericUpDownIntervalM.Enabled = true;
			}
			else
			{
				numericUpDownDailyH.Enabled = true;
				numericUpDownDailyM.Enabled = true;
				labelInterval1.Enabled = false;
				labelInterval2.Enabled = false;
				labelInterval3.Enabled = false;
				numericUpDownIntervalH.Enabled = false;
				numericUpDownIntervalM.Enabled = false;
			}
			// The auto group depends only on radioButtonRunAuto, separately from the daily or
			// interval choice above.
			if (radioButtonRunAuto.Checked)
				groupBoxAuto.Enabled = true;
			else
				groupBoxAuto.Enabled = false;
		}

		/// <summary>
		/// Visibility for different show logs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void visibleLogsChanged(object sender, System.EventArgs e)
		{
			// Exactly one log group is visible; when neither Activities nor Errors is checked, the
			// client log group is shown.
			if(radioButtonActivities.Checked)
			{
				groupBoxActivities.Visible = true;
				groupBoxErrors.Visible = false;
				groupBoxClientmg.Visible = false;
			}
			else if (radioButtonErrors.Checked)
			{
				groupBoxActivities.Visible = false;
				groupBoxErrors.Visible = true;
				groupBoxClientmg.Visible = false;
			}
			else
			{
				groupBoxActivities.Visible = false;
				groupBoxErrors.Visible = false;
				groupBoxClientmg.Visible = true;
			}
		}

		/// <summary>
		/// Browse button click for activities path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonActivitiesPath_Click(object sender, EventArgs e)
		{
			bool start=true;
			FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();			
			if(!textBoxActivitiesPath.Text.ToString().StartsWith("\\\\"))
				folderBrowserDialog1.SelectedPath = textBoxActivitiesPath.Text.ToString();
			// The dialog reopens as long as textBoxActivitiesPath_Leave returns true, and stops
			// when it returns false or the user cancels; the text box keeps the last folder
			// chosen.
			while (start)
				if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					this.textBoxActivitiesPath.Text = folderBrowserDialog1.SelectedPath;
					start = textBoxActivitiesPath_Leave();
				}
				else
					start = false;
			folderBrowserDialog1.Dispose();
		}

		/// <summary>
		/// Browse button click for error path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonErrorsPath_Click(object sender, EventArgs e)
		{
			bool start=true;
			FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
			if(!textBoxErrorsPath.Text.ToString().StartsWith("\\\\"))
				folderBrowserDialog1.SelectedPath = textBoxErrorsPath.Text.ToString();
			// Same retry loop as for the activities path, driven by textBoxErrorsPath_Leave.
			while (start)
				if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					this.textBoxErrorsPath.Text = folderBrowserDialog1.SelectedPath;
					start = textBoxErrorsPath_Leave();
				}
				else
					start = false;
			folderBrowserDialog1.Dispose();
		}

		/// <summary>
		/// Browse button click for client log path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonClientPath_Click(object sender, EventArgs e)
		{
			bool start=true;
			FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();			
			if(!textBoxClientPath.Text.ToString().StartsWith("\\\\"))
				folderBrowserDialog1.SelectedPath = textBoxClientPath.Text.ToString();
			while (start)
				if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					this.textBoxClientPath.Text = folderBrowserDialog1.SelectedPath;
					// Focus is set on the client path box before its Leave check runs; the loop
					// repeats while textBoxClientPath_Leave returns true.
					textBoxClientPath.Focus();
					start = textBoxClientPath_Leave();
				}
				else
					start = false;
			folderBrowserDialog1.Dispose();
		}

		/// <summary>
		/// Base path changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxBasePath_TextChanged(object sender, EventArgs e)
		{
			// The count changes only when the match state changes. Typing several different paths
			// counts once, and going back to SharedData.relations_basePath removes that one count.
			if(this.textBoxBasePath.Text != SharedData.relations_basePath)
			{
				if (restart_relations_basePath == false)
				{
					needRestart++;
					restart_relations_basePath = true;
				}
			}
			else
			{
				// The text color is reset only when the text matches the stored value; a different
				// value keeps whatever color it has.
				this.textBoxBasePath.ForeColor = System.Drawing.SystemColors.WindowText;
				if (restart_relations_basePath == true)
				{
					needRestart--;
					restart_relations_basePath = false;
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// Relation structure was modified
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewRelations_TextChanged(object sender, EventArgs e)
		{
			// Needs at least one relation row besides row 0. Row i is compared with list item i-1,
			// so the list must have at least GetLength(0)-1 items.
			if ((relationsList != null) && (relationsList.GetLength(0) > 1))
			{
				bool needRestart_relationsList2 = false;
				for (int i = 1; i < relationsList.GetLength(0); i++)
				{
					ListViewItem lvi = listViewRelations.Items[i-1];

					bool eltres = false;
					// The exact (case-sensitive) folder text is compared with column 1 of
					// relationsList.
					if (!lvi.SubItems[1].Text.Equals(relationsList[i, 1]))
						eltres = true;
					// Counts as a difference unless the flag is set and column 11 is "true", or
					// the flag is clear and column 11 is "false". A flag that is set with "false"
					// stored, or any other text in column 11, is a difference.
					if (!(((CustItem)lvi.SubItems[3]).getFlag() && relationsList[i, 11].Equals("true"))
						&& !(!((CustItem)lvi.SubItems[3]).getFlag() && relationsList[i, 11].Equals("false")))
						eltres = true;

					if (eltres == true)
						needRestart_relationsList2 = true;
				}

				// All relation rows together share one flag, so any number of changed rows adds
				// just 1 to needRestart.
				if (needRestart_relationsList2 == true)
				{
					if (restart_relationsList == false)
					{
						needRestart++;
						restart_relationsList = true;
					}
				}
				else
				{
					if (restart_relationsList == true)
					{
						needRestart--;
						restart_relationsList = false;
					}
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// EDI Webservice URL changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxEDIWebServiceURL_TextChanged(object sender, EventArgs e)
		{
			// Same once-only count as the other settings. For example, changing the URL from its
			// stored value raises needRestart from 0 to 1; editing it further keeps it at 1;
			// restoring it lowers it to 0.
			if (this.textBoxEDIWebServiceURL.Text != SharedData.authorization_EDIWebServiceURL)
			{
				if (restart_authorization_EDIWebServiceURL == false)
				{
					needRestart++;
					restart_authorization_EDIWebServiceURL = true;
				}
			}
			else
			{
				if (restart_authorization_EDIWebServiceURL == true)
				{
					needRestart--;
					restart_authorization_EDIWebServiceURL = false;
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// User authentication - ID
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxAuthID_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Should we use proxy?
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxProxy_CheckedChanged(object sender, EventArgs e)
		{
			// A difference is counted when the checkbox state differs from
			// SharedData.authorization_proxy_enabled.
			if ((checkBoxProxy.Checked == true && SharedData.authorization_proxy_enabled == false)
				|| (checkBoxProxy.Checked == false && SharedData.authorization_proxy_enabled == true))
			{
				if (restart_authorization_proxy_enabled == false)
				{
					needRestart++;
					restart_authorization_proxy_enabled = true;
				}
			}
			else
			{
				if (restart_authorization_proxy_enabled == true)
				{
					needRestart--;
					restart_authorization_proxy_enabled = false;
				}
			}

			if (checkBoxProxy.Checked == true)
			{
				// When the proxy is on, the server, user and password fields are compared again,
				// so any differences in them are counted.
				textBoxProxyServer_TextChanged(sender, e);
				textBoxProxyUser_TextChanged(sender, e);
				textBoxProxyPass_TextChanged(sender, e);
			}
			else
			{
				// When the proxy is off, counts held by the three proxy fields are removed, so
				// their text no longer forces a restart.
				if (restart_authorization_proxy_server == true)
				{
					needRestart--;
					restart_authorization_proxy_server = false;
				}
				if (restart_authorization_proxy_user == true)
				{
					needRestart--;
					restart_authorization_proxy_user = false;
				}
				if (restart_authorization_proxy_pass == true)
				{
					needRestart--;
					restart_authorization_proxy_pass = false;
				}
			}

			setRestartLabel();
		}

		/// <summary>
		/// Proxy server changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxProxyServer_TextChanged(object sender, EventArgs e)
		{
			// The exact text is compared, so a change in case alone also counts as a difference.
			if (this.textBoxProxyServer.Text != SharedData.authorization_proxy_server)
			{
				if (restart_authorization_proxy_server == false)
				{
					needRestart++;
					restart_authorization_proxy_server = true;
				}
			}
			else
			{
				if (restart_authorization_proxy_server == true)
				{
					needRestart--;
					restart_authorization_proxy_server = false;
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// Proxy user changed 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxProxyUser_TextChanged(object sender, EventArgs e)
		{
			// Same once-only counting as the proxy server field, compared with
			// SharedData.authorization_proxy_user.
			if (this.textBoxProxyUser.Text != SharedData.authorization_proxy_user)
			{
				if (restart_authorization_proxy_user == false)
				{
					needRestart++;
					restart_authorization_proxy_user = true;
				}
			}
			else
			{
				if (restart_authorization_proxy_user == true)
				{
					needRestart--;
					restart_authorization_proxy_user = false;
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// Proxy authentication password changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxProxyPass_TextChanged(object sender, EventArgs e)
		{
			// Same once-only counting, compared with SharedData.authorization_proxy_pass.
			if (this.textBoxProxyPass.Text != SharedData.authorization_proxy_pass)
			{
				if (restart_authorization_proxy_pass == false)
				{
					needRestart++;
					restart_authorization_proxy_pass = true;
				}
			}
			else
			{
				if (restart_authorization_proxy_pass == true)
				{
					needRestart--;
					restart_authorization_proxy_pass = false;
				}
			}
			setRestartLabel();
		}

		/// <summary>
		/// Checking min-max value for hours
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownH_ValueChanged(object sender, EventArgs e)
		{
			// Keeps the daily hour within 0 to 23; for example, 25 becomes 23.
			if (numericUpDownDailyH.Value < 0)
				numericUpDownDailyH.Value = 0;
			if (numericUpDownDailyH.Value > 23)
				numericUpDownDailyH.Value = 23;
		}

		/// <summary>
		/// Checking min-max value for minutes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownM_ValueChanged(object sender, EventArgs e)
		{
			//Checking min-max values
			if (radioButtonDaily.Checked)
			{
				// With Daily selected, the daily minute is kept within 0 to 59.
				if (numericUpDownDailyM.Value < 0)
					numericUpDownDailyM.Value = 0;
				if (numericUpDownDailyM.Value > 59)
					numericUpDownDailyM.Value = 59;
			}
			else
			{
				// Otherwise the interval minute is kept within 10 to 60, so 5 becomes 10 and 75
				// becomes 60; the daily minute is not checked in this case.
				if (numericUpDownIntervalM.Value < 10)
					numericUpDownIntervalM.Value = 10;
				if (numericUpDownIntervalM.Value > 60)
					numericUpDownIntervalM.Value = 60;
			}
		}

		/// <summary>
		/// Buffering enabled/disabled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxLogsBuffering_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Max length of logs changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownMaxLogLength_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Max disk usage time changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownMaxLogLife_ValueChanged(object sender, EventArgs e)
		{
		}

	}
}
