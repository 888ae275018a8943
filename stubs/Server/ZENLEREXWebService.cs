// 替身: 服务端 Web 服务(真服务端无法取得)。在一个带架构的 DataSet XML 数据文件上做查询、插入、修改、删除,
// 每次修改都写回该文件。对象代码为 "表名_操作", 如 Cwzz_AgeAccCode_Insert。
using System;
using System.Collections;
using System.Data;

namespace ZENLEREX.WebService
{
	public class ZENLEREXWebService
	{
		private string _DataFile;
		private DataSet _Data = new DataSet();

		public ZENLEREXWebService(string dataFile)
		{
			_DataFile = dataFile;
			_Data.ReadXml(dataFile);
		}

		/// <summary>
		/// 执行请求: 成功返回 true; 失败返回 false, 结果中 Exception 表(Code, Message)说明原因
		/// </summary>
		public bool Execute(DataSet inDataSet, ref DataSet outDataSet)
		{
			outDataSet = new DataSet();
			string objectCode = inDataSet.Tables["ObjectCode"].Rows[0]["Value"].ToString();
			int i = objectCode.LastIndexOf('_');
			try
			{
				DataTable table = _Data.Tables[objectCode.Substring(0, Math.Max(i, 0))];
				if (table == null) throw new ArgumentException("未知的操作对象: " + objectCode);
				DataTable rowData = inDataSet.Tables["BaseSetDataTable"];
				switch (objectCode.Substring(i + 1))
				{
					case "QueryAll":
					case "Query":
						DataTable result = table.Clone();
						result.TableName = "BaseSetDataTable";
						foreach (DataRow dr in Match(table, inDataSet.Tables["QueryCondition"])) result.ImportRow(dr);
						outDataSet.Tables.Add(result);
						return true;

					case "Insert":
						DataRow row = table.NewRow();
						Copy(rowData.Rows[0], row);
						table.Rows.Add(row);
						DataTable currentID = outDataSet.Tables.Add("CurrentID");
						currentID.Columns.Add("Value");
						currentID.Rows.Add(new object[] { row[table.PrimaryKey[0]] });
						break;

					case "Update":
						DataColumn key = table.PrimaryKey[0];
						DataRow old = table.Rows.Find(Convert.ChangeType(rowData.Rows[0][key.ColumnName], key.DataType));
						if (old == null) throw new ArgumentException("要修改的数据不存在");
						old.BeginEdit();
						Copy(rowData.Rows[0], old);
						old.EndEdit();
						break;

					case "Delete":
						DataRow[] rows = Match(table, inDataSet.Tables["QueryCondition"]);
						if (rows.Length == 0) throw new ArgumentException("要删除的数据不存在");
						foreach (DataRow dr in rows) dr.Delete();
						break;

					default:
						throw new ArgumentException("未知的操作: " + objectCode);
				}
				_Data.AcceptChanges();
				_Data.WriteXml(_DataFile, XmlWriteMode.WriteSchema);
				return true;
			}
			catch (Exception ex)
			{
				_Data.RejectChanges();
				DataTable exception = outDataSet.Tables.Add("Exception");
				exception.Columns.Add("Code");
				exception.Columns.Add("Message");
				// 206: 违反唯一约束(重复项)
				exception.Rows.Add(new object[] { ex is ConstraintException ? "206" : "500", ex.Message });
				return false;
			}
		}

		// 符合全部查询条件(Name = Value)的行; 无条件时为全部行
		private static DataRow[] Match(DataTable table, DataTable condition)
		{
			ArrayList rows = new ArrayList();
			foreach (DataRow dr in table.Rows)
			{
				bool match = true;
				if (condition != null)
					foreach (DataRow c in condition.Rows)
						match = match && dr[c["Name"].ToString()].ToString() == c["Value"].ToString();
				if (match) rows.Add(dr);
			}
			return (DataRow[])rows.ToArray(typeof(DataRow));
		}

		// 按列名复制请求行的值, 自增键由服务端给出
		private static void Copy(DataRow from, DataRow to)
		{
			foreach (DataColumn c in from.Table.Columns)
			{
				DataColumn column = to.Table.Columns[c.ColumnName];
				if (column != null && !column.AutoIncrement)
					to[column] = from[c].ToString() == "" ? DBNull.Value : from[c];
			}
		}
	}
}
