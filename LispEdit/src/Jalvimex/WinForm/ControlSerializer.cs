/*
 * Saves and restores a control tree's user-entered values as XML, using one file per control type.
 * The constructor hooks handle events. When the handle is destroyed, Serialize walks the tree
 * through type-keyed converters and saves the file. When it is created, Deserialize reads the file
 * back and assigns values by reflection. Elements are named after controls and nested like the
 * tree, with property-named leaves. Deserialize uses that shape to route each element either to a
 * child control or to a property. Errors in both directions are swallowed. GetValue reads a single
 * value from such a file without needing a control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Jalvimex.Net;
using System.IO;
using System.ComponentModel;
using System.Xml.XPath;

namespace Jalvimex.WinForm
{
    public class ControlSerializer
    {
        /// <summary>
        /// Serialize uses the first entry, in enumeration order, whose key the control is an
        /// instance of. A Form, Panel or TabPage therefore falls under the ScrollableControl entry.
        /// </summary>
        private Dictionary<Type, Converter<Control, XElement>> converters;
        private Control control;
        private string filePath;

        /// <summary>
        /// The path depends only on the control's type, so every instance of one type shares a
        /// single file. Close undoes the subscriptions made here.
        /// </summary>
        public ControlSerializer(Control ctl, bool saveToAppData)
        {
            if (saveToAppData)
            {
                this.filePath = PathHelp.AppData + @"\Xml\" + ctl.GetType().FullName + ".xml";
            }
            else
            {
                this.filePath = PathHelp.GetObjPath(ctl, @"Xml\" + ctl.GetType().FullName + ".xml");
            }
            this.converters = new Dictionary<Type, Converter<Control, XElement>>();
            this.converters.Add(typeof(TextBox), new Converter<Control, XElement>(this.SerializeTextBox));
            this.converters.Add(typeof(ComboBox), new Converter<Control, XElement>(this.SerializeComboBox));
            this.converters.Add(typeof(CheckBox), new Converter<Control, XElement>(this.SerializeCheckBox));
            this.converters.Add(typeof(RadioButton), new Converter<Control, XElement>(this.SerializeRadioButton));
            this.converters.Add(typeof(TabControl), new Converter<Control, XElement>(this.SerializeTabControl));
            this.converters.Add(typeof(GroupBox), new Converter<Control, XElement>(this.SerializeContainer));
            this.converters.Add(typeof(UserControl), new Converter<Control, XElement>(this.SerializeContainer));
            this.converters.Add(typeof(ScrollableControl), new Converter<Control, XElement>(this.SerializeContainer));
            this.control = ctl;
            ctl.HandleCreated += this.Control_HandleCreated;
            ctl.HandleDestroyed += this.Control_HandleDestroyed;
        }

        public void Close()
        {
            // After Close, neither event triggers a save or a restore.
            this.control.HandleCreated -= this.Control_HandleCreated;
            this.control.HandleDestroyed -= this.Control_HandleDestroyed;
        }

        /// <summary>
        /// If Serialize returns null, the Save call throws and the catch leaves any earlier file
        /// unchanged. The directory is taken from the path up to its last backslash and is created
        /// first.
        /// </summary>
        private void Control_HandleDestroyed(object sender, EventArgs e)
        {
            try
            {
                XElement element;
                element = this.Serialize(this.control);
                Directory.CreateDirectory(this.filePath.Substring(0, this.filePath.LastIndexOf('\\')));
                element.Save(this.filePath);
            }
            catch
            {
            }
        }


        /// <summary>
        /// A missing, unreadable or unmatched file is ignored. Values applied before an exception
        /// remain set.
        /// </summary>
        private void Control_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                Deserialize(this.control, LoadElement(this.filePath));
            }
            catch
            {
            }
        }

        public void AddMap(Type ctrType, Converter<Control, XElement> fun)
        {
            this.converters.Add(ctrType, fun);
        }

        /// <summary>
        /// DTD processing is prohibited and no resolver is used. Whitespace is ignored because
        /// Deserialize casts every node to XElement, and whitespace text nodes would fail that
        /// cast.
        /// </summary>
        private static XElement LoadElement(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                return XElement.Load(reader);
            }
        }

        /// <summary>
        /// An unmapped type returns null, and SerializeContainer then drops that child.
        /// </summary>
        private XElement Serialize(Control target)
        {
            foreach (KeyValuePair<Type, Converter<Control, XElement>> pair in this.converters)
            {
                if (pair.Key.IsInstanceOfType(target))
                {
                    return pair.Value(target);
                }
            }
            return null;
        }

        private XElement CreateElement(Control target)
        {
            // The control's Name must be a valid XML name; otherwise XName.Get throws.
            return new XElement(XName.Get(target.Name));
        }

        private XElement SerializeTextBox(Control target)
        {
            // Only a non-empty, editable TextBox is saved, as a Text child element.
            if ((target.Text != "") && !((TextBox)target).ReadOnly)
            {
                XElement element = this.CreateElement(target);
                XElement textElement = new XElement(XName.Get("Text"));
                textElement.Value = target.Text;
                element.Add(textElement);
                return element;
            }
            return null;

        }

        private XElement SerializeCheckBox(Control target)
        {
            CheckBox box = (CheckBox)target;
            XElement element = this.CreateElement(target);
            XElement checkedElement = new XElement(XName.Get("Checked"));
            // Always saved, as "True" or "False", which the Boolean converter parses back when
            // loading.
            checkedElement.Value = box.Checked.ToString();
            element.Add(checkedElement);
            return element;
        }

        private XElement SerializeRadioButton(Control target)
        {
            RadioButton button = (RadioButton)target;
            // Only a checked RadioButton is saved, so loading sets Checked on that one alone.
            if (button.Checked)
            {
                XElement element = this.CreateElement(target);
                XElement checkedElement = new XElement(XName.Get("Checked"));
                checkedElement.Value = button.Checked.ToString();
                element.Add(checkedElement);
                return element;
            }
            return null;

        }

        private XElement SerializeComboBox(Control target)
        {
            ComboBox box = (ComboBox)target;
            XElement element = this.CreateElement(target);
            // In editable styles, the current text becomes the newest history entry and also
            // changes the live Items. Example: MaxDropDownItems 8 with 8 items and a new text
            // gives 9 items, then the last one is dropped, leaving 8.
            if (box.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                if (!box.Items.Contains(box.Text))
                {
                    box.Items.Insert(0, target.Text);
                    int maxItems = Math.Max(box.MaxDropDownItems, 5);
                    if (box.Items.Count > maxItems)
                    {
                        box.Items.RemoveAt(box.Items.Count - 1);
                    }
                }
                if (box.Items.Count > 0)
                {
                    XElement itemsElement = new XElement(XName.Get("Items"));
                    element.Add(itemsElement);
                    foreach (object item in box.Items)
                    {
                        // Each item is named by its runtime type's full name, so Deserialize can
                        // resolve the type and convert the text back.
                        XElement itemElement = new XElement(XName.Get(item.GetType().FullName));
                        itemElement.Value = item.ToString();
                        itemsElement.Add(itemElement);
                    }
                }
            }
            // Text is written after Items, so on load the list is filled before the text is set.
            if (box.Text != "")
            {
                XElement textElement = new XElement(XName.Get("Text"));
                textElement.Value = target.Text;
                element.Add(textElement);
            }
            return element;
        }

        /// <summary>
        /// Recurses through the converters. It returns null when no child produced an element, so
        /// empty branches are left out.
        /// </summary>
        private XElement SerializeContainer(Control target)
        {
            XElement element = this.CreateElement(target);
            foreach (Control child in target.Controls)
            {
                XElement childElement = this.Serialize(child);
                if (childElement != null)
                {
                    element.Add(childElement);
                }
            }
            if (element.IsEmpty)
            {
                return null;
            }
            return element;

        }

        private XElement SerializeTabControl(Control target)
        {
            // SelectedIndex follows the pages' elements, so the pages are restored before the tab
            // is selected.
            XElement element = this.SerializeContainer(target) ?? this.CreateElement(target);
            TabControl tabControl = target as TabControl;
            XElement indexElement = new XElement(XName.Get("SelectedIndex"));
            indexElement.Value = tabControl.SelectedIndex.ToString();
            element.Add(indexElement);
            return element;
        }


        /// <summary>
        /// Controls.ContainsKey looks only at direct children, which matches the nesting written by
        /// SerializeContainer. Any other name is treated as a property of the target. IList
        /// properties such as Items get each converted item added unless it is already present.
        /// Other properties are converted from text and set; for example, Checked "True" becomes
        /// true.
        /// </summary>
        private static void Deserialize(Control target, XContainer source)
        {
            foreach (XElement element in source.Nodes())
            {
                string localName = element.Name.LocalName;
                if (target.Controls.ContainsKey(localName))
                {
                    Control child = target.Controls[element.Name.LocalName];
                    Deserialize(child, element);
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(localName);
                    if (typeof(IList).IsAssignableFrom(property.PropertyType))
                    {
                        IList list = property.GetValue(target, null) as IList;
                        foreach (XElement itemElement in element.Nodes())
                        {
                            Type type = Type.GetType(itemElement.Name.LocalName);
                            TypeConverter converter = TypeDescriptor.GetConverter(type);
                            object item = converter.ConvertFromString(itemElement.Value);
                            if (!list.Contains(item))
                            {
                                list.Add(item);
                            }
                        }
                    }
                    else
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                        object value = converter.ConvertFromString(element.Value);
                        property.SetValue(target, value, null);
                    }
                }
            }
        }


        /// <summary>
        /// Looks next to the type's assembly first and then under AppData. Dots in the key become
        /// XPath steps at any depth. For example, "tabControl1.SelectedIndex" becomes
        /// "//tabControl1/SelectedIndex". The result is converted with T's type converter, and def
        /// is returned when the file is missing.
        /// </summary>
        public static T GetValue<T>(Type control, string key, T def) 
        {
            string fileName = Path.GetDirectoryName(control.Assembly.Location) + @"\Xml\" + control.FullName + ".xml";
            if (!File.Exists(fileName))
            {
                fileName = PathHelp.AppData + @"\Xml\" + control.FullName + ".xml";
            }
            if (!File.Exists(fileName))
            {
                return def;
            }
            try
            {
                XElement root = LoadElement(fileName);
                XElement match = root.XPathSelectElement("//" + key.Replace('.', '/'));
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                // With no match, match is null. That case and any conversion failure fall to
                // the catch and return def.
                return (T)converter.ConvertFromString(match.Value);
            }
            catch
            {
                return def;
            }
        }
    }
}
