/*
 * Address-entry panel for a driver. ControlInitialize fills the device-type combo box with type
 * codes picked by device group and controller series, and stores each code in m_Tbl under a
 * numeric key. The constructor looks up the combo box and the address box by name, so
 * ControlInitialize must run after construction. Details_Click depends on m_usModel set there. It
 * builds a file path for that series from the assembly folder and a resource string, warns if the
 * file is missing, and otherwise opens a modal SignalName dialog on this panel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Resources;

using System.IO;

namespace BradeVel.Drivers.DORROZO_MODS
{
	/// <summary>
	/// Address panel for the DORROZO_MODS driver. Its type choices depend on the device group and
	/// the controller series.
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		/// Definition constants
		private const ushort DORROZO_MODS_PXH_SERIES			= 0;
		/// <summary>
		/// The series values 0 to 4 double as indexes into the file-name array in Details_Click, so
		/// their order must match it. Values 2 and 3 both map to the PXR file.
		/// </summary>
		private const ushort DORROZO_MODS_PXG_SERIES			= 1;
		private const ushort DORROZO_MODS_PXR_NOAUTOFIX_SERIES	= 2;
		private const ushort DORROZO_MODS_PXR_AUTOFIX_SERIES	= 3;
		private const ushort DORROZO_MODS_PUM_SERIES			= 4;

		/// Definition variables

		protected System.ComponentModel.IContainer components;

		/// <summary>
		/// Type codes as shown in the combo box. Each series offers only some of them.
		/// </summary>
		public string DORROZO_MODS_RW_BITDATA       = "0";
		public string DORROZO_MODS_RO_BITDATA       = "1";

		public string DORROZO_MODS_RO_WORDDATA      = "3";
		public string DORROZO_MODS_RW_WORDDATA      = "4";

		/// <summary>
		/// Two-digit codes used by the PXG and PXR series in place of the plain word codes 3 and 4.
		/// </summary>
		public string DORROZO_MODS_RO_WORDDATA_INT  = "30";
		public string DORROZO_MODS_RO_WORDDATA_ENG  = "31";
		public string DORROZO_MODS_RW_WORDDATA_INT  = "40";
		public string DORROZO_MODS_RW_WORDDATA_ENG  = "41";

		public ComboBox	m_ComboDeviceType	= null;
		public TextBox	m_EditAddress		= null;

		/// <summary>
		/// Stays 0, the PXH series, until ControlInitialize sets it. A value above 4 makes the
		/// array lookup in Details_Click throw IndexOutOfRangeException.
		/// </summary>
		public ushort	m_usModel			 = 0;

		public 	string	m_strDevGroup	= "";
		private Button bnDetails;

		public 	string	m_strSDFPath	= "";

		public DeviceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The table is created after InitializeComponent, and the named controls are fetched
			// only after that call.
			m_Tbl				 = new Hashtable();
			m_ComboDeviceType	 = (ComboBox)ControlGet( "ComboDeviceType" );
			m_EditAddress		 = (TextBox)ControlGet( "EditAddress" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.bnDetails = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bnDetails
			// 
			this.bnDetails.AccessibleDescription = ((string)(resources.GetObject("bnDetails.AccessibleDescription")));
			this.bnDetails.AccessibleName = ((string)(resources.GetObject("bnDetails.AccessibleName")));
			this.bnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDetails.Anchor")));
			this.bnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDetails.BackgroundImage")));
			this.bnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDetails.Dock")));
			this.bnDetails.Enabled = ((bool)(resources.GetObject("bnDetails.Enabled")));
			this.bnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDetails.FlatStyle")));
			this.bnDetails.Font = ((System.Drawing.Font)(resources.GetObject("bnDetails.Font")));
			this.bnDetails.Image = ((System.Drawing.Image)(resources.GetObject("bnDetails.Image")));
			this.bnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.ImageAlign")));
			this.bnDetails.ImageIndex = ((int)(resources.GetObject("bnDetails.ImageIndex")));
			this.bnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDetails.ImeMode")));
			this.bnDetails.Location = ((System.Drawing.Point)(resources.GetObject("bnDetails.Location")));
			this.bnDetails.Name = "bnDetails";
			this.bnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDetails.RightToLeft")));
			this.bnDetails.Size = ((System.Drawing.Size)(resources.GetObject("bnDetails.Size")));
			this.bnDetails.TabIndex = ((int)(resources.GetObject("bnDetails.TabIndex")));
			this.bnDetails.Text = resources.GetString("bnDetails.Text");
			this.bnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.TextAlign")));
			this.bnDetails.Visible = ((bool)(resources.GetObject("bnDetails.Visible")));
			this.bnDetails.Click += new System.EventHandler(this.Details_Click);
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.bnDetails);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.bnDetails, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/*---- Definition Control Routine Section -----------------------------*/

		public override void ControlInitialize(	string strGroup, 
												ushort	 usModel,
												string strAddress )
		{
			m_usModel		= usModel;

			m_strDevGroup	= strGroup;

			// An unmatched group string or series value adds nothing, which leaves the combo box
			// and table empty. Calling this twice appends duplicate combo items, while table keys
			// are only overwritten.
			switch( strGroup ) {
				case "guibitdevice" :
					// Only the bit group sets a "." separator. The word and system groups hide the
					// separator button instead.
					SetSeparator( "." );
					switch( usModel ) {
						case( DORROZO_MODS_PXH_SERIES ) :
						case( DORROZO_MODS_PUM_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA );
							// Combo order and key order differ. For PXH, item 0 is the read-only
							// code stored under key 1, and item 1 is the writable code under key
							// 0.
							m_Tbl[1]	= DORROZO_MODS_RO_WORDDATA;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA );
							m_Tbl[0]	= DORROZO_MODS_RW_WORDDATA;
							break;
						// Unlike the PXR series, PXG gets no writable bit type in the bit group.
						// Its keys are 129, 1, 3, 0, 2 in combo order.
						case( DORROZO_MODS_PXG_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_BITDATA );
							m_Tbl[129]					= DORROZO_MODS_RO_BITDATA;
					
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_INT );
							m_Tbl[1]					= DORROZO_MODS_RO_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_ENG );
							m_Tbl[3]					= DORROZO_MODS_RO_WORDDATA_ENG;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_INT );
							m_Tbl[0]					= DORROZO_MODS_RW_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_ENG );
							m_Tbl[2]					= DORROZO_MODS_RW_WORDDATA_ENG;
							break;
						case( DORROZO_MODS_PXR_NOAUTOFIX_SERIES ) :
						case( DORROZO_MODS_PXR_AUTOFIX_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_BITDATA );
							m_Tbl[128]					= DORROZO_MODS_RW_BITDATA;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_BITDATA );
							m_Tbl[129]					= DORROZO_MODS_RO_BITDATA;

							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_INT );
							m_Tbl[1]					= DORROZO_MODS_RO_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_ENG );
							m_Tbl[3]					= DORROZO_MODS_RO_WORDDATA_ENG;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_INT );
							m_Tbl[0]					= DORROZO_MODS_RW_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_ENG );
							m_Tbl[2]					= DORROZO_MODS_RW_WORDDATA_ENG;
							break;
					}
					break;
				case "guiworddevice" :
					ControlShow("BtnSep",false);				// Separator

					switch( usModel ) {
						case( DORROZO_MODS_PXH_SERIES ) :
						case( DORROZO_MODS_PUM_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA );
							m_Tbl[1]	= DORROZO_MODS_RO_WORDDATA;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA );
							m_Tbl[0]	= DORROZO_MODS_RW_WORDDATA;
							break;
						case( DORROZO_MODS_PXG_SERIES ) :
						case( DORROZO_MODS_PXR_NOAUTOFIX_SERIES ) :
						case( DORROZO_MODS_PXR_AUTOFIX_SERIES ) :
							// In the word group, the read-only bit code is stored under key 96,
							// not the 129 used in the bit group.
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_BITDATA );
							m_Tbl[96]					= DORROZO_MODS_RO_BITDATA;

							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_INT );
							m_Tbl[1]					= DORROZO_MODS_RO_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RO_WORDDATA_ENG );
							m_Tbl[3]					= DORROZO_MODS_RO_WORDDATA_ENG;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_INT );
							m_Tbl[0]					= DORROZO_MODS_RW_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_ENG );
							m_Tbl[2]					= DORROZO_MODS_RW_WORDDATA_ENG;
							break;
					}
					break;
				// The system group offers only writable word types.
				case "guidsystemdevice":
					ControlShow("BtnSep",false);				// Separator

					switch( usModel ) {
						case( DORROZO_MODS_PXH_SERIES ) :
						case( DORROZO_MODS_PUM_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA );
							m_Tbl[0]	= DORROZO_MODS_RW_WORDDATA;
							break;
						case( DORROZO_MODS_PXG_SERIES ) :
						case( DORROZO_MODS_PXR_NOAUTOFIX_SERIES ) :
						case( DORROZO_MODS_PXR_AUTOFIX_SERIES ) :
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_INT );
							m_Tbl[0]					= DORROZO_MODS_RW_WORDDATA_INT;
							m_ComboDeviceType.Items.Add( DORROZO_MODS_RW_WORDDATA_ENG );
							m_Tbl[2]					= DORROZO_MODS_RW_WORDDATA_ENG;
							break;
					}
					break;
			}
		}

		private void Details_Click(object sender, System.EventArgs e)
		{
			Assembly assy = Assembly.GetAssembly(GetType());

			ResourceManager rm = new ResourceManager("BradeVel.Drivers.DORROZO_MODS.String", Assembly.GetExecutingAssembly());


			string[] strSDFName = { "PXH", "PXG", "PXR", "PXR", "PUM" }; 

			SignalName	dlgSignalName;

			this.UpdateData( true );

			// A nonzero result from the second UpdateData call resets the address text to "0001"
			// before the path is built.
			if ( this.UpdateData( false ) != 0 ) {
				m_EditAddress.Text = "0001";
			}

			// Folder, separator, SDFDir resource text, then the series name. For m_usModel 3 the
			// result is the assembly folder, a separator, the SDFDir text, and "PXR.sdf", with
			// nothing added between SDFDir and the name.
			m_strSDFPath = string.Format("{0}{1}{2}{3}.sdf", 
														Path.GetDirectoryName(assy.Location),
														Path.DirectorySeparatorChar,
														rm.GetString("SDFDir"),
														strSDFName[m_usModel]);	

			// A missing file shows a warning and returns without opening the dialog. m_strSDFPath
			// still keeps the failed path.
			if ( File.Exists( m_strSDFPath ) == false ) {
				MessageBox.Show( this, 
								rm.GetString("NotExists"),
								rm.GetString("TitleWarn"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The dialog gets this panel and is disposed once its modal loop ends. m_strSDFPath is
			// already set when it is created.
			dlgSignalName = new SignalName(this);
			dlgSignalName.ShowDialog();
			dlgSignalName.Dispose();
		}
	}
}
