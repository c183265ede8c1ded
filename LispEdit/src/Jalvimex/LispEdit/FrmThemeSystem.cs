/*
 * Lets the user pick, edit and save editor themes stored as XML files in the Themes folder. The
 * constructor fills the combo box with "System" and every theme file name, then selects the name
 * saved in Options. A selection change loads that file, records the choice in Options, hands the
 * theme to MainForm.Instance and shows it in the property grid for editing. Save and Save As write
 * the grid's object back to disk, and first apply it live when a document is active.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Jalvimex.Net;
using System.Runtime.CompilerServices;

namespace Jalvimex.LispEdit
{
    public class FrmThemeSystem : Form
    {
        /// <summary>
        /// Set while Save selects a newly added name, so SelectedIndexChanged skips loading a file
        /// that theme.Save has not written yet and keeps the edited theme in the grid.
        /// </summary>
        private bool isRefreshingList;
        private System.ComponentModel.IContainer components;
        private PropertyGrid propertyGridTheme;
        private ComboBox comboBoxThemes;
        private Label label1;
        private Button buttonSave;
        private Button buttonClose;
        private Button buttonSaveAs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmThemeSystem()
        {
            InitializeComponent();
            Directory.CreateDirectory(Jalvimex.Net.PathHelp.GetMePath("Themes"));
            comboBoxThemes.Items.Add("System");
            foreach (string file in Directory.GetFiles(Jalvimex.Net.PathHelp.GetMePath("Themes"),"*.xml"))
            {
                comboBoxThemes.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
            {
                Options options = Options.LoadXml();

                // With the DropDownList style, a matching name becomes the selection and
                // SelectedIndexChanged loads it. An unknown name leaves SelectedIndex at -1, and
                // the grid falls back to ThemeSystem.Default.
                comboBoxThemes.Text = options.Theme;
                if (comboBoxThemes.SelectedIndex < 0)
                {
                    propertyGridTheme.SelectedObject = ThemeSystem.Default;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSave_Click(object sender, EventArgs e)
        {
            Save(Jalvimex.Net.PathHelp.GetMePath("Themes\\") + (string)comboBoxThemes.SelectedItem + ".xml");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            // An empty name never exists on disk, so Save always asks for a file name here.
            Save("");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Save(string fileName)
        {
            ThemeSystem theme= propertyGridTheme.SelectedObject as ThemeSystem;
            if (MainForm.Instance.ActivateDoc != null)
            {
                theme.BuildStyles();
                theme.ApplyTheme();
            }
            // Save also reaches this dialog when the selected theme has no file yet, for example
            // "System" when Themes\System.xml is absent. Cancelling returns without writing
            // anything.
            if (!File.Exists(fileName))
            {
                using (var dialog= new SaveFileDialog())
                {
                    dialog.Filter = "Theme files (*.xml)|*.xml";
                    dialog.InitialDirectory = Jalvimex.Net.PathHelp.GetMePath("Themes");
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fileName = dialog.FileName;
                        string themeName = Path.GetFileNameWithoutExtension(fileName);
                        if (!comboBoxThemes.Items.Contains(themeName))
                        {
                            comboBoxThemes.Items.Add(themeName);
                            isRefreshingList = true;
                            comboBoxThemes.SelectedIndex = comboBoxThemes.Items.Count - 1;
                            isRefreshingList = false;
                        }
                    }
                    else return;
                }
            }
            theme.Save(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboBoxThemes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isRefreshingList) return;
            // Runs for selections the user makes and for the selection the constructor makes.
            ThemeSystem theme= ThemeSystem.Load(Jalvimex.Net.PathHelp.GetMePath("Themes\\") + (string)comboBoxThemes.SelectedItem + ".xml");
            Options options= Options.LoadXml();
            options.Theme = (string)comboBoxThemes.SelectedItem;
            options.SaveToXml();
            MainForm.Instance.Theme = theme;
            propertyGridTheme.SelectedObject = theme;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            propertyGridTheme = new PropertyGrid();
            comboBoxThemes = new ComboBox();
            label1 = new Label();
            buttonSave = new Button();
            buttonClose = new Button();
            buttonSaveAs = new Button();
            this.SuspendLayout();
            // 
            // propertyGridTheme
            // 
            propertyGridTheme.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGridTheme.HelpVisible = false;
            propertyGridTheme.Location = new System.Drawing.Point(12, 32);
            propertyGridTheme.Name = "propertyGridTheme";
            propertyGridTheme.Size = new System.Drawing.Size(345, 322);
            propertyGridTheme.TabIndex = 0;
            propertyGridTheme.ToolbarVisible = false;
            // 
            // comboBoxThemes
            // 
            comboBoxThemes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxThemes.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxThemes.FormattingEnabled = true;
            comboBoxThemes.Location = new System.Drawing.Point(71, 6);
            comboBoxThemes.Name = "comboBoxThemes";
            comboBoxThemes.Size = new System.Drawing.Size(286, 20);
            comboBoxThemes.TabIndex = 1;
            comboBoxThemes.SelectedIndexChanged += new EventHandler(comboBoxThemes_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(53, 12);
            label1.TabIndex = 2;
            label1.Text = "Theme:";
            // 
            // buttonSave
            // 
            buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSave.Location = new System.Drawing.Point(195, 364);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(78, 27);
            buttonSave.TabIndex = 3;
            buttonSave.Text = "Save";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonClose.Location = new System.Drawing.Point(279, 364);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(78, 27);
            buttonClose.TabIndex = 3;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(buttonClose_Click);
            // 
            // buttonSaveAs
            // 
            buttonSaveAs.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSaveAs.Location = new System.Drawing.Point(111, 364);
            buttonSaveAs.Name = "buttonSaveAs";
            buttonSaveAs.Size = new System.Drawing.Size(78, 27);
            buttonSaveAs.TabIndex = 3;
            buttonSaveAs.Text = "Save As";
            buttonSaveAs.UseVisualStyleBackColor = true;
            buttonSaveAs.Click += new EventHandler(buttonSaveAs_Click);
            // 
            // FrmThemeSystem
            // 
            this.AcceptButton = buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = buttonClose;
            this.ClientSize = new System.Drawing.Size(369, 403);
            this.Controls.Add(buttonClose);
            this.Controls.Add(buttonSaveAs);
            this.Controls.Add(buttonSave);
            this.Controls.Add(label1);
            this.Controls.Add(comboBoxThemes);
            this.Controls.Add(propertyGridTheme);
            this.Name = "FrmThemeSystem";
            this.Text = "Themes";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
