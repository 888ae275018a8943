using System;
using ZENLEREX.WebService;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 全局变量
	/// </summary>
	public class StaticVariable
	{
		/// <summary>
		/// 服务端
		/// </summary>
		public static ZENLEREXWebService sZENLEREXWebService;

		/// <summary>
		/// 消息框标题
		/// </summary>
		public static string MessageBoxTitle = "系统提示";

		/// <summary>
		/// 当前用户代码
		/// </summary>
		public static string sUserCode = "";
	}
}
