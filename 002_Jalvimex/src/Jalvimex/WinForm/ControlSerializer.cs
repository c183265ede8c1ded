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
    /// <summary>
    /// Saves the values of a control tree to an XML file when the control's handle is destroyed and
    /// loads them back when the handle is created. Each element is named after a control's Name, so
    /// names must be valid XML names and unique among siblings.
    /// </summary>
    public class ControlSerializer
    {
        private Dictionary<Type, Converter<Control, XElement>> converters;
        private Control control;
        private string filePath;

        public ControlSerializer(Control ctl, bool saveToAppData)
        {
            if (saveToAppData)
            {
                // There is one file per control type, so two instances of the same type read and
                // overwrite the same file.
                this.filePath = PathHelp.AppData + @"\Xml\" + ctl.GetType().FullName + ".xml";
            }
            else
            {
                this.filePath = PathHelp.GetObjPath(ctl, @"Xml\" + ctl.GetType().FullName + ".xml");
            }
            // Serialize uses the first entry whose type the control is an instance of. TabPage and
            // Panel fall under ScrollableControl, and controls matching no entry are not saved.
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

        /// <summary>
        /// Detaches both handlers. After this, nothing is saved or loaded.
        /// </summary>
        public void Close()
        {
            this.control.HandleCreated -= this.Control_HandleCreated;
            this.control.HandleDestroyed -= this.Control_HandleDestroyed;
        }

        private void Control_HandleDestroyed(object sender, EventArgs e)
        {
            // Any error while saving or loading is swallowed so the form still closes or opens. A
            // failed load leaves the controls as they are.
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


        private void Control_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                XElement element2 = LoadElement(this.filePath);
                Deserialize(this.control, element2);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Dictionary.Add throws for a type already registered, including the built-in ones. A
        /// converter for a subclass of a registered type runs only if the loop in Serialize reaches
        /// it before the base entry.
        /// </summary>
        public void AddMap(Type ctrType, Converter<Control, XElement> fun)
        {
            this.converters.Add(ctrType, fun);
        }

        private static XElement LoadElement(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A file containing a DTD makes loading throw, and no external resources are resolved.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                return XElement.Load(reader);
            }
        }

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
            XElement element = new XElement(XName.Get(target.Name));
            return element;
        }

        private XElement SerializeTextBox(Control target)
        {
            // Empty or read-only boxes write nothing, so on load they keep their current text.
            if ((target.Text != "") && !((TextBox)target).ReadOnly)
            {
                XElement element = this.CreateElement(target);
                XElement element2 = new XElement(XName.Get("Text"));
                element2.Value = target.Text;
                element.Add(element2);
                return element;
            }
            return null;

        }

        private XElement SerializeCheckBox(Control target)
        {
            CheckBox box = (CheckBox)target;
            XElement element = this.CreateElement(target);
            XElement element2 = new XElement(XName.Get("Checked"));
            element2.Value = box.Checked.ToString();
            element.Add(element2);
            return element;
        }

        private XElement SerializeRadioButton(Control target)
        {
            RadioButton button = (RadioButton)target;
            // Only the checked button is written. With AutoCheck on, setting Checked on load
            // clears the other buttons in its container.
            if (button.Checked)
            {
                XElement element = this.CreateElement(target);
                XElement element2 = new XElement(XName.Get("Checked"));
                element2.Value = button.Checked.ToString();
                element.Add(element2);
                return element;
            }
            return null;

        }

        private XElement SerializeComboBox(Control target)
        {
            ComboBox box = (ComboBox)target;
            XElement element = this.CreateElement(target);
            // A DropDownList cannot hold free text, so only editable combos keep a history list.
            if (box.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                // The current text goes to the front, so the list runs from most recent to oldest.
                if (!box.Items.Contains(box.Text))
                {
                    box.Items.Insert(0, target.Text);
                    int num = Math.Max(box.MaxDropDownItems, 5);
                    if (box.Items.Count > num)
                    {
                        box.Items.RemoveAt(box.Items.Count - 1);
                    }
                }
                if (box.Items.Count > 0)
                {
                    XElement element2 = new XElement(XName.Get("Items"));
                    element.Add(element2);
                    foreach (object obj2 in box.Items)
                    {
                        // Each item element is named after the item's runtime type so Deserialize
                        // can resolve it with Type.GetType and convert the text back.
                        XElement element3 = new XElement(XName.Get(obj2.GetType().FullName));
                        element3.Value = obj2.ToString();
                        element2.Add(element3);
                    }
                }
            }
            if (box.Text != "")
            {
                XElement element4 = new XElement(XName.Get("Text"));
                element4.Value = target.Text;
                element.Add(element4);
            }
            return element;
        }

        private XElement SerializeContainer(Control target)
        {
            XElement element = this.CreateElement(target);
            foreach (Control child in target.Controls)
            {
                XElement element2 = this.Serialize(child);
                if (element2 != null)
                {
                    element.Add(element2);
                }
            }
            // A container with no saved children returns null and is left out of its parent.
            if (element.IsEmpty)
            {
                return null;
            }
            return element;

        }

        private XElement SerializeTabControl(Control target)
        {
            // SelectedIndex is written even when no page has data, hence the fallback to a bare
            // element.
            XElement element = this.SerializeContainer(target) ?? this.CreateElement(target);
            TabControl control2 = target as TabControl;
            XElement element2 = new XElement(XName.Get("SelectedIndex"));
            element2.Value = control2.SelectedIndex.ToString();
            element.Add(element2);
            return element;
        }


        /// <summary>
        /// An element whose name matches a child control recurses into that control. Otherwise the
        /// name is read as a property of the target, and its text is converted with the
        /// TypeConverter for that property's type. For list properties, each item is added only if
        /// not already present, so loading keeps the existing items.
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
                        foreach (XElement element3 in element.Nodes())
                        {
                            Type type = Type.GetType(element3.Name.LocalName);
                            TypeConverter converter = TypeDescriptor.GetConverter(type);
                            object obj2 = converter.ConvertFromString(element3.Value);
                            if (!list.Contains(obj2))
                            {
                                list.Add(obj2);
                            }
                        }
                    }
                    else
                    {
                        TypeConverter converter2 = TypeDescriptor.GetConverter(property.PropertyType);
                        object obj3 = converter2.ConvertFromString(element.Value);
                        property.SetValue(target, obj3, null);
                    }
                }
            }
        }


        public static T GetValue<T>(Type control, string key, T def) 
        {
            // Looks next to the type's assembly first, then in the AppData Xml folder.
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
                XElement element2 = LoadElement(fileName);
                // Dots in the key become path steps searched at any depth, so
                // "groupBox1.textBox1.Text" becomes "//groupBox1/textBox1/Text". The first
                // matching element is used.
                XElement element3 = element2.XPathSelectElement("//" + key.Replace('.', '/'));
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                // With no match, element3 is null. That case and any conversion failure fall to
                // the catch and return def.
                return (T)converter.ConvertFromString(element3.Value);
            }
            catch
            {
                return def;
            }
        }
    }
}
