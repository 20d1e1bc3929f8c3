/*
 * Draws a keyboard picture from an embedded GIF and writes the names of the notes in DataSource
 * over their keys. OnPaint first draws the bitmap and resizes the control to it. DrawData then
 * places each note: its planar position modulo 24 picks a column, extra offsets skip the gaps
 * between keyboard sections, and black keys sit higher. The first note is painted in RootColor and
 * the rest in OtherColor. Setting DataSource invalidates the control so it repaints, while a
 * colour change shows only at the next repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using SyriLio.Core;

namespace SyriLio.Controls
{
    public class KeyboardView : System.Windows.Forms.Control
    {
        #region constructors
        public KeyboardView()
        {
            // Double buffering avoids flicker while the image and the text are painted in two
            // passes.
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            String imageResource = "SyriLio.Controls.KeyboardView.gif";
            Stream imageStream = this.GetType().Assembly.GetManifestResourceStream(imageResource);
            bitmap = new Bitmap(imageStream);
        }
        #endregion

        #region data members
        private Bitmap bitmap;
        private NoteCollection dataSource = new NoteCollection();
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
        private Color rootColor = Color.Black;
        private Color otherColor = Color.Red;
        
        public NoteCollection DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                Invalidate();
            }

        }
        #endregion
        
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawControl(e);
            this.DrawData(e);

            base.OnPaint(e);
        }

        private void DrawControl(PaintEventArgs e)
        {
            

            e.Graphics.DrawImage(bitmap, 0, 0);

            // The control takes the bitmap's size on every paint, so any size set by a layout is
            // overridden.
            this.Size = bitmap.Size;
        }

        private void DrawData(PaintEventArgs e)
        {
            if(this.dataSource != null)
            {
                int ci = 0;
                foreach(Note n in dataSource)
                {
                    // Example: planar 13 gives x = 195, plus 15 for each of the gaps at 5 and 12,
                    // so x = 225. 13 is in the black-key list, so y = 70, and the text is drawn at
                    // x = 231.
                    int planar = n.ToPlanar() % 24;
                    int x = planar * 15;
                    int y = 100;
                    
                    //adjust the gap between keyboards 1 & 2
                    if (planar >= 5)
                    {
                        x += 15;
                    }

                    //kb3
                    if (planar >= 12)
                    {
                        x += 15;
                    }
                    //kb4
                    if (planar >= 17)
                    {
                        x += 15;
                    }
                    //tweak blacknotes
                    if (( planar == 1 || planar == 3 || planar == 6 || planar == 8 || planar == 10 
                        || planar == 13 || planar == 15 || planar == 18 || planar == 20 || planar == 22)) 
                    {
                        y = 70;
                    }

                    //the rootnote is the first colour, the rest are the second
                    SolidBrush sb;
                    // ci counts notes in collection order, so whichever note comes first is
                    // treated as the root.
                    if (ci == 0)
                    {
                        sb = new SolidBrush(rootColor);
                    }
                    else
                    {
                        sb = new SolidBrush(otherColor);
                    }
                    
                    e.Graphics.DrawString(n.ToString(), this.Font, sb, x+6, y);

                    ci++;
                    sb.Dispose();
                }
            }
        }   
    }
}
