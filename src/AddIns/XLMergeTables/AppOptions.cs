/*
 * Holds the merge wizard's user options, starting from compiled defaults and then overriding them
 * with values stored under a per-user registry key. The constructor applies the defaults and then
 * calls Load. Save writes the same eight options back as DWord values. ProcessFilteredRowsOnly and
 * the nested static range are kept only in memory.
 */
using System;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XLMergeTables
{
    internal class AppOptions
    {
        /// <summary>
        /// Relative to RootKey. Load opens it read-only, and Save creates it when it does not
        /// exist.
        /// </summary>
        private const string OptionsKey = "Software\\Add-in Express\\Merge Tables Wizard for Excel\\Options";

        /// <summary>
        /// Load repeats these values as literal fallbacks, except the color index, which it reads
        /// from here, so keep the two in step.
        /// </summary>
        private static class Defaults
        {
            public const bool ChangeUpdatedValuesColor = false;
            public const int UpdatedValuesColorIndex = 37;
            public const bool UpdateWithNonEmptyValues = false;
            public const bool UpdateOnlyEmptyMasterTableValues = false;
            public const bool InsertUpdateStatusColumn = true;
            public const bool ClearColorOfNonUpdatedCells = false;
            public const bool AddNewRowsToTheEnd = true;
            public const bool IgnoreExtraSpaces = true;
        }

        /// <summary>
        /// Every load and save goes to the current user's hive, so each Windows user keeps separate
        /// options.
        /// </summary>
        public static readonly RegistryKey RootKey = Registry.CurrentUser;

        public bool ChangeUpdatedValuesColor { get; set; }
        public int UpdatedValuesColorIndex { get; set; }
        public bool UpdateWithNonEmptyValues { get; set; }
        public bool UpdateOnlyEmptyMasterTableValues { get; set; }
        public bool InsertUpdateStatusColumn { get; set; }
        public bool ClearColorOfNonUpdatedCells { get; set; }
        public bool AddNewRowsToTheEnd { get; set; }
        public bool IgnoreExtraSpaces { get; set; }

        /// <summary>
        /// Neither Load nor Save touches this, so it starts false in every new instance and is
        /// never stored.
        /// </summary>
        public bool ProcessFilteredRowsOnly { get; set; }

        /// <summary>
        /// Defaults are assigned before Load so that a missing key or a missing value still leaves
        /// a defined setting.
        /// </summary>
        public AppOptions()
        {
            ChangeUpdatedValuesColor = Defaults.ChangeUpdatedValuesColor;
            UpdatedValuesColorIndex = Defaults.UpdatedValuesColorIndex;
            UpdateWithNonEmptyValues = Defaults.UpdateWithNonEmptyValues;
            UpdateOnlyEmptyMasterTableValues = Defaults.UpdateOnlyEmptyMasterTableValues;
            InsertUpdateStatusColumn = Defaults.InsertUpdateStatusColumn;
            ClearColorOfNonUpdatedCells = Defaults.ClearColorOfNonUpdatedCells;
            AddNewRowsToTheEnd = Defaults.AddNewRowsToTheEnd;
            IgnoreExtraSpaces = Defaults.IgnoreExtraSpaces;
            Load();
        }

        /// <summary>
        /// If the key is absent, every property keeps its current value; a single missing value
        /// takes the fallback passed to GetValue. Registry exceptions are not caught, and the
        /// finally block closes the key either way.
        /// </summary>
        public void Load()
        {
            RegistryKey keyOptions = null;
            try
            {
                keyOptions = RootKey.OpenSubKey(OptionsKey, false);
                if (keyOptions != null)
                {
                    // Save stores booleans as DWords, so they come back as integers;
                    // Convert.ToBoolean maps 0 to false and any other number to true, e.g. 1 to
                    // true.
                    ChangeUpdatedValuesColor = Convert.ToBoolean(keyOptions.GetValue("ChangeUpdatedValuesColor", false));
                    // A direct cast is used here, not Convert, because this value is read as an
                    // integer.
                    UpdatedValuesColorIndex = (int)keyOptions.GetValue("UpdatedValuesColorIndex", Defaults.UpdatedValuesColorIndex);
                    UpdateWithNonEmptyValues = Convert.ToBoolean(keyOptions.GetValue("UpdateWithNonEmptyValues", false));
                    UpdateOnlyEmptyMasterTableValues = Convert.ToBoolean(keyOptions.GetValue("UpdateOnlyEmptyMasterTableValues", false));
                    InsertUpdateStatusColumn = Convert.ToBoolean(keyOptions.GetValue("InsertUpdateStatusColumn", true));
                    ClearColorOfNonUpdatedCells = Convert.ToBoolean(keyOptions.GetValue("ClearColorOfNonUpdatedCells", false));
                    AddNewRowsToTheEnd = Convert.ToBoolean(keyOptions.GetValue("AddNewRowsToTheEnd", true));
                    IgnoreExtraSpaces = Convert.ToBoolean(keyOptions.GetValue("IgnoreExtraSpaces", true));
                }
            }
            finally
            {
                if (keyOptions != null)
                    keyOptions.Close();
            }
        }

        /// <summary>
        /// CreateSubKey opens the key if it exists or creates it, with write access in both cases.
        /// Exceptions propagate to the caller after the key is closed.
        /// </summary>
        public void Save()
        {
            RegistryKey keyOptions = null;
            try
            {
                keyOptions = RootKey.CreateSubKey(OptionsKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (keyOptions != null)
                {
                    // With DWord kind a boolean is written as a number, e.g. true as 1 and false
                    // as 0.
                    keyOptions.SetValue("ChangeUpdatedValuesColor", ChangeUpdatedValuesColor, RegistryValueKind.DWord);
                    keyOptions.SetValue("UpdatedValuesColorIndex", UpdatedValuesColorIndex, RegistryValueKind.DWord);
                    keyOptions.SetValue("UpdateWithNonEmptyValues", UpdateWithNonEmptyValues, RegistryValueKind.DWord);
                    keyOptions.SetValue("UpdateOnlyEmptyMasterTableValues", UpdateOnlyEmptyMasterTableValues, RegistryValueKind.DWord);
                    keyOptions.SetValue("InsertUpdateStatusColumn", InsertUpdateStatusColumn, RegistryValueKind.DWord);
                    keyOptions.SetValue("ClearColorOfNonUpdatedCells", ClearColorOfNonUpdatedCells, RegistryValueKind.DWord);
                    keyOptions.SetValue("AddNewRowsToTheEnd", AddNewRowsToTheEnd, RegistryValueKind.DWord);
                    keyOptions.SetValue("IgnoreExtraSpaces", IgnoreExtraSpaces, RegistryValueKind.DWord);
                }
            }
            finally
            {
                if (keyOptions != null)
                    keyOptions.Close();
            }
        }

        /// <summary>
        /// The static property is shared by every caller in the process and is not saved to the
        /// registry.
        /// </summary>
        internal class TemporaryOptions
        {
            public static Excel.Range SecondRangeSave { get; set; }
        }
    }
}
