/*
 * Plays a note collection through MIDI output device 0, reads the Caps Lock toggle, and checks or
 * buys a serial number through a COM licensing component. Buy stores the serial under the "SERIAL"
 * config key, and IsValid reads it back from there. Play blocks the calling thread for as long as
 * the notes sound.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Sanford.Multimedia.Midi;
using System.Diagnostics;

using SyriLio.Core;
using SyriLio.Data;

namespace SyriLio.Controls
{
	public class Util
	{
		public void Play(NoteCollection nc)
		{
			using(OutputDevice od = new Sanford.Multimedia.Midi.OutputDevice(0))
			{
				int i = 0;

				int noteLength;
				int chordLength;

				noteLength = Config.GetNoteLength();
				chordLength = Config.GetChordLength();

				// In a melody, i stays 0: each note is switched on, held for noteLength
				// milliseconds, then switched off before the next. In a chord, each note is
				// switched on at once on its own channel, 0, 1, 2 and so on.
				foreach(Note n in nc)
				{
					od.Send(new ChannelMessage(ChannelCommand.NoteOn, i, n.ToPlanar(), 127));
	
					if (nc.Harmonic)
					{
						i++;
						continue;
					}
					Thread.Sleep(noteLength);
					od.Send(new ChannelMessage(ChannelCommand.NoteOff, i, n.ToPlanar(), 0));
				}

				// Resetting i makes each NoteOff reach the channel its NoteOn used. For example, a
				// three-note chord is switched on at channels 0, 1 and 2, sleeps chordLength, then
				// is switched off at channels 0, 1 and 2.
				i=0;
				if (nc.Harmonic)
				{
					Thread.Sleep(chordLength);

					foreach(Note n in nc)
					{
						od.Send(new ChannelMessage(ChannelCommand.NoteOff, i, n.ToPlanar(), 0));
						i++;
					}
				}
			}
		}

		public bool CapsLock()
		{
			// Key code 20 is Caps Lock. Only the low-order (toggle) bit counts as on; the high-order
			// bit means the key is held down.
			short shKeyState = NativeMethods.GetKeyState(20);
			bool bCaps = Convert.ToBoolean(NativeMethods.LOWORD(shKeyState) & 1);

			return bCaps;
		}

		public bool IsValid()
		{
			string pid = "PUBLISHER_KEY_PLACEHOLDER";
			string ESerial = DB.GetConfig("SERIAL");

			Trace.WriteLine("Create ESellerClass");
			ESELLERATECONTROL365Lib.eSellerClass electronicSeller = new ESELLERATECONTROL365Lib.eSellerClass();

			Trace.WriteLine("Validate Serial Number");
			int ret = electronicSeller.ValidateSerialNumber(ESerial, null, null, pid);
			// Only a negative result counts as invalid; zero or above passes.
			if(ret < 0)
				return false;

			return true;
		}

		public bool Buy()
		{
			string vendorId = "VENDOR_ID_PLACEHOLDER";
			string pid = "PRODUCT_ID_PLACEHOLDER";
			string affId = "";
						
			string Url = "http://www.vendor.example";

			string Title = "Welcome";
			string TakeOverUrl = "";
			int Test = 0;

			string Login = "";
			string Password = "";
			string Affiliate = "";
			string Email = "";
			string Custom1 = "";

			ESELLERATECONTROL365Lib.eSellerClass electronicSeller = new ESELLERATECONTROL365Lib.eSellerClass();
			
			int ret = electronicSeller.Purchase(vendorId, pid, affId, Url, Title, TakeOverUrl, Test, Login, Password, Affiliate, Email, Custom1);
			if( ret < 0 )
				return false;
			
			// The serial is fetched at the index given by the count and saved where IsValid reads
			// it.
			int n = electronicSeller.GetSerialNumberCount();
			string serialNumber = electronicSeller.GetSerialNumber(n);
			
			DB.SetConfig("SERIAL", serialNumber);

			return true;
		}

    }
}
