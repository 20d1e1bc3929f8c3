/*
 * Carries the chord formula a user picked, for chord selection events.
 */
using System;
using SyriLio.Core;

namespace SyriLio.Controls
{

	public class ChordEventArgs : System.EventArgs 
	{
		public SyriLio.Core.Formula Formula;

		public ChordEventArgs(SyriLio.Core.Formula f)
		{
			this.Formula=f;
		}
	}
}
