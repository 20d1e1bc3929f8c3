/*
 * Checks the music core: parsing, printing, distance and transposition of notes, chords and scales
 * built from seeded formulas, and file encryption. The assembly attribute turns off parallel test
 * runs. The test classes share one database file beside the executable and one redirected console.
 */
using System;
using System.IO;
using SyriLio.Core;
using SyriLio.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyriLio.Tests
{
	public class CoreTests
	{
		[Fact]
		public void NotesParsePrintAndMeasure()
		{
			Note n = Note.Parse("C#4");
			Assert.Equal(Pitch.C, n.Pitch);
			Assert.Equal(Alter.Sharp, n.Alter);
			Assert.Equal(4, n.Octave);
			Assert.Equal("Bb3", Note.Parse("Bb3").ToString());
			// C4 maps to 60, the number PlayTests expects on its MIDI lines for the same note.
			Assert.Equal(60, Note.Parse("C4").ToPlanar());
			// The difference is the semitone count between the two notes: C4 to E4 is 4.
			Assert.Equal(4, Note.Parse("C4") - Note.Parse("E4"));
			Assert.Equal(Note.Parse("Ab4"), new Note(Key.AF, 4));
			// The "m" format respells flats: C flat in octave 4 prints as B3, dropping an octave,
			// and F flat 4 prints as E4.
			Assert.Equal("B3", new Note(Key.CF, 4).ToString("m"));
			Assert.Equal("E4", new Note(Key.FF, 4).ToString("m"));
			// Assert.Throws needs the exact type, so parse failures must throw a plain Exception,
			// not a subclass.
			Exception e = Assert.Throws<Exception>(() => Note.Parse("H"));
			Assert.Equal("Input string was not in the right format", e.Message);
		}

		[Fact]
		public void TransposingCarriesAcrossOctaves()
		{
			Assert.Equal("E4", Note.Parse("C4").TransposeUp(Interval.M3).ToString());
			Assert.Equal("C5", Note.Parse("B4").TransposeUp(Interval.m2).ToString());
			// Thirteen semitones from C4 crosses the octave and lands on C#5.
			Assert.Equal("C#5", Note.Parse("C4").TransposeUp(13).ToString());
			// A unison still goes through the respelling, so C flat 4 comes out as B3.
			Assert.Equal("B3", new Note(Key.CF, 4).TransposeUp(Interval.U).ToString());
			Assert.Equal("B3", Note.Parse("C4").TransposeDown(Interval.m2).ToString());
			Assert.Equal("F#3", Note.Parse("C4").TransposeDown(Interval.d5).ToString());
		}

		[Fact]
		public void ChordsAndScalesAreBuiltFromRootAndFormula()
		{
			Chord chord = new Chord(Note.Parse("D4"), DB.GetFormula(FormulaType.Chord, "min"));
			Assert.Equal("D4 F4 A4 ", chord.Notes.ToString());
			Assert.Equal("D Minor", chord.ToString());
			Assert.Equal(Style.Harmonic, chord.Notes.PlayStyle);
			Assert.Equal(chord, new Chord(Note.Parse("D4"), DB.GetFormula(FormulaType.Chord, "min")));
			Assert.NotEqual(chord, new Chord(Note.Parse("D4"), DB.GetFormula(FormulaType.Chord, "Maj")));

			Scale scale = new Scale(Note.Parse("A4"), DB.GetFormula(FormulaType.Scale, "NatMin"));
			Assert.Equal("A4 B4 C5 D5 E5 F5 G5 A5 ", scale.Notes.ToString());
			Assert.Equal(Style.Melodic, scale.Notes.PlayStyle);
			Assert.Equal("C# Major", new Scale(Note.Parse("C#4"), DB.GetFormula(FormulaType.Scale, "Major")).ToString());
			Assert.Equal("Bb Minor", new Chord(Note.Parse("Bb3"), DB.GetFormula(FormulaType.Chord, "min")).ToString());

			// "none" is not a seeded short name, so GetFormula returns an empty Formula, and both
			// constructors must reject it.
			Assert.Throws<InvalidFormulaException>(() => new Chord(Note.Parse("C4"), DB.GetFormula(FormulaType.Chord, "none")));
			Assert.Throws<InvalidFormulaException>(() => new Scale(Note.Parse("C4"), DB.GetFormula(FormulaType.Scale, "none")));
		}

		[Fact]
		public void FilesEncryptAndDecryptOverLongerOldOutput()
		{
			string plain = Path.GetTempFileName(), cipher = Path.GetTempFileName(), clear = Path.GetTempFileName();
			File.WriteAllText(plain, new string('x', 100));
			Crypto.Encrypt(plain, cipher, "secret");
			Crypto.Decrypt(cipher, clear, "secret");
			// The second cipher file is shorter than the first one written to the same path, so
			// decrypting must give only "short", with no bytes left over from the 100-character
			// run.
			File.WriteAllText(plain, "short");
			Crypto.Encrypt(plain, cipher, "secret");
			Crypto.Decrypt(cipher, clear, "secret");
			Assert.Equal("short", File.ReadAllText(clear));
			foreach (string file in new[] { plain, cipher, clear })
				File.Delete(file);
		}
	}
}
