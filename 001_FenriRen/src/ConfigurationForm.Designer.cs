using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.PropertyGridInternal;
using System.ServiceProcess;
using System.Security.Cryptography;
using Microsoft.Win32;
using TalbeNix;


namespace FenriRen {
public partial class ConfigurationForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Builds every control; handlers and Leave hooks wired here, so renaming a handler breaks this
	/// method.
	/// </summary>
	private void  InitializeComponent()
	{
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigurationForm));
        this.statusBar1 = new System.Windows.Forms.StatusBar();
        this.statusBarPanelInfo = new System.Windows.Forms.StatusBarPanel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.labelRestart = new System.Windows.Forms.Label();
        this.tabControlConf = new System.Windows.Forms.TabControl();
        this.tabPageRelations = new System.Windows.Forms.TabPage();
        this.groupBox12 = new System.Windows.Forms.GroupBox();
        this.comboBox1 = new System.Windows.Forms.ComboBox();
        this.label24 = new System.Windows.Forms.Label();
        this.buttonRelationsSet = new System.Windows.Forms.Button();
        this.textBoxRelationsFolder = new System.Windows.Forms.TextBox();
        this.checkBoxRelationsBlocked = new System.Windows.Forms.CheckBox();
        this.buttonRelationsFolder = new System.Windows.Forms.Button();
        this.groupBox11 = new System.Windows.Forms.GroupBox();
        this.buttonBasePath = new System.Windows.Forms.Button();
        this.textBoxBasePath = new System.Windows.Forms.TextBox();
        this.tabPageAuth = new System.Windows.Forms.TabPage();
        this.groupBox21 = new System.Windows.Forms.GroupBox();
        this.textBoxEDIWebServiceURL = new System.Windows.Forms.TextBox();
        this.groupBox23 = new System.Windows.Forms.GroupBox();
        this.labelProxyInfo2 = new System.Windows.Forms.Label();
        this.labelProxyPass = new System.Windows.Forms.Label();
        this.labelProxyUser = new System.Windows.Forms.Label();
        this.textBoxProxyPass = new System.Windows.Forms.TextBox();
        this.textBoxProxyUser = new System.Windows.Forms.TextBox();
        this.labelProxyInfo = new System.Windows.Forms.Label();
        this.checkBoxProxy = new System.Windows.Forms.CheckBox();
        this.labelProxyServer = new System.Windows.Forms.Label();
        this.textBoxProxyServer = new System.Windows.Forms.TextBox();
        this.groupBox22 = new System.Windows.Forms.GroupBox();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.textBoxAuthPass = new System.Windows.Forms.TextBox();
        this.checkBoxAuthRemember = new System.Windows.Forms.CheckBox();
        this.textBoxAuthID = new System.Windows.Forms.TextBox();
        this.tabPageScheduler = new System.Windows.Forms.TabPage();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.advMinutesC6 = new System.Windows.Forms.CheckBox();
        this.advMinutesC5 = new System.Windows.Forms.CheckBox();
        this.advMinutesC2 = new System.Windows.Forms.CheckBox();
        this.advMinutes6 = new System.Windows.Forms.NumericUpDown();
        this.advMinutesC3 = new System.Windows.Forms.CheckBox();
        this.advMinutesC1 = new System.Windows.Forms.CheckBox();
        this.advMinutes2 = new System.Windows.Forms.NumericUpDown();
        this.advMinutes4 = new System.Windows.Forms.NumericUpDown();
        this.advMinutes3 = new System.Windows.Forms.NumericUpDown();
        this.advMinutesC4 = new System.Windows.Forms.CheckBox();
        this.advMinutes1 = new System.Windows.Forms.NumericUpDown();
        this.advMinutes5 = new System.Windows.Forms.NumericUpDown();
        this.lTStopHour = new System.Windows.Forms.Label();
        this.lTCoile = new System.Windows.Forms.Label();
        this.lTstartHour = new System.Windows.Forms.Label();
        this.advHours = new System.Windows.Forms.NumericUpDown();
        this.advHourTo = new System.Windows.Forms.NumericUpDown();
        this.advHourFrom = new System.Windows.Forms.NumericUpDown();
        this.groupBox31 = new System.Windows.Forms.GroupBox();
        this.RBTimer = new System.Windows.Forms.RadioButton();
        this.radioButtonRunAuto = new System.Windows.Forms.RadioButton();
        this.radioButtonRunManual = new System.Windows.Forms.RadioButton();
        this.groupBoxAuto = new System.Windows.Forms.GroupBox();
        this.labelInterval3 = new System.Windows.Forms.Label();
        this.labelInterval2 = new System.Windows.Forms.Label();
        this.labelInterval1 = new System.Windows.Forms.Label();
        this.numericUpDownIntervalM = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownIntervalH = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownDailyM = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownDailyH = new System.Windows.Forms.NumericUpDown();
        this.radioButtonDaily = new System.Windows.Forms.RadioButton();
        this.radioButtonInterval = new System.Windows.Forms.RadioButton();
        this.panelTimer = new System.Windows.Forms.Panel();
        this.tabPageDosc = new System.Windows.Forms.TabPage();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.label26 = new System.Windows.Forms.Label();
        this.label22 = new System.Windows.Forms.Label();
        this.numericUpDownDeleteAge = new System.Windows.Forms.NumericUpDown();
        this.groupBox52 = new System.Windows.Forms.GroupBox();
        this.radioButtonFNF4 = new System.Windows.Forms.RadioButton();
        this.radioButtonFNF3 = new System.Windows.Forms.RadioButton();
        this.radioButtonFNF2 = new System.Windows.Forms.RadioButton();
        this.radioButtonFNF1 = new System.Windows.Forms.RadioButton();
        this.radioButtonFNF0 = new System.Windows.Forms.RadioButton();
        this.groupBox51 = new System.Windows.Forms.GroupBox();
        this.ladditionalDays = new System.Windows.Forms.Label();
        this.lAdditionaStatusesDays = new System.Windows.Forms.Label();
        this.nudADDStatuses = new System.Windows.Forms.NumericUpDown();
        this.lArchiveStatuses = new System.Windows.Forms.Label();
        this.CBSTatuses = new System.Windows.Forms.CheckBox();
        this.label15 = new System.Windows.Forms.Label();
        this.label6666 = new System.Windows.Forms.Label();
        this.numericUpDownStatusesRefresh = new System.Windows.Forms.NumericUpDown();
        this.label6 = new System.Windows.Forms.Label();
        this.numericUpDownStatusesAge = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownStatusesCount = new System.Windows.Forms.NumericUpDown();
        this.label5 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.tabPageLogs = new System.Windows.Forms.TabPage();
        this.groupBox41 = new System.Windows.Forms.GroupBox();
        this.label21 = new System.Windows.Forms.Label();
        this.label20 = new System.Windows.Forms.Label();
        this.numericUpDownMaxLogLife = new System.Windows.Forms.NumericUpDown();
        this.label19 = new System.Windows.Forms.Label();
        this.numericUpDownMaxLogLength = new System.Windows.Forms.NumericUpDown();
        this.label18 = new System.Windows.Forms.Label();
        this.radioButtonClient = new System.Windows.Forms.RadioButton();
        this.radioButtonErrors = new System.Windows.Forms.RadioButton();
        this.radioButtonActivities = new System.Windows.Forms.RadioButton();
        this.checkBoxLogsBuffering = new System.Windows.Forms.CheckBox();
        this.groupBoxActivities = new System.Windows.Forms.GroupBox();
        this.comboBoxActivitiesLevel = new System.Windows.Forms.ComboBox();
        this.label11 = new System.Windows.Forms.Label();
        this.buttonActivitiesPath = new System.Windows.Forms.Button();
        this.label8 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.textBoxActivitiesFilePrefix = new System.Windows.Forms.TextBox();
        this.textBoxActivitiesPath = new System.Windows.Forms.TextBox();
        this.groupBoxClientmg = new System.Windows.Forms.GroupBox();
        this.comboBoxClientLevel = new System.Windows.Forms.ComboBox();
        this.label15mg = new System.Windows.Forms.Label();
        this.buttonClientPathmg = new System.Windows.Forms.Button();
        this.label16mg = new System.Windows.Forms.Label();
        this.label17mg = new System.Windows.Forms.Label();
        this.textBoxClientFilePrefix = new System.Windows.Forms.TextBox();
        this.textBoxClientPath = new System.Windows.Forms.TextBox();
        this.groupBoxErrors = new System.Windows.Forms.GroupBox();
        this.comboBoxErrorsLevel = new System.Windows.Forms.ComboBox();
        this.label12 = new System.Windows.Forms.Label();
        this.buttonErrorsPath = new System.Windows.Forms.Button();
        this.label13 = new System.Windows.Forms.Label();
        this.label14 = new System.Windows.Forms.Label();
        this.textBoxErrorsFilePrefix = new System.Windows.Forms.TextBox();
        this.textBoxErrorsPath = new System.Windows.Forms.TextBox();
        this.tabPageOther = new System.Windows.Forms.TabPage();
        this.groupBox53 = new System.Windows.Forms.GroupBox();
        this.label23 = new System.Windows.Forms.Label();
        this.numericUpDownServiceTimeout = new System.Windows.Forms.NumericUpDown();
        this.label3 = new System.Windows.Forms.Label();
        this.numericUpDownTCPportNumber = new System.Windows.Forms.NumericUpDown();
        this.labelTCPportNumber = new System.Windows.Forms.Label();
        this.numericUpDownItemsVisibleCount = new System.Windows.Forms.NumericUpDown();
        this.label10 = new System.Windows.Forms.Label();
        this.tabPageLanguages = new System.Windows.Forms.TabPage();
        this.groupBoxLanguages = new System.Windows.Forms.GroupBox();
        this.buttonSave = new System.Windows.Forms.Button();
        this.buttonRestore = new System.Windows.Forms.Button();
        this.buttonClose = new System.Windows.Forms.Button();
        this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
        ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).BeginInit();
        this.panel1.SuspendLayout();
        this.tabControlConf.SuspendLayout();
        this.tabPageRelations.SuspendLayout();
        this.groupBox12.SuspendLayout();
        this.groupBox11.SuspendLayout();
        this.tabPageAuth.SuspendLayout();
        this.groupBox21.SuspendLayout();
        this.groupBox23.SuspendLayout();
        this.groupBox22.SuspendLayout();
        this.tabPageScheduler.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.groupBox3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHours)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHourTo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHourFrom)).BeginInit();
        this.groupBox31.SuspendLayout();
        this.groupBoxAuto.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalM)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalH)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDailyM)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDailyH)).BeginInit();
        this.tabPageDosc.SuspendLayout();
        this.groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeleteAge)).BeginInit();
        this.groupBox52.SuspendLayout();
        this.groupBox51.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.nudADDStatuses)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesRefresh)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesAge)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesCount)).BeginInit();
        this.tabPageLogs.SuspendLayout();
        this.groupBox41.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLogLife)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLogLength)).BeginInit();
        this.groupBoxActivities.SuspendLayout();
        this.groupBoxClientmg.SuspendLayout();
        this.groupBoxErrors.SuspendLayout();
        this.tabPageOther.SuspendLayout();
        this.groupBox53.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServiceTimeout)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPportNumber)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownItemsVisibleCount)).BeginInit();
        this.tabPageLanguages.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusBar1
        // 
        this.statusBar1.Location = new System.Drawing.Point(0, 464);
        this.statusBar1.Name = "statusBar1";
        this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                      this.statusBarPanelInfo});
        this.statusBar1.ShowPanels = true;
        this.statusBar1.Size = new System.Drawing.Size(544, 22);
        this.statusBar1.TabIndex = 7;
        // 
        // statusBarPanelInfo
        // 
        this.statusBarPanelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
        this.statusBarPanelInfo.Width = 528;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.labelRestart);
        this.panel1.Controls.Add(this.buttonClose);
        this.panel1.Controls.Add(this.buttonRestore);
        this.panel1.Controls.Add(this.buttonSave);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 432);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(544, 32);
        this.panel1.TabIndex = 8;
        this.panel1.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // labelRestart
        // 
        this.labelRestart.ForeColor = System.Drawing.Color.Red;
        this.labelRestart.Location = new System.Drawing.Point(10, 6);
        this.labelRestart.Name = "labelRestart";
        this.labelRestart.Size = new System.Drawing.Size(100, 20);
        this.labelRestart.TabIndex = 14;
        this.labelRestart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelRestart.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // tabControlConf
        // 
        this.tabControlConf.Controls.Add(this.tabPageRelations);
        this.tabControlConf.Controls.Add(this.tabPageAuth);
        this.tabControlConf.Controls.Add(this.tabPageScheduler);
        this.tabControlConf.Controls.Add(this.tabPageDosc);
        this.tabControlConf.Controls.Add(this.tabPageLogs);
        this.tabControlConf.Controls.Add(this.tabPageOther);
        this.tabControlConf.Controls.Add(this.tabPageLanguages);
        this.tabControlConf.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControlConf.Location = new System.Drawing.Point(0, 0);
        this.tabControlConf.Multiline = true;
        this.tabControlConf.Name = "tabControlConf";
        this.tabControlConf.SelectedIndex = 0;
        this.tabControlConf.Size = new System.Drawing.Size(544, 432);
        this.tabControlConf.TabIndex = 0;
        this.tabControlConf.MouseEnter += new System.EventHandler(this.clearStatusBar);
        this.tabControlConf.SelectedIndexChanged += new System.EventHandler(this.tabControlConf_SelectedIndexChanged);
        // 
        // tabPageRelations
        // 
        this.tabPageRelations.Controls.Add(this.groupBox12);
        this.tabPageRelations.Controls.Add(this.groupBox11);
        this.tabPageRelations.Location = new System.Drawing.Point(4, 22);
        this.tabPageRelations.Name = "tabPageRelations";
        this.tabPageRelations.Size = new System.Drawing.Size(536, 406);
        this.tabPageRelations.TabIndex = 0;
        this.tabPageRelations.Text = "Relacje";
        this.tabPageRelations.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox12
        // 
        this.groupBox12.Controls.Add(this.comboBox1);
        this.groupBox12.Controls.Add(this.label24);
        this.groupBox12.Controls.Add(this.buttonRelationsSet);
        this.groupBox12.Controls.Add(this.textBoxRelationsFolder);
        this.groupBox12.Controls.Add(this.checkBoxRelationsBlocked);
        this.groupBox12.Controls.Add(this.buttonRelationsFolder);
        this.groupBox12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox12.Location = new System.Drawing.Point(10, 70);
        this.groupBox12.Name = "groupBox12";
        this.groupBox12.Size = new System.Drawing.Size(512, 230);
        this.groupBox12.TabIndex = 20;
        this.groupBox12.TabStop = false;
        this.groupBox12.Text = "Relacje";
        this.groupBox12.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // comboBox1
        // 
        this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBox1.Items.AddRange(new object[] {
                                                       "UTF-8",
                                                       "Unicode",
                                                       "ascii"});
        this.comboBox1.Location = new System.Drawing.Point(70, 65);
        this.comboBox1.Name = "comboBox1";
        this.comboBox1.Size = new System.Drawing.Size(170, 21);
        this.comboBox1.TabIndex = 21;
        // 
        // label24
        // 
        this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label24.Location = new System.Drawing.Point(10, 65);
        this.label24.Name = "label24";
        this.label24.Size = new System.Drawing.Size(115, 23);
        this.label24.TabIndex = 20;
        this.label24.Text = "kodowanie";
        // 
        // buttonRelationsSet
        // 
        this.buttonRelationsSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonRelationsSet.Location = new System.Drawing.Point(335, 45);
        this.buttonRelationsSet.Name = "buttonRelationsSet";
        this.buttonRelationsSet.Size = new System.Drawing.Size(70, 20);
        this.buttonRelationsSet.TabIndex = 17;
        this.buttonRelationsSet.Text = "Ustaw";
        this.buttonRelationsSet.Click += new System.EventHandler(this.buttonRelationsSet_Click);
        this.buttonRelationsSet.MouseEnter += new System.EventHandler(this.buttonRelationsSet_MouseEnter);
        // 
        // textBoxRelationsFolder
        // 
        this.textBoxRelationsFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxRelationsFolder.Location = new System.Drawing.Point(10, 155);
        this.textBoxRelationsFolder.Name = "textBoxRelationsFolder";
        this.textBoxRelationsFolder.ReadOnly = true;
        this.textBoxRelationsFolder.Size = new System.Drawing.Size(465, 20);
        this.textBoxRelationsFolder.TabIndex = 14;
        this.textBoxRelationsFolder.Text = "";
        this.textBoxRelationsFolder.MouseEnter += new System.EventHandler(this.textBoxRelationsFolder_MouseEnter);
        // 
        // checkBoxRelationsBlocked
        // 
        this.checkBoxRelationsBlocked.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.checkBoxRelationsBlocked.Location = new System.Drawing.Point(245, 65);
        this.checkBoxRelationsBlocked.Name = "checkBoxRelationsBlocked";
        this.checkBoxRelationsBlocked.Size = new System.Drawing.Size(140, 20);
        this.checkBoxRelationsBlocked.TabIndex = 16;
        this.checkBoxRelationsBlocked.Text = "Relacja zablokowana";
        this.checkBoxRelationsBlocked.MouseEnter += new System.EventHandler(this.checkBoxRelationsBlocked_MouseEnter);
        // 
        // buttonRelationsFolder
        // 
        this.buttonRelationsFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonRelationsFolder.Location = new System.Drawing.Point(475, 155);
        this.buttonRelationsFolder.Name = "buttonRelationsFolder";
        this.buttonRelationsFolder.Size = new System.Drawing.Size(30, 20);
        this.buttonRelationsFolder.TabIndex = 15;
        this.buttonRelationsFolder.Text = "...";
        this.buttonRelationsFolder.Click += new System.EventHandler(this.buttonRelationsFolder_Click);
        this.buttonRelationsFolder.MouseEnter += new System.EventHandler(this.buttonRelationsFolder_MouseEnter);
        // 
        // groupBox11
        // 
        this.groupBox11.Controls.Add(this.buttonBasePath);
        this.groupBox11.Controls.Add(this.textBoxBasePath);
        this.groupBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox11.Location = new System.Drawing.Point(10, 10);
        this.groupBox11.Name = "groupBox11";
        this.groupBox11.Size = new System.Drawing.Size(512, 50);
        this.groupBox11.TabIndex = 19;
        this.groupBox11.TabStop = false;
        this.groupBox11.Text = "Katalog bazowy";
        this.groupBox11.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // buttonBasePath
        // 
        this.buttonBasePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonBasePath.Location = new System.Drawing.Point(452, 20);
        this.buttonBasePath.Name = "buttonBasePath";
        this.buttonBasePath.Size = new System.Drawing.Size(30, 20);
        this.buttonBasePath.TabIndex = 12;
        this.buttonBasePath.Text = "...";
        this.buttonBasePath.Click += new System.EventHandler(this.buttonBasePath_Click);
        this.buttonBasePath.MouseEnter += new System.EventHandler(this.buttonBasePath_MouseEnter);
        // 
        // textBoxBasePath
        // 
        this.textBoxBasePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxBasePath.Location = new System.Drawing.Point(30, 20);
        this.textBoxBasePath.Name = "textBoxBasePath";
        this.textBoxBasePath.ReadOnly = true;
        this.textBoxBasePath.Size = new System.Drawing.Size(422, 20);
        this.textBoxBasePath.TabIndex = 11;
        this.textBoxBasePath.Text = "";
        this.textBoxBasePath.TextChanged += new System.EventHandler(this.textBoxBasePath_TextChanged);
        this.textBoxBasePath.MouseEnter += new System.EventHandler(this.textBoxBasePath_MouseEnter);
        this.textBoxBasePath.Leave += new System.EventHandler(this.textBoxBasePath_Leave);
        // 
        // tabPageAuth
        // 
        this.tabPageAuth.Controls.Add(this.groupBox21);
        this.tabPageAuth.Controls.Add(this.groupBox23);
        this.tabPageAuth.Controls.Add(this.groupBox22);
        this.tabPageAuth.Location = new System.Drawing.Point(4, 22);
        this.tabPageAuth.Name = "tabPageAuth";
        this.tabPageAuth.Size = new System.Drawing.Size(536, 406);
        this.tabPageAuth.TabIndex = 1;
        this.tabPageAuth.Text = "Połączenie / Autoryzacja";
        this.tabPageAuth.Visible = false;
        this.tabPageAuth.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox21
        // 
        this.groupBox21.Controls.Add(this.textBoxEDIWebServiceURL);
        this.groupBox21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox21.Location = new System.Drawing.Point(10, 10);
        this.groupBox21.Name = "groupBox21";
        this.groupBox21.Size = new System.Drawing.Size(512, 80);
        this.groupBox21.TabIndex = 20;
        this.groupBox21.TabStop = false;
        this.groupBox21.Text = "EDI Web Service URL";
        this.groupBox21.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxEDIWebServiceURL
        // 
        this.textBoxEDIWebServiceURL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxEDIWebServiceURL.Location = new System.Drawing.Point(30, 30);
        this.textBoxEDIWebServiceURL.Name = "textBoxEDIWebServiceURL";
        this.textBoxEDIWebServiceURL.Size = new System.Drawing.Size(452, 20);
        this.textBoxEDIWebServiceURL.TabIndex = 21;
        this.textBoxEDIWebServiceURL.Text = "";
        this.textBoxEDIWebServiceURL.TextChanged += new System.EventHandler(this.textBoxEDIWebServiceURL_TextChanged);
        this.textBoxEDIWebServiceURL.MouseEnter += new System.EventHandler(this.textBoxEDIWebServiceURL_MouseEnter);
        // 
        // groupBox23
        // 
        this.groupBox23.Controls.Add(this.labelProxyInfo2);
        this.groupBox23.Controls.Add(this.labelProxyPass);
        this.groupBox23.Controls.Add(this.labelProxyUser);
        this.groupBox23.Controls.Add(this.textBoxProxyPass);
        this.groupBox23.Controls.Add(this.textBoxProxyUser);
        this.groupBox23.Controls.Add(this.labelProxyInfo);
        this.groupBox23.Controls.Add(this.checkBoxProxy);
        this.groupBox23.Controls.Add(this.labelProxyServer);
        this.groupBox23.Controls.Add(this.textBoxProxyServer);
        this.groupBox23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox23.Location = new System.Drawing.Point(240, 105);
        this.groupBox23.Name = "groupBox23";
        this.groupBox23.Size = new System.Drawing.Size(280, 190);
        this.groupBox23.TabIndex = 9;
        this.groupBox23.TabStop = false;
        this.groupBox23.Text = "Server proxy";
        this.groupBox23.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // labelProxyInfo2
        // 
        this.labelProxyInfo2.Enabled = false;
        this.labelProxyInfo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelProxyInfo2.Location = new System.Drawing.Point(15, 105);
        this.labelProxyInfo2.Name = "labelProxyInfo2";
        this.labelProxyInfo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.labelProxyInfo2.Size = new System.Drawing.Size(230, 20);
        this.labelProxyInfo2.TabIndex = 31;
        this.labelProxyInfo2.Text = "Jeżeli proxy wymaga autoryzacji:";
        this.labelProxyInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelProxyInfo2.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // labelProxyPass
        // 
        this.labelProxyPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelProxyPass.Location = new System.Drawing.Point(15, 155);
        this.labelProxyPass.Name = "labelProxyPass";
        this.labelProxyPass.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.labelProxyPass.Size = new System.Drawing.Size(95, 20);
        this.labelProxyPass.TabIndex = 28;
        this.labelProxyPass.Text = "Hasło";
        this.labelProxyPass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelProxyPass.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // labelProxyUser
        // 
        this.labelProxyUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelProxyUser.Location = new System.Drawing.Point(15, 130);
        this.labelProxyUser.Name = "labelProxyUser";
        this.labelProxyUser.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.labelProxyUser.Size = new System.Drawing.Size(95, 20);
        this.labelProxyUser.TabIndex = 27;
        this.labelProxyUser.Text = "Użytkownik";
        this.labelProxyUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelProxyUser.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxProxyPass
        // 
        this.textBoxProxyPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxProxyPass.Location = new System.Drawing.Point(120, 155);
        this.textBoxProxyPass.Name = "textBoxProxyPass";
        this.textBoxProxyPass.PasswordChar = '*';
        this.textBoxProxyPass.Size = new System.Drawing.Size(140, 20);
        this.textBoxProxyPass.TabIndex = 28;
        this.textBoxProxyPass.Text = "";
        this.textBoxProxyPass.TextChanged += new System.EventHandler(this.textBoxProxyPass_TextChanged);
        this.textBoxProxyPass.MouseEnter += new System.EventHandler(this.textBoxProxyPass_MouseEnter);
        // 
        // textBoxProxyUser
        // 
        this.textBoxProxyUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxProxyUser.Location = new System.Drawing.Point(120, 130);
        this.textBoxProxyUser.Name = "textBoxProxyUser";
        this.textBoxProxyUser.Size = new System.Drawing.Size(140, 20);
        this.textBoxProxyUser.TabIndex = 27;
        this.textBoxProxyUser.Text = "";
        this.textBoxProxyUser.TextChanged += new System.EventHandler(this.textBoxProxyUser_TextChanged);
        this.textBoxProxyUser.MouseEnter += new System.EventHandler(this.textBoxProxyUser_MouseEnter);
        // 
        // labelProxyInfo
        // 
        this.labelProxyInfo.Enabled = false;
        this.labelProxyInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelProxyInfo.Location = new System.Drawing.Point(10, 70);
        this.labelProxyInfo.Name = "labelProxyInfo";
        this.labelProxyInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.labelProxyInfo.Size = new System.Drawing.Size(260, 30);
        this.labelProxyInfo.TabIndex = 14;
        this.labelProxyInfo.Text = "Format: https://<nazwa_serwera>:<nr-portu>";
        this.labelProxyInfo.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // checkBoxProxy
        // 
        this.checkBoxProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.checkBoxProxy.Location = new System.Drawing.Point(10, 20);
        this.checkBoxProxy.Name = "checkBoxProxy";
        this.checkBoxProxy.Size = new System.Drawing.Size(250, 20);
        this.checkBoxProxy.TabIndex = 25;
        this.checkBoxProxy.Text = "Użyj serwera proxy";
        this.checkBoxProxy.Click += new System.EventHandler(this.checkBoxProxy_Click);
        this.checkBoxProxy.MouseEnter += new System.EventHandler(this.checkBoxProxy_MouseEnter);
        this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.checkBoxProxy_CheckedChanged);
        // 
        // labelProxyServer
        // 
        this.labelProxyServer.Enabled = false;
        this.labelProxyServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelProxyServer.Location = new System.Drawing.Point(5, 50);
        this.labelProxyServer.Name = "labelProxyServer";
        this.labelProxyServer.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.labelProxyServer.Size = new System.Drawing.Size(60, 20);
        this.labelProxyServer.TabIndex = 11;
        this.labelProxyServer.Text = "Adres:";
        this.labelProxyServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelProxyServer.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxProxyServer
        // 
        this.textBoxProxyServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxProxyServer.Location = new System.Drawing.Point(70, 50);
        this.textBoxProxyServer.Name = "textBoxProxyServer";
        this.textBoxProxyServer.Size = new System.Drawing.Size(190, 20);
        this.textBoxProxyServer.TabIndex = 26;
        this.textBoxProxyServer.Text = "";
        this.textBoxProxyServer.TextChanged += new System.EventHandler(this.textBoxProxyServer_TextChanged);
        this.textBoxProxyServer.MouseEnter += new System.EventHandler(this.textBoxProxyServer_MouseEnter);
        this.textBoxProxyServer.Leave += new System.EventHandler(this.textBoxProxyServer_Leave);
        // 
        // groupBox22
        // 
        this.groupBox22.Controls.Add(this.label2);
        this.groupBox22.Controls.Add(this.label1);
        this.groupBox22.Controls.Add(this.textBoxAuthPass);
        this.groupBox22.Controls.Add(this.checkBoxAuthRemember);
        this.groupBox22.Controls.Add(this.textBoxAuthID);
        this.groupBox22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox22.Location = new System.Drawing.Point(10, 105);
        this.groupBox22.Name = "groupBox22";
        this.groupBox22.Size = new System.Drawing.Size(220, 145);
        this.groupBox22.TabIndex = 8;
        this.groupBox22.TabStop = false;
        this.groupBox22.Text = "Autoryzacja";
        this.groupBox22.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // label2
        // 
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label2.Location = new System.Drawing.Point(15, 60);
        this.label2.Name = "label2";
        this.label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.label2.Size = new System.Drawing.Size(65, 20);
        this.label2.TabIndex = 12;
        this.label2.Text = "Hasło";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label2.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label1
        // 
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label1.Location = new System.Drawing.Point(20, 30);
        this.label1.Name = "label1";
        this.label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.label1.Size = new System.Drawing.Size(60, 20);
        this.label1.TabIndex = 11;
        this.label1.Text = "ID";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label1.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxAuthPass
        // 
        this.textBoxAuthPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxAuthPass.Location = new System.Drawing.Point(90, 60);
        this.textBoxAuthPass.Name = "textBoxAuthPass";
        this.textBoxAuthPass.PasswordChar = '*';
        this.textBoxAuthPass.TabIndex = 23;
        this.textBoxAuthPass.Text = "";
        this.textBoxAuthPass.MouseEnter += new System.EventHandler(this.textBoxAuthPass_MouseEnter);
        // 
        // checkBoxAuthRemember
        // 
        this.checkBoxAuthRemember.Checked = true;
        this.checkBoxAuthRemember.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxAuthRemember.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.checkBoxAuthRemember.ForeColor = System.Drawing.SystemColors.ControlText;
        this.checkBoxAuthRemember.Location = new System.Drawing.Point(72, 90);
        this.checkBoxAuthRemember.Name = "checkBoxAuthRemember";
        this.checkBoxAuthRemember.Size = new System.Drawing.Size(138, 20);
        this.checkBoxAuthRemember.TabIndex = 24;
        this.checkBoxAuthRemember.Text = "Zapamiętaj";
        // 
        // textBoxAuthID
        // 
        this.textBoxAuthID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxAuthID.Location = new System.Drawing.Point(90, 30);
        this.textBoxAuthID.MaxLength = 30;
        this.textBoxAuthID.Name = "textBoxAuthID";
        this.textBoxAuthID.TabIndex = 22;
        this.textBoxAuthID.Text = "";
        this.textBoxAuthID.TextChanged += new System.EventHandler(this.textBoxAuthID_TextChanged);
        this.textBoxAuthID.MouseEnter += new System.EventHandler(this.textBoxAuthID_MouseEnter);
        // 
        // tabPageScheduler
        // 
        this.tabPageScheduler.Controls.Add(this.groupBox2);
        this.tabPageScheduler.Controls.Add(this.groupBox31);
        this.tabPageScheduler.Controls.Add(this.groupBoxAuto);
        this.tabPageScheduler.Controls.Add(this.panelTimer);
        this.tabPageScheduler.Location = new System.Drawing.Point(4, 22);
        this.tabPageScheduler.Name = "tabPageScheduler";
        this.tabPageScheduler.Size = new System.Drawing.Size(536, 406);
        this.tabPageScheduler.TabIndex = 2;
        this.tabPageScheduler.Text = "Tryb pracy";
        this.tabPageScheduler.Visible = false;
        this.tabPageScheduler.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.groupBox3);
        this.groupBox2.Controls.Add(this.lTStopHour);
        this.groupBox2.Controls.Add(this.lTCoile);
        this.groupBox2.Controls.Add(this.lTstartHour);
        this.groupBox2.Controls.Add(this.advHours);
        this.groupBox2.Controls.Add(this.advHourTo);
        this.groupBox2.Controls.Add(this.advHourFrom);
        this.groupBox2.Location = new System.Drawing.Point(10, 120);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(515, 165);
        this.groupBox2.TabIndex = 0;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Ustawienia Timera";
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.advMinutesC6);
        this.groupBox3.Controls.Add(this.advMinutesC5);
        this.groupBox3.Controls.Add(this.advMinutesC2);
        this.groupBox3.Controls.Add(this.advMinutes6);
        this.groupBox3.Controls.Add(this.advMinutesC3);
        this.groupBox3.Controls.Add(this.advMinutesC1);
        this.groupBox3.Controls.Add(this.advMinutes2);
        this.groupBox3.Controls.Add(this.advMinutes4);
        this.groupBox3.Controls.Add(this.advMinutes3);
        this.groupBox3.Controls.Add(this.advMinutesC4);
        this.groupBox3.Controls.Add(this.advMinutes1);
        this.groupBox3.Controls.Add(this.advMinutes5);
        this.groupBox3.Location = new System.Drawing.Point(290, 15);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(205, 125);
        this.groupBox3.TabIndex = 18;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Minuty uruchomień";
        // 
        // advMinutesC6
        // 
        this.advMinutesC6.Location = new System.Drawing.Point(120, 85);
        this.advMinutesC6.Name = "advMinutesC6";
        this.advMinutesC6.Size = new System.Drawing.Size(15, 24);
        this.advMinutesC6.TabIndex = 14;
        this.advMinutesC6.Text = "checkBox6";
        // 
        // advMinutesC5
        // 
        this.advMinutesC5.Location = new System.Drawing.Point(120, 55);
        this.advMinutesC5.Name = "advMinutesC5";
        this.advMinutesC5.Size = new System.Drawing.Size(15, 24);
        this.advMinutesC5.TabIndex = 13;
        this.advMinutesC5.Text = "checkBox5";
        // 
        // advMinutesC2
        // 
        this.advMinutesC2.Location = new System.Drawing.Point(30, 55);
        this.advMinutesC2.Name = "advMinutesC2";
        this.advMinutesC2.Size = new System.Drawing.Size(15, 24);
        this.advMinutesC2.TabIndex = 10;
        this.advMinutesC2.Text = "checkBox2";
        // 
        // advMinutes6
        // 
        this.advMinutes6.Location = new System.Drawing.Point(140, 85);
        this.advMinutes6.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes6.Name = "advMinutes6";
        this.advMinutes6.Size = new System.Drawing.Size(40, 20);
        this.advMinutes6.TabIndex = 7;
        this.advMinutes6.Leave += new System.EventHandler(this.advMinutes6_Leave);
        // 
        // advMinutesC3
        // 
        this.advMinutesC3.Location = new System.Drawing.Point(30, 85);
        this.advMinutesC3.Name = "advMinutesC3";
        this.advMinutesC3.Size = new System.Drawing.Size(15, 24);
        this.advMinutesC3.TabIndex = 11;
        this.advMinutesC3.Text = "checkBox3";
        // 
        // advMinutesC1
        // 
        this.advMinutesC1.Location = new System.Drawing.Point(30, 25);
        this.advMinutesC1.Name = "advMinutesC1";
        this.advMinutesC1.Size = new System.Drawing.Size(20, 24);
        this.advMinutesC1.TabIndex = 9;
        // 
        // advMinutes2
        // 
        this.advMinutes2.Location = new System.Drawing.Point(50, 55);
        this.advMinutes2.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes2.Name = "advMinutes2";
        this.advMinutes2.Size = new System.Drawing.Size(40, 20);
        this.advMinutes2.TabIndex = 5;
        this.advMinutes2.Leave += new System.EventHandler(this.advMinutes2_Leave);
        // 
        // advMinutes4
        // 
        this.advMinutes4.Location = new System.Drawing.Point(140, 25);
        this.advMinutes4.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes4.Name = "advMinutes4";
        this.advMinutes4.Size = new System.Drawing.Size(40, 20);
        this.advMinutes4.TabIndex = 3;
        this.advMinutes4.Leave += new System.EventHandler(this.advMinutes4_Leave);
        // 
        // advMinutes3
        // 
        this.advMinutes3.Location = new System.Drawing.Point(50, 85);
        this.advMinutes3.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes3.Name = "advMinutes3";
        this.advMinutes3.Size = new System.Drawing.Size(40, 20);
        this.advMinutes3.TabIndex = 8;
        this.advMinutes3.Leave += new System.EventHandler(this.advMinutes3_Leave);
        // 
        // advMinutesC4
        // 
        this.advMinutesC4.Location = new System.Drawing.Point(120, 25);
        this.advMinutesC4.Name = "advMinutesC4";
        this.advMinutesC4.Size = new System.Drawing.Size(15, 24);
        this.advMinutesC4.TabIndex = 12;
        this.advMinutesC4.Text = "checkBox4";
        // 
        // advMinutes1
        // 
        this.advMinutes1.Location = new System.Drawing.Point(50, 25);
        this.advMinutes1.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes1.Name = "advMinutes1";
        this.advMinutes1.Size = new System.Drawing.Size(40, 20);
        this.advMinutes1.TabIndex = 4;
        this.advMinutes1.ValueChanged += new System.EventHandler(this.advMinutes1_ValueChanged);
        this.advMinutes1.Leave += new System.EventHandler(this.advMinutes1_Leave);
        // 
        // advMinutes5
        // 
        this.advMinutes5.Location = new System.Drawing.Point(140, 55);
        this.advMinutes5.Maximum = new System.Decimal(new int[] {
                                                                    59,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advMinutes5.Name = "advMinutes5";
        this.advMinutes5.Size = new System.Drawing.Size(40, 20);
        this.advMinutes5.TabIndex = 6;
        this.advMinutes5.Leave += new System.EventHandler(this.advMinutes5_Leave);
        // 
        // lTStopHour
        // 
        this.lTStopHour.Location = new System.Drawing.Point(25, 50);
        this.lTStopHour.Name = "lTStopHour";
        this.lTStopHour.Size = new System.Drawing.Size(155, 23);
        this.lTStopHour.TabIndex = 17;
        this.lTStopHour.Text = "Godzina zatrzymania";
        this.lTStopHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lTCoile
        // 
        this.lTCoile.Location = new System.Drawing.Point(25, 90);
        this.lTCoile.Name = "lTCoile";
        this.lTCoile.Size = new System.Drawing.Size(155, 23);
        this.lTCoile.TabIndex = 16;
        this.lTCoile.Text = "Co ile godzin";
        this.lTCoile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lTstartHour
        // 
        this.lTstartHour.Location = new System.Drawing.Point(25, 20);
        this.lTstartHour.Name = "lTstartHour";
        this.lTstartHour.Size = new System.Drawing.Size(155, 23);
        this.lTstartHour.TabIndex = 15;
        this.lTstartHour.Text = "Godzina startu";
        this.lTstartHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // advHours
        // 
        this.advHours.Location = new System.Drawing.Point(185, 90);
        this.advHours.Maximum = new System.Decimal(new int[] {
                                                                 10,
                                                                 0,
                                                                 0,
                                                                 0});
        this.advHours.Minimum = new System.Decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 0});
        this.advHours.Name = "advHours";
        this.advHours.Size = new System.Drawing.Size(35, 20);
        this.advHours.TabIndex = 2;
        this.advHours.Value = new System.Decimal(new int[] {
                                                               1,
                                                               0,
                                                               0,
                                                               0});
        this.advHours.Leave += new System.EventHandler(this.advHours_Leave);
        // 
        // advHourTo
        // 
        this.advHourTo.Location = new System.Drawing.Point(185, 50);
        this.advHourTo.Maximum = new System.Decimal(new int[] {
                                                                  23,
                                                                  0,
                                                                  0,
                                                                  0});
        this.advHourTo.Name = "advHourTo";
        this.advHourTo.Size = new System.Drawing.Size(40, 20);
        this.advHourTo.TabIndex = 1;
        this.advHourTo.Value = new System.Decimal(new int[] {
                                                                1,
                                                                0,
                                                                0,
                                                                0});
        this.advHourTo.ValueChanged += new System.EventHandler(this.advHourTo_ValueChanged);
        this.advHourTo.Leave += new System.EventHandler(this.advHourTo_Leave);
        // 
        // advHourFrom
        // 
        this.advHourFrom.Location = new System.Drawing.Point(185, 20);
        this.advHourFrom.Maximum = new System.Decimal(new int[] {
                                                                    23,
                                                                    0,
                                                                    0,
                                                                    0});
        this.advHourFrom.Name = "advHourFrom";
        this.advHourFrom.Size = new System.Drawing.Size(40, 20);
        this.advHourFrom.TabIndex = 0;
        this.advHourFrom.Leave += new System.EventHandler(this.advHourFrom_Leave);
        // 
        // groupBox31
        // 
        this.groupBox31.Controls.Add(this.RBTimer);
        this.groupBox31.Controls.Add(this.radioButtonRunAuto);
        this.groupBox31.Controls.Add(this.radioButtonRunManual);
        this.groupBox31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox31.Location = new System.Drawing.Point(10, 15);
        this.groupBox31.Name = "groupBox31";
        this.groupBox31.Size = new System.Drawing.Size(515, 90);
        this.groupBox31.TabIndex = 11;
        this.groupBox31.TabStop = false;
        this.groupBox31.Text = "Tryb pracy";
        this.groupBox31.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // RBTimer
        // 
        this.RBTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.RBTimer.Location = new System.Drawing.Point(40, 55);
        this.RBTimer.Name = "RBTimer";
        this.RBTimer.TabIndex = 16;
        this.RBTimer.Text = "radioButton1";
        this.RBTimer.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
        // 
        // radioButtonRunAuto
        // 
        this.radioButtonRunAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonRunAuto.Location = new System.Drawing.Point(40, 35);
        this.radioButtonRunAuto.Name = "radioButtonRunAuto";
        this.radioButtonRunAuto.Size = new System.Drawing.Size(200, 20);
        this.radioButtonRunAuto.TabIndex = 15;
        this.radioButtonRunAuto.Text = "Uruchamianie automatyczne";
        this.radioButtonRunAuto.Click += new System.EventHandler(this.enableDisableSchedulerChanged);
        this.radioButtonRunAuto.MouseEnter += new System.EventHandler(this.radioButtonRunAuto_MouseEnter);
        // 
        // radioButtonRunManual
        // 
        this.radioButtonRunManual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonRunManual.Location = new System.Drawing.Point(40, 15);
        this.radioButtonRunManual.Name = "radioButtonRunManual";
        this.radioButtonRunManual.Size = new System.Drawing.Size(200, 20);
        this.radioButtonRunManual.TabIndex = 14;
        this.radioButtonRunManual.Text = "Uruchamianie ręczne";
        this.radioButtonRunManual.Click += new System.EventHandler(this.enableDisableSchedulerChanged);
        this.radioButtonRunManual.MouseEnter += new System.EventHandler(this.radioButtonRunManual_MouseEnter);
        // 
        // groupBoxAuto
        // 
        this.groupBoxAuto.Controls.Add(this.labelInterval3);
        this.groupBoxAuto.Controls.Add(this.labelInterval2);
        this.groupBoxAuto.Controls.Add(this.labelInterval1);
        this.groupBoxAuto.Controls.Add(this.numericUpDownIntervalM);
        this.groupBoxAuto.Controls.Add(this.numericUpDownIntervalH);
        this.groupBoxAuto.Controls.Add(this.numericUpDownDailyM);
        this.groupBoxAuto.Controls.Add(this.numericUpDownDailyH);
        this.groupBoxAuto.Controls.Add(this.radioButtonDaily);
        this.groupBoxAuto.Controls.Add(this.radioButtonInterval);
        this.groupBoxAuto.Enabled = false;
        this.groupBoxAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBoxAuto.Location = new System.Drawing.Point(10, 120);
        this.groupBoxAuto.Name = "groupBoxAuto";
        this.groupBoxAuto.Size = new System.Drawing.Size(515, 164);
        this.groupBoxAuto.TabIndex = 10;
        this.groupBoxAuto.TabStop = false;
        this.groupBoxAuto.Text = "Ustawienie uruchamiania automatycznego";
        this.groupBoxAuto.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // labelInterval3
        // 
        this.labelInterval3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelInterval3.Location = new System.Drawing.Point(305, 120);
        this.labelInterval3.Name = "labelInterval3";
        this.labelInterval3.Size = new System.Drawing.Size(65, 20);
        this.labelInterval3.TabIndex = 30;
        this.labelInterval3.Text = "minut";
        this.labelInterval3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelInterval3.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // labelInterval2
        // 
        this.labelInterval2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelInterval2.Location = new System.Drawing.Point(185, 120);
        this.labelInterval2.Name = "labelInterval2";
        this.labelInterval2.Size = new System.Drawing.Size(65, 20);
        this.labelInterval2.TabIndex = 29;
        this.labelInterval2.Text = "godzin";
        this.labelInterval2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelInterval2.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // labelInterval1
        // 
        this.labelInterval1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelInterval1.Location = new System.Drawing.Point(35, 110);
        this.labelInterval1.Name = "labelInterval1";
        this.labelInterval1.Size = new System.Drawing.Size(105, 40);
        this.labelInterval1.TabIndex = 28;
        this.labelInterval1.Text = "Uruchamiaj co";
        this.labelInterval1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelInterval1.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownIntervalM
        // 
        this.numericUpDownIntervalM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownIntervalM.Increment = new System.Decimal(new int[] {
                                                                                 10,
                                                                                 0,
                                                                                 0,
                                                                                 0});
        this.numericUpDownIntervalM.Location = new System.Drawing.Point(255, 120);
        this.numericUpDownIntervalM.Maximum = new System.Decimal(new int[] {
                                                                               60,
                                                                               0,
                                                                               0,
                                                                               0});
        this.numericUpDownIntervalM.Minimum = new System.Decimal(new int[] {
                                                                               10,
                                                                               0,
                                                                               0,
                                                                               0});
        this.numericUpDownIntervalM.Name = "numericUpDownIntervalM";
        this.numericUpDownIntervalM.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownIntervalM.TabIndex = 27;
        this.numericUpDownIntervalM.Value = new System.Decimal(new int[] {
                                                                             30,
                                                                             0,
                                                                             0,
                                                                             0});
        this.numericUpDownIntervalM.MouseEnter += new System.EventHandler(this.clearStatusBar);
        this.numericUpDownIntervalM.ValueChanged += new System.EventHandler(this.numericUpDownM_ValueChanged);
        this.numericUpDownIntervalM.Leave += new System.EventHandler(this.numericUpDownM_ValueChanged);
        // 
        // numericUpDownIntervalH
        // 
        this.numericUpDownIntervalH.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownIntervalH.Location = new System.Drawing.Point(140, 120);
        this.numericUpDownIntervalH.Maximum = new System.Decimal(new int[] {
                                                                               23,
                                                                               0,
                                                                               0,
                                                                               0});
        this.numericUpDownIntervalH.Name = "numericUpDownIntervalH";
        this.numericUpDownIntervalH.Size = new System.Drawing.Size(40, 20);
        this.numericUpDownIntervalH.TabIndex = 26;
        this.numericUpDownIntervalH.Value = new System.Decimal(new int[] {
                                                                             23,
                                                                             0,
                                                                             0,
                                                                             0});
        this.numericUpDownIntervalH.MouseEnter += new System.EventHandler(this.clearStatusBar);
        this.numericUpDownIntervalH.ValueChanged += new System.EventHandler(this.numericUpDownH_ValueChanged);
        this.numericUpDownIntervalH.Leave += new System.EventHandler(this.numericUpDownH_ValueChanged);
        // 
        // numericUpDownDailyM
        // 
        this.numericUpDownDailyM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownDailyM.Location = new System.Drawing.Point(110, 55);
        this.numericUpDownDailyM.Maximum = new System.Decimal(new int[] {
                                                                            59,
                                                                            0,
                                                                            0,
                                                                            0});
        this.numericUpDownDailyM.Name = "numericUpDownDailyM";
        this.numericUpDownDailyM.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownDailyM.TabIndex = 22;
        this.numericUpDownDailyM.Value = new System.Decimal(new int[] {
                                                                          30,
                                                                          0,
                                                                          0,
                                                                          0});
        this.numericUpDownDailyM.MouseEnter += new System.EventHandler(this.clearStatusBar);
        this.numericUpDownDailyM.ValueChanged += new System.EventHandler(this.numericUpDownM_ValueChanged);
        this.numericUpDownDailyM.Leave += new System.EventHandler(this.numericUpDownM_ValueChanged);
        // 
        // numericUpDownDailyH
        // 
        this.numericUpDownDailyH.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownDailyH.Location = new System.Drawing.Point(60, 55);
        this.numericUpDownDailyH.Maximum = new System.Decimal(new int[] {
                                                                            23,
                                                                            0,
                                                                            0,
                                                                            0});
        this.numericUpDownDailyH.Name = "numericUpDownDailyH";
        this.numericUpDownDailyH.Size = new System.Drawing.Size(40, 20);
        this.numericUpDownDailyH.TabIndex = 21;
        this.numericUpDownDailyH.Value = new System.Decimal(new int[] {
                                                                          23,
                                                                          0,
                                                                          0,
                                                                          0});
        this.numericUpDownDailyH.MouseEnter += new System.EventHandler(this.clearStatusBar);
        this.numericUpDownDailyH.ValueChanged += new System.EventHandler(this.numericUpDownH_ValueChanged);
        this.numericUpDownDailyH.Leave += new System.EventHandler(this.numericUpDownH_ValueChanged);
        // 
        // radioButtonDaily
        // 
        this.radioButtonDaily.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonDaily.Location = new System.Drawing.Point(40, 25);
        this.radioButtonDaily.Name = "radioButtonDaily";
        this.radioButtonDaily.Size = new System.Drawing.Size(184, 20);
        this.radioButtonDaily.TabIndex = 15;
        this.radioButtonDaily.Text = "Codziennie";
        this.radioButtonDaily.Click += new System.EventHandler(this.enableDisableSchedulerChanged);
        this.radioButtonDaily.MouseEnter += new System.EventHandler(this.radioButtonDaily_MouseEnter);
        // 
        // radioButtonInterval
        // 
        this.radioButtonInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonInterval.Location = new System.Drawing.Point(40, 90);
        this.radioButtonInterval.Name = "radioButtonInterval";
        this.radioButtonInterval.Size = new System.Drawing.Size(232, 20);
        this.radioButtonInterval.TabIndex = 14;
        this.radioButtonInterval.Text = "Co określony przedział czasu";
        this.radioButtonInterval.Click += new System.EventHandler(this.enableDisableSchedulerChanged);
        this.radioButtonInterval.MouseEnter += new System.EventHandler(this.radioButtonInterval_MouseEnter);
        // 
        // panelTimer
        // 
        this.panelTimer.Location = new System.Drawing.Point(5, 120);
        this.panelTimer.Name = "panelTimer";
        this.panelTimer.Size = new System.Drawing.Size(525, 170);
        this.panelTimer.TabIndex = 12;
        // 
        // tabPageDosc
        // 
        this.tabPageDosc.Controls.Add(this.groupBox1);
        this.tabPageDosc.Controls.Add(this.groupBox52);
        this.tabPageDosc.Controls.Add(this.groupBox51);
        this.tabPageDosc.Location = new System.Drawing.Point(4, 22);
        this.tabPageDosc.Name = "tabPageDosc";
        this.tabPageDosc.Size = new System.Drawing.Size(536, 406);
        this.tabPageDosc.TabIndex = 6;
        this.tabPageDosc.Text = "Dokumenty";
        this.tabPageDosc.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.label26);
        this.groupBox1.Controls.Add(this.label22);
        this.groupBox1.Controls.Add(this.numericUpDownDeleteAge);
        this.groupBox1.Enabled = false;
        this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox1.Location = new System.Drawing.Point(325, 15);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(200, 235);
        this.groupBox1.TabIndex = 22;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Usuwanie dokumentów z archiwum";
        this.groupBox1.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // label26
        // 
        this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label26.Location = new System.Drawing.Point(10, 35);
        this.label26.Name = "label26";
        this.label26.Size = new System.Drawing.Size(170, 70);
        this.label26.TabIndex = 40;
        this.label26.Text = "Usuń trale dokumety wysłane i otrzymane po czasie (wybierz 0 aby nie usuwać wogóle" +
            ")";
        this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label26.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label22
        // 
        this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label22.Location = new System.Drawing.Point(110, 125);
        this.label22.Name = "label22";
        this.label22.Size = new System.Drawing.Size(80, 20);
        this.label22.TabIndex = 20;
        this.label22.Text = "miesiącach";
        this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label22.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownDeleteAge
        // 
        this.numericUpDownDeleteAge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownDeleteAge.Location = new System.Drawing.Point(55, 125);
        this.numericUpDownDeleteAge.Maximum = new System.Decimal(new int[] {
                                                                               24,
                                                                               0,
                                                                               0,
                                                                               0});
        this.numericUpDownDeleteAge.Name = "numericUpDownDeleteAge";
        this.numericUpDownDeleteAge.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownDeleteAge.TabIndex = 19;
        this.numericUpDownDeleteAge.Value = new System.Decimal(new int[] {
                                                                             6,
                                                                             0,
                                                                             0,
                                                                             0});
        this.numericUpDownDeleteAge.MouseEnter += new System.EventHandler(this.numericUpDownDeleteAge_MouseEnter);
        this.numericUpDownDeleteAge.ValueChanged += new System.EventHandler(this.numericUpDownDeleteAge_ValueChanged);
        this.numericUpDownDeleteAge.Leave += new System.EventHandler(this.numericUpDownDeleteAge_ValueChanged);
        // 
        // groupBox52
        // 
        this.groupBox52.Controls.Add(this.radioButtonFNF4);
        this.groupBox52.Controls.Add(this.radioButtonFNF3);
        this.groupBox52.Controls.Add(this.radioButtonFNF2);
        this.groupBox52.Controls.Add(this.radioButtonFNF1);
        this.groupBox52.Controls.Add(this.radioButtonFNF0);
        this.groupBox52.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox52.Location = new System.Drawing.Point(10, 255);
        this.groupBox52.Name = "groupBox52";
        this.groupBox52.Size = new System.Drawing.Size(515, 145);
        this.groupBox52.TabIndex = 21;
        this.groupBox52.TabStop = false;
        this.groupBox52.Text = "Format nazwy dokumentów otrzymanych";
        this.groupBox52.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // radioButtonFNF4
        // 
        this.radioButtonFNF4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonFNF4.Location = new System.Drawing.Point(10, 115);
        this.radioButtonFNF4.Name = "radioButtonFNF4";
        this.radioButtonFNF4.Size = new System.Drawing.Size(495, 24);
        this.radioButtonFNF4.TabIndex = 4;
        this.radioButtonFNF4.Text = "<eight_digit_unique_number>";
        this.radioButtonFNF4.MouseEnter += new System.EventHandler(this.radioButtonFNF4_MouseEnter);
        // 
        // radioButtonFNF3
        // 
        this.radioButtonFNF3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonFNF3.Location = new System.Drawing.Point(10, 90);
        this.radioButtonFNF3.Name = "radioButtonFNF3";
        this.radioButtonFNF3.Size = new System.Drawing.Size(490, 25);
        this.radioButtonFNF3.TabIndex = 3;
        this.radioButtonFNF3.Text = "<data_otrzymania>_<numer_dokumentu>_<data_dokumentu>";
        this.radioButtonFNF3.MouseEnter += new System.EventHandler(this.radioButtonFNF3_MouseEnter);
        // 
        // radioButtonFNF2
        // 
        this.radioButtonFNF2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonFNF2.Location = new System.Drawing.Point(10, 70);
        this.radioButtonFNF2.Name = "radioButtonFNF2";
        this.radioButtonFNF2.Size = new System.Drawing.Size(485, 20);
        this.radioButtonFNF2.TabIndex = 2;
        this.radioButtonFNF2.Text = "<data_otrzymania>_<numer_dokumentu>";
        this.radioButtonFNF2.MouseEnter += new System.EventHandler(this.radioButtonFNF2_MouseEnter);
        // 
        // radioButtonFNF1
        // 
        this.radioButtonFNF1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonFNF1.Location = new System.Drawing.Point(10, 45);
        this.radioButtonFNF1.Name = "radioButtonFNF1";
        this.radioButtonFNF1.Size = new System.Drawing.Size(485, 20);
        this.radioButtonFNF1.TabIndex = 1;
        this.radioButtonFNF1.Text = "<data_otrzymania>_<ILN>_<numer_kontrolny>";
        this.radioButtonFNF1.MouseEnter += new System.EventHandler(this.radioButtonFNF1_MouseEnter);
        // 
        // radioButtonFNF0
        // 
        this.radioButtonFNF0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonFNF0.Location = new System.Drawing.Point(10, 20);
        this.radioButtonFNF0.Name = "radioButtonFNF0";
        this.radioButtonFNF0.Size = new System.Drawing.Size(485, 20);
        this.radioButtonFNF0.TabIndex = 0;
        this.radioButtonFNF0.Text = "<data_otrzymania>_<numer_kontrolny>";
        this.radioButtonFNF0.MouseEnter += new System.EventHandler(this.radioButtonFNF0_MouseEnter);
        // 
        // groupBox51
        // 
        this.groupBox51.Controls.Add(this.ladditionalDays);
        this.groupBox51.Controls.Add(this.lAdditionaStatusesDays);
        this.groupBox51.Controls.Add(this.nudADDStatuses);
        this.groupBox51.Controls.Add(this.lArchiveStatuses);
        this.groupBox51.Controls.Add(this.CBSTatuses);
        this.groupBox51.Controls.Add(this.label15);
        this.groupBox51.Controls.Add(this.label6666);
        this.groupBox51.Controls.Add(this.numericUpDownStatusesRefresh);
        this.groupBox51.Controls.Add(this.label6);
        this.groupBox51.Controls.Add(this.numericUpDownStatusesAge);
        this.groupBox51.Controls.Add(this.numericUpDownStatusesCount);
        this.groupBox51.Controls.Add(this.label5);
        this.groupBox51.Controls.Add(this.label4);
        this.groupBox51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox51.Location = new System.Drawing.Point(10, 15);
        this.groupBox51.Name = "groupBox51";
        this.groupBox51.Size = new System.Drawing.Size(305, 235);
        this.groupBox51.TabIndex = 20;
        this.groupBox51.TabStop = false;
        this.groupBox51.Text = "Historia dokumentów";
        this.groupBox51.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // ladditionalDays
        // 
        this.ladditionalDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.ladditionalDays.Location = new System.Drawing.Point(240, 200);
        this.ladditionalDays.Name = "ladditionalDays";
        this.ladditionalDays.Size = new System.Drawing.Size(55, 23);
        this.ladditionalDays.TabIndex = 28;
        this.ladditionalDays.Text = "dniach";
        // 
        // lAdditionaStatusesDays
        // 
        this.lAdditionaStatusesDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.lAdditionaStatusesDays.Location = new System.Drawing.Point(10, 200);
        this.lAdditionaStatusesDays.Name = "lAdditionaStatusesDays";
        this.lAdditionaStatusesDays.Size = new System.Drawing.Size(180, 30);
        this.lAdditionaStatusesDays.TabIndex = 27;
        this.lAdditionaStatusesDays.Text = "Usuwaj dodatkowe pliki statusów po";
        // 
        // nudADDStatuses
        // 
        this.nudADDStatuses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.nudADDStatuses.Location = new System.Drawing.Point(190, 200);
        this.nudADDStatuses.Maximum = new System.Decimal(new int[] {
                                                                       10,
                                                                       0,
                                                                       0,
                                                                       0});
        this.nudADDStatuses.Name = "nudADDStatuses";
        this.nudADDStatuses.Size = new System.Drawing.Size(50, 20);
        this.nudADDStatuses.TabIndex = 26;
        this.nudADDStatuses.Leave += new System.EventHandler(this.nudADDStatuses_Leave);
        // 
        // lArchiveStatuses
        // 
        this.lArchiveStatuses.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.lArchiveStatuses.Location = new System.Drawing.Point(10, 170);
        this.lArchiveStatuses.Name = "lArchiveStatuses";
        this.lArchiveStatuses.Size = new System.Drawing.Size(175, 23);
        this.lArchiveStatuses.TabIndex = 25;
        this.lArchiveStatuses.Text = "Dodatkowo archiwizuj statusy";
        // 
        // CBSTatuses
        // 
        this.CBSTatuses.Location = new System.Drawing.Point(190, 165);
        this.CBSTatuses.Name = "CBSTatuses";
        this.CBSTatuses.Size = new System.Drawing.Size(15, 24);
        this.CBSTatuses.TabIndex = 24;
        this.CBSTatuses.CheckedChanged += new System.EventHandler(this.CBSTatuses_CheckedChanged);
        // 
        // label15
        // 
        this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label15.Location = new System.Drawing.Point(10, 110);
        this.label15.Name = "label15";
        this.label15.Size = new System.Drawing.Size(175, 50);
        this.label15.TabIndex = 23;
        this.label15.Text = "label15";
        // 
        // label6666
        // 
        this.label6666.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label6666.Location = new System.Drawing.Point(240, 115);
        this.label6666.Name = "label6666";
        this.label6666.Size = new System.Drawing.Size(55, 20);
        this.label6666.TabIndex = 22;
        this.label6666.Text = "dni";
        this.label6666.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // numericUpDownStatusesRefresh
        // 
        this.numericUpDownStatusesRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownStatusesRefresh.Location = new System.Drawing.Point(190, 115);
        this.numericUpDownStatusesRefresh.Maximum = new System.Decimal(new int[] {
                                                                                     7,
                                                                                     0,
                                                                                     0,
                                                                                     0});
        this.numericUpDownStatusesRefresh.Minimum = new System.Decimal(new int[] {
                                                                                     1,
                                                                                     0,
                                                                                     0,
                                                                                     0});
        this.numericUpDownStatusesRefresh.Name = "numericUpDownStatusesRefresh";
        this.numericUpDownStatusesRefresh.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownStatusesRefresh.TabIndex = 21;
        this.numericUpDownStatusesRefresh.Value = new System.Decimal(new int[] {
                                                                                   1,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownStatusesRefresh.ValueChanged += new System.EventHandler(this.numericUpDownStatusesRefresh_ValueChanged);
        // 
        // label6
        // 
        this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label6.Location = new System.Drawing.Point(240, 70);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(55, 20);
        this.label6.TabIndex = 20;
        this.label6.Text = "dni";
        this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label6.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownStatusesAge
        // 
        this.numericUpDownStatusesAge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownStatusesAge.Increment = new System.Decimal(new int[] {
                                                                                   5,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownStatusesAge.Location = new System.Drawing.Point(190, 70);
        this.numericUpDownStatusesAge.Maximum = new System.Decimal(new int[] {
                                                                                 90,
                                                                                 0,
                                                                                 0,
                                                                                 0});
        this.numericUpDownStatusesAge.Minimum = new System.Decimal(new int[] {
                                                                                 5,
                                                                                 0,
                                                                                 0,
                                                                                 0});
        this.numericUpDownStatusesAge.Name = "numericUpDownStatusesAge";
        this.numericUpDownStatusesAge.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownStatusesAge.TabIndex = 19;
        this.numericUpDownStatusesAge.Value = new System.Decimal(new int[] {
                                                                               30,
                                                                               0,
                                                                               0,
                                                                               0});
        this.numericUpDownStatusesAge.MouseEnter += new System.EventHandler(this.numericUpDownStatusesAge_MouseEnter);
        this.numericUpDownStatusesAge.ValueChanged += new System.EventHandler(this.numericUpDownStatusesAge_ValueChanged);
        this.numericUpDownStatusesAge.Leave += new System.EventHandler(this.numericUpDownStatusesAge_ValueChanged);
        // 
        // numericUpDownStatusesCount
        // 
        this.numericUpDownStatusesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownStatusesCount.Increment = new System.Decimal(new int[] {
                                                                                     50,
                                                                                     0,
                                                                                     0,
                                                                                     0});
        this.numericUpDownStatusesCount.Location = new System.Drawing.Point(190, 25);
        this.numericUpDownStatusesCount.Maximum = new System.Decimal(new int[] {
                                                                                   5000,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownStatusesCount.Minimum = new System.Decimal(new int[] {
                                                                                   100,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownStatusesCount.Name = "numericUpDownStatusesCount";
        this.numericUpDownStatusesCount.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownStatusesCount.TabIndex = 18;
        this.numericUpDownStatusesCount.Value = new System.Decimal(new int[] {
                                                                                 1000,
                                                                                 0,
                                                                                 0,
                                                                                 0});
        this.numericUpDownStatusesCount.MouseEnter += new System.EventHandler(this.numericUpDownStatusesCount_MouseEnter);
        this.numericUpDownStatusesCount.ValueChanged += new System.EventHandler(this.numericUpDownStatusesCount_ValueChanged);
        this.numericUpDownStatusesCount.Leave += new System.EventHandler(this.numericUpDownStatusesCount_ValueChanged);
        // 
        // label5
        // 
        this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label5.Location = new System.Drawing.Point(10, 55);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(175, 50);
        this.label5.TabIndex = 15;
        this.label5.Text = "Max czas przechowywania wpisów (na podstawie daty zatwierdzenia)";
        this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label5.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label4
        // 
        this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label4.Location = new System.Drawing.Point(10, 20);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(175, 30);
        this.label4.TabIndex = 14;
        this.label4.Text = "Maksymalna ilość wpisów";
        this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label4.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // tabPageLogs
        // 
        this.tabPageLogs.Controls.Add(this.groupBox41);
        this.tabPageLogs.Controls.Add(this.groupBoxActivities);
        this.tabPageLogs.Controls.Add(this.groupBoxClientmg);
        this.tabPageLogs.Controls.Add(this.groupBoxErrors);
        this.tabPageLogs.Location = new System.Drawing.Point(4, 22);
        this.tabPageLogs.Name = "tabPageLogs";
        this.tabPageLogs.Size = new System.Drawing.Size(536, 406);
        this.tabPageLogs.TabIndex = 3;
        this.tabPageLogs.Text = "Logowanie błędów";
        this.tabPageLogs.Visible = false;
        this.tabPageLogs.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox41
        // 
        this.groupBox41.Controls.Add(this.label21);
        this.groupBox41.Controls.Add(this.label20);
        this.groupBox41.Controls.Add(this.numericUpDownMaxLogLife);
        this.groupBox41.Controls.Add(this.label19);
        this.groupBox41.Controls.Add(this.numericUpDownMaxLogLength);
        this.groupBox41.Controls.Add(this.label18);
        this.groupBox41.Controls.Add(this.radioButtonClient);
        this.groupBox41.Controls.Add(this.radioButtonErrors);
        this.groupBox41.Controls.Add(this.radioButtonActivities);
        this.groupBox41.Controls.Add(this.checkBoxLogsBuffering);
        this.groupBox41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox41.Location = new System.Drawing.Point(10, 10);
        this.groupBox41.Name = "groupBox41";
        this.groupBox41.Size = new System.Drawing.Size(515, 140);
        this.groupBox41.TabIndex = 10;
        this.groupBox41.TabStop = false;
        this.groupBox41.Text = "Logowanie błędów";
        this.groupBox41.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // label21
        // 
        this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label21.Location = new System.Drawing.Point(224, 90);
        this.label21.Name = "label21";
        this.label21.Size = new System.Drawing.Size(140, 30);
        this.label21.TabIndex = 43;
        this.label21.Text = "Usuń logi starsze niż";
        this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label21.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label20
        // 
        this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label20.Location = new System.Drawing.Point(424, 88);
        this.label20.Name = "label20";
        this.label20.Size = new System.Drawing.Size(64, 20);
        this.label20.TabIndex = 42;
        this.label20.Text = "dni";
        this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label20.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownMaxLogLife
        // 
        this.numericUpDownMaxLogLife.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownMaxLogLife.Increment = new System.Decimal(new int[] {
                                                                                  5,
                                                                                  0,
                                                                                  0,
                                                                                  0});
        this.numericUpDownMaxLogLife.Location = new System.Drawing.Point(368, 90);
        this.numericUpDownMaxLogLife.Maximum = new System.Decimal(new int[] {
                                                                                90,
                                                                                0,
                                                                                0,
                                                                                0});
        this.numericUpDownMaxLogLife.Minimum = new System.Decimal(new int[] {
                                                                                5,
                                                                                0,
                                                                                0,
                                                                                0});
        this.numericUpDownMaxLogLife.Name = "numericUpDownMaxLogLife";
        this.numericUpDownMaxLogLife.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownMaxLogLife.TabIndex = 41;
        this.numericUpDownMaxLogLife.Value = new System.Decimal(new int[] {
                                                                              30,
                                                                              0,
                                                                              0,
                                                                              0});
        this.numericUpDownMaxLogLife.MouseEnter += new System.EventHandler(this.numericUpDownMaxLogLife_MouseEnter);
        this.numericUpDownMaxLogLife.ValueChanged += new System.EventHandler(this.numericUpDownMaxLogLife_ValueChanged);
        // 
        // label19
        // 
        this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label19.Location = new System.Drawing.Point(424, 64);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(64, 20);
        this.label19.TabIndex = 40;
        this.label19.Text = "kB";
        this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label19.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownMaxLogLength
        // 
        this.numericUpDownMaxLogLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownMaxLogLength.Increment = new System.Decimal(new int[] {
                                                                                    50,
                                                                                    0,
                                                                                    0,
                                                                                    0});
        this.numericUpDownMaxLogLength.Location = new System.Drawing.Point(368, 60);
        this.numericUpDownMaxLogLength.Maximum = new System.Decimal(new int[] {
                                                                                  2000,
                                                                                  0,
                                                                                  0,
                                                                                  0});
        this.numericUpDownMaxLogLength.Minimum = new System.Decimal(new int[] {
                                                                                  100,
                                                                                  0,
                                                                                  0,
                                                                                  0});
        this.numericUpDownMaxLogLength.Name = "numericUpDownMaxLogLength";
        this.numericUpDownMaxLogLength.Size = new System.Drawing.Size(50, 20);
        this.numericUpDownMaxLogLength.TabIndex = 39;
        this.numericUpDownMaxLogLength.Value = new System.Decimal(new int[] {
                                                                                500,
                                                                                0,
                                                                                0,
                                                                                0});
        this.numericUpDownMaxLogLength.MouseEnter += new System.EventHandler(this.numericUpDownMaxLogLength_MouseEnter);
        this.numericUpDownMaxLogLength.ValueChanged += new System.EventHandler(this.numericUpDownMaxLogLength_ValueChanged);
        this.numericUpDownMaxLogLength.Leave += new System.EventHandler(this.numericUpDownMaxLogLength_ValueChanged);
        // 
        // label18
        // 
        this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label18.Location = new System.Drawing.Point(224, 56);
        this.label18.Name = "label18";
        this.label18.Size = new System.Drawing.Size(140, 32);
        this.label18.TabIndex = 38;
        this.label18.Text = "Maksymalna wielkość pliku";
        this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label18.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // radioButtonClient
        // 
        this.radioButtonClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonClient.Location = new System.Drawing.Point(16, 90);
        this.radioButtonClient.Name = "radioButtonClient";
        this.radioButtonClient.Size = new System.Drawing.Size(184, 38);
        this.radioButtonClient.TabIndex = 37;
        this.radioButtonClient.Text = "Log błędów klienta";
        this.radioButtonClient.Click += new System.EventHandler(this.visibleLogsChanged);
        this.radioButtonClient.MouseEnter += new System.EventHandler(this.radioButtonClient_MouseEnter);
        // 
        // radioButtonErrors
        // 
        this.radioButtonErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonErrors.Location = new System.Drawing.Point(16, 60);
        this.radioButtonErrors.Name = "radioButtonErrors";
        this.radioButtonErrors.Size = new System.Drawing.Size(184, 28);
        this.radioButtonErrors.TabIndex = 36;
        this.radioButtonErrors.Text = "Log błędów";
        this.radioButtonErrors.Click += new System.EventHandler(this.visibleLogsChanged);
        this.radioButtonErrors.MouseEnter += new System.EventHandler(this.radioButtonErrors_MouseEnter);
        // 
        // radioButtonActivities
        // 
        this.radioButtonActivities.Checked = true;
        this.radioButtonActivities.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.radioButtonActivities.Location = new System.Drawing.Point(16, 24);
        this.radioButtonActivities.Name = "radioButtonActivities";
        this.radioButtonActivities.Size = new System.Drawing.Size(184, 32);
        this.radioButtonActivities.TabIndex = 35;
        this.radioButtonActivities.TabStop = true;
        this.radioButtonActivities.Text = "Log operacji";
        this.radioButtonActivities.Click += new System.EventHandler(this.visibleLogsChanged);
        this.radioButtonActivities.MouseEnter += new System.EventHandler(this.radioButtonActivities_MouseEnter);
        // 
        // checkBoxLogsBuffering
        // 
        this.checkBoxLogsBuffering.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.checkBoxLogsBuffering.Location = new System.Drawing.Point(224, 30);
        this.checkBoxLogsBuffering.Name = "checkBoxLogsBuffering";
        this.checkBoxLogsBuffering.Size = new System.Drawing.Size(165, 20);
        this.checkBoxLogsBuffering.TabIndex = 34;
        this.checkBoxLogsBuffering.Text = "Buforuj logi";
        this.checkBoxLogsBuffering.MouseEnter += new System.EventHandler(this.checkBoxLogsBuffering_MouseEnter);
        this.checkBoxLogsBuffering.CheckedChanged += new System.EventHandler(this.checkBoxLogsBuffering_CheckedChanged);
        // 
        // groupBoxActivities
        // 
        this.groupBoxActivities.Controls.Add(this.comboBoxActivitiesLevel);
        this.groupBoxActivities.Controls.Add(this.label11);
        this.groupBoxActivities.Controls.Add(this.buttonActivitiesPath);
        this.groupBoxActivities.Controls.Add(this.label8);
        this.groupBoxActivities.Controls.Add(this.label9);
        this.groupBoxActivities.Controls.Add(this.textBoxActivitiesFilePrefix);
        this.groupBoxActivities.Controls.Add(this.textBoxActivitiesPath);
        this.groupBoxActivities.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBoxActivities.Location = new System.Drawing.Point(15, 170);
        this.groupBoxActivities.Name = "groupBoxActivities";
        this.groupBoxActivities.Size = new System.Drawing.Size(505, 110);
        this.groupBoxActivities.TabIndex = 9;
        this.groupBoxActivities.TabStop = false;
        this.groupBoxActivities.Text = "log operacji";
        this.groupBoxActivities.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // comboBoxActivitiesLevel
        // 
        this.comboBoxActivitiesLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxActivitiesLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.comboBoxActivitiesLevel.Items.AddRange(new object[] {
                                                                     "ERROR",
                                                                     "WARNING",
                                                                     "INFO",
                                                                     "DEBUG"});
        this.comboBoxActivitiesLevel.Location = new System.Drawing.Point(240, 70);
        this.comboBoxActivitiesLevel.Name = "comboBoxActivitiesLevel";
        this.comboBoxActivitiesLevel.Size = new System.Drawing.Size(90, 21);
        this.comboBoxActivitiesLevel.TabIndex = 15;
        this.comboBoxActivitiesLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxActivitiesLevel_SelectionChangeCommitted);
        this.comboBoxActivitiesLevel.MouseEnter += new System.EventHandler(this.comboBoxActivitiesLevel_MouseEnter);
        // 
        // label11
        // 
        this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label11.Location = new System.Drawing.Point(30, 70);
        this.label11.Name = "label11";
        this.label11.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label11.Size = new System.Drawing.Size(200, 20);
        this.label11.TabIndex = 14;
        this.label11.Text = "Poziom generowanych logów";
        this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label11.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // buttonActivitiesPath
        // 
        this.buttonActivitiesPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonActivitiesPath.Location = new System.Drawing.Point(440, 20);
        this.buttonActivitiesPath.Name = "buttonActivitiesPath";
        this.buttonActivitiesPath.Size = new System.Drawing.Size(30, 20);
        this.buttonActivitiesPath.TabIndex = 13;
        this.buttonActivitiesPath.Text = "...";
        this.buttonActivitiesPath.Click += new System.EventHandler(this.buttonActivitiesPath_Click);
        this.buttonActivitiesPath.MouseEnter += new System.EventHandler(this.buttonActivitiesPath_MouseEnter);
        // 
        // label8
        // 
        this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label8.Location = new System.Drawing.Point(30, 45);
        this.label8.Name = "label8";
        this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label8.Size = new System.Drawing.Size(205, 20);
        this.label8.TabIndex = 12;
        this.label8.Text = "Prefix nazwy";
        this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label8.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label9
        // 
        this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label9.Location = new System.Drawing.Point(30, 20);
        this.label9.Name = "label9";
        this.label9.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label9.Size = new System.Drawing.Size(205, 20);
        this.label9.TabIndex = 11;
        this.label9.Text = "Katalog";
        this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label9.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxActivitiesFilePrefix
        // 
        this.textBoxActivitiesFilePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxActivitiesFilePrefix.Location = new System.Drawing.Point(240, 45);
        this.textBoxActivitiesFilePrefix.Name = "textBoxActivitiesFilePrefix";
        this.textBoxActivitiesFilePrefix.TabIndex = 1;
        this.textBoxActivitiesFilePrefix.Text = "";
        this.textBoxActivitiesFilePrefix.TextChanged += new System.EventHandler(this.textBoxActivitiesFilePrefix_TextChanged);
        this.textBoxActivitiesFilePrefix.MouseEnter += new System.EventHandler(this.textBoxActivitiesFilePrefix_MouseEnter);
        this.textBoxActivitiesFilePrefix.Leave += new System.EventHandler(this.textBoxActivitiesFilePrefix_Leave);
        // 
        // textBoxActivitiesPath
        // 
        this.textBoxActivitiesPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxActivitiesPath.Location = new System.Drawing.Point(240, 20);
        this.textBoxActivitiesPath.Name = "textBoxActivitiesPath";
        this.textBoxActivitiesPath.ReadOnly = true;
        this.textBoxActivitiesPath.Size = new System.Drawing.Size(200, 20);
        this.textBoxActivitiesPath.TabIndex = 0;
        this.textBoxActivitiesPath.Text = "";
        this.textBoxActivitiesPath.TextChanged += new System.EventHandler(this.textBoxActivitiesPath_TextChanged);
        this.textBoxActivitiesPath.MouseEnter += new System.EventHandler(this.textBoxActivitiesPath_MouseEnter);
        // 
        // groupBoxClientmg
        // 
        this.groupBoxClientmg.Controls.Add(this.comboBoxClientLevel);
        this.groupBoxClientmg.Controls.Add(this.label15mg);
        this.groupBoxClientmg.Controls.Add(this.buttonClientPathmg);
        this.groupBoxClientmg.Controls.Add(this.label16mg);
        this.groupBoxClientmg.Controls.Add(this.label17mg);
        this.groupBoxClientmg.Controls.Add(this.textBoxClientFilePrefix);
        this.groupBoxClientmg.Controls.Add(this.textBoxClientPath);
        this.groupBoxClientmg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBoxClientmg.Location = new System.Drawing.Point(10, 170);
        this.groupBoxClientmg.Name = "groupBoxClientmg";
        this.groupBoxClientmg.Size = new System.Drawing.Size(515, 110);
        this.groupBoxClientmg.TabIndex = 12;
        this.groupBoxClientmg.TabStop = false;
        this.groupBoxClientmg.Text = "Log błędów klienta";
        this.groupBoxClientmg.Visible = false;
        this.groupBoxClientmg.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // comboBoxClientLevel
        // 
        this.comboBoxClientLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxClientLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.comboBoxClientLevel.Items.AddRange(new object[] {
                                                                 "ERROR",
                                                                 "WARNING",
                                                                 "INFO",
                                                                 "DEBUG"});
        this.comboBoxClientLevel.Location = new System.Drawing.Point(240, 70);
        this.comboBoxClientLevel.Name = "comboBoxClientLevel";
        this.comboBoxClientLevel.Size = new System.Drawing.Size(90, 21);
        this.comboBoxClientLevel.TabIndex = 15;
        this.comboBoxClientLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxClientLevel_SelectionChangeCommitted);
        this.comboBoxClientLevel.MouseEnter += new System.EventHandler(this.comboBoxClientLevel_MouseEnter);
        // 
        // label15mg
        // 
        this.label15mg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label15mg.Location = new System.Drawing.Point(30, 70);
        this.label15mg.Name = "label15mg";
        this.label15mg.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label15mg.Size = new System.Drawing.Size(202, 26);
        this.label15mg.TabIndex = 14;
        this.label15mg.Text = "Poziom generowanych logów";
        this.label15mg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label15mg.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // buttonClientPathmg
        // 
        this.buttonClientPathmg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonClientPathmg.Location = new System.Drawing.Point(440, 20);
        this.buttonClientPathmg.Name = "buttonClientPathmg";
        this.buttonClientPathmg.Size = new System.Drawing.Size(30, 20);
        this.buttonClientPathmg.TabIndex = 13;
        this.buttonClientPathmg.Text = "...";
        this.buttonClientPathmg.Click += new System.EventHandler(this.buttonClientPath_Click);
        this.buttonClientPathmg.MouseEnter += new System.EventHandler(this.buttonClientPath_MouseEnter);
        // 
        // label16mg
        // 
        this.label16mg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label16mg.Location = new System.Drawing.Point(30, 45);
        this.label16mg.Name = "label16mg";
        this.label16mg.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label16mg.Size = new System.Drawing.Size(202, 20);
        this.label16mg.TabIndex = 12;
        this.label16mg.Text = "Prefix nazwy";
        this.label16mg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label16mg.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label17mg
        // 
        this.label17mg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label17mg.Location = new System.Drawing.Point(30, 20);
        this.label17mg.Name = "label17mg";
        this.label17mg.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label17mg.Size = new System.Drawing.Size(202, 20);
        this.label17mg.TabIndex = 11;
        this.label17mg.Text = "Katalog";
        this.label17mg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label17mg.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxClientFilePrefix
        // 
        this.textBoxClientFilePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxClientFilePrefix.Location = new System.Drawing.Point(240, 45);
        this.textBoxClientFilePrefix.Name = "textBoxClientFilePrefix";
        this.textBoxClientFilePrefix.TabIndex = 1;
        this.textBoxClientFilePrefix.Text = "";
        this.textBoxClientFilePrefix.TextChanged += new System.EventHandler(this.textBoxClientFilePrefix_TextChanged);
        this.textBoxClientFilePrefix.MouseEnter += new System.EventHandler(this.textBoxClientFilePrefix_MouseEnter);
        this.textBoxClientFilePrefix.Leave += new System.EventHandler(this.textBoxClientFilePrefix_Leave);
        // 
        // textBoxClientPath
        // 
        this.textBoxClientPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxClientPath.Location = new System.Drawing.Point(240, 20);
        this.textBoxClientPath.Name = "textBoxClientPath";
        this.textBoxClientPath.ReadOnly = true;
        this.textBoxClientPath.Size = new System.Drawing.Size(200, 20);
        this.textBoxClientPath.TabIndex = 0;
        this.textBoxClientPath.Text = "";
        this.textBoxClientPath.TextChanged += new System.EventHandler(this.textBoxClientPath_TextChanged);
        this.textBoxClientPath.MouseEnter += new System.EventHandler(this.textBoxClientPath_MouseEnter);
        // 
        // groupBoxErrors
        // 
        this.groupBoxErrors.Controls.Add(this.comboBoxErrorsLevel);
        this.groupBoxErrors.Controls.Add(this.label12);
        this.groupBoxErrors.Controls.Add(this.buttonErrorsPath);
        this.groupBoxErrors.Controls.Add(this.label13);
        this.groupBoxErrors.Controls.Add(this.label14);
        this.groupBoxErrors.Controls.Add(this.textBoxErrorsFilePrefix);
        this.groupBoxErrors.Controls.Add(this.textBoxErrorsPath);
        this.groupBoxErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBoxErrors.Location = new System.Drawing.Point(15, 170);
        this.groupBoxErrors.Name = "groupBoxErrors";
        this.groupBoxErrors.Size = new System.Drawing.Size(505, 110);
        this.groupBoxErrors.TabIndex = 11;
        this.groupBoxErrors.TabStop = false;
        this.groupBoxErrors.Text = "Log błędów";
        this.groupBoxErrors.Visible = false;
        this.groupBoxErrors.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // comboBoxErrorsLevel
        // 
        this.comboBoxErrorsLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxErrorsLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.comboBoxErrorsLevel.Items.AddRange(new object[] {
                                                                 "ERROR",
                                                                 "WARNING",
                                                                 "INFO",
                                                                 "DEBUG"});
        this.comboBoxErrorsLevel.Location = new System.Drawing.Point(240, 70);
        this.comboBoxErrorsLevel.Name = "comboBoxErrorsLevel";
        this.comboBoxErrorsLevel.Size = new System.Drawing.Size(90, 21);
        this.comboBoxErrorsLevel.TabIndex = 15;
        this.comboBoxErrorsLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxErrorsLevel_SelectionChangeCommitted);
        this.comboBoxErrorsLevel.MouseEnter += new System.EventHandler(this.comboBoxErrorsLevel_MouseEnter);
        // 
        // label12
        // 
        this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label12.Location = new System.Drawing.Point(30, 70);
        this.label12.Name = "label12";
        this.label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label12.Size = new System.Drawing.Size(202, 20);
        this.label12.TabIndex = 14;
        this.label12.Text = "Poziom generowanych logów";
        this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label12.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // buttonErrorsPath
        // 
        this.buttonErrorsPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonErrorsPath.Location = new System.Drawing.Point(440, 20);
        this.buttonErrorsPath.Name = "buttonErrorsPath";
        this.buttonErrorsPath.Size = new System.Drawing.Size(30, 20);
        this.buttonErrorsPath.TabIndex = 13;
        this.buttonErrorsPath.Text = "...";
        this.buttonErrorsPath.Click += new System.EventHandler(this.buttonErrorsPath_Click);
        this.buttonErrorsPath.MouseEnter += new System.EventHandler(this.buttonErrorsPath_MouseEnter);
        // 
        // label13
        // 
        this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label13.Location = new System.Drawing.Point(30, 45);
        this.label13.Name = "label13";
        this.label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label13.Size = new System.Drawing.Size(202, 20);
        this.label13.TabIndex = 12;
        this.label13.Text = "Prefix nazwy";
        this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label13.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // label14
        // 
        this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label14.Location = new System.Drawing.Point(30, 20);
        this.label14.Name = "label14";
        this.label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.label14.Size = new System.Drawing.Size(202, 20);
        this.label14.TabIndex = 11;
        this.label14.Text = "Katalog";
        this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label14.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // textBoxErrorsFilePrefix
        // 
        this.textBoxErrorsFilePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxErrorsFilePrefix.Location = new System.Drawing.Point(240, 45);
        this.textBoxErrorsFilePrefix.Name = "textBoxErrorsFilePrefix";
        this.textBoxErrorsFilePrefix.TabIndex = 1;
        this.textBoxErrorsFilePrefix.Text = "";
        this.textBoxErrorsFilePrefix.TextChanged += new System.EventHandler(this.textBoxErrorsFilePrefix_TextChanged);
        this.textBoxErrorsFilePrefix.MouseEnter += new System.EventHandler(this.textBoxErrorsFilePrefix_MouseEnter);
        this.textBoxErrorsFilePrefix.Leave += new System.EventHandler(this.textBoxErrorsFilePrefix_Leave);
        // 
        // textBoxErrorsPath
        // 
        this.textBoxErrorsPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.textBoxErrorsPath.Location = new System.Drawing.Point(240, 20);
        this.textBoxErrorsPath.Name = "textBoxErrorsPath";
        this.textBoxErrorsPath.ReadOnly = true;
        this.textBoxErrorsPath.Size = new System.Drawing.Size(200, 20);
        this.textBoxErrorsPath.TabIndex = 0;
        this.textBoxErrorsPath.Text = "";
        this.textBoxErrorsPath.TextChanged += new System.EventHandler(this.textBoxErrorsPath_TextChanged);
        this.textBoxErrorsPath.MouseEnter += new System.EventHandler(this.textBoxErrorsPath_MouseEnter);
        // 
        // tabPageOther
        // 
        this.tabPageOther.Controls.Add(this.groupBox53);
        this.tabPageOther.Location = new System.Drawing.Point(4, 22);
        this.tabPageOther.Name = "tabPageOther";
        this.tabPageOther.Size = new System.Drawing.Size(536, 406);
        this.tabPageOther.TabIndex = 4;
        this.tabPageOther.Text = "Inne";
        this.tabPageOther.Visible = false;
        this.tabPageOther.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // groupBox53
        // 
        this.groupBox53.Controls.Add(this.label23);
        this.groupBox53.Controls.Add(this.numericUpDownServiceTimeout);
        this.groupBox53.Controls.Add(this.label3);
        this.groupBox53.Controls.Add(this.numericUpDownTCPportNumber);
        this.groupBox53.Controls.Add(this.labelTCPportNumber);
        this.groupBox53.Controls.Add(this.numericUpDownItemsVisibleCount);
        this.groupBox53.Controls.Add(this.label10);
        this.groupBox53.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.groupBox53.Location = new System.Drawing.Point(10, 40);
        this.groupBox53.Name = "groupBox53";
        this.groupBox53.Size = new System.Drawing.Size(515, 140);
        this.groupBox53.TabIndex = 21;
        this.groupBox53.TabStop = false;
        this.groupBox53.Text = "Parametry różne";
        this.groupBox53.MouseHover += new System.EventHandler(this.clearStatusBar);
        // 
        // label23
        // 
        this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label23.Location = new System.Drawing.Point(395, 90);
        this.label23.Name = "label23";
        this.label23.Size = new System.Drawing.Size(70, 20);
        this.label23.TabIndex = 23;
        this.label23.Text = "sekund";
        this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label23.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownServiceTimeout
        // 
        this.numericUpDownServiceTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownServiceTimeout.Increment = new System.Decimal(new int[] {
                                                                                      10,
                                                                                      0,
                                                                                      0,
                                                                                      0});
        this.numericUpDownServiceTimeout.Location = new System.Drawing.Point(335, 90);
        this.numericUpDownServiceTimeout.Maximum = new System.Decimal(new int[] {
                                                                                    1200,
                                                                                    0,
                                                                                    0,
                                                                                    0});
        this.numericUpDownServiceTimeout.Minimum = new System.Decimal(new int[] {
                                                                                    60,
                                                                                    0,
                                                                                    0,
                                                                                    0});
        this.numericUpDownServiceTimeout.Name = "numericUpDownServiceTimeout";
        this.numericUpDownServiceTimeout.Size = new System.Drawing.Size(55, 20);
        this.numericUpDownServiceTimeout.TabIndex = 22;
        this.numericUpDownServiceTimeout.Value = new System.Decimal(new int[] {
                                                                                  120,
                                                                                  0,
                                                                                  0,
                                                                                  0});
        this.numericUpDownServiceTimeout.MouseEnter += new System.EventHandler(this.numericUpDownServiceTimeout_MouseEnter);
        this.numericUpDownServiceTimeout.ValueChanged += new System.EventHandler(this.numericUpDownServiceTimeout_ValueChanged);
        this.numericUpDownServiceTimeout.Leave += new System.EventHandler(this.numericUpDownServiceTimeout_ValueChanged);
        // 
        // label3
        // 
        this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label3.Location = new System.Drawing.Point(15, 85);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(290, 40);
        this.label3.TabIndex = 21;
        this.label3.Text = "Maksymalny czas oczekiwania na odpowiedź z serwera (0 - bez limitu, nie zalecane)" +
            "";
        this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label3.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownTCPportNumber
        // 
        this.numericUpDownTCPportNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownTCPportNumber.Location = new System.Drawing.Point(335, 57);
        this.numericUpDownTCPportNumber.Maximum = new System.Decimal(new int[] {
                                                                                   15000,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownTCPportNumber.Minimum = new System.Decimal(new int[] {
                                                                                   5000,
                                                                                   0,
                                                                                   0,
                                                                                   0});
        this.numericUpDownTCPportNumber.Name = "numericUpDownTCPportNumber";
        this.numericUpDownTCPportNumber.Size = new System.Drawing.Size(55, 20);
        this.numericUpDownTCPportNumber.TabIndex = 20;
        this.numericUpDownTCPportNumber.Value = new System.Decimal(new int[] {
                                                                                 5017,
                                                                                 0,
                                                                                 0,
                                                                                 0});
        this.numericUpDownTCPportNumber.MouseEnter += new System.EventHandler(this.numericUpDownTCPportNumber_MouseEnter);
        this.numericUpDownTCPportNumber.ValueChanged += new System.EventHandler(this.numericUpDownTCPportNumber_ValueChanged);
        this.numericUpDownTCPportNumber.Leave += new System.EventHandler(this.numericUpDownTCPportNumber_ValueChanged);
        // 
        // labelTCPportNumber
        // 
        this.labelTCPportNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.labelTCPportNumber.Location = new System.Drawing.Point(15, 50);
        this.labelTCPportNumber.Name = "labelTCPportNumber";
        this.labelTCPportNumber.Size = new System.Drawing.Size(300, 30);
        this.labelTCPportNumber.TabIndex = 19;
        this.labelTCPportNumber.Text = "Numer portu TCP do komunikacji z serwisem";
        this.labelTCPportNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelTCPportNumber.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // numericUpDownItemsVisibleCount
        // 
        this.numericUpDownItemsVisibleCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.numericUpDownItemsVisibleCount.Increment = new System.Decimal(new int[] {
                                                                                         10,
                                                                                         0,
                                                                                         0,
                                                                                         0});
        this.numericUpDownItemsVisibleCount.Location = new System.Drawing.Point(335, 25);
        this.numericUpDownItemsVisibleCount.Maximum = new System.Decimal(new int[] {
                                                                                       200,
                                                                                       0,
                                                                                       0,
                                                                                       0});
        this.numericUpDownItemsVisibleCount.Minimum = new System.Decimal(new int[] {
                                                                                       10,
                                                                                       0,
                                                                                       0,
                                                                                       0});
        this.numericUpDownItemsVisibleCount.Name = "numericUpDownItemsVisibleCount";
        this.numericUpDownItemsVisibleCount.Size = new System.Drawing.Size(55, 20);
        this.numericUpDownItemsVisibleCount.TabIndex = 18;
        this.numericUpDownItemsVisibleCount.Value = new System.Decimal(new int[] {
                                                                                     50,
                                                                                     0,
                                                                                     0,
                                                                                     0});
        this.numericUpDownItemsVisibleCount.MouseEnter += new System.EventHandler(this.numericUpDownItemsVisibleCount_MouseEnter);
        this.numericUpDownItemsVisibleCount.ValueChanged += new System.EventHandler(this.numericUpDownItemsVisibleCount_ValueChanged);
        this.numericUpDownItemsVisibleCount.Leave += new System.EventHandler(this.numericUpDownItemsVisibleCount_ValueChanged);
        // 
        // label10
        // 
        this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.label10.Location = new System.Drawing.Point(15, 20);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(300, 30);
        this.label10.TabIndex = 14;
        this.label10.Text = "Ilość dokumentów widocznych na podglądzie";
        this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.label10.MouseEnter += new System.EventHandler(this.clearStatusBar);
        // 
        // tabPageLanguages
        // 
        this.tabPageLanguages.Controls.Add(this.groupBoxLanguages);
        this.tabPageLanguages.Location = new System.Drawing.Point(4, 22);
        this.tabPageLanguages.Name = "tabPageLanguages";
        this.tabPageLanguages.Size = new System.Drawing.Size(536, 406);
        this.tabPageLanguages.TabIndex = 7;
        this.tabPageLanguages.Text = "Languages";
        // 
        // groupBoxLanguages
        // 
        this.groupBoxLanguages.Location = new System.Drawing.Point(8, 16);
        this.groupBoxLanguages.Name = "groupBoxLanguages";
        this.groupBoxLanguages.Size = new System.Drawing.Size(520, 280);
        this.groupBoxLanguages.TabIndex = 0;
        this.groupBoxLanguages.TabStop = false;
        this.groupBoxLanguages.Text = "Available Languages";
        // 
        // buttonSave
        // 
        this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonSave.Location = new System.Drawing.Point(275, 5);
        this.buttonSave.Name = "buttonSave";
        this.buttonSave.Size = new System.Drawing.Size(130, 20);
        this.buttonSave.TabIndex = 91;
        this.buttonSave.Text = "Zapisz ustawienia";
        this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
        this.buttonSave.MouseEnter += new System.EventHandler(this.buttonSave_MouseEnter);
        // 
        // buttonRestore
        // 
        this.buttonRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonRestore.Location = new System.Drawing.Point(105, 5);
        this.buttonRestore.Name = "buttonRestore";
        this.buttonRestore.Size = new System.Drawing.Size(170, 20);
        this.buttonRestore.TabIndex = 92;
        this.buttonRestore.Text = "Przywróć poprzednie";
        this.buttonRestore.Visible = false;
        this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
        this.buttonRestore.MouseEnter += new System.EventHandler(this.buttonRestore_MouseEnter);
        // 
        // buttonClose
        // 
        this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
        this.buttonClose.Location = new System.Drawing.Point(405, 5);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new System.Drawing.Size(135, 20);
        this.buttonClose.TabIndex = 93;
        this.buttonClose.Text = "Zamknij okno";
        this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
        this.buttonClose.MouseEnter += new System.EventHandler(this.buttonClose_MouseEnter);
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.CheckFileExists = false;
        this.openFileDialog1.Title = "dupa";
        this.openFileDialog1.ValidateNames = false;
        // 
        // ConfigurationForm
        // 
        this.AutoScale = false;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(544, 486);
        this.Controls.Add(this.tabControlConf);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.statusBar1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(550, 510);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(550, 510);
        this.Name = "ConfigurationForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Konfiguracja";
        this.VisibleChanged += new System.EventHandler(this.ConfigurationForm_VisibleChanged);
        ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).EndInit();
        this.panel1.ResumeLayout(false);
        this.tabControlConf.ResumeLayout(false);
        this.tabPageRelations.ResumeLayout(false);
        this.groupBox12.ResumeLayout(false);
        this.groupBox11.ResumeLayout(false);
        this.tabPageAuth.ResumeLayout(false);
        this.groupBox21.ResumeLayout(false);
        this.groupBox23.ResumeLayout(false);
        this.groupBox22.ResumeLayout(false);
        this.tabPageScheduler.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.groupBox3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advMinutes5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHours)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHourTo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.advHourFrom)).EndInit();
        this.groupBox31.ResumeLayout(false);
        this.groupBoxAuto.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalM)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalH)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDailyM)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDailyH)).EndInit();
        this.tabPageDosc.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeleteAge)).EndInit();
        this.groupBox52.ResumeLayout(false);
        this.groupBox51.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.nudADDStatuses)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesRefresh)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesAge)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStatusesCount)).EndInit();
        this.tabPageLogs.ResumeLayout(false);
        this.groupBox41.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLogLife)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLogLength)).EndInit();
        this.groupBoxActivities.ResumeLayout(false);
        this.groupBoxClientmg.ResumeLayout(false);
        this.groupBoxErrors.ResumeLayout(false);
        this.tabPageOther.ResumeLayout(false);
        this.groupBox53.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServiceTimeout)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPportNumber)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownItemsVisibleCount)).EndInit();
        this.tabPageLanguages.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
}
