namespace Jalvimex.LispEdit
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新建NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.导出HTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.最近打开的文件RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.退出XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.后退BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.前进FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.粘贴为字符串ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单行字符串ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.多行字符串ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.逐行字符串ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.块注释ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除空行ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除行尾空白ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.转拼音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.多文件查找ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.视图VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.错误列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表达式监视ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LispLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.运行ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.调试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查参数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.编译VLXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.项目JToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.添加文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.移除当前文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存函数列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.选项OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.主题ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.输入法控制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.插件PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSelection = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPlace = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelLines = new System.Windows.Forms.ToolStripStatusLabel();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.编辑EToolStripMenuItem,
            this.视图VToolStripMenuItem,
            this.LispLToolStripMenuItem,
            this.项目JToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.插件PToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件FToolStripMenuItem
            // 
            this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建NToolStripMenuItem,
            this.打开OToolStripMenuItem,
            this.保存SToolStripMenuItem,
            this.另存为AToolStripMenuItem,
            this.关闭CToolStripMenuItem,
            this.toolStripSeparator1,
            this.导出HTMLToolStripMenuItem,
            this.toolStripSeparator2,
            this.最近打开的文件RToolStripMenuItem,
            this.toolStripSeparator3,
            this.退出XToolStripMenuItem});
            this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
            this.文件FToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.文件FToolStripMenuItem.Text = "文件(&F)";
            // 
            // 新建NToolStripMenuItem
            // 
            this.新建NToolStripMenuItem.Name = "新建NToolStripMenuItem";
            this.新建NToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.新建NToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.新建NToolStripMenuItem.Text = "新建(&N)";
            this.新建NToolStripMenuItem.Click += new System.EventHandler(this.新建NToolStripMenuItem_Click);
            // 
            // 打开OToolStripMenuItem
            // 
            this.打开OToolStripMenuItem.Name = "打开OToolStripMenuItem";
            this.打开OToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.打开OToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.打开OToolStripMenuItem.Text = "打开(&O)...";
            this.打开OToolStripMenuItem.Click += new System.EventHandler(this.打开OToolStripMenuItem_Click);
            // 
            // 保存SToolStripMenuItem
            // 
            this.保存SToolStripMenuItem.Name = "保存SToolStripMenuItem";
            this.保存SToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.保存SToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.保存SToolStripMenuItem.Text = "保存(&S)";
            this.保存SToolStripMenuItem.Click += new System.EventHandler(this.保存SToolStripMenuItem_Click);
            // 
            // 另存为AToolStripMenuItem
            // 
            this.另存为AToolStripMenuItem.Name = "另存为AToolStripMenuItem";
            this.另存为AToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.另存为AToolStripMenuItem.Text = "另存为(&A)...";
            this.另存为AToolStripMenuItem.Click += new System.EventHandler(this.另存为AToolStripMenuItem_Click);
            // 
            // 关闭CToolStripMenuItem
            // 
            this.关闭CToolStripMenuItem.Name = "关闭CToolStripMenuItem";
            this.关闭CToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.关闭CToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.关闭CToolStripMenuItem.Text = "关闭(&C)";
            this.关闭CToolStripMenuItem.Click += new System.EventHandler(this.关闭CToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // 导出HTMLToolStripMenuItem
            // 
            this.导出HTMLToolStripMenuItem.Name = "导出HTMLToolStripMenuItem";
            this.导出HTMLToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.导出HTMLToolStripMenuItem.Text = "导出HTML(&H)...";
            this.导出HTMLToolStripMenuItem.Click += new System.EventHandler(this.导出HTMLToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // 最近打开的文件RToolStripMenuItem
            // 
            this.最近打开的文件RToolStripMenuItem.Name = "最近打开的文件RToolStripMenuItem";
            this.最近打开的文件RToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.最近打开的文件RToolStripMenuItem.Text = "最近打开的文件(&R)";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // 退出XToolStripMenuItem
            // 
            this.退出XToolStripMenuItem.Name = "退出XToolStripMenuItem";
            this.退出XToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.退出XToolStripMenuItem.Text = "退出(&X)";
            this.退出XToolStripMenuItem.Click += new System.EventHandler(this.退出XToolStripMenuItem_Click);
            // 
            // 编辑EToolStripMenuItem
            // 
            this.编辑EToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.后退BToolStripMenuItem,
            this.前进FToolStripMenuItem,
            this.toolStripSeparator4,
            this.粘贴为字符串ToolStripMenuItem,
            this.块注释ToolStripMenuItem,
            this.删除空行ToolStripMenuItem,
            this.删除行尾空白ToolStripMenuItem,
            this.转拼音ToolStripMenuItem,
            this.toolStripSeparator5,
            this.多文件查找ToolStripMenuItem});
            this.编辑EToolStripMenuItem.Name = "编辑EToolStripMenuItem";
            this.编辑EToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.编辑EToolStripMenuItem.Text = "编辑(&E)";
            // 
            // 后退BToolStripMenuItem
            // 
            this.后退BToolStripMenuItem.Name = "后退BToolStripMenuItem";
            this.后退BToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+-";
            this.后退BToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemMinus)));
            this.后退BToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.后退BToolStripMenuItem.Text = "后退(&B)";
            this.后退BToolStripMenuItem.Click += new System.EventHandler(this.后退BToolStripMenuItem_Click);
            // 
            // 前进FToolStripMenuItem
            // 
            this.前进FToolStripMenuItem.Name = "前进FToolStripMenuItem";
            this.前进FToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+-";
            this.前进FToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.OemMinus)));
            this.前进FToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.前进FToolStripMenuItem.Text = "前进(&F)";
            this.前进FToolStripMenuItem.Click += new System.EventHandler(this.前进FToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(197, 6);
            // 
            // 粘贴为字符串ToolStripMenuItem
            // 
            this.粘贴为字符串ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.单行字符串ToolStripMenuItem,
            this.多行字符串ToolStripMenuItem,
            this.逐行字符串ToolStripMenuItem});
            this.粘贴为字符串ToolStripMenuItem.Name = "粘贴为字符串ToolStripMenuItem";
            this.粘贴为字符串ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.粘贴为字符串ToolStripMenuItem.Text = "粘贴为字符串";
            // 
            // 单行字符串ToolStripMenuItem
            // 
            this.单行字符串ToolStripMenuItem.Name = "单行字符串ToolStripMenuItem";
            this.单行字符串ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.单行字符串ToolStripMenuItem.Text = "单行字符串(换行转为\\n)";
            this.单行字符串ToolStripMenuItem.Click += new System.EventHandler(this.单行字符串ToolStripMenuItem_Click);
            // 
            // 多行字符串ToolStripMenuItem
            // 
            this.多行字符串ToolStripMenuItem.Name = "多行字符串ToolStripMenuItem";
            this.多行字符串ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.多行字符串ToolStripMenuItem.Text = "多行字符串(保留换行)";
            this.多行字符串ToolStripMenuItem.Click += new System.EventHandler(this.多行字符串ToolStripMenuItem_Click);
            // 
            // 逐行字符串ToolStripMenuItem
            // 
            this.逐行字符串ToolStripMenuItem.Name = "逐行字符串ToolStripMenuItem";
            this.逐行字符串ToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.逐行字符串ToolStripMenuItem.Text = "逐行字符串(每行一个)";
            this.逐行字符串ToolStripMenuItem.Click += new System.EventHandler(this.逐行字符串ToolStripMenuItem_Click);
            // 
            // 块注释ToolStripMenuItem
            // 
            this.块注释ToolStripMenuItem.Name = "块注释ToolStripMenuItem";
            this.块注释ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.块注释ToolStripMenuItem.Text = "块注释 ;| |;";
            this.块注释ToolStripMenuItem.Click += new System.EventHandler(this.块注释ToolStripMenuItem_Click);
            // 
            // 删除空行ToolStripMenuItem
            // 
            this.删除空行ToolStripMenuItem.Name = "删除空行ToolStripMenuItem";
            this.删除空行ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.删除空行ToolStripMenuItem.Text = "删除空行";
            this.删除空行ToolStripMenuItem.Click += new System.EventHandler(this.删除空行ToolStripMenuItem_Click);
            // 
            // 删除行尾空白ToolStripMenuItem
            // 
            this.删除行尾空白ToolStripMenuItem.Name = "删除行尾空白ToolStripMenuItem";
            this.删除行尾空白ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.删除行尾空白ToolStripMenuItem.Text = "删除行尾空白";
            this.删除行尾空白ToolStripMenuItem.Click += new System.EventHandler(this.删除行尾空白ToolStripMenuItem_Click);
            // 
            // 转拼音ToolStripMenuItem
            // 
            this.转拼音ToolStripMenuItem.Name = "转拼音ToolStripMenuItem";
            this.转拼音ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.转拼音ToolStripMenuItem.Text = "转拼音";
            this.转拼音ToolStripMenuItem.Click += new System.EventHandler(this.转拼音ToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(197, 6);
            // 
            // 多文件查找ToolStripMenuItem
            // 
            this.多文件查找ToolStripMenuItem.Name = "多文件查找ToolStripMenuItem";
            this.多文件查找ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F)));
            this.多文件查找ToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.多文件查找ToolStripMenuItem.Text = "多文件查找...";
            this.多文件查找ToolStripMenuItem.Click += new System.EventHandler(this.多文件查找ToolStripMenuItem_Click);
            // 
            // 视图VToolStripMenuItem
            // 
            this.视图VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.错误列表ToolStripMenuItem,
            this.表达式监视ToolStripMenuItem});
            this.视图VToolStripMenuItem.Name = "视图VToolStripMenuItem";
            this.视图VToolStripMenuItem.Size = new System.Drawing.Size(60, 21);
            this.视图VToolStripMenuItem.Text = "视图(&V)";
            // 
            // 错误列表ToolStripMenuItem
            // 
            this.错误列表ToolStripMenuItem.Name = "错误列表ToolStripMenuItem";
            this.错误列表ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.错误列表ToolStripMenuItem.Text = "错误列表";
            this.错误列表ToolStripMenuItem.Click += new System.EventHandler(this.错误列表ToolStripMenuItem_Click);
            // 
            // 表达式监视ToolStripMenuItem
            // 
            this.表达式监视ToolStripMenuItem.Name = "表达式监视ToolStripMenuItem";
            this.表达式监视ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.表达式监视ToolStripMenuItem.Text = "添加到表达式监视";
            this.表达式监视ToolStripMenuItem.Click += new System.EventHandler(this.表达式监视ToolStripMenuItem_Click);
            // 
            // LispLToolStripMenuItem
            // 
            this.LispLToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.运行ToolStripMenuItem,
            this.调试ToolStripMenuItem,
            this.检查参数ToolStripMenuItem,
            this.toolStripSeparator6,
            this.编译VLXToolStripMenuItem});
            this.LispLToolStripMenuItem.Name = "LispLToolStripMenuItem";
            this.LispLToolStripMenuItem.Size = new System.Drawing.Size(55, 21);
            this.LispLToolStripMenuItem.Text = "Lisp(&L)";
            // 
            // 运行ToolStripMenuItem
            // 
            this.运行ToolStripMenuItem.Name = "运行ToolStripMenuItem";
            this.运行ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.运行ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.运行ToolStripMenuItem.Text = "运行";
            this.运行ToolStripMenuItem.Click += new System.EventHandler(this.运行ToolStripMenuItem_Click);
            // 
            // 调试ToolStripMenuItem
            // 
            this.调试ToolStripMenuItem.Name = "调试ToolStripMenuItem";
            this.调试ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.调试ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.调试ToolStripMenuItem.Text = "调试";
            this.调试ToolStripMenuItem.Click += new System.EventHandler(this.调试ToolStripMenuItem_Click);
            // 
            // 检查参数ToolStripMenuItem
            // 
            this.检查参数ToolStripMenuItem.Name = "检查参数ToolStripMenuItem";
            this.检查参数ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.检查参数ToolStripMenuItem.Text = "检查参数";
            this.检查参数ToolStripMenuItem.Click += new System.EventHandler(this.检查参数ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
            // 
            // 编译VLXToolStripMenuItem
            // 
            this.编译VLXToolStripMenuItem.Name = "编译VLXToolStripMenuItem";
            this.编译VLXToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.编译VLXToolStripMenuItem.Text = "编译VLX...";
            this.编译VLXToolStripMenuItem.Click += new System.EventHandler(this.编译VLXToolStripMenuItem_Click);
            // 
            // 项目JToolStripMenuItem
            // 
            this.项目JToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加文件ToolStripMenuItem,
            this.移除当前文件ToolStripMenuItem,
            this.保存函数列表ToolStripMenuItem});
            this.项目JToolStripMenuItem.Name = "项目JToolStripMenuItem";
            this.项目JToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.项目JToolStripMenuItem.Text = "项目(&J)";
            // 
            // 添加文件ToolStripMenuItem
            // 
            this.添加文件ToolStripMenuItem.Name = "添加文件ToolStripMenuItem";
            this.添加文件ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.添加文件ToolStripMenuItem.Text = "添加文件...";
            this.添加文件ToolStripMenuItem.Click += new System.EventHandler(this.添加文件ToolStripMenuItem_Click);
            // 
            // 移除当前文件ToolStripMenuItem
            // 
            this.移除当前文件ToolStripMenuItem.Name = "移除当前文件ToolStripMenuItem";
            this.移除当前文件ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.移除当前文件ToolStripMenuItem.Text = "移除当前文件";
            this.移除当前文件ToolStripMenuItem.Click += new System.EventHandler(this.移除当前文件ToolStripMenuItem_Click);
            // 
            // 保存函数列表ToolStripMenuItem
            // 
            this.保存函数列表ToolStripMenuItem.Name = "保存函数列表ToolStripMenuItem";
            this.保存函数列表ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.保存函数列表ToolStripMenuItem.Text = "保存函数列表...";
            this.保存函数列表ToolStripMenuItem.Click += new System.EventHandler(this.保存函数列表ToolStripMenuItem_Click);
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选项OToolStripMenuItem,
            this.主题ToolStripMenuItem,
            this.toolStripSeparator7,
            this.输入法控制ToolStripMenuItem});
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            this.工具TToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.工具TToolStripMenuItem.Text = "工具(&T)";
            // 
            // 选项OToolStripMenuItem
            // 
            this.选项OToolStripMenuItem.Name = "选项OToolStripMenuItem";
            this.选项OToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.选项OToolStripMenuItem.Text = "选项(&O)...";
            this.选项OToolStripMenuItem.Click += new System.EventHandler(this.选项OToolStripMenuItem_Click);
            // 
            // 主题ToolStripMenuItem
            // 
            this.主题ToolStripMenuItem.Name = "主题ToolStripMenuItem";
            this.主题ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.主题ToolStripMenuItem.Text = "主题...";
            this.主题ToolStripMenuItem.Click += new System.EventHandler(this.主题ToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            // 
            // 输入法控制ToolStripMenuItem
            // 
            this.输入法控制ToolStripMenuItem.Checked = true;
            this.输入法控制ToolStripMenuItem.CheckOnClick = true;
            this.输入法控制ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.输入法控制ToolStripMenuItem.Name = "输入法控制ToolStripMenuItem";
            this.输入法控制ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.输入法控制ToolStripMenuItem.Text = "输入法控制";
            // 
            // 插件PToolStripMenuItem
            // 
            this.插件PToolStripMenuItem.Name = "插件PToolStripMenuItem";
            this.插件PToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.插件PToolStripMenuItem.Text = "插件(&P)";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMessage,
            this.toolStripStatusLabelSelection,
            this.toolStripStatusLabelPlace,
            this.toolStripStatusLabelLines});
            this.statusStrip1.Location = new System.Drawing.Point(0, 639);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelMessage
            // 
            this.toolStripStatusLabelMessage.Name = "toolStripStatusLabelMessage";
            this.toolStripStatusLabelMessage.Size = new System.Drawing.Size(600, 17);
            this.toolStripStatusLabelMessage.Spring = true;
            this.toolStripStatusLabelMessage.Text = "就绪";
            this.toolStripStatusLabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelSelection
            // 
            this.toolStripStatusLabelSelection.Name = "toolStripStatusLabelSelection";
            this.toolStripStatusLabelSelection.Size = new System.Drawing.Size(110, 17);
            // 
            // toolStripStatusLabelPlace
            // 
            this.toolStripStatusLabelPlace.Name = "toolStripStatusLabelPlace";
            this.toolStripStatusLabelPlace.Size = new System.Drawing.Size(90, 17);
            // 
            // toolStripStatusLabelLines
            // 
            this.toolStripStatusLabelLines.Name = "toolStripStatusLabelLines";
            this.toolStripStatusLabelLines.Size = new System.Drawing.Size(70, 17);
            // 
            // dockPanel1
            // 
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel1.Location = new System.Drawing.Point(0, 25);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(884, 614);
            this.dockPanel1.TabIndex = 1;
            this.dockPanel1.ActiveDocumentChanged += new System.EventHandler(this.dockPanel1_ActiveDocumentChanged);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 661);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "LispEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新建NToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开OToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 另存为AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关闭CToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 导出HTMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 最近打开的文件RToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 退出XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 编辑EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 后退BToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 前进FToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 粘贴为字符串ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 单行字符串ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 多行字符串ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 逐行字符串ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 块注释ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除空行ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除行尾空白ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 转拼音ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem 多文件查找ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 视图VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 错误列表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表达式监视ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LispLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 运行ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 调试ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检查参数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem 编译VLXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 项目JToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 添加文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 移除当前文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存函数列表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工具TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 选项OToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 主题ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 输入法控制ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 插件PToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMessage;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSelection;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPlace;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLines;
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        public System.Windows.Forms.ImageList imageList;
    }
}
