/*
 * Exercises DB and Config against the seeded database file. It covers a config round trip and the
 * seed values, formula order and intervals, and the path from stored scores to a chart query's
 * numbers.
 */
using System;
using System.Collections;
using SyriLio.Core;
using SyriLio.Data;
using Xunit;

namespace SyriLio.Tests
{
	public class DBTests
	{
		[Fact]
		public void ConfigRoundTripAndSeed()
		{
			DB.SetConfig("SEMITONES", "7");
			Assert.Equal(7, Config.GetSemitones());
			// SEMITONES goes back to its seed value of 12 for later tests; the asserts after it
			// assume the seed root C4, direction Above and an empty scale.
			DB.SetConfig("SEMITONES", "12");
			Assert.Equal("C4", Config.GetRootNote().ToString());
			Assert.Equal(Direction.Above, Config.GetDirection());
			Assert.Equal("", Config.GetScale());
			Assert.True(Config.GetNoteLength() > 0 && Config.GetChordLength() > 0);
			Assert.Null(DB.GetConfig("NO SUCH ROW"));
		}

		[Fact]
		public void FormulasKeepTheirOrderAndIntervals()
		{
			FormulaCollection chords = DB.GetFormulas("Chord");
			Assert.Equal("Major", chords[0].LongName);
			Assert.Equal("Minor", chords[1].LongName);
			Formula major = DB.GetFormula(FormulaType.Scale, "Major");
			Assert.Equal(new[] { Interval.U, Interval.M2, Interval.M3, Interval.P4, Interval.P5, Interval.M6, Interval.M7, Interval.O },
				new ArrayList(major).ToArray(typeof(Interval)));
			// "Major" exists as a scale but not as a chord, so the chord lookup gives an empty
			// Formula whose ShortName is null.
			Assert.Null(DB.GetFormula(FormulaType.Chord, "Major").ShortName);
		}

		[Fact]
		public void StoredScoresFeedTheMistakeQueries()
		{
			Assert.Equal(new[] { "Interval", "Chord", "Scale" }, DB.GetAreaDDL().ToArray(typeof(string)));
			ValueDisplayItem item = (ValueDisplayItem)DB.GetQueryDDL("Chord")[0];
			Assert.Equal("Mistakes by Chord", item.Display);

			Query q = DB.GetQuery(int.Parse(item.Value));
			Assert.Equal("Mistakes by Chord", q.Name);
			Assert.Equal("Chord played", q.XAxis[0].Value);
			Assert.Equal("Wrong attempts", q.YAxis[0].Value);

			// The query counts wrong attempts: the chord score adds 2 (Maj and min, not the
			// correct dim), and the Interval score adds nothing. Comparing against the earlier
			// total keeps the test valid when earlier runs left scores.
			double before = Sum(DB.GetQueryResult(q));
			Score score = new Score("EarTraining", "Chord", "dim");
			score.Attempts.Add(new Attempt("Maj"));
			score.Attempts.Add(new Attempt("min"));
			score.Attempts.Add(new Attempt("dim"));
			DB.SetScore(score);
			DB.SetScore(new Score("EarTraining", "Interval", "M3"));
			double[,] result = DB.GetQueryResult(q);
			Assert.Equal(1, result.GetLength(1));
			Assert.Equal(before + 2, Sum(result));
		}

		private static double Sum(double[,] cells)
		{
			double sum = 0;
			foreach (double d in cells)
				sum += d;
			return sum;
		}
	}
}
