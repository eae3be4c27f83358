/*
 * Shows the About dialog and fills its texts once the layout is built: the captions come from the
 * resource set, and the product name and version come from SharedData. Enter, Escape and OK all
 * close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenriRen
{
	/// <summary>
	/// About window: product name, version and build from SharedData.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonOK;
		private CustomResources rm = null;

		public AboutForm(CustomResources rm)
		{
			this.rm = rm;
			InitializeComponent();
			// Name is "AboutForm" only after InitializeComponent runs, so the keys read e.g.
			// AboutForm.Text.
			this.Text = rm.GetString(this.Name + ".Text");
			buttonOK.Text = rm.GetString(this.Name + ".buttonOK.Text");
			labelProduct.Text = TalbeNix.SharedData.appName;
			labelVersion.Text = rm.GetString(this.Name + ".labelVersion.Text")
				.Replace("$version$", TalbeNix.SharedData.version).Replace("$build$", TalbeNix.SharedData.build);
		}

		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.labelProduct.Location = new System.Drawing.Point(10, 15);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(300, 25);
			this.labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelVersion.Location = new System.Drawing.Point(10, 45);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(300, 20);
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(120, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 25);
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(320, 115);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
