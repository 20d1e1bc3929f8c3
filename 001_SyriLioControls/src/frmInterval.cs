/*
 * Runs an interval ear-training round: Play draws a random interval size 0..12 among those
 * intervalView1 marks enabled and transposes the selected root up by it. It then plays both notes
 * together or one after the other, depending on the Play Harmonic box. The two notes are kept in
 * nc, which Repeat replays and whose presence gates guessing. A clicked interval is logged as an
 * Attempt on the current Score, and its transposed note is compared with the answer; a match saves
 * the Score and disables the view until the next Play. Reset runs on Play and on each visibility
 * change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;
using SyriLio.Core;

namespace SyriLio.Controls
{
	public class frmInterval : System.Windows.Forms.UserControl
	{
		private SyriLio.Core.Engine en;

		private System.Windows.Forms.CheckBox chkPlayStyle;
		private System.Windows.Forms.Button btnRepeat;
		private IntervalView intervalView1;
		private System.Windows.Forms.Button btnPlay;
		private System.ComponentModel.Container components = null;

		private SyriLio.Core.Note root;
		private SyriLio.Core.Note answer;
		private SyriLio.Core.Note guess;
		private SyriLio.Core.NoteCollection nc;
		private NoteSelector noteSelector1;
		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		private Indicator indicator1;
		private SyriLio.Core.Score score;

		public frmInterval()
		{
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmInterval));
			this.chkPlayStyle = new System.Windows.Forms.CheckBox();
			this.btnRepeat = new System.Windows.Forms.Button();
			this.intervalView1 = new SyriLio.Controls.IntervalView();
			this.btnPlay = new System.Windows.Forms.Button();
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.noteSelector1 = new NoteSelector();
			this.indicator1 = new Indicator();
			this.SuspendLayout();
			// 
			// chkPlayStyle
			// 
			this.chkPlayStyle.Location = new System.Drawing.Point(16, 48);
			this.chkPlayStyle.Name = "chkPlayStyle";
			this.chkPlayStyle.TabIndex = 3;
			this.chkPlayStyle.Text = "Play Harmonic";
			this.visualStyleProvider1.SetVisualStyleSupport(this.chkPlayStyle, true);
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
			// intervalView1
			// 
			this.intervalView1.Location = new System.Drawing.Point(224, 16);
			this.intervalView1.Name = "intervalView1";
			this.intervalView1.Size = new System.Drawing.Size(138, 429);
			this.intervalView1.TabIndex = 4;
			this.visualStyleProvider1.SetVisualStyleSupport(this.intervalView1, true);
			this.intervalView1.IntervalSelectedEvent += new SyriLio.Controls.IntervalView.IntervalSelectedEventHandler(this.intervalView1_IntervalSelectedEvent);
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
			this.noteSelector1.Size = new System.Drawing.Size(81, 22);
			this.noteSelector1.TabIndex = 6;
			this.visualStyleProvider1.SetVisualStyleSupport(this.noteSelector1, true);
			// 
			// indicator1
			// 
			this.indicator1.Answer = false;
			this.indicator1.Attempts = 0;
			this.indicator1.BackColor = System.Drawing.Color.Transparent;
			this.indicator1.GreyedOut = false;
			this.indicator1.Location = new System.Drawing.Point(384, 16);
			this.indicator1.Name = "indicator1";
			this.indicator1.Size = new System.Drawing.Size(112, 72);
			this.indicator1.TabIndex = 46;
			this.visualStyleProvider1.SetVisualStyleSupport(this.indicator1, true);
			// 
			// frmInterval
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnRepeat);
			this.Controls.Add(this.indicator1);
			this.Controls.Add(this.noteSelector1);
			this.Controls.Add(this.chkPlayStyle);
			this.Controls.Add(this.intervalView1);
			this.Controls.Add(this.btnPlay);
			this.Name = "frmInterval";
			this.Size = new System.Drawing.Size(672, 504);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.VisibleChanged += new System.EventHandler(this.frmInterval_VisibleChanged);
			this.Load += new System.EventHandler(this.frmInterval_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Reset();

			intervalView1.Refresh();

			root = noteSelector1.Note;
			root.ToString("m");

			int x;

			Random rnd;
			
			do 
			{
				// x is 0..12, the interval's size above the root. At least one of IntervalStates[0..12]
				// must be enabled, or the loop never ends.
				rnd = new Random();	
				x = rnd.Next(13);
			} 
			while (!intervalView1.IntervalStates[x]);
			
			// The same x is cast to Interval for the score below. Interval values and the view's
			// IntervalStates must therefore follow the same 0..12 numbering.
			answer = root.TransposeUp(x);
			answer.ToString("m");

			Style play;
			if (chkPlayStyle.Checked)
			{
				play = Style.Harmonic;
			}
			else
			{
				play = Style.Melodic;
			}

			nc = new NoteCollection();
			nc.PlayStyle = play;
			root.Duration = 1;
			answer.Duration = 1;
			root.DeltaTime = 0;
			answer.DeltaTime = 0;

			nc.Add(root);
			nc.Add(answer);
			nc.Play();

			//Store score for the current attempt-answer pair
			String s = ((Interval) x).ToString();
			// Attempts are labeled from e.Interval's enum name in the same way, so a correct
			// attempt carries the same text as the score.
			score = new Score("EarTraining", "Interval", s);
			this.Cursor = Cursors.Default;
		}

		private void intervalView1_IntervalSelectedEvent(object sender, IntervalEventArgs e)
		{   
			//fire only when we have an answer
			if (nc != null)
			{
				Interval i = (Interval)(nc[0] - nc[1]); 
				// Uses the root stored by Play, so the guess starts from the same note as the
				// answer.
				guess = root.TransposeUp(e.Interval);

				// Casting to Enum gives the member name rather than the number.
				String s = ((Enum) e.Interval).ToString();
				Attempt a = new Attempt(s);
				score.Attempts.Add(a);
				
				indicator1.Attempts++;
				if (answer.Equals(guess))
				{
					DB.SetScore(score);

					indicator1.Answer=true;
					// Blocks further guesses once solved; nc stays set so Repeat still works.
					intervalView1.Enabled=false;
			
					btnPlay.Focus();
				}
				else
				{
					indicator1.Answer=false;
				}
			}
		}

		private void btnRepeat_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if (nc != null)
				nc.Play();
			this.Cursor = Cursors.Default;
		}

		private void frmInterval_Load(object sender, System.EventArgs e){}

		private void frmInterval_VisibleChanged(object sender, System.EventArgs e)
		{
			Reset();
		}

		
		private void Reset()
		{
			//we don't have to check for null here, since we just want
			//to clear the answer
			indicator1.GreyedOut = true;
			root = null;
			answer = null;
			guess = null;
			// Clearing nc makes Repeat and interval clicks do nothing until Play builds a new
			// pair.
			nc = null;

			//reenable controls
			this.intervalView1.Enabled=true;
			indicator1.Attempts = 0;
		}
	}
}
