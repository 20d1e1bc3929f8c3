/*
 * Lets the user pick an area and a query, then charts the query's results. Load binds the area
 * list and fills the query list for the chosen area. Show reads the query ID, loads the chart
 * definition file named after that ID into the chart control, and fetches the result matrix. It
 * then either draws the matrix with axis titles from the query or, when every value is zero, shows
 * a no-data message instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core ;
using System.Data;
using System.Xml;
using Manco.Chart;

namespace SyriLio.Controls
{
	public class frmScore : System.Windows.Forms.UserControl
	{
		private Manco.Chart.ChartControl chartControl1;
		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		private System.Windows.Forms.ComboBox cmbArea;
		private System.Windows.Forms.ComboBox cmbQuery;
		private System.Windows.Forms.Button btnShow;
		private System.Xml.XmlDocument ChartXml;
		private System.Windows.Forms.Label lblError;
		private Manco.Chart.Layouts.Layout ChartLayout;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmScore()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmScore));
			this.chartControl1 = new Manco.Chart.ChartControl();
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.btnShow = new System.Windows.Forms.Button();
			this.lblError = new System.Windows.Forms.Label();
			this.cmbArea = new System.Windows.Forms.ComboBox();
			this.cmbQuery = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// chartControl1
			// 
			this.chartControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.chartControl1.ChartDocument = null;
			this.chartControl1.ComponentLayout = null;
			this.chartControl1.ContextMenuEnabled = true;
			this.chartControl1.Location = new System.Drawing.Point(8, 24);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Size = new System.Drawing.Size(656, 448);
			this.chartControl1.TabIndex = 1;
			this.chartControl1.ValidateXml = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.chartControl1, true);
			// 
			// btnShow
			// 
			this.btnShow.Location = new System.Drawing.Point(584, 0);
			this.btnShow.Name = "btnShow";
			this.btnShow.Size = new System.Drawing.Size(72, 23);
			this.btnShow.TabIndex = 5;
			this.btnShow.Text = "Show";
			this.visualStyleProvider1.SetVisualStyleSupport(this.btnShow, true);
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// lblError
			// 
			this.lblError.BackColor = System.Drawing.Color.Transparent;
			this.lblError.Location = new System.Drawing.Point(160, 176);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(352, 23);
			this.lblError.TabIndex = 6;
			this.lblError.Text = "Pick a selection from above";
			this.visualStyleProvider1.SetVisualStyleSupport(this.lblError, true);
			// 
			// cmbArea
			// 
			this.cmbArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbArea.Location = new System.Drawing.Point(8, 0);
			this.cmbArea.Name = "cmbArea";
			this.cmbArea.Size = new System.Drawing.Size(184, 21);
			this.cmbArea.TabIndex = 3;
			this.cmbArea.SelectedIndexChanged += new System.EventHandler(this.cmbArea_SelectedIndexChanged);
			// 
			// cmbQuery
			// 
			this.cmbQuery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbQuery.Items.AddRange(new object[] {
														  "Mistakes by Interval"});
			this.cmbQuery.Location = new System.Drawing.Point(192, 0);
			this.cmbQuery.Name = "cmbQuery";
			this.cmbQuery.Size = new System.Drawing.Size(392, 21);
			this.cmbQuery.TabIndex = 4;
			// 
			// frmScore
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.btnShow);
			this.Controls.Add(this.cmbQuery);
			this.Controls.Add(this.cmbArea);
			this.Controls.Add(this.chartControl1);
			this.Name = "frmScore";
			this.Size = new System.Drawing.Size(672, 504);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.Load += new System.EventHandler(this.frmScore_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmScore_Load(object sender, System.EventArgs e)
		{
			this.cmbArea.DataSource = DB.GetAreaDDL();
			this.cmbArea.SelectedIndex = 0 ;
			SetDDL() ;
			this.lblError.Visible = true  ;
			this.chartControl1.Visible  = false  ;
		}

		/// <summary>
		/// Rebuilds the query list for the current area; each item shows Display as its text and
		/// carries Value as the query ID that btnShow_Click parses.
		/// </summary>
		private void SetDDL()
		{
			this.cmbQuery.DataSource = DB.GetQueryDDL(this.cmbArea.SelectedItem.ToString())  ;
			this.cmbQuery.DisplayMember = "Display" ;
			this.cmbQuery.ValueMember = "Value";
			// Throws when the area has no queries, since index 0 does not exist in an empty list.
			this.cmbQuery.SelectedIndex = 0  ;	
		}

		private void btnShow_Click(object sender, System.EventArgs e)
		{
			int ID = int.Parse(this.cmbQuery.SelectedValue.ToString()) ;
			Query q = DB.GetQuery(ID) ;
			// Loads the chart document for this ID before the layout below is read from the chart
			// control.
			PrepareChart(ID) ;
			double [,] dret = DB.GetQueryResult(q) ;
			if(HasData(ref dret) == true)
			{
				ChartLayout = (Manco.Chart.Layouts.Layout)this.chartControl1.ComponentLayout.LayoutList[0];
				ChartLayout.LoadData(dret,false,true);
				SetAxis(q);				
				this.lblError.Visible  = false ;
				this.chartControl1.Visible = true;
				this.chartControl1.Draw()  ;
				this.chartControl1.ContextMenuEnabled = false ;
			}
			else
			{
				this.chartControl1.Visible = false ;
				this.lblError.Text = "No data yet, please do some ear training first!"  ;
				this.lblError.Visible  = true ;
			}
		}

		/// <summary>
		/// Scans every cell and returns true at the first nonzero value; an empty or all-zero
		/// matrix gives false. For example, {{0,0},{0,2}} returns true at cell (1,1).
		/// </summary>
		private bool HasData(ref double [,] ret)
		{
			for(int j = 0 ; j < ret.GetUpperBound(1) + 1 ; j++)
			{
				for(int i = 0  ; i < ret.GetUpperBound(0) + 1 ; i++)
				{
					if(!double.Parse(ret.GetValue(i,j).ToString()).Equals((double) 0.0))
					{
						return true ;
					}
				}
			}
			return false ;
		}

		/// <summary>
		/// The query's X axes title the layout's category axes and its Y axes title the series
		/// axes, matched by position. The layout must therefore have at least as many axes as the
		/// query lists.
		/// </summary>
		private void SetAxis(Query q)
		{
			int InitialCount = 0 ;
			if(q.XAxis.Count > 0)
			{
				foreach (Axis a in q.XAxis)
				{
					Manco.Chart.Layouts.Axis a1 = (Manco.Chart.Layouts.Axis)ChartLayout.Categories.Axises[InitialCount] ;
					a1.Title.Text = a.Value ;
					InitialCount ++ ;
				}
			}

			InitialCount = 0 ;
			if(q.YAxis.Count > 0)
			{
				foreach (Axis a in q.YAxis)
				{
					Manco.Chart.Layouts.Axis a1 = (Manco.Chart.Layouts.Axis)ChartLayout.SeriesList.Axises[InitialCount] ;
					a1.Title.Text = a.Value ;
					InitialCount ++ ;
				}
			}
		}

		private void PrepareChart(int ID)
		{
			ChartXml = new System.Xml.XmlDocument() ;
			// The path is relative to the process's current directory; for example, ID 7 loads
			// Chart//7.xml.
			string FileName = "Chart//" + ID.ToString() + ".xml" ;
			ChartXml.Load(FileName) ;
			this.chartControl1.ChartDocument = ChartXml  ;
		}

		/// <summary>
		/// Keeps the query list in step with the area selection.
		/// </summary>
		private void cmbArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDDL() ;
		}
	}
}
