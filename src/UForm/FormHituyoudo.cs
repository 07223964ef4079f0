/*
 * Copies rows of a chosen EFN% table into a matching EFT% table, repeating each source row over
 * consecutive dates written into its field at index 23. On load, two grids list the EFN% tables of
 * the database named by the HituyoudoDB setting. The run button passes the selections to
 * DataExpansion, which picks DataExpansion2020 or DataExpansion2022 by the table name's last four
 * digits. Both paths may create the target through CreateTable, then hand a header-plus-rows list
 * to InsertData1 once per source row. InsertData1 fills the shared sql buffer, which is sized at
 * load.
 */
using SysKobo.Controls;
using SysKobo.DBService;
using SysKobo.Forms;
using SysKobo.Stdlib;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DBBrowser.InPort;

namespace MedicalUse.UForm
{
	public class FormHituyoudo : formViewBase
	{
		/// <summary>
		/// Key under the form's Name section of the ini file that stores the checkBox2 state.
		/// </summary>
		private const string strNextMoon = "nextmoon";

		private string HituyoudoDB = string.Empty;

		/// <summary>
		/// Ini section names that DataExpansion2020 walks in order, reading tenkai, days and kcode
		/// from each.
		/// </summary>
		private string[] IniApp = new string[]
		{
			"A72",
			"A81",
			"C161",
			"C171",
			"C181",
			"C191",
			"C201",
			"C211",
			"C221",
			"C222",
			"C223",
			"C231",
			"C241"
		};

		/// <summary>
		/// Shared statement buffer, created in FormHituyoudo_Load with sqlcnt slots; used by the
		/// table query and overwritten by every InsertData1 call.
		/// </summary>
		private string[] sql;

		/// <summary>
		/// Sets both the buffer size and the most data rows one InsertData1 call can write. Because
		/// the buffer is sized at load, raising this value later makes InsertData1 index past the
		/// array.
		/// </summary>
		public int sqlcnt = 40;

		private IContainer components;

		private DataGridView dataGridView1;

		private Label label1;

		private Button button41;

		private Button button40;

		private CheckBox checkBox1;

		private DataGridView dataGridView2;

		private CheckBox checkBox2;

		public FormHituyoudo()
		{
			InitializeComponent();
		}

		private void FormHituyoudo_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			{
				form_Init(Tool.GetIniFile("LocalSQL"), true);
				sql = new string[sqlcnt];
				// Default query. It stays in place only when the database is neither Oracle nor
				// SQLite; the branches below replace it and sort descending.
				sql[0] = " select ";
				sql[0] += " name AS テーブル名 ";
				sql[0] += " ,sql ";
				sql[0] += " from sqlite_master ";
				sql[0] += " where type='table' ";
				sql[0] += " and   tbl_name like 'EFN%' ";
				sql[0] += " order by name ";
				ViewHelper = new DataGridViewHelper(this, null, GetImageList());
				ViewHelper.dataGridView_SetContextMenuStrip(dataGridView1);
				ViewHelper.dataGridView_RowPost(dataGridView1);
				ViewHelper.dataGridView_RowPost(dataGridView2);
				HituyoudoDB = Tool.GetAppSettings("HituyoudoDB", "local_dpc");
				websqlcmd ws = dbsvex.SetDataServer(this, HituyoudoDB);
				try
				{
					if (dbsvex.IsServiceError(ws))
					{
						errinfo.MsgShow(this, ws);
						return;
					}
					else
					{
						if (ws.DBType == DBparam.DBT.ORACLE)
						{
							sql[0] = " select ";
							sql[0] += " TABLE_NAME AS テーブル名 ";
							// Oracle gives no DDL text here, so this column is null and the
							// expansion methods fetch the DDL themselves with dbms_metadata.
							sql[0] += " , null sql ";
							sql[0] += " from user_tables ";
							sql[0] += " where TABLE_NAME like 'EFN%' ";
							sql[0] += " order by TABLE_NAME desc ";
						}
						else if (ws.DBType == DBparam.DBT.SQLITE)
						{
							sql[0] = " select ";
							sql[0] += " name AS テーブル名 ";
							sql[0] += " ,sql ";
							sql[0] += " from sqlite_master ";
							sql[0] += " where type='table' ";
							sql[0] += " and   tbl_name like 'EFN%' ";
							sql[0] += " order by name desc ";
						}
						DataSet dataSet = ws.fill(sql);
						if (dbsvex.IsServiceError(ws))
						{
							errinfo.MsgShow(this, ws);
							return;
						}
						// Each grid gets its own DataTable copy, so the two lists can be selected
						// independently.
						ViewHelper.SetDataGridView(dataGridView1, dataSet.Tables[0].Copy(), Name, bIndex: true);
						ViewHelper.ColumnsHide(dataGridView1, "sql");
						ViewHelper.SetDataGridView(dataGridView2, dataSet.Tables[0].Copy(), Name, bIndex: true);
						ViewHelper.ColumnsHide(dataGridView2, "sql");
						dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
						dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
					}
				}
				finally
				{
					ws?.Dispose();
				}
				// Setting Checked raises CheckedChanged when the value changes, so the handler
				// writes the same value back to the ini file and sets the grid's visibility.
				checkBox2.Checked = iniFile.GetIniBool(Name, strNextMoon);
				dataGridView2.Visible = checkBox2.Checked;
			}
		}

		private void button40_Click(object sender, EventArgs e)
		{
			string[] array = new string[2]
			{
				ViewHelper.dataGridToColumnData(dataGridView1, "テーブル名"),
				ViewHelper.dataGridToColumnData(dataGridView2, "テーブル名")
			};
			// The SQL text always comes from the first grid, because only the first table is used
			// to create the target.
			string sql = ViewHelper.dataGridToColumnData(dataGridView1, "SQL");
			if (!checkBox2.Checked)
			{
				DataExpansion(bCreat: true, array[0], array[0], sql);
			}
			else
			{
				if (array[0] == array[1])
				{
					if (MessageYesNo("同じデータですがよろしいですか？") != DialogResult.Yes)
					{
						return;
					}
					DataExpansion(bCreat: true, array[0], array[0], sql);
				}
				else
				{
					// The first call creates the target from the first table and fills it. The
					// second call skips creation and reads the second table, but writes into the
					// target named from the first table. The first table's suffix also chooses the
					// expansion path for both calls.
					DataExpansion(bCreat: true, array[0], array[0], sql);
					DataExpansion(bCreat: false, array[0], array[1], sql);
				}
			}
			MessageInfo("終了しました");
			// Runs even when an expansion stopped on an error, because DataExpansion returns
			// nothing.
			base.DialogResult = DialogResult.OK;
			Close();
		}

		public string SubstringRight(string target, int length)
		{
			// Throws ArgumentOutOfRangeException when length exceeds the string's length.
			return target.Substring(target.Length - length, length);
		}

		private void DataExpansion(bool bCreat, string strTable0, string strTable1, string strSQL)
		{
			// For example, "EFN_2203" gives 2203 and takes the 2020 path, while "EFN_2204" gives
			// 2204 and takes the 2022 path.
			int yymm = Tool.atoi(SubstringRight(strTable0, 4));
			if (yymm < 2204)
			{
				DataExpansion2020(bCreat, strTable0, strTable1, strSQL);
			}
			else
			{
				DataExpansion2022(bCreat, strTable0, strTable1, strSQL);
			}
		}

		private void DataExpansion2022(bool bCreat, string strTable0, string strTable1, string strSQL)
		{
			// The target name swaps EFN_ for EFT_, and the DDL text is changed the same way so the
			// CREATE statement names the target.
			string strTableName = strTable0.Replace("EFN_", "EFT_");
			strSQL = strSQL.Replace("EFN_", "EFT_");
			string dateFormat = "yyyyMMdd";
			int days = 0;
			using (websqlcmd websqlcmd = dbsvex.SetDataServer(this, HituyoudoDB))
			using (new CCursor(this))
			{
				if (dbsvex.IsServiceError(websqlcmd))
				{
					errinfo.MsgShow(this, websqlcmd);
					return;
				}
				if (bCreat)
				{
					if (websqlcmd.DBType == DBparam.DBT.ORACLE)
					{
						// The source table's name is embedded in a literal with quotes doubled,
						// and the returned DDL replaces the grid's SQL text.
						strSQL = " select dbms_metadata.get_ddl('TABLE','" + strTable1.Replace("'", "''") + "') SQL from dual ";
						strSQL = websqlcmd.ExecuteScalar(strSQL);
						strSQL = strSQL.Replace("EFN_", "EFT_");
					}
					if (!CreateTable(websqlcmd, strTableName, strSQL))
					{
						if (dbsvex.IsServiceError(websqlcmd))
						{
							errinfo.MsgShow(this, websqlcmd);
						}
						return;
					}
				}
				// Each master row with EXPANDDAYS above 1 and DIVISION 'C' supplies one code and
				// the number of dates to expand.
				string text = " select * from " + websqlcmd.TableNameModify("MV_MASTER");
				text += " where EXPANDDAYS > 1 ";
				text += " and   DIVISION = 'C' ";
				DataSet dataSet = websqlcmd.fill1(text);
				if (dbsvex.IsServiceError(websqlcmd))
				{
					errinfo.MsgShow(this, websqlcmd);
					return;
				}
				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					int expandDays = Tool.atoi(row["EXPANDDAYS"].ToString());
					string kikinCd = row["KIKINCD"].ToString();
					text = " select * from " + websqlcmd.TableNameModify(strTable1);
					text = text + " where レセプト電算コード in " + string.Format("('{0}')", kikinCd.Replace("'", "''"));
					DataSet dataSet2 = websqlcmd.fill1(text);
					if (dbsvex.IsServiceError(websqlcmd))
					{
						errinfo.MsgShow(this, websqlcmd);
						// Break ends the loop over master rows and so the method; rows already
						// inserted stay.
						break;
					}
					if (dataSet2.Tables[0].Rows.Count <= 0)
					{
						continue;
					}
					ArrayList arrayList = new ArrayList();
					string[] array = new string[dataSet2.Tables[0].Columns.Count];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = dataSet2.Tables[0].Columns[i].ColumnName;
					}
					// The first list entry holds the column names, which InsertData1 uses as its
					// column list. It is cloned because array is reused for values.
					arrayList.Add(array.Clone());
					foreach (DataRow row2 in dataSet2.Tables[0].Rows)
					{
						days = expandDays;
						for (int j = 0; j < array.Length; j++)
						{
							array[j] = row2[j].ToString();
						}
						// Index 23 is the date that gets expanded; ParseExact throws
						// FormatException when the value is not yyyyMMdd, and nothing here catches
						// it.
						DateTime dateTime = DateTime.ParseExact(array[23], dateFormat, null);
						if (row2["退院年月日"].ToString() == "00000000")
						{
							dateTime.AddDays(days);
						}
						else
						{
							DateTime.ParseExact(row2["退院年月日"].ToString(), dateFormat, null);
						}
						// With an empty code the loop starts at day +1 and adds days-1 rows;
						// otherwise it starts at day +0. For example, days=3 gives dates +1,+2 in
						// the first case and +0,+1,+2 in the second. If days is at most the offset,
						// only the header remains and no row is written.
						int offset = (string.IsNullOrEmpty(kikinCd) ? 1 : 0);
						for (int k = 0; k < days - offset; k++)
						{
							array[23] = dateTime.AddDays(k + offset).ToString(dateFormat);
							// Cloned on each step because array[23] is overwritten on the next
							// one.
							arrayList.Add(array.Clone());
						}
						// One insert batch per source row. A false result ends the whole
						// expansion.
						if (!InsertData1(websqlcmd, strTableName, arrayList))
						{
							return;
						}
					}
				}
			}
		}

		private void DataExpansion2020(bool bCreat, string strTable0, string strTable1, string strSQL)
		{
			string strTableName = strTable0.Replace("EFN_", "EFT_");
			strSQL = strSQL.Replace("EFN_", "EFT_");
			string dateFormat = "yyyyMMdd";
			int days = 0;
			using (websqlcmd websqlcmd = dbsvex.SetDataServer(this, HituyoudoDB))
			using (new CCursor(this))
			{
				if (dbsvex.IsServiceError(websqlcmd))
				{
					errinfo.MsgShow(this, websqlcmd);
					return;
				}
				if (bCreat)
				{
					if (websqlcmd.DBType == DBparam.DBT.ORACLE)
					{
						strSQL = " select dbms_metadata.get_ddl('TABLE','" + strTable1.Replace("'", "''") + "') SQL from dual ";
						strSQL = websqlcmd.ExecuteScalar(strSQL);
						strSQL = strSQL.Replace("EFN_", "EFT_");
					}
					if (!CreateTable(websqlcmd, strTableName, strSQL))
					{
						if (dbsvex.IsServiceError(websqlcmd))
						{
							errinfo.MsgShow(this, websqlcmd);
						}
						return;
					}
				}
				string text = string.Empty;
				for (int i = 0; i < IniApp.Length; i++)
				{
					// tenkai 0 disables a section. Any other value enables it, and 1 also turns on
					// the digit check below.
					int tenkai = iniFile.GetIniInt(IniApp[i], "tenkai");
					int iniDays = iniFile.GetIniInt(IniApp[i], "days");
					string kcode = iniFile.GetIniString(IniApp[i], "kcode");
					if (tenkai == 0)
					{
						continue;
					}
					if (websqlcmd.DBType == DBparam.DBT.ORACLE)
					{
						if (string.IsNullOrEmpty(kcode))
						{
							// With no kcode, the codes come from V_MASTER rows whose KBN equals
							// the section name. Oracle identifiers are double-quoted here and
							// SQLite ones bracketed.
							text = " select * from \"" + strTable1 + "\" ";
							text = text + " where レセプト電算コード in ( select KCODE  from \"V_MASTER\" WHERE KBN = '" + IniApp[i] + "' group by KCODE ) ";
						}
						else
						{
							text = " select a.* from \"" + strTable1 + "\" a ";
							text += " left join \"WARD\" w on w.病棟コード = a.病棟コード ";
							// kcode is placed into IN ( ) unchanged, so the ini value must already
							// be a SQL list such as '111','222'. Only rows whose admission date
							// equals the performed date, in ward types 1 or 4, are taken.
							text = text + " where a.レセプト電算コード in ( " + kcode + " ) ";
							text += " and   a.入院年月日 = a.実施年月日 ";
							text += " and   w.タイプ in ( 1 , 4 ) ";
						}
					}
					else if (websqlcmd.DBType == DBparam.DBT.SQLITE)
					{
						if (string.IsNullOrEmpty(kcode))
						{
							text = " select * from [" + strTable1 + "] ";
							text = text + " where レセプト電算コード in ( select KCODE  from [V_MASTER] WHERE KBN = '" + IniApp[i] + "' group by KCODE ) ";
						}
						else
						{
							text = " select a.* from [" + strTable1 + "] a ";
							text += " left join [WARD] w on w.病棟コード = a.病棟コード ";
							text = text + " where a.レセプト電算コード in ( " + kcode + ") ";
							text += " and   a.入院年月日 = a.実施年月日 ";
							text += " and   w.タイプ in ( 1 , 4 ) ";
						}
					}
					DataSet dataSet = websqlcmd.fill1(text);
					if (dbsvex.IsServiceError(websqlcmd))
					{
						errinfo.MsgShow(this, websqlcmd);
						break;
					}
					if (dataSet.Tables[0].Rows.Count <= 0)
					{
						continue;
					}
					ArrayList arrayList = new ArrayList();
					string[] array = new string[dataSet.Tables[0].Columns.Count];
					for (int j = 0; j < array.Length; j++)
					{
						array[j] = dataSet.Tables[0].Columns[j].ColumnName;
					}
					arrayList.Add(array.Clone());
					foreach (DataRow row in dataSet.Tables[0].Rows)
					{
						days = iniDays;
						// When days is below 1, each row's 行為回数 gives its own count. With tenkai
						// 1, rows whose 病院点数マスタコード has a non-digit are skipped. An empty code
						// passes, because All is true on an empty string.
						if (iniDays < 1)
						{
							if (tenkai == 1 && !row["病院点数マスタコード"].ToString().All(char.IsDigit))
							{
								continue;
							}
							days = Tool.atoi(row["行為回数"].ToString());
						}
						for (int k = 0; k < array.Length; k++)
						{
							array[k] = row[k].ToString();
						}
						DateTime dateTime = DateTime.ParseExact(array[23], dateFormat, null);
						if (row["退院年月日"].ToString() == "00000000")
						{
							dateTime.AddDays(days);
						}
						else
						{
							DateTime.ParseExact(row["退院年月日"].ToString(), dateFormat, null);
						}
						// For example, days 0 from the ini file, 行為回数 "5" and an empty kcode give
						// offset 1 and four rows, dated +1 to +4 from the index-23 date.
						int offset = (string.IsNullOrEmpty(kcode) ? 1 : 0);
						for (int l = 0; l < days - offset; l++)
						{
							array[23] = dateTime.AddDays(l + offset).ToString(dateFormat);
							arrayList.Add(array.Clone());
						}
						if (!InsertData1(websqlcmd, strTableName, arrayList))
						{
							return;
						}
					}
				}
			}
		}

		protected bool InsertData1(websqlcmd wSrv, string strTempName, ArrayList arrCsvData)
		{
			string text = string.Empty;
			// Entry 0 must be the header; data rows start at index 1.
			string[] array = (string[])arrCsvData[0];
			string sqlIns = string.Empty;
			string sqlValues = string.Empty;
			int next = 1;
			for (int i = 0; i < sqlcnt; i++)
			{
				// Unused slots are cleared so no statement from an earlier batch is run again.
				if (next >= arrCsvData.Count)
				{
					sql[i] = string.Empty;
					continue;
				}
				string[] values = (string[])arrCsvData[next];
				text = string.Empty;
				int j;
				if (wSrv.DBType == DBparam.DBT.SQLITE)
				{
					sqlIns = " INSERT INTO [" + strTempName + "] ( ";
					sqlValues = " VALUES ( ";
					for (j = 0; j < values.Length; j++)
					{
						// Empty values are left out of both lists. For example, header c1,c2,c3
						// with values A,"",x'y gives INSERT INTO [T] ( [c1], [c3] ) VALUES ( 'A',
						// 'x''y' ).
						if (values[j] != string.Empty)
						{
							sqlIns = sqlIns + text + " [" + array[j].TrimEnd() + "]";
							sqlValues = sqlValues + text + " '" + values[j].TrimEnd().Replace("'", "''") + "'";
							text = ", ";
						}
					}
					sqlIns += " ) ";
					sqlValues += " ) ";
					sql[i] = sqlIns + sqlValues;
					next++;
					continue;
				}
				// Every database type other than SQLite takes this double-quoted form.
				sqlIns = " INSERT INTO  \"" + strTempName + "\"  ( ";
				sqlValues = " VALUES ( ";
				for (j = 0; j < values.Length; j++)
				{
					if (values[j] != string.Empty)
					{
						sqlIns = sqlIns + text + "  \"" + array[j].TrimEnd() + "\" ";
						sqlValues = sqlValues + text + " '" + values[j].TrimEnd().Replace("'", "''") + "'";
						text = ", ";
					}
				}
				sqlIns += " ) ";
				sqlValues += " ) ";
				sql[i] = sqlIns + sqlValues;
				next++;
			}
			wSrv.ExecuteNonQuery(sql);
			if (dbsvex.IsServiceError(wSrv))
			{
				errinfo.MsgShow(this, wSrv);
			}
			// Resetting the list to just the header lets the caller append the next source row's
			// dates. Entries past sqlcnt are not written.
			arrCsvData.Clear();
			arrCsvData.Add(array.Clone());
			return !wSrv.ws_errorFlg;
		}

		protected bool CreateTable(websqlcmd wSrv, string strTempName, string CreateSQL)
		{
			try
			{
				using (TableOperation tableOperation = new TableOperation())
				{
					// A result of 1 counts as success without running CreateSQL, and 0 counts as
					// failure. Any other value checks for a service error and then runs the DDL.
					int purge = tableOperation.PurgeTable(this, wSrv, strTempName);
					if (purge == 1)
					{
						return true;
					}
					if (purge == 0)
					{
						return false;
					}
					if (dbsvex.IsServiceError(wSrv))
					{
						return false;
					}
					wSrv.ExecuteNonQuery1(CreateSQL);
					if (dbsvex.IsServiceError(wSrv))
					{
						errinfo.MsgShow(this, wSrv);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				errinfo.MsgShow(this, ex);
				return false;
			}
			return true;
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			// Stores the state as "True" or "False" text, which FormHituyoudo_Load reads back with
			// GetIniBool.
			iniFile.WriteIniString(Name, strNextMoon, checkBox2.Checked.ToString());
			dataGridView2.Visible = checkBox2.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: two read-only, full-row, single-select grids; Cancel button set to
		/// DialogResult.Cancel; run button wired to button40_Click; checkBox2 and Load wired to
		/// their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHituyoudo));
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.label1 = new System.Windows.Forms.Label();
			this.button41 = new System.Windows.Forms.Button();
			this.button40 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.dataGridView2 = new System.Windows.Forms.DataGridView();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Location = new System.Drawing.Point(12, 33);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(504, 175);
			this.dataGridView1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "当該ＥＦファイル一覧";
			// 
			// button41
			// 
			this.button41.BackColor = System.Drawing.SystemColors.Control;
			this.button41.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button41.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button41.ForeColor = System.Drawing.Color.Black;
			this.button41.Location = new System.Drawing.Point(207, 476);
			this.button41.Name = "button41";
			this.button41.Size = new System.Drawing.Size(137, 31);
			this.button41.TabIndex = 5;
			this.button41.Text = "キャンセル";
			this.button41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button41.UseVisualStyleBackColor = true;
			// 
			// button40
			// 
			this.button40.BackColor = System.Drawing.SystemColors.Control;
			this.button40.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.button40.ForeColor = System.Drawing.Color.Black;
			this.button40.Location = new System.Drawing.Point(378, 476);
			this.button40.Name = "button40";
			this.button40.Size = new System.Drawing.Size(137, 31);
			this.button40.TabIndex = 6;
			this.button40.Text = "展開実行";
			this.button40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button40.UseVisualStyleBackColor = true;
			this.button40.Click += new System.EventHandler(this.button40_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(15, 476);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(150, 16);
			this.checkBox1.TabIndex = 7;
			this.checkBox1.Text = "翌月分のデータも展開する";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			// 
			// dataGridView2
			// 
			this.dataGridView2.AllowUserToAddRows = false;
			this.dataGridView2.AllowUserToDeleteRows = false;
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.Location = new System.Drawing.Point(12, 263);
			this.dataGridView2.MultiSelect = false;
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.ReadOnly = true;
			this.dataGridView2.RowTemplate.Height = 21;
			this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView2.Size = new System.Drawing.Size(504, 175);
			this.dataGridView2.TabIndex = 9;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(14, 243);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(257, 16);
			this.checkBox2.TabIndex = 10;
			this.checkBox2.Text = "先月のEFファイルを使用し月を跨ぐデータも含める";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// FormHituyoudo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(527, 523);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.dataGridView2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.button41);
			this.Controls.Add(this.button40);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGridView1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHituyoudo";
			this.Text = "看護必要度ー展開処理";
			this.Load += new System.EventHandler(this.FormHituyoudo_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
