namespace SyriLio.Core {
	/// <summary>
	/// One fretted spot, given by string number and fret number.
	/// </summary>
	public struct GuitarPosition {
		public int GuitarString;
		public int GuitarFret;

		/// <summary>
		/// Creates a new position from a string and a fret.
		/// </summary>
		public GuitarPosition(int guitarString, int guitarFret) {
			this.GuitarString = guitarString;
			this.GuitarFret = guitarFret;
		}
	}
}
