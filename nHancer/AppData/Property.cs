/*
 * Holds one labelled setting as four public strings: its current value, item type and default
 * value.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace nHancer.AppData
{
    public class Property
    {
        public string Label;
        public string Value;
        public string ItemType;
        public string DefaultValue;

        /// <summary>
        /// Stores each argument as given, with no checks, so nulls pass straight through.
        /// </summary>
        public Property(string label, string val, string itemType, string defaultValue)
        {
            Label = label;
            Value = val;
            ItemType = itemType;
            DefaultValue = defaultValue;
        }
    }
}
