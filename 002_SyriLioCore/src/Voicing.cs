/*
 * Pairs a name with a fixed array of six guitar positions.
 */
namespace SyriLio.Core {
	using System;

	public class Voicing {
		public String Name;
		public GuitarPosition[] Tab = new GuitarPosition[6];

		public Voicing() {
		}
	}


}
