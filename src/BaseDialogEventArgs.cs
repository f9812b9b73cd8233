/*
 * Carries a chosen option's name and value to a dialog's listeners.
 */
using System;

namespace Obsalin
{
    public class BaseDialogEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
