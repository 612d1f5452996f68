/*
 * Maps value-type keys, such as enum members, to CheckEdit controls so that a group of radio-style
 * options can be read and set as a single typed value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.XLDupRemover.Classes
{
    [ComVisible(false)]
    class RadioButtonsEnum<TKey, TValue> where TKey:struct
        where TValue: CheckEdit
    {
        Dictionary<TKey, TValue> dictionary;
        public RadioButtonsEnum()
        {
            dictionary = new Dictionary<TKey, TValue>();
        }
        public TKey Value
        {
            get 
            {
                // If no control is checked, the getter returns default(TKey); for an enum that is
                // the member with value 0.
                TKey result = default(TKey);
                // Returns the key of the first checked control found in dictionary enumeration
                // order and ignores any others that are checked.
                foreach (KeyValuePair<TKey, TValue> item in dictionary)
                {
                    if (item.Value.Checked)
                    {
                        result = item.Key;
                        break;
                    }
                }
                return result;
            }
            set 
            {
                // Throws KeyNotFoundException if the key was never added. This setter only checks
                // the target control and does not uncheck the other controls itself.
                TValue rb = dictionary[value];
                rb.Checked = true;
            }
        }
        public void Add(TKey key, TValue value)
        {
            // Adding a key a second time replaces the control stored under that key.
            dictionary[key] = value;
        }
    }
}
