/*
 * Builds an 800 by 600 view with a column of image tabs on the left, a logo and a feed banner on
 * top, and a content panel that hosts four forms. Load reads the tab images from disk, adds the
 * forms to panel1, selects the chord tab and then tries the feed. Each tab click resets the other
 * tabs to their normal image, shows one form by its index in panel1.Controls and records the tab
 * name in ctlSelected. The MouseLeave handlers read ctlSelected to keep the selected tab
 * highlighted. Buy and upgrade clicks call the Engine singleton instead of showing a form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SyriLio.Core;
using System.IO;

namespace SyriLio.Controls
{
	public class TabControlView : System.Windows.Forms.UserControl
	{
		public delegate void LogoClickedEventHandler(object sender, System.EventArgs e);
		/// <summary>
		/// Backing delegate for LogoClickEvent, invoked by pbLogo_Click.
		/// </summary>
		private LogoClickedEventHandler d = null;
		public event LogoClickedEventHandler LogoClickEvent
		{ 
			add
			{
				// Adding and removing under a lock on this control keeps two concurrent subscribe
				// calls from losing a delegate.
				lock(this)
				{
					d += value;
				}
			}
			remove
			{
				lock(this)
				{
					d -= value;
				}
			}
		}

		System.Windows.Forms.PictureBox pbChord;
		System.Windows.Forms.PictureBox pbInterval;
		System.Windows.Forms.PictureBox pbScale;
		private System.Drawing.Image imgChordSelected;
		private System.Drawing.Image imgChord;
		private System.Drawing.Image imgIntervalSelected;
		private System.Drawing.Image imgInterval;
		private System.Drawing.Image imgScaleSelected;
		private System.Drawing.Image imgScale;
		private System.Drawing.Image imgScoreSelected;
		private System.Drawing.Image imgScore;
		private System.Drawing.Image imgBuySelected;
		private System.Drawing.Image imgBuy;
		private System.Drawing.Image imgUpgrade;
		private System.Drawing.Image imgUpgradeSelected;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Holds "Chord", "Interval", "Scale", "Score", "Buy" or "Upgrade", and is null until Load
		/// selects Chord; the MouseLeave handlers compare against it.
		/// </summary>
		private string ctlSelected;
		System.Windows.Forms.PictureBox pbLogo;
		System.Windows.Forms.PictureBox pbScore;
		System.Windows.Forms.PictureBox pbBuy;
		private System.Windows.Forms.Panel panel2;
		private Skybound.VisualStyles.VisualStyleProvider visualStyleProvider1;
		private System.Windows.Forms.LinkLabel lnklblRss;
		System.Windows.Forms.PictureBox pbUpgrade;
		private bool upgrade = false;
		/// <summary>
		/// pbBuy and pbUpgrade share location (0, 448), so this setter swaps which one is visible:
		/// true shows only Upgrade, false only Buy.
		/// </summary>
		public bool Upgrade
		{
			get
			{
				return upgrade;
			}
			set
			{
				upgrade = value;
				pbBuy.Visible = !upgrade;
				pbUpgrade.Visible = upgrade;
			}
		}

		private System.ComponentModel.Container components = null;

		public TabControlView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TabControlView));
			this.pbChord = new System.Windows.Forms.PictureBox();
			this.pbInterval = new System.Windows.Forms.PictureBox();
			this.pbScale = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pbLogo = new System.Windows.Forms.PictureBox();
			this.pbScore = new System.Windows.Forms.PictureBox();
			this.pbBuy = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lnklblRss = new System.Windows.Forms.LinkLabel();
			this.visualStyleProvider1 = new Skybound.VisualStyles.VisualStyleProvider();
			this.pbUpgrade = new System.Windows.Forms.PictureBox();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pbChord
			// 
			this.pbChord.BackColor = System.Drawing.Color.Transparent;
			this.pbChord.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbChord.BackgroundImage")));
			this.pbChord.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbChord.Location = new System.Drawing.Point(0, 96);
			this.pbChord.Name = "pbChord";
			this.pbChord.Size = new System.Drawing.Size(125, 85);
			this.pbChord.TabIndex = 0;
			this.pbChord.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbChord, true);
			this.pbChord.Click += new System.EventHandler(this.pbChord_Click);
			this.pbChord.MouseEnter += new System.EventHandler(this.pbChord_MouseEnter);
			this.pbChord.MouseLeave += new System.EventHandler(this.pbChord_MouseLeave);
			// 
			// pbInterval
			// 
			this.pbInterval.BackColor = System.Drawing.Color.Transparent;
			this.pbInterval.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbInterval.BackgroundImage")));
			this.pbInterval.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbInterval.Location = new System.Drawing.Point(0, 184);
			this.pbInterval.Name = "pbInterval";
			this.pbInterval.Size = new System.Drawing.Size(125, 88);
			this.pbInterval.TabIndex = 1;
			this.pbInterval.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbInterval, true);
			this.pbInterval.Click += new System.EventHandler(this.pbInterval_Click);
			this.pbInterval.MouseEnter += new System.EventHandler(this.pbInterval_MouseEnter);
			this.pbInterval.MouseLeave += new System.EventHandler(this.pbInterval_MouseLeave);
			// 
			// pbScale
			// 
			this.pbScale.BackColor = System.Drawing.Color.Transparent;
			this.pbScale.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbScale.BackgroundImage")));
			this.pbScale.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbScale.Location = new System.Drawing.Point(0, 272);
			this.pbScale.Name = "pbScale";
			this.pbScale.Size = new System.Drawing.Size(125, 85);
			this.pbScale.TabIndex = 2;
			this.pbScale.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbScale, true);
			this.pbScale.Click += new System.EventHandler(this.pbScale_Click);
			this.pbScale.MouseEnter += new System.EventHandler(this.pbScale_MouseEnter);
			this.pbScale.MouseLeave += new System.EventHandler(this.pbScale_MouseLeave);
			// 
			// panel1
			// 
			this.panel1.ForeColor = System.Drawing.Color.Black;
			this.panel1.Location = new System.Drawing.Point(128, 96);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(672, 504);
			this.panel1.TabIndex = 3;
			this.visualStyleProvider1.SetVisualStyleSupport(this.panel1, true);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// pbLogo
			// 
			this.pbLogo.BackColor = System.Drawing.Color.Transparent;
			this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
			this.pbLogo.Location = new System.Drawing.Point(0, 0);
			this.pbLogo.Name = "pbLogo";
			this.pbLogo.Size = new System.Drawing.Size(336, 96);
			this.pbLogo.TabIndex = 4;
			this.pbLogo.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbLogo, true);
			this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
			// 
			// pbScore
			// 
			this.pbScore.BackColor = System.Drawing.Color.Transparent;
			this.pbScore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbScore.BackgroundImage")));
			this.pbScore.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbScore.Location = new System.Drawing.Point(0, 360);
			this.pbScore.Name = "pbScore";
			this.pbScore.Size = new System.Drawing.Size(125, 85);
			this.pbScore.TabIndex = 6;
			this.pbScore.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbScore, true);
			this.pbScore.Click += new System.EventHandler(this.pbScore_Click);
			this.pbScore.MouseEnter += new System.EventHandler(this.pbScore_MouseEnter);
			this.pbScore.MouseLeave += new System.EventHandler(this.pbScore_MouseLeave);
			// 
			// pbBuy
			// 
			this.pbBuy.BackColor = System.Drawing.Color.Transparent;
			this.pbBuy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbBuy.BackgroundImage")));
			this.pbBuy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbBuy.Location = new System.Drawing.Point(0, 448);
			this.pbBuy.Name = "pbBuy";
			this.pbBuy.Size = new System.Drawing.Size(125, 85);
			this.pbBuy.TabIndex = 7;
			this.pbBuy.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbBuy, true);
			this.pbBuy.Click += new System.EventHandler(this.pbBuy_Click);
			this.pbBuy.MouseEnter += new System.EventHandler(this.pbBuy_MouseEnter);
			this.pbBuy.MouseLeave += new System.EventHandler(this.pbBuy_MouseLeave);
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.lnklblRss);
			this.panel2.Location = new System.Drawing.Point(128, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(672, 96);
			this.panel2.TabIndex = 8;
			this.visualStyleProvider1.SetVisualStyleSupport(this.panel2, true);
			// 
			// lnklblRss
			// 
			this.lnklblRss.BackColor = System.Drawing.Color.Transparent;
			this.lnklblRss.ForeColor = System.Drawing.Color.Transparent;
			this.lnklblRss.Location = new System.Drawing.Point(208, 8);
			this.lnklblRss.Name = "lnklblRss";
			this.lnklblRss.Size = new System.Drawing.Size(376, 72);
			this.lnklblRss.TabIndex = 0;
			// 
			// pbUpgrade
			// 
			this.pbUpgrade.BackColor = System.Drawing.Color.Transparent;
			this.pbUpgrade.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbUpgrade.BackgroundImage")));
			this.pbUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbUpgrade.Location = new System.Drawing.Point(0, 448);
			this.pbUpgrade.Name = "pbUpgrade";
			this.pbUpgrade.Size = new System.Drawing.Size(125, 85);
			this.pbUpgrade.TabIndex = 9;
			this.pbUpgrade.TabStop = false;
			this.visualStyleProvider1.SetVisualStyleSupport(this.pbUpgrade, true);
			this.pbUpgrade.Click += new System.EventHandler(this.pbUpgrade_Click);
			this.pbUpgrade.MouseEnter += new System.EventHandler(this.pbUpgrade_MouseEnter);
			this.pbUpgrade.MouseLeave += new System.EventHandler(this.pbUpgrade_MouseLeave);
			// 
			// TabControlView
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pbUpgrade);
			this.Controls.Add(this.pbLogo);
			this.Controls.Add(this.pbScore);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pbScale);
			this.Controls.Add(this.pbInterval);
			this.Controls.Add(this.pbChord);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pbBuy);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.Name = "TabControlView";
			this.Size = new System.Drawing.Size(800, 600);
			this.visualStyleProvider1.SetVisualStyleSupport(this, true);
			this.Load += new System.EventHandler(this.TabControlView_Load);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void TabControlView_Load(object sender, System.EventArgs e)
		{
			// Relative paths resolve against the process working directory; a missing file makes
			// Bitmap throw, and the rest of Load is skipped.
			imgChord = new Bitmap("images/chord.gif");
			imgChordSelected = new Bitmap("images/chord2.gif");
			imgInterval = new Bitmap("images/interval.gif");
			imgIntervalSelected = new Bitmap("images/interval2.gif");
			imgScale = new Bitmap("images/scale.gif");
			imgScaleSelected = new Bitmap("images/scale2.gif");
			imgScore = new Bitmap("images/score.gif");
			imgScoreSelected = new Bitmap("images/score2.gif");
			imgBuy = new Bitmap("images/buy.gif");
			imgBuySelected = new Bitmap("images/buy2.gif");
			imgUpgrade = new Bitmap("images/upgrade.gif");
			imgUpgradeSelected = new Bitmap("images/upgrade2.gif");

			// The add order fixes the indices the click handlers use: 0 chord, 1 interval, 2
			// scale, 3 score. Reordering these lines changes which form each tab shows.
			panel1.Controls.Add(new frmChord());
			panel1.Controls.Add(new frmInterval());
			panel1.Controls.Add(new frmScale());
			panel1.Controls.Add(new frmScore());

			// All four start hidden so the pbChord_Click call below leaves exactly one visible.
			panel1.Controls[0].Visible = false;
			panel1.Controls[1].Visible = false;
			panel1.Controls[2].Visible = false;
			panel1.Controls[3].Visible = false;
			// Selecting chord here also sets ctlSelected and the tab images, which the MouseLeave
			// handlers rely on.
			pbChord_Click(this, EventArgs.Empty);

			// The feed is fetched synchronously, so Load does not return until the download
			// finishes or fails.
			this.GetRss();
		}

		/// <summary>
		/// Hover always shows the highlighted image; MouseLeave decides whether to revert it.
		/// </summary>
		private void pbChord_MouseEnter(object sender, System.EventArgs e)
		{
			pbChord.BackgroundImage = imgChordSelected;
		}

		private void pbChord_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Chord")
				pbChord.BackgroundImage = imgChord;
		}

		private void pbInterval_MouseEnter(object sender, System.EventArgs e)
		{
			pbInterval.BackgroundImage = imgIntervalSelected;
		}

		private void pbInterval_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Interval")
				pbInterval.BackgroundImage = imgInterval;
		}

		private void pbScale_MouseEnter(object sender, System.EventArgs e)
		{
			pbScale.BackgroundImage = imgScaleSelected;
		}

		private void pbScale_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Scale")
				pbScale.BackgroundImage = imgScale;
		}

		/// <summary>
		/// Each tab handler follows one pattern: reset the other tab images, show its form by
		/// index, highlight itself, then record ctlSelected.
		/// </summary>
		private void pbInterval_Click(object sender, System.EventArgs e)
		{
			pbChord.BackgroundImage = imgChord;
			pbScale.BackgroundImage = imgScale;
			pbScore.BackgroundImage = imgScore;
			pbBuy.BackgroundImage = imgBuy;
			pbUpgrade.BackgroundImage = imgUpgrade;

			//show selected control
			panel1.Controls[1].Visible = true;
			panel1.Controls[0].Visible = false;
			panel1.Controls[2].Visible = false;
			panel1.Controls[3].Visible = false;
			pbInterval.BackgroundImage = imgIntervalSelected;
			ctlSelected = "Interval";
		}

		private void pbChord_Click(object sender, System.EventArgs e)
		{
			pbInterval.BackgroundImage = imgInterval;
			pbScale.BackgroundImage = imgScale;
			pbScore.BackgroundImage = imgScore;
			pbBuy.BackgroundImage = imgBuy;
			pbUpgrade.BackgroundImage = imgUpgrade;

			//show selected control
			panel1.Controls[0].Visible = true;
			panel1.Controls[1].Visible = false;
			panel1.Controls[2].Visible = false;
			panel1.Controls[3].Visible = false;
			pbChord.BackgroundImage = imgChordSelected;
			ctlSelected = "Chord";
		}

		private void pbScale_Click(object sender, System.EventArgs e)
		{
			pbChord.BackgroundImage = imgChord;
			pbInterval.BackgroundImage = imgInterval;
			pbScore.BackgroundImage = imgScore;
			pbBuy.BackgroundImage = imgBuy;
			pbUpgrade.BackgroundImage = imgUpgrade;

			//show selected control
			panel1.Controls[2].Visible = true;
			panel1.Controls[0].Visible = false;
			panel1.Controls[1].Visible = false;
			panel1.Controls[3].Visible = false;
			pbScale.BackgroundImage = imgScaleSelected;
			ctlSelected = "Scale";

		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void pbScore_Click(object sender, System.EventArgs e)
		{
			pbInterval.BackgroundImage = imgInterval;
			pbScale.BackgroundImage = imgScale;
			pbChord.BackgroundImage = imgChord;
			pbBuy.BackgroundImage = imgBuy;
			pbUpgrade.BackgroundImage = imgUpgrade;

			//show selected control
			panel1.Controls[3].Visible = true;
			panel1.Controls[0].Visible = false;
			panel1.Controls[1].Visible = false;
			panel1.Controls[2].Visible = false;
			pbScore.BackgroundImage = imgScoreSelected;
			ctlSelected = "Score";
		}

		/// <summary>
		/// Buy leaves panel1 untouched, so the form shown before stays visible while Engine.Buy
		/// runs.
		/// </summary>
		private void pbBuy_Click(object sender, System.EventArgs e)
		{
			pbInterval.BackgroundImage = imgInterval;
			pbScale.BackgroundImage = imgScale;
			pbScore.BackgroundImage = imgScore;
			pbChord.BackgroundImage = imgChord;
			pbBuy.BackgroundImage = imgBuySelected;
			ctlSelected = "Buy";

			//kick start sellerate
			Engine e2 = Engine.GetInstance();
			e2.Buy();
		}

		private void pbScore_MouseEnter(object sender, System.EventArgs e)
		{
			pbScore.BackgroundImage = imgScoreSelected;
		}

		private void pbScore_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Score")
				pbScore.BackgroundImage = imgScore;
		}

		private void pbBuy_MouseEnter(object sender, System.EventArgs e)
		{
			if(upgrade)
				pbBuy.BackgroundImage = imgBuySelected;
			else
				pbBuy.BackgroundImage = imgBuySelected;
		}

		private void pbBuy_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Buy")
				pbBuy.BackgroundImage = imgBuy;
		}

		private void GetRss()
		{
			// These defaults mean no fetch: if a config read or bool.Parse throws, rssAllow stays
			// false and the empty catch swallows the error.
			bool rssAllow = false;
			string rssUrl = "";
			try
			{
				// bool.Parse accepts "True" or "false" in any letter case. A value such as "yes"
				// throws and skips the feed for this load only, because the config is not changed.
				rssAllow = bool.Parse(DB.GetConfig("RSSALLOW"));
				rssUrl = DB.GetConfig("RSSURL");
			}
			catch(Exception)
			{				
			}

			//check if we are set to fetch the rss
			if(rssAllow)
			{
				// A failure in the download, parse or lookup writes "False" to RSSALLOW, which
				// bool.Parse reads back as false, so later loads skip the fetch.
				try
				{
					//create a request
					String rss;
					using (System.Net.WebClient wc = new System.Net.WebClient())
					using (StreamReader sr = new StreamReader(wc.OpenRead(rssUrl)))
						rss = sr.ReadToEnd();

					//create an xml doc and parse it
					System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
					// A null resolver stops LoadXml from fetching external DTDs or entities
					// referenced by the downloaded feed.
					xdoc.XmlResolver = null;
					xdoc.LoadXml(rss);

					// Only the first item of the channel is shown. With no item, items is null,
					// the next line throws and the catch disables the feed.
					System.Xml.XmlNode items = xdoc.SelectSingleNode("rss/channel/item");
					string title = items["title"].InnerText;
					string link = items["link"].InnerText;
					lnklblRss.Text = title;
					// The whole text becomes one link whose LinkData is the item URL;
					// lnklblRss_LinkClicked reads it back.
					lnklblRss.Links.Add(0, title.Length, link);
					lnklblRss.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblRss_LinkClicked);
				}
				catch(Exception)
				{
					//set so it won't try to fetch the rss again
					DB.SetConfig("RSSALLOW", false.ToString());
				}
			}
		}

		private void lnklblRss_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Marks the clicked link visited so it repaints in the visited colour.
			lnklblRss.Links[lnklblRss.Links.IndexOf(e.Link)].Visited = true;	
			Uri linkUri;
			// Only absolute http or https URIs are passed to the shell; a file path or a mailto
			// link, for example, is ignored.
			if(Uri.TryCreate(e.Link.LinkData.ToString(), UriKind.Absolute, out linkUri)
				&& (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
				System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
		}

		private void pbLogo_Click(object sender, System.EventArgs e)
		{
			// d stays null until a LogoClickEvent subscriber is added; without one the click does nothing.
			if (d != null)
				d(this, EventArgs.Empty);
		}

		private void pbUpgrade_MouseEnter(object sender, System.EventArgs e)
		{
			pbUpgrade.BackgroundImage = imgUpgradeSelected;
		}

		private void pbUpgrade_MouseLeave(object sender, System.EventArgs e)
		{
			if(ctlSelected != "Upgrade")
				pbUpgrade.BackgroundImage = imgUpgrade;
		}

		/// <summary>
		/// Follows pbBuy_Click for the upgrade path: panel1 is left as it is and Engine.Upgrade is
		/// called.
		/// </summary>
		private void pbUpgrade_Click(object sender, System.EventArgs e)
		{
			pbInterval.BackgroundImage = imgInterval;
			pbScale.BackgroundImage = imgScale;
			pbScore.BackgroundImage = imgScore;
			pbChord.BackgroundImage = imgChord;
			pbUpgrade.BackgroundImage = imgUpgradeSelected;
			ctlSelected = "Upgrade";
			Engine e2 = Engine.GetInstance();
			e2.Upgrade();
		}
	}
}
