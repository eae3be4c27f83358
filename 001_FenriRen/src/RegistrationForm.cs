/*
 * Shows a licence registration dialog that either builds a registration key from customer details
 * or loads and checks a licence file. The constructor translates every control through the
 * resource lookup, shrinks the window to the start group, and picks the heading from the prefix of
 * the message passed in. The two small buttons in that group switch to the key view or the file
 * view by toggling group visibility, window size and button positions. Checking a file puts its
 * path in SharedData before reading it. Accepting writes the path to the registry and starts
 * licensing in the main window, and closing shuts the whole application down.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TalbeNix;

namespace FenriRen
{
	public class RegistrationForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Main application window, used by the close handler to stop the server or client and
        /// exit, and by the accept handler to start licensing with the new file.
        /// </summary>
        private ECAppMain ECAM;

        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxILN;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxPhone;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.TextBox textBoxHash;
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxCompanyName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBoxData;
		private System.Windows.Forms.GroupBox groupBoxKey;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.GroupBox groupBoxRegister;
		private System.Windows.Forms.Label labelR1;
		private System.Windows.Forms.Label labelR2;
		private System.Windows.Forms.Label labelR3;
        private System.Windows.Forms.LinkLabel linkLabelR4;
        private System.Windows.Forms.Button buttonNewLicence;
        private System.Windows.Forms.Button buttonLoadLicence;
        private System.Windows.Forms.GroupBox groupBoxLoadFile;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxNewLicence;
        private System.Windows.Forms.Button buttonSearchNewLicence;
        private System.Windows.Forms.Button buttonNLaccept;
        private System.Windows.Forms.Button buttonNLcheck;
        private System.Windows.Forms.GroupBox groupBoxLicenceInfo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.Label labelILN;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelDates;
        private System.Windows.Forms.Label labelErr;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button buttonSaveToFile;
        
        /// <summary>
        /// Source of every localized text on the form. It is also read by iterateThroughControls,
        /// so it must be set before that runs.
        /// </summary>
        private FenriRen.CustomResources rm = null;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public RegistrationForm(string message, ECAppMain ecam, CustomResources rm)
		{
            // Assigned first because the translation pass below calls rm.GetString and would fail
            // on a null field.
            this.rm = rm;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must follow InitializeComponent, since the controls and this.Name
            // ("RegistrationForm") only exist then. It overwrites designer texts, including
            // labelInfo, labelR1 and labelR2, which the branches below set again.
            this.iterateThroughControls(this.Controls);

            ECAM = ecam;

            // Only the start group stays visible; the data, key and file groups are shown later by
            // the two choice buttons.
            this.groupBoxData.Visible = false;
            this.buttonGenerate.Visible = false;
            this.buttonSaveToFile.Visible = false;
            this.groupBoxKey.Visible = false;
            this.groupBoxLoadFile.Visible = false;
            this.groupBoxLicenceInfo.Visible = false;
            this.buttonNLaccept.Visible = false;
            groupBoxRegister.Visible = true;
            // The register group ends at y=255 (50 + 205), so the close button goes to y=265 and
            // the height is locked at 320 instead of the designer's 490.
            this.buttonClose.Location = new Point(155, 265);
            this.MaximumSize = new Size(415, 320);
            this.MinimumSize = new Size(415, 320);

            // Picks the heading by prefix of the caller's message. The three "incorrect ..." cases
            // differ only in labelInfo text, and only "missing file" uses labelR1_1. Any other
            // text, including an empty string, falls to the last branch with the normal colour.
            if (message.StartsWith("missing file"))
            {
                labelInfo.ForeColor = Color.Red;
                labelInfo.Text = rm.GetString("RegistrationForm.labelInfo_1.Text");
                labelR1.Text = rm.GetString("RegistrationForm.labelR1_1");
                labelR2.Text = rm.GetString("RegistrationForm.labelR2_2");
            }
            else if (message.StartsWith("incorrect licence"))
            {
                labelInfo.ForeColor = Color.Red;
                labelInfo.Text = rm.GetString("RegistrationForm.labelInfo_2.Text");
                labelR1.Text = rm.GetString("RegistrationForm.labelR1_2");
                labelR2.Text = rm.GetString("RegistrationForm.labelR2_2");
            }
            else if (message.StartsWith("incorrect hash"))
            {
                labelInfo.ForeColor = Color.Red;
                labelInfo.Text = rm.GetString("RegistrationForm.labelInfo_3.Text");
                labelR1.Text = rm.GetString("RegistrationForm.labelR1_2");
                labelR2.Text = rm.GetString("RegistrationForm.labelR2_2");
            }
            else if (message.StartsWith("incorrect date"))
            {
                labelInfo.ForeColor = Color.Red;
                labelInfo.Text = rm.GetString("RegistrationForm.labelInfo_4.Text");
                labelR1.Text = rm.GetString("RegistrationForm.labelR1_2");
                labelR2.Text = rm.GetString("RegistrationForm.labelR2_2");
            }
            else
            {
                labelInfo.ForeColor = SystemColors.ControlText;
                labelInfo.Text = rm.GetString("RegistrationForm.labelInfo_5.Text");
                labelR1.Text = rm.GetString("RegistrationForm.labelR1_2");
                labelR2.Text = rm.GetString("RegistrationForm.labelR2_2");
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RegistrationForm));
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.textBoxCompanyName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxILN = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.groupBoxKey = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.textBoxHash = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.groupBoxRegister = new System.Windows.Forms.GroupBox();
            this.buttonLoadLicence = new System.Windows.Forms.Button();
            this.buttonNewLicence = new System.Windows.Forms.Button();
            this.linkLabelR4 = new System.Windows.Forms.LinkLabel();
            this.labelR3 = new System.Windows.Forms.Label();
            this.labelR2 = new System.Windows.Forms.Label();
            this.labelR1 = new System.Windows.Forms.Label();
            this.groupBoxLoadFile = new System.Windows.Forms.GroupBox();
            this.buttonNLcheck = new System.Windows.Forms.Button();
            this.buttonSearchNewLicence = new System.Windows.Forms.Button();
            this.textBoxNewLicence = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonNLaccept = new System.Windows.Forms.Button();
            this.groupBoxLicenceInfo = new System.Windows.Forms.GroupBox();
            this.labelErr = new System.Windows.Forms.Label();
            this.labelDates = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.labelPhone = new System.Windows.Forms.Label();
            this.labelILN = new System.Windows.Forms.Label();
            this.labelCompany = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonSaveToFile = new System.Windows.Forms.Button();
            this.groupBoxData.SuspendLayout();
            this.groupBoxKey.SuspendLayout();
            this.groupBoxRegister.SuspendLayout();
            this.groupBoxLoadFile.SuspendLayout();
            this.groupBoxLicenceInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.textBoxCompanyName);
            this.groupBoxData.Controls.Add(this.label6);
            this.groupBoxData.Controls.Add(this.textBoxPhone);
            this.groupBoxData.Controls.Add(this.label3);
            this.groupBoxData.Controls.Add(this.textBoxEmail);
            this.groupBoxData.Controls.Add(this.label2);
            this.groupBoxData.Controls.Add(this.textBoxILN);
            this.groupBoxData.Controls.Add(this.label1);
            this.groupBoxData.Location = new System.Drawing.Point(10, 50);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(390, 175);
            this.groupBoxData.TabIndex = 10;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Text = "Dane rejestracyjne";
            this.groupBoxData.Visible = false;
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Location = new System.Drawing.Point(130, 30);
            this.textBoxCompanyName.MaxLength = 300;
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(250, 20);
            this.textBoxCompanyName.TabIndex = 0;
            this.textBoxCompanyName.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(15, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 20);
            this.label6.TabIndex = 5;
            this.label6.Text = "Nazwa firmy";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(130, 100);
            this.textBoxPhone.MaxLength = 200;
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(250, 20);
            this.textBoxPhone.TabIndex = 2;
            this.textBoxPhone.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "Telefon kontaktowy";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(130, 135);
            this.textBoxEmail.MaxLength = 200;
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(250, 20);
            this.textBoxEmail.TabIndex = 3;
            this.textBoxEmail.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "e-mail kontaktowy";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxILN
            // 
            this.textBoxILN.Location = new System.Drawing.Point(130, 65);
            this.textBoxILN.MaxLength = 100;
            this.textBoxILN.Name = "textBoxILN";
            this.textBoxILN.Size = new System.Drawing.Size(250, 20);
            this.textBoxILN.TabIndex = 1;
            this.textBoxILN.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nazwa konta /       ILN użytkownika";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonGenerate.Location = new System.Drawing.Point(175, 235);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(215, 23);
            this.buttonGenerate.TabIndex = 4;
            this.buttonGenerate.Text = "Generuj klucz";
            this.buttonGenerate.Visible = false;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // groupBoxKey
            // 
            this.groupBoxKey.Controls.Add(this.linkLabel1);
            this.groupBoxKey.Controls.Add(this.textBoxHash);
            this.groupBoxKey.Controls.Add(this.label5);
            this.groupBoxKey.Location = new System.Drawing.Point(10, 265);
            this.groupBoxKey.Name = "groupBoxKey";
            this.groupBoxKey.Size = new System.Drawing.Size(390, 160);
            this.groupBoxKey.TabIndex = 5;
            this.groupBoxKey.TabStop = false;
            this.groupBoxKey.Text = "Wygenerowany klucz";
            this.groupBoxKey.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.linkLabel1.Location = new System.Drawing.Point(270, 130);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(110, 20);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "licensing@vendor.example";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // textBoxHash
            // 
            this.textBoxHash.Location = new System.Drawing.Point(15, 25);
            this.textBoxHash.MaxLength = 1000;
            this.textBoxHash.Multiline = true;
            this.textBoxHash.Name = "textBoxHash";
            this.textBoxHash.ReadOnly = true;
            this.textBoxHash.Size = new System.Drawing.Size(365, 95);
            this.textBoxHash.TabIndex = 6;
            this.textBoxHash.Text = "";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.label5.Location = new System.Drawing.Point(10, 125);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(245, 30);
            this.label5.TabIndex = 2;
            this.label5.Text = "Powyższy klucz wyślij na adres :";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonClose.Location = new System.Drawing.Point(295, 435);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(105, 23);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Zamknij";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelInfo.Location = new System.Drawing.Point(20, 10);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(370, 35);
            this.labelInfo.TabIndex = 4;
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxRegister
            // 
            this.groupBoxRegister.Controls.Add(this.buttonLoadLicence);
            this.groupBoxRegister.Controls.Add(this.buttonNewLicence);
            this.groupBoxRegister.Controls.Add(this.linkLabelR4);
            this.groupBoxRegister.Controls.Add(this.labelR3);
            this.groupBoxRegister.Controls.Add(this.labelR2);
            this.groupBoxRegister.Controls.Add(this.labelR1);
            this.groupBoxRegister.Location = new System.Drawing.Point(10, 50);
            this.groupBoxRegister.Name = "groupBoxRegister";
            this.groupBoxRegister.Size = new System.Drawing.Size(390, 205);
            this.groupBoxRegister.TabIndex = 11;
            this.groupBoxRegister.TabStop = false;
            this.groupBoxRegister.Text = "Zarejestruj się";
            this.groupBoxRegister.Visible = false;
            // 
            // buttonLoadLicence
            // 
            this.buttonLoadLicence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonLoadLicence.Location = new System.Drawing.Point(15, 65);
            this.buttonLoadLicence.Name = "buttonLoadLicence";
            this.buttonLoadLicence.Size = new System.Drawing.Size(15, 15);
            this.buttonLoadLicence.TabIndex = 10;
            this.buttonLoadLicence.Click += new System.EventHandler(this.buttonLoadLicence_Click);
            // 
            // buttonNewLicence
            // 
            this.buttonNewLicence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonNewLicence.Location = new System.Drawing.Point(15, 25);
            this.buttonNewLicence.Name = "buttonNewLicence";
            this.buttonNewLicence.Size = new System.Drawing.Size(15, 15);
            this.buttonNewLicence.TabIndex = 9;
            this.buttonNewLicence.Click += new System.EventHandler(this.buttonNewLicence_Click);
            // 
            // linkLabelR4
            // 
            this.linkLabelR4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.linkLabelR4.Location = new System.Drawing.Point(15, 175);
            this.linkLabelR4.Name = "linkLabelR4";
            this.linkLabelR4.Size = new System.Drawing.Size(110, 20);
            this.linkLabelR4.TabIndex = 8;
            this.linkLabelR4.TabStop = true;
            this.linkLabelR4.Text = "licensing@vendor.example";
            this.linkLabelR4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelR4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelR4_LinkClicked);
            // 
            // labelR3
            // 
            this.labelR3.Location = new System.Drawing.Point(15, 110);
            this.labelR3.Name = "labelR3";
            this.labelR3.Size = new System.Drawing.Size(365, 70);
            this.labelR3.TabIndex = 7;
            this.labelR3.Text = "W każdej chwili możesz skontaktować sie z Telefonicznym Centrum Obsługi Klienta d" +
                "zwoniąc pod numer 0 00 000 00 00 w godz. 7:00-20:00, lub wysłać zgłoszenie prob" +
                "lemu pocztą elektroniczną na adres:";
            // 
            // labelR2
            // 
            this.labelR2.Location = new System.Drawing.Point(40, 65);
            this.labelR2.Name = "labelR2";
            this.labelR2.Size = new System.Drawing.Size(340, 30);
            this.labelR2.TabIndex = 6;
            // 
            // labelR1
            // 
            this.labelR1.Location = new System.Drawing.Point(40, 25);
            this.labelR1.Name = "labelR1";
            this.labelR1.Size = new System.Drawing.Size(340, 30);
            this.labelR1.TabIndex = 5;
            // 
            // groupBoxLoadFile
            // 
            this.groupBoxLoadFile.Controls.Add(this.buttonNLcheck);
            this.groupBoxLoadFile.Controls.Add(this.buttonSearchNewLicence);
            this.groupBoxLoadFile.Controls.Add(this.textBoxNewLicence);
            this.groupBoxLoadFile.Controls.Add(this.label8);
            this.groupBoxLoadFile.Controls.Add(this.linkLabel2);
            this.groupBoxLoadFile.Controls.Add(this.label4);
            this.groupBoxLoadFile.Location = new System.Drawing.Point(10, 50);
            this.groupBoxLoadFile.Name = "groupBoxLoadFile";
            this.groupBoxLoadFile.Size = new System.Drawing.Size(390, 160);
            this.groupBoxLoadFile.TabIndex = 12;
            this.groupBoxLoadFile.TabStop = false;
            this.groupBoxLoadFile.Text = "Załaduj licencję";
            this.groupBoxLoadFile.Visible = false;
            // 
            // buttonNLcheck
            // 
            this.buttonNLcheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonNLcheck.Location = new System.Drawing.Point(190, 55);
            this.buttonNLcheck.Name = "buttonNLcheck";
            this.buttonNLcheck.Size = new System.Drawing.Size(185, 23);
            this.buttonNLcheck.TabIndex = 13;
            this.buttonNLcheck.Text = "Sprawdź licencję";
            this.buttonNLcheck.Click += new System.EventHandler(this.buttonNLcheck_Click);
            // 
            // buttonSearchNewLicence
            // 
            this.buttonSearchNewLicence.Location = new System.Drawing.Point(345, 25);
            this.buttonSearchNewLicence.Name = "buttonSearchNewLicence";
            this.buttonSearchNewLicence.Size = new System.Drawing.Size(30, 20);
            this.buttonSearchNewLicence.TabIndex = 11;
            this.buttonSearchNewLicence.Text = "...";
            this.buttonSearchNewLicence.Click += new System.EventHandler(this.buttonSearchNewLicence_Click);
            // 
            // textBoxNewLicence
            // 
            this.textBoxNewLicence.Location = new System.Drawing.Point(85, 25);
            this.textBoxNewLicence.Name = "textBoxNewLicence";
            this.textBoxNewLicence.Size = new System.Drawing.Size(260, 20);
            this.textBoxNewLicence.TabIndex = 10;
            this.textBoxNewLicence.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 30);
            this.label8.TabIndex = 9;
            this.label8.Text = "Plik licencji: ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabel2
            // 
            this.linkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.linkLabel2.Location = new System.Drawing.Point(275, 135);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(110, 20);
            this.linkLabel2.TabIndex = 8;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "licensing@vendor.example";
            this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(365, 55);
            this.label4.TabIndex = 7;
            this.label4.Text = "W każdej chwili możesz skontaktować sie z Telefonicznym Centrum Obsługi Klienta d" +
                "zwoniąc pod numer 0 00 000 00 00 w godz. 7:00-20:00, lub wysłać zgłoszenie prob" +
                "lemu pocztą elektroniczną na adres:";
            // 
            // buttonNLaccept
            // 
            this.buttonNLaccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.buttonNLaccept.Location = new System.Drawing.Point(150, 435);
            this.buttonNLaccept.Name = "buttonNLaccept";
            this.buttonNLaccept.Size = new System.Drawing.Size(110, 23);
            this.buttonNLaccept.TabIndex = 12;
            this.buttonNLaccept.Text = "Zatwierdź";
            this.buttonNLaccept.Click += new System.EventHandler(this.buttonNLaccept_Click);
            // 
            // groupBoxLicenceInfo
            // 
            this.groupBoxLicenceInfo.Controls.Add(this.labelErr);
            this.groupBoxLicenceInfo.Controls.Add(this.labelDates);
            this.groupBoxLicenceInfo.Controls.Add(this.labelType);
            this.groupBoxLicenceInfo.Controls.Add(this.labelEmail);
            this.groupBoxLicenceInfo.Controls.Add(this.labelPhone);
            this.groupBoxLicenceInfo.Controls.Add(this.labelILN);
            this.groupBoxLicenceInfo.Controls.Add(this.labelCompany);
            this.groupBoxLicenceInfo.Controls.Add(this.label13);
            this.groupBoxLicenceInfo.Controls.Add(this.label12);
            this.groupBoxLicenceInfo.Controls.Add(this.label7);
            this.groupBoxLicenceInfo.Controls.Add(this.label9);
            this.groupBoxLicenceInfo.Controls.Add(this.label10);
            this.groupBoxLicenceInfo.Controls.Add(this.label11);
            this.groupBoxLicenceInfo.Location = new System.Drawing.Point(10, 215);
            this.groupBoxLicenceInfo.Name = "groupBoxLicenceInfo";
            this.groupBoxLicenceInfo.Size = new System.Drawing.Size(390, 210);
            this.groupBoxLicenceInfo.TabIndex = 13;
            this.groupBoxLicenceInfo.TabStop = false;
            this.groupBoxLicenceInfo.Text = "Załadowana licencja";
            this.groupBoxLicenceInfo.Visible = false;
            // 
            // labelErr
            // 
            this.labelErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelErr.Location = new System.Drawing.Point(40, 20);
            this.labelErr.Name = "labelErr";
            this.labelErr.Size = new System.Drawing.Size(305, 35);
            this.labelErr.TabIndex = 21;
            this.labelErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDates
            // 
            this.labelDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelDates.Location = new System.Drawing.Point(135, 185);
            this.labelDates.Name = "labelDates";
            this.labelDates.Size = new System.Drawing.Size(245, 20);
            this.labelDates.TabIndex = 20;
            this.labelDates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelType
            // 
            this.labelType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelType.Location = new System.Drawing.Point(135, 160);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(245, 20);
            this.labelType.TabIndex = 19;
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEmail
            // 
            this.labelEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmail.Location = new System.Drawing.Point(135, 135);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(245, 20);
            this.labelEmail.TabIndex = 18;
            this.labelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPhone
            // 
            this.labelPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelPhone.Location = new System.Drawing.Point(135, 110);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(245, 20);
            this.labelPhone.TabIndex = 17;
            this.labelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelILN
            // 
            this.labelILN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelILN.Location = new System.Drawing.Point(135, 85);
            this.labelILN.Name = "labelILN";
            this.labelILN.Size = new System.Drawing.Size(245, 20);
            this.labelILN.TabIndex = 16;
            this.labelILN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCompany
            // 
            this.labelCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelCompany.Location = new System.Drawing.Point(135, 60);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(245, 20);
            this.labelCompany.TabIndex = 15;
            this.labelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(15, 185);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(115, 20);
            this.label13.TabIndex = 14;
            this.label13.Text = "Ważność licencji";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(15, 160);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(115, 20);
            this.label12.TabIndex = 13;
            this.label12.Text = "Typ licencji";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(15, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(115, 20);
            this.label7.TabIndex = 5;
            this.label7.Text = "Nazwa firmy";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(15, 110);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(115, 20);
            this.label9.TabIndex = 4;
            this.label9.Text = "Telefon kontaktowy";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(15, 135);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(115, 20);
            this.label10.TabIndex = 2;
            this.label10.Text = "e-mail kontaktowy";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(15, 82);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(115, 26);
            this.label11.TabIndex = 0;
            this.label11.Text = "Nazwa konta /       ILN użytkownika";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "melrenex";
            this.openFileDialog1.Filter = "MELRENEX licence file (*.melrenex)|*.melrenex";
            // 
            // buttonSaveToFile
            // 
            this.buttonSaveToFile.Enabled = false;
            this.buttonSaveToFile.Location = new System.Drawing.Point(35, 235);
            this.buttonSaveToFile.Name = "buttonSaveToFile";
            this.buttonSaveToFile.Size = new System.Drawing.Size(125, 23);
            this.buttonSaveToFile.TabIndex = 22;
            this.buttonSaveToFile.Text = "Zapisz do pliku";
            this.buttonSaveToFile.Click += new System.EventHandler(this.buttonSaveToFile_Click);
            // 
            // RegistrationForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(413, 488);
            this.ControlBox = false;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.buttonNLaccept);
            this.Controls.Add(this.buttonSaveToFile);
            this.Controls.Add(this.groupBoxRegister);
            this.Controls.Add(this.groupBoxKey);
            this.Controls.Add(this.groupBoxLicenceInfo);
            this.Controls.Add(this.groupBoxLoadFile);
            this.Controls.Add(this.groupBoxData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(415, 490);
            this.MinimumSize = new System.Drawing.Size(415, 490);
            this.Name = "RegistrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rejestracja";
            this.groupBoxData.ResumeLayout(false);
            this.groupBoxKey.ResumeLayout(false);
            this.groupBoxRegister.ResumeLayout(false);
            this.groupBoxLoadFile.ResumeLayout(false);
            this.groupBoxLicenceInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Marks the clicked link as visited and hands a mailto URI to the shell, which opens the
        /// default mail client with a preset subject.
        /// </summary>
        private void linkLabelR4_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.linkLabelR4.Links[linkLabelR4.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start("mailto:licensing@vendor.example?subject=licencja - pomoc");
        }

        /// <summary>
        /// Switches to the key-generation view: hides the start and file groups and shows the data
        /// entry group, the generate and save buttons, and the key box.
        /// </summary>
        private void buttonNewLicence_Click(object sender, System.EventArgs e)
        {
            this.groupBoxRegister.Visible = false;
            this.groupBoxLoadFile.Visible = false;
            this.groupBoxLicenceInfo.Visible = false;
            this.buttonNLaccept.Visible = false;

            this.labelInfo.ForeColor = SystemColors.ControlText;
            this.labelInfo.Text = rm.GetString("RegistrationForm.labelInfoText_click1");

            // Restores the full 490 height so the key group (ending at 425) and the close button
            // at y=435 fit.
            this.MaximumSize = new Size(415, 490);
            this.MinimumSize = new Size(415, 490);
            this.groupBoxData.Visible = true;
            this.buttonGenerate.Visible = true;
            this.buttonSaveToFile.Visible = true;
            this.groupBoxKey.Visible = true;
            this.buttonClose.Location = new Point(155, 435);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Switches to the file-loading view, with the accept and close buttons side by side at the
        /// bottom.
        /// </summary>
        private void buttonLoadLicence_Click(object sender, System.EventArgs e)
        {
            this.groupBoxRegister.Visible = false;
            this.groupBoxData.Visible = false;
            this.buttonGenerate.Visible = false;
            this.buttonSaveToFile.Visible = false;
            this.buttonNLaccept.Visible = true;
            // Accept stays disabled until a check in buttonNLcheck_Click returns a valid result.
            this.buttonNLaccept.Enabled = false;
            this.groupBoxKey.Visible = false;
            this.groupBoxLoadFile.Visible = true;
            this.groupBoxLicenceInfo.Visible = true;
            this.MaximumSize = new Size(415, 490);
            this.MinimumSize = new Size(415, 490);
            this.buttonNLaccept.Location = new Point(95, 435);
            this.buttonClose.Location = new Point(215, 435);
            StartPosition = FormStartPosition.CenterScreen;

            // Prefills the path with the licence file currently held in SharedData, so the user
            // can re-check it without browsing.
            this.textBoxNewLicence.Text = TalbeNix.SharedData.licenceFile;

            this.labelInfo.ForeColor = SystemColors.ControlText;
            this.labelInfo.Text = rm.GetString("RegistrationForm.labelInfoText_click2");
        }

        /// <summary>
        /// Exits the whole program, not just this dialog. It picks the server or client shutdown
        /// from SharedData.am_I_server, then sets the exit flag, hides the tray icon, stops the
        /// update thread and closes the main window.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Zakończenie działania aplikacji:
            this.Close();
            if(SharedData.am_I_server) ECAM.ec.stopApplication();
			else ECAM.ec.stopClient();

			ECAM.exitflag = true;
			ECAM.MELRENEXNotifyIcon.Visible = false;
			// Any exception from aborting the update thread is ignored so that the remaining
			// shutdown steps still run.
			try{ECAM.updateControl.Abort();}catch(Exception){}
			ECAM.Close();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Copies the chosen path into the text box only on OK; cancelling leaves the previous path
        /// untouched.
        /// </summary>
        private void buttonSearchNewLicence_Click(object sender, System.EventArgs e)
        {
            DialogResult result = this.openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.textBoxNewLicence.Text = this.openFileDialog1.FileName;
            }
        }

        private void buttonNLcheck_Click(object sender, System.EventArgs e)
        {
            try
            {
                //
                // Wczytanie, sprawdzenie poprawności pliku licencji:
                //
                TalbeNix.SharedData.licenceFile = this.textBoxNewLicence.Text;
                // readLicence takes no argument, so it reads the path stored in
                // SharedData.licenceFile on the line above; setting it first is required. A null
                // result means the licence is valid.
                string check = TalbeNix.SharedData.readLicence();
                // Only a null result enables accept. The error branches colour the message red but
                // do not change the button's enabled state.
                if (check == null)
                {
                    this.labelErr.ForeColor = SystemColors.ControlText;
                    this.labelErr.Text = rm.GetString("RegistrationForm.labelErr1.Text");
                    this.buttonNLaccept.Enabled = true;
                }
                else if (check.StartsWith("licence: missing file"))
                {
                    this.labelErr.ForeColor = Color.Red;
                    this.labelErr.Text = rm.GetString("RegistrationForm.labelErr2.Text");
                }
                else if (check.StartsWith("licence: incorrect licence"))
                {
                    this.labelErr.ForeColor = Color.Red;
                    this.labelErr.Text = rm.GetString("RegistrationForm.labelErr3.Text");
                }
                else if (check.StartsWith("licence: incorrect hash"))
                {
                    this.labelErr.ForeColor = Color.Red;
                    this.labelErr.Text = rm.GetString("RegistrationForm.labelErr4.Text");
                }
                else if (check.StartsWith("licence: incorrect date"))
                {
                    this.labelErr.ForeColor = Color.Red;
                    this.labelErr.Text = rm.GetString("RegistrationForm.labelErr5.Text");
                }

                // Shows whatever licence fields SharedData holds after the read, whether or not
                // the check passed.
                this.labelCompany.Text = TalbeNix.SharedData.licenceCompany;
                this.labelILN.Text = TalbeNix.SharedData.authorization_loginID;
                this.labelPhone.Text = TalbeNix.SharedData.licencePhone;
                this.labelEmail.Text = TalbeNix.SharedData.licenceEmail;
                if (TalbeNix.SharedData.licenceGold) this.labelType.Text = rm.GetString("ECAppMain.statusLicenceGold");
                else this.labelType.Text = rm.GetString("ECAppMain.statusLicenceLight");
                // The validity range is shown as whole days: e.g. dates from 1 and to 31 of a
                // month display as that day 00:00:00 through the last day 23:59:59. The times are
                // fixed text appended to the short dates.
                this.labelDates.Text = TalbeNix.SharedData.licenceDateFrom.ToShortDateString() + " 00:00:00";
                this.labelDates.Text += "  -  " + TalbeNix.SharedData.licenceDateTo.ToShortDateString() + " 23:59:59";
            }
            catch (System.Exception ex)
            {
                // Any failure is reported with the exception message as the caption and the stack
                // trace as the body.
                System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Persists the checked path in the machine-wide registry value licenceFile, then asks the
        /// main window to start licensing before closing. On any exception nothing is reported and
        /// the dialog stays open.
        /// </summary>
        private void buttonNLaccept_Click(object sender, System.EventArgs e)
        {
            try
            {
                Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.LocalMachine;
                registry = registry.CreateSubKey("SOFTWARE\\DalneRix\\MELRENEXConnector2");
                registry.SetValue("licenceFile", this.textBoxNewLicence.Text);

                this.ECAM.startLicence();
                this.Close();
            }
            catch (System.Exception)
            {
            }
        }

        private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.linkLabel2.Links[linkLabel2.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start("mailto:licensing@vendor.example?subject=licencja - pomoc");
        }

        /// <summary>
        /// Validates the trimmed fields in a fixed order: company, account/ILN, phone, email, then
        /// the "@" check. The first failure shows its message and focuses that box, and no key is
        /// built.
        /// </summary>
        private void buttonGenerate_Click(object sender, System.EventArgs e)
        {
            string CompanyName = this.textBoxCompanyName.Text.Trim();
            string ILN = this.textBoxILN.Text.Trim();
            string Phone = this.textBoxPhone.Text.Trim();
            string Email = this.textBoxEmail.Text.Trim();

            if (CompanyName.Length == 0)
            {
                MessageBox.Show(
                    rm.GetString("RegistrationForm.MessageBox1"),
                    rm.GetString("RegistrationForm.MessageBox.Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.textBoxCompanyName.Focus();
            }
            else if (ILN.Length == 0)
            {
                MessageBox.Show(
                    rm.GetString("RegistrationForm.MessageBox2"),
                    rm.GetString("RegistrationForm.MessageBox.Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.textBoxILN.Focus();
            }
            else if (Phone.Length == 0)
            {
                MessageBox.Show(
                    rm.GetString("RegistrationForm.MessageBox4"),
                    rm.GetString("RegistrationForm.MessageBox.Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.textBoxPhone.Focus();
            }
            else if (Email.Length == 0)
            {
                MessageBox.Show(
                    rm.GetString("RegistrationForm.MessageBox5"),
                    rm.GetString("RegistrationForm.MessageBox.Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.textBoxEmail.Focus();
            }
            else if (Email.IndexOf("@") == -1)
            {
                MessageBox.Show(
                      rm.GetString("RegistrationForm.MessageBox6"),
                    rm.GetString("RegistrationForm.MessageBox.Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.textBoxEmail.Focus();
            }
            else
            {
                int paraType = 0;
                // The four fields and the createHash result are joined with ":::" separators, e.g.
                // "Firm:::123:::555:::a@b:::" followed by the hash.
                string h = TalbeNix.crypto.createHash();
                h = CompanyName + ":::" + ILN + ":::" + Phone + ":::" + Email + ":::" + h;
                string hashHash = "";
                // SharedData.Param1 selects the encoder. coder also reports a paraType, which
                // later picks the type tag.
                if (!TalbeNix.SharedData.Param1) hashHash = TalbeNix.crypto.code(h);
                else hashHash = TalbeNix.crypto.coder(h, "SECRET_PLACEHOLDER", 0, ref paraType);

                int cn = 0;
                if (hashHash != null)
                {
                    // cn is the sum of the UTF-16 code units of the encoded text, e.g. "AB" gives
                    // 65 + 66 = 131. It is written after the hash in the output.
                    for (int i = 0; i < hashHash.Length; i++) cn += hashHash[i];

                    // With Param1 set, paraType 1 yields the "RSA" type tag and any other value
                    // the ".RSA." tag. Without Param1 no type tag is written.
                    if (TalbeNix.SharedData.Param1)
                        if (paraType == 1)
                            this.textBoxHash.Text = "<type>RSA<type/><hash>" + hashHash + "</hash><cn>" + cn + "</cn>";
                        else this.textBoxHash.Text = "<type>.RSA.<type/><hash>" + hashHash + "</hash><cn>" + cn + "</cn>";

                    else this.textBoxHash.Text = "<hash>" + hashHash + "</hash><cn>" + cn + "</cn>";
                    // Saving is enabled only after a key has been produced, so the file never
                    // receives an empty key box.
                    this.buttonSaveToFile.Enabled = true;
                }
                else MessageBox.Show("Propably You are using Windows 2000 or older with service pack 1 or older please install at least service pack 2", "Error");
            }
        }

        /// <summary>
        /// Asks for a .dat target and writes the text as UTF-8, replacing any existing file.
        /// Cancelling the dialog writes nothing.
        /// </summary>
        private void saveLicenceToFile(string txt)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.Filter = "dat files|*.dat";
            sfd.DefaultExt = "*.dat";
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fn = sfd.FileName;
                using (System.IO.StreamWriter wrt = new System.IO.StreamWriter(fn, false, System.Text.Encoding.UTF8))
                {
                    wrt.Write(txt);
                    wrt.Flush();
                    wrt.Close();
                }
            }
        }

        /// <summary>
        /// Opens a mail message whose body is the generated key text from the key box.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.linkLabel1.Links[linkLabel1.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start("mailto:licensing@vendor.example?subject=licencja&body=" + this.textBoxHash.Text.ToString());
        }

        /// <summary>
        /// Translates the form title and each top-level control, then recurses into child controls.
        /// Keys take the form "RegistrationForm.&lt;controlName&gt;.Text".
        /// </summary>
        private void iterateThroughControls(Control.ControlCollection collect)
        {
            this.Text = rm.GetString(this.Name + ".Text");
            foreach (Control control in collect)
            {
                control.Text = rm.GetString(this.Name + "." + control.Name + ".Text");
                iterateThroughControlsRec(control.Controls);
            }
        }

        /// <summary>
        /// Applies the same key pattern to nested controls such as those inside the group boxes, at
        /// any depth. It always uses the form's name, not the parent control's name.
        /// </summary>
        private void iterateThroughControlsRec(Control.ControlCollection collect)
        {
            foreach (Control control in collect)
            {
                control.Text = rm.GetString(this.Name + "." + control.Name + ".Text");
                iterateThroughControlsRec(control.Controls);
            }
        }

        /// <summary>
        /// Saves exactly what the key box shows, including the hash and cn tags.
        /// </summary>
        private void buttonSaveToFile_Click(object sender, System.EventArgs e)
        {
            this.saveLicenceToFile(this.textBoxHash.Text);
        }
    }
}
