/*
 * NUnit tests that drive the age-account form as a user would. Each test copies the seed
 * ServerData.xml to a temp file and opens the form through Program.CreateForm. It then edits
 * cells, moves rows or clicks toolbar buttons, and checks both the grid and the data file the
 * service writes back. Message runs an action while a timer closes any message box and captures
 * its text, so dialogs neither block a test nor go unchecked. The fixture runs on an STA thread,
 * as WinForms requires.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cwzz.Tests
{
	[TestFixture, Apartment(ApartmentState.STA)]
	public class Cwzz_AgeAccCodeTests
	{
		private string _DataFile;
		private Cwzz_AgeAccCode _Form;
		private GridInput _Grid;

		// 服务端数据文件: 种子数据的副本
		[SetUp]
		public void CopySeed()
		{
			// A fresh copy per test keeps each test's writes away from the seed and from other
			// tests.
			_DataFile = Path.GetTempFileName();
			File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "ServerData.xml"), _DataFile, true);
		}

		[TearDown]
		public void Remove()
		{
			// Disposing closes the form even when a test failed before it could exit.
			if (_Form != null) _Form.Dispose();
			File.Delete(_DataFile);
		}

		// 如启动程序那样打开窗体
		private void Open(string userCode)
		{
			_Form = Program.CreateForm(_DataFile, userCode);
			_Form.Show();
			Application.DoEvents();
			// The grid is found recursively by name, since it may sit inside containers.
			_Grid = (GridInput)_Form.Controls.Find("gridInputAddRow", true)[0];
		}

		private DataTable ServerRows()
		{
			DataSet data = new DataSet();
			data.ReadXml(_DataFile);
			// The file is read anew, so asserts see what the service last wrote rather than the
			// grid.
			return data.Tables["Cwzz_AgeAccCode"];
		}

		// 执行 action, 关闭其间弹出的消息框, 返回其文本(未弹出为 null)
		private static string Message(Action action)
		{
			string text = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			// A modal box runs its own message loop, so this timer still ticks during the action.
			// Every 50 ms it looks for a form type named MessageBoxForm and reads its private
			// msgbox_text field, which ties the helper to Mono's WinForms message box.
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
					{
						text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						f.Close();
						break;
					}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); }
			return text;
		}

		private ToolBarButton Button(string tag)
		{
			foreach (ToolBarButton b in _Form.toolBarBase.Buttons)
				if ((string)b.Tag == tag) return b;
			return null;
		}

		private void Click(string tag)
		{
			// ToolBar offers no public way to raise a button click, so the protected OnButtonClick
			// is invoked by reflection, raising ButtonClick as a real click would.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(_Form.toolBarBase, new object[] { new ToolBarButtonClickEventArgs(Button(tag)) });
		}

		// 进入该行并录入
		private void Edit(int row, string colName, object value)
		{
			// Entering the row first makes the later move away count as leaving an edited row.
			_Grid.Row = row;
			_Grid[row, colName] = value;
		}

		[Test]
		public void OpenShowsServerRowsAndBlankRows()
		{
			Open("admin");
			Assert.AreEqual("1122", _Grid[1, "AccCode"]);
			Assert.AreEqual(true, _Grid[2, "AgeSortAp"]);
			Assert.AreEqual("1221", _Grid[3, "AccCode"]);
			// Row 4 is the first blank row after the three seed rows.
			Assert.IsNull(_Grid[4, "SortID"]);
			// The seed rows plus one blank row fit within DataRows, so the count is exactly fixed
			// rows plus DataRows.
			Assert.AreEqual(_Grid.Rows.Fixed + _Grid.DataRows, _Grid.Rows.Count);
		}

		[Test]
		public void RefusedQueryShowsServerMessage()
		{
			DataSet data = new DataSet();
			data.ReadXml(_DataFile);
			// Without the table, the query fails with the service's unknown-object message, which
			// contains the object code.
			data.Tables.Remove("Cwzz_AgeAccCode");
			data.WriteXml(_DataFile, XmlWriteMode.WriteSchema);
			StringAssert.Contains("Cwzz_AgeAccCode_QueryAll", Message(delegate { Open("admin"); }));
			Assert.IsNull(_Grid[1, "AccCode"]);
		}

		[Test]
		public void InsertThenUpdateOnLeavingRow()
		{
			Open("admin");
			Edit(4, "AccCode", "1123");
			_Grid[4, "AgeSortAr"] = true;
			Assert.IsNull(Message(delegate { _Grid.Row = 1; }));
			// Leaving row 4 inserted it, and the new key 4 is shown in SortID.
			Assert.AreEqual("4", _Grid[4, "SortID"]);
			Edit(4, "AccName", "坏账");
			// Leaving again updates the same server row rather than inserting another, hence four
			// rows in the file.
			Assert.IsNull(Message(delegate { _Grid.Row = 1; }));
			DataRow[] rows = ServerRows().Select("AccCode = '1123'");
			Assert.AreEqual(4, ServerRows().Rows.Count);
			Assert.AreEqual("坏账", rows[0]["AccName"]);
			Assert.AreEqual(true, rows[0]["AgeSortAr"]);
		}

		[Test]
		public void RowNeedsExactlyOneCategory()
		{
			Open("admin");
			Edit(4, "AccCode", "1123");
			// With no category ticked, leaving is refused and row 4 stays current; after both
			// refusals the file still holds 3 rows.
			Assert.AreEqual("分析类别至少选择其中一个！", Message(delegate { _Grid.Row = 1; }));
			Assert.AreEqual(4, _Grid.Row);
			_Grid[4, "AgeSortAr"] = true;
			_Grid[4, "AgeSortProject"] = true;
			Assert.AreEqual("分析类别只能选择一个！", Message(delegate { _Grid.Row = 1; }));
			Assert.AreEqual(4, _Grid.Row);
			Assert.AreEqual(3, ServerRows().Rows.Count);
		}

		[Test]
		public void DuplicateUpdateKeepsRowAndMovesToAccCode()
		{
			Open("admin");
			Edit(2, "AccCode", "1122");
			// Starting from AccName shows that a refused save puts the cursor back on AccCode.
			_Grid.Col = _Grid.Cols["AccName"].Index;
			// AccCode 1122 already belongs to row 1, so the save is refused with a message naming
			// the code, and the file keeps 2202 on its row.
			StringAssert.Contains("1122", Message(delegate { _Grid.Row = 1; }));
			Assert.AreEqual(2, _Grid.Row);
			Assert.AreEqual(_Grid.Cols["AccCode"].Index, _Grid.Col);
			Assert.AreEqual(1, ServerRows().Select("AccCode = '2202'").Length);
		}

		[Test]
		public void ExitSavesEditedRowThenCloses()
		{
			Open("admin");
			// 校验不通过则留在该行, 不关闭
			Edit(2, "AgeSortProject", true);
			Assert.AreEqual("分析类别只能选择一个！", Message(delegate { Click("ExitButton"); }));
			Assert.IsFalse(_Form.IsDisposed);
			Assert.AreEqual(2, _Grid.Row);
			_Grid[2, "AgeSortProject"] = false;
			_Grid[2, "AccName"] = "应付款";
			Click("ExitButton");
			Assert.IsTrue(_Form.IsDisposed);
			Assert.AreEqual("应付款", ServerRows().Select("AccCode = '2202'")[0]["AccName"]);
		}

		[Test]
		public void DeleteSavedRowOnServerAndUnsavedRowLocally()
		{
			Open("admin");
			// Row 2 holds saved data, so deleting removes it from the file and row 3's data moves
			// up.
			_Grid.Row = 2;
			Click("DelButton");
			Assert.AreEqual("1221", _Grid[2, "AccCode"]);
			Assert.AreEqual(0, ServerRows().Select("AccCode = '2202'").Length);
			// Row 3 now holds unsaved input only; deleting it clears it locally, shows no message
			// and leaves the file byte for byte the same.
			Edit(3, "AccCode", "9");
			string saved = File.ReadAllText(_DataFile);
			Assert.IsNull(Message(delegate { Click("DelButton"); }));
			Assert.IsNull(_Grid[3, "AccCode"]);
			Assert.AreEqual(_Grid.Rows.Fixed + _Grid.DataRows, _Grid.Rows.Count);
			Assert.AreEqual(saved, File.ReadAllText(_DataFile));
		}

		[Test]
		public void UserWithoutRightGetsReadOnlyGrid()
		{
			// A user without the function right still sees the data but cannot edit or delete.
			Open("guest");
			Assert.IsFalse(_Grid.AllowEditing);
			Assert.IsFalse(Button("DelButton").Enabled);
			Assert.AreEqual("1122", _Grid[1, "AccCode"]);
		}

		[Test]
		public void PrintDocumentHasPagesForGridRows()
		{
			Open("admin");
			PrintDocument document = _Form.GridPrintDocument(_Form.InputControlsStylesCode, _Grid);
			Assert.AreEqual(1, PreviewPages(document));
			// With 200 rows the grid overflows a page, and a second run gives the same count
			// because BeginPrint resets the row cursor.
			_Grid.Rows.Count = 200;
			int pages = PreviewPages(document);
			Assert.Greater(pages, 2);
			Assert.AreEqual(pages, PreviewPages(document));
		}

		private static int PreviewPages(PrintDocument document)
		{
			// PreviewPrintController renders pages in memory, so Print sends nothing to a printer
			// and GetPreviewPageInfo counts the pages.
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			document.Print();
			return controller.GetPreviewPageInfo().Length;
		}

		[Test]
		public void HelpButtonShowsHelpText()
		{
			Open("admin");
			// The help button is expected to show a message box whose text starts with the screen
			// title.
			StringAssert.StartsWith("账龄账户设置", Message(delegate { Click("SysHelpButton"); }));
		}
	}
}
