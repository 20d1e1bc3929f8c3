/*
 * Keeps every setting, formula, score and chart query in one SQLite file beside the executable.
 * Each public method opens its own connection through Open and closes it before returning. Command
 * binds arguments by position to @p0, @p1 and so on. Rows copies a result set into an ArrayList of
 * object arrays, so the rows outlive the connection. Formulas are rebuilt from space-separated
 * interval names, and SetScore writes a score and its attempts in one transaction.
 */
namespace SyriLio.Core {
	using System;
	using System.Collections;
	using System.IO;
	using Mono.Data.Sqlite;
	using SyriLio.Data;

	/// <summary>
	/// The program's store: the SQLite file SyriLio.db beside the executable, made on first use
	/// from the schema and seed in SyriLio.sql.
	/// </summary>
	public class DB {
		private static readonly string folder = AppDomain.CurrentDomain.BaseDirectory;

		private static SqliteConnection Open() {
			string file = Path.Combine(folder, "SyriLio.db");
			// The check must come before the connection opens, because opening creates an empty
			// file, and after that the seed script would never run.
			bool exists = File.Exists(file);
			SqliteConnection con = new SqliteConnection("Data Source=" + file);
			con.Open();
			if (!exists) {
				new SqliteCommand(File.ReadAllText(Path.Combine(folder, "SyriLio.sql")), con).ExecuteNonQuery();
			}
			return con;
		}

		/// <summary>
		/// Binds the values in order to the parameters @p0, @p1 and so on.
		/// </summary>
		private static SqliteCommand Command(SqliteConnection con, string sql, params object[] values) {
			SqliteCommand cmd = new SqliteCommand(sql, con);
			for (int i = 0; i < values.Length; i++) {
				cmd.Parameters.AddWithValue("@p" + i, values[i]);
			}
			return cmd;
		}

		private static ArrayList Rows(string sql, params object[] values) {
			ArrayList rows = new ArrayList();
			using (SqliteConnection con = Open())
			using (SqliteDataReader reader = Command(con, sql, values).ExecuteReader()) {
				while (reader.Read()) {
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					rows.Add(row);
				}
			}
			return rows;
		}

		public static string GetConfig(string name) {
			using (SqliteConnection con = Open()) {
				// A name with no row makes ExecuteScalar return null, and the cast passes it on as
				// null, which DBTests relies on.
				return (string)Command(con, "SELECT Value FROM Config WHERE Name = @p0", name).ExecuteScalar();
			}
		}

		public static void SetConfig(string name, string value) {
			using (SqliteConnection con = Open()) {
				// The old row is replaced only if the table has a unique key on Name; without one,
				// every call would add another row.
				Command(con, "INSERT OR REPLACE INTO Config (Name, Value) VALUES (@p0, @p1)", name, value).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The formulas of one type ("Chord" or "Scale") in order of difficulty.
		/// </summary>
		public static FormulaCollection GetFormulas(string type) {
			FormulaCollection formulas = new FormulaCollection();
			foreach (object[] row in Rows("SELECT ShortName, LongName, Intervals FROM Formula WHERE Type = @p0 ORDER BY ID", type)) {
				Formula f = new Formula();
				f.ShortName = (string)row[0];
				f.LongName = (string)row[1];
				// Each space-separated word must match an Interval member name exactly; a doubled
				// space yields an empty word, and Enum.Parse throws on it.
				foreach (string interval in ((string)row[2]).Split(' ')) {
					f.Add((Interval)Enum.Parse(typeof(Interval), interval));
				}
				formulas.Add(f);
			}
			return formulas;
		}

		/// <summary>
		/// An unknown name gives an empty Formula, as FormulaCollection does.
		/// </summary>
		public static Formula GetFormula(FormulaType type, string shortName) {
			// Loads every formula of the type and picks one through the collection's ShortName
			// indexer.
			return GetFormulas(type.ToString())[shortName];
		}

		public static void SetScore(Score score) {
			using (SqliteConnection con = Open())
			using (SqliteTransaction transaction = con.BeginTransaction()) {
				Command(con, "INSERT INTO Score (Type, Area, CorrectAnswer) VALUES (@p0, @p1, @p2)",
					score.Type, score.Area, score.CorrectAnswer).ExecuteNonQuery();
				// last_insert_rowid is kept per connection, so it must run on the connection that
				// did the insert; it gives the new Score ID that the attempts point to.
				long id = (long)Command(con, "SELECT last_insert_rowid()").ExecuteScalar();
				foreach (Attempt a in score.Attempts) {
					Command(con, "INSERT INTO Attempt (ScoreID, Answer, EnteredOn) VALUES (@p0, @p1, @p2)",
						id, a.Answer, a.EnteredOn).ExecuteNonQuery();
				}
				// If any insert throws first, disposing the uncommitted transaction rolls it back,
				// so neither the score nor its attempts are stored.
				transaction.Commit();
			}
		}

		public static ArrayList GetAreaDDL() {
			ArrayList areas = new ArrayList();
			// Grouping lists each area once, and ordering by its smallest ID keeps the order of
			// first appearance; the seed gives Interval, Chord, Scale.
			foreach (object[] row in Rows("SELECT Area FROM Query GROUP BY Area ORDER BY MIN(ID)")) {
				areas.Add(row[0]);
			}
			return areas;
		}

		public static ArrayList GetQueryDDL(string area) {
			ArrayList queries = new ArrayList();
			foreach (object[] row in Rows("SELECT ID, Name FROM Query WHERE Area = @p0 ORDER BY ID", area)) {
				queries.Add(new ValueDisplayItem(row[0].ToString(), (string)row[1]));
			}
			return queries;
		}

		public static Query GetQuery(int id) {
			// An unknown id leaves the list empty, and indexing [0] throws
			// ArgumentOutOfRangeException.
			object[] row = (object[])Rows("SELECT Name, Sql, XAxis, YAxis FROM Query WHERE ID = @p0", id)[0];
			Query q = new Query();
			q.Name = (string)row[0];
			q.Sql = (string)row[1];
			Axis x = new Axis();
			x.Name = "X";
			x.Value = (string)row[2];
			q.XAxis.Add(x);
			Axis y = new Axis();
			y.Name = "Y";
			y.Value = (string)row[3];
			q.YAxis.Add(y);
			return q;
		}

		/// <summary>
		/// Runs the query's Sql and returns its cells as numbers, [rows, columns].
		/// </summary>
		public static double[,] GetQueryResult(Query q) {
			ArrayList rows = Rows(q.Sql);
			int columns = rows.Count == 0 ? 0 : ((object[])rows[0]).Length;
			double[,] result = new double[rows.Count, columns];
			for (int i = 0; i < rows.Count; i++) {
				for (int j = 0; j < columns; j++) {
					result[i, j] = Convert.ToDouble(((object[])rows[i])[j]);
				}
			}
			return result;
		}
	}
}
