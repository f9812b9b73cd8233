/*
 * Describes one user as a flat set of properties, each reading and writing its own private field
 * with nothing in between. It ties together the other two types: images holds an array of
 * OlxUserImages and showroom_address a single OlxShowroomAddress, both references that stay null
 * until assigned. Because nothing is validated, the flags and text fields carry whatever a caller
 * sets, and unset values keep the type defaults: null for references, false for bools and 0 for
 * id.
 */
namespace Obsalin
{
    using System.Diagnostics;

    public class OlxUserData
    {
        public string about
        {
            get => this._about;
            set => this._about = value;
        }

        /// <summary>
        /// anonymous, has_phone, is_phone_visible and phone are independent, and setting one never
        /// updates another, so keeping them consistent is up to the caller.
        /// </summary>
        public bool anonymous
        {
            get => this._anonymous;
            set => this._anonymous = value;
        }

        public bool has_phone
        {
            get => this._hasPhone;
            set => this._hasPhone = value;
        }

        /// <summary>
        /// id is a 32-bit int here while OlxUserImages.id is a 64-bit long, so the two id ranges
        /// differ.
        /// </summary>
        public int id
        {
            get => this._id;
            set => this._id = value;
        }

        /// <summary>
        /// The getter hands back the stored array reference itself, so changes to its elements are
        /// seen by every holder of this object.
        /// </summary>
        public OlxUserImages[] images
        {
            get => this._images;
            set => this._images = value;
        }

        public bool is_banned
        {
            get => this._isBanned;
            set => this._isBanned = value;
        }

        public bool is_business
        {
            get => this._isBusiness;
            set => this._isBusiness = value;
        }

        public bool is_phone_visible
        {
            get => this._isPhoneVisible;
            set => this._isPhoneVisible = value;
        }

        public string lang
        {
            get => this._lang;
            set => this._lang = value;
        }

        /// <summary>
        /// Typed as object, locations accepts any value shape, so readers must check its runtime
        /// type before casting.
        /// </summary>
        public object locations
        {
            get => this._locations;
            set => this._locations = value;
        }

        public string name
        {
            get => this._name;
            set => this._name = value;
        }

        public bool name_provided
        {
            get => this._nameProvided;
            set => this._nameProvided = value;
        }

        public string phone
        {
            get => this._phone;
            set => this._phone = value;
        }

        public OlxShowroomAddress showroom_address
        {
            get => this._showroomAddress;
            set => this._showroomAddress = value;
        }

        public string verification_status
        {
            get => this._verificationStatus;
            set => this._verificationStatus = value;
        }

        /// <summary>
        /// Fields are hidden from the debugger so only the properties appear when inspecting a
        /// user.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _about;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _anonymous;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasPhone;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxUserImages[] _images;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBanned;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBusiness;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isPhoneVisible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lang;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _locations;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _nameProvided;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phone;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxShowroomAddress _showroomAddress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _verificationStatus;
    }
}
