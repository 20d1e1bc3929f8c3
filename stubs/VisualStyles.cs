// Stand-in for Skybound.VisualStyles, a library that themed Windows Forms controls.
// Appearance only: the controls keep the look that Windows Forms (or Mono) gives them.
using System.Windows.Forms;

namespace Skybound.VisualStyles
{
	public class VisualStyleProvider
	{
		public void SetVisualStyleSupport(Control control, bool value)
		{
		}
	}
}
