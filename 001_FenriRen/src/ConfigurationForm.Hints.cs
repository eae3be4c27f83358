/*
 * Shows a localized hint in the status-bar panel when the mouse enters a settings control, and
 * clears it through clearStatusBar. It also relabels every control from resource keys built from
 * the form and control names. It builds a grid of language radio buttons with pictures from a
 * LanguagesList, and later updates those same controls in place. It drives in-place editing of
 * listViewRelations through the shared Editors array. Smaller handlers fill the encoding and
 * line-ending combo boxes and keep linked numeric fields and panels consistent.
 */
#region VisualStudio code
namespace FenriRen
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.VisualBasic;
	
	public partial class ConfigurationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each MouseEnter handler shows the resource string keyed "ConfigurationForm." plus the
		/// handler's own name, so renaming a handler means renaming its resource entry too.
		/// </summary>
		private void textBoxProxyServer_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxProxyServer_MouseEnter");
		}

		private void textBoxProxyUser_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxProxyUser_MouseEnter");
		}

		private void textBoxProxyPass_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxProxyPass_MouseEnter");
		}

		private void radioButtonRunManual_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonRunManual_MouseEnter");
		}

		private void radioButtonRunAuto_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonRunAuto_MouseEnter");
		}

		private void radioButtonDaily_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonDaily_MouseEnter");
		}

		private void radioButtonInterval_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonInterval_MouseEnter");
		}

		private void checkBoxLogsBuffering_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.checkBoxLogsBuffering_MouseEnter");
		}

		private void numericUpDownMaxLogLength_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownMaxLogLength_MouseEnter");
		}

		private void numericUpDownMaxLogLife_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownMaxLogLife_MouseEnter");
		}

		private void radioButtonActivities_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonActivities_MouseEnter");
		}

		private void radioButtonErrors_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonErrors_MouseEnter");
		}

		private void radioButtonClient_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonClient_MouseEnter");
		}

		private void textBoxActivitiesPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxActivitiesPath_MouseEnter");
		}

		private void textBoxErrorsPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxErrorsPath_MouseEnter");
		}

		private void textBoxClientPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxClientPath_MouseEnter");
		}

		private void buttonActivitiesPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.buttonActivitiesPath_MouseEnter");
		}

		private void buttonErrorsPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.buttonErrorsPath_MouseEnter");
		}

		private void buttonClientPath_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.buttonClientPath_MouseEnter");
		}

		private void textBoxClientFilePrefix_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxClientFilePrefix_MouseEnter");
		}

		private void textBoxActivitiesFilePrefix_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxActivitiesFilePrefix_MouseEnter");
		}

		private void textBoxErrorsFilePrefix_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxErrorsFilePrefix_MouseEnter");
		}

		private void comboBoxActivitiesLevel_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.comboBoxActivitiesLevel_MouseEnter");
		}

		private void comboBoxErrorsLevel_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.comboBoxErrorsLevel_MouseEnter");
		}

		private void comboBoxClientLevel_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.comboBoxClientLevel_MouseEnter");
		}

		private void checkBoxEnabled_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.checkBoxEnabled_MouseEnter");
		}

		private void textBoxAlertsSMTP_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxAlertsSMTP_MouseEnter");
		}
		
		private void textBoxAlertsFrom_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxAlertsFrom_MouseEnter");
		}

		private void textBoxAlertsTo_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.textBoxAlertsTo_MouseEnter");
		}

		private void comboBoxAlertsLevel_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.comboBoxAlertsLevel_MouseEnter");
		}

		private void numericUpDownStatusesCount_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownStatusesCount_MouseEnter");
		}

		private void numericUpDownStatusesAge_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownStatusesAge_MouseEnter");
		}

		private void checkBoxRefreshStatusesList_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.checkBoxRefreshStatusesList_MouseEnter");

		}

		private void numericUpDownDeleteAge_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownDeleteAge_MouseEnter");
		}

		private void radioButtonFNF0_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonFNF0_MouseEnter");
		}

		private void radioButtonFNF1_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonFNF1_MouseEnter");
		}

		private void radioButtonFNF2_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonFNF2_MouseEnter");
		}

		private void radioButtonFNF3_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonFNF3_MouseEnter");
		}

		private void radioButtonFNF4_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.radioButtonFNF4_MouseEnter");
		}

		private void numericUpDownItemsVisibleCount_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownItemsVisibleCount_MouseEnter");
		}

		private void numericUpDownTCPportNumber_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownTCPportNumber_MouseEnter");
		}

		private void numericUpDownServiceTimeout_MouseEnter(object sender, System.EventArgs e)
		{
			statusBarPanelInfo.Text=resourcem.GetString("ConfigurationForm.numericUpDownServiceTimeout_MouseEnter");
		}
		
		/// <summary>
		/// Has the EventHandler signature, so one method can be attached to many controls' events
		/// to remove the text left by the MouseEnter handlers.
		/// </summary>
		private void clearStatusBar(object sender,System.EventArgs e)
		{
			statusBarPanelInfo.Text="";
		}
		

		/// <summary>
		/// Column headers get keys ending in their index: column 2 reads "&lt;form
		/// Name&gt;.listViewRelations.header2". The caption uses "&lt;form Name&gt;.Text", and then
		/// every control in collect and all its descendants is relabelled. Keys use this.Name
		/// rather than the class name, and only the control's own Name, not its parents' names, so
		/// two nested controls with the same Name get the same text.
		/// </summary>
		public void iterateThroughControls(System.Windows.Forms.Control.ControlCollection collect)
		{
			foreach (ColumnHeader c in this.listViewRelations.Columns)
				c.Text=resourcem.GetString(this.Name+".listViewRelations.header"+c.Index);
			this.Text=resourcem.GetString(this.Name+".Text");
			foreach (Control ctrl in collect)
			{
				ctrl.Text=resourcem.GetString(this.Name+"."+ctrl.Name+".Text");
				iterateThroughControlsRec(ctrl.Controls);
			}
		}
		/// <summary>
		/// Walks depth-first: a control is relabelled before its children, using the same flat key
		/// pattern as the caller.
		/// </summary>
		private void iterateThroughControlsRec(System.Windows.Forms.Control.ControlCollection collect)
		{
			foreach (Control ctrl in collect)
			{
				ctrl.Text=resourcem.GetString(this.Name+"."+ctrl.Name+".Text");
				iterateThroughControlsRec(ctrl.Controls);
			}
		}

		/// <summary>
		/// Lays out at most maxRow languages in columns of eight, each as a 32x32 picture with a
		/// radio button to its right. Each pair is recorded in tableLanguagesRadioButtons in table
		/// order for regenerateLanguagesButtons. Each table row is read as [display text, language
		/// name, optional image]; rows with fewer than three elements get no controls but still use
		/// up a grid slot.
		/// </summary>
		private void generateLanguagesButtons(LanguagesList table, GroupBox gb1)
		{
			int vzdial=30; // vzdialenost medzi RadioButtonmi
			int maxRow=24; // maxim.sirka panelu
			// Caps the count at the table size; entries past 24 get no button.
			if (maxRow>table.Count) maxRow=table.Count;
			// With zero or one language, no selector is built at all.
			if (maxRow>1)
			{
				// Both lists are read by cursor, so they are rewound before reading.
				table.toBeginning();
				tableLanguagesRadioButtons.toBeginning();
				for(int i=0;i<maxRow;i++)
				{
					object [] tableObj=table.getNext();
					if (tableObj.Length>2)
					{
						PictureBox pictureBox1 = new PictureBox();
						RadioButton radioButton1 = new RadioButton();
						
						// The column is i/8 and the row is i%8. For example, i=10 gives column 1,
						// row 2, so the button sits at (195, 80) and its picture at (160, 80).
						radioButton1.Location = new System.Drawing.Point(45+(i/8)*(150), 20+(i%(8))*vzdial);
						pictureBox1.Location = new System.Drawing.Point(10+(i/8)*(150), 20+(i%(8))*vzdial);
						radioButton1.TabIndex = i+1;

						pictureBox1.Size = new System.Drawing.Size(32, 32);
						if (tableObj[2]!=null) pictureBox1.Image = (Image)tableObj[2];
						// Preselects the button whose language name matches the language in use.
						if (app.Languages.CurrentLanguage.Equals(tableObj[1])) radioButton1.Checked=true;
						// The language name, not the display text, becomes the control Name that
						// languages_Click passes on.
						radioButton1.Name=(string)(tableObj[1]);
						radioButton1.Text=(string)(tableObj[0]);
						radioButton1.Size = new System.Drawing.Size(100,20);
						gb1.Controls.Add(radioButton1);
						gb1.Controls.Add(pictureBox1);
						radioButton1.Click += new System.EventHandler(this.languages_Click);
						// Stored as (text, radio button, picture); regenerateLanguagesButtons
						// reads the controls back from positions 1 and 2.
						tableLanguagesRadioButtons.Add(radioButton1.Text,radioButton1,pictureBox1);
					}
				}
			}
		}
		/// <summary>
		/// Updates the controls made by generateLanguagesButtons instead of creating new ones, for
		/// example to show new display names. It advances the table and the stored controls in
		/// step, pairing the i-th table row with the i-th stored pair, so both lists must be in the
		/// same order.
		/// </summary>
		private void regenerateLanguagesButtons(LanguagesList table, GroupBox gb1)
		{
			int vzdial=30; // vzdialenost medzi RadioButtonmi
			int maxRow=24; // maxim.sirka panelu
			if (maxRow>table.Count) maxRow=table.Count;
			
				
				table.toBeginning();
				tableLanguagesRadioButtons.toBeginning();
				for(int i=0;i<maxRow;i++)
				{
					object [] tableObj=table.getNext();
					object [] guiObj=tableLanguagesRadioButtons.getNext();
					if (tableObj.Length>2)
					{
						PictureBox pictureBox1=(PictureBox)guiObj[2];
						RadioButton radioButton1=(RadioButton)guiObj[1];
						// Only ever sets Checked to true; with the default auto-check, radio
						// buttons in the same group box uncheck their siblings.
						if (app.Languages.CurrentLanguage.Equals(tableObj[1])) radioButton1.Checked=true;
						radioButton1.Name=(string)(tableObj[1]);
						radioButton1.Text=(string)(tableObj[0]);
						if (tableObj[2]!=null) pictureBox1.Image = (Image)tableObj[2];
					}
				}
		}
			
		/// <summary>
		/// event funkcia pre radiobutton, ak je ict. zmeni jazyk v aplikacii
		/// </summary>
		private void languages_Click(object sender, System.EventArgs e) 
		{
			int maxRow=24; // maxim.sirka panelu
			if (tableLanguages.Count<maxRow) maxRow=tableLanguages.Count;
			// The cast needs this handler to be attached only to radio buttons, as
			// generateLanguagesButtons does.
			RadioButton radioButtonsSender=(System.Windows.Forms.RadioButton)sender;  // sender naplnime objektom ktory vyvolal udalost (ktory kliklt mys)
			// Acts only on a checked button, handing app.changeLanguage the Name that was set from
			// the table's language name.
			if (radioButtonsSender.Checked)
			{
				app.changeLanguage(radioButtonsSender.Name);
			}
		}


		private void tabControlConf_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		
		public void generateLanguagesButt()
		{
			this.generateLanguagesButtons(tableLanguages,this.groupBoxLanguages);
		}
		public void regenerateLanguagesButt()
		{
			this.regenerateLanguagesButtons(tableLanguages,this.groupBoxLanguages);
		}

		/// <summary>
		/// Runs only when the form becomes visible, not when it is hidden; each time, settings are
		/// reloaded through setParams and setDefaultLocalParams before the restart label is set.
		/// </summary>
		private void ConfigurationForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				setParams();
				setDefaultLocalParams();

				setRestartLabel(); //po nacitani params
			}
		}

		/// <summary>
		/// An Exception subclass carrying only a message.
		/// </summary>
		public class ChangedSettingOutRelException:Exception
		{
			public ChangedSettingOutRelException(string strMessage):base(strMessage){}
		}
		/// <summary>
		/// Calls EndEditing(true) on listViewRelations as soon as an editor's selected value
		/// changes, so the edit finishes on the pick itself.
		/// </summary>
		private void control_SelectedValueChanged(object sender, System.EventArgs e)
		{	
				listViewRelations.EndEditing(true);
		}

		
		/// <summary>
		/// Only subitems 2, 3 and 5 open an editor. Editors is indexed by subitem, so Editors[3]
		/// must be a CheckBox and subitem 3 of every row a CustItem, or the casts throw
		/// InvalidCastException.
		/// </summary>
		private void listViewEx1_SubItemClicked(object sender, ListViewCust.SubItemEventArgs e)
		{

			// Before the block column is edited, the check box is preset from the row's stored
			// flag and the cell shows the checkBoxRelationsBlocked caption.
			if (e.SubItem==3)
			{
				if (((CustItem)e.Item.SubItems[e.SubItem]).getFlag()) ((CheckBox)Editors[e.SubItem]).Checked=true;
				else ((CheckBox)Editors[e.SubItem]).Checked=false;
				e.Item.SubItems[e.SubItem].Text=resourcem.GetString(this.Name+".checkBoxRelationsBlocked.Text");;
			}
			if (e.SubItem==2 || e.SubItem==3 || e.SubItem==5)
                  this.listViewRelations.StartEditing(Editors[e.SubItem],e.Item,e.SubItem);
		}

		/// <summary>
		/// Runs when an edit closes and decides the text left in the cell.
		/// </summary>
		private void listViewEx1_SubItemEndEditing(object sender, ListViewCust.SubItemEndEditingEventArgs e)
		{
			// An emptied subitem 2 shows "UTF-8" and an emptied subitem 5 shows "Default", so
			// neither is left blank; only the displayed text changes.
			if (e.SubItem==2 && e.DisplayText=="") e.DisplayText="UTF-8";
			if (e.SubItem==5 && e.DisplayText=="") e.DisplayText="Default";
			// For the block column, the check box state is written back to the CustItem flag and
			// the text becomes blockDescYes or blockDescNo. For example, an unchecked box gives
			// flag false and the blockDescNo text.
			if (e.SubItem==3) 
				if (((CheckBox)Editors[e.SubItem]).Checked)
				{
					((CustItem)e.Item.SubItems[e.SubItem]).setFlag(true);
					e.DisplayText=resourcem.GetString(this.Name+".listViewRelations.blockDescYes");
				}
				else 
				{
					e.DisplayText=resourcem.GetString(this.Name+".listViewRelations.blockDescNo");
					((CustItem)e.Item.SubItems[e.SubItem]).setFlag(false);
				}
		}
		/// <summary>
		/// Adds three EndlineItem2 entries with codes 0, 1 and 2 in that order, labelled from
		/// resources; listViewRelations_EndEditCustAction later copies the chosen code through
		/// getFlag. Items are appended, so each call adds three more.
		/// </summary>
		private void fillComboBoxEndline()
		{
			EndlineItem2 ei;
			ei=new EndlineItem2(resourcem.GetString(this.Name+".listViewRelations.EndlineDefault"),0);
			this.comboBox2.Items.Add(ei);
			this.comboBox2.Items.Add(new EndlineItem2(resourcem.GetString(this.Name+".listViewRelations.EndlineWindows"),1));
			this.comboBox2.Items.Add(new EndlineItem2(resourcem.GetString(this.Name+".listViewRelations.EndlineUnix"),2));
		}
		/// <summary>
		/// Offers only encodings the runtime can supply. Each GetEncoding call that throws is
		/// swallowed and its name left out, while a counts the ones that succeed. For example, if
		/// code page 1254 were unavailable, a ends at 10 and the later names shift down one slot.
		/// The combo box gets the label strings, not Encoding objects.
		/// </summary>
		private void fillComboBoxEncoding()
		{
			// Sized for more than the eleven probes, so a never runs past the end.
			object [] items1=new object[14];
			int a=0;
			System.Text.Encoding e;
			try 
			{
				e = System.Text.Encoding.GetEncoding(1250);
				items1[a]="Windows-1250";
				a++;
			}
			catch
			{}
			System.Text.Encoding e2;
			try 
			{
				e2 = System.Text.Encoding.GetEncoding(1251);
				items1[a]="Windows-1251";
				a++;
			}
			catch
			{}
			System.Text.Encoding e3;
			try 
			{
				e3 = System.Text.Encoding.GetEncoding(1252);
				items1[a]="Windows-1252";
				a++;
			}
			catch
			{}
			System.Text.Encoding e4;
			try 
			{
				e4 = System.Text.Encoding.GetEncoding(1254);
				items1[a]="Windows-1254";
				a++;
			}
			catch
			{}
			System.Text.Encoding e5;
			try 
			{
				e5 = System.Text.Encoding.GetEncoding(1257);
				items1[a]="Windows-1257";
				a++;
			}
			catch
			{}
			System.Text.Encoding e6;
			try 
			{
				e6 = System.Text.Encoding.GetEncoding("ISO-8859-1");
				items1[a]="ISO-8859-1";
				a++;
			}
			catch
			{}
			System.Text.Encoding e7;
			try 
			{
				e7 = System.Text.Encoding.GetEncoding("ISO-8859-2");
				items1[a]="ISO-8859-2";
				a++;
			}
			catch
			{}
			System.Text.Encoding e8;
			try 
			{
				e8 = System.Text.Encoding.GetEncoding("ISO-8859-4");
				items1[a]="ISO-8859-4";
				a++;
			}
			catch
			{}
			System.Text.Encoding e9;
			try 
			{
				e9 = System.Text.Encoding.GetEncoding("ISO-8859-5");
				items1[a]="ISO-8859-5";
				a++;
			}
			catch
			{}
			System.Text.Encoding e10;
			try 
			{
				e10 = System.Text.Encoding.GetEncoding("ISO-8859-9");
				items1[a]="ISO-8859-9";
				a++;
			}
			catch
			{}
			System.Text.Encoding e11;
			try 
			{
				e11 = System.Text.Encoding.GetEncoding("IBM852");
				items1[a]="IBM852";
				a++;
			}
			catch
			{}

            // Copying only the first a entries keeps the unused null slots out of AddRange, which
            // rejects null items.
            object[] items=new object[a];
			for (int i=0;i<a;i++) items[i]=items1[i];
			comboBox1.Items.AddRange(items);
		}
		
		
	
	

		/// <summary>
		/// Keeps the status age strictly above the refresh value: refresh 5 with age 5 raises age
		/// to 6, while age 8 is left alone. If refresh plus one exceeds
		/// numericUpDownStatusesAge.Maximum, the assignment throws ArgumentOutOfRangeException.
		/// </summary>
		private void numericUpDownStatusesRefresh_ValueChanged(object sender, System.EventArgs e)
		{
			if (numericUpDownStatusesAge.Value<=numericUpDownStatusesRefresh.Value)
				numericUpDownStatusesAge.Value=numericUpDownStatusesRefresh.Value+1;
		}
	

		/// <summary>
		/// When the edited subitem is an EndlineItem, copies into it the code of the EndlineItem2
		/// chosen in the editor. ctrl must therefore be a ComboBox holding EndlineItem2 entries, as
		/// filled by fillComboBoxEndline.
		/// </summary>
		private void listViewRelations_EndEditCustAction(System.Windows.Forms.ListViewItem item, int index, object ctrl)
		{
			if (item.SubItems[index] is EndlineItem)  
				((EndlineItem)item.SubItems[index]).setFlag(((EndlineItem2)((ComboBox)ctrl).SelectedItem).getFlag());
		}

		/// <summary>
		/// Reads RBTimer rather than sender, so every radio button wired here gives the same
		/// result. When shown, panelTimer is raised and then groupBox2, leaving groupBox2 on top
		/// where they overlap. When hidden, panelTimer is sent back and then groupBox2, leaving
		/// groupBox2 at the very back.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (RBTimer.Checked)
			{
				this.panelTimer.Visible=true;
				this.panelTimer.BringToFront();
				this.groupBox2.BringToFront();
			}
			else
			{
				this.panelTimer.Visible=false;
				this.panelTimer.SendToBack();
				this.groupBox2.SendToBack();
			}
		}

	
		

		private void advHourFrom_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advHourFrom.Value);
			if (x<0) x=0;
			if (x>23) x=23;
		}

		private void advHourTo_ValueChanged(object sender, System.EventArgs e)
		{
				
		}

		private void advHourTo_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advHourTo.Value);
			if (x<0) x=0;
			if (x>23) x=23;

		}

		private void advHours_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advHours.Value);
			if (x<1) x=1;
			if (x>10) x=10;
		}

		private void advMinutes1_ValueChanged(object sender, System.EventArgs e)
		{
			
		}

		private void advMinutes1_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes1.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		private void advMinutes2_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes2.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		private void advMinutes3_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes3.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		private void advMinutes4_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes4.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		private void advMinutes5_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes5.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		private void advMinutes6_Leave(object sender, System.EventArgs e)
		{
			int x= (int)(advMinutes6.Value);
			if (x<0) x=0;
			if (x>59) x=59;
		}

		/// <summary>
		/// Limits nudADDStatuses to 0 to 10 when focus leaves; for example, 12 becomes 10 and -3
		/// becomes 0.
		/// </summary>
		private void nudADDStatuses_Leave(object sender, System.EventArgs e)
		{
			if ((int) (nudADDStatuses.Value)<0) nudADDStatuses.Value=0;
			if ((int) (nudADDStatuses.Value)>10) nudADDStatuses.Value=10;
		}

		/// <summary>
		/// nudADDStatuses is editable only while CBSTatuses is checked.
		/// </summary>
		private void CBSTatuses_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!CBSTatuses.Checked) nudADDStatuses.Enabled=false;
			else nudADDStatuses.Enabled=true;
		}
	}
}

#endregion VisualStudio code
