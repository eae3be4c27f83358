/*
 * Builds and fills a Windows Forms configuration window whose relations tab is a custom list view
 * with per-column editor controls. The constructor creates that list view, its hidden endline
 * combo box and its column headers around InitializeComponent. It then wires click and sub-item
 * editing events, stores the shared objects, and loads values through setDefaultLocalParams
 * followed by setParams. setDefaultLocalParams clears a counter and a set of per-setting restart
 * flags. setZakladkaRelacje rebuilds the relations list from rel.xml under the base path held in
 * SharedData.
 */
namespace FenriRen
{
	using System;
	using System.Text;
    using System.Net.Security;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ServiceProcess;
    using TalbeNix;

	/// <summary>
	/// Configuration window
	/// </summary>
	public partial class ConfigurationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Values for the state field, which starts as Standard_Config (0) and is overwritten by
		/// the constructor's p_state argument.
		/// </summary>
		public const int Error_Recovery			= 1;
		public const int Standard_Config		= 0;

		/// <summary>
		/// Editor controls for listViewRelations, indexed by column position; filled in the
		/// constructor, with null where a column has no control in this array.
		/// </summary>
		private System.Windows.Forms.Control[] Editors;
		public string		stateType;						
		private ECMain			ec;
		private DataForm	df;
		private int state = Standard_Config;
		/// <summary>
		/// Rows returned by XMLProcessing.getRelationsEntries; setZakladkaRelacje skips row 0 and
		/// uses columns 0, 1, 9, 11, 12 and 13 of every later row.
		/// </summary>
		private string[,]	relationsList;
		/// <summary>
		/// Only reset to 0 in the code here, by setDefaultLocalParams, together with the restart_
		/// flags below.
		/// </summary>
		int	needRestart;
		/// <summary>
		/// One flag per setting; setDefaultLocalParams sets all fifteen to false.
		/// </summary>
		bool	restart_relations_basePath;
		bool	restart_relationsList;
		bool	restart_authorization_EDIWebServiceURL;
		bool	restart_authorization_proxy_enabled;
		bool	restart_authorization_proxy_server;
		bool	restart_authorization_proxy_user;
		bool	restart_authorization_proxy_pass;
		bool	restart_logsBuffering;
		bool	restart_logger_activityPath;
		bool	restart_logger_errorsPath;
		bool	restart_logger_clientPath;
		bool	restart_logger_activityFilePrefix;
		bool	restart_logger_errorsFilePrefix;
		bool	restart_logger_clientFilePrefix;
		bool	restart_tcp_portNumber;
		CustomResources resourcem;
		ECAppMain app;
		/// <summary>
		/// Starts as an empty list, while tableLanguages stays null until the constructor copies
		/// app.Languages into it.
		/// </summary>
		LanguagesList tableLanguagesRadioButtons = new LanguagesList();
		LanguagesList tableLanguages = null;
		System.Windows.Forms.StatusBar statusBar1;
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.TabControl tabControlConf;
		private System.Windows.Forms.TabPage tabPageRelations;
		private System.Windows.Forms.TabPage tabPageAuth;
		private System.Windows.Forms.TabPage tabPageScheduler;
		private System.Windows.Forms.TabPage tabPageDosc;
		private System.Windows.Forms.TabPage tabPageOther;
		private System.Windows.Forms.TabPage tabPageLogs;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxProxyPass;
		private System.Windows.Forms.TextBox textBoxProxyUser;
		private System.Windows.Forms.Label labelProxyPass;
		private System.Windows.Forms.Label labelProxyUser;
		private System.Windows.Forms.Label labelProxyInfo2;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.StatusBarPanel statusBarPanelInfo;
		private System.Windows.Forms.Button buttonBasePath;
		private System.Windows.Forms.TextBox textBoxBasePath;
		private ListViewCust.ListViewCust listViewRelations;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button buttonRelationsFolder;
		private System.Windows.Forms.CheckBox checkBoxRelationsBlocked;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.TextBox textBoxRelationsFolder;
		private System.Windows.Forms.Button buttonRelationsSet;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonRestore;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.TextBox textBoxAuthPass;
		private System.Windows.Forms.CheckBox checkBoxAuthRemember;
		private System.Windows.Forms.TextBox textBoxAuthID;
		private System.Windows.Forms.TabPage tabPageLanguages;
		private System.Windows.Forms.GroupBox groupBoxLanguages;
		private System.Windows.Forms.Label label15mg;
		private System.Windows.Forms.Label label16mg;
		private System.Windows.Forms.Label label17mg;
		private System.Windows.Forms.GroupBox groupBoxClientmg;
		private System.Windows.Forms.Button buttonClientPathmg;
		private System.Windows.Forms.Label labelProxyServer;
		private System.Windows.Forms.TextBox textBoxProxyServer;
		private System.Windows.Forms.TextBox textBoxEDIWebServiceURL;
		private System.Windows.Forms.CheckBox checkBoxProxy;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox groupBox21;
		private System.Windows.Forms.RadioButton radioButtonRunAuto;
		private System.Windows.Forms.RadioButton radioButtonRunManual;
		private System.Windows.Forms.GroupBox groupBoxAuto;
		private System.Windows.Forms.Label labelInterval3;
		private System.Windows.Forms.Label labelInterval2;
		private System.Windows.Forms.NumericUpDown numericUpDownIntervalM;
		private System.Windows.Forms.NumericUpDown numericUpDownIntervalH;
		private System.Windows.Forms.NumericUpDown numericUpDownDailyM;
		private System.Windows.Forms.NumericUpDown numericUpDownDailyH;
		private System.Windows.Forms.RadioButton radioButtonDaily;
		private System.Windows.Forms.RadioButton radioButtonInterval;
		private System.Windows.Forms.GroupBox groupBox23;
		private System.Windows.Forms.GroupBox groupBox22;
		private System.Windows.Forms.GroupBox groupBox31;
		private System.Windows.Forms.GroupBox groupBox53;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox groupBoxActivities;
		private System.Windows.Forms.TextBox textBoxActivitiesFilePrefix;
		private System.Windows.Forms.TextBox textBoxActivitiesPath;
		private System.Windows.Forms.Button buttonActivitiesPath;
		private System.Windows.Forms.ComboBox comboBoxActivitiesLevel;
		private System.Windows.Forms.GroupBox groupBox41;
		private System.Windows.Forms.CheckBox checkBoxLogsBuffering;
		private System.Windows.Forms.GroupBox groupBoxErrors;
		private System.Windows.Forms.ComboBox comboBoxErrorsLevel;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button buttonErrorsPath;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox textBoxErrorsFilePrefix;
		private System.Windows.Forms.TextBox textBoxErrorsPath;
		private System.Windows.Forms.ComboBox comboBoxClientLevel;
		private System.Windows.Forms.TextBox textBoxClientFilePrefix;
		private System.Windows.Forms.TextBox textBoxClientPath;
		private System.Windows.Forms.RadioButton radioButtonActivities;
		private System.Windows.Forms.RadioButton radioButtonErrors;
		private System.Windows.Forms.RadioButton radioButtonClient;
		private System.Windows.Forms.NumericUpDown numericUpDownStatusesRefresh;
		private System.Windows.Forms.Label labelInterval1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label labelProxyInfo;
		private System.Windows.Forms.NumericUpDown numericUpDownItemsVisibleCount;
		private System.Windows.Forms.Label labelRestart;
		private System.Windows.Forms.Label label6666;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.NumericUpDown numericUpDownMaxLogLength;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.NumericUpDown numericUpDownMaxLogLife;
		private System.Windows.Forms.GroupBox groupBox51;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDownStatusesAge;
		private System.Windows.Forms.NumericUpDown numericUpDownStatusesCount;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox52;
		private System.Windows.Forms.RadioButton radioButtonFNF4;
		private System.Windows.Forms.RadioButton radioButtonFNF3;
		private System.Windows.Forms.RadioButton radioButtonFNF2;
		private System.Windows.Forms.RadioButton radioButtonFNF1;
		private System.Windows.Forms.RadioButton radioButtonFNF0;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.NumericUpDown numericUpDownDeleteAge;
		private System.Windows.Forms.CheckBox CBSTatuses;
		private System.Windows.Forms.NumericUpDown numericUpDownTCPportNumber;
		private System.Windows.Forms.Label labelTCPportNumber;
		private System.Windows.Forms.Label lArchiveStatuses;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.NumericUpDown numericUpDownServiceTimeout;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label lTstartHour;
		private System.Windows.Forms.Label lTCoile;
		private System.Windows.Forms.Label lTStopHour;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.NumericUpDown advMinutes4;
		private System.Windows.Forms.NumericUpDown advMinutes1;
		private System.Windows.Forms.NumericUpDown advMinutes2;
		private System.Windows.Forms.NumericUpDown advMinutes5;
		private System.Windows.Forms.NumericUpDown advMinutes6;
		private System.Windows.Forms.NumericUpDown advMinutes3;
		private System.Windows.Forms.NumericUpDown advHourFrom;
		private System.Windows.Forms.NumericUpDown advHourTo;
		private System.Windows.Forms.NumericUpDown advHours;
		private System.Windows.Forms.CheckBox advMinutesC1;
		private System.Windows.Forms.CheckBox advMinutesC2;
		private System.Windows.Forms.CheckBox advMinutesC3;
		private System.Windows.Forms.CheckBox advMinutesC4;
		private System.Windows.Forms.CheckBox advMinutesC5;
		private System.Windows.Forms.CheckBox advMinutesC6;
		private System.Windows.Forms.Panel panelTimer;
		private System.Windows.Forms.RadioButton RBTimer;
		private System.Windows.Forms.Label lAdditionaStatusesDays;
		private System.Windows.Forms.Label ladditionalDays;
		private System.Windows.Forms.NumericUpDown nudADDStatuses;

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters. listViewRelations and comboBox2 are created before InitializeComponent
		/// runs. resourcem is set before fillComboBoxEndline and iterateThroughControls. p_app must
		/// be non-null, because app.Languages is read directly and a null p_app throws
		/// NullReferenceException there.
		/// </summary>
		public ConfigurationForm(ECMain ec1, DataForm df1, CustomResources p_rm, ECAppMain p_app, int p_state)
		{
			state = p_state;
			// DropDownList style lets the user pick only listed entries, with no free text typed
			// into the endline editor.
			listViewRelations = new ListViewCust.ListViewCust();
			comboBox2 = new ComboBox();
			comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			InitializeComponent();
			// comboBox2 shares groupBox12 with the list view but starts hidden, so it only appears
			// when shown as a cell editor.
			groupBox12.Controls.Add(comboBox2);
			comboBox2.Visible = false;
			fillComboBoxEncoding();
			// The six headers are created here, after InitializeComponent, replacing whatever
			// these fields held. Their order in AddRange below is the column order, and the
			// sub-item order in setZakladkaRelacje must match it.
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader4 = new System.Windows.Forms.ColumnHeader();
			columnHeader5 = new System.Windows.Forms.ColumnHeader();
			columnHeader6 = new System.Windows.Forms.ColumnHeader();
			groupBox12.Controls.Add(listViewRelations);
			columnHeader1.Text = "Description";
			columnHeader1.Width = 200;
			columnHeader3.Text = "Folder";
			columnHeader3.Width = 160;
			columnHeader2.Text = "ID";
			columnHeader2.Width = 115;
			columnHeader4.Text = "Blocked";
			columnHeader4.Width = 100;
			columnHeader5.Text = "Encoding";
			columnHeader5.Width = 50;
			columnHeader6.Text = "Endlines";
			columnHeader6.Width = 100;
			// Resulting column indexes: 0 Description, 1 Folder, 2 ID, 3 Blocked, 4 Encoding, 5
			// Endlines.
			this.listViewRelations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			columnHeader1,
			columnHeader3,
			columnHeader2,
			columnHeader4,
            columnHeader5,
            columnHeader6});
			this.listViewRelations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.listViewRelations.FullRowSelect = true;
			this.listViewRelations.GridLines = true;
			this.listViewRelations.HideSelection = false;
			this.listViewRelations.Location = new System.Drawing.Point(10, 20);
			this.listViewRelations.MultiSelect = false;
			this.listViewRelations.Name = "listViewRelations";
			this.listViewRelations.Size = new System.Drawing.Size(492, 120);
			this.listViewRelations.TabIndex = 13;
			this.listViewRelations.View = System.Windows.Forms.View.Details;
			// Click, ItemActivate and SelectedIndexChanged all route to listViewRelations_Click,
			// so a selection made by mouse or keyboard reaches the same handler.
			this.listViewRelations.Click += new System.EventHandler(this.listViewRelations_Click);
			this.listViewRelations.ItemActivate += new System.EventHandler(this.listViewRelations_Click);
			this.listViewRelations.TextChanged += new System.EventHandler(this.listViewRelations_TextChanged);
			this.listViewRelations.MouseEnter += new System.EventHandler(this.listViewRelations_MouseEnter);
			this.listViewRelations.SelectedIndexChanged += new System.EventHandler(this.listViewRelations_Click);
			// Sub-item clicks, the end of sub-item editing and the custom end-edit action each
			// have their own handler.
			this.listViewRelations.SubItemClicked +=new ListViewCust.SubItemEventHandler(listViewEx1_SubItemClicked);
			this.listViewRelations.SubItemEndEditing +=new ListViewCust.SubItemEndEditingEventHandler(listViewEx1_SubItemEndEditing);
			this.listViewRelations.EndEditCustAction += new ListViewCust.EndEditCustActionhandler(listViewRelations_EndEditCustAction);
			// Assigned here because the following calls run after this point and the list-filling
			// code reads display strings from resourcem.
			resourcem = p_rm;
			fillComboBoxEndline();
			// Positions match the columns above: column 2 (ID) uses comboBox1, column 3 (Blocked)
			// uses checkBoxRelationsBlocked, and column 5 (Endlines) uses comboBox2. Columns 0, 1
			// and 4 hold null.
			Editors = new Control[]{null, null, comboBox1, checkBoxRelationsBlocked, null, comboBox2};
        	// Initialize event handlers for subelement controls
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.control_SelectedValueChanged);
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.control_SelectedValueChanged);
			this.checkBoxRelationsBlocked.CheckedChanged += new System.EventHandler(this.control_SelectedValueChanged);
			this.listViewRelations.DoubleClickActivation = false;
			// Raises the list view above the other controls in groupBox12 in z-order.
			listViewRelations.BringToFront();
			this.app = p_app;
			// tableLanguages must be set here, before generateLanguagesButtons reads it at the end
			// of the constructor.
			this.tableLanguages = app.Languages;
			// Receives the form's top-level control collection, after resourcem and app are set.
			iterateThroughControls(this.Controls);
			ec = ec1;
			df = df1;
			// Restart tracking is cleared before setParams loads the current settings into the
			// controls.
			setDefaultLocalParams();
            setParams();
			generateLanguagesButtons(this.tableLanguages,this.groupBoxLanguages);
			// When am_I_server is false, the TCP port label and field are enabled. Otherwise their
			// Enabled state is left as set elsewhere.
			if (!SharedData.am_I_server) 
			{
				labelTCPportNumber.Enabled	= true;
				numericUpDownTCPportNumber.Enabled	= true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose call, not on
			// finalization, then always lets the base Form release its own resources.
			if(disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns restart tracking to "nothing changed": needRestart becomes 0 and every restart_
		/// flag becomes false. It is public, so it can be called again after construction.
		/// </summary>
		public void setDefaultLocalParams()
		{
			needRestart						= 0;
			restart_relations_basePath			= false;
			restart_relationsList				= false;
			restart_authorization_EDIWebServiceURL	= false;
			restart_authorization_proxy_enabled		= false;
			restart_authorization_proxy_server		= false;
			restart_authorization_proxy_user		= false;
			restart_authorization_proxy_pass		= false;
			restart_logsBuffering					= false;
			restart_logger_activityPath				= false;
			restart_logger_errorsPath				= false;
			restart_logger_clientPath				= false;
			restart_logger_activityFilePrefix		= false;
			restart_logger_errorsFilePrefix			= false;
			restart_logger_clientFilePrefix			= false;
			restart_tcp_portNumber					= false;
		}

		/// <summary>
		/// Wypelnienie panela bazowego
		/// </summary>
		private void setZakladkaRelacje()
		{
			// The list is cleared first, so when the file read yields null or only one row, the
			// view ends up empty instead of keeping earlier rows.
			textBoxBasePath.Text		= SharedData.relations_basePath;
			listViewRelations.Items.Clear();
			// The path is the base path plus a backslash and rel.xml. For example, base path
			// C:\rel gives C:\rel\rel.xml.
			relationsList				= XMLProcessing.getRelationsEntries(SharedData.relations_basePath+"\\rel.xml");
			// A null result adds nothing. Otherwise only rows from index 1 are shown: a 3-row
			// array gives 2 list items, and a 1-row array gives none.
			if (relationsList != null)
				if (relationsList.GetLength(0) > 1)
				{
					for (int i = 1; i < relationsList.GetLength(0); i++)
					{
						// Fills columns in header order: row column 9 goes to Description, column
						// 1 to Folder, and column 12 to ID.
						ListViewItem lvi = new ListViewItem(relationsList[i,9]);
						lvi.SubItems.Add(relationsList[i,1]);
						lvi.SubItems.Add(relationsList[i,12]);
						// The comparison is exact and case-sensitive, so only the text "true"
						// marks a row as blocked. Blocked rows get the localized "yes" text, a
						// CustItem carrying true, and red text for the whole item.
						if (relationsList[i,11].Equals("true")) 
						{
							lvi.SubItems.Add(new CustItem(resourcem.GetString(this.Name+".listViewRelations.blockDescYes"),true,lvi));
							lvi.ForeColor = Color.Red;
						}
						else lvi.SubItems.Add(new CustItem(resourcem.GetString(this.Name+".listViewRelations.blockDescNo"),false,lvi));
						// Row column 0 fills the Encoding column.
						lvi.SubItems.Add(relationsList[i,0]);
						// Row column 13, trimmed, selects the endline item: "0" is default, "1" is
						// Windows and "2" is Unix, each carrying that number. Any other value adds
						// no sub-item, so that row has only five cells and the Endlines column
						// stays blank.
						if(relationsList[i,13].Trim().Equals("0")) lvi.SubItems.Add(new EndlineItem(resourcem.GetString(this.Name+".listViewRelations.EndlineDefault"),0,lvi));
						if(relationsList[i,13].Trim().Equals("1")) lvi.SubItems.Add(new EndlineItem(resourcem.GetString(this.Name+".listViewRelations.EndlineWindows"),1,lvi));
						if(relationsList[i,13].Trim().Equals("2")) lvi.SubItems.Add(new EndlineItem(resourcem.GetString(this.Name+".listViewRelations.EndlineUnix"),2,lvi));
						// Rows are added in array order, so list index k shows relationsList row
						// k+1.
						listViewRelations.Items.Add(lvi);
					}
				}
		}

	}
}
