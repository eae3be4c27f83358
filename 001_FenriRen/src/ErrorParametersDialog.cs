/*
 * Builds a fixed dialog that shows a start-up error in a read-only box and returns OK or Cancel
 * from its two buttons. All of its captions come from the resource set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenriRen
{
	/// <summary>
	/// Shows why the start failed and asks whether to open the configuration; OK means "open
	/// the configuration", Cancel closes the application.
	/// </summary>
	public class ErrorParametersDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.TextBox textBoxError;
		private System.Windows.Forms.Label labelQuestion;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public ErrorParametersDialog(string error, CustomResources rm)
		{
			InitializeComponent();
			this.Text = rm.GetString(this.Name + ".Text");
			// Keys look like ErrorParametersDialog.buttonOK.Text; the error box's looked-up text
			// is replaced just below.
			foreach(Control c in Controls)
				c.Text = rm.GetString(this.Name + "." + c.Name + ".Text");
			textBoxError.Text = error;
		}

		private void InitializeComponent()
		{
			this.labelInfo = new System.Windows.Forms.Label();
			this.textBoxError = new System.Windows.Forms.TextBox();
			this.labelQuestion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelInfo.Location = new System.Drawing.Point(10, 10);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(380, 20);
			this.textBoxError.Location = new System.Drawing.Point(10, 35);
			this.textBoxError.Multiline = true;
			this.textBoxError.Name = "textBoxError";
			this.textBoxError.ReadOnly = true;
			this.textBoxError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxError.Size = new System.Drawing.Size(380, 80);
			this.labelQuestion.Location = new System.Drawing.Point(10, 125);
			this.labelQuestion.Name = "labelQuestion";
			this.labelQuestion.Size = new System.Drawing.Size(380, 30);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(100, 165);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(95, 25);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(205, 165);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(95, 25);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.textBoxError);
			this.Controls.Add(this.labelQuestion);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorParametersDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
