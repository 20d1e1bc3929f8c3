/*
 * Declares the Win32 GetKeyState call, plus helpers that split an int into its high and low 16-bit
 * halves.
 */
using System.Security;
using System.Runtime.InteropServices;

namespace SyriLio.Controls
{
	[SuppressUnmanagedCodeSecurity()]
	[ComVisible(false)]
	public class NativeMethods
	{

		[DllImport("user32.dll", CharSet=CharSet.Auto, ExactSpelling=true)]
		public static extern short GetKeyState(int keyCode);

		public static int HIWORD(int n)
		{
			return((n >> 0x10) & 0xffff);
		}

		public static int LOWORD(int n)
		{
			return(n & 0xffff);
		}
	}
}
