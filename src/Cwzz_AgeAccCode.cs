/*
 * Maintains a grid of aging-account settings: it loads the rows a server query returns when the
 * form opens, and saves each edited row back when the user leaves it. Load sets the server
 * operation codes and the style code, initializes the input controls, turns off editing and row
 * deletion for users without the edit right, and then queries. Leaving a row fires RowEditChange,
 * which requires exactly one of three analysis-category flags before SaveRow inserts or updates
 * the row; any failure cancels the move and keeps that row current. The SortID cell ties these
 * paths together: an empty cell means the row exists only in the grid, and a filled one means it
 * has a server copy to update or delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 账龄账户设置设置>
	/// </summary>
	public class Cwzz_AgeAccCode : FrmBaseInput
	{
		/// <summary>
		/// Count of analysis-category flags set on the row being checked; SelectColsJudge resets it
		/// to zero before each count.
		/// </summary>
		private int iSelectCols = 0;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        private System.Windows.Forms.ToolBarButton toolBarButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Its DataTableName matches the "BaseSetDataTable" table that QueryOperation takes from
        /// the server result and binds as the grid's data source.
        /// </summary>
        private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
        public System.Windows.Forms.ImageList imageListBase;
        public System.Windows.Forms.ToolBar toolBarBase;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Cwzz_AgeAccCode()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_AgeAccCode));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
            this.PrintButton = new System.Windows.Forms.ToolBarButton();
            this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.toolBarBase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(656, 42);
            this.panel1.TabIndex = 13;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                            this.PrintSetButton,
                                                                                            this.PrintButton,
                                                                                            this.PrintViewButton,
                                                                                            this.toolBarButton,
                                                                                            this.DelButton,
                                                                                            this.toolBarButton1,
                                                                                            this.SysHelpButton,
                                                                                            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
            this.toolBarBase.Divider = false;
            this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarBase.DropDownArrows = true;
            this.toolBarBase.ImageList = this.imageListBase;
            this.toolBarBase.Location = new System.Drawing.Point(10, 1);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.ShowToolTips = true;
            this.toolBarBase.Size = new System.Drawing.Size(657, 43);
            this.toolBarBase.TabIndex = 13;
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // PrintSetButton
            // 
            this.PrintSetButton.ImageIndex = 1;
            this.PrintSetButton.Tag = "PrintSetButton";
            this.PrintSetButton.Text = "设置";
            this.PrintSetButton.ToolTipText = "打印设置";
            // 
            // PrintButton
            // 
            this.PrintButton.ImageIndex = 0;
            this.PrintButton.Tag = "PrintButton";
            this.PrintButton.Text = "打印";
            this.PrintButton.ToolTipText = "打印当前表格内容";
            // 
            // PrintViewButton
            // 
            this.PrintViewButton.ImageIndex = 2;
            this.PrintViewButton.Tag = "PrintViewButton";
            this.PrintViewButton.Text = "预览";
            this.PrintViewButton.ToolTipText = "打印预览";
            // 
            // toolBarButton
            // 
            this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 5;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删行";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // imageListBase
            // 
            this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.panel2.Controls.Add(this.gridInputAddRow);
            this.panel2.Location = new System.Drawing.Point(0, 46);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(656, 384);
            this.panel2.TabIndex = 17;
            // 
            // gridInputAddRow
            // 
            this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridInputAddRow.BackColor = System.Drawing.SystemColors.Window;
            this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
            this.gridInputAddRow.Colmns = null;
            this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
            this.gridInputAddRow.CopyOperation = false;
            this.gridInputAddRow.DataRows = 8;
            this.gridInputAddRow.DataTableName = "BaseSetDataTable";
            this.gridInputAddRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInputAddRow.FixedRowHeigth = 21;
            this.gridInputAddRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridInputAddRow.GridDataSource = null;
            this.gridInputAddRow.GridStylesCode = "";
            this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridInputAddRow.Location = new System.Drawing.Point(0, 0);
            this.gridInputAddRow.Name = "gridInputAddRow";
            this.gridInputAddRow.OperationState = 0;
            this.gridInputAddRow.Print = false;
            this.gridInputAddRow.ReferenceDataOperation = false;
            this.gridInputAddRow.Resume = true;
            this.gridInputAddRow.ReturnData = true;
            this.gridInputAddRow.RowHeigth = 21;
            this.gridInputAddRow.Rows.Count = 9;
            this.gridInputAddRow.SelectColumnName = "";
            this.gridInputAddRow.ShowDelete = false;
            this.gridInputAddRow.ShowErrMessage = false;
            this.gridInputAddRow.ShowFixedRowInput = false;
            this.gridInputAddRow.ShowInsert = false;
            this.gridInputAddRow.ShowSelectColumn = false;
            this.gridInputAddRow.ShowSumGrid = false;
            this.gridInputAddRow.Size = new System.Drawing.Size(656, 384);
            this.gridInputAddRow.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tH" +
                "ighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlig" +
                "ht;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWo" +
                "rkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeCol" +
                "or:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{Back" +
                "Color:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;For" +
                "eColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{" +
                "BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark" +
                ";ForeColor:White;}\t");
            this.gridInputAddRow.StylesData = null;
            this.gridInputAddRow.StylesDataColmns = null;
            this.gridInputAddRow.StylesDatas = null;
            this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridInputAddRow.SumLabel = "";
            this.gridInputAddRow.TabIndex = 16;
            this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
            // 
            // Cwzz_AgeAccCode
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(656, 429);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "Cwzz_AgeAccCode";
            this.StateExplain = false;
            this.Load += new System.EventHandler(this.Cwzz_AgeAccCode_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Key passed to CommonlyInputInitialize and to the three print operations, so the grid
		/// setup and the printouts use the same style code.
		/// </summary>
		private string _InputControlsStylesCode  =  string.Empty;

		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[Description("控件组外观编码"),Category("新增")]
		public string InputControlsStylesCode
		{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode=value;}
		}

        
        /// <summary>
        /// Grid column whose cell holds the server-side ID; SaveRow and DeleteRowOperation check it
        /// for null to tell unsaved rows from stored ones.
        /// </summary>
        private string _OperationColumnID = string.Empty;

        /// <summary>
        /// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
        /// </summary>
        [Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),Category("新增")]
        public string OperationColumnID
        {
            get{return _OperationColumnID;}
            set{_OperationColumnID=value;}
        }
        
        
		private string _QueryConditionCode    =  string.Empty;
		private string _QueryConditionName    =  string.Empty;
		private string _QueryConditionCodeText    =  string.Empty;
		private string _QueryConditionNameText    =  string.Empty;
		private string _ServerQueryOperationObjectCode    =  string.Empty;
		private string _ServerInsertOperationObjectCode    =  string.Empty;
		private string _ServerUpdateOperationObjectCode    =  string.Empty;
		private string _ServerDelOperationObjectCode    =  string.Empty;

		/// <summary>
		/// 查询条件代码
		/// </summary>
		[Description("查询条件代码"),Category("新增")]
			public string QueryConditionCode
		{
			get{return _QueryConditionCode;}
			set{_QueryConditionCode=value;}
		}

		/// <summary>
		/// 查询条件名称
		/// </summary>
		[Description("查询条件名称"),Category("新增")]
			public string QueryConditionName
		{
			get{return _QueryConditionName;}
			set{_QueryConditionName=value;}
		}


		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[Description("查询条件代码内容"),Category("新增")]
			public string QueryConditionCodeText
		{
			get{return _QueryConditionCodeText;}
			set{_QueryConditionCodeText=value;}
		}


		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[Description("查询条件名称内容"),Category("新增")]
			public string QueryConditionNameText
		{
			get{return _QueryConditionNameText;}
			set{_QueryConditionNameText=value;}
		}
        
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[Description("Server端进行查询操作的对象代码"),Category("新增")]
			public string ServerQueryOperationObjectCode
		{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[Description("Server端进行插入操作的对象代码"),Category("新增")]
			public string ServerInsertOperationObjectCode
		{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[Description("Server端进行修改操作的对象代码"),Category("新增")]
			public string ServerUpdateOperationObjectCode
		{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[Description("Server端进行删除操作的对象代码"),Category("新增")]
			public string ServerDelOperationObjectCode
		{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode=value;}
		}

		/// <summary>
		/// The codes must be assigned before CommonlyInputInitialize and QueryOperation run,
		/// because both read them.
		/// </summary>
		private void Cwzz_AgeAccCode_Load(object sender, System.EventArgs e)
		{
			//初始网格文件
			OperationColumnID=@"SortID";
			ServerQueryOperationObjectCode=	"Cwzz_AgeAccCode_QueryAll";
			ServerInsertOperationObjectCode="Cwzz_AgeAccCode_Insert";
			ServerUpdateOperationObjectCode="Cwzz_AgeAccCode_Update";
			ServerDelOperationObjectCode=	"Cwzz_AgeAccCode_Delete";
			InputControlsStylesCode=		"Cwzz_AgeAccCode"; 

			CommonlyInputInitialize(InputControlsStylesCode,0);
            
			//增加权限判断(非权限用户不能修改数据)2004/02/11
			if(!SecurityOperation())
			{
				//不能修改列
				this.gridInputAddRow.AllowEditing = false;
				//不显示"删行"按钮
				DelButton.Enabled=false;
			}
			
			//列表查询
			QueryOperation();
        }

        /// <summary>
        /// Sends a request that carries only the query operation code. On success the
        /// "BaseSetDataTable" result replaces the grid's data; on failure the message in the first
        /// "Exception" row is shown and the grid keeps what it had.
        /// </summary>
        public void QueryOperation()
		{
			AccessDataSet sDataSet=new AccessDataSet();
			DataSet ResultSet=new DataSet();
            
			DataSet UpdateSet=sDataSet.CreatInDataSet(ServerQueryOperationObjectCode);

			if(StaticVariable.sZENLEREXWebService.Execute(UpdateSet,ref ResultSet))
			{
				this.gridInputAddRow.GridDataSource = ResultSet.Tables["BaseSetDataTable"];
			}
			else
			{
				MessageWindow.Show(ResultSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Buttons are matched by their Tag strings. The two separators have no Tag, so the null
		/// check makes clicks on them do nothing.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null) return;
			switch(e.Button.Tag.ToString())
			{
				case "DelButton":
					DeleteRowOperation();
					break;

				case "SysHelpButton":
					// Help is raised through the form's own key handling, so the button and the F1
					// key take the same path.
					this.OnKeyDown(new KeyEventArgs(Keys.F1));
					break;
                
                case "ExitButton":
                    // Moving to row 0 before closing changes the current row, so the usual
                    // validation and save of an edited row runs first. If that save is cancelled,
                    // the row stays current and the form stays open.
                    this.gridInputAddRow.Row=0;
                    if(this.gridInputAddRow.Row==0) this.Close();
					break;

				case "PrintSetButton":
					PrintSetButtonOperation();
					break;
				case "PrintButton":
					PrintButtonOperation();
					break;
				case "PrintViewButton":
					PrintViewButtonOperation();
					break;
				
				default:
					break;
			}
		}
        #region 打印
		//  打印设置
		private void PrintSetButtonOperation()
		{
			this.PrintSetupOperation(InputControlsStylesCode);
		}

		//  打印预览
		private void PrintViewButtonOperation()
		{
			this.PrintViewOperation(InputControlsStylesCode,gridInputAddRow);
		}

		//  打印
		private void PrintButtonOperation()
		{
			this.PrintOperation(InputControlsStylesCode,gridInputAddRow);
		}

        #endregion
        
		
		/// <summary>
		/// Runs when the current row changes after an edit. e.Row is the row being left, so setting
		/// Row back to it after cancelling keeps the user on the invalid or unsaved row.
		/// </summary>
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			if(!SelectColsJudge(e.Row))
			{
				e.Cancel=true;
				this.gridInputAddRow.Row=e.Row;
				return;
			}
			
            
			//修改表格数据
			if(!SaveRow(e.Row))
			{
				e.Cancel=true;
				this.gridInputAddRow.Row=e.Row;
				//重复项光标定位该列
				if(ErrorCode=="206")
				{
					// Only the update path sets ErrorCode. A duplicate on the insert path
					// therefore does not move the cursor. AccCode is the column that must be unique.
					this.gridInputAddRow.Col=this.gridInputAddRow.Cols["AccCode"].Index;
					ErrorCode="";
				}
			}
		}
        /// <summary>
        /// Set only when an update fails, read by RowEditChange, and cleared there after the "206"
        /// case moves the cursor.
        /// </summary>
        private string ErrorCode = "";
		/// <summary>
		/// Returns true once the row is stored on the server. A null ID cell sends the row through
		/// the insert operation; otherwise it goes through the update operation.
		/// </summary>
		private bool SaveRow(int CurrentRow)
		{
            //插入操作
            if(this.gridInputAddRow[CurrentRow,OperationColumnID]==null)
			{
				AccessDataSet sDataSet=new AccessDataSet();
				DataSet ResultSet=new DataSet();
				DataSet UpdateSet=sDataSet.CreatInDataSet(ServerInsertOperationObjectCode);
				UpdateSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
                
				if(StaticVariable.sZENLEREXWebService.Execute(UpdateSet,ref ResultSet))
				{
					// The server returns the new ID in the "CurrentID" table. Writing it into the
					// ID cell means the next save of this row takes the update branch instead of
					// inserting it again; for example, a new row that gets back "12" then updates
					// record 12.
					this.gridInputAddRow[CurrentRow,OperationColumnID]=ResultSet.Tables["CurrentID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(ResultSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}

            //修改操作
            else
			{
				AccessDataSet sDataSet=new AccessDataSet();
				DataSet ResultSet=new DataSet();
				DataSet UpdateSet=sDataSet.CreatInDataSet(ServerUpdateOperationObjectCode);
				// The request is the operation code plus one table that holds this row's cell
				// values as the grid reports them.
				UpdateSet.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				if(StaticVariable.sZENLEREXWebService.Execute(UpdateSet,ref ResultSet))
				{
					return true;
				}
				else
				{
					MessageWindow.Show(ResultSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					ErrorCode=ResultSet.Tables["Exception"].Rows[0]["Code"].ToString().Trim();
					return false;
				}
			}
		}

		/// <summary>
		/// Deletes the current row. A row without an ID is only removed from the grid. A stored row
		/// is deleted on the server first and leaves the grid only if that call succeeds, so a
		/// failed delete leaves both copies in place.
		/// </summary>
		private void DeleteRowOperation()
		{
			//下面两种情况禁止删除
			if(this.gridInputAddRow.Rows.Count == this.gridInputAddRow.Rows.Fixed
				|| this.gridInputAddRow.Row == this.gridInputAddRow.Rows.Fixed-1) return;

			// Guard above: with one fixed row, a Rows.Count of 1 means there are no data rows, and
			// Row 0 is the header row, so in both cases nothing is deleted.
			if(this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID]==null)
			{
				this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			}
			else
			{
				AccessDataSet sDataSet=new AccessDataSet();
				DataSet ResultSet=new DataSet();
				DataSet UpdateSet=sDataSet.CreatInDataSet(ServerDelOperationObjectCode);
				
				// The server gets the delete key as a one-row Name/Value table, for example Name
				// "SortID" with the row's ID as Value.
				DataTable QueryCondition=new DataTable("QueryCondition");
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");
				DataRow dr=QueryCondition.NewRow();
				dr["Name"]=this.OperationColumnID;
				dr["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID];
				QueryCondition.Rows.Add(dr);

				UpdateSet.Tables.Add(QueryCondition);

				if(StaticVariable.sZENLEREXWebService.Execute(UpdateSet,ref ResultSet))
				{
					this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
				}
				else
				{
					MessageWindow.Show(ResultSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		//增加权限判断(非权限用户不能修改数据)2004/02/11
		private bool SecurityOperation()
		{
			// Function code for the edit right. When the check fails, Load blocks grid editing and
			// disables the delete button, but the rows are still queried and shown.
			string UserOperationFuncCode="Cwzz_AgeAccCode_Edit";
			return CommonFunction.Security(UserOperationFuncCode);
		}

		//是否选择了其中一个
		private bool SelectColsJudge(int GridCurRow)
		{
			// Each of the three flag cells counts when its trimmed text is "TRUE" in any letter
			// case; a null cell counts as unset. Exactly one flag must be set: for example, a row
			// with both AgeSortAr and AgeSortProject checked gives 2 and is rejected, and a row
			// with none checked gives 0 and is rejected with a different message.
			iSelectCols = 0;
			//应收账
			if(this.gridInputAddRow[GridCurRow,"AgeSortAr"]!=null && this.gridInputAddRow[GridCurRow,"AgeSortAr"].ToString().Trim().ToUpper()=="TRUE")
				iSelectCols++;
			//应付账
			if(this.gridInputAddRow[GridCurRow,"AgeSortAp"]!=null && this.gridInputAddRow[GridCurRow,"AgeSortAp"].ToString().Trim().ToUpper()=="TRUE")
				iSelectCols++;
			//项目账
			if(this.gridInputAddRow[GridCurRow,"AgeSortProject"]!=null && this.gridInputAddRow[GridCurRow,"AgeSortProject"].ToString().Trim().ToUpper()=="TRUE")
				iSelectCols++;
			if(iSelectCols>1)
			{
				MessageWindow.Show("分析类别只能选择一个！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			else if(iSelectCols==0)
			{
				MessageWindow.Show("分析类别至少选择其中一个！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			else return true;
		}
	}
}
