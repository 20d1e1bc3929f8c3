/*
 * Keeps one shared Engine, built on first request under a mutex, which loads chord and scale
 * formulas from DB and wraps a COM purchase control for buying, checking the stored serial and
 * updating. Buy shows a message box for each known failure code and returns that code. On success
 * it stores the serial under the SERIAL config key, which CheckSerial later reads back to
 * validate. On success, Upgrade calls Application.Exit and then launches the updater on the
 * current executable.
 */
namespace SyriLio.Core {
	using System;
	using System.Windows.Forms;
	using System.Threading;

	public class Engine {
		/// <summary>
		/// Created lazily by GetInstance and null until the first call.
		/// </summary>
		private static Engine engine = null;
		private static Mutex m = new Mutex();
		/// <summary>
		/// Both collections are replaced in the constructor by the formulas DB returns for "Chord"
		/// and "Scale".
		/// </summary>
		public FormulaCollection ChordFormulas = new FormulaCollection();
		public FormulaCollection ScaleFormulas = new FormulaCollection();

		/// <summary>
		/// Protected, so outside callers get the shared instance through GetInstance.
		/// </summary>
		protected Engine() {
			ChordFormulas = DB.GetFormulas("Chord");
			ScaleFormulas = DB.GetFormulas("Scale");
		}

		public static Engine GetInstance() {
			// The outer null test skips the mutex once the instance exists. The inner test stops a
			// thread that waited on the mutex from building a second Engine after another thread
			// has already built one.
			if (engine == null) {
				m.WaitOne();
				if (engine == null) {
					engine = new Engine();
				}
				m.ReleaseMutex();
			} 

			return engine;
		}

		public int Buy() {
			int result = 0;
			ESELLERATECONTROL350Lib.eSeller eSell = new ESELLERATECONTROL350Lib.eSellerClass();
			result = eSell.Purchase(
				"PUBLISHER_ID",
				"PRODUCT_ID",
				"",
				" http://www.product.example",
				"Welcome",
				"",
				0,
				"",
				"",
				"",
				"",
				"");
			// Each listed failure code shows its message and is returned unchanged. Any unlisted
			// nonzero code returns -1 with no message.
			switch (result) {
				case -3:
					MessageBox.Show("User cancelled the purchase! Please try again.");
					return -3;
				case -2:
					MessageBox.Show("The eSellerate Purchase engine was not found!!");
					return -2;
				case -1:
					MessageBox.Show("The purchase did not complete sucessfully. Please try again.");
					return -1;
				case -25000:
					MessageBox.Show("Product activation for SyriLio failed. Please contact the makers of SyriLio for further information.\n\n(Error = -25000)");
					return -25000;
				case -25001:
					MessageBox.Show("Product activation for SyriLio failed. Our server may not have finished processing your order yet. Please recheck your serial number and try again in a few minutes.\n\n(Error = -25001");
					return -25001;
				case -25002:
					MessageBox.Show("Product activation for SyriLio failed. Please contact the makers of SyriLio for further information.\n\n(Error = -25002)");
					return -25002;
				case -25003:
					MessageBox.Show("Product activation for SyriLio failed. Please contact the makers of SyriLio for further information.\n\n(Error = -25003)");
					return -25003;
				case -25004:
					MessageBox.Show("Product activation for SyriLio failed. Please contact the makers of SyriLio for further information.\n\n(Error = -25004)");
					return -25004;
				case -25005:
					MessageBox.Show("Product activation for SyriLio failed. SyriLio has already been registered on another computer. Please contact the makers of SyriLio for further information.\n\n(Error = -25005)");
					return -25005;
				case -25009:
					MessageBox.Show("Product activation for SyriLio failed. SyriLio has already been registered on another computer. Please contact the makers of SyriLio for further information.\n\n(Error = -25009)");
					return -25009;
				case 0:
					// The count itself is passed as the index of the serial to store.
					int lastPathIndex = eSell.GetSerialNumberCount();
					String s = eSell.GetSerialNumber(lastPathIndex);
					DB.SetConfig("SERIAL", s);
					return 0;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Validates the serial that Buy saved under the SERIAL key, passing an empty email, and
		/// returns the control's code unchanged.
		/// </summary>
		public int CheckSerial() {
			int result = 0;
			ESELLERATECONTROL350Lib.eSellerClass eSell = new ESELLERATECONTROL350Lib.eSellerClass();

			string email = "";
			string userID = "PUBLISHER_KEY";
			string sn = DB.GetConfig("SERIAL");

			result = eSell.ValidateSerialNumber(sn, email, "",userID);
			return result;
		}

		public int Upgrade() {
			int result = 0;
			ESELLERATECONTROL350Lib.eSeller eSell = new ESELLERATECONTROL350Lib.eSellerClass();
			result = eSell.CheckForUpdate(
				"PUBLISHER_ID",
				"PRODUCT_ID",
				"PRODUCT_CODE",
				" http://store.eSellerate.net/eb/sale",
				"Welcome",
				"",
				0,
				"",
				"",
				"",
				"",
				"");
			// Here -3 returns without a message, unlike in Buy, and unlisted codes become -1.
			switch (result) {
				case -3:
					return -3;
				case -2:
					MessageBox.Show("The eSellerate Purchase engine was not found!!");
					return -2;
				case -1:
					MessageBox.Show("The upgrade did not complete sucessfully. Please try again.");
					return -1;
				case 0:
					int lastPathIndex = eSell.GetFileLocationCount();
					String s = eSell.GetFileLocation(lastPathIndex);
					Application.Exit();
					int i = eSell.LaunchUpdate(s, Application.ExecutablePath);
					return i;
				default:
					return -1;
			}
		}
	}
}
