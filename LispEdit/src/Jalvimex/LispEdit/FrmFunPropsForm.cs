/*
 * Dialog that rewrites the argument list of a Lisp function form in the editor. The constructor
 * locks the editor and gathers, into one case-insensitive map, the parameters, the locals after
 * "/", and, through the recursive CollectVariables, the names set with setq or defined with defun
 * in the body. Every name except the parameters becomes a checkable item. Confirming writes the
 * parameters plus the checked names back, and any way of closing unlocks the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jalvimex.LispEdit
{
  public class FrmFunPropsForm : Form
  {
    private FastColoredTextBoxNS.FastColoredTextBox editor;
    private Tree<LispNode> function;
    private List<string> argumentNames;
    private Tree<LispNode> argumentList;
    private System.ComponentModel.IContainer components;
    private ListView listView1;
    private Button buttonYes;
    private Button buttonNo;
    private ImageList imageList;
    private Button buttonSelAll;
    private static Comparison<ListViewItem> textComparison;
    private static Func<ListViewItem, string> textSelector;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FrmFunPropsForm(FastColoredTextBoxNS.FastColoredTextBox fctb, Tree<LispNode> fun)
    {
      this.argumentNames = new List<string>();
      this.InitializeComponent();
      // The editor stays read-only while the dialog is open; FormClosed lifts it again.
      fctb.ReadOnly = true;
      fctb.Selection = new FastColoredTextBoxNS.Range(fctb, fun.Data.Start, fun.Data.End);
      this.editor = fctb;
      this.function = fun;
      // Clears the five placeholder items that InitializeComponent adds.
      this.listView1.Items.Clear();
      // In (defun name (args) ...) the list is the third child, after the head and the name; in
      // any other form it is the second.
      int argumentIndex = TreeCode.GetName(fun) == "defun" ? 2 : 1;
      this.argumentList = fun[argumentIndex];
      // Values: 1 for parameters and existing locals, 0 for names only assigned with setq, 2 for a
      // function defined in the body, 3 for a defined name already present; odd values start
      // checked.
      Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
      int index;
      for (index = 0; index < this.argumentList.Count; ++index)
      {
        string name = this.argumentList[index].Data.Value;
        if (name == "/")
          break;
        names[name] = 1;
        this.argumentNames.Add(name);
      }
      for (int localIndex = index + 1; localIndex < this.argumentList.Count; ++localIndex)
        names[this.argumentList[localIndex].Data.Value] = 1;
      // Example: for (defun f (a b / c) (setq c 1 d 2) (defun g () ...)) the map ends as a=1, b=1,
      // c=1, d=0, g=2; c keeps 1 because setq only adds new names.
      FrmFunPropsForm.CollectVariables(fun, argumentIndex + 1, names);
      List<ListViewItem> listViewItemList = new List<ListViewItem>();
      int position = 0;
      foreach (KeyValuePair<string, int> keyValuePair in names)
      {
        // The code treats the first entries, as many as there are parameters, as the parameters
        // themselves, which were inserted first, and skips them; only the remaining names become
        // items.
        if (position >= this.argumentNames.Count)
        {
          ListViewItem listViewItem = new ListViewItem(keyValuePair.Key);
          // Value 0 goes to group 0, 1 to group 1, values 2 and 3 to group 2.
          listViewItem.Group = this.listView1.Groups[keyValuePair.Value < 2 ? keyValuePair.Value : 2];
          listViewItem.ImageIndex = keyValuePair.Value < 2 ? 0 : 1;
          listViewItem.Checked = keyValuePair.Value % 2 == 1;
          listViewItemList.Add(listViewItem);
        }
        ++position;
      }
      if (FrmFunPropsForm.textComparison == null)
        FrmFunPropsForm.textComparison = new Comparison<ListViewItem>(FrmFunPropsForm.CompareText);
      // Sorted with String.CompareTo, which compares by the current culture; the example above
      // lists c, d, g.
      listViewItemList.Sort(FrmFunPropsForm.textComparison);
      this.listView1.Items.AddRange(listViewItemList.ToArray());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void CollectVariables(Tree<LispNode> fun, int start, Dictionary<string, int> names)
    {
      for (int index = start; index < fun.Count; ++index)
      {
        string name = TreeCode.GetName(fun[index]);
        if (name != null)
        {
          if (!(name == "setq"))
          {
            if (!(name == "defun"))
            {
              if (name == "lambda")
                continue;
            }
            else
            {
              string key = TreeCode.GetName(fun[index], 1);
              if (key != "")
              {
                if (!names.ContainsKey(key))
                  names[key] = 2;
                else
                  names[key] = 3;
              }
              continue;
            }
          }
          else
          {
            // setq takes name/value pairs, so positions 1, 3, 5 hold names and the next position
            // holds the value; a trailing name without a value is still recorded.
            for (int position = 1; position < fun[index].Count; position += 2)
            {
              string variable = TreeCode.GetName(fun[index], position);
              if (variable != "" && !names.ContainsKey(variable))
                names.Add(variable, 0);
              if (position + 1 < fun[index].Count)
                FrmFunPropsForm.CollectVariables(fun[index][position + 1], 0, names);
            }
            continue;
          }
        }
        FrmFunPropsForm.CollectVariables(fun[index], 0, names);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void buttonYes_Click(object sender, EventArgs e)
    {
      // Example: parameters a b with c and d checked give "(a b / c d)"; no parameters give "(/ c
      // d)"; nothing checked gives "(a b)".
      string text = "(";
      text += string.Join(" ", this.argumentNames.ToArray());
      // Parameters come first, then "/" and the checked items as local variables.
      if (this.listView1.CheckedItems.Count > 0)
      {
        if (this.argumentNames.Count == 0)
        {
          text += "/ ";
        }
        else
        {
          text += " / ";
        }
        IEnumerable<ListViewItem> source = this.listView1.CheckedItems.Cast<ListViewItem>();
        if (FrmFunPropsForm.textSelector == null)
          FrmFunPropsForm.textSelector = new Func<ListViewItem, string>(FrmFunPropsForm.GetText);
        text += string.Join(" ", source.Select<ListViewItem, string>(FrmFunPropsForm.textSelector).ToArray<string>());
      }
      text += ")";
      this.editor.ReadOnly = false;
      try
      {
        // Replaces exactly the span of the old argument list; if this throws, a message is shown
        // and the form still closes.
        this.editor.Selection = new FastColoredTextBoxNS.Range(this.editor, this.argumentList.Data.Start, this.argumentList.Data.End);
        this.editor.InsertText(text);
      }
      catch (Exception)
      {
        MainForm.ShowMessage("错误的内容，无法插入。请手动修改\n\n");
      }
      this.Close();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void buttonSelAll_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem listViewItem in this.listView1.Items)
        listViewItem.Checked = true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void FrmFunPropsForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      this.editor.ReadOnly = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void buttonNo_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The three groups are added in the order that the constructor's group indexes 0, 1 and 2 rely
    /// on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ListViewGroup listViewGroup1 = new ListViewGroup("未设置的参数", HorizontalAlignment.Left);
      ListViewGroup listViewGroup2 = new ListViewGroup("已设置的参数", HorizontalAlignment.Left);
      ListViewGroup listViewGroup3 = new ListViewGroup("辅助参数", HorizontalAlignment.Left);
      ListViewItem listViewItem1 = new ListViewItem("a", 0);
      ListViewItem listViewItem2 = new ListViewItem("a", 0);
      ListViewItem listViewItem3 = new ListViewItem("a", 0);
      ListViewItem listViewItem4 = new ListViewItem("a", 0);
      ListViewItem listViewItem5 = new ListViewItem("a", 1);
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (FrmFunPropsForm));
      this.listView1 = new ListView();
      this.imageList = new ImageList(this.components);
      this.buttonYes = new Button();
      this.buttonNo = new Button();
      this.buttonSelAll = new Button();
      this.SuspendLayout();
      this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.listView1.CheckBoxes = true;
      listViewGroup1.Header = "未设置的参数";
      listViewGroup1.Name = "group3";
      listViewGroup2.Header = "已设置的参数";
      listViewGroup2.Name = "group1";
      listViewGroup3.Header = "辅助参数";
      listViewGroup3.Name = "group2";
      ListViewGroupCollection groups = this.listView1.Groups;
      ListViewGroup[] listViewGroupArray = new ListViewGroup[3];
      listViewGroupArray[0] = listViewGroup1;
      listViewGroupArray[1] = listViewGroup2;
      listViewGroupArray[2] = listViewGroup3;
      groups.AddRange(listViewGroupArray);
      listViewItem1.Group = listViewGroup1;
      listViewItem1.StateImageIndex = 0;
      listViewItem2.Group = listViewGroup2;
      listViewItem2.StateImageIndex = 0;
      listViewItem3.Group = listViewGroup2;
      listViewItem3.StateImageIndex = 0;
      listViewItem4.Group = listViewGroup2;
      listViewItem4.StateImageIndex = 0;
      listViewItem5.Group = listViewGroup3;
      listViewItem5.StateImageIndex = 0;
      ListView.ListViewItemCollection items = this.listView1.Items;
      ListViewItem[] listViewItemArray = new ListViewItem[5];
      listViewItemArray[0] = listViewItem1;
      listViewItemArray[1] = listViewItem2;
      listViewItemArray[2] = listViewItem3;
      listViewItemArray[3] = listViewItem4;
      listViewItemArray[4] = listViewItem5;
      items.AddRange(listViewItemArray);
      this.listView1.LabelWrap = false;
      this.listView1.Location = new Point(12, 12);
      this.listView1.Name = "listView1";
      this.listView1.Size = new Size(268, 226);
      this.listView1.SmallImageList = this.imageList;
      this.listView1.TabIndex = 0;
      this.listView1.UseCompatibleStateImageBehavior = false;
      this.listView1.View = View.SmallIcon;
      this.imageList.ImageStream = (ImageListStreamer) componentResourceManager.GetObject("imageList.ImageStream");
      this.imageList.TransparentColor = Color.Fuchsia;
      this.imageList.Images.SetKeyName(0, "arrow_right.png");
      this.imageList.Images.SetKeyName(1, "arrow_left.png");
      this.buttonYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonYes.Location = new Point(205, 244);
      this.buttonYes.Name = "buttonYes";
      this.buttonYes.Size = new Size(75, 23);
      this.buttonYes.TabIndex = 1;
      this.buttonYes.Text = "确定";
      this.buttonYes.UseVisualStyleBackColor = true;
      this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
      this.buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonNo.DialogResult = DialogResult.Cancel;
      this.buttonNo.Location = new Point(124, 244);
      this.buttonNo.Name = "buttonNo";
      this.buttonNo.Size = new Size(75, 23);
      this.buttonNo.TabIndex = 1;
      this.buttonNo.Text = "取消";
      this.buttonNo.UseVisualStyleBackColor = true;
      this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
      this.buttonSelAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.buttonSelAll.DialogResult = DialogResult.Cancel;
      this.buttonSelAll.Location = new Point(12, 244);
      this.buttonSelAll.Name = "buttonSelAll";
      this.buttonSelAll.Size = new Size(75, 23);
      this.buttonSelAll.TabIndex = 1;
      this.buttonSelAll.Text = "全选";
      this.buttonSelAll.UseVisualStyleBackColor = true;
      this.buttonSelAll.Click += new EventHandler(this.buttonSelAll_Click);
      this.AcceptButton = this.buttonYes;
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.buttonNo;
      this.ClientSize = new Size(292, 274);
      this.Controls.Add(this.buttonSelAll);
      this.Controls.Add(this.buttonNo);
      this.Controls.Add(this.buttonYes);
      this.Controls.Add(this.listView1);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MinimumSize = new Size(300, 300);
      this.Name = "FrmFunPropsForm";
      this.Text = "请选择要添加的参数";
      this.TopMost = true;
      this.FormClosed += new FormClosedEventHandler(this.FrmFunPropsForm_FormClosed);
      this.ResumeLayout(false);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static int CompareText(ListViewItem first, ListViewItem second)
    {
      return first.Text.CompareTo(second.Text);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string GetText(ListViewItem item)
    {
      return item.Text;
    }
  }
}
