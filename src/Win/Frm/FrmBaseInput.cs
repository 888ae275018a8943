/*
 * Base form for input screens. It loads column definitions from a per-style XML file into one of
 * its GridInput controls, prints a grid's visible columns page by page, and shows a help text file
 * on F1. Page settings are kept per style code and shared by setup, preview and print, so a setup
 * made in PrintSetupOperation applies to later previews and prints of the same style.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 录入窗体基类
	/// </summary>
	public class FrmBaseInput : Form
	{
		// 各外观编码的页面设置
		private Hashtable _PageSettings = new Hashtable();

		public FrmBaseInput()
		{
			// KeyPreview lets OnKeyDown see F1 even when a child control has focus.
			this.KeyPreview = true;
		}

		/// <summary>
		/// 状态说明
		/// </summary>
		public bool StateExplain { get; set; }

		/// <summary>
		/// 读取外观编码的网格文件, 设置窗体上第 gridIndex 个录入网格的列
		/// </summary>
		public void CommonlyInputInitialize(string stylesCode, int gridIndex)
		{
			DataSet GridStyles = new DataSet();
			// For style A this reads GridStyles/A.xml under the base directory; if the file has no
			// Colmns table, the grid receives null and its columns stay as they were.
			GridStyles.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GridStyles", stylesCode + ".xml"));
			FindGrid(this, ref gridIndex).Colmns = GridStyles.Tables["Colmns"];
		}

		/// <summary>
		/// Depth-first search that counts GridInput controls through the shared ref index: each
		/// grid met decrements it, and the grid met while it is 0 is returned. Index 1 therefore
		/// skips the first grid even if it sits inside a panel; an index past the last grid gives
		/// null.
		/// </summary>
		private static GridInput FindGrid(Control parent, ref int gridIndex)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is GridInput && gridIndex-- == 0) return (GridInput)c;
				GridInput grid = FindGrid(c, ref gridIndex);
				if (grid != null) return grid;
			}
			return null;
		}

		#region 打印
		private PageSettings GetPageSettings(string stylesCode)
		{
			// A setting is created on first use and then kept, so the object edited by the setup
			// dialog is the one later documents use.
			if (_PageSettings[stylesCode] == null) _PageSettings[stylesCode] = new PageSettings();
			return (PageSettings)_PageSettings[stylesCode];
		}

		//  打印设置
		public void PrintSetupOperation(string stylesCode)
		{
			PageSetupDialog dialog = new PageSetupDialog();
			dialog.PageSettings = GetPageSettings(stylesCode);
			dialog.ShowDialog(this);
		}

		//  打印预览
		public void PrintViewOperation(string stylesCode, GridInput grid)
		{
			PrintPreviewDialog dialog = new PrintPreviewDialog();
			dialog.Document = GridPrintDocument(stylesCode, grid);
			dialog.ShowDialog(this);
		}

		//  打印
		public void PrintOperation(string stylesCode, GridInput grid)
		{
			PrintDialog dialog = new PrintDialog();
			dialog.Document = GridPrintDocument(stylesCode, grid);
			if (dialog.ShowDialog(this) == DialogResult.OK) dialog.Document.Print();
		}

		/// <summary>
		/// 网格的打印文档: 每页先打可见列的标题, 再逐行打单元格文本
		/// </summary>
		public PrintDocument GridPrintDocument(string stylesCode, GridInput grid)
		{
			PrintDocument document = new PrintDocument();
			document.DefaultPageSettings = GetPageSettings(stylesCode);
			int row = 0;
			// BeginPrint resets the captured row cursor to the first data row, so every preview or
			// print starts again from the top.
			document.BeginPrint += delegate { row = grid.Rows.Fixed; };
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				// Mono 下 DrawString 在打印和预览中位置缩放不一, 文字加入路径后再填充
				GraphicsPath path = new GraphicsPath();
				// Visible non-fixed columns are collected again on every page.
				ArrayList cols = new ArrayList();
				for (int c = grid.Cols.Fixed; c < grid.Cols.Count; c++)
					if (grid.Cols[c].Visible) cols.Add(grid.Cols[c]);
				// Each line is the font height plus 4 units of padding.
				float height = grid.Font.GetHeight(e.Graphics) + 4;
				float y = e.MarginBounds.Top;
				// Row 0 stands for the header, so column captions head every page.
				PrintRow(path, e, grid, cols, 0, y);
				// Rows are added while a whole line still fits above the bottom margin. With top
				// 100, bottom 1000 and height 20, the header sits at 100 and data rows at 120
				// through 980, giving 44 rows. The captured row carries over to the next page.
				for (y += height; row < grid.Rows.Count && y + height <= e.MarginBounds.Bottom; y += height) PrintRow(path, e, grid, cols, row++, y);
				e.Graphics.FillPath(Brushes.Black, path);
				// A further page is requested while data rows remain.
				e.HasMorePages = row < grid.Rows.Count;
			};
			return document;
		}

		// 打印一行的可见列, 第 0 行为列标题
		private static void PrintRow(GraphicsPath path, PrintPageEventArgs e, GridInput grid, ArrayList cols, int row, float y)
		{
			// Columns share the margin width equally; 700 wide with 4 columns gives 175 each.
			float width = e.MarginBounds.Width / (float)cols.Count;
			for (int i = 0; i < cols.Count; i++)
			{
				C1.Win.C1FlexGrid.Column col = (C1.Win.C1FlexGrid.Column)cols[i];
				// Rows below Rows.Fixed print column captions instead of cell values.
				string text = row < grid.Rows.Fixed ? col.Caption : Convert.ToString(grid[row, col.Name]);
				// Size in points times 100/72 gives hundredths of an inch, the default unit of
				// printer graphics, as the em size for AddString.
				path.AddString(text, grid.Font.FontFamily, (int)grid.Font.Style, grid.Font.SizeInPoints * 100 / 72, new PointF(e.MarginBounds.Left + i * width, y), StringFormat.GenericDefault);
			}
		}
		#endregion

		// F1 显示本窗体的帮助文件
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// The help text is read from Help/ followed by the form's Name and .txt; if the file
			// is missing, ReadAllText throws.
			if (e.KeyCode == Keys.F1)
				MessageWindow.Show(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", this.Name + ".txt")), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
