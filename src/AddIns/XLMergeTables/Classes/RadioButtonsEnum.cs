/*
 * Groups CheckEdit controls under struct keys so a set of radio-style options can be read and set
 * as one typed value. Controls are registered with Add; reading Value scans for the first checked
 * control, and setting Value checks the control registered under that key.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.XLMergeTables.Classes {
    internal class RadioButtonsEnum<TKey,TValue> where TKey : struct where TValue : CheckEdit {
        private Dictionary<TKey, TValue> dictionary;
        
        public RadioButtonsEnum() {
            this.dictionary = new Dictionary<TKey, TValue>();
        }

        public TKey Value {
            get {
                // With no control checked, or none registered, the getter returns default(TKey),
                // e.g. 0 for an enum, which can be the same as a real key.
                TKey result = default(TKey);
                TValue radioButtonEdit;
                foreach (KeyValuePair<TKey, TValue> keyValuePair in this.dictionary) {
                    radioButtonEdit = keyValuePair.Value;
                    if (radioButtonEdit.Checked) {
                        result = keyValuePair.Key;
                        break;
                    }
                }
                return result;
            }
            set {
                // A key never passed to Add throws KeyNotFoundException; only this control is set
                // here, and the others are not changed by this code.
                TValue radioButtonEdit = this.dictionary[value];
                radioButtonEdit.Checked = true;
            }
        }

        public void Add(TKey key, TValue value) {
            // Indexer assignment, so adding a key again replaces the earlier control instead of
            // throwing.
            this.dictionary[key] = value;
        }
    }

}
