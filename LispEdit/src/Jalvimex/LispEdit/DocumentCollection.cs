/*
 * Presents the main form's open DocLisp editors as an enumerable collection and exposes three
 * events: document created, document closed and active document changed. Enumeration filters the
 * dock panel's documents to DocLisp at iteration time. Each event keeps its own delegate field,
 * updated by a lock-free compare-and-swap loop on subscribe and unsubscribe. Other code in the
 * assembly raises the events through the internal Raise methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    public class DocumentCollection : IEnumerable<DocLisp>, IEnumerable
    {
        /// <summary>
        /// All queries go through this form, so the collection holds no document list of its own.
        /// </summary>
        private MainForm mainForm;
        private DocumentCollectionEventHandler documentCreatedHandler;
        private DocumentCollectionEventHandler documentClosedHandler;
        private DocumentCollectionEventHandler activeDocumentChangedHandler;

        /// <summary>
        /// Reads the form's current value on every access.
        /// </summary>
        public DocLisp ActiveDocument => mainForm.ActivateDoc;

        public event DocumentCollectionEventHandler DocumentCreated
        {
            add
            {
                // Starts from the handler field as it is now; the loop below retries until its
                // update lands on an unchanged field.
                DocumentCollectionEventHandler current = documentCreatedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    // Delegates are immutable, so Combine builds a new list and leaves the shared
                    // one untouched.
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Combine(expected, value);
                    // Stores updated only if the field still equals expected; if another thread
                    // changed it, current gets that value and the loop repeats with it.
                    current = System.Threading.Interlocked.CompareExchange(ref documentCreatedHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                DocumentCollectionEventHandler current = documentCreatedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    // Removing a handler that was never added returns the same delegate, so the
                    // swap simply leaves the field unchanged.
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref documentCreatedHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        internal DocumentCollection(MainForm app)
        {
            mainForm = app;
        }

        internal void RaiseDocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            // The null-conditional reads the field once, so an unsubscribe between test and call
            // cannot cause a null call; with no subscribers nothing happens.
            documentCreatedHandler?.Invoke(sender, e);
        }

        public event DocumentCollectionEventHandler DocumentClosed
        {
            add
            {
                // Same compare-and-swap pattern as DocumentCreated, on its own field.
                DocumentCollectionEventHandler current = documentClosedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref documentClosedHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                DocumentCollectionEventHandler current = documentClosedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref documentClosedHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        internal void RaiseDocumentClosed(object sender, DocumentCollectionEventArgs e)
        {
            documentClosedHandler?.Invoke(sender, e);
        }

        public event DocumentCollectionEventHandler ActiveDocumentChanged
        {
            add
            {
                // Same compare-and-swap pattern, on the active-document field.
                DocumentCollectionEventHandler current = activeDocumentChangedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activeDocumentChangedHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                DocumentCollectionEventHandler current = activeDocumentChangedHandler;
                DocumentCollectionEventHandler expected;
                do
                {
                    expected = current;
                    DocumentCollectionEventHandler updated = (DocumentCollectionEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref activeDocumentChangedHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        internal void RaiseActiveDocumentChanged(object sender, DocumentCollectionEventArgs e)
        {
            activeDocumentChangedHandler?.Invoke(sender, e);
        }

        public IEnumerator<DocLisp> GetEnumerator()
        {
            // Lazy: the dock panel is read only when iteration starts, so each enumeration sees
            // the documents open at that moment.
            foreach (DocLisp dockContent in mainForm.dockPanel1.Documents.OfType<DocLisp>())
            {
                yield return dockContent;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Same lazy filter as the generic enumerator.
            foreach (DocLisp dockContent in mainForm.dockPanel1.Documents.OfType<DocLisp>())
            {
                yield return dockContent;
            }
        }

        public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

        /// <summary>
        /// Sealed event data carrying the affected document; only this assembly can create it.
        /// </summary>
        public sealed class DocumentCollectionEventArgs : System.EventArgs
        {
            private DocLisp document;

            public DocLisp Document => document;

            internal DocumentCollectionEventArgs(DocLisp doc)
            {
                document = doc;
            }

        }

    }
}
