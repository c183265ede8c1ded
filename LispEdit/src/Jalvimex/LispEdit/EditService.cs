/*
 * Runs editor requests on the main form's UI thread through Invoke. Insert and GetSelectText first
 * check that a form is registered and a document is active, and they do nothing or return null
 * otherwise.
 */
namespace Jalvimex.LispEdit
{
    using System;

    public class EditService : IEditService
    {
        public bool EnterBreak(string msg, int fileIndex, int line, int ichar)
        {
            MainForm.Instance.Invoke((Action)delegate {
                MainForm.Instance.EnterBreak(msg, fileIndex, line, ichar);
                // The form enters its break state before the break is sent out, and both steps run
                // inside the same UI-thread call.
                ServiceAcad.SendOutBreak();
            });
            return true;
        }

        public void Insert(string text)
        {
            if (MainForm.IsRegistered() && (MainForm.Instance.ActivateDoc != null))
            {
                MainForm.Instance.Invoke((Action)delegate {
                    MainForm.Instance.ActivateDoc.Editor.InsertText(text);
                });
            }
        }

        public string GetSelectText()
        {
            if (MainForm.IsRegistered() && (MainForm.Instance.ActivateDoc != null))
            {
                // Read on the UI thread, as Insert writes there.
                return (string)MainForm.Instance.Invoke((Func<string>)(() => MainForm.Instance.ActivateDoc.Editor.Selection.Text));
            }
            // Null, not an empty string, tells the caller that there is no registered form or
            // active document.
            return null;
        }
    }
}
