/*
 * Holds four boolean options for combining rows and stores them under a fixed key in the current
 * user's registry hive. The constructor sets the built-in defaults and then calls Load, so any
 * value found in the registry replaces its default. Save writes all four values back.
 */
namespace AddinExpress.AddIns.XLCombineRows.Classes
{
  using System;
  using System.Net.NetworkInformation;
  using Microsoft.Win32;

  public class AppOptions
  {
    /// <summary>
    /// These constants are the constructor's starting values and also the fallbacks Load passes to
    /// GetValue when a single value is missing from the key.
    /// </summary>
    private static class Defaults
    {
      public const bool IgnoreExtraSpaces = true;
      public const bool IgnoreEmptyValues = false;
      public const bool MergeUniqueValues = false;
      public const bool MergeNonEmptyValues = false;
    }

    public bool IgnoreExtraSpaces { get; set; }
    public bool IgnoreEmptyValues { get; set; }
    public bool MergeUniqueValues { get; set; }
    public bool MergeNonEmptyValues { get; set; }

    public AppOptions() {
      IgnoreExtraSpaces = Defaults.IgnoreExtraSpaces;
      IgnoreEmptyValues = Defaults.IgnoreEmptyValues;
      MergeUniqueValues = Defaults.MergeUniqueValues;
      MergeNonEmptyValues = Defaults.MergeNonEmptyValues;
      Load();
    }

    /// <summary>
    /// Using HKEY_CURRENT_USER keeps the options separate for each Windows user.
    /// </summary>
    public static readonly RegistryKey RootKey = Registry.CurrentUser;

    public void Load()
    {
      RegistryKey keyOptions = null;
      try {
        // The key is opened read-only; if it does not exist, the properties keep the values they
        // already had.
        keyOptions = RootKey.OpenSubKey("Software\\Example Software\\Combine Rows Wizard for Excel\\Options", false);
        if (keyOptions != null) {
          // Save stores DWORD values, and Convert.ToBoolean turns any nonzero number into true, so
          // 1 reads back as true and 0 as false.
          IgnoreExtraSpaces = Convert.ToBoolean(keyOptions.GetValue("IgnoreExtraSpaces", Defaults.IgnoreExtraSpaces));
          IgnoreEmptyValues = Convert.ToBoolean(keyOptions.GetValue("IgnoreEmptyValues", Defaults.IgnoreEmptyValues));
          MergeUniqueValues = Convert.ToBoolean(keyOptions.GetValue("MergeUniqueValues", Defaults.MergeUniqueValues));
          MergeNonEmptyValues = Convert.ToBoolean(keyOptions.GetValue("MergeNonEmptyValues", Defaults.MergeNonEmptyValues));
        }
      } finally {
        // The key is closed in finally, so its handle is released even when a conversion throws.
        if (keyOptions != null)
          keyOptions.Close();
      }
    }

    public void Save()
    {
      RegistryKey keyOptions = null;
      try {
        // CreateSubKey creates any missing part of the path and returns the key open for writing.
        keyOptions = RootKey.CreateSubKey("Software\\Example Software\\Combine Rows Wizard for Excel\\Options",
          RegistryKeyPermissionCheck.ReadWriteSubTree);
        if (keyOptions != null) {
          // RegistryKey converts the boolean to a DWORD, 1 for true and 0 for false, which is the
          // form Load reads back.
          keyOptions.SetValue("IgnoreExtraSpaces", IgnoreExtraSpaces, RegistryValueKind.DWord);
          keyOptions.SetValue("IgnoreEmptyValues", IgnoreEmptyValues, RegistryValueKind.DWord);
          keyOptions.SetValue("MergeUniqueValues", MergeUniqueValues, RegistryValueKind.DWord);
          keyOptions.SetValue("MergeNonEmptyValues", MergeNonEmptyValues, RegistryValueKind.DWord);
        }
      } finally {
        if (keyOptions != null)
          keyOptions.Close();
      }
    }
  }
}
