/*
 * Holds an editor color theme as PropertyGrid-editable properties, turns them into
 * FastColoredTextBox marker and text styles, and pushes those onto open Lisp documents. A theme
 * comes from an XML file through Load, or from an embedded XML resource through Default. Both go
 * through LoadXml, which fills properties by reflection. BuildStyles caches brush-based styles in
 * private fields, and ApplyTheme copies those fields and the plain colors onto each document's
 * editor. Save writes the same properties back out so that LoadXml can read them again.
 */
using FastColoredTextBoxNS;
using Jalvimex.LispEdit.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using System.Xml;
namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Theme system 主题系统
    /// </summary>
    [Serializable]
    public class ThemeSystem {
        /// <summary>
        /// Style fields below are empty until BuildStyles runs; ApplyTheme reads them, so they must
        /// be built before any editor gets them.
        /// </summary>
        MarkerStyle bracketStyle;

        /// <summary>
        /// Internal so other code can reach the marker styles used for same-word highlighting and
        /// disabled breakpoints.
        /// </summary>
        internal MarkerStyle sameWordMarkerStyle;
        internal MarkerStyle disBreakMarkerStyle;
        TextStyle sysFunStyle;

        TextStyle userFunStyle;

        TextStyle numberStyle;

        TextStyle commentStyle;

        TextStyle stringStyle;

        TextStyle bracketTextStyle;

        TextStyle hig1Style;

        TextStyle hig2Style;

        TextStyle sysVarStyle;

        TextStyle userVarStyle;

        TextStyle foldedStyle;

        /// <summary>
        /// Category and DisplayName only control grouping and labels in a PropertyGrid; the
        /// property name itself is the XML element name used by Save and LoadXml.
        /// </summary>
        [Category("编辑器"), DisplayName("背景色")]
        public Color BackColor { get; set; }
        [Category("编辑器"), DisplayName("当前行背景")]
        public Color CurrentLineColor { get; set; }
        [Category("编辑器"), DisplayName("书签颜色")]
        public Color BookmarkColor { get; set; }
        [Category("编辑器"), DisplayName("当前折叠组")]
        public Color FoldingColor { get; set; }
        [Category("编辑器"), DisplayName("行号区背景")]
        public Color IndentColor { get; set; }
        [Category("编辑器"), DisplayName("行号颜色")]
        public Color LineNumColor { get; set; }
        [Category("编辑器"), DisplayName("选区背景")]
        public Color SelectionColor { get; set; }
        [Category("编辑器"), DisplayName("辅助线")]
        public Color ServiceColor { get; set; }
        [Category("编辑器"), DisplayName("相同单词")]
        public Color SameWordColor { get; set; }
        [Category("编辑器"), DisplayName("字体")]
        public Font Font { get; set; }
        [Category("编辑器"), DisplayName("折叠文字颜色")]
        public Color FoldedTextColor { get; set; }

        [Category("默认文本"), DisplayName("前景色")]
        public Color DefForeColor { get; set; }

        [Category("系统函数"), DisplayName("前景色")]
        public Color SysFunCol { get; set; }
        [Category("系统函数"), DisplayName("背景色")]
        public Color SysFunBackCol { get; set; }
        [Category("系统函数"), DisplayName("字体样式")]
        public FontStyle SysFunFontStyle { get; set; }

        [Category("系统常量"), DisplayName("前景色")]
        public Color SysVarCol { get; set; }
        [Category("系统常量"), DisplayName("背景色")]
        public Color SysVarBackCol { get; set; }
        [Category("系统常量"), DisplayName("字体样式")]
        public FontStyle SysVarFontStyle { get; set; }

        [Category("用户函数"), DisplayName("前景色")]
        public Color UserFunCol { get; set; }
        [Category("用户函数"), DisplayName("背景色")]
        public Color UserFunBackCol { get; set; }
        [Category("用户函数"), DisplayName("字体样式")]
        public FontStyle UserFunFontStyle { get; set; }

        [Category("全局变量"), DisplayName("前景色")]
        public Color UserVarCol { get; set; }
        [Category("全局变量"), DisplayName("背景色")]
        public Color UserVarBackCol { get; set; }
        [Category("全局变量"), DisplayName("字体样式")]
        public FontStyle UserVarFontStyle { get; set; }

        [Category("文字"), DisplayName("前景色")]
        public Color StringCol { get; set; }
        [Category("文字"), DisplayName("背景色")]
        public Color StringBackCol { get; set; }
        [Category("文字"), DisplayName("字体样式")]
        public FontStyle StringFontStyle { get; set; }

        [Category("注释"), DisplayName("前景色")]
        public Color CommentCol { get; set; }
        [Category("注释"), DisplayName("背景色")]
        public Color CommentBackCol { get; set; }
        [Category("注释"), DisplayName("字体样式")]
        public FontStyle CommentFontStyle { get; set; }

        [Category("数字"), DisplayName("前景色")]
        public Color NumberCol { get; set; }
        [Category("数字"), DisplayName("背景色")]
        public Color NumberBackCol { get; set; }
        [Category("数字"), DisplayName("字体样式")]
        public FontStyle NumberFontStyle { get; set; }

        [Category("括号"), DisplayName("前景色")]
        public Color BracketCol { get; set; }
        [Category("括号"), DisplayName("高亮背景")]
        public Color BracketsHigCol { get; set; }
        [Category("括号"), DisplayName("字体样式")]
        public FontStyle BracketFontStyle { get; set; }

        [Category("其它1"), DisplayName("前景色")]
        public Color Highlight1Col { get; set; }
        [Category("其它1"), DisplayName("背景色")]
        public Color Highlight1BackCol { get; set; }
        [Category("其它1"), DisplayName("字体样式")]
        public FontStyle Highlight1FontStyle { get; set; }


        /// <summary>
        /// The breakpoint group has no background property: BuildStyles gives its text style no
        /// background brush and takes the disabled-breakpoint marker color from DisBreakColor.
        /// </summary>
        [Category("断点"), DisplayName("前景色")]
        public Color Highlight2Col { get; set; }
        [Category("断点"), DisplayName("字体样式")]
        public FontStyle Highlight2FontStyle { get; set; }

        [Category("断点"), DisplayName("禁用背景")]
        public Color DisBreakColor { get; set; }

        /// <summary>
        /// Private, so instances come only from LoadXml (and through it Load and Default); a new
        /// instance starts with Color.Empty colors, a null Font and Regular font styles.
        /// </summary>
        ThemeSystem()
        {
        }
        /// <summary>
        /// 获取默认主题
        /// </summary>
        public static ThemeSystem Default
        {
            // Each read builds a fresh instance from the embedded resource, so callers never share
            // one default theme object.
            get
            {
                // The resource is read whole into a byte array and decoded as UTF-8 before
                // parsing, rather than handing the stream to XmlDocument.
                var stream = typeof(ThemeSystem).Assembly.GetManifestResourceStream("Jalvimex.LispEdit.Resources.ThemeDefault.xml");
                byte[] data = new byte[stream.Length];
                stream.Read(data, 0, (int)stream.Length);
                stream.Close();

                UTF8Encoding utf8 = new UTF8Encoding();

                string r = utf8.GetString(data);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(r);
                return LoadXml(doc);
            }
        }

        internal void BuildStyles()
        {
            // One marker style serves both bracket-highlight slots; ApplyTheme assigns it to
            // BracketsStyle and BracketsStyle2.
            bracketStyle = new MarkerStyle(new SolidBrush(BracketsHigCol));

            // Alpha 100 out of 255 keeps the same-word marker translucent so the text under it
            // stays readable, whatever alpha the configured color had.
            Color sameWordColor = Color.FromArgb(100, SameWordColor);

            sameWordMarkerStyle = new MarkerStyle(new SolidBrush(sameWordColor));
            disBreakMarkerStyle = new MarkerStyle(new SolidBrush(DisBreakColor));

            SolidBrush backBrush;

            // A background left as Color.Empty gives a null back brush, so that token type gets no
            // background fill and the editor background shows through.
            backBrush = SysFunBackCol == Color.Empty ? null : new SolidBrush(SysFunBackCol);
            sysFunStyle = new TextStyle(new SolidBrush(SysFunCol), backBrush, SysFunFontStyle);
            backBrush = UserFunBackCol == Color.Empty ? null : new SolidBrush(UserFunBackCol);
            userFunStyle = new TextStyle(new SolidBrush(UserFunCol), backBrush, UserFunFontStyle);
            backBrush = NumberBackCol == Color.Empty ? null : new SolidBrush(NumberBackCol);
            numberStyle = new TextStyle(new SolidBrush(NumberCol), backBrush, NumberFontStyle);
            backBrush = CommentBackCol == Color.Empty ? null : new SolidBrush(CommentBackCol);
            commentStyle = new TextStyle(new SolidBrush(CommentCol), backBrush, CommentFontStyle);
            backBrush = StringBackCol == Color.Empty ? null : new SolidBrush(StringBackCol);
            stringStyle = new TextStyle(new SolidBrush(StringCol), backBrush, StringFontStyle);
            // Bracket text and the breakpoint style (hig2Style) never get a background brush, even
            // though other groups allow one.
            bracketTextStyle = new TextStyle(new SolidBrush(BracketCol), null, BracketFontStyle);
            backBrush = Highlight1BackCol == Color.Empty ? null : new SolidBrush(Highlight1BackCol);
            hig1Style = new TextStyle(new SolidBrush(Highlight1Col), backBrush, Highlight1FontStyle);
            hig2Style = new TextStyle(new SolidBrush(Highlight2Col), null, Highlight2FontStyle);
            backBrush = SysVarBackCol == Color.Empty ? null : new SolidBrush(SysVarBackCol);
            sysVarStyle = new TextStyle(new SolidBrush(SysVarCol), backBrush, SysVarFontStyle);
            backBrush = UserVarBackCol == Color.Empty ? null : new SolidBrush(UserVarBackCol);
            userVarStyle = new TextStyle(new SolidBrush(UserVarCol), backBrush, UserVarFontStyle);
            // Folded blocks use their own style type, with only a foreground color and regular
            // weight.
            foldedStyle = new FoldedBlockStyle(new SolidBrush(FoldedTextColor), null, FontStyle.Regular);

        }
        /// <summary>
        /// 应用主题到所有打开的文档
        /// </summary>
        public void ApplyTheme()
        {
            // Applies to every document the main form's document manager currently lists.
            ApplyTheme(MainForm.Instance.DocumentManager.ToArray());
        }
        /// <summary>
        /// 应用主题到指定文档
        /// </summary>
        /// <param name="docs"></param>
        public void ApplyTheme(params DocLisp[] docs)
        {
            // Styles are built lazily on first use only; after changing properties on a theme that
            // has already been applied, BuildStyles must be called again or editors keep the old
            // brushes.
            if (sameWordMarkerStyle == null)
            {
                BuildStyles();
            }
            foreach (var c in docs)
            {
                // Colors are assigned directly; the caret follows the default text color so it
                // stays visible against the chosen background.
                var ftb = c.Editor;
                ftb.BracketsStyle = bracketStyle;
                ftb.BracketsStyle2 = bracketStyle;
                ftb.ForeColor = DefForeColor;
                ftb.BackColor = BackColor;
                ftb.CaretColor = DefForeColor;

                ftb.CurrentLineColor = CurrentLineColor;
                ftb.BookmarkColor = BookmarkColor;
                ftb.FoldingIndicatorColor = FoldingColor;
                ftb.IndentBackColor = IndentColor;
                ftb.LineNumberColor = LineNumColor;
                ftb.SelectionColor = SelectionColor;
                ftb.ServiceLinesColor = ServiceColor;
                // The document's style index is a single-bit flag, and its base-2 log gives the
                // slot in the editor's Styles array, e.g. a flag value of 4 gives slot 2. None
                // means the document has no slot for that marker, so nothing is replaced.
                if (c.highlightStyleIndex != StyleIndex.None)
                {
                    ftb.Styles[(int)Math.Log((byte)c.highlightStyleIndex, 2)] = sameWordMarkerStyle;
                }
                if (c.watchPointStyleIndex != StyleIndex.None)
                {
                    ftb.Styles[(int)Math.Log((byte)c.watchPointStyleIndex, 2)] = disBreakMarkerStyle;
                }
                // A null Font, as after loading a file without a Font element, leaves each
                // editor's font unchanged; otherwise every editor gets its own clone.
                if (Font != null)
                {
                    ftb.Font = Font.Clone() as Font;
                }
                ftb.FoldedBlockStyle = foldedStyle;

                // Maps each cached style onto the editor's token style slots; WORD1 and WORD2
                // carry the system-constant and global-variable styles.
                ftb.SetTextStyle(TextStyleIndex.SYSFUN, sysFunStyle);
                ftb.SetTextStyle(TextStyleIndex.USERFUN, userFunStyle);
                ftb.SetTextStyle(TextStyleIndex.NUMBER1, numberStyle);
                ftb.SetTextStyle(TextStyleIndex.COMMENT1, commentStyle);
                ftb.SetTextStyle(TextStyleIndex.STRING1, stringStyle);
                ftb.SetTextStyle(TextStyleIndex.BRACKET1, bracketTextStyle);
                ftb.SetTextStyle(TextStyleIndex.HIGHLIGHT1, hig1Style);
                ftb.SetTextStyle(TextStyleIndex.HIGHLIGHT2, hig2Style);
                ftb.SetTextStyle(TextStyleIndex.WORD1, sysVarStyle);
                ftb.SetTextStyle(TextStyleIndex.WORD2, userVarStyle);
            }
        }

        /// <summary>
        /// 保存主题
        /// </summary>
        /// <param name="file"></param>
        public void Save(string file)
        {
            XmlDocument doc = new XmlDocument();
            // The framework attribute on the lispTheme root is the marker that LoadXml requires; a
            // file without it is not read.
            doc.AppendChild(doc.CreateElement("lispTheme"));
            XmlAttribute att = doc.CreateAttribute("framework");
            att.Value = "Jalvimex";
            doc.DocumentElement.Attributes.Append(att);
            // The properties tab returns the same property descriptors a PropertyGrid would show,
            // so exactly the editable properties are written, each through its own TypeConverter.
            PropertiesTab tab = new PropertiesTab();
            PropertyDescriptorCollection pdc = tab.GetProperties(this);
            foreach (PropertyDescriptor item in pdc)
            {
                string name = item.Name;
                object v = item.GetValue(this);
                string val = item.Converter.ConvertToString(v);
                // Values whose string form is empty are skipped; a ColorConverter turns
                // Color.Empty into an empty string, so unset background colors are left out and
                // load back as Color.Empty.
                if (!string.IsNullOrEmpty(val))
                {
                    var ele = doc.CreateElement(name);
                    ele.InnerText = val;
                    doc.DocumentElement.AppendChild(ele);
                }
            }
            doc.Save(file);
        }
        /// <summary>
        /// 从Xml读取主题数据
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static ThemeSystem LoadXml(XmlDocument doc)
        {
            // Starts from an all-default instance; any property without a matching element keeps
            // that default.
            var ths = new ThemeSystem();
            // Only documents carrying the expected framework attribute are read; any other
            // document gets a message box and a theme with every property still at its default.
            if (doc.DocumentElement.GetAttribute("framework") == "Jalvimex")
            {
                PropertiesTab tab = new PropertiesTab();
                PropertyDescriptorCollection pdc = tab.GetProperties(ths);
                foreach (PropertyDescriptor item in pdc)
                {
                    string name = item.Name;
                    // Each property is looked up as a child element of the root with the same
                    // name; element order does not matter.
                    var node = doc.DocumentElement.SelectSingleNode(name);
                    if (node != null)
                    {
                        string val = node.InnerText;
                        // The property's TypeConverter parses the text, mirroring the
                        // ConvertToString used by Save; a string the converter cannot parse makes
                        // the conversion throw.
                        object v = item.Converter.ConvertFromString(val);
                        item.SetValue(ths, v);
                    }
                }
            }
            else
            {
                MessageBox.Show("我说你照着抄没有要把别人的主题也抄一遍");
            }
            return ths;
        }
        /// <summary>
        /// 从文件读取主题数据
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static ThemeSystem Load(string file)
        {
            if (File.Exists(file))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading the file.
                doc.XmlResolver = null;
                doc.Load(file);
                return LoadXml(doc);
            }
            // A missing file falls back to the embedded default theme instead of failing.
            return Default;
        }
    }
}
