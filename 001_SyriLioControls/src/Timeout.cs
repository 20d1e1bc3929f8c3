using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SyriLio.Core;

namespace SyriLio.Controls
{
	/// <summary>
	/// Badge showing the stored GOES value against a fixed total of 15.
	/// </summary>
	public class Timeout : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblDays;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Timeout()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must come before the transparent BackColor, because a control without this style
			// rejects a transparent colour.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDays = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblDays
			// 
			this.lblDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDays.Location = new System.Drawing.Point(0, 0);
			this.lblDays.Name = "lblDays";
			this.lblDays.Size = new System.Drawing.Size(80, 30);
			this.lblDays.TabIndex = 0;
			this.lblDays.Text = "lblDays";
			// 
			// Timeout
			// 
			this.Controls.Add(this.lblDays);
			this.Name = "Timeout";
			this.Size = new System.Drawing.Size(80, 30);
			this.Load += new System.EventHandler(this.Timeout_Load);
			this.ResumeLayout(false);

		}
		#endregion
		private void Timeout_Load(object sender, System.EventArgs e)
		{
			//get how many days were run so far
			string goes = DB.GetConfig("GOES");

			//change the label caption
			this.lblDays.Text = goes + "/15";

			//create a tooltip
			ToolTip tt = new ToolTip();
			tt.SetToolTip(this.lblDays, "Runs Left");

		}
	}
}
