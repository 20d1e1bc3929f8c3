/*
 * Runs a scale ear-training round: Play picks a random enabled scale button from scaleView1,
 * skipping index 0, builds the scale on the selected root, plays it, and starts a Score. Each
 * scale clicked afterwards is added to the Score as an Attempt. A match by long name shows
 * success, disables the view and saves the Score. Reset, run on Play and on each visibility
 * change, clears the answer so clicks are ignored until the next Play.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core;

namespace SyriLio.Controls
{
	public class frmScale : System.Windows.Forms.UserControl
	{
		private SyriLio.Core.Engine en;
		private System.Windows.Forms.Button btnPlay;
		private NoteSelector noteSelector1;
		private System.Windows.Forms.Button btnRepeat;
		private System.ComponentModel.Container components = null;
		private Indicator indicator1;

		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		private SyriLio.Core.Note root;
		private SyriLio.Core.Scale answer;
		private ScaleView scaleView1;
		private SyriLio.Core.Score score;

		public frmScale()
		{
			InitializeComponent();

			// Lets the control accept the transparent BackColor set on the next line.
			SetStyle(ControlStyles.SupportsTransparentBackColor, 
				true);
			this.BackColor = Color.Transparent;
			en=Engine.GetInstance();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmScale));
			this.btnPlay = new System.Windows.Forms.Button();
			this.noteSelector1 = new NoteSelector();
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.btnRepeat = new System.Windows.Forms.Button();
			this.indicator1 = new Indicator();
			this.scaleView1 = new SyriLio.Controls.ScaleView();
			this.SuspendLayout();
			// 
			// btnPlay
			// 
			this.btnPlay.Location = new System.Drawing.Point(112, 16);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.TabIndex = 1;
			this.btnPlay.Text = "Play";
			this.visualStyleProvider1.SetVisualStyleSupport(this.btnPlay, true);
			this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			// 
			// noteSelector1
			// 
			this.noteSelector1.BackColor = System.Drawing.Color.Transparent;
			this.noteSelector1.Location = new System.Drawing.Point(16, 16);
			this.noteSelector1.Name = "noteSelector1";
			this.noteSelector1.Size = new System.Drawing.Size(82, 23);
			this.noteSelector1.TabIndex = 4;
			this.visualStyleProvider1.SetVisualStyleSupport(this.noteSelector1, true);
			// 
			// btnRepeat
			// 
			this.btnRepeat.Location = new System.Drawing.Point(112, 48);
			this.btnRepeat.Name = "btnRepeat";
			this.btnRepeat.TabIndex = 2;
			this.btnRepeat.Text = "Repeat";
			this.visualStyleProvider1.SetVisualStyleSupport(this.btnRepeat, true);
			this.btnRepeat.Click += new System.EventHandler(this.btnRepeat_Click);
			// 
			// indicator1
			// 
			this.indicator1.Answer = false;
			this.indicator1.Attempts = 0;
			this.indicator1.BackColor = System.Drawing.Color.Transparent;
			this.indicator1.GreyedOut = true;
			this.indicator1.Location = new System.Drawing.Point(384, 16);
			this.indicator1.Name = "indicator1";
			this.indicator1.Size = new System.Drawing.Size(112, 72);
			this.indicator1.TabIndex = 7;
			this.visualStyleProvider1.SetVisualStyleSupport(this.indicator1, true);
			// 
			// scaleView1
			// 
			this.scaleView1.BackColor = System.Drawing.Color.Transparent;
			this.scaleView1.Location = new System.Drawing.Point(224, 16);
			this.scaleView1.Name = "scaleView1";
			this.scaleView1.Size = new System.Drawing.Size(120, 192);
			this.scaleView1.TabIndex = 8;
			this.visualStyleProvider1.SetVisualStyleSupport(this.scaleView1, true);
			this.scaleView1.ScaleSelectedEvent += new SyriLio.Controls.ScaleView.ScaleSelectedEventHandler(this.scaleView1_ScaleSelectedEvent);
			// 
			// frmScale
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.scaleView1);
			this.Controls.Add(this.indicator1);
			this.Controls.Add(this.btnRepeat);
			this.Controls.Add(this.btnPlay);
			this.Controls.Add(this.noteSelector1);
			this.Name = "frmScale";
			this.Size = new System.Drawing.Size(672, 504);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.VisibleChanged += new System.EventHandler(this.frmScale_VisibleChanged);
			this.Load += new System.EventHandler(this.frmScale_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Reset();
			
			root = noteSelector1.Note;
			
			Random rnd = new Random();
			int count =scaleView1.Count;
			int i=rnd.Next(count);
			i++; //b/c the first item in scaleView is a Combobox			
			// Redraws, with the same +1, while the control is disabled. At least one scale button
			// must be enabled, or this never ends.
			while 
				(!scaleView1.Controls[i].Enabled || i==0)
			{
				i = rnd.Next(count) + 1;
			}
			Formula f = (Formula) scaleView1.Controls[i].Tag;
			// The formula is fetched from the engine by the button's short name instead of using
			// the tagged one directly.
			answer = new Scale(root, en.ScaleFormulas[f.ShortName]);
			answer.Play();

			//Store score for the current attempt-answer pair
			String s = answer.Formula.ShortName;
			score = new Score("EarTraining", "Scale", s);
			this.Cursor = Cursors.Default;
		}


		private void btnRepeat_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if (answer != null)
				answer.Play();
			this.Cursor = Cursors.Default;
		}

		private void frmScale_Load(object sender, System.EventArgs e){}
		
		private void frmScale_VisibleChanged(object sender, System.EventArgs e)
		{
			Reset();
		}

		private void scaleView1_ScaleSelectedEvent(object sender, ScaleEventArgs e)
		{   
			//fire only when we have an answer
			if (answer != null)
			{
				indicator1.Attempts++;
				String s = e.Formula.ShortName;
				Attempt a = new Attempt(s);
				score.Attempts.Add(a);

				// Compares long names, not Scale objects, so the guess counts as correct
				// regardless of the root.
				if (e.Formula.LongName == answer.Formula.LongName)
				{
					indicator1.Answer=true;
				
					scaleView1.Enabled=false;
			
					btnPlay.Focus();
					//Store score for the current attempt-answer pair
					//Only if the answer was correct
					DB.SetScore(score);
				}
				else
				{
					indicator1.Answer=false;
				}
			}
		}

		private void Reset()
		{
			answer = null;
			root = null;
			//reenable controls
			this.scaleView1.Enabled=true;
			indicator1.GreyedOut = true;
			// Score is not cleared here; guesses stay blocked only because answer is null.
			indicator1.Attempts = 0;
		}
	}
}
