/*
 * Input grid that tracks whether the current row was edited. When the user leaves an edited row,
 * it raises RowEditChange so the form can save the row or refuse the move. CellChanged sets the
 * edit flag. BeforeRowColChange raises the event only for a real row change away from an edited
 * data row. It cancels the move if the handler asks; otherwise it clears the flag and keeps a
 * blank row at the bottom. Colmns defines the columns, and GridDataSource fills them without
 * counting as an edit.
 */
using System;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 录入网格
	/// </summary>
	public class GridInput : C1FlexGrid
	{
		// 当前行修改后尚未保存
		private bool _RowEdited = false;

		public GridInput()
		{
			// Both handlers are attached here, so edit tracking works for every instance without
			// the form wiring it.
			this.BeforeRowColChange += new RangeEventHandler(this.GridInput_BeforeRowColChange);
			this.CellChanged += new RowColEventHandler(this.GridInput_CellChanged);
		}

		public delegate void RowChangeEventHandler(object sender, RowChangeEventArgs e);

		public class RowChangeEventArgs : EventArgs
		{
			public RowChangeEventArgs(int row) { Row = row; }
			/// <summary>离开的行</summary>
			public int Row;
			/// <summary>为 true 时该行保持为当前行</summary>
			public bool Cancel;
		}

		/// <summary>
		/// 离开修改过的行时触发
		/// </summary>
		public event RowChangeEventHandler RowEditChange;

		public string DataTableName { get; set; }
		public int DataRows { get; set; }
		public int RowHeigth { get; set; }
		public int FixedRowHeigth { get; set; }
		public int OperationState { get; set; }
		public bool CopyOperation { get; set; }
		public string GridStylesCode { get; set; }
		public bool Print { get; set; }
		public bool ReferenceDataOperation { get; set; }
		public bool Resume { get; set; }
		public bool ReturnData { get; set; }
		public string SelectColumnName { get; set; }
		public bool ShowDelete { get; set; }
		public bool ShowErrMessage { get; set; }
		public bool ShowFixedRowInput { get; set; }
		public bool ShowInsert { get; set; }
		public bool ShowSelectColumn { get; set; }
		public bool ShowSumGrid { get; set; }
		public DataTable StylesData { get; set; }
		public DataTable StylesDataColmns { get; set; }
		public DataSet StylesDatas { get; set; }
		public Color SumGridBackColor { get; set; }
		public string SumLabel { get; set; }

		private DataTable _Colmns;
		/// <summary>
		/// 列定义: Name, Caption, DataType, Visible 各一行
		/// </summary>
		public DataTable Colmns
		{
			get { return _Colmns; }
			set
			{
				_Colmns = value;
				if (value == null) return;
				// The column count becomes the fixed columns plus one per definition row; 5
				// definitions with 1 fixed column give Cols.Count 6.
				Cols.Count = Cols.Fixed + value.Rows.Count;
				for (int i = 0; i < value.Rows.Count; i++)
				{
					Column col = Cols[Cols.Fixed + i];
					// Type.GetType needs a resolvable name such as System.Boolean, and bool.Parse
					// below accepts only True or False text, throwing on anything else.
					col.DataType = Type.GetType(value.Rows[i]["DataType"].ToString());
					col.Name = value.Rows[i]["Name"].ToString();
					col.Caption = value.Rows[i]["Caption"].ToString();
					col.Visible = bool.Parse(value.Rows[i]["Visible"].ToString());
				}
			}
		}

		private DataTable _GridDataSource;
		/// <summary>
		/// 按列名填入数据行, 下面留空行供录入; 填入不算修改
		/// </summary>
		public DataTable GridDataSource
		{
			get { return _GridDataSource; }
			set
			{
				_GridDataSource = value;
				if (value == null) return;
				// The flag is cleared before and after filling, because writing cells raises
				// CellChanged, which would mark the row as edited.
				_RowEdited = false;
				// Shrinking to the fixed rows first drops all old rows, so no values from the
				// previous source remain in reused rows.
				Rows.Count = Rows.Fixed;
				Rows.Count = Rows.Fixed + value.Rows.Count;
				for (int r = 0; r < value.Rows.Count; r++)
					for (int c = Cols.Fixed; c < Cols.Count; c++)
						if (value.Columns.Contains(Cols[c].Name))
							this[Rows.Fixed + r, Cols[c].Name] = value.Rows[r][Cols[c].Name] == DBNull.Value ? null : value.Rows[r][Cols[c].Name];
				AddBlankRows();
				_RowEdited = false;
			}
		}

		/// <summary>
		/// 取一行数据: 表名为 DataTableName, 每列一列
		/// </summary>
		public DataTable GetGridRowData(int row)
		{
			DataTable RowData = new DataTable(DataTableName);
			// Every non-fixed column is included in grid order, hidden ones too.
			for (int c = Cols.Fixed; c < Cols.Count; c++) RowData.Columns.Add(Cols[c].Name);
			DataRow dr = RowData.NewRow();
			for (int c = Cols.Fixed; c < Cols.Count; c++) dr[Cols[c].Name] = this[row, Cols[c].Name];
			RowData.Rows.Add(dr);
			return RowData;
		}

		/// <summary>
		/// 删除一行, 保留录入用的空行
		/// </summary>
		public void DelRow(int row)
		{
			// The pending edit is discarded with the row, so a later row change raises no
			// RowEditChange for it.
			_RowEdited = false;
			Rows.Remove(row);
			AddBlankRows();
		}

		// 最后一行为空行, 且不少于 DataRows 行
		private void AddBlankRows()
		{
			// With no data rows, blank starts false and one row is added.
			bool blank = Rows.Count > Rows.Fixed;
			// The last row counts as blank only if every non-fixed cell is null; 3 filled rows and
			// no empty one get a 4th.
			for (int c = Cols.Fixed; blank && c < Cols.Count; c++) blank = this[Rows.Count - 1, Cols[c].Name] == null;
			if (!blank) Rows.Count++;
			// The grid is then padded to DataRows data rows; DataRows 10 with 4 rows in use gives
			// Rows.Fixed + 10.
			if (Rows.Count < Rows.Fixed + DataRows) Rows.Count = Rows.Fixed + DataRows;
		}

		private void GridInput_CellChanged(object sender, RowColEventArgs e)
		{
			_RowEdited = true;
		}

		private void GridInput_BeforeRowColChange(object sender, RangeEventArgs e)
		{
			// Nothing happens if no cell was edited, nobody listens, the old row is fixed, or only
			// the column changes within the same row.
			if (!_RowEdited || RowEditChange == null || e.OldRange.r1 < Rows.Fixed || e.OldRange.r1 == e.NewRange.r1) return;
			RowChangeEventArgs args = new RowChangeEventArgs(e.OldRange.r1);
			RowEditChange(this, args);
			if (args.Cancel)
			{
				// Cancelling keeps the current cell, and the flag stays set, so the next attempt
				// to leave is checked again.
				e.Cancel = true;
				return;
			}
			_RowEdited = false;
			// Once the row is accepted, a blank row is appended if the accepted row was the last
			// one.
			AddBlankRows();
		}
	}
}
