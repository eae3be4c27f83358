/*
 * Lays out a borderless, topmost white window in the middle of the screen, with the product name
 * and "version  (build)" from SharedData.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenriRen
{
	/// <summary>
	/// Start-up picture: the product name and version on a borderless window in the middle of the
	/// screen, shown by SplashFadeAppContext before the panel.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelVersion;

		public SplashForm()
		{
			// The labels exist only after InitializeComponent, so their texts are set afterwards.
			InitializeComponent();
			labelProduct.Text = TalbeNix.SharedData.appName;
			labelVersion.Text = TalbeNix.SharedData.version + "  (" + TalbeNix.SharedData.build + ")";
		}

		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.labelProduct.Location = new System.Drawing.Point(10, 35);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(360, 40);
			this.labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelVersion.Location = new System.Drawing.Point(10, 85);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(360, 20);
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(380, 150);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
