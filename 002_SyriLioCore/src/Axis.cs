using System;

namespace SyriLio.Core {
	using System.Windows.Forms;
	using SyriLio;
	using SyriLio.Core;

	/// <summary>
	/// Summary description for Axis.
	/// </summary>
	public class Axis {
		public String Name;
		public String Value;
		public String AltValue;
		public Axis() {
		}
	}
}
