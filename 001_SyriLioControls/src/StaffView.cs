using System.Drawing;
using System.Windows.Forms;
using SyriLio.Core;

namespace SyriLio.Controls
{
    public class StaffView : Control
    {
		NoteCollection dataSource = new NoteCollection();
		Bitmap b = new Bitmap("images/staffview.gif"); 

		Color rootColor = Color.Black;
		Color otherColor = Color.Red;
		#region Properties
		public Color RootColor
		{
			get
			{
				return rootColor;
			}
			set
			{
				rootColor = value;
			}
		}
		public Color OtherColor
		{
			get
			{
				return otherColor;
			}
			set
			{
				otherColor = value;
			}
		}
		public NoteCollection DataSource
		{
			get
			{
				// Invalidate here as well, because a caller may change the returned collection in
				// place and the staff must redraw.
				Invalidate();
				return dataSource;
			}
			set
			{
				dataSource = value;
				Invalidate();
			}
		}
		#endregion Properties

		public StaffView()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// The background is drawn first so the notes and sharps land on top of it.
			DrawControl(e);
			DrawData(e);
			base.OnPaint (e);
		}
		
		private void DrawControl(PaintEventArgs e)
		{
			e.Graphics.DrawImage(b, 0, 0);
			// The control always takes the size of the staff image, whatever size a caller sets.
			this.Size = b.Size;
		}
		private void DrawData(PaintEventArgs e)
		{
			Pen p;
			Brush br;
			int cnt = 0;

			foreach(Note n in dataSource)
			{
				// Only the first note in the collection gets the root colour.
				if (cnt == 0)
				{
					p = new Pen(rootColor);
					br = new SolidBrush(rootColor);
				}
				else
				{
					p = new Pen(otherColor);
					br = new SolidBrush(otherColor);
				}

				int x = 45;
				int y = n.ToPlanar();
				// Planar value 48 sits at the bottom of the staff; for example, 55 gives y = 7.
				y -= 48;//subtract 48 to start from bottom

				int xoff = 45;
				int pos = y%12;
				int yoff = x;

				// From y = 5 on the notes move up one extra step in each octave, because there is
				// no sharp between the third and fourth notes (y = 17 gives two extra steps).
				yoff -= ((y + 7) / 12) * 5;

				// These offsets within the octave take a sharp sign, on the step of the note below.
				// For example, y = 1 gives a sharp at yoff 45, and y = 6 gives 45 - 5 - 10 = 30.
				if (pos == 1 | pos == 3 | pos == 6 | pos == 8 | pos == 10)
				{
					yoff -= ((y - 1)/2) * 5;
					e.Graphics.DrawString("#", this.Font, br, 33, yoff);
				}
				else
				{
					yoff -= (y/2) * 5;
				}

				e.Graphics.DrawEllipse(p, xoff, yoff, 10, 10);
				p.Dispose();
				br.Dispose();
				cnt++;
			}
		}
    }
}
