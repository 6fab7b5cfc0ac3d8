/*
 * A dialog that lists signal entries from the file at the caller's DeviceControl m_strSDFPath and
 * writes the chosen entry's device prefix and address into that control's combo box and edit box.
 * The constructor records the control's current values. ControlInitialize then skips to the
 * "[SigData]" line and pulls entries through ReadDeviceInfo until "[SigDataEnd]" or end of file.
 * It filters the entries by the control's device group and preselects the one matching the
 * recorded value. Each selection change updates the control at once, and Cancel puts the recorded
 * values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;

namespace BradeVel.Drivers.DORROZO_MODS
{
	/// <summary>
	/// Signal Name 視窗
	/// </summary>
	public class SignalName : System.Windows.Forms.Form
	{
		//系統常數宣告
		private const ushort DORROZO_MODS_PXH_SERIES = 0;//PXH
		/// <summary>
		/// These model codes are compared with m_usModel in SelectedIndexChange to decide how many
		/// leading characters of an address form the device type.
		/// </summary>
		private const ushort DORROZO_MODS_PXG_SERIES = 1;//PXG
		private const ushort DORROZO_MODS_PXR_NOAUTOFIX_SERIES = 2;//PXR(無自動修正)
		private const ushort DORROZO_MODS_PXR_AUTOFIX_SERIES = 3;//PXR(自動修正)
		private const ushort DORROZO_MODS_PUM_SERIES = 4;//PUM

		//全域變數宣告
		private System.IO.StreamReader m_SReader = null;//Signal Name 檔案指標
		private int m_iWindowWidth;//Signal Name 視窗寬度
		private int m_iWindowHeight;//Signal Name 視窗高度
		/// <summary>
		/// Measured once in ControlInitialize from the designer layout, then used in
		/// ReferenceSizeChange as the smallest gap allowed between the list bottom and btSelect.
		/// </summary>
		private int m_iFixedDistance;//listbox 與 select button 固定距離
		private bool m_bInitialize;//是否為 Initial，若為 Initial，listbox 要捲動

        private ListBox lbSignalName;
        private TextBox tbSearch;
        private Button btSearch;
        private Button btSelect;
        private Button btCancel;
        private System.ComponentModel.Container components = null;

        private DeviceControl m_DeviceControl = new DeviceControl();//裝置控制指標
		private string m_strOldDevice = "";//舊的字串裝置
		private string m_strOldAddress = "";//舊的字串位址
		private string m_strAddress = "";//匯入的字串位址
		private string m_strInfo = "";//匯入的字串說明

		public SignalName(DeviceControl ctr)
		{
			//
			// Windows 表單設計員支援所必須的
			//
			InitializeComponent();
			
			// The old values must be captured before ControlInitialize runs. Preselecting a list
			// item fires SelectedIndexChange, which overwrites these same fields.
			m_DeviceControl = ctr;
			m_strOldDevice = m_DeviceControl.m_ComboDeviceType.Text;
			m_strOldAddress = m_DeviceControl.m_EditAddress.Text;
			
			ControlInitialize();
		}
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			if( disposing )
				{
				if(components != null)
					{
					components.Dispose();
					}
				}
			base.Dispose( disposing );
			}

        #region Windows Form Designer generated code
        /// <summary>
        /// 此為 Designer 支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SignalName));
            this.lbSignalName = new System.Windows.Forms.ListBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.btSelect = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSignalName
            // 
            this.lbSignalName.AccessibleDescription = ((string)(resources.GetObject("lbSignalName.AccessibleDescription")));
            this.lbSignalName.AccessibleName = ((string)(resources.GetObject("lbSignalName.AccessibleName")));
            this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
            this.lbSignalName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbSignalName.BackgroundImage")));
            this.lbSignalName.ColumnWidth = ((int)(resources.GetObject("lbSignalName.ColumnWidth")));
            this.lbSignalName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSignalName.Dock")));
            this.lbSignalName.Enabled = ((bool)(resources.GetObject("lbSignalName.Enabled")));
            this.lbSignalName.Font = ((System.Drawing.Font)(resources.GetObject("lbSignalName.Font")));
            this.lbSignalName.HorizontalExtent = ((int)(resources.GetObject("lbSignalName.HorizontalExtent")));
            this.lbSignalName.HorizontalScrollbar = ((bool)(resources.GetObject("lbSignalName.HorizontalScrollbar")));
            this.lbSignalName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSignalName.ImeMode")));
            this.lbSignalName.IntegralHeight = ((bool)(resources.GetObject("lbSignalName.IntegralHeight")));
            this.lbSignalName.ItemHeight = ((int)(resources.GetObject("lbSignalName.ItemHeight")));
            this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
            this.lbSignalName.Name = "lbSignalName";
            this.lbSignalName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSignalName.RightToLeft")));
            this.lbSignalName.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbSignalName.ScrollAlwaysVisible")));
            this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
            this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
            this.lbSignalName.Visible = ((bool)(resources.GetObject("lbSignalName.Visible")));
            this.lbSignalName.DoubleClick += new System.EventHandler(this.lbDoubleClick);
            this.lbSignalName.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChange);
            // 
            // tbSearch
            // 
            this.tbSearch.AccessibleDescription = ((string)(resources.GetObject("tbSearch.AccessibleDescription")));
            this.tbSearch.AccessibleName = ((string)(resources.GetObject("tbSearch.AccessibleName")));
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbSearch.Anchor")));
            this.tbSearch.AutoSize = ((bool)(resources.GetObject("tbSearch.AutoSize")));
            this.tbSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbSearch.BackgroundImage")));
            this.tbSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbSearch.Dock")));
            this.tbSearch.Enabled = ((bool)(resources.GetObject("tbSearch.Enabled")));
            this.tbSearch.Font = ((System.Drawing.Font)(resources.GetObject("tbSearch.Font")));
            this.tbSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbSearch.ImeMode")));
            this.tbSearch.Location = ((System.Drawing.Point)(resources.GetObject("tbSearch.Location")));
            this.tbSearch.MaxLength = ((int)(resources.GetObject("tbSearch.MaxLength")));
            this.tbSearch.Multiline = ((bool)(resources.GetObject("tbSearch.Multiline")));
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.PasswordChar = ((char)(resources.GetObject("tbSearch.PasswordChar")));
            this.tbSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbSearch.RightToLeft")));
            this.tbSearch.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbSearch.ScrollBars")));
            this.tbSearch.Size = ((System.Drawing.Size)(resources.GetObject("tbSearch.Size")));
            this.tbSearch.TabIndex = ((int)(resources.GetObject("tbSearch.TabIndex")));
            this.tbSearch.Text = resources.GetString("tbSearch.Text");
            this.tbSearch.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbSearch.TextAlign")));
            this.tbSearch.Visible = ((bool)(resources.GetObject("tbSearch.Visible")));
            this.tbSearch.WordWrap = ((bool)(resources.GetObject("tbSearch.WordWrap")));
            // 
            // btSearch
            // 
            this.btSearch.AccessibleDescription = ((string)(resources.GetObject("btSearch.AccessibleDescription")));
            this.btSearch.AccessibleName = ((string)(resources.GetObject("btSearch.AccessibleName")));
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSearch.Anchor")));
            this.btSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSearch.BackgroundImage")));
            this.btSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSearch.Dock")));
            this.btSearch.Enabled = ((bool)(resources.GetObject("btSearch.Enabled")));
            this.btSearch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSearch.FlatStyle")));
            this.btSearch.Font = ((System.Drawing.Font)(resources.GetObject("btSearch.Font")));
            this.btSearch.Image = ((System.Drawing.Image)(resources.GetObject("btSearch.Image")));
            this.btSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.ImageAlign")));
            this.btSearch.ImageIndex = ((int)(resources.GetObject("btSearch.ImageIndex")));
            this.btSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSearch.ImeMode")));
            this.btSearch.Location = ((System.Drawing.Point)(resources.GetObject("btSearch.Location")));
            this.btSearch.Name = "btSearch";
            this.btSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSearch.RightToLeft")));
            this.btSearch.Size = ((System.Drawing.Size)(resources.GetObject("btSearch.Size")));
            this.btSearch.TabIndex = ((int)(resources.GetObject("btSearch.TabIndex")));
            this.btSearch.Text = resources.GetString("btSearch.Text");
            this.btSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.TextAlign")));
            this.btSearch.Visible = ((bool)(resources.GetObject("btSearch.Visible")));
            this.btSearch.Click += new System.EventHandler(this.Search_Click);
            // 
            // btSelect
            // 
            this.btSelect.AccessibleDescription = ((string)(resources.GetObject("btSelect.AccessibleDescription")));
            this.btSelect.AccessibleName = ((string)(resources.GetObject("btSelect.AccessibleName")));
            this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
            this.btSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelect.BackgroundImage")));
            this.btSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelect.Dock")));
            this.btSelect.Enabled = ((bool)(resources.GetObject("btSelect.Enabled")));
            this.btSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelect.FlatStyle")));
            this.btSelect.Font = ((System.Drawing.Font)(resources.GetObject("btSelect.Font")));
            this.btSelect.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.Image")));
            this.btSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.ImageAlign")));
            this.btSelect.ImageIndex = ((int)(resources.GetObject("btSelect.ImageIndex")));
            this.btSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelect.ImeMode")));
            this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
            this.btSelect.Name = "btSelect";
            this.btSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelect.RightToLeft")));
            this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
            this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
            this.btSelect.Text = resources.GetString("btSelect.Text");
            this.btSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.TextAlign")));
            this.btSelect.Visible = ((bool)(resources.GetObject("btSelect.Visible")));
            this.btSelect.Click += new System.EventHandler(this.Select_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleDescription = ((string)(resources.GetObject("btCancel.AccessibleDescription")));
            this.btCancel.AccessibleName = ((string)(resources.GetObject("btCancel.AccessibleName")));
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancel.Anchor")));
            this.btCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancel.BackgroundImage")));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancel.Dock")));
            this.btCancel.Enabled = ((bool)(resources.GetObject("btCancel.Enabled")));
            this.btCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancel.FlatStyle")));
            this.btCancel.Font = ((System.Drawing.Font)(resources.GetObject("btCancel.Font")));
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.ImageAlign")));
            this.btCancel.ImageIndex = ((int)(resources.GetObject("btCancel.ImageIndex")));
            this.btCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancel.ImeMode")));
            this.btCancel.Location = ((System.Drawing.Point)(resources.GetObject("btCancel.Location")));
            this.btCancel.Name = "btCancel";
            this.btCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancel.RightToLeft")));
            this.btCancel.Size = ((System.Drawing.Size)(resources.GetObject("btCancel.Size")));
            this.btCancel.TabIndex = ((int)(resources.GetObject("btCancel.TabIndex")));
            this.btCancel.Text = resources.GetString("btCancel.Text");
            this.btCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.TextAlign")));
            this.btCancel.Visible = ((bool)(resources.GetObject("btCancel.Visible")));
            this.btCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SignalName
            // 
            this.AcceptButton = this.btSelect;
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lbSignalName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SignalName";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.ReferenceSizeChange);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SignalNamePaint);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 讀取裝置資料函式
        /// </summary>
        public bool ReadDeviceInfo()
		{
			// Reads lines until one has a tab after an address of at least five characters. For
			// example, "X0001\t\tStart" sets m_strAddress to "X0001" and m_strInfo to "Start".
			// Lines with no tab, or with a shorter address, are skipped. It returns false at
			// "[SigDataEnd]" or end of file, leaving both fields unchanged.
			int iPos = 0;
			string strLine;
			bool bIsOK = false;

			while((strLine = m_SReader.ReadLine()) != "[SigDataEnd]")
			{
				if(strLine == null)
				{
					//若發現是檔案末端標籤
					//離開 while 迴圈
					break;
				}
				//查詢 'Tab'
				iPos = strLine.IndexOf("\t" , 0);
				if(iPos >= 0)
				{
					m_strAddress = strLine.Substring(0 , iPos);
					if(m_strAddress.Length >= 5)
					{
						iPos ++;
						while(iPos < strLine.Length && strLine.Substring(iPos , 1) == "\t")
						{
							//略過之後所有的 'Tab'
							iPos ++;
						}
						m_strInfo = strLine.Substring(iPos);
						//代表目前讀資料正確
						bIsOK = true;
						//離開 while 迴圈
						break;
					}
				}
			}

			return bIsOK;
		}
		/// <summary>
		/// 加入裝置清單函式
		/// </summary>
		public void AddDeviceList(string strAddress , string strInfo)
		{
			//Addr(12) + Info(?)
			string strItem = strAddress.PadRight(12);
			// Padding to 12 puts the text at column 12. SelectedIndexChange later recovers the
			// address by cutting the item at its first space.
			strItem += strInfo;
			lbSignalName.Items.Add(strItem);
		}
		/// <summary>
		/// Signal Name 控制初始化函式
		/// </summary>
		public void ControlInitialize()
		{
			int iPos = -1;
			string strLine;
			string strDeviceType;
			string strKeyWord;
			this.Cursor = Cursors.WaitCursor;

			Point lbDimen = lbSignalName.Location;
			Point btDimen = btSelect.Location;
			m_iWindowWidth = Width;
			m_iWindowHeight = Height;
			// This is taken before any resize, so the gap reflects the designer layout.
			m_iFixedDistance = btDimen.Y - lbDimen.Y - lbSignalName.Height;

			// Without the file the list stays empty and no entry is preselected.
			if(!System.IO.File.Exists(m_DeviceControl.m_strSDFPath))
			{
				this.Cursor = Cursors.Default;
				return;
			}
			m_SReader = System.IO.File.OpenText(m_DeviceControl.m_strSDFPath);
			// Only an exact "[SigData]" line starts the entries. If the file ends first, the
			// reader is closed and the list stays empty.
			while((strLine = m_SReader.ReadLine()) != "[SigData]")
			{
				//讀到檔案結尾
				if(strLine == null)
				{
					m_SReader.Close();
					this.Cursor = Cursors.Default;
					return;
				}
			}

			while(ReadDeviceInfo())
			{
				// The first character of an address is its device type. The DSystem group keeps
				// only the RW word type, the word group keeps the RO and RW word types, and every
				// other group keeps all entries.
				if(m_DeviceControl.m_strDevGroup == "guidsystemdevice")
				{
					//這個動作只有 DSystem 需要
					//只讀取 ReadWrite Word 裝置
					strDeviceType = m_strAddress.Substring(0 , 1);
					if(strDeviceType == m_DeviceControl.DORROZO_MODS_RW_WORDDATA)
					{
						AddDeviceList(m_strAddress , m_strInfo);
					}
				}
				else if(m_DeviceControl.m_strDevGroup == "guiworddevice")
				{
					//這個動作只有 Word 需要
					//讀取 ReadOnly 或 ReadWrite Word 裝置
					strDeviceType = m_strAddress.Substring(0 , 1);
					if(strDeviceType == m_DeviceControl.DORROZO_MODS_RO_WORDDATA ||
						strDeviceType == m_DeviceControl.DORROZO_MODS_RW_WORDDATA)
					{
						AddDeviceList(m_strAddress , m_strInfo);
					}
				}
				else
				{
					AddDeviceList(m_strAddress , m_strInfo);
				}
			}
			m_SReader.Close();

			// Tells SignalNamePaint to scroll the preselected item to the top on the first paint.
			m_bInitialize = true;

			if(lbSignalName.Items.Count > 0)
			{
				// The old device and address are joined and cut at the bit separator, so "D" and
				// "0100.05" search for "D0100". If no item contains that text, the first item
				// starting with the old device is chosen.
				strKeyWord = m_strOldDevice + m_strOldAddress;
				//查詢 '.' bit 分隔號
				iPos = strKeyWord.IndexOf("." , 0);
				if(iPos >= 0)
				{
					strKeyWord = strKeyWord.Substring(0 , iPos);
				}

				if(!SearchIdentifer(strKeyWord))
				{
					SearchFirstAddress(m_strOldDevice);
				}
			}

			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// SelectedIndexChanged 函式
		/// </summary>
		private void SelectedIndexChange(object sender, System.EventArgs e)
		{
			//沒有選到任何裝置
			if(lbSignalName.SelectedIndex < 0)
			{
				return;
			}

			int iPos1 = -1, iPos2 = -1;
			string strLine, strDevice, strAddress;
			bool bBitData = false;
			
			strLine = lbSignalName.SelectedItem.ToString();
			// The device text is the padded address column, taken up to the first space.
			strDevice = strLine.Substring(0 , strLine.IndexOf(" " , 0));
			// For PXH and PUM the device type is one character. For PXR and PXG it is two
			// characters, except for a bit prefix: in the bit group, either bit prefix is split
			// after one character, and outside it only the RO bit prefix is. Those one-character
			// cases are flagged as bit data. Any other model leaves the control unchanged.
			switch(m_DeviceControl.m_usModel)
			{
				case DORROZO_MODS_PXH_SERIES:
				case DORROZO_MODS_PUM_SERIES:
					//解析裝置格式
					iPos1 = 1;
					break;
				case DORROZO_MODS_PXR_AUTOFIX_SERIES:
				case DORROZO_MODS_PXR_NOAUTOFIX_SERIES:
				case DORROZO_MODS_PXG_SERIES:
					//解析裝置格式
					string strKeyWord = strDevice.Substring(0 , 1);
					if(m_DeviceControl.m_strDevGroup != "guibitdevice" &&
						strKeyWord != m_DeviceControl.DORROZO_MODS_RO_BITDATA)
					{
						iPos1 = 2;
					}
					else if(strKeyWord != m_DeviceControl.DORROZO_MODS_RW_BITDATA &&
						strKeyWord != m_DeviceControl.DORROZO_MODS_RO_BITDATA)
					{
						iPos1 = 2;
					}
					else
					{
						iPos1 = 1;
						bBitData = true;
					}
					break;
				default:
					return;
			}

			//[Device]
			m_DeviceControl.m_ComboDeviceType.Text = strDevice.Substring(0 , iPos1);
			//[Address]
			strAddress = strDevice.Substring(iPos1);
			//加入 bit 裝置 bit 號碼
			if(m_DeviceControl.m_strDevGroup == "guibitdevice" && !bBitData)
			{
				iPos2 = m_strOldAddress.IndexOf("." , 0);
				if(iPos2 >= 0)
				{
					strAddress += m_strOldAddress.Substring(iPos2);
				}
				else
				{
					//Default
					strAddress += ".00";
				}
			}
			m_DeviceControl.m_EditAddress.Text = strAddress;

			//重新繪圖
			m_DeviceControl.Invalidate();
			m_DeviceControl.Update();
		}
		/// <summary>
		/// Select 函式
		/// </summary>
		private void Select_Click(object sender, System.EventArgs e)
		{
			// If nothing is selected, SelectedIndexChange returns early and the control keeps
			// whatever was last applied. btSelect is also the AcceptButton, so Enter leads here
			// too.
			SelectedIndexChange(sender, e);

			Close();
		}
		/// <summary>
		/// Search 函式
		/// </summary>
		private void Search_Click(object sender, System.EventArgs e)
		{
			ResourceManager rm = new ResourceManager("BradeVel.Drivers.DORROZO_MODS.String" , System.Reflection.Assembly.GetExecutingAssembly());

			// An empty search box only shows a warning. Otherwise a miss shows the "SearchNone"
			// message and leaves the selection where it was.
			if(tbSearch.Text.Length != 0)
			{
				bool bIsOK = SearchIdentifer(tbSearch.Text);

				if(bIsOK == false)
				{
					MessageBox.Show(this,
							rm.GetString("SearchNone"),
							rm.GetString("TitleInfo"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show(this,
						rm.GetString("WarnInput"),
						rm.GetString("TitleWarn"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Cancel 函式
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Undoes every live update that selection changes made, using the values captured in
			// the constructor. btCancel is also the CancelButton, so Esc leads here too.
			m_DeviceControl.m_ComboDeviceType.Text = m_strOldDevice;
			m_DeviceControl.m_EditAddress.Text = m_strOldAddress;

			//重新繪圖
			m_DeviceControl.Invalidate();
			m_DeviceControl.Update();

			Close();
		}
		/// <summary>
		/// lbDoubleClick 函式
		/// </summary>
		private void lbDoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Acts only when the double-click lands on an item, not on empty space below the
				// items. Any exception is ignored.
				Point pos = lbSignalName.PointToClient(Control.MousePosition);
				if(lbSignalName.IndexFromPoint(pos) != -1)
				{
					Select_Click(sender, e);
				}
			}
			catch
			{

			}

		}
		/// <summary>
		/// SearchIdentifer 函式
		/// 傳回查詢是否找到
		/// </summary>
		private bool SearchIdentifer(string strKeyWord)
		{
			string strLine;
			int iCount = 0, iNextIndex = 0, iLoop = 0;
		
			// The match is a case-insensitive substring test. The search starts at the item after
			// the selection and wraps around, visiting each item once: with 5 items and item 3
			// selected, it checks 4, 0, 1, 2, 3. An empty list returns false.
			strKeyWord = strKeyWord.ToUpper();
			iCount = lbSignalName.Items.Count;
			iNextIndex = lbSignalName.SelectedIndex + 1;
			//從目前選取項目的下一項開始查詢
			if(iNextIndex >= iCount)
			{
				iNextIndex = 0;
			}
			for(iLoop = 0; iLoop < iCount; iLoop++)
			{
				strLine = lbSignalName.Items[iNextIndex].ToString();
				strLine = strLine.ToUpper();
				if(strLine.IndexOf(strKeyWord) != -1)
				{
					// Selecting the item fires SelectedIndexChange, which pushes the match into
					// the DeviceControl.
					lbSignalName.SetSelected(iNextIndex, true);
					return true;
				}
				iNextIndex ++;
				if(iNextIndex >= iCount)
				{
					iNextIndex = 0;
				}
			}

			return false;
		}
		/// <summary>
		/// SearchFirstAddress 函式
		/// </summary>
		private bool SearchFirstAddress(string strDevice)
		{
			string strLine;
			int iCount = 0, iNextIndex = 0;
			
			iCount = lbSignalName.Items.Count;			
			for(iNextIndex = 0; iNextIndex < iCount; iNextIndex ++)
			{
				strLine = lbSignalName.Items[iNextIndex].ToString();
				// Unlike SearchIdentifer, this is a case-sensitive prefix test from the top of the
				// list.
				if(strLine.IndexOf(strDevice) == 0)
				{
					lbSignalName.SetSelected(iNextIndex, true);
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// SignalNamePaint 函式
		/// </summary>
		private void SignalNamePaint(object sender , PaintEventArgs e)
		{
			//還停留在 Initial 狀態
			//這個動作讓 listbox 可以自動捲動
			//使 SelectedIndex 項目到 Top Index 項目
			if(m_bInitialize)
			{
				// Runs only once, after ControlInitialize has chosen an item.
				lbSignalName.TopIndex = lbSignalName.SelectedIndex;
				m_bInitialize = false;
			}
		}
		/// <summary>
		/// ReferenceSizeChange 函式
		/// </summary>
		private void ReferenceSizeChange(object sender , System.EventArgs e)
		{
			Point ctrDimen;
			
			// tbSearch and btSelect move only vertically, while btSearch and btCancel follow both
			// the right and the bottom edge.
			ctrDimen = tbSearch.Location;
			// Each control moves only by the size change since the last call.
			tbSearch.Location = new Point(ctrDimen.X ,
				ctrDimen.Y + Height - m_iWindowHeight);
			
			ctrDimen = btSelect.Location;
			btSelect.Location = new Point(ctrDimen.X ,
				ctrDimen.Y + Height - m_iWindowHeight);
			
			ctrDimen = btSearch.Location;
			btSearch.Location = new Point(ctrDimen.X + Width - m_iWindowWidth, 
				ctrDimen.Y + Height - m_iWindowHeight);

			ctrDimen = btCancel.Location;
			btCancel.Location = new Point(ctrDimen.X + Width - m_iWindowWidth, 
				ctrDimen.Y + Height - m_iWindowHeight);

			// The list grows or shrinks by the same width and height change as the window.
			lbSignalName.Width	= lbSignalName.Width + Width - m_iWindowWidth;
			lbSignalName.Height	= lbSignalName.Height + Height - m_iWindowHeight;

			Point lbDimen = lbSignalName.Location;
			ctrDimen = btSelect.Location;
			int iCurrentDistance = ctrDimen.Y - lbDimen.Y - lbSignalName.Height;
			// Keeps at least m_iFixedDistance above btSelect. With a gap of 8, btSelect at Y 300,
			// and the list at Y 10 with height 285, the gap is 5, so the height becomes 282.
			if(iCurrentDistance < m_iFixedDistance)
			{
				lbSignalName.Height = ctrDimen.Y - lbDimen.Y - m_iFixedDistance;
			}

			// The stored size becomes the base for the next change.
			m_iWindowWidth	= Width;
			m_iWindowHeight	= Height;

			Invalidate();
		}
	}
}
