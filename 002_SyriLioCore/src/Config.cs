namespace SyriLio.Data {
	using System;
	using SyriLio.Core;

	public enum FormulaType {
		Chord,
		Scale
	}

	/// <summary>
	/// The practice settings, each read from its config row.
	/// </summary>
	public class Config {
		/// <summary>
		/// A note such as "C4".
		/// </summary>
		public static Note GetRootNote() {
			return Note.Parse(DB.GetConfig("ROOTNOTE"));
		}

		/// <summary>
		/// How long each note of a melodic play sounds, in ms.
		/// </summary>
		public static int GetNoteLength() {
			return int.Parse(DB.GetConfig("NOTELENGTH"));
		}

		/// <summary>
		/// How long a harmonic play sounds, in ms.
		/// </summary>
		public static int GetChordLength() {
			return int.Parse(DB.GetConfig("CHORDLENGTH"));
		}

		public static Direction GetDirection() {
			return (Direction)Enum.Parse(typeof(Direction), DB.GetConfig("DIRECTION"));
		}

		/// <summary>
		/// The widest interval offered, in semitones.
		/// </summary>
		public static int GetSemitones() {
			return int.Parse(DB.GetConfig("SEMITONES"));
		}

		/// <summary>
		/// The short name of the scale the intervals are restricted to; empty for none.
		/// </summary>
		public static string GetScale() {
			return DB.GetConfig("SCALE");
		}
	}
}
