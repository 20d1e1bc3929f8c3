/*
 * A Windows Forms user control that shows thirteen interval buttons, from unison to octave, under
 * an Above/Below toggle pair, and reports the chosen interval through events. Which buttons are
 * enabled comes from a 26-entry flag array: entries 0–12 belong to the Above half and 13–25 to the
 * Below half. Reset fills that array in a fixed order, using either design-time defaults or values
 * from Config, then a scale lookup from DB, then SetScale, SetSemitones and Redraw. Reset runs on
 * Load and on every Enabled change, while flipping the Above/Below toggles only calls Redraw.
 * Clicks raise IntervalSelectedEvent, and the public *_Play methods raise IntervalPlayEvent.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyriLio.Core;
using SyriLio.Data;

// KryptonToolkit
using ComponentFactory.Krypton.Toolkit;

#endregion

namespace SyriLio.Controls
{
	public class IntervalView : System.Windows.Forms.UserControl
	{

		#region IntervalSelected

		/// <summary>
		/// Signature shared by both events; the IntervalEventArgs carries the one Interval tied to
		/// the button or method that raised it.
		/// </summary>
		public delegate void IntervalSelectedEventHandler(object sender, IntervalEventArgs e);
		
		/// <summary>
		/// Raised by the thirteen click handlers, and only when at least one handler is subscribed.
		/// </summary>
		public event IntervalView.IntervalSelectedEventHandler IntervalSelectedEvent;

		#endregion

		#region IntervalPlay

		public delegate void IntervalPlayEventHandler(object sender, IntervalEventArgs e);
		
		/// <summary>
		/// Raised only through the public *_Play methods. Those methods do not check
		/// IntervalStates, so this event fires even for intervals whose buttons are disabled.
		/// </summary>
		public event IntervalView.IntervalPlayEventHandler IntervalPlayEvent;

		#endregion

		#region Control Code

		/// <summary>
		/// Layout is two halves in the same order: index k is the interval k semitones wide (0
		/// unison … 12 octave) for Above, and k+13 is the same interval for Below. Writing here
		/// changes nothing on screen until Redraw copies one half onto the buttons' Enabled flags.
		/// </summary>
		public bool[] IntervalStates = new bool[26];

		private Direction intervalDirection = Direction.Above;
		/// <summary>
		/// The setter drives the toggle buttons as well as storing the value, so it needs
		/// InitializeComponent to have run. Above leaves only btnAbove usable and checked, Below
		/// only btnBelow. Both enables the pair but checks neither. With neither checked, Redraw
		/// reads the Above half because btnBelow.Checked is false.
		/// </summary>
		public Direction IntervalDirection
		{
			get { return intervalDirection; }
			set 
			{
				this.intervalDirection = value;
				switch(intervalDirection)
				{
					case Direction.Above:
						btnAbove.Enabled = true;
						btnAbove.Checked = true;

						btnBelow.Checked = false;
						btnBelow.Enabled = false;
						break;
					case Direction.Below:
						btnAbove.Checked = false;
						btnAbove.Enabled = false;

						btnBelow.Enabled = true;
						btnBelow.Checked = true;
						break;
					case Direction.Both:
						btnAbove.Enabled = true;
						btnAbove.Checked = false;

						btnBelow.Enabled = true;
						btnBelow.Checked = false;
						break;
				}
			}
		}

		private int semitones = 12;
		/// <summary>
		/// Only stored here. It limits the buttons only when Reset next runs SetSemitones.
		/// </summary>
		public int Semitones
		{
			get { return semitones; }
			set 
			{
				semitones = value;
			}
		}

		private Scale restrictToScale = null;
		/// <summary>
		/// Only stored here. SetScale reads it during Reset. Reset itself writes the backing field
		/// directly when it loads a scale from Config.
		/// </summary>
		public Scale RestrictToScale
		{
			get { return restrictToScale; }
			set 
			{
				restrictToScale = value;
			}
		}

		/// <summary>
		/// Copies one half of IntervalStates onto the thirteen buttons, chosen by btnBelow.Checked.
		/// For example, with Below checked the offset is 13, so btnMajorThird takes
		/// IntervalStates[17] and btnOctave takes IntervalStates[25].
		/// </summary>
		public void Redraw()
		{
			int doubleInt;

			doubleInt = 0;
			if(btnBelow.Checked)
			{
				// Start of the Below half within IntervalStates.
				doubleInt = 13;	// offset
			}

			btnUnison.Enabled =			IntervalStates[0+doubleInt];
			btnMinorSecond.Enabled =	IntervalStates[1+doubleInt];
			btnMajorSecond.Enabled =	IntervalStates[2+doubleInt];
			btnMinorThird.Enabled =		IntervalStates[3+doubleInt];
			btnMajorThird.Enabled =		IntervalStates[4+doubleInt];
			btnPerfectFourth.Enabled =	IntervalStates[5+doubleInt];
			btnDiminishedFifth.Enabled =IntervalStates[6+doubleInt];
			btnPerfectFifth.Enabled =	IntervalStates[7+doubleInt];
			btnMinorSixth.Enabled =		IntervalStates[8+doubleInt];
			btnMajorSixth.Enabled =		IntervalStates[9+doubleInt];
			btnMinorSeventh.Enabled =	IntervalStates[10+doubleInt];
			btnMajorSeventh.Enabled =	IntervalStates[11+doubleInt];
			btnOctave.Enabled =			IntervalStates[12+doubleInt];
		}

		/// <summary>
		/// Narrows what SetScale produced and never enables anything. Index k keeps its current
		/// value in both halves when k &lt;= semitones and is forced false otherwise. Example:
		/// semitones 7 keeps 0–7 (unison through perfect fifth) and clears 8–12 and 21–25. Any
		/// negative value clears every entry, unison included, and 12 or more keeps all of them. It
		/// must run after SetScale, or SetScale would re-enable entries cleared here.
		/// </summary>
		private void SetSemitones()
		{
			int doubleInt = 13;	// offset

			if(semitones >= 0)
			{
				// Unison survives any non-negative limit; the self-assignment leaves the entry as
				// it was.
				IntervalStates[0]			= IntervalStates[0];
				IntervalStates[0+doubleInt]	= IntervalStates[0+doubleInt];
			}
			else
			{
				IntervalStates[0]			= false;
				IntervalStates[0+doubleInt]	= false;
			}

			if(semitones > 0)
			{
				IntervalStates[1]			= IntervalStates[1];
				IntervalStates[1+doubleInt]	= IntervalStates[1+doubleInt];
			}
			else
			{
				IntervalStates[1]			= false;
				IntervalStates[1+doubleInt]	= false;
			}

			if(semitones > 1)
			{
				IntervalStates[2]			= IntervalStates[2];
				IntervalStates[2+doubleInt]	= IntervalStates[2+doubleInt];
			}
			else
			{
				IntervalStates[2]			= false;
				IntervalStates[2+doubleInt]	= false;
			}

			if(semitones > 2)
			{
				IntervalStates[3]			= IntervalStates[3];
				IntervalStates[3+doubleInt]	= IntervalStates[3+doubleInt];
			}
			else
			{
				IntervalStates[3]			= false;
				IntervalStates[3+doubleInt]	= false;
			}

			if(semitones > 3)
			{
				IntervalStates[4]			= IntervalStates[4];
				IntervalStates[4+doubleInt]	= IntervalStates[4+doubleInt];
			}
			else
			{
				IntervalStates[4]			= false;
				IntervalStates[4+doubleInt]	= false;
			}

			if(semitones > 4)
			{
				IntervalStates[5]			= IntervalStates[5];
				IntervalStates[5+doubleInt]	= IntervalStates[5+doubleInt];
			}
			else
			{
				IntervalStates[5]			= false;
				IntervalStates[5+doubleInt]	= false;
			}

			if(semitones > 5)
			{
				IntervalStates[6]			= IntervalStates[6];
				IntervalStates[6+doubleInt]	= IntervalStates[6+doubleInt];
			}
			else
			{
				IntervalStates[6]			= false;
				IntervalStates[6+doubleInt]	= false;
			}

			if(semitones > 6)
			{
				IntervalStates[7]			= IntervalStates[7];
				IntervalStates[7+doubleInt]	= IntervalStates[7+doubleInt];
			}
			else
			{
				IntervalStates[7]			= false;
				IntervalStates[7+doubleInt]	= false;
			}
			
			if(semitones > 7)
			{
				IntervalStates[8]			= IntervalStates[8];
				IntervalStates[8+doubleInt]	= IntervalStates[8+doubleInt];
			}
			else
			{
				IntervalStates[8]			= false;
				IntervalStates[8+doubleInt]	= false;
			}

			if(semitones > 8)
			{
				IntervalStates[9]			= IntervalStates[9];
				IntervalStates[9+doubleInt]	= IntervalStates[9+doubleInt];
			}
			else
			{
				IntervalStates[9]			= false;
				IntervalStates[9+doubleInt]	= false;
			}

			if(semitones > 9)
			{
				IntervalStates[10]			= IntervalStates[10];
				IntervalStates[10+doubleInt]= IntervalStates[10+doubleInt];
			}
			else
			{
				IntervalStates[10]			= false;
				IntervalStates[10+doubleInt]= false;
			}

			if(semitones > 10)
			{
				IntervalStates[11]			= IntervalStates[11];
				IntervalStates[11+doubleInt]= IntervalStates[11+doubleInt];
			}
			else
			{
				IntervalStates[11]			= false;
				IntervalStates[11+doubleInt]= false;
			}

			if(semitones > 11)
			{
				IntervalStates[12]			= IntervalStates[12];
				IntervalStates[12+doubleInt]= IntervalStates[12+doubleInt];
			}
			else
			{
				IntervalStates[12]			= false;
				IntervalStates[12+doubleInt]= false;
			}
		}

		/// <summary>
		/// Sets every flag. With no scale, all 26 entries become true. With a scale, all are
		/// cleared and then each interval in its Formula is set true in both halves. Example: a
		/// formula of U, M2, M3, P4, P5, M6, M7 enables 0, 2, 4, 5, 7, 9, 11 and 13, 15, 17, 18,
		/// 20, 22, 24. Intervals matching none of the thirteen cases are ignored, and a repeated
		/// interval just sets the same entries again.
		/// </summary>
		private void SetScale()
		{
			if(restrictToScale == null)
			{
				this.SwitchButtons(true);
				return;
			}

			int doubleInt = 13;	// offset

			this.SwitchButtons(false);
			foreach(Interval interval in restrictToScale.Formula)
			{
				switch(interval)
				{
					case Interval.U:
						IntervalStates[0]	   = true;
						IntervalStates[0+doubleInt]= true;
						break;
					case Interval.m2:
						IntervalStates[1]	   = true;
						IntervalStates[1+doubleInt]= true;
						break;
					case Interval.M2:
						IntervalStates[2]      = true;
						IntervalStates[2+doubleInt]= true;
						break;
					case Interval.m3:
						IntervalStates[3]      = true;
						IntervalStates[3+doubleInt]= true;
						break;
					case Interval.M3:
						IntervalStates[4]      = true;
						IntervalStates[4+doubleInt]= true;
						break;
					case Interval.P4:
						IntervalStates[5]      = true;
						IntervalStates[5+doubleInt]= true;
						break;
					case Interval.d5:
						IntervalStates[6]      = true;
						IntervalStates[6+doubleInt]= true;
						break;
					case Interval.P5:
						IntervalStates[7]      = true;
						IntervalStates[7+doubleInt]= true;
						break;
					case Interval.m6:
						IntervalStates[8]      = true;
						IntervalStates[8+doubleInt]= true;
						break;
					case Interval.M6:
						IntervalStates[9]      = true;
						IntervalStates[9+doubleInt]= true;
						break;
					case Interval.m7:
						IntervalStates[10]     = true;
						IntervalStates[10+doubleInt]=true;
						break;
					case Interval.M7:
						IntervalStates[11]     = true;
						IntervalStates[11+doubleInt]=true;
						break;
					case Interval.O:
						IntervalStates[12]     = true;
						IntervalStates[12+doubleInt]=true;
						break;
				}
			}
		}

		/// <summary>
		/// Writes the same value into both halves.
		/// </summary>
		private void SwitchButtons(bool val)
		{
			for(int i = 0; i<IntervalStates.Length; i++)
				IntervalStates[i] = val;
		}

		#endregion

		#region Designer Code

		public ComponentFactory.Krypton.Toolkit.KryptonButton btnUnison;
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckSet kryptonCheckSet1;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMajorSeventh;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMinorSeventh;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMajorSixth;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMinorSixth;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnPerfectFifth;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnDiminishedFifth;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnPerfectFourth;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMajorThird;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMinorThird;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMajorSecond;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnMinorSecond;
		public ComponentFactory.Krypton.Toolkit.KryptonCheckButton btnBelow;
		public ComponentFactory.Krypton.Toolkit.KryptonCheckButton btnAbove;
		public ComponentFactory.Krypton.Toolkit.KryptonButton btnOctave;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the child controls. Click handlers are attached later, in IntervalView_Load, and
		/// the flags stay all false until Reset runs.
		/// </summary>
		public IntervalView()
		{
			this.InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds the KryptonCheckSet created with this.components, so that set is
			// disposed here along with the control.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntervalView));
			this.btnUnison = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.btnOctave = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMajorSeventh = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMinorSeventh = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMajorSixth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMinorSixth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnPerfectFifth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnDiminishedFifth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnPerfectFourth = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMajorThird = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMinorThird = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMajorSecond = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnMinorSecond = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnBelow = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
			this.btnAbove = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
			this.kryptonCheckSet1 = new ComponentFactory.Krypton.Toolkit.KryptonCheckSet(this.components);
			((System.ComponentModel.ISupportInitialize)(this.btnUnison)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnOctave)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSeventh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSeventh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSixth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSixth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPerfectFifth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDiminishedFifth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPerfectFourth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorThird)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorThird)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnBelow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbove)).BeginInit();
			this.SuspendLayout();
			// 
			// btnUnison
			// 
			this.btnUnison.DirtyPaletteCounter = 11;
			this.btnUnison.Location = new System.Drawing.Point(8, 40);
			this.btnUnison.Name = "btnUnison";
			this.btnUnison.Size = new System.Drawing.Size(120, 25);
			this.btnUnison.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnUnison.TabIndex = 26;
			this.btnUnison.Text = "  0   Unison";
			this.btnUnison.Values.ExtraText = "";
			this.btnUnison.Values.Image = null;
			this.btnUnison.Values.ImageStates.ImageCheckedNormal = null;
			this.btnUnison.Values.ImageStates.ImageCheckedPressed = null;
			this.btnUnison.Values.ImageStates.ImageCheckedTracking = null;
			this.btnUnison.Values.Text = "  0   Unison";
			// 
			// kryptonHeaderGroup1
			// 
			this.kryptonHeaderGroup1.DirtyPaletteCounter = 9;
			this.kryptonHeaderGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonHeaderGroup1.Location = new System.Drawing.Point(0, 0);
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			// 
			// kryptonHeaderGroup1.Panel
			// 
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnOctave);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMajorSeventh);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMinorSeventh);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMajorSixth);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMinorSixth);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnPerfectFifth);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnDiminishedFifth);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnPerfectFourth);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMajorThird);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMinorThird);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMajorSecond);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnMinorSecond);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnBelow);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnAbove);
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.btnUnison);
			this.kryptonHeaderGroup1.Size = new System.Drawing.Size(138, 429);
			this.kryptonHeaderGroup1.TabIndex = 27;
			this.kryptonHeaderGroup1.Text = "Intervals";
			this.kryptonHeaderGroup1.ValuesPrimary.Description = "";
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = "Intervals";
			this.kryptonHeaderGroup1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
			this.kryptonHeaderGroup1.ValuesSecondary.Description = "";
			this.kryptonHeaderGroup1.ValuesSecondary.Heading = "Select an interval";
			this.kryptonHeaderGroup1.ValuesSecondary.Image = null;
			// 
			// btnOctave
			// 
			this.btnOctave.DirtyPaletteCounter = 10;
			this.btnOctave.Location = new System.Drawing.Point(8, 352);
			this.btnOctave.Name = "btnOctave";
			this.btnOctave.Size = new System.Drawing.Size(120, 25);
			this.btnOctave.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnOctave.TabIndex = 40;
			this.btnOctave.Text = "F12 Octave";
			this.btnOctave.Values.ExtraText = "";
			this.btnOctave.Values.Image = null;
			this.btnOctave.Values.ImageStates.ImageCheckedNormal = null;
			this.btnOctave.Values.ImageStates.ImageCheckedPressed = null;
			this.btnOctave.Values.ImageStates.ImageCheckedTracking = null;
			this.btnOctave.Values.Text = "F12 Octave";
			// 
			// btnMajorSeventh
			// 
			this.btnMajorSeventh.DirtyPaletteCounter = 9;
			this.btnMajorSeventh.Location = new System.Drawing.Point(8, 326);
			this.btnMajorSeventh.Name = "btnMajorSeventh";
			this.btnMajorSeventh.Size = new System.Drawing.Size(120, 25);
			this.btnMajorSeventh.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMajorSeventh.TabIndex = 39;
			this.btnMajorSeventh.Text = "F11 Major Seventh";
			this.btnMajorSeventh.Values.ExtraText = "";
			this.btnMajorSeventh.Values.Image = null;
			this.btnMajorSeventh.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMajorSeventh.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMajorSeventh.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMajorSeventh.Values.Text = "F11 Major Seventh";
			// 
			// btnMinorSeventh
			// 
			this.btnMinorSeventh.DirtyPaletteCounter = 11;
			this.btnMinorSeventh.Location = new System.Drawing.Point(8, 300);
			this.btnMinorSeventh.Name = "btnMinorSeventh";
			this.btnMinorSeventh.Size = new System.Drawing.Size(120, 25);
			this.btnMinorSeventh.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMinorSeventh.TabIndex = 38;
			this.btnMinorSeventh.Text = "F10 Minor Seventh";
			this.btnMinorSeventh.Values.ExtraText = "";
			this.btnMinorSeventh.Values.Image = null;
			this.btnMinorSeventh.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMinorSeventh.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMinorSeventh.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMinorSeventh.Values.Text = "F10 Minor Seventh";
			// 
			// btnMajorSixth
			// 
			this.btnMajorSixth.DirtyPaletteCounter = 9;
			this.btnMajorSixth.Location = new System.Drawing.Point(8, 274);
			this.btnMajorSixth.Name = "btnMajorSixth";
			this.btnMajorSixth.Size = new System.Drawing.Size(120, 25);
			this.btnMajorSixth.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMajorSixth.TabIndex = 37;
			this.btnMajorSixth.Text = "F9   Major Sixth";
			this.btnMajorSixth.Values.ExtraText = "";
			this.btnMajorSixth.Values.Image = null;
			this.btnMajorSixth.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMajorSixth.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMajorSixth.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMajorSixth.Values.Text = "F9   Major Sixth";
			// 
			// btnMinorSixth
			// 
			this.btnMinorSixth.DirtyPaletteCounter = 9;
			this.btnMinorSixth.Location = new System.Drawing.Point(8, 248);
			this.btnMinorSixth.Name = "btnMinorSixth";
			this.btnMinorSixth.Size = new System.Drawing.Size(120, 25);
			this.btnMinorSixth.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMinorSixth.TabIndex = 36;
			this.btnMinorSixth.Text = "F8   Minor Sixth";
			this.btnMinorSixth.Values.ExtraText = "";
			this.btnMinorSixth.Values.Image = null;
			this.btnMinorSixth.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMinorSixth.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMinorSixth.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMinorSixth.Values.Text = "F8   Minor Sixth";
			// 
			// btnPerfectFifth
			// 
			this.btnPerfectFifth.DirtyPaletteCounter = 9;
			this.btnPerfectFifth.Location = new System.Drawing.Point(8, 222);
			this.btnPerfectFifth.Name = "btnPerfectFifth";
			this.btnPerfectFifth.Size = new System.Drawing.Size(120, 25);
			this.btnPerfectFifth.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnPerfectFifth.TabIndex = 35;
			this.btnPerfectFifth.Text = "F7   Perfect Fifth";
			this.btnPerfectFifth.Values.ExtraText = "";
			this.btnPerfectFifth.Values.Image = null;
			this.btnPerfectFifth.Values.ImageStates.ImageCheckedNormal = null;
			this.btnPerfectFifth.Values.ImageStates.ImageCheckedPressed = null;
			this.btnPerfectFifth.Values.ImageStates.ImageCheckedTracking = null;
			this.btnPerfectFifth.Values.Text = "F7   Perfect Fifth";
			// 
			// btnDiminishedFifth
			// 
			this.btnDiminishedFifth.DirtyPaletteCounter = 9;
			this.btnDiminishedFifth.Location = new System.Drawing.Point(8, 196);
			this.btnDiminishedFifth.Name = "btnDiminishedFifth";
			this.btnDiminishedFifth.Size = new System.Drawing.Size(120, 25);
			this.btnDiminishedFifth.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnDiminishedFifth.TabIndex = 34;
			this.btnDiminishedFifth.Text = "F6   Diminished Fifth";
			this.btnDiminishedFifth.Values.ExtraText = "";
			this.btnDiminishedFifth.Values.Image = null;
			this.btnDiminishedFifth.Values.ImageStates.ImageCheckedNormal = null;
			this.btnDiminishedFifth.Values.ImageStates.ImageCheckedPressed = null;
			this.btnDiminishedFifth.Values.ImageStates.ImageCheckedTracking = null;
			this.btnDiminishedFifth.Values.Text = "F6   Diminished Fifth";
			// 
			// btnPerfectFourth
			// 
			this.btnPerfectFourth.DirtyPaletteCounter = 9;
			this.btnPerfectFourth.Location = new System.Drawing.Point(8, 170);
			this.btnPerfectFourth.Name = "btnPerfectFourth";
			this.btnPerfectFourth.Size = new System.Drawing.Size(120, 25);
			this.btnPerfectFourth.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnPerfectFourth.TabIndex = 33;
			this.btnPerfectFourth.Text = "F5   Perfect Fourth";
			this.btnPerfectFourth.Values.ExtraText = "";
			this.btnPerfectFourth.Values.Image = null;
			this.btnPerfectFourth.Values.ImageStates.ImageCheckedNormal = null;
			this.btnPerfectFourth.Values.ImageStates.ImageCheckedPressed = null;
			this.btnPerfectFourth.Values.ImageStates.ImageCheckedTracking = null;
			this.btnPerfectFourth.Values.Text = "F5   Perfect Fourth";
			// 
			// btnMajorThird
			// 
			this.btnMajorThird.DirtyPaletteCounter = 9;
			this.btnMajorThird.Location = new System.Drawing.Point(8, 144);
			this.btnMajorThird.Name = "btnMajorThird";
			this.btnMajorThird.Size = new System.Drawing.Size(120, 25);
			this.btnMajorThird.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMajorThird.TabIndex = 32;
			this.btnMajorThird.Text = "F4   Major Third";
			this.btnMajorThird.Values.ExtraText = "";
			this.btnMajorThird.Values.Image = null;
			this.btnMajorThird.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMajorThird.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMajorThird.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMajorThird.Values.Text = "F4   Major Third";
			// 
			// btnMinorThird
			// 
			this.btnMinorThird.DirtyPaletteCounter = 9;
			this.btnMinorThird.Location = new System.Drawing.Point(8, 118);
			this.btnMinorThird.Name = "btnMinorThird";
			this.btnMinorThird.Size = new System.Drawing.Size(120, 25);
			this.btnMinorThird.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMinorThird.TabIndex = 31;
			this.btnMinorThird.Text = "F3   Minor Third";
			this.btnMinorThird.Values.ExtraText = "";
			this.btnMinorThird.Values.Image = null;
			this.btnMinorThird.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMinorThird.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMinorThird.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMinorThird.Values.Text = "F3   Minor Third";
			// 
			// btnMajorSecond
			// 
			this.btnMajorSecond.DirtyPaletteCounter = 9;
			this.btnMajorSecond.Location = new System.Drawing.Point(8, 92);
			this.btnMajorSecond.Name = "btnMajorSecond";
			this.btnMajorSecond.Size = new System.Drawing.Size(120, 25);
			this.btnMajorSecond.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMajorSecond.TabIndex = 30;
			this.btnMajorSecond.Text = "F2   Major Second";
			this.btnMajorSecond.Values.ExtraText = "";
			this.btnMajorSecond.Values.Image = null;
			this.btnMajorSecond.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMajorSecond.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMajorSecond.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMajorSecond.Values.Text = "F2   Major Second";
			// 
			// btnMinorSecond
			// 
			this.btnMinorSecond.DirtyPaletteCounter = 9;
			this.btnMinorSecond.Location = new System.Drawing.Point(8, 66);
			this.btnMinorSecond.Name = "btnMinorSecond";
			this.btnMinorSecond.Size = new System.Drawing.Size(120, 25);
			this.btnMinorSecond.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			this.btnMinorSecond.TabIndex = 29;
			this.btnMinorSecond.Text = "F1   Minor Second";
			this.btnMinorSecond.Values.ExtraText = "";
			this.btnMinorSecond.Values.Image = null;
			this.btnMinorSecond.Values.ImageStates.ImageCheckedNormal = null;
			this.btnMinorSecond.Values.ImageStates.ImageCheckedPressed = null;
			this.btnMinorSecond.Values.ImageStates.ImageCheckedTracking = null;
			this.btnMinorSecond.Values.Text = "F1   Minor Second";
			// 
			// btnBelow
			// 
			this.btnBelow.DirtyPaletteCounter = 9;
			this.btnBelow.Location = new System.Drawing.Point(71, 9);
			this.btnBelow.Name = "btnBelow";
			this.btnBelow.Size = new System.Drawing.Size(57, 25);
			this.btnBelow.TabIndex = 28;
			this.btnBelow.Text = "Below";
			this.btnBelow.Values.ExtraText = "";
			this.btnBelow.Values.Image = null;
			this.btnBelow.Values.Text = "Below";
			this.btnBelow.CheckedChanged += new System.EventHandler(this.rbBelow_CheckedChanged);
			// 
			// btnAbove
			// 
			this.btnAbove.Checked = true;
			this.btnAbove.DirtyPaletteCounter = 8;
			this.btnAbove.Location = new System.Drawing.Point(8, 9);
			this.btnAbove.Name = "btnAbove";
			this.btnAbove.Size = new System.Drawing.Size(57, 25);
			this.btnAbove.TabIndex = 27;
			this.btnAbove.Text = "Above";
			this.btnAbove.Values.ExtraText = "";
			this.btnAbove.Values.Image = null;
			this.btnAbove.Values.Text = "Above";
			this.btnAbove.CheckedChanged += new System.EventHandler(this.rbAbove_CheckedChanged);
			// 
			// kryptonCheckSet1
			// 
			this.kryptonCheckSet1.CheckButtons.Add(this.btnAbove);
			this.kryptonCheckSet1.CheckButtons.Add(this.btnBelow);
			this.kryptonCheckSet1.CheckedButton = this.btnAbove;
			// 
			// IntervalView
			// 
			this.Controls.Add(this.kryptonHeaderGroup1);
			this.Name = "IntervalView";
			this.Size = new System.Drawing.Size(138, 429);
			this.Load += new System.EventHandler(this.IntervalView_Load);
			((System.ComponentModel.ISupportInitialize)(this.btnUnison)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnOctave)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSeventh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSeventh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSixth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSixth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPerfectFifth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDiminishedFifth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPerfectFourth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorThird)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorThird)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMajorSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinorSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnBelow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbove)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// The click handlers are attached here instead of in InitializeComponent, so button clicks
		/// raise nothing before the control has loaded. Reset then gives the buttons their first
		/// real enabled state.
		/// </summary>
		private void IntervalView_Load(object sender, System.EventArgs e)
		{
			this.btnUnison.Click +=new System.EventHandler(this.btnUnison_Click);
			this.btnMinorSecond.Click +=new System.EventHandler(this.btnMinorSecond_Click);
			this.btnMajorSecond.Click +=new System.EventHandler(this.btnMajorSecond_Click);
			this.btnMinorThird.Click +=new System.EventHandler(this.btnMinorThird_Click);
			this.btnMajorThird.Click +=new System.EventHandler(this.btnMajorThird_Click);
			this.btnPerfectFourth.Click +=new System.EventHandler(this.btnPerfectFourth_Click);
			this.btnDiminishedFifth.Click +=new System.EventHandler(this.btnDiminishedFifth_Click);
			this.btnPerfectFifth.Click +=new System.EventHandler(this.btnPerfectFifth_Click);
			this.btnMinorSixth.Click +=new System.EventHandler(this.btnMinorSixth_Click);
			this.btnMajorSixth.Click +=new System.EventHandler(this.btnMajorSixth_Click);
			this.btnMinorSeventh.Click +=new System.EventHandler(this.btnMinorSeventh_Click);
			this.btnMajorSeventh.Click +=new System.EventHandler(this.btnMajorSeventh_Click);
			this.btnOctave.Click +=new System.EventHandler(this.btnOctave_Click);

			this.Reset();
		}

		#region Button Events

		/// <summary>
		/// Each of the thirteen click handlers follows the same pattern and differs only in the
		/// Interval it sends. They are public and ignore sender, so code outside this control can
		/// call them directly to raise the same selection.
		/// </summary>
		public void btnUnison_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.U);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}
		
		public void btnMinorSecond_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m2);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMajorSecond_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M2);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMinorThird_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m3);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMajorThird_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M3);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnPerfectFourth_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.P4);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnDiminishedFifth_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.d5);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnPerfectFifth_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.P5);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMinorSixth_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m6);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMajorSixth_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M6);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMinorSeventh_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m7);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnMajorSeventh_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M7);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}

		public void btnOctave_Click(object sender, System.EventArgs e)
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.O);
			if(this.IntervalSelectedEvent!=null)
			{
				this.IntervalSelectedEvent(this, args);
			}
		}
		
		#endregion
		#region Play Events

		/// <summary>
		/// Same pattern as the click handlers, but it raises IntervalPlayEvent. Nothing in this
		/// control calls these methods, so they act only when a caller invokes them.
		/// </summary>
		public void btnUnison_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.U);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}
		
		public void btnMinorSecond_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m2);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMajorSecond_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M2);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMinorThird_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m3);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMajorThird_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M3);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnPerfectFourth_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.P4);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnDiminishedFifth_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.d5);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnPerfectFifth_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.P5);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMinorSixth_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m6);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMajorSixth_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M6);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMinorSeventh_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.m7);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnMajorSeventh_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.M7);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}

		public void btnOctave_Play()
		{
			IntervalEventArgs args = new IntervalEventArgs(Interval.O);
			if(this.IntervalPlayEvent!=null)
			{
				this.IntervalPlayEvent(this, args);
			}
		}
		
		#endregion

		/// <summary>
		/// Rebuilds the enabled state from scratch and then repaints.
		/// </summary>
		public void Reset()
		{
			this.SwitchButtons(false);

			// In the designer, Config and DB are not touched; fixed defaults are used instead:
			// Above, a 12-semitone limit and no scale.
			if(this.DesignMode)
			{
				this.IntervalDirection = Direction.Above;
				this.Semitones = 12;
				this.RestrictToScale = null;
			}
			else
			{
				// Goes through the property setter, so the toggle buttons are rechecked and
				// enabled to match the configured direction.
				this.IntervalDirection = Config.GetDirection();
				// Config's value is turned into text and parsed back. int.Parse throws a
				// FormatException if that text is not a whole number.
				this.Semitones = int.Parse(Config.GetSemitones().ToString());

				string scaleName = Config.GetScale();
				// An empty scale name means no scale restriction, and the secondary heading goes
				// back to its default prompt.
				if(scaleName.Length < 1)
				{
					this.restrictToScale = null;
					this.kryptonHeaderGroup1.ValuesSecondary.Heading = "Select an interval";
				}
				else
				{
					// Looks up the named scale formula and builds a Scale on the configured root
					// note. The header then shows the formula's long name, and the header group is
					// repainted at once.
					Formula formula = DB.GetFormula(FormulaType.Scale, scaleName);
					Scale scale = new Scale(Config.GetRootNote(), formula);
					restrictToScale = scale;
					this.kryptonHeaderGroup1.ValuesSecondary.Heading = restrictToScale.Formula.LongName;
					this.kryptonHeaderGroup1.Refresh();
				}
			}

			// Order matters. SetScale sets every flag, SetSemitones can only clear flags, and
			// Redraw then pushes the chosen half onto the buttons.
			SetScale();
			SetSemitones();
			Redraw();
			this.Refresh();
		}

		/// <summary>
		/// Redraw depends on btnBelow.Checked, so a change on either toggle can swap which half of
		/// IntervalStates is shown.
		/// </summary>
		private void rbAbove_CheckedChanged(object sender, System.EventArgs e)
		{
			Redraw();
		}

		private void rbBelow_CheckedChanged(object sender, System.EventArgs e)
		{
			Redraw();
		}

		/// <summary>
		/// Reloads the configuration and flags on every Enabled change, whether the control is
		/// being enabled or disabled, and then lets the base class carry on.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			this.Reset();
			base.OnEnabledChanged (e);
		}
	}
}
