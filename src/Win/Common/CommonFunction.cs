/*
 * Asks the service whether a user may use a function, with object code Sys_UserFunc_Query and the
 * conditions UserCode (the shared current user) and FuncCode.
 */
using System;
using System.Data;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 公共函数
	/// </summary>
	public class CommonFunction
	{
		/// <summary>
		/// 当前用户是否拥有该功能权限
		/// </summary>
		public static bool Security(string funcCode)
		{
			DataSet UpdateSet = new AccessDataSet().CreatInDataSet("Sys_UserFunc_Query");
			DataSet ResultSet = new DataSet();
			DataTable QueryCondition = UpdateSet.Tables.Add("QueryCondition");
			QueryCondition.Columns.Add("Name");
			QueryCondition.Columns.Add("Value");
			QueryCondition.Rows.Add(new object[] { "UserCode", StaticVariable.sUserCode });
			QueryCondition.Rows.Add(new object[] { "FuncCode", funcCode });
			// The right is granted only when the call succeeds and BaseSetDataTable has at least
			// one row; a failed call yields false before that table is read.
			return StaticVariable.sZENLEREXWebService.Execute(UpdateSet, ref ResultSet)
				&& ResultSet.Tables["BaseSetDataTable"].Rows.Count > 0;
		}
	}
}
