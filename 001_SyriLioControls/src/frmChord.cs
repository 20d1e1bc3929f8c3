/*
 * Runs a chord ear-training round: Play picks a random enabled chord button from chordView1,
 * builds the chord on the selected root note, plays it, and starts a Score. Each chord clicked
 * afterwards is logged as an Attempt and compared with the answer. The Score is saved only when a
 * guess matches, after which the chord buttons are disabled until the next Play. Reset, called by
 * Play and whenever visibility changes, clears the answer so clicks are ignored until a chord is
 * played.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core;

namespace SyriLio.Controls
{
	public class frmChord : System.Windows.Forms.UserControl
	{
		private SyriLio.Core.Engine en=SyriLio.Core.Engine.GetInstance();

		private System.Windows.Forms.Button btnRepeat;
		private NoteSelector noteSelector1;
		private System.Windows.Forms.Button btnPlay;
		private System.ComponentModel.Container components = null;

		
		
		private Note root;
		private Chord answer;
		private Chord guess;


		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		private Indicator indicator1;
		private ChordView chordView1;
		private SyriLio.Core.Score score;
		
		public frmChord()
		{
			InitializeComponent();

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmChord));
			this.btnRepeat = new System.Windows.Forms.Button();
			this.noteSelector1 = new NoteSelector();
			this.btnPlay = new System.Windows.Forms.Button();
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.indicator1 = new Indicator();
			this.chordView1 = new SyriLio.Controls.ChordView();
			this.SuspendLayout();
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
			// noteSelector1
			// 
			this.noteSelector1.BackColor = System.Drawing.Color.Transparent;
			this.noteSelector1.Location = new System.Drawing.Point(16, 16);
			this.noteSelector1.Name = "noteSelector1";
			this.noteSelector1.Size = new System.Drawing.Size(82, 23);
			this.noteSelector1.TabIndex = 4;
			this.visualStyleProvider1.SetVisualStyleSupport(this.noteSelector1, true);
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
			// indicator1
			// 
			this.indicator1.Answer = true;
			this.indicator1.Attempts = 0;
			this.indicator1.BackColor = System.Drawing.Color.Transparent;
			this.indicator1.GreyedOut = true;
			this.indicator1.Location = new System.Drawing.Point(384, 16);
			this.indicator1.Name = "indicator1";
			this.indicator1.Size = new System.Drawing.Size(112, 72);
			this.indicator1.TabIndex = 9;
			this.visualStyleProvider1.SetVisualStyleSupport(this.indicator1, true);
			// 
			// chordView1
			// 
			this.chordView1.BackColor = System.Drawing.Color.Transparent;
			this.chordView1.Location = new System.Drawing.Point(224, 16);
			this.chordView1.Name = "chordView1";
			this.chordView1.Size = new System.Drawing.Size(120, 100);
			this.chordView1.TabIndex = 10;
			this.visualStyleProvider1.SetVisualStyleSupport(this.chordView1, true);
			this.chordView1.ChordSelectedEvent += new SyriLio.Controls.ChordView.ChordSelectedEventHandler(this.ChordView1_ChordSelectedEvent);
			// 
			// frmChord
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.chordView1);
			this.Controls.Add(this.indicator1);
			this.Controls.Add(this.btnRepeat);
			this.Controls.Add(this.noteSelector1);
			this.Controls.Add(this.btnPlay);
			this.Name = "frmChord";
			this.Size = new System.Drawing.Size(672, 504);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.VisibleChanged += new System.EventHandler(this.frmChord_VisibleChanged);
			this.Load += new System.EventHandler(this.frmChord_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Reset();

			chordView1.Refresh();
			// This local root, not the field, builds the answer; the field is only set when a
			// guess arrives.
			Note root = noteSelector1.Note;
			Formula f = new Formula();

			int count =chordView1.Count;
			Random rnd =new Random();
			int i =rnd.Next(count);
			i++; //b/c the first item in chordbuttons is a Combobox			
			// Redraws, with the same +1, while the control is disabled. At least one chord button
			// must be enabled, or this loop never ends.
			while 
				(!chordView1.Controls[i].Enabled || i==0)
			{
				i = rnd.Next(count) + 1;
			}
			f = (Formula) chordView1.Controls[i].Tag;
			// The answer's formula is looked up again in the engine by the button's short name
			// rather than taken from the tagged formula directly.
			answer = new Chord(root, en.ChordFormulas[f.ShortName]);

			answer.Play();

			//Store score for the current attempt-answer pair
			String s = answer.Formula.ShortName;
			score = new Score("EarTraining", "Chord", s);
			this.Cursor = Cursors.Default;
		}

		private void btnRepeat_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if (answer != null)
				answer.Play();
			this.Cursor = Cursors.Default;
		}

		private void frmChord_Load(object sender, System.EventArgs e){}

		private void ChordView1_ChordSelectedEvent(object sender, ChordEventArgs e)
		{   
			//fire only when we have an answer
			if (answer != null)
			{
				// The guess uses the selector's current note, so changing the root after Play
				// yields a different guess chord.
				root = noteSelector1.Note;
				guess = new Chord(root, e.Formula);
				String s = e.Formula.ShortName;
				Attempt a = new Attempt(s);
				score.Attempts.Add(a);
   
				indicator1.Attempts++;

				if (answer.Equals(guess))
				{
					DB.SetScore(score);
				
					indicator1.Answer=true;
					// Blocks further guesses on a solved chord; answer stays set so Repeat still
					// replays it.
					chordView1.Enabled=false;
			
					btnPlay.Focus();
				}
				else
				{
					indicator1.Answer=false;
				}
			}
		}

		private void frmChord_VisibleChanged(object sender, System.EventArgs e)
		{
			Reset();
		}

		private void Reset()
		{
			root = null;
			answer = null;
			guess = null;

			//reenable controls
			this.chordView1.Enabled=true;
			indicator1.GreyedOut = true;
			//Reset the attempts
			indicator1.Attempts = 0;
		}


	}
}
