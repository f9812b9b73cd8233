/*
 * Holds one image record for a user, with four pass-through properties over private fields that
 * apply no checks, so height can be zero or negative and url any string or null.
 */
namespace Obsalin
{
    using System.Diagnostics;

    public class OlxUserImages
    {
        public string external_id
        {
            get => this._externalId;
            set => this._externalId = value;
        }

        public int height
        {
            get => this._height;
            set => this._height = value;
        }

        public long id
        {
            get => this._id;
            set => this._id = value;
        }

        public string url
        {
            get => this._url;
            set => this._url = value;
        }

        /// <summary>
        /// Hidden from debugger views so each value shows once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _externalId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _height;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;
    }
}
