using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
		private static readonly string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyriLio.db");

		private static Form Show(params Control[] controls)
		{
			Form form = new Form();
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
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
			long scores = Count("SELECT COUNT(*) FROM Score WHERE Area = '" + area + "'");
			using (Show(screen))
			{
				Find<Button>(screen, "btnPlay").PerformClick();
				Button[] buttons = answers();
				int attempts = 0;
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

		private static int[] EnabledByLevel(Control view)
		{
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
				Assert.Equal(new[] { 0, 2, 4, 7 }, Enumerable.Range(0, 13).Where(i => view.IntervalStates[i]).ToArray());
				Assert.True(view.btnPerfectFifth.Enabled);
				Assert.False(view.btnMajorSixth.Enabled);
			}
			finally
			{
				DB.SetConfig("SEMITONES", "12");
				DB.SetConfig("SCALE", "");
			}
		}

		[Fact]
		public void ScoreTabChartsMistakesOnceThereAreSome()
		{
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
				Assert.Equal(new double[,] { { 1 } }, layout.Data);
				Assert.Equal("Interval played", ((Manco.Chart.Layouts.Axis)layout.Categories.Axises[0]).Title.Text);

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
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Find<PictureBox>(view, "pbScore"), new object[] { EventArgs.Empty });
				Assert.Equal(new[] { false, false, false, true }, screens.Cast<Control>().Select(c => c.Visible).ToArray());
			}
		}
	}
}
