// 替身: ComponentOne 的 C1FlexGrid 网格控件(第三方, NuGet 没有)。
// 建在 WinForms 的 DataGridView 上, 只有本项目调用的成员。行列序号同 FlexGrid:
// 第 0 行、第 0 列是固定的标题行列, 数据行从 Rows.Fixed 开始。
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum AllowMergingEnum { None, Spill }
	public enum AllowSortingEnum { None }
	public enum KeyActionEnum { None }

	public class CellStyleCollection
	{
		public CellStyleCollection(string styles) { }
	}

	/// <summary>
	/// Only r1 exists here; the C1FlexGrid CellRange also carries c1, r2 and c2.
	/// </summary>
	public struct CellRange
	{
		public int r1;
	}

	public class RangeEventArgs : EventArgs
	{
		public CellRange OldRange;
		public CellRange NewRange;
		public bool Cancel;
	}
	public delegate void RangeEventHandler(object sender, RangeEventArgs e);

	public class RowColEventArgs : EventArgs
	{
		public int Row;
		public int Col;
	}
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	public class C1FlexGrid : DataGridView
	{
		private RowCollection _Rows;
		private ColumnCollection _Cols;

		public C1FlexGrid()
		{
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			_Rows = new RowCollection(this);
			_Cols = new ColumnCollection(this);
		}

		/// <summary>当前单元格即将改变, Cancel 则不变</summary>
		public event RangeEventHandler BeforeRowColChange;
		/// <summary>单元格的值已改变</summary>
		public event RowColEventHandler CellChanged;

		public AllowMergingEnum AllowMerging { get; set; }
		public AllowSortingEnum AllowSorting { get; set; }
		public KeyActionEnum KeyActionEnter { get; set; }
		public Image CellButtonImage { get; set; }
		public CellStyleCollection Styles { get; set; }

		private string _ColumnInfo;
		/// <summary>"列数,固定列数,...": 按列数建列</summary>
		public string ColumnInfo
		{
			get { return _ColumnInfo; }
			set { _ColumnInfo = value; Cols.Count = int.Parse(value.Split(',')[0]); }
		}

		public bool AllowEditing
		{
			get { return !ReadOnly; }
			set { ReadOnly = !value; }
		}

		public new RowCollection Rows { get { return _Rows; } }
		public ColumnCollection Cols { get { return _Cols; } }

		public object this[int row, string colName]
		{
			get { return base.Rows[row - Rows.Fixed].Cells[colName].Value; }
			set { base.Rows[row - Rows.Fixed].Cells[colName].Value = value; }
		}

		/// <summary>当前行, 无当前数据行时为 Rows.Fixed-1; 设为固定行即离开当前行</summary>
		public int Row
		{
			get { return CurrentCellAddress.Y + Rows.Fixed; }
			set
			{
				if (value == Row) return;
				if (value < Rows.Fixed) CurrentCell = null;
				else CurrentCell = base.Rows[value - Rows.Fixed].Cells[Col < Cols.Fixed ? Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index : Col - Cols.Fixed];
			}
		}

		public int Col
		{
			get { return CurrentCellAddress.X + Cols.Fixed; }
			set { CurrentCell = base.Rows[CurrentCellAddress.Y].Cells[value - Cols.Fixed]; }
		}

		// 代码、鼠标、键盘改变当前单元格都经过这里
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			if (BeforeRowColChange != null && (columnIndex != CurrentCellAddress.X || rowIndex != CurrentCellAddress.Y))
			{
				// 先结束编辑, 使编辑的值进入单元格
				if (IsCurrentCellInEditMode) EndEdit();
				RangeEventArgs e = new RangeEventArgs();
				e.OldRange.r1 = CurrentCellAddress.Y + Rows.Fixed;
				e.NewRange.r1 = rowIndex + Rows.Fixed;
				BeforeRowColChange(this, e);
				if (e.Cancel) return false;
			}
			return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
		}

		// 释放时清除行列不算改变当前单元格
		protected override void Dispose(bool disposing)
		{
			BeforeRowColChange = null;
			base.Dispose(disposing);
		}

		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);
			if (CellChanged != null && e.RowIndex >= 0)
			{
				RowColEventArgs args = new RowColEventArgs();
				args.Row = e.RowIndex + Rows.Fixed;
				args.Col = e.ColumnIndex + Cols.Fixed;
				CellChanged(this, args);
			}
		}
	}

	public class RowCollection
	{
		private DataGridView _Grid;
		public RowCollection(DataGridView grid) { _Grid = grid; }

		/// <summary>
		/// Always 1 and read-only in this stub, unlike C1FlexGrid, where Rows.Fixed is a settable
		/// count of header rows.
		/// </summary>
		public int Fixed { get { return 1; } }

		public int Count
		{
			get { return _Grid.RowCount + Fixed; }
			set { _Grid.RowCount = value - Fixed; }
		}

		public void Remove(int index) { _Grid.Rows.RemoveAt(index - Fixed); }
	}

	public class ColumnCollection
	{
		private DataGridView _Grid;
		public ColumnCollection(DataGridView grid) { _Grid = grid; }

		/// <summary>
		/// Always 1 and read-only in this stub, unlike C1FlexGrid, where Cols.Fixed can be set.
		/// </summary>
		public int Fixed { get { return 1; } }

		public int Count
		{
			get { return _Grid.ColumnCount + Fixed; }
			set { _Grid.ColumnCount = value - Fixed; }
		}

		public Column this[int index] { get { return new Column(_Grid, index - Fixed); } }
		public Column this[string name] { get { return new Column(_Grid, _Grid.Columns[name].Index); } }
	}

	public class Column
	{
		private DataGridView _Grid;
		private int _Index;
		public Column(DataGridView grid, int index) { _Grid = grid; _Index = index; }

		private DataGridViewColumn Col { get { return _Grid.Columns[_Index]; } }

		public int Index { get { return _Index + 1; } }
		public string Name { get { return Col.Name; } set { Col.Name = value; } }
		public string Caption { get { return Col.HeaderText; } set { Col.HeaderText = value; } }
		public bool Visible { get { return Col.Visible; } set { Col.Visible = value; } }

		/// <summary>Boolean 列显示为复选框</summary>
		public Type DataType
		{
			get { return Col.ValueType; }
			set
			{
				DataGridViewColumn c = value == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				c.Name = Col.Name;
				c.HeaderText = Col.HeaderText;
				c.Visible = Col.Visible;
				c.ValueType = value;
				_Grid.Columns.RemoveAt(_Index);
				_Grid.Columns.Insert(_Index, c);
			}
		}
	}
}
