// Stand-in for Manco.Chart, a chart renderer. Setting ChartDocument builds one Layout for each
// <layout> of the chart file, with the axes its <categories> and <series> list:
//   <chart><layout><categories><axis title="..."/></categories><series><axis title="..."/></series></layout></chart>
// LoadData keeps the numbers, and Draw paints the first layout as one bar per number, with its
// value and the axis titles.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Manco.Chart.Layouts;

namespace Manco.Chart
{
	public class ComponentLayout
	{
		public readonly ArrayList LayoutList = new ArrayList();
	}

	public class ChartControl : Control
	{
		private XmlDocument chartDocument;
		public BorderStyle BorderStyle;
		public ComponentLayout ComponentLayout;
		public bool ContextMenuEnabled;
		public bool ValidateXml;

		public ChartControl()
		{
			BackColor = Color.White;
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public XmlDocument ChartDocument
		{
			get { return chartDocument; }
			set
			{
				chartDocument = value;
				if (value == null)
					return;
				ComponentLayout = new ComponentLayout();
				foreach (XmlElement layout in value.SelectNodes("/chart/layout"))
					ComponentLayout.LayoutList.Add(new Layout(layout));
			}
		}

		public void Draw()
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ComponentLayout == null || ComponentLayout.LayoutList.Count == 0)
				return;
			Layout layout = (Layout)ComponentLayout.LayoutList[0];
			if (layout.Data == null)
				return;

			Graphics g = e.Graphics;
			Rectangle plot = new Rectangle(50, 30, Width - 70, Height - 80);
			g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
			g.DrawString(Title(layout.SeriesList), Font, Brushes.Black, 10, 8);
			g.DrawString(Title(layout.Categories), Font, Brushes.Black, plot.Left + plot.Width / 2 - 40, plot.Bottom + 25);

			double max = 0;
			foreach (double value in layout.Data)
				max = Math.Max(max, value);
			if (max <= 0 || layout.Data.Length == 0)
				return;
			int slot = plot.Width / layout.Data.Length;
			int i = 0;
			foreach (double value in layout.Data)
			{
				int height = (int)(plot.Height * value / max);
				Rectangle bar = new Rectangle(plot.Left + i * slot + slot / 4, plot.Bottom - height, Math.Max(1, slot / 2), height);
				g.FillRectangle(Brushes.SteelBlue, bar);
				g.DrawString(value.ToString(), Font, Brushes.Black, bar.Left, bar.Top - 15);
				i++;
			}
		}

		private static string Title(AxisGroup group)
		{
			return group.Axises.Count > 0 ? ((Axis)group.Axises[0]).Title.Text : "";
		}
	}
}

namespace Manco.Chart.Layouts
{
	public class AxisTitle
	{
		public string Text;
	}

	public class Axis
	{
		public readonly AxisTitle Title = new AxisTitle();
	}

	public class AxisGroup
	{
		public readonly ArrayList Axises = new ArrayList();

		internal AxisGroup(XmlNodeList axes)
		{
			foreach (XmlElement element in axes)
			{
				Axis axis = new Axis();
				axis.Title.Text = element.GetAttribute("title");
				Axises.Add(axis);
			}
		}
	}

	public class Layout
	{
		public readonly AxisGroup Categories;
		public readonly AxisGroup SeriesList;
		public double[,] Data;

		public Layout(XmlElement layout)
		{
			Categories = new AxisGroup(layout.SelectNodes("categories/axis"));
			SeriesList = new AxisGroup(layout.SelectNodes("series/axis"));
		}

		/// <summary>Keeps the numbers for Draw; the two flags change nothing here.</summary>
		public void LoadData(double[,] data, bool flag1, bool flag2)
		{
			Data = data;
		}
	}
}
