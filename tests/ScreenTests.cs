/*
 * Drives the screens in a shown window: it plays and answers rounds, then checks the enabled
 * answers per level, the interval limits set by config, the staff's note rows, the score chart and
 * the tab strip. Count reads the database file directly, so row counts can be compared before and
 * after a round. Tests that change config rows put them back, and one deletes the file so the next
 * open reseeds it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Manco.Chart;
using Mono.Data.Sqlite;
using SyriLio.Controls;
using SyriLio.Core;
using Xunit;

namespace SyriLio.Tests
{
	/// <summary>
	/// The screens, shown in a window as the program shows them (under Xvfb where there is no display).
	/// </summary>
	public class ScreenTests
	{
		/// <summary>
		/// This is the same path DB opens, so Count sees the rows the screens write.
		/// </summary>
		private static readonly string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyriLio.db");

		private static Form Show(params Control[] controls)
		{
			Form form = new Form();
			form.Controls.AddRange(controls);
			form.Show();
			// DoEvents lets the shown form handle its pending messages before the test touches its
			// controls.
			Application.DoEvents();
			return form;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants and takes the first match; an unknown name throws
			// IndexOutOfRangeException.
			return (T)parent.Controls.Find(name, true)[0];
		}

		private static long Count(string sql)
		{
			using (SqliteConnection con = new SqliteConnection("Data Source=" + dbFile))
			{
				con.Open();
				return (long)new SqliteCommand(sql, con).ExecuteScalar();
			}
		}

		/// <summary>
		/// Plays, then tries the enabled answers in order until the view closes on the right one;
		/// checks that every guess was counted and the score stored with all of them.
		/// </summary>
		private static void PlayRound(Control screen, Control view, Func<Button[]> answers, string area)
		{
			// Counting first lets the check pass whatever scores earlier tests left.
			long scores = Count("SELECT COUNT(*) FROM Score WHERE Area = '" + area + "'");
			using (Show(screen))
			{
				Find<Button>(screen, "btnPlay").PerformClick();
				Button[] buttons = answers();
				int attempts = 0;
				// Loops until the view disables itself on the right answer, skipping disabled
				// buttons; if the right one is the third enabled button, attempts ends at 3. If no
				// enabled button is right, i runs past the array and throws.
				for (int i = 0; view.Enabled; i++)
				{
					if (buttons[i].Enabled)
					{
						buttons[i].PerformClick();
						attempts++;
					}
				}
				Assert.Equal("Attempts:" + attempts, Find<Label>(screen, "lblAttempts").Text);
				Assert.Equal(scores + 1, Count("SELECT COUNT(*) FROM Score WHERE Area = '" + area + "'"));
				// MAX(ID) picks the score just stored, since it was inserted last.
				Assert.Equal(attempts, Count("SELECT COUNT(*) FROM Attempt WHERE ScoreID = (SELECT MAX(ID) FROM Score)"));
			}
		}

		private static Button[] Buttons(Control view)
		{
			return view.Controls.OfType<Button>().ToArray();
		}

		[Fact]
		public void ChordRound()
		{
			frmChord screen = new frmChord();
			ChordView view = Find<ChordView>(screen, "chordView1");
			PlayRound(screen, view, () => Buttons(view), "Chord");
		}

		[Fact]
		public void IntervalRound()
		{
			frmInterval screen = new frmInterval();
			IntervalView v = Find<IntervalView>(screen, "intervalView1");
			PlayRound(screen, v, () => new Button[] { v.btnUnison, v.btnMinorSecond, v.btnMajorSecond, v.btnMinorThird,
				v.btnMajorThird, v.btnPerfectFourth, v.btnDiminishedFifth, v.btnPerfectFifth, v.btnMinorSixth,
				v.btnMajorSixth, v.btnMinorSeventh, v.btnMajorSeventh, v.btnOctave }, "Interval");
		}

		[Fact]
		public void ScaleRound()
		{
			frmScale screen = new frmScale();
			ScaleView view = Find<ScaleView>(screen, "scaleView1");
			PlayRound(screen, view, () => Buttons(view), "Scale");
		}

		/// <summary>
		/// With only the last answer enabled, Play must pick it however often it redraws; the round
		/// runs on its own thread so that a Play that never ends fails instead of hanging.
		/// </summary>
		private static void PlayWithOnlyTheLastEnabled(Func<Control> screen, string viewName)
		{
			bool answered = false;
			Thread round = new Thread(() =>
			{
				Control s = screen();
				using (Show(s))
				{
					Control view = Find<Control>(s, viewName);
					Button[] buttons = Buttons(view);
					foreach (Button b in buttons)
						b.Enabled = b == buttons[buttons.Length - 1];
					Find<Button>(s, "btnPlay").PerformClick();
					buttons[buttons.Length - 1].PerformClick();
					answered = !view.Enabled;
				}
			});
			// A background thread cannot keep the test process alive if Play hangs; Join waits up
			// to 20 seconds.
			round.IsBackground = true;
			round.Start();
			Assert.True(round.Join(20000), "Play did not end");
			Assert.True(answered);
		}

		[Fact]
		public void PlayPicksTheLastChordOrScaleWhenOnlyItIsEnabled()
		{
			PlayWithOnlyTheLastEnabled(() => new frmChord(), "chordView1");
			PlayWithOnlyTheLastEnabled(() => new frmScale(), "scaleView1");
		}

		private static int[] EnabledByLevel(Control view)
		{
			// The level combo box is taken to be the view's first control.
			ComboBox level = (ComboBox)view.Controls[0];
			return Enumerable.Range(0, 3).Select(i =>
			{
				level.SelectedIndex = i;
				return Buttons(view).Count(b => b.Enabled);
			}).ToArray();
		}

		[Fact]
		public void LevelsLimitTheChordsAndScalesOffered()
		{
			ChordView chords = new ChordView();
			ScaleView scales = new ScaleView();
			using (Show(chords, scales))
			{
				Assert.Equal(new[] { 2, 5, 11 }, EnabledByLevel(chords));
				Assert.Equal(new[] { 2, 4, 12 }, EnabledByLevel(scales));
				// The last selection, index 2, is what both config rows hold afterwards.
				Assert.Equal("2", DB.GetConfig("CHORDLEVEL"));
				Assert.Equal("2", DB.GetConfig("SCALELEVEL"));
			}
		}

		[Fact]
		public void IntervalsAreLimitedBySemitonesAndScale()
		{
			DB.SetConfig("SEMITONES", "7");
			DB.SetConfig("SCALE", "MajPent");
			try
			{
				IntervalView view = new IntervalView();
				view.Reset();
				// Intervals must lie within 7 semitones and in the scale. That leaves 0, 2, 4 and
				// 7, so the fifth (7) is enabled and the major sixth (9) is not.
				Assert.Equal(new[] { 0, 2, 4, 7 }, Enumerable.Range(0, 13).Where(i => view.IntervalStates[i]).ToArray());
				Assert.True(view.btnPerfectFifth.Enabled);
				Assert.False(view.btnMajorSixth.Enabled);
			}
			finally
			{
				// The seed values come back even when an assert fails.
				DB.SetConfig("SEMITONES", "12");
				DB.SetConfig("SCALE", "");
			}
		}

		/// <summary>
		/// The top row of the ellipse the staff draws for the note, in a taller bitmap so that notes
		/// above the staff image stay in view.
		/// </summary>
		private static int StaffRow(string note)
		{
			StaffView staff = new StaffView();
			staff.DataSource.Add(Note.Parse(note));
			using (Bitmap bitmap = new Bitmap(100, 130))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				// Shifting down 50 pixels draws staff row 0 at bitmap row 50, so notes above the
				// staff stay in the bitmap; the scan subtracts 50 to convert back.
				g.TranslateTransform(0, 50);
				typeof(StaffView).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(staff, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 100, 80)) });
				// Scans rows from the top across columns 45 to 55 for the first dark pixel. If no
				// pixel is dark there, y runs past the bitmap and GetPixel throws.
				for (int y = 0; ; y++)
					for (int x = 45; x <= 55; x++)
						if (bitmap.GetPixel(x, y).R < 128)
							return y - 50;
			}
		}

		[Fact]
		public void StaffGivesEachNoteItsOwnStep()
		{
			// Each step on the staff moves 5 pixels up (C3 at 45, D3 at 40, C4 at 10), and F#3
			// shares F3's row because a sharp sits on its natural's step.
			Assert.Equal(new[] { 45, 40, 35, 30, 30, 25, 10, 5, 0, -5 },
				new[] { "C3", "D3", "E3", "F3", "F#3", "G3", "C4", "D4", "E4", "F4" }.Select(StaffRow).ToArray());
		}

		[Fact]
		public void ScoreTabChartsMistakesOnceThereAreSome()
		{
			// With the file gone, the next open runs the seed script, so the first Show finds no
			// scores.
			File.Delete(dbFile);
			frmScore screen = new frmScore();
			using (Show(screen))
			{
				Button show = Find<Button>(screen, "btnShow");
				Label error = Find<Label>(screen, "lblError");
				ChartControl chart = Find<ChartControl>(screen, "chartControl1");
				show.PerformClick();
				Assert.StartsWith("No data yet", error.Text);
				Assert.True(error.Visible);
				Assert.False(chart.Visible);

				Score score = new Score("EarTraining", "Interval", "P5");
				score.Attempts.Add(new Attempt("P4"));
				score.Attempts.Add(new Attempt("P5"));
				DB.SetScore(score);
				show.PerformClick();
				Assert.False(error.Visible);
				Assert.True(chart.Visible);
				Manco.Chart.Layouts.Layout layout = (Manco.Chart.Layouts.Layout)chart.ComponentLayout.LayoutList[0];
				// One wrong attempt (P4) on one Interval score gives a single cell of 1.
				Assert.Equal(new double[,] { { 1 } }, layout.Data);
				Assert.Equal("Interval played", ((Manco.Chart.Layouts.Axis)layout.Categories.Axises[0]).Title.Text);

				// Index 1 is the Chord area in the seed's order.
				Find<ComboBox>(screen, "cmbArea").SelectedIndex = 1;
				Assert.Equal("Mistakes by Chord", Find<ComboBox>(screen, "cmbQuery").Text);
			}
		}

		[Fact]
		public void TabStripShowsOneScreenAtATime()
		{
			TabControlView view = new TabControlView();
			using (Show(view))
			{
				Control.ControlCollection screens = Find<Panel>(view, "panel1").Controls;
				Assert.IsType<frmChord>(screens[0]);
				Assert.Equal(new[] { true, false, false, false }, screens.Cast<Control>().Select(c => c.Visible).ToArray());
				// PictureBox has no PerformClick, so its protected OnClick is invoked through
				// reflection.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Find<PictureBox>(view, "pbScore"), new object[] { EventArgs.Empty });
				Assert.Equal(new[] { false, false, false, true }, screens.Cast<Control>().Select(c => c.Visible).ToArray());
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Find<PictureBox>(view, "pbLogo"), new object[] { EventArgs.Empty });
			}
		}
	}
}
