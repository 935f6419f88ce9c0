// Example host standing in for Word: starts the add-in as Word would and shows its ribbon as buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using BrabeDex.Main;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    /// <summary>
    /// WordHost [file.docx ...] [--click id ...] [--quit]
    /// Other arguments (a workflow job) are left to the add-in, which reads the command line itself.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Order matters here. The form is built from the ribbon XML, which runs onLoad, before
        /// ThisAddIn_Startup. The named documents open only after startup. Clicks and --quit wait
        /// for the form's Shown event, so they run inside the message loop on an already refreshed
        /// ribbon.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Only the first --click counts, and its ids run up to the next argument that starts
            // with --. For a.docx --click btnA b.docx --quit, clicks holds btnA and b.docx, so
            // b.docx is clicked rather than opened, and files holds only a.docx.
            int click = Array.IndexOf(args, "--click");
            List<string> clicks = click < 0 ? new List<string>() : args.Skip(click + 1).TakeWhile(a => !a.StartsWith("--")).ToList();
            List<string> files = args.Where(a => !a.StartsWith("--") && !clicks.Contains(a) && (a.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) || a.EndsWith(".doc", StringComparison.OrdinalIgnoreCase))).ToList();

            var word = new Word.Application();
            word.DocumentChange += () => Console.WriteLine("活动文档: " + (word.Documents.Count > 0 ? word.ActiveDocument.FullName : ""));
            if (files.Count == 0)
                word.Documents.Add();   // Word starts on a blank document
            var addIn = new ThisAddIn(word, new CustomTaskPaneCollection());
            IRibbonExtensibility ribbon = addIn.CreateRibbonExtensibilityObject();
            // The returned XML decides every button the form shows.
            var form = new HostForm(word, ribbon, ribbon.GetCustomUI("Microsoft.Word.Document"));
            addIn.ThisAddIn_Startup(addIn, EventArgs.Empty);
            foreach (string file in files)
            {
                object name = Path.GetFullPath(file), m = Type.Missing;
                word.Documents.Open(ref name, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            }
            ((Word.ApplicationEvents4_Event)word).Quit += () => form.Close();
            // Word's Quit event above closes the form. Closing it that way, or by the user, is
            // what runs ThisAddIn_Shutdown.
            form.FormClosed += (s, e) => addIn.ThisAddIn_Shutdown(addIn, EventArgs.Empty);
            form.Shown += (s, e) =>
            {
                form.RefreshRibbon();
                foreach (string id in clicks)
                    form.ClickControl(id);
                if (args.Contains("--quit"))
                {
                    // Quit discards unsaved changes, so put FileSaveAll among the clicks to keep
                    // edits made by the clicks before it.
                    object no = Word.WdSaveOptions.wdDoNotSaveChanges, m = Type.Missing;
                    word.Quit(ref no, ref m, ref m);
                }
            };
            System.Windows.Forms.Application.Run(form);
        }
    }

    /// <summary>The ribbon as one button per control, grouped as in the customUI XML; callbacks are called by name.</summary>
    public class HostForm : Form, IRibbonUI
    {
        /// <summary>
        /// Only elements in this customUI namespace are found. Ribbon XML written against another
        /// customUI namespace yields no tabs or buttons.
        /// </summary>
        private static readonly XNamespace C = "http://schemas.microsoft.com/office/2006/01/customui";
        private readonly Word.Application _word;
        private readonly object _ribbon;
        /// <summary>
        /// Maps each control id to two things: its XML element, whose callback attributes are read
        /// on every click and refresh, and the button that shows it.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<XElement, ButtonBase>> _controls = new Dictionary<string, KeyValuePair<XElement, ButtonBase>>();
        private readonly Label _document = new Label { Dock = DockStyle.Bottom, Height = 24 };
        /// <summary>
        /// Set by Word's Quit event, so a click that made Word quit can still close the form once
        /// the click returns.
        /// </summary>
        private bool _quit;

        public HostForm(Word.Application word, object ribbon, string customUI)
        {
            _word = word;
            ((Word.ApplicationEvents4_Event)word).Quit += () => _quit = true;
            _ribbon = ribbon;
            Text = "WordHost";
            Width = 800;
            Height = 400;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(bar);
            Controls.Add(_document);
            XElement root = XElement.Parse(customUI);
            foreach (XElement tab in root.Descendants(C + "tab"))
            {
                bar.Controls.Add(new Label { Text = (string)tab.Attribute("label"), AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
                foreach (XElement group in tab.Elements(C + "group"))
                {
                    var box = new GroupBox { Text = (string)group.Attribute("label"), AutoSize = true };
                    var inner = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
                    box.Controls.Add(inner);
                    // Descendants flattens buttons and toggle buttons nested anywhere inside a
                    // group, such as within menus, into one row. Other control kinds get no
                    // button.
                    foreach (XElement e in group.Descendants().Where(x => x.Name == C + "button" || x.Name == C + "toggleButton"))
                    {
                        string id = (string)e.Attribute("id");
                        // Toggle buttons become CheckBoxes with AutoCheck off, so their pressed
                        // look changes only when InvalidateControl reads getPressed.
                        ButtonBase b = e.Name == C + "button" ? (ButtonBase)new Button() : new CheckBox { Appearance = Appearance.Button, AutoCheck = false };
                        b.Text = (string)e.Attribute("label");
                        b.Name = id;
                        b.AutoSize = true;
                        b.Click += (s, a) => ClickControl(id);
                        inner.Controls.Add(b);
                        // A repeated id replaces the earlier entry. Both buttons still show, but
                        // either one clicks and refreshes only the last control with that id.
                        _controls[id] = new KeyValuePair<XElement, ButtonBase>(e, b);
                    }
                    bar.Controls.Add(box);
                }
            }
            string onLoad = (string)root.Attribute("onLoad");
            // onLoad receives this form as the IRibbonUI, so the add-in's later Invalidate and
            // InvalidateControl calls land in RefreshRibbon and InvalidateControl here.
            if (onLoad != null)
                Call(onLoad, this);
        }

        /// <summary>
        /// Looks the callback up by name as a public instance method of the ribbon object, invokes
        /// it with the arguments as given, and returns its result boxed.
        /// </summary>
        private object Call(string callback, params object[] args)
        {
            return _ribbon.GetType().GetMethod(callback, BindingFlags.Public | BindingFlags.Instance).Invoke(_ribbon, args);
        }

        /// <summary>Clicks a ribbon control, or Word's own FileSaveAll (saves every open document).</summary>
        public void ClickControl(string id)
        {
            // FileSaveAll is Word's built-in command and is absent from the add-in's XML, so it is
            // handled before the lookup.
            if (id == "FileSaveAll")
            {
                foreach (Word.Document doc in _word.Documents)
                    doc.Save();
                return;
            }
            KeyValuePair<XElement, ButtonBase> c;
            if (!_controls.TryGetValue(id, out c))
            {
                Console.WriteLine("没有控件: " + id);
                return;
            }
            string onAction = (string)c.Key.Attribute("onAction");
            // A toggle callback gets the state after the click, the opposite of the one shown. For
            // a box shown unpressed it passes true.
            if (c.Value is CheckBox)
                Call(onAction, new RibbonControl(id), !((CheckBox)c.Value).Checked);
            else
                Call(onAction, new RibbonControl(id));
            // Refreshing every control after any click lets a callback that changes the add-in's
            // state update other buttons without calling Invalidate itself.
            RefreshRibbon();
            // Word quit during the click (the online update quits it while its dialog is open, when Mono drops a close)
            if (_quit)
                Close();
        }

        public void RefreshRibbon()
        {
            foreach (string id in _controls.Keys.ToList())
                InvalidateControl(id);
            _document.Text = "文档: " + (_word.Documents.Count > 0 ? _word.ActiveDocument.FullName : "");
        }

        void IRibbonUI.Invalidate()
        {
            RefreshRibbon();
        }

        public void InvalidateControl(string ControlID)
        {
            KeyValuePair<XElement, ButtonBase> c;
            if (!_controls.TryGetValue(ControlID, out c))
                return;
            // Visibility, then enablement, then pressed state are read from their callbacks, each
            // of which is cast to bool. A missing attribute leaves that property as it was.
            foreach (string attr in new[] { "getVisible", "getEnabled", "getPressed" })
            {
                string callback = (string)c.Key.Attribute(attr);
                if (callback == null)
                    continue;
                bool value = (bool)Call(callback, new RibbonControl(ControlID));
                if (attr == "getVisible") c.Value.Visible = value;
                else if (attr == "getEnabled") c.Value.Enabled = value;
                else ((CheckBox)c.Value).Checked = value;
            }
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id) { Id = id; }
            public string Id { get; private set; }
        }
    }
}
