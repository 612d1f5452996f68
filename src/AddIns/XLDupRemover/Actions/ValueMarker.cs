/*
 * Immutable bundle of an Excel SpecialCells cell type, an optional value filter and an associated
 * Value, all stored by the private constructor.
 */
using System;
using AddinExpress.XL;
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLDupRemover.Actions {
    sealed internal class ValueMarker {
        public readonly Object Value;
        public readonly XlCellType SpecialCellsType;
        public readonly Object SpecialCellsValue;

        ValueMarker(XlCellType SpecialCellsType, Object SpecialCellsValue, Object Value) {
            this.Value = Value;
            this.SpecialCellsType = SpecialCellsType;
            this.SpecialCellsValue = SpecialCellsValue;
        }

        public ValueMarker(XlCellType SpecialCellsType, XlSpecialCellsValue SpecialCellsValue, Object Value) : this(SpecialCellsType, (Object)SpecialCellsValue, Value) { }
        /// <summary>
        /// Type-only markers pass Type.Missing as the filter and null as Value.
        /// </summary>
        public ValueMarker(XlCellType SpecialCellsType) : this(SpecialCellsType, System.Type.Missing, null) { }
    }
}
