/*
 * Holds a showroom address as eight independent string properties, each a plain get/set
 * pass-through to its own private field with no validation or conversion. Nothing is computed or
 * checked, so every property starts as null and accepts null, empty or any text.
 */
namespace Obsalin
{
    using System.Diagnostics;

    public class OlxShowroomAddress
    {
        /// <summary>
        /// Pincode is the only PascalCase property while the rest use lowercase names, and all of
        /// these names are the public members callers read and write.
        /// </summary>
        public string Pincode
        {
            get => this._pincode;
            set => this._pincode = value;
        }

        public string addressLine1
        {
            get => this._addressLine1;
            set => this._addressLine1 = value;
        }

        public string addressLine2
        {
            get => this._addressLine2;
            set => this._addressLine2 = value;
        }

        public string locality
        {
            get => this._locality;
            set => this._locality = value;
        }

        public string city
        {
            get => this._city;
            set => this._city = value;
        }

        public string state
        {
            get => this._state;
            set => this._state = value;
        }

        /// <summary>
        /// Latitude and longitude are kept as text rather than numbers, so no parsing, range check
        /// or culture handling happens here, and callers needing numeric values must convert them.
        /// </summary>
        public string latitude
        {
            get => this._latitude;
            set => this._latitude = value;
        }

        public string longitude
        {
            get => this._longitude;
            set => this._longitude = value;
        }

        /// <summary>
        /// Hiding each backing field from debugger variable windows leaves only the matching
        /// property visible, so values are not shown twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _pincode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _addressLine1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _addressLine2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _locality;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _city;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _latitude;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _longitude;
    }
}
