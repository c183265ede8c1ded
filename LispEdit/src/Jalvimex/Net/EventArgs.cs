using System;

namespace Jalvimex.Net
{
    /// <summary>
    /// EventArgs
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Event data
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Initialize a new <see cref="EventArgs&lt;T&gt;"/> instance
        /// </summary>
        /// <param name="data"></param>
        public EventArgs(T data)
        {
            // The payload keeps a public setter, so handlers may replace it after construction.
            Data = data;
        }
    }
}
