/*
 * Shows a right/wrong answer indicator made of two 52-pixel picture boxes and an attempts label.
 * The GreyedOut, Attempts and Answer setters each store their value and call Redraw. Redraw shows
 * the chosen side grey, blocks for BlinkSpeed milliseconds, then shows that side highlighted and
 * the other side grey, so each assignment produces one blink. If GreyedOut is set, both images are
 * then turned grey.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Skybound.VisualStyles;

namespace SyriLio.Controls
{
	public class Indicator : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The four bitmaps are loaded when the control is constructed, from paths relative to the
		/// process's current directory, and are released in Dispose.
		/// </summary>
		private System.Drawing.Bitmap RightSelected = new Bitmap("images/RightSelected.GIF") ;
		private System.Drawing.Bitmap RightGrey = new Bitmap("images/RightGrey.GIF") ;
		private System.Drawing.Bitmap WrongSelected = new Bitmap("images/WrongSelected.GIF") ;
		private System.Drawing.Bitmap WrongGrey = new Bitmap("images/WrongGrey.GIF") ;
		/// <summary>
		/// Number of milliseconds Redraw sleeps on the calling thread between showing the grey
		/// image and the highlighted image.
		/// </summary>
		public int BlinkSpeed  = 200 ;
		public int BlinkCount = 1 ;
		private bool greyedOut = false;
		private int attempts = 0 ;
		private bool answer ;
		private System.Windows.Forms.PictureBox pbWrong;
		private System.Windows.Forms.PictureBox pbRight;
		private System.Windows.Forms.Label lblAttempts;

		public bool GreyedOut
		{
			get
			{
				return greyedOut ;				
			}
			set
			{
				greyedOut = value ;
				Redraw()  ;
			}
		}

		public int Attempts
		{
			get
			{
				return attempts ;
			}
			set
			{
				attempts = value ;
				Redraw()  ;
			}
		}

		public bool Answer
		{
			get
			{
				return answer ;
			}
			set
			{
				answer = value ;
				// Clearing greyedOut here means a new answer is always shown highlighted, even if
				// the indicator was greyed out before.
				greyedOut = false ;
				Redraw() ;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Indicator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer,true) ;
			this.BackColor = Color.Transparent  ;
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
				RightSelected.Dispose();
				RightGrey.Dispose();
				WrongSelected.Dispose();
				WrongGrey.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Indicator));
			this.pbWrong = new System.Windows.Forms.PictureBox();
			this.pbRight = new System.Windows.Forms.PictureBox();
			this.lblAttempts = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbWrong
			// 
			this.pbWrong.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbWrong.BackgroundImage")));
			this.pbWrong.Location = new System.Drawing.Point(56, 0);
			this.pbWrong.Name = "pbWrong";
			this.pbWrong.Size = new System.Drawing.Size(52, 52);
			this.pbWrong.TabIndex = 9;
			this.pbWrong.TabStop = false;
			// 
			// pbRight
			// 
			this.pbRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbRight.BackgroundImage")));
			this.pbRight.Location = new System.Drawing.Point(0, 0);
			this.pbRight.Name = "pbRight";
			this.pbRight.Size = new System.Drawing.Size(52, 52);
			this.pbRight.TabIndex = 8;
			this.pbRight.TabStop = false;
			// 
			// lblAttempts
			// 
			this.lblAttempts.Location = new System.Drawing.Point(0, 56);
			this.lblAttempts.Name = "lblAttempts";
			this.lblAttempts.Size = new System.Drawing.Size(112, 23);
			this.lblAttempts.TabIndex = 10;
			// 
			// Indicator
			// 
			this.Controls.Add(this.lblAttempts);
			this.Controls.Add(this.pbWrong);
			this.Controls.Add(this.pbRight);
			this.Name = "Indicator";
			this.Size = new System.Drawing.Size(112, 80);
			this.ResumeLayout(false);

		}
		#endregion

		public void Redraw()
		{
			if (answer)
			{
				pbRight.Image = RightGrey ;
				this.pbRight.Refresh()  ;
				// The Refresh above paints the grey image immediately so it is visible during this
				// sleep; without it the grey frame would be replaced before it was ever painted.
				System.Threading.Thread.Sleep(BlinkSpeed) ;
				pbRight.Image = RightSelected ;
				pbWrong.Image = WrongGrey ;
			}
			else
			{
				pbWrong.Image = WrongGrey ;
				this.pbWrong.Refresh()   ; 
				System.Threading.Thread.Sleep(BlinkSpeed) ;
				pbWrong.Image = WrongSelected ;
				pbRight.Image = RightGrey ;
			}
			
			// Runs after the answer branch, so greying out overrides the highlight set above.
			if( GreyedOut)
			{
				pbRight.Image = RightGrey ;
				this.pbRight.Refresh()  ;
				pbWrong.Image = WrongGrey ;
				this.pbWrong.Refresh();
			}
			this.lblAttempts.Text = "Attempts:"  + this.attempts.ToString() ;
		}


	}
}
