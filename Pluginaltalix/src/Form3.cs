/*
 * Runs a dockable snippet editor window that has a keyword box, a description box and toolbar
 * buttons, while the code itself is read from the FCTB of altalixPlugin.pc片段编辑框. As the keyword is
 * typed, the .lsp files in altalixPlugin.pSnippetPath whose names start with it are listed in
 * Label1 and the status bar. Confirming, by toolbar or Ctrl+S, checks that keyword and code are
 * non-empty, sets the public pb确定 flag and calls altalixPlugin.sub退出片段编辑器. Cancelling, by toolbar,
 * Escape or the window's close command, clears the flag and calls the same exit instead. Control
 * event handlers are attached in property setters, so they follow whichever control
 * InitializeComponent assigns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using WeifenLuo.WinFormsUI.Docking;

using System.Runtime.CompilerServices;


namespace Plugin_altalix
{
    [DesignerGenerated()]
    public class Form3 : DockContent
    {
		 private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each control is kept in a private field and reached through the same-named property
        /// below, and the AccessedThroughProperty attribute records that link; assigning the
        /// property rather than the field is what attaches that control's event handlers.
        /// </summary>
        [AccessedThroughProperty("ToolTip1")]
        private ToolTip _ToolTip1;

        [AccessedThroughProperty("Split整体")]
        private SplitContainer _Split整体;

        [AccessedThroughProperty("StatusStrip1")]
        private StatusStrip _StatusStrip1;

        [AccessedThroughProperty("ToolStripStatusLabel1")]
        private ToolStripStatusLabel _ToolStripStatusLabel1;

        [AccessedThroughProperty("ToolStrip1")]
        private ToolStrip _ToolStrip1;

        [AccessedThroughProperty("ToolStripButton3换行")]
        private ToolStripButton _ToolStripButton3换行;

        [AccessedThroughProperty("ToolStripButton1确定")]
        private ToolStripButton _ToolStripButton1确定;

        [AccessedThroughProperty("ToolStripButton2取消")]
        private ToolStripButton _ToolStripButton2取消;

        [AccessedThroughProperty("Split内容")]
        private SplitContainer _Split内容;

        [AccessedThroughProperty("Split关键字和说明")]
        private SplitContainer _Split关键字和说明;

        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;

        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;

        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;

        [AccessedThroughProperty("TextBox2")]
        private TextBox _TextBox2;

        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;

        [AccessedThroughProperty("TextBox3")]
        private TextBox _TextBox3;

        [AccessedThroughProperty("Split按钮")]
        private SplitContainer _Split按钮;

        [AccessedThroughProperty("Button1")]
        private Button _Button1;

        [AccessedThroughProperty("bt取消")]
        private Button _bt取消;

        [AccessedThroughProperty("bt确定")]
        private Button _bt确定;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        /// <summary>
        /// Form events are hooked here and control events during InitializeComponent through the
        /// property setters, so every handler is attached before the form can be shown.
        /// </summary>
        [DebuggerNonUserCode()]
        public Form3()
        {
            FormClosing += new FormClosingEventHandler(Form3_FormClosing);
            KeyUp += new KeyEventHandler(Form3_KeyUp);
            Load += new EventHandler(Form3_Load);
            __ENCAddToList(this);
            InitializeComponent();
        }

        /// <summary>
        /// Static list shared by all instances, holding a weak reference to each Form3 created so
        /// that the list alone never keeps a form alive.
        /// </summary>
        private static List<WeakReference> __ENCList = new List<WeakReference>();

        [DebuggerNonUserCode()]
        private static void __ENCAddToList(object value)
        {
            // The list is static, so constructors on any thread lock it before compacting or
            // adding.
            lock (__ENCList)
            {
                // Compaction runs only when the list is full: for example, with Capacity 4 and two
                // dead entries, the two live ones move to slots 0 and 1, RemoveRange(2, 2) drops
                // the tail and Capacity shrinks to 2 before the new entry is added; on the first
                // call Count and Capacity are both 0, so nothing moves.
                if (__ENCList.Count == __ENCList.Capacity)
                {
                    int count = 0;
                    int lastIndex = __ENCList.Count - 1;
                    for (int i = 0; i <= lastIndex; ++i)
                    {
                        WeakReference weakReference = __ENCList[i];
                        if (weakReference.IsAlive)
                        {
                            if (i != count)
                                __ENCList[count] = __ENCList[i];
                            ++count;
                        }
                    }
                    __ENCList.RemoveRange(count, __ENCList.Count - count);
                    __ENCList.Capacity = __ENCList.Count;
                }
                __ENCList.Add(new WeakReference(RuntimeHelpers.GetObjectValue(value)));
            }
        }

        // 窗体重写释放方法，以清理组件列表。
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the component container
            // throws.
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds the control tree with layout suspended on every container, so sizes and docking
        /// take effect together when ResumeLayout runs at the end. The toolbar sits in a 25-pixel
        /// top panel and the keyword and description boxes in a 195-pixel left column, both kept at
        /// that size on resize by FixedPanel. TextBox3 and Split按钮 both start hidden.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form3));
            ToolTip1 = new ToolTip(components);
            Split整体 = new SplitContainer();
            ToolStrip1 = new ToolStrip();
            ToolStripButton3换行 = new ToolStripButton();
            ToolStripButton1确定 = new ToolStripButton();
            ToolStripButton2取消 = new ToolStripButton();
            Split内容 = new SplitContainer();
            Split关键字和说明 = new SplitContainer();
            GroupBox1 = new GroupBox();
            TextBox1 = new TextBox();
            GroupBox2 = new GroupBox();
            TextBox2 = new TextBox();
            GroupBox3 = new GroupBox();
            TextBox3 = new TextBox();
            Split按钮 = new SplitContainer();
            Button1 = new Button();
            bt取消 = new Button();
            bt确定 = new Button();
            Label1 = new Label();
            StatusStrip1 = new StatusStrip();
            ToolStripStatusLabel1 = new ToolStripStatusLabel();
            Split整体.Panel1.SuspendLayout();
            Split整体.Panel2.SuspendLayout();
            Split整体.SuspendLayout();
            ToolStrip1.SuspendLayout();
            Split内容.Panel1.SuspendLayout();
            Split内容.Panel2.SuspendLayout();
            Split内容.SuspendLayout();
            Split关键字和说明.Panel1.SuspendLayout();
            Split关键字和说明.Panel2.SuspendLayout();
            Split关键字和说明.SuspendLayout();
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            GroupBox3.SuspendLayout();
            Split按钮.Panel1.SuspendLayout();
            Split按钮.Panel2.SuspendLayout();
            Split按钮.SuspendLayout();
            StatusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // ToolTip1
            // 
            ToolTip1.UseAnimation = false;
            // 
            // Split整体
            // 
            Split整体.Dock = DockStyle.Fill;
            Split整体.FixedPanel = FixedPanel.Panel1;
            Split整体.Location = new Point(0, 0);
            Split整体.Name = "Split整体";
            Split整体.Orientation = Orientation.Horizontal;
            // 
            // Split整体.Panel1
            // 
            Split整体.Panel1.Controls.Add(ToolStrip1);
            // 
            // Split整体.Panel2
            // 
            Split整体.Panel2.Controls.Add(Split内容);
            Split整体.Size = new Size(980, 507);
            Split整体.SplitterDistance = 25;
            Split整体.TabIndex = 11;
            // 
            // ToolStrip1
            // 
            ToolStrip1.Dock = DockStyle.Fill;
            ToolStrip1.Items.AddRange(new ToolStripItem[] { ToolStripButton3换行, ToolStripButton1确定, ToolStripButton2取消 });
            ToolStrip1.Location = new Point(0, 0);
            ToolStrip1.Name = "ToolStrip1";
            ToolStrip1.Size = new Size(980, 25);
            ToolStrip1.TabIndex = 13;
            ToolStrip1.Text = "ToolStrip1";
            // 
            // ToolStripButton3换行
            // 
            ToolStripButton3换行.Image = (Image)resources.GetObject("ToolStripButton3换行.Image");
            ToolStripButton3换行.ImageTransparentColor = Color.Magenta;
            ToolStripButton3换行.Name = "ToolStripButton3换行";
            ToolStripButton3换行.Size = new Size(52, 22);
            ToolStripButton3换行.Text = "换行";
            ToolStripButton3换行.Visible = true;
            // 
            // ToolStripButton1确定
            // 
            ToolStripButton1确定.Image = (Image)resources.GetObject("ToolStripButton1确定.Image");
            ToolStripButton1确定.ImageTransparentColor = Color.Magenta;
            ToolStripButton1确定.Name = "ToolStripButton1确定";
            ToolStripButton1确定.Size = new Size(52, 22);
            ToolStripButton1确定.Text = "确定";
            // 
            // ToolStripButton2取消
            // 
            ToolStripButton2取消.Image = (Image)resources.GetObject("ToolStripButton2取消.Image");
            ToolStripButton2取消.ImageTransparentColor = Color.Magenta;
            ToolStripButton2取消.Name = "ToolStripButton2取消";
            ToolStripButton2取消.Size = new Size(52, 22);
            ToolStripButton2取消.Text = "取消";
            // 
            // Split内容
            // 
            Split内容.Dock = DockStyle.Fill;
            Split内容.FixedPanel = FixedPanel.Panel1;
            Split内容.Location = new Point(0, 0);
            Split内容.Name = "Split内容";
            // 
            // Split内容.Panel1
            // 
            Split内容.Panel1.Controls.Add(Split关键字和说明);
            // 
            // Split内容.Panel2
            // 
            Split内容.Panel2.Controls.Add(GroupBox3);
            Split内容.Size = new Size(980, 478);
            Split内容.SplitterDistance = 195;
            Split内容.SplitterWidth = 8;
            Split内容.TabIndex = 14;
            // 
            // Split关键字和说明
            // 
            Split关键字和说明.Dock = DockStyle.Fill;
            Split关键字和说明.FixedPanel = FixedPanel.Panel1;
            Split关键字和说明.Location = new Point(0, 0);
            Split关键字和说明.Name = "Split关键字和说明";
            Split关键字和说明.Orientation = Orientation.Horizontal;
            // 
            // Split关键字和说明.Panel1
            // 
            Split关键字和说明.Panel1.Controls.Add(GroupBox1);
            // 
            // Split关键字和说明.Panel2
            // 
            Split关键字和说明.Panel2.Controls.Add(GroupBox2);
            Split关键字和说明.Size = new Size(195, 478);
            Split关键字和说明.SplitterWidth = 8;
            Split关键字和说明.TabIndex = 12;
            // 
            // GroupBox1
            // 
            GroupBox1.BackColor = SystemColors.Control;
            GroupBox1.Controls.Add(TextBox1);
            GroupBox1.Dock = DockStyle.Fill;
            GroupBox1.FlatStyle = FlatStyle.Flat;
            GroupBox1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            GroupBox1.ForeColor = Color.Black;
            GroupBox1.Location = new Point(0, 0);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(195, 50);
            GroupBox1.TabIndex = 8;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "触发关键字(必填)";
            // 
            // TextBox1
            // 
            TextBox1.BackColor = Color.White;
            TextBox1.Dock = DockStyle.Fill;
            TextBox1.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TextBox1.ForeColor = Color.Black;
            TextBox1.Location = new Point(3, 17);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new Size(189, 29);
            TextBox1.TabIndex = 5;
            TextBox1.Text = "qeqweqwe";
            // 
            // GroupBox2
            // 
            GroupBox2.BackColor = SystemColors.Control;
            GroupBox2.Controls.Add(TextBox2);
            GroupBox2.Dock = DockStyle.Fill;
            GroupBox2.FlatStyle = FlatStyle.Flat;
            GroupBox2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            GroupBox2.ForeColor = Color.Black;
            GroupBox2.Location = new Point(0, 0);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(195, 420);
            GroupBox2.TabIndex = 9;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "snippet 片段说明(可不填)";
            // 
            // TextBox2
            // 
            TextBox2.BackColor = Color.White;
            TextBox2.Dock = DockStyle.Fill;
            TextBox2.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TextBox2.ForeColor = Color.Black;
            TextBox2.Location = new Point(3, 17);
            TextBox2.Multiline = true;
            TextBox2.Name = "TextBox2";
            TextBox2.Size = new Size(189, 400);
            TextBox2.TabIndex = 5;
            TextBox2.Text = "qweqweqwewqe";
            TextBox2.WordWrap = false;
            // 
            // GroupBox3
            // 
            GroupBox3.BackColor = SystemColors.Control;
            GroupBox3.Controls.Add(TextBox3);
            GroupBox3.Controls.Add(Split按钮);
            GroupBox3.Dock = DockStyle.Fill;
            GroupBox3.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            GroupBox3.ForeColor = Color.Black;
            GroupBox3.Location = new Point(0, 0);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new Size(777, 478);
            GroupBox3.TabIndex = 12;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "snippet 代码片段(必填)";
            // 
            // TextBox3
            // 
            TextBox3.BackColor = Color.White;
            TextBox3.Dock = DockStyle.Fill;
            TextBox3.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TextBox3.ForeColor = Color.Black;
            TextBox3.Location = new Point(3, 17);
            TextBox3.Multiline = true;
            TextBox3.Name = "TextBox3";
            TextBox3.ScrollBars = ScrollBars.Horizontal;
            TextBox3.Size = new Size(771, 458);
            TextBox3.TabIndex = 5;
            TextBox3.Text = "qeqweqwe";
            TextBox3.Visible = false;
            // 
            // Split按钮
            // 
            Split按钮.FixedPanel = FixedPanel.Panel2;
            Split按钮.Location = new Point(104, 224);
            Split按钮.Name = "Split按钮";
            // 
            // Split按钮.Panel1
            // 
            Split按钮.Panel1.Controls.Add(Button1);
            Split按钮.Panel1.Controls.Add(bt取消);
            Split按钮.Panel1.Controls.Add(bt确定);
            // 
            // Split按钮.Panel2
            // 
            Split按钮.Panel2.Controls.Add(Label1);
            Split按钮.Size = new Size(481, 25);
            Split按钮.SplitterDistance = 271;
            Split按钮.SplitterWidth = 1;
            Split按钮.TabIndex = 14;
            Split按钮.Visible = false;
            // 
            // Button1
            // 
            Button1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Button1.Location = new Point(5, 2);
            Button1.Name = "Button1";
            Button1.Size = new Size(10, 24);
            Button1.TabIndex = 15;
            Button1.Text = "换行";
            Button1.UseVisualStyleBackColor = true;
            // 
            // bt取消
            // 
            bt取消.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            bt取消.Location = new Point(126, 1);
            bt取消.Name = "bt取消";
            bt取消.Size = new Size(10, 24);
            bt取消.TabIndex = 14;
            bt取消.Text = "取消";
            bt取消.UseVisualStyleBackColor = true;
            // 
            // bt确定
            // 
            bt确定.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            bt确定.Location = new Point(65, 2);
            bt确定.Name = "bt确定";
            bt确定.Size = new Size(10, 24);
            bt确定.TabIndex = 13;
            bt确定.Text = "确定";
            bt确定.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Label1.ForeColor = SystemColors.ActiveCaption;
            Label1.Location = new Point(3, -1);
            Label1.Name = "Label1";
            Label1.Size = new Size(166, 40);
            Label1.TabIndex = 12;
            Label1.Text = "Label1";
            Label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StatusStrip1
            // 
            StatusStrip1.Items.AddRange(new ToolStripItem[] { ToolStripStatusLabel1 });
            StatusStrip1.Location = new Point(0, 485);
            StatusStrip1.Name = "StatusStrip1";
            StatusStrip1.Size = new Size(980, 22);
            StatusStrip1.TabIndex = 13;
            StatusStrip1.Text = "StatusStrip1";
            // 
            // ToolStripStatusLabel1
            // 
            ToolStripStatusLabel1.AutoToolTip = true;
            ToolStripStatusLabel1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ToolStripStatusLabel1.Name = "ToolStripStatusLabel1";
            ToolStripStatusLabel1.Size = new Size(29, 17);
            ToolStripStatusLabel1.Text = "123";
            ToolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Form3
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(980, 507);
            Controls.Add(StatusStrip1);
            Controls.Add(Split整体);
            Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            KeyPreview = true;
            Name = "Form3";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "代码片段编辑器";
            Split整体.Panel1.ResumeLayout(false);
            Split整体.Panel1.PerformLayout();
            Split整体.Panel2.ResumeLayout(false);
            Split整体.ResumeLayout(false);
            ToolStrip1.ResumeLayout(false);
            ToolStrip1.PerformLayout();
            Split内容.Panel1.ResumeLayout(false);
            Split内容.Panel2.ResumeLayout(false);
            Split内容.ResumeLayout(false);
            Split关键字和说明.Panel1.ResumeLayout(false);
            Split关键字和说明.Panel2.ResumeLayout(false);
            Split关键字和说明.ResumeLayout(false);
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            GroupBox2.ResumeLayout(false);
            GroupBox2.PerformLayout();
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            Split按钮.Panel1.ResumeLayout(false);
            Split按钮.Panel2.ResumeLayout(false);
            Split按钮.ResumeLayout(false);
            StatusStrip1.ResumeLayout(false);
            StatusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual ToolTip ToolTip1
        {
            [DebuggerNonUserCode()]
            get { return _ToolTip1; }
            // MethodImplOptions.Synchronized makes the setter lock the form instance while it
            // runs; setters like this one only store the field.
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _ToolTip1 = value; }
        }

        internal virtual SplitContainer Split整体
        {
            [DebuggerNonUserCode()]
            get { return _Split整体; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Split整体 = value; }
        }

        internal virtual StatusStrip StatusStrip1
        {
            [DebuggerNonUserCode()]
            get { return _StatusStrip1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _StatusStrip1 = value; }
        }

        internal virtual ToolStripStatusLabel ToolStripStatusLabel1
        {
            [DebuggerNonUserCode()]
            get { return _ToolStripStatusLabel1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _ToolStripStatusLabel1 = value; }
        }

        internal virtual ToolStrip ToolStrip1
        {
            [DebuggerNonUserCode()]
            get { return _ToolStrip1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _ToolStrip1 = value; }
        }

        internal virtual ToolStripButton ToolStripButton3换行
        {
            [DebuggerNonUserCode()]
            get { return _ToolStripButton3换行; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // A new delegate can still be removed with -= because delegates compare equal by
                // target and method. The handler moves from the old button to the new one, and
                // assigning null only detaches it. This toolbar button runs Button1_Click, which
                // toggles the code editor's word wrap.
                EventHandler handler = new EventHandler(Button1_Click);
                if (_ToolStripButton3换行 != null)
                    _ToolStripButton3换行.Click -= handler;
                _ToolStripButton3换行 = value;
                if (_ToolStripButton3换行 != null)
                    _ToolStripButton3换行.Click += handler;
            }
        }

        internal virtual ToolStripButton ToolStripButton1确定
        {
            [DebuggerNonUserCode()]
            get { return _ToolStripButton1确定; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // The toolbar confirm button runs ToolStripButton1_Click, which calls sub确定.
                EventHandler handler = new EventHandler(ToolStripButton1_Click);
                if (_ToolStripButton1确定 != null)
                    _ToolStripButton1确定.Click -= handler;
                _ToolStripButton1确定 = value;
                if (_ToolStripButton1确定 != null)
                    _ToolStripButton1确定.Click += handler;
            }
        }

        internal virtual ToolStripButton ToolStripButton2取消
        {
            [DebuggerNonUserCode()]
            get { return _ToolStripButton2取消; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // The toolbar cancel button runs ToolStripButton2_Click, which calls sub取消.
                EventHandler handler = new EventHandler(ToolStripButton2_Click);
                if (_ToolStripButton2取消 != null)
                    _ToolStripButton2取消.Click -= handler;
                _ToolStripButton2取消 = value;
                if (_ToolStripButton2取消 != null)
                    _ToolStripButton2取消.Click += handler;
            }
        }

        internal virtual SplitContainer Split内容
        {
            [DebuggerNonUserCode()]
            get { return _Split内容; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Split内容 = value; }
        }

        internal virtual SplitContainer Split关键字和说明
        {
            [DebuggerNonUserCode()]
            get { return _Split关键字和说明; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Split关键字和说明 = value; }
        }

        internal virtual GroupBox GroupBox1
        {
            [DebuggerNonUserCode()]
            get { return _GroupBox1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // A click on the keyword group box sets the description box to horizontal scroll
                // bars only.
                EventHandler handler = new EventHandler(GroupBox1_Click);
                if (_GroupBox1 != null)
                    _GroupBox1.Click -= handler;
                _GroupBox1 = value;
                if (_GroupBox1 != null)
                    _GroupBox1.Click += handler;
            }
        }

        internal virtual TextBox TextBox1
        {
            [DebuggerNonUserCode()]
            get { return _TextBox1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // Each key release in the keyword box rebuilds the list of matching keywords.
                KeyEventHandler handler = new KeyEventHandler(TextBox1_KeyUp);
                if (_TextBox1 != null)
                    _TextBox1.KeyUp -= handler;
                _TextBox1 = value;
                if (_TextBox1 != null)
                    _TextBox1.KeyUp += handler;
            }
        }

        internal virtual GroupBox GroupBox2
        {
            [DebuggerNonUserCode()]
            get { return _GroupBox2; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // A click on the description group box gives the description box both scroll bars.
                EventHandler handler = new EventHandler(GroupBox2_Click);
                if (_GroupBox2 != null)
                    _GroupBox2.Click -= handler;
                _GroupBox2 = value;
                if (_GroupBox2 != null)
                    _GroupBox2.Click += handler;
            }
        }

        internal virtual TextBox TextBox2
        {
            [DebuggerNonUserCode()]
            get { return _TextBox2; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _TextBox2 = value; }
        }

        internal virtual GroupBox GroupBox3
        {
            [DebuggerNonUserCode()]
            get { return _GroupBox3; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                // GroupBox3_Click has an empty body, so clicks on the code group box do nothing.
                EventHandler handler = new EventHandler(GroupBox3_Click);
                if (_GroupBox3 != null)
                    _GroupBox3.Click -= handler;
                _GroupBox3 = value;
                if (_GroupBox3 != null)
                    _GroupBox3.Click += handler;
            }
        }

        internal virtual TextBox TextBox3
        {
            [DebuggerNonUserCode()]
            get { return _TextBox3; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _TextBox3 = value; }
        }

        internal virtual SplitContainer Split按钮
        {
            [DebuggerNonUserCode()]
            get { return _Split按钮; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Split按钮 = value; }
        }

        internal virtual Button Button1
        {
            [DebuggerNonUserCode()]
            get { return _Button1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Button1 = value; }
        }

        internal virtual Button bt取消
        {
            [DebuggerNonUserCode()]
            get { return _bt取消; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _bt取消 = value; }
        }

        internal virtual Button bt确定
        {
            [DebuggerNonUserCode()]
            get { return _bt确定; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _bt确定 = value; }
        }

        internal virtual Label Label1
        {
            [DebuggerNonUserCode()]
            get { return _Label1; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { _Label1 = value; }
        }

        /// <summary>
        /// Public result flag: set to true only by a confirm that passes its checks, and set to
        /// false at the start of every confirm attempt and on every cancel.
        /// </summary>
        public bool pb确定 = false;

        private void bt取消_Click(object sender, EventArgs e)
        {
            pb确定 = false;
            Visible = false;
        }

        private void TextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            // Arrow and other navigation keys also trigger this, so every key release costs one
            // directory scan.
            sub设置label1();
        }

        /// <summary>
        /// Rebuilds a space-separated list of the existing keywords that begin with the typed text
        /// and writes the same string to Label1 and to the status bar label.
        /// </summary>
        public void sub设置label1()
        {
            // Each name is added with a leading space, so keyword "ab" with files ab.lsp and
            // abc.lsp yields " ab abc", in the order GetFiles returns them; with no match str
            // stays empty and both labels are cleared.
            string str = "";
            // With a binary comparison, CompareString treats a null Text the same as "". An empty
            // keyword, or one that no file name can hold, then clears both labels instead of
            // listing every snippet.
            if (Operators.CompareString(TextBox1.Text, "", false) == 0 || TextBox1.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                Label1.Text = "";
                ToolStripStatusLabel1.Text = "";
            }
            else
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(altalixPlugin.pSnippetPath);
                string baseName = "";
                // The keyword becomes a file-name prefix in the search pattern, for example "ab"
                // gives "ab*.lsp".
                foreach (FileInfo fileInfo in directoryInfo.GetFiles(TextBox1.Text + "*.lsp"))
                {
                    // Removing the last 4 characters drops ".lsp", so "ab~2.lsp" becomes "ab~2".
                    baseName = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
                    // Only the part before the first "~" is shown, so "ab~2" shows as "ab"; files
                    // ab~1.lsp and ab~2.lsp therefore list "ab" twice.
                    int index = baseName.IndexOf("~");
                    if (index == -1)
                        str = str + " " + baseName;
                    else
                    {
                        str = str + " " + baseName.Substring(0, index);
                    }
                }
                Label1.Text = str;
                ToolStripStatusLabel1.Text = str;
            }
        }

        private void Label1_MouseEnter(object sender, EventArgs e)
        {
            ToolTip1.SetToolTip(Label1, "已有关键词");
            ToolTip1.Show(Label1.Text, Label1);
        }

        private void GroupBox1_Click(object sender, EventArgs e)
        {
            TextBox2.ScrollBars = ScrollBars.Horizontal;
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // Flips word wrap on the shared FCTB of altalixPlugin.pc片段编辑框, not on any text box in
            // this form.
            altalixPlugin.pc片段编辑框.FCTB.WordWrap = !altalixPlugin.pc片段编辑框.FCTB.WordWrap;
        }

        private void GroupBox2_Click(object sender, EventArgs e)
        {
            TextBox2.ScrollBars = ScrollBars.Both;
        }

        private void ToolStripButton1_Click(object sender, EventArgs e)
        {
            sub确定();
        }

        /// <summary>
        /// pb确定 becomes true only when both the keyword and the FCTB code are non-empty, and only
        /// then the editor is left; an empty field gets the focus instead.
        /// </summary>
        private void sub确定()
        {
            // The flag is reset first so that a true left by an earlier confirm cannot survive a
            // failed attempt.
            pb确定 = false;
            // The keyword is checked before the code, so when both are empty the keyword box gets
            // the focus.
            if (Operators.CompareString(TextBox1.Text, "", false) == 0)
                TextBox1.Select();
            else if (Operators.CompareString(altalixPlugin.pc片段编辑框.FCTB.Text, "", false) == 0)
                altalixPlugin.pc片段编辑框.Select();
            else
            {
                // The flag is set before the exit call, so anything reached from
                // altalixPlugin.sub退出片段编辑器 can already read pb确定 as true.
                pb确定 = true;
                altalixPlugin.sub退出片段编辑器();
            }
        }

        /// <summary>
        /// Every way of leaving without confirming ends here: the toolbar cancel button, Escape and
        /// a close request.
        /// </summary>
        private void sub取消()
        {
            pb确定 = false;
            altalixPlugin.sub退出片段编辑器();
        }

        private void ToolStripButton2_Click(object sender, EventArgs e)
        {
            sub取消();
        }

        private void Form3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form from being closed and disposed; the request is
            // handled as a cancel through sub取消 instead.
            e.Cancel = true;
            sub取消();
        }

        private void Form3_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is true, so these keys reach the form even while a text box has the
            // focus. Escape cancels, and Ctrl+S confirms; the non-short-circuit & still gives true
            // only when Ctrl is held with S.
            if (e.KeyCode == Keys.Escape)
                sub取消();
            else if (e.Control & e.KeyCode == Keys.S)
                sub确定();
        }

        private void GroupBox3_Click(object sender, EventArgs e)
        {

        }

        private void Form3_Load(object sender, EventArgs e)
        {
        }
    }
}
