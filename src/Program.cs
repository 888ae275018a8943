/*
 * Starts the WinForms client. Main passes ServerData.xml next to the executable and the first
 * argument, or an empty string, as user code to CreateForm, which sets the shared globals and then
 * builds the form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.WebService;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 程序入口: Cwzz.exe [用户代码]
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(CreateForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml"), args.Length > 0 ? args[0] : ""));
		}

		/// <summary>
		/// 连接服务端数据文件, 设置当前用户, 创建账龄账户设置窗体
		/// </summary>
		public static Cwzz_AgeAccCode CreateForm(string dataFile, string userCode)
		{
			StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(dataFile);
			StaticVariable.sUserCode = userCode;
			return new Cwzz_AgeAccCode();
		}
	}
}
