/*
 * Builds the main window around the tab strip and runs the message loop until the window closes.
 * When Util().IsValid() is false, a Timeout control is placed at the top right and added before
 * the view, so it sits above the view in z-order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyriLio.Controls;

namespace SyriLio
{
	/// <summary>
	/// Starts the program: one window holding the tab strip.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			TabControlView view = new TabControlView();
			view.LogoClickEvent += new TabControlView.LogoClickedEventHandler(view_LogoClick);
			view.Upgrade = new Util().IsValid();

			Form form = new Form();
			form.Text = Application.ProductName;
			form.ClientSize = view.Size;
			if (!view.Upgrade)
			{
				SyriLio.Controls.Timeout timeout = new SyriLio.Controls.Timeout();
				timeout.Location = new Point(view.Width - timeout.Width, 0);
				form.Controls.Add(timeout);
			}
			form.Controls.Add(view);
			Application.Run(form);
		}

		private static void view_LogoClick(object sender, EventArgs e)
		{
			MessageBox.Show(Application.ProductName + " " + Application.ProductVersion, "About");
		}
	}
}
