/*
 * Builds a difficulty drop-down and, below it, one button per chord formula, then raises
 * ChordSelectedEvent with the clicked button's formula. The drop-down is added first, so it is
 * Controls[0] and chord k is Controls[k+1]. frmChord relies on this layout when it draws a random
 * button. Picking a level enables buttons up to a cutoff index, disables the rest, and saves the
 * level as CHORDLEVEL. Loading applies the saved level through that same handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core;

namespace SyriLio.Controls
{
	public class ChordView : System.Windows.Forms.UserControl
	{
		public delegate void ChordSelectedEventHandler(
			object sender, ChordEventArgs e);

		public event ChordSelectedEventHandler ChordSelectedEvent;

		private Engine en=Engine.GetInstance();
		private System.ComponentModel.Container components = null;
		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		/// <summary>
		/// Number of chord formulas, set during Load and zero until then; frmChord draws random
		/// button indexes from it.
		/// </summary>
		public int Count;
        
		public ChordView()
		{
			InitializeComponent();

			SetStyle(ControlStyles.SupportsTransparentBackColor, 
				true);
			this.BackColor = Color.Transparent;
		}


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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			//
			// ChordButtons
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ChordButtons";
			this.Size = new System.Drawing.Size(100, 100);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.Load += new System.EventHandler(this.ChordView_Load);
		}
		#endregion

		private void ChordView_Load(object sender, System.EventArgs e)
		{	
			Count = en.ChordFormulas.Count;
			Button[] btn = new Button[Count+1];

			ComboBox cmb = new ComboBox();
			cmb.DropDownStyle = ComboBoxStyle.DropDownList;
			cmb.DisplayMember="Display";
			cmb.ValueMember="Value";			
			cmb.Items.Add(new ValueDisplayItem("0", "Beginner"));
			cmb.Items.Add(new ValueDisplayItem("1", "Intermediate"));
			cmb.Items.Add(new ValueDisplayItem("2", "Expert"));
			cmb.SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);
			this.visualStyleProvider1.SetVisualStyleSupport(cmb, true);
			this.Controls.Add(cmb);
			int i;
			Formula form;
			for (i=0;i < Count; i++)
			{
				form = en.ChordFormulas[i];
				btn[i] = new Button();
				btn[i].Text = form.LongName;
				btn[i].Name = "btnChord" + i.ToString();
				btn[i].Width = 120;
				btn[i].Height = 24;
				btn[i].BackColor = System.Drawing.Color.Transparent;
				// Row zero is left for the drop-down, so chord i lands at y = 24 + 24i; for
				// example, the third chord (i = 2) sits at y = 72.
				btn[i].Location = new Point(0, i * btn[i].Height + 24);
				btn[i].Tag = form;
				btn[i].Click +=new EventHandler(btnChord_Click);
				this.visualStyleProvider1.SetVisualStyleSupport(btn[i], true);
				this.Controls.Add(btn[i]);
			}
			
			this.Size = new Size(120, (Count + 1) * 24);
			String s = DB.GetConfig("CHORDLEVEL");
			// Changing SelectedIndex raises cmb_SelectedIndexChanged, which enables or disables
			// buttons for the stored level and writes the level back; a non-numeric setting makes
			// int.Parse throw here.
			cmb.SelectedIndex = int.Parse(s);
        }

		private void btnChord_Click(object sender, System.EventArgs e)
		{   
			Button btn = (Button) sender;
			ChordEventArgs args = new
				ChordEventArgs((Formula) btn.Tag);
			if (ChordSelectedEvent != null)
				ChordSelectedEvent(btn, args);	
		}

		private void cmb_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			ComboBox cmb =(ComboBox) sender;
			int item = int.Parse(cmb.SelectedItem.ToString());

			// Cutoffs are Controls indexes: 3 leaves the first two chords enabled (Controls[1] and
			// [2]), 6 the first five, and 50 the first forty-nine; any other value leaves enabled
			// states as they were.
			switch (item)
			{
				case 0: //beginner
					DisableControls(3);
					break;

				case 1: //intermediate
					DisableControls(6);
					break;
				
				case 2: //expert
					DisableControls(50);					
					break;
			}

			DB.SetConfig("CHORDLEVEL", cmb.SelectedIndex.ToString());
		}
		
		private void  DisableControls(int x)
		{
			for (int i=1; i < this.Controls.Count; i++)
			{
				this.Controls[i].Enabled =true;   
			}
			try
			{
				for (int i=x; i < this.Controls.Count; i++)
				{
					this.Controls[i].Enabled =false;   
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
