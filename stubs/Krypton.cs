// Stand-in for ComponentFactory.Krypton.Toolkit, a Windows Forms control toolkit. Plain Windows
// Forms controls with the members the program sets: buttons click and enable, a check button
// keeps its Checked state, a check set keeps at most one of its buttons checked, and a header
// group shows its primary heading above and its secondary heading below its Panel.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
	public enum PaletteRelativeAlign
	{
		Near,
		Center,
		Far
	}

	public class ImageStates
	{
		public Image ImageCheckedNormal;
		public Image ImageCheckedPressed;
		public Image ImageCheckedTracking;
	}

	public class ButtonValues
	{
		public string Text;
		public string ExtraText;
		public Image Image;
		public ImageStates ImageStates = new ImageStates();
	}

	public class HeaderValues
	{
		public string Heading;
		public string Description;
		public Image Image;
	}

	public class PaletteContentText
	{
		public PaletteRelativeAlign TextH;
	}

	public class PaletteContent
	{
		public PaletteContentText ShortText = new PaletteContentText();
	}

	public class PaletteTriple
	{
		public PaletteContent Content = new PaletteContent();
	}

	/// <summary>
	/// This stub is a Windows Forms Button, so it clicks, enables and is found by
	/// OfType&lt;Button&gt;; the toolkit's KryptonButton derives from its own visual base class,
	/// not from Button.
	/// </summary>
	public class KryptonButton : Button, ISupportInitialize
	{
		public int DirtyPaletteCounter;
		public ButtonValues Values = new ButtonValues();
		public PaletteTriple StateCommon = new PaletteTriple();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>A push button that stays down while Checked.</summary>
	public class KryptonCheckButton : CheckBox, ISupportInitialize
	{
		public int DirtyPaletteCounter;
		public ButtonValues Values = new ButtonValues();

		public KryptonCheckButton()
		{
			Appearance = Appearance.Button;
			TextAlign = ContentAlignment.MiddleCenter;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class KryptonCheckSet : Component
	{
		public readonly CheckButtonCollection CheckButtons;

		public KryptonCheckSet(IContainer container)
		{
			container.Add(this);
			CheckButtons = new CheckButtonCollection(this);
		}

		public KryptonCheckButton CheckedButton
		{
			get
			{
				foreach (KryptonCheckButton button in CheckButtons)
				{
					if (button.Checked)
						return button;
				}
				return null;
			}
			set
			{
				value.Checked = true;
			}
		}

		private void Button_CheckedChanged(object sender, EventArgs e)
		{
			if (!((KryptonCheckButton)sender).Checked)
				return;
			foreach (KryptonCheckButton button in CheckButtons)
			{
				if (button != sender)
					button.Checked = false;
			}
		}

		public class CheckButtonCollection : Collection<KryptonCheckButton>
		{
			private readonly KryptonCheckSet owner;

			public CheckButtonCollection(KryptonCheckSet owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, KryptonCheckButton item)
			{
				base.InsertItem(index, item);
				item.CheckedChanged += owner.Button_CheckedChanged;
			}
		}
	}

	public class KryptonGroupPanel : Panel, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class KryptonHeaderGroup : Panel, ISupportInitialize
	{
		private const int HeaderHeight = 24;

		public int DirtyPaletteCounter;
		public HeaderValues ValuesPrimary = new HeaderValues();
		public HeaderValues ValuesSecondary = new HeaderValues();
		public readonly KryptonGroupPanel Panel = new KryptonGroupPanel();

		public KryptonHeaderGroup()
		{
			Padding = new Padding(0, HeaderHeight, 0, HeaderHeight);
			Panel.Dock = DockStyle.Fill;
			Controls.Add(Panel);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle top = new Rectangle(0, 0, Width, HeaderHeight);
			Rectangle bottom = new Rectangle(0, Height - HeaderHeight, Width, HeaderHeight);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, top);
			e.Graphics.FillRectangle(SystemBrushes.InactiveCaption, bottom);
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, ValuesPrimary.Heading, bold, top, SystemColors.ActiveCaptionText,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			}
			TextRenderer.DrawText(e.Graphics, ValuesSecondary.Heading, Font, bottom, SystemColors.InactiveCaptionText,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
