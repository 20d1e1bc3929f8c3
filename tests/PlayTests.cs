/*
 * Checks the MIDI messages a play sends by capturing what the output device writes to the console.
 * Played swaps Console.Out for a StringWriter around the call and restores it in finally, so a
 * failing play cannot leave later tests writing into the capture.
 */
using System;
using System.IO;
using SyriLio.Core;
using SyriLio.Data;
using Xunit;

namespace SyriLio.Tests
{
	public class PlayTests
	{
		private static string[] Played(Action play)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				play();
			}
			finally
			{
				Console.SetOut(console);
			}
			// Splitting on newlines and dropping empty entries leaves one string per message,
			// without the empty string after the final newline.
			return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void MelodicPlayReleasesEachNoteBeforeTheNext()
		{
			NoteCollection nc = new NoteCollection();
			nc.PlayStyle = Style.Melodic;
			nc.Add(Note.Parse("C4"));
			nc.Add(Note.Parse("E4"));
			Assert.Equal(new[] {
				"MIDI NoteOn device 0 channel 0 note 60 velocity 127",
				"MIDI NoteOff device 0 channel 0 note 60 velocity 0",
				"MIDI NoteOn device 0 channel 0 note 64 velocity 127",
				"MIDI NoteOff device 0 channel 0 note 64 velocity 0" }, Played(nc.Play));
		}

		[Fact]
		public void HarmonicPlaySoundsTheChordTogetherOnOneChannelEach()
		{
			Chord chord = new Chord(Note.Parse("C4"), DB.GetFormula(FormulaType.Chord, "Maj"));
			Assert.Equal(new[] {
				"MIDI NoteOn device 0 channel 0 note 60 velocity 127",
				"MIDI NoteOn device 0 channel 1 note 64 velocity 127",
				"MIDI NoteOn device 0 channel 2 note 67 velocity 127",
				"MIDI NoteOff device 0 channel 0 note 60 velocity 0",
				"MIDI NoteOff device 0 channel 1 note 64 velocity 0",
				"MIDI NoteOff device 0 channel 2 note 67 velocity 0" }, Played(chord.Play));
		}
	}
}
