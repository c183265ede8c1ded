namespace PluginMain
{
    partial class InputDirsName
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputDirsName));
            this.lb_DirName = new System.Windows.Forms.Label();
            this.tx_DirName = new System.Windows.Forms.TextBox();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_DirName
            // 
            this.lb_DirName.AutoSize = true;
            this.lb_DirName.Location = new System.Drawing.Point(12, 9);
            this.lb_DirName.Name = "lb_DirName";
            this.lb_DirName.Size = new System.Drawing.Size(59, 12);
            this.lb_DirName.TabIndex = 0;
            this.lb_DirName.Text = "文件夹名:";
            // 
            // tx_DirName
            // 
            this.tx_DirName.Location = new System.Drawing.Point(77, 6);
            this.tx_DirName.Name = "tx_DirName";
            this.tx_DirName.Size = new System.Drawing.Size(133, 21);
            this.tx_DirName.TabIndex = 1;
            // 
            // btn_Accept
            // 
            this.btn_Accept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Accept.Location = new System.Drawing.Point(216, 4);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(52, 23);
            this.btn_Accept.TabIndex = 2;
            this.btn_Accept.Text = "确定";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(0, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(0, 0);
            this.btn_Close.TabIndex = 3;
            this.btn_Close.Text = "button1";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // InputDirsName
            // 
            this.AcceptButton = this.btn_Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(276, 33);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.tx_DirName);
            this.Controls.Add(this.lb_DirName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InputDirsName";
            this.ShowInTaskbar = false;
            this.Text = "创建文件夹";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_DirName;
        private System.Windows.Forms.TextBox tx_DirName;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Button btn_Close;
    }
}
