/*
 * Shows and edits the saved options: the constructor fills the controls from Options.LoadXml. The
 * confirm button writes the controls back with SaveToXml and then loads the chosen folder's files
 * into the project. Saving is refused while MainForm.IsRegistered() returns false. The folder
 * button only changes the text box, and nothing is saved until confirm is pressed.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalvimex.LispEdit
{
    /// <summary>
    /// 程序选项窗口
    /// </summary>
    public class FrmOptionsForm : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmOptionsForm()
        {

            InitializeComponent();
            Options ops = Options.LoadXml();
            // The text box is filled only when the resolved folder exists; otherwise it stays
            // empty.
            if (Directory.Exists(ops.GetUserLibPath()))
            {
                this.textBoxUserLib.Text = ops.GetUserLibPath();
            }
            // These assignments overwrite the designer defaults, where checkBoxDebug starts
            // checked.
            this.checkBoxDebug.Checked = ops.Debug;
            this.checkBoxSaveInfo.Checked = ops.SaveInfo;
        }
        /// <summary>
        /// 确定控件事件
        /// </summary>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            // When IsRegistered returns false, a message is shown and nothing is saved or loaded.
            if (!MainForm.IsRegistered())
            {
                MainForm.ShowMessage("LISP文件编辑器正在工作,请先关闭编辑器，再执行LISPEDIT命令进行设置！");
                return;
            }
            Options ops = Options.LoadXml();
            // SetUserLib stores an empty path when the text is not an existing folder, so a
            // mistyped folder clears the setting.
            ops.SetUserLib(this.textBoxUserLib.Text);
            ops.Debug = this.checkBoxDebug.Checked;
            ops.SaveInfo = this.checkBoxSaveInfo.Checked;
            // Settings are written before the folder scan, so they stay saved even when the scan
            // below keeps the form open.
            ops.SaveToXml();
            if (Directory.Exists(this.textBoxUserLib.Text))
            {
                // A false result, such as a folder over the file limit, returns before Close and
                // leaves the form open.
                if (!Options.AddDirectoryFiles(this.textBoxUserLib.Text)) return;
            }
            this.Close();
        }

        /// <summary>
        /// 选择目录控件事件
        /// </summary>
        private void buttonSelDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog opens at the current text; cancelling it leaves the text unchanged.
            dlg.SelectedPath = this.textBoxUserLib.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.textBoxUserLib.Text = dlg.SelectedPath;
            }
        }
        /// <summary>
        /// 取消控件事件
        /// </summary>
        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 编辑系统库控件事件
        /// </summary>
        private void buttonEditSysLib_Click(object sender, EventArgs e)
        {
            FrmEditSysFuns frmEditSys = new FrmEditSysFuns();
            // The window is shown modeless with this form as owner, and each click opens a new
            // one.
            frmEditSys.Show(this);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSelDir = new System.Windows.Forms.Button();
            this.textBoxUserLib = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonNo = new System.Windows.Forms.Button();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonEditSysLib = new System.Windows.Forms.Button();
            this.checkBoxDebug = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveInfo = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonSelDir
            // 
            this.buttonSelDir.Location = new System.Drawing.Point(289, 40);
            this.buttonSelDir.Name = "buttonSelDir";
            this.buttonSelDir.Size = new System.Drawing.Size(57, 23);
            this.buttonSelDir.TabIndex = 0;
            this.buttonSelDir.Text = "选择...";
            this.buttonSelDir.UseVisualStyleBackColor = true;
            this.buttonSelDir.Click += new System.EventHandler(this.buttonSelDir_Click);
            // 
            // textBoxUserLib
            // 
            this.textBoxUserLib.Location = new System.Drawing.Point(31, 42);
            this.textBoxUserLib.Name = "textBoxUserLib";
            this.textBoxUserLib.Size = new System.Drawing.Size(252, 21);
            this.textBoxUserLib.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "个人项目文件夹:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(29, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(317, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "注:修改个人库,请关闭编辑器,并执行Lisp命令LispEdit进行设置。";
            // 
            // buttonNo
            // 
            this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNo.Location = new System.Drawing.Point(305, 190);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 23);
            this.buttonNo.TabIndex = 4;
            this.buttonNo.Text = "取消";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // buttonYes
            // 
            this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonYes.Location = new System.Drawing.Point(224, 190);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 23);
            this.buttonYes.TabIndex = 4;
            this.buttonYes.Text = "确定(&Y)";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // buttonEditSysLib
            // 
            this.buttonEditSysLib.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEditSysLib.Image = global::Jalvimex.LispEdit.Properties.Resources.EditSysLib();
            this.buttonEditSysLib.Location = new System.Drawing.Point(31, 171);
            this.buttonEditSysLib.Name = "buttonEditSysLib";
            this.buttonEditSysLib.Size = new System.Drawing.Size(136, 42);
            this.buttonEditSysLib.TabIndex = 5;
            this.buttonEditSysLib.Text = "编辑系统库";
            this.buttonEditSysLib.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEditSysLib.UseVisualStyleBackColor = true;
            this.buttonEditSysLib.Click += new System.EventHandler(this.buttonEditSysLib_Click);
            // 
            // checkBoxDebug
            // 
            this.checkBoxDebug.AutoSize = true;
            this.checkBoxDebug.Checked = true;
            this.checkBoxDebug.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDebug.Location = new System.Drawing.Point(31, 110);
            this.checkBoxDebug.Name = "checkBoxDebug";
            this.checkBoxDebug.Size = new System.Drawing.Size(144, 16);
            this.checkBoxDebug.TabIndex = 6;
            this.checkBoxDebug.Text = "调试完自动关闭AutoCAD";
            this.checkBoxDebug.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveInfo
            // 
            this.checkBoxSaveInfo.AutoSize = true;
            this.checkBoxSaveInfo.Location = new System.Drawing.Point(31, 132);
            this.checkBoxSaveInfo.Name = "checkBoxSaveInfo";
            this.checkBoxSaveInfo.Size = new System.Drawing.Size(132, 16);
            this.checkBoxSaveInfo.TabIndex = 6;
            this.checkBoxSaveInfo.Text = "文件列表独立保存信息";
            this.checkBoxSaveInfo.UseVisualStyleBackColor = true;
            // 
            // FrmOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 225);
            this.Controls.Add(this.checkBoxSaveInfo);
            this.Controls.Add(this.checkBoxDebug);
            this.Controls.Add(this.buttonEditSysLib);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxUserLib);
            this.Controls.Add(this.buttonSelDir);
            this.Name = "FrmOptionsForm";
            this.Text = "选项设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button buttonSelDir;

        private TextBox textBoxUserLib;

        private Label label1;

        private Label label2;

        private Button buttonNo;

        private Button buttonYes;

        private Button buttonEditSysLib;

        private CheckBox checkBoxDebug;

        private CheckBox checkBoxSaveInfo;
    }
}
