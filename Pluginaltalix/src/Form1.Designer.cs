namespace Plugin_altalix {
    using System;
    
    
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : global::WeifenLuo.WinFormsUI.Docking.DockContent {
        
        private global::System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.ContextMenuStrip _ContextMenuStrip1;
        private global::System.Windows.Forms.ContextMenuStrip _ContextMenuStrip2;
        private global::System.Windows.Forms.ToolStripMenuItem _插入ToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _添加ToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _修改ToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator _ToolStripMenuItem1;
        private global::System.Windows.Forms.ToolStripMenuItem _进入snippet目录ToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator _ToolStripMenuItem2;
        private global::System.Windows.Forms.ToolStripMenuItem _刷新ToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _删除ToolStripMenuItem;
        private global::System.Windows.Forms.ToolTip _ToolTip1;
        private global::System.Windows.Forms.DataGridView _DataGridView1;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn _Column1;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn _Column2;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn _编号;
        private global::System.Windows.Forms.ImageList _ImageList1;
        private global::System.Windows.Forms.ToolStripMenuItem _C复制ToolStripMenuItem;

        internal virtual global::System.Windows.Forms.ContextMenuStrip ContextMenuStrip1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStrip1 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ContextMenuStrip1;
            }
        }

        internal virtual global::System.Windows.Forms.ContextMenuStrip ContextMenuStrip2
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStrip2 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ContextMenuStrip2;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 插入ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_插入ToolStripMenuItem != null) {
                    handler = new EventHandler(插入ToolStripMenuItem_Click);
                    _插入ToolStripMenuItem.Click -= handler;
                }
                _插入ToolStripMenuItem = value;
                if(_插入ToolStripMenuItem != null) {
                    handler = new EventHandler(插入ToolStripMenuItem_Click);
                    _插入ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _插入ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_添加ToolStripMenuItem != null) {
                    handler = new EventHandler(添加ToolStripMenuItem_Click);
                    _添加ToolStripMenuItem.Click -= handler;
                }
                _添加ToolStripMenuItem = value;
                if(_添加ToolStripMenuItem != null) {
                    handler = new EventHandler(添加ToolStripMenuItem_Click);
                    _添加ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _添加ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 修改ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_修改ToolStripMenuItem != null) {
                    handler = new EventHandler(修改ToolStripMenuItem_Click);
                    _修改ToolStripMenuItem.Click -= handler;
                }
                _修改ToolStripMenuItem = value;
                if(_修改ToolStripMenuItem != null) {
                    handler = new EventHandler(修改ToolStripMenuItem_Click);
                    _修改ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _修改ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripSeparator ToolStripMenuItem1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripMenuItem1 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ToolStripMenuItem1;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 进入snippet目录ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_进入snippet目录ToolStripMenuItem != null) {
                    handler = new EventHandler(进入snippet目录ToolStripMenuItem_Click);
                    _进入snippet目录ToolStripMenuItem.Click -= handler;
                }
                _进入snippet目录ToolStripMenuItem = value;
                if(_进入snippet目录ToolStripMenuItem != null) {
                    handler = new EventHandler(进入snippet目录ToolStripMenuItem_Click);
                    _进入snippet目录ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _进入snippet目录ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripSeparator ToolStripMenuItem2
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripMenuItem2 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ToolStripMenuItem2;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 刷新ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_刷新ToolStripMenuItem != null) {
                    handler = new EventHandler(刷新ToolStripMenuItem_Click);
                    _刷新ToolStripMenuItem.Click -= handler;
                }
                _刷新ToolStripMenuItem = value;
                if(_刷新ToolStripMenuItem != null) {
                    handler = new EventHandler(刷新ToolStripMenuItem_Click);
                    _刷新ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _刷新ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_删除ToolStripMenuItem != null) {
                    handler = new EventHandler(删除ToolStripMenuItem_Click);
                    _删除ToolStripMenuItem.Click -= handler;
                }
                _删除ToolStripMenuItem = value;
                if(_删除ToolStripMenuItem != null) {
                    handler = new EventHandler(删除ToolStripMenuItem_Click);
                    _删除ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _删除ToolStripMenuItem;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolTip ToolTip1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ToolTip1 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ToolTip1;
            }
        }
        
        internal virtual global::System.Windows.Forms.DataGridView DataGridView1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.Windows.Forms.DataGridViewCellEventHandler cellClick;
                System.Windows.Forms.DataGridViewCellEventHandler cellContentClick;
                System.Windows.Forms.DataGridViewCellEventHandler cellDoubleClick;
                if(_DataGridView1 != null) {
                    cellClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellClick);
                    cellContentClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellContentClick);
                    cellDoubleClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellDoubleClick);
                    _DataGridView1.CellClick -= cellClick;
                    _DataGridView1.CellContentClick -= cellContentClick;
                    _DataGridView1.CellDoubleClick -= cellDoubleClick;
                }
                _DataGridView1 = value;
                if(_DataGridView1 != null) {
                    cellClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellClick);
                    cellContentClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellContentClick);
                    cellDoubleClick = new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellDoubleClick);
                    _DataGridView1.CellClick += cellClick;
                    _DataGridView1.CellContentClick += cellContentClick;
                    _DataGridView1.CellDoubleClick += cellDoubleClick;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _DataGridView1;
            }
        }
        
        internal virtual global::System.Windows.Forms.DataGridViewTextBoxColumn Column1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Column1 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _Column1;
            }
        }
        
        internal virtual global::System.Windows.Forms.DataGridViewTextBoxColumn Column2
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Column2 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _Column2;
            }
        }
        
        internal virtual global::System.Windows.Forms.DataGridViewTextBoxColumn 编号
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _编号 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _编号;
            }
        }
        
        internal virtual global::System.Windows.Forms.ImageList ImageList1
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ImageList1 = value;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _ImageList1;
            }
        }
        
        internal virtual global::System.Windows.Forms.ToolStripMenuItem C复制ToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
             global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler;
                if(_C复制ToolStripMenuItem != null) {
                    handler = new System.EventHandler(C复制ToolStripMenuItem_Click);
                    _C复制ToolStripMenuItem.Click -= handler;
                }
                _C复制ToolStripMenuItem = value;
                if(_C复制ToolStripMenuItem != null) {
                    handler = new System.EventHandler(C复制ToolStripMenuItem_Click);
                    _C复制ToolStripMenuItem.Click += handler;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return _C复制ToolStripMenuItem;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Form1() {
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form1_FormClosing);
            this.InitializeComponent();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            try {
                int disposeComponents = 0;
                if (disposing && (components != null)) disposeComponents = 1;
                if (disposeComponents == 1) components.Dispose();
            }
            finally {
                base.Dispose(disposing);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Plugin_altalix.Form1));
            this.ContextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.C复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.进入snippet目录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.插入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.DataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.编号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ContextMenuStrip2.SuspendLayout();
            this.ContextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).BeginInit();
            this.SuspendLayout();
            this.ContextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.添加ToolStripMenuItem,
                this.C复制ToolStripMenuItem,
                this.修改ToolStripMenuItem,
                this.删除ToolStripMenuItem,
                this.ToolStripMenuItem1,
                this.进入snippet目录ToolStripMenuItem,
                this.ToolStripMenuItem2,
                this.刷新ToolStripMenuItem
            });
            this.ContextMenuStrip2.Name = "ContextMenuStrip2";
            this.ContextMenuStrip2.Size = new System.Drawing.Size(168, 148);
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.添加ToolStripMenuItem.Text = "&A 添加";
            this.C复制ToolStripMenuItem.Name = "C复制ToolStripMenuItem";
            this.C复制ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.C复制ToolStripMenuItem.Text = "&C 克隆";
            this.修改ToolStripMenuItem.Name = "修改ToolStripMenuItem";
            this.修改ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.修改ToolStripMenuItem.Text = "&E 修改";
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(164, 6);
            this.进入snippet目录ToolStripMenuItem.Name = "进入snippet目录ToolStripMenuItem";
            this.进入snippet目录ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.进入snippet目录ToolStripMenuItem.Text = "进入snippet目录";
            this.ToolStripMenuItem2.Name = "ToolStripMenuItem2";
            this.ToolStripMenuItem2.Size = new System.Drawing.Size(164, 6);
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.刷新ToolStripMenuItem.Text = "&R 刷新";
            this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.插入ToolStripMenuItem
            });
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            this.插入ToolStripMenuItem.Name = "插入ToolStripMenuItem";
            this.插入ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.插入ToolStripMenuItem.Text = "插入";
            this.ToolTip1.AutoPopDelay = 50000;
            this.ToolTip1.InitialDelay = 500;
            this.ToolTip1.ReshowDelay = 100;
            this.ToolTip1.ShowAlways = true;
            this.ToolTip1.UseAnimation = false;
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.AllowUserToOrderColumns = true;
            this.DataGridView1.AllowUserToResizeRows = false;
            this.DataGridView1.BackgroundColor = System.Drawing.Color.Black;
            this.DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
            {
                this.Column1,
                this.Column2,
                this.编号
            });
            this.DataGridView1.ContextMenuStrip = this.ContextMenuStrip2;
            this.DataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView1.Location = new System.Drawing.Point(0, 0);
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.RowHeadersVisible = false;
            this.DataGridView1.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.Black;
            this.DataGridView1.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.DataGridView1.RowTemplate.Height = 23;
            this.DataGridView1.ShowCellToolTips = false;
            this.DataGridView1.Size = new System.Drawing.Size(315, 534);
            this.DataGridView1.TabIndex = 2;
            DataGridViewCellStyle4.ForeColor = System.Drawing.Color.Lime;
            this.Column1.DefaultCellStyle = DataGridViewCellStyle4;
            this.Column1.HeaderText = "触发关键字";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewCellStyle5.ForeColor = System.Drawing.Color.Yellow;
            this.Column2.DefaultCellStyle = DataGridViewCellStyle5;
            this.Column2.HeaderText = "注释";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            DataGridViewCellStyle6.BackColor = System.Drawing.Color.Black;
            DataGridViewCellStyle6.ForeColor = System.Drawing.Color.Red;
            this.编号.DefaultCellStyle = DataGridViewCellStyle6;
            this.编号.HeaderText = "编号";
            this.编号.Name = "编号";
            this.编号.ReadOnly = true;
            this.编号.Visible = false;
            this.ImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "1.png");
            this.ImageList1.Images.SetKeyName(1, "2.png");
            this.ImageList1.Images.SetKeyName(2, "3.png");
            this.ImageList1.Images.SetKeyName(3, "4.png");
            this.ImageList1.Images.SetKeyName(4, "5.png");
            this.ImageList1.Images.SetKeyName(5, "6.png");
            this.ImageList1.Images.SetKeyName(6, "7.png");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 534);
            this.Controls.Add(this.DataGridView1);
            this.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ContextMenuStrip2.ResumeLayout(false);
            this.ContextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
