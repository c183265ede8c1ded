/*
 * Holds one Lisp function's metadata (name, description, argument bounds, example, style, and the
 * file and place where it is defined) and navigates to its definition. GoTo sends a function with
 * no file to a web lookup by name. Otherwise GoTo hands off to OpenTarget, which sorts targets
 * into .lsp paths opened in the editor, numeric keys matched against open documents, and anything
 * else passed to the shell. Both paths first require MainForm to be registered.
 */
namespace Jalvimex.LispEdit
{
  using FastColoredTextBoxNS;
  using System;
  using System.Runtime.CompilerServices;
  using System.Web;

  [Serializable]
  public class Function
  {
    private string name;
    private string description;
    private int minArgCount;
    private int maxArgCount;
    private string example;
    private TextStyleIndex textStyle;
    private Place location;
    private string file;

    public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.name; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.name = value; }

    public string Description { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.description; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.description = value; }

    public int MinArgConut { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.minArgCount; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.minArgCount = value; }

    public int MaxArgConut { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.maxArgCount; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.maxArgCount = value; }

    public string Example { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.example; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.example = value; }

    public TextStyleIndex style { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.textStyle; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.textStyle = value; }

    public Place Location { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.location; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.location = value; }

    public string File { [MethodImpl(MethodImplOptions.NoInlining)] get => 
        this.file; [MethodImpl(MethodImplOptions.NoInlining)] set => 
        this.file = value; }

    /// <summary>
    /// Only CR and LF are trimmed from the ends. With Description "car" and an empty Example, "car:
    /// \r\n" becomes "car: ", keeping the trailing space.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() => 
        (this.Description + ": \r\n" + this.Example).Trim(new char[] { '\r', '\n' });

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Function()
    {
      this.MaxArgConut = -1;
      this.MinArgConut = -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Function(string file, Place placs)
    {
      this.MaxArgConut = -1;
      this.MinArgConut = -1;
      this.File = file;
      this.Location = placs;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool OpenTarget(string target, Place place)
    {
      // Without a registered MainForm, only a message is shown and false is returned.
      if (!MainForm.IsRegistered())
      {
        MainForm.ShowMessage("编辑器没有打开任何文件");
      }
      else
      {
        // ToLower makes the extension check case-insensitive, so "A.LSP" also matches. An existing
        // file is opened through MainForm, and GoTo's result is returned.
        if (target.ToLower().EndsWith(".lsp"))
        {
          if (!System.IO.File.Exists(target))
          {
            MainForm.ShowMessage(string.Format("文件不存在{0}", target));
          }
          else
          {
            return MainForm.Instance.OpenFile(target).GoTo(place);
          }
        }
        else
        {
          // A target that parses as a long is treated as a document key. The first open document
          // whose Key equals the string exactly is activated and moved to place. The comparison is
          // by string, so "007" would not match key "7". If no document matches, false is returned
          // with no message.
          if (long.TryParse(target, out _))
          {
            foreach (DocLisp doc in MainForm.Instance.DocumentManager)
            {
              if (doc.Key == target)
              {
                doc.Activate();
                return doc.GoTo(place);
              }
            }
            return false;
          }
          // Any other target is started through the shell. Any exception is swallowed, and the
          // method then falls through to return false.
          try
          {
            System.Diagnostics.Process.Start(target);
            return true;
          }
          catch
          {
          }
        }
      }
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoTo()
    {
      if (!MainForm.IsRegistered())
      {
        MainForm.ShowMessage("编辑器没有打开任何文件");
      }
      else if (string.IsNullOrEmpty(this.File))
      {
        // With no file, the address is a fixed prefix plus the URL-encoded Name, started through
        // the shell. Exceptions from this Process.Start are not caught.
        object[] parts = new object[] { "http://www.cad.com.hk/AFDATA/Autolisp/default.asp?command=view_item&chield_node_id=0000007015&node_id=0000007014&Field=", HttpUtility.UrlEncode(this.Name) };
        System.Diagnostics.Process.Start(string.Concat(parts));
      }
      else
      {
        // OpenTarget's bool result is discarded, so failures surface only through any message it
        // shows.
        OpenTarget(this.File, this.Location);
      }
    }
  }
}
