/*
 * Keeps the add-in's options in a "Settings" subkey under the current user's registry key. The
 * constructor opens or creates the key and loads it. Load fills the fields with defaults for
 * missing values, and Save writes them back. Dispose saves and then drops the delimiter history.
 * If the key could not be created, Load and Save do nothing and the fields keep their initial
 * values.
 */
using System;
using Microsoft.Win32;
using AddinExpress.AddIns.Common;
using AddinExpress.Addins.Common.XL;
using System.Collections.Specialized;


namespace AddinExpress.FuzzyDuplicateFinder
{
  public class AddinSettings
  {

    #region Members
    private Microsoft.Win32.RegistryKey registryKey;
    internal bool firstStart;
    internal bool btnFinderPressed;
    internal int maxNumberDiffChars;
    internal int minLengthCmpWords;
    internal bool splitCell;
    internal bool caseSensitive;
    internal string delimiters = string.Empty;
    internal int colValueWidth = 100;
    internal int colCorrectValueWidth = 60;
    internal StringCollection delimitersHistory;
    #endregion

    public AddinSettings(string ARegistryKey)
    {
      // CreateSubKey opens the key if it exists and creates it otherwise.
      RegistryKey regKey = Registry.CurrentUser.CreateSubKey(ARegistryKey);
      if (regKey != null)
      {
        this.registryKey = regKey.CreateSubKey(@"Settings");
      }

      // The collection exists before Load, so a missing history value leaves it empty.
      this.delimitersHistory = new StringCollection();

      this.Load();
    }

    public void Load()
    {
      if (this.registryKey != null)
      {
        // Flags are stored as DWORD 0 or 1; with no stored value, firstStart defaults to true and
        // the other flags to false.
        this.firstStart = ((int)this.registryKey.GetValue("firstStart", 1) == 1);
        this.btnFinderPressed = ((int)this.registryKey.GetValue("btnFinderPressed", 0) == 1);
        this.maxNumberDiffChars = (int)this.registryKey.GetValue("maxNumberDiffChars", 1);
        this.minLengthCmpWords = (int)this.registryKey.GetValue("minLengthCmpWords", 2);
        this.splitCell = ((int)this.registryKey.GetValue("splitCell", 0) == 1);
        this.caseSensitive = ((int)this.registryKey.GetValue("caseSensitive", 0) == 1);
        this.delimiters = (string)this.registryKey.GetValue("delimiters", " ");
        this.colValueWidth = (int)this.registryKey.GetValue("colValueWidth", 100);
        this.colCorrectValueWidth = (int)this.registryKey.GetValue("colCorrectValueWidth", 60);

        // The history is stored as a multi-string; when the value is missing, the current
        // collection is kept as is.
        string[] vals = (string[])this.registryKey.GetValue("delimitersHistory");
        
        if (vals != null)
        {
          this.delimitersHistory.Clear();
          foreach (string item in vals)
          {
            this.delimitersHistory.Add(item);
          }
        }
      }
    }

    public void Save()
    {
      if (this.registryKey != null)
      {
        // Convert.ToByte turns a bool into 0 or 1, written as a DWORD so that Load's int cast and
        // its == 1 test read it back.
        this.registryKey.SetValue("firstStart", Convert.ToByte(this.firstStart), RegistryValueKind.DWord);
        this.registryKey.SetValue("btnFinderPressed", Convert.ToByte(this.btnFinderPressed), RegistryValueKind.DWord);
        this.registryKey.SetValue("maxNumberDiffChars", this.maxNumberDiffChars);
        this.registryKey.SetValue("minLengthCmpWords", this.minLengthCmpWords);
        this.registryKey.SetValue("splitCell", Convert.ToByte(this.splitCell), RegistryValueKind.DWord);
        this.registryKey.SetValue("caseSensitive", Convert.ToByte(this.caseSensitive), RegistryValueKind.DWord);
        this.registryKey.SetValue("delimiters", this.delimiters);
        this.registryKey.SetValue("colValueWidth", this.colValueWidth);
        this.registryKey.SetValue("colCorrectValueWidth", this.colCorrectValueWidth);

        string[] vals = new string[this.delimitersHistory.Count];
        this.delimitersHistory.CopyTo(vals, 0);

        this.registryKey.SetValue("delimitersHistory", vals, RegistryValueKind.MultiString);
      }
    }

    /// <summary>
    /// Meant as the last call: it saves first and then sets the history to null.
    /// </summary>
    public void Dispose()
    {
      this.Save();

      this.delimitersHistory.Clear();
      this.delimitersHistory = null;
    }
  }
}
