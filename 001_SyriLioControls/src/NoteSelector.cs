using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyriLio.Core;
using SyriLio.Data;

namespace SyriLio.Controls
{
	/// <summary>
	/// Drop-down list of the Key values, shown by their Description, for picking the root note.
	/// </summary>
	public class NoteSelector : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox cmbKey;

		public NoteSelector()
		{
			cmbKey = new ComboBox();
			cmbKey.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbKey.Dock = DockStyle.Fill;
			cmbKey.DisplayMember = "Display";
			foreach (Key k in Enum.GetValues(typeof(Key)))
			{
				DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(
					typeof(Key).GetField(k.ToString()), typeof(DescriptionAttribute));
				cmbKey.Items.Add(new ValueDisplayItem(k.ToString(), d.Description));
			}
			cmbKey.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(Key)), Key.C);
			this.Controls.Add(cmbKey);
		}

		/// <summary>
		/// The chosen key in the octave of the root note setting.
		/// </summary>
		public Note Note
		{
			get
			{
				string key = ((ValueDisplayItem)cmbKey.SelectedItem).Value;
				return new Note((Key)Enum.Parse(typeof(Key), key), Config.GetRootNote().Octave);
			}
		}
	}
}
