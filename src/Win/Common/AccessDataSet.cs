/*
 * Builds the request DataSet for a service call: a table ObjectCode with one Value column and a
 * single row naming the operation. Callers add further tables before passing it to Execute.
 */
using System;
using System.Data;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 服务端请求数据集
	/// </summary>
	public class AccessDataSet
	{
		/// <summary>
		/// 创建请求数据集, ObjectCode 表指明服务端操作对象
		/// </summary>
		public DataSet CreatInDataSet(string objectCode)
		{
			DataSet InDataSet = new DataSet("InDataSet");
			DataTable ObjectCode = InDataSet.Tables.Add("ObjectCode");
			ObjectCode.Columns.Add("Value");
			ObjectCode.Rows.Add(new object[] { objectCode });
			return InDataSet;
		}
	}
}
