// Stand-in for Sanford.Multimedia.Midi, the MIDI output device. There is no device here:
// every message sent is written as one line to standard output, so a run shows what would sound.
using System;

namespace Sanford.Multimedia.Midi
{
	public enum ChannelCommand
	{
		NoteOff = 0x80,
		NoteOn = 0x90
	}

	public class ChannelMessage
	{
		public readonly ChannelCommand Command;
		public readonly int MidiChannel;
		public readonly int Data1;
		public readonly int Data2;

		public ChannelMessage(ChannelCommand command, int midiChannel, int data1, int data2)
		{
			Command = command;
			MidiChannel = midiChannel;
			Data1 = data1;
			Data2 = data2;
		}
	}

	public class OutputDevice : IDisposable
	{
		private readonly int deviceID;

		public OutputDevice(int deviceID)
		{
			this.deviceID = deviceID;
		}

		public void Send(ChannelMessage message)
		{
			Console.WriteLine("MIDI {0} device {1} channel {2} note {3} velocity {4}",
				message.Command, deviceID, message.MidiChannel, message.Data1, message.Data2);
		}

		public void Dispose()
		{
		}
	}
}
