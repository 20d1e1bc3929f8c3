/*
 * When loaded, builds a level drop-down plus one button per scale formula from the engine, stacked
 * 24 pixels apart. Clicking a button raises ScaleSelectedEvent carrying that button's formula.
 * Choosing a level enables only the first buttons allowed for that level. The level index is
 * stored under the SCALELEVEL config key, and Load reads it back to preselect the level.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core ;

namespace SyriLio.Controls
{
	#region Events related classes
		/// <summary>
		/// Event data sent by the control when a scale is selected
		/// </summary>
	public class ScaleEventArgs : System.EventArgs  
	{
		/// <summary>
		/// The formula of the clicked scale button, taken from the button's Tag.
		/// </summary>
		public SyriLio.Core.Formula Formula ;
		/// <summary>
		/// Instantiate a scale eventargs
		/// </summary>
		/// <param name="f">Accepts a formula class as its argument. The sender of this event
		/// send a scale formula class. </param>
		public ScaleEventArgs(Formula f)
		{
			this.Formula = f ;
		}
	}

	#endregion

	public class ScaleView : System.Windows.Forms.UserControl
	{
		#region Declaration
			private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
			private SyriLio.Core.Engine en = SyriLio.Core.Engine.GetInstance()  ;

			#region Events and related declaration
		public delegate void ScaleSelectedEventHandler(object sender,ScaleEventArgs e) ;
		/// <summary>
		/// Raised with the clicked button as sender; nothing happens when no handler is attached.
		/// </summary>
		public event ScaleSelectedEventHandler ScaleSelectedEvent ;
			#endregion
		/// <summary>
		/// Number of scale formulas read from the engine at load time.
		/// </summary>
		public int Count ;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider2;
		#endregion

		public ScaleView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer,true) ;
			this.BackColor = Color.Transparent ;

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
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.visualStyleProvider2 = new Skybound.VisualStyles.VisualStyleProvider();
			this.Name = "ScaleView";
			this.Size = new System.Drawing.Size(216, 304);
			this.visualStyleProvider2.SetVisualStyleSupport(this, true);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.Load += new System.EventHandler(this.ScaleView_Load);

		}
		#endregion

		private void ScaleView_Load(object sender, System.EventArgs e)
		{
			this.Count = en.ScaleFormulas.Count ;
			Button [] btn = new Button[Count + 1] ;
			ComboBox cmb = new ComboBox() ;
			cmb.DropDownStyle = ComboBoxStyle.DropDownList ;
			cmb.DisplayMember = "Display" ;
			cmb.ValueMember = "Value" ;

			cmb.Items.Add(new ValueDisplayItem("0","Beginner")) ;
			cmb.Items.Add(new ValueDisplayItem("1","Intermediate")) ;
			cmb.Items.Add(new ValueDisplayItem("2","Expert")) ;
			cmb.SelectedIndexChanged += new System.EventHandler(this.cmb_SelectedIndexChanged);
			this.visualStyleProvider1.SetVisualStyleSupport(cmb,true) ;
			// The combo box is added before any button, so it is Controls[0] and scale button i
			// sits at Controls[i + 1]; DisableControls depends on this order.
			this.Controls.Add(cmb);

			for (int i = 0 ; i < Count ; i ++ )
			{
				Formula f = en.ScaleFormulas[i] ;
				btn[i] = new Button();
				btn[i].Text = f.LongName ;
				btn[i].Name = "btnScale" + i.ToString() ;
				btn[i].Width =120 ;
				btn[i].Height = 24 ;
				// Buttons start below the 24-pixel row used by the combo box. With 4 formulas they
				// sit at y = 24, 48, 72 and 96, and the height set below is 5 * 24 = 120.
				btn[i].Location  = new Point(0,i * btn[i].Height + 24);
				btn[i].Tag = f ;
				btn[i].Click += new System.EventHandler(this.btnScale_Click);
				visualStyleProvider1.SetVisualStyleSupport(btn[i],true) ;
				this.Controls.Add(btn[i]);
			}
			this.Size = new Size(120,(Count + 1) * 24) ;

			string sValue = DB.GetConfig("SCALELEVEL") ;
			// Setting SelectedIndex raises cmb_SelectedIndexChanged, which applies the stored
			// level to the buttons created above. The config value must parse as an integer from 0
			// to 2, or this line throws.
			cmb.SelectedIndex = int.Parse(sValue) ;
		}

		private void btnScale_Click(object sender, System.EventArgs e)
		{
			Button btn = (Button) sender ;
			ScaleEventArgs e1 = new ScaleEventArgs((Formula) btn.Tag) ;
			if(ScaleSelectedEvent != null)
			{
				ScaleSelectedEvent(btn,e1) ;
			}
		}

		private void cmb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cmb = (ComboBox) sender ;
			// Relies on the selected item's ToString yielding the level number.
			int Level = int.Parse(cmb.SelectedItem.ToString()) ;
			switch (Level)
			{
				case 0 : //Beginner
					DisableControls(3) ;
					break ;
				case 1 : //Intermediate
					DisableControls(5) ;
					break ;
				case 2 : //Expert
					DisableControls(50) ;
					break ;
			}
			SyriLio.Core.DB.SetConfig("SCALELEVEL",cmb.SelectedIndex.ToString()) ;
		}

		/// <summary>
		/// Enables every control after the combo box, then disables those from index x onward.
		/// Because button i is at index i + 1, x = 3 leaves the first two scales enabled, x = 5 the
		/// first four, and x = 50 the first 49.
		/// </summary>
		private void DisableControls(int x)
		{
			for (int i = 1  ; i < this.Controls.Count ; i ++)
			{
				this.Controls[i].Enabled = true ;
			}
			try
			{
				for(int i = x ; i < this.Controls.Count ; i++)
				{
					this.Controls[i].Enabled  =false ;
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
