/*
 * Names the three ways a column can take part in a merge, as fixed instances whose display text is
 * returned by ToString.
 */
namespace AddinExpress.AddIns.XLMergeTables.Actions {
    internal sealed class ColumnActionType {
        public readonly static ColumnActionType AddToTheEnd;
        public readonly static ColumnActionType UpdateValuesIn;
        public readonly static ColumnActionType MatchWith;


        /// <summary>
        /// The constructor is private, so the three static fields are the only instances, and they
        /// can be compared by reference.
        /// </summary>
        private ColumnActionType(string Name) {
            this.Name = Name;
        }


        public string Name { get; private set; }


        public override string ToString() {
            return Name;
        }


        static ColumnActionType() {
            ColumnActionType.MatchWith = new ColumnActionType("Match with");
            ColumnActionType.AddToTheEnd = new ColumnActionType("Add to the end");
            ColumnActionType.UpdateValuesIn = new ColumnActionType("Update values in");
        }
    }
}
