/*
 * Edits a plain text file in a rich text box and writes it back in the system default ANSI
 * encoding. The constructor loads the file while bLoad suppresses change tracking. After that,
 * typing sets both bWordChange and the public bModefy, while Save, Save As and Open set bModefy
 * and clear bWordChange. Those buttons and Cancel set DialogResult before closing, and any other
 * close goes through TextEdit_FormClosing, which saves on its own. Every file dialog starts in
 * DataCenter.m_matterDir and stores the chosen folder back there.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


//名称空间：elvelia.SetupForm

//类：     TextEdit

//属性：   无

//方法：   
//         InitializeComponent()函数       用来初始化组件

//         btnSaveas_Click( )函数          “另存为”按钮的单击事件处理函数。当用户单击“另存为”按钮时，该函数将被调用，最终实现编辑好的文本信息的保存

//         btnSave_Click( )函数            “保存”按钮的单击函数。当用户单击“保存”按钮时，该函数将被调用，最终实现编辑好的文本信息的快速保存

//         btnOpen_Click( )函数            “打开”按钮的单击事件处理函数。当用户单击“打开”按钮时，该函数将被调用，最终用指定的方式打开相应的文本文件

//         rtext_TextChanged( )函数        文字框内容发生改变的事件处理函数

//         btnCancel_Click( )函数          “取消”按钮的单击函数

//         SaveTxt( )函数                  保存文本文件的函数

//         LoadText( )函数                 装载文本文件

//         GetFilePath()函数               返回当前操作的文件的地址信息


namespace elvelia.SetupForm
{
	/// <summary>
	/// TextEdit 的摘要说明。
	/// </summary>
	public class TextEdit : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.SaveFileDialog saveFiDig;

		/// <summary>
		/// 初始化组件
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEdit));
            this.saveFiDig = new System.Windows.Forms.SaveFileDialog();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.rtext = new System.Windows.Forms.RichTextBox();
            this.btnSaveas = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // saveFiDig
            //
            this.saveFiDig.Filter = "*.txt,*.text|*.txt;*.text";
            this.saveFiDig.RestoreDirectory = true;
            //
            // btnSave
            //
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnSave.Location = new System.Drawing.Point(7, 197);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.Location = new System.Drawing.Point(307, 197);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOpen
            //
            this.btnOpen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOpen.Location = new System.Drawing.Point(207, 197);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.Text = "open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            //
            // rtext
            //
            this.rtext.BackColor = System.Drawing.Color.Black;
            this.rtext.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtext.ForeColor = System.Drawing.Color.White;
            this.rtext.Location = new System.Drawing.Point(1, 1);
            this.rtext.Name = "rtext";
            this.rtext.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtext.Size = new System.Drawing.Size(391, 178);
            this.rtext.TabIndex = 1;
            this.rtext.Text = "";
            this.rtext.TextChanged += new System.EventHandler(this.rtext_TextChanged);
            //
            // btnSaveas
            //
            this.btnSaveas.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnSaveas.Location = new System.Drawing.Point(107, 197);
            this.btnSaveas.Name = "btnSaveas";
            this.btnSaveas.Size = new System.Drawing.Size(75, 23);
            this.btnSaveas.TabIndex = 2;
            this.btnSaveas.Text = "save as";
            this.btnSaveas.UseVisualStyleBackColor = true;
            this.btnSaveas.Click += new System.EventHandler(this.btnSaveas_Click);
            //
            // panel1
            //
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.rtext);
            this.panel1.Location = new System.Drawing.Point(4, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(395, 181);
            this.panel1.TabIndex = 5;
            //
            // TextEdit
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(404, 222);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveas);
            this.Controls.Add(this.btnSave);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 660);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(410, 50);
            this.Name = "TextEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.TextEdit_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextEdit_FormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #region 数据
        
        private Button btnSave;
        private Button btnCancel;
		private Button btnOpen;
        private RichTextBox rtext;
		private Button btnSaveas;
		private Panel panel1;
		#endregion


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

        private string originalText = "";

		/// <summary>
		/// TextEdit 的构造函数：导入组件
		/// </summary>
		public TextEdit(string sfile,int iw,int ih,Font font)
		{
			InitializeComponent();
			// Raised so the TextChanged event that fires while LoadText fills the box does not
			// mark the text as edited; it is cleared at the end of the constructor.
			bLoad=true;
			
			//
			//根据策略设置界面上的信息
			//
			Text=DataCenter.GetValueByKey("newtext",3);
			smtip = DataCenter.GetValueByKey("exittip",3);
			smsg = DataCenter.GetValueByKey("exitsave",3);


			btnSave.Text=DataCenter.GetValueByKey("savefile",3);
			btnSaveas.Text=DataCenter.GetValueByKey("saveas",3);
			btnOpen.Text=DataCenter.GetValueByKey("open",3);
			btnCancel.Text=DataCenter.GetValueByKey("cancel",3);
			_sSaveModifyTip =DataCenter.GetValueByKey("exitsave",3);

			// The editor is sized to iw by ih, and the form is made 19 by 72 pixels larger to
			// leave room around the box and for the button row.
			rtext.Size=new Size(iw,ih);
			LoadText(sfile);
			Size=new Size(iw+19,ih+72);
			
			if(font!=null)
			{
				rtext.Font=font;
			}
			
			bLoad=false;
		}

		/// <summary>
		/// 窗口出现后的事件处理函数:修改量清零
		/// </summary>
		private void TextEdit_Shown(object sender, EventArgs e)
		{
			// Each display starts with no modification reported to the caller.
			bModefy=false;
		}

		/// <summary>
		/// 窗口关闭前的事件处理函数
		/// </summary>
		private void TextEdit_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Save, Save As and this handler set OK, and Cancel sets Abort, before closing. Only
			// other closes, such as from the title bar, reach the automatic save below.
			if(DialogResult==DialogResult.OK||DialogResult==DialogResult.Abort)
			{
				return;		//已保存或单击取消时不再处理
			}
			//文本为空，不处理也不会保存
			if (rtext.Text.Length<1)
			{
				return;
			}

			//文本被修改
			if(bWordChange)
			{
				// The default of OK means edited text without a file is saved to the temp path
				// from GetFilePath without asking. Only an existing file triggers the
				// confirmation.
				DialogResult iDg=DialogResult.OK;
				
                //是已有的文本则需要提示是否，修改
				if(sTextFile!=null&&sTextFile.Length>0)
				{
                    //普通提示对话框
					iDg=DataCenter.ShowDig(null,_sSaveModifyTip,4,4,this);						
				}

				//保存文件
				if (iDg == DialogResult.OK)
				{
					SaveTxt(GetFilePath());
                }
			}
			else
			{
                //还没有保存的文件
                if (sTextFile == null || sTextFile.Length < 1)
                {
                    // Unchanged text with no file still asks for a target; cancelling this dialog
                    // lets the form close without saving.
                    saveFiDig.InitialDirectory = DataCenter.m_matterDir;
                    if (saveFiDig.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    DataCenter.m_matterDir = Path.GetDirectoryName(saveFiDig.FileName);

                    sTextFile = saveFiDig.FileName;
                }


                SaveTxt(sTextFile);
            }
            bModefy = true;
            DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// “另存为”按钮的单击事件处理函数。当用户单击“另存为”按钮时，该函数将被调用
		/// </summary>
		private void btnSaveas_Click(object sender, System.EventArgs e)
		{
			// Passing null always shows the save dialog, even when a file is already open.
			if(!SaveTxt(null))
			{
				return;
			}
			bModefy=true;
			bWordChange=false;
			DialogResult=DialogResult.OK;
			Close();
		}
			
		/// <summary>
		/// “保存”按钮的单击函数。当用户单击“保存”按钮时，该函数将被调用
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// With no file yet, SaveTxt falls back to the save dialog, so Save then behaves like
			// Save As.
			if(!SaveTxt(sTextFile))
			{
				return;
			}
			bModefy=true;
			bWordChange=false;
			DialogResult=DialogResult.OK;
			Close();
		}

		/// <summary>
		/// “打开”按钮的单击函数。当用户单击“打开”按钮时，该函数将被调用
		/// </summary>
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			var dlgfile = new OpenFileDialog();
			dlgfile.Filter = "*.txt,*.text|*.txt;*.text";
            dlgfile.InitialDirectory = DataCenter.m_matterDir;
			if(dlgfile.ShowDialog()!=DialogResult.OK)
			{
				return;
			}
            DataCenter.m_matterDir = Path.GetDirectoryName(dlgfile.FileName);

			// LoadText fires TextChanged with bLoad false, which sets both flags. bWordChange is
			// cleared afterwards so the newly loaded text counts as unchanged.
			LoadText(dlgfile.FileName);
			bModefy=true;
			bWordChange=false;
		}
			
		/// <summary>
		/// 文本内容发生改变的事件处理函数
		/// </summary>
		private void rtext_TextChanged(object sender, EventArgs e)
		{
            if (bLoad) return;

			bModefy=true;
			bWordChange=true;
		}
			
		/// <summary>
		/// “取消”按钮的单击函数
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Abort;
			Close();
		}
		#region 函数
		
		/// <summary>
		/// 保存文本文件的函数
		/// </summary>
		private bool SaveTxt(string sfile)
		{
			// A null or empty path opens the save dialog; cancelling it returns false and nothing
			// is written.
			if(sfile==null||sfile.Length<1)
			{
				saveFiDig.InitialDirectory = DataCenter.m_matterDir;
				if(saveFiDig.ShowDialog()!=DialogResult.OK)
				{
					return false;
				}
                DataCenter.m_matterDir = Path.GetDirectoryName(saveFiDig.FileName);

				sfile=saveFiDig.FileName;
			}
			// The file is overwritten, not appended to (append is false).
			using(StreamWriter sw=new StreamWriter(sfile,false,Encoding.Default))
			{
				sw.Write(rtext.Text);
			}
			// The path is kept so later saves go to the same file.
			sTextFile=sfile;
			return true;
		}
		
		/// <summary>
		/// 装载文件。
		/// </summary>
		public void LoadText(string sfile)
		{
			// A missing path leaves the box and sTextFile unchanged.
			if(!File.Exists(sfile))
			{
				return;
			}
			// FileShare.ReadWrite lets the file be read even while another process has it open for
			// writing.
			using(FileStream fs=new FileStream(sfile,FileMode.Open,FileAccess.Read,FileShare.ReadWrite))
			{
				rtext.LoadFile(fs,RichTextBoxStreamType.PlainText);
			}
            originalText = rtext.Text;
			sTextFile=sfile;
		}
		
		/// <summary>
		/// 增加函数GetFilePath()，返回当前操作的文件的地址信息
		/// </summary>
		private string GetFilePath()
		{
            if (sTextFile == null || sTextFile.Length < 1) 
            {
                // Creates a unique .text name in the run temp folder and keeps it in sTextFile, so
                // repeated calls return the same path.
                sTextFile = DataCenter.GetRunTemp() + "txt" + Guid.NewGuid().ToString("N") + ".text";
            }
			return sTextFile;
		}
		#endregion
		#region 属性
				
        /// <summary>
        /// 附加对话框的字符
        /// </summary>
        private string smtip;
        /// <summary>
        /// 附加对话框的字符
        /// </summary>
        private string smsg;
        private string _sSaveModifyTip;
		/// <summary>
		/// 文本文件的绝对路径
		/// </summary>
		public string sTextFile;

        /// <summary>
        /// 文件是否被修改
        /// </summary>
        public bool bModefy = false;

        /// <summary>
        /// 窗口是否在Load中，主要用在txt文本中
        /// </summary>
        public bool bLoad = false;
		/// <summary>
		/// 文本内容是否被修改
		/// </summary>
		private bool bWordChange = false;
		#endregion
	}
}
