/*
 * Holds the add-in's options for finding duplicate or unique values in Excel ranges and keeps them
 * in the current user's registry. The constructor sets built-in values and then calls Load, which
 * replaces each one found in the options key, so a missing key or value keeps the built-in value.
 * Save writes the main search settings, and Save_QuickRemove_Options writes only the quick-remove
 * subset. ProcessAction, CopyOption and ColorIndex each read and write one of two backing values,
 * a duplicates one or a uniques one, chosen by FindDuplicatesMode. That mode comes from
 * SearchSingleRange and the current find type, so set the mode before using these three
 * properties.
 */
using System;
using Microsoft.Win32;
using AddinExpress.Addins.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;
using DuplicateRemover.Engine;

namespace AddinExpress.AddIns.XLDupRemover
{
	internal class AppOptions
	{
      private static class Defaults
      {
	      public const ProcessAction UniquesProcessAction=ProcessAction.daSelect;
	      public const ProcessAction DuplicatesProcessAction=ProcessAction.daSelect;
	      public const CopyOption DuplicatesCopyOption=CopyOption.coNewWorksheet;
	      public const CopyOption UniquesCopyOption=CopyOption.coNewWorksheet;
        public static readonly System.Drawing.Color DuplicatesColor=System.Drawing.Color.Red;
	      public const int DuplicatesColorIndex=3;
        public static readonly System.Drawing.Color UniquesColor=System.Drawing.Color.SkyBlue;
	      public const int UniquesColorIndex=37;
	      public const bool SearchSingleRange=false;
	      public const bool IgnoreExtraSpaces=true;
	      public const bool IgnoreEmptyValues=false;
	      public const FindDataTypeSSR FindDataTypeSSR=FindDataTypeSSR.fdsDuplicates;
	      public const FindDataTypeCTR FindDataTypeCTR=FindDataTypeCTR.fdCTRDuplicates;
	      public const bool CopyHeader=true;
	      public const ProcessAction QuickRemove_DuplicatesProcessAction=ProcessAction.daDelete;
      }


      /// <summary>
      /// These are the paired backing values for duplicates and uniques. Outside code reaches them
      /// through ProcessAction, CopyOption and ColorIndex, which pick one of each pair by
      /// FindDuplicatesMode.
      /// </summary>
      protected ProcessAction UniquesProcessAction{ get; set;}
      protected ProcessAction DuplicatesProcessAction{ get; set;}
      protected CopyOption DuplicatesCopyOption{ get; set;}
      protected CopyOption UniquesCopyOption{ get; set;}
      protected int DuplicatesColorIndex{ get; set;}
      protected int UniquesColorIndex{ get; set;}

      /// <summary>
      /// Every load and save opens the options key under HKEY_CURRENT_USER, so each Windows user
      /// has separate settings.
      /// </summary>
      public static readonly RegistryKey RootKey = Registry.CurrentUser;


      /// <summary>
      /// The instance field only gives access to TemporaryOptions; its single member is static, so
      /// all AppOptions objects share the same value.
      /// </summary>
      public readonly TemporaryOptions Temporary;
      private ProcessAction _QuickRemove_ProcessAction;

      /// <summary>
      /// The built-in values are assigned before Load runs, so any value absent from the registry
      /// keeps them.
      /// </summary>
      public AppOptions()
      {
         this.Temporary = new TemporaryOptions();
         SearchSingleRange = false;
         IgnoreExtraSpaces = true;  
         IgnoreEmptyValues = false; 
         CopyHeader = true;
         FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
         FindDataTypeCTR = FindDataTypeCTR.fdCTRDuplicates;
         UniquesProcessAction = ProcessAction.daSelect; 
         DuplicatesProcessAction = ProcessAction.daSelect; 
	      DuplicatesCopyOption = CopyOption.coNewWorksheet;
	      UniquesCopyOption = CopyOption.coNewWorksheet;
	      DuplicatesColorIndex = 3;
	      UniquesColorIndex = 37;
	      // This assignment goes through the validating setter, which accepts daDelete.
	      QuickRemove_ProcessAction = ProcessAction.daDelete;
	      // Load runs last so that stored values override the built-in ones.
	      this.Load();
      }

      public void Load()
      {
	      RegistryKey settings_key=null;
	      try
	      {
	         // The key is opened read-only. If it does not exist, OpenSubKey returns null and
	         // every value stays as the constructor set it.
	         settings_key = RootKey.OpenSubKey("Software\\Contoso Software\\Duplicate Remover for Excel\\Options", false); 
	         if (settings_key!=null)
	         {
               // Save writes booleans as DWORD, so GetValue returns an int here. Convert.ToBoolean
               // maps any nonzero value to true, for example 1 gives true and 0 gives false.
               SearchSingleRange = Convert.ToBoolean(settings_key.GetValue("SearchSingleRange",false));
               IgnoreExtraSpaces = Convert.ToBoolean(settings_key.GetValue("IgnoreExtraSpaces",true));
               IgnoreEmptyValues = Convert.ToBoolean(settings_key.GetValue("IgnoreEmptyValues",false));
               CopyHeader = Convert.ToBoolean(settings_key.GetValue("CopyHeader",true));
               // The stored DWORD comes back as a boxed int and unboxes directly to the enum. A
               // value of another registry type, such as a string, throws InvalidCastException out
               // of Load. Numbers outside the enum's members are accepted without a check.
               FindDataTypeSSR = (FindDataTypeSSR) settings_key.GetValue("FindDataTypeSSR", (int)FindDataTypeSSR.fdsDuplicates);
               FindDataTypeCTR = (FindDataTypeCTR) settings_key.GetValue("FindDataTypeCTR", (int)FindDataTypeCTR.fdCTRDuplicates);
               UniquesProcessAction = (ProcessAction) (settings_key.GetValue("UniquesProcessAction",(int)ProcessAction.daSelect));
               DuplicatesProcessAction = (ProcessAction) (settings_key.GetValue("DuplicatesProcessAction",(int)ProcessAction.daSelect));
               DuplicatesCopyOption = (CopyOption) settings_key.GetValue("DuplicatesCopyOption",(int)CopyOption.coNewWorksheet);
               UniquesCopyOption = (CopyOption) settings_key.GetValue("UniquesCopyOption",(int)CopyOption.coNewWorksheet);
               DuplicatesColorIndex = (int) (settings_key.GetValue("DuplicatesColorIndex",3));
               UniquesColorIndex = (int)settings_key.GetValue("UniquesColorIndex",37);
               // This assignment uses the QuickRemove_ProcessAction setter. A stored number
               // outside its four allowed actions throws EAdxExcelAddinError from Load, and so
               // from the constructor.
               QuickRemove_ProcessAction = (ProcessAction)(settings_key.GetValue("QuickRemove_DuplicatesProcessAction", (int)ProcessAction.daDelete));
	         }
	      }
	      finally
	      {
	         // The finally block closes the key even when one of the casts above throws.
	         if (settings_key!=null)
	         {
		         settings_key.Close();
	         }
	      }
      }

      public void Save()
      {
	      RegistryKey settings_key=null;
	      try
	      {
	         // CreateSubKey opens the key if it exists and creates the whole path otherwise,
	         // giving write access in both cases.
	         settings_key = RootKey.CreateSubKey("Software\\Contoso Software\\Duplicate Remover for Excel\\Options", RegistryKeyPermissionCheck.ReadWriteSubTree); 
	         if (settings_key!=null)
	         {
               // With RegistryValueKind.DWord, booleans are stored as 0 or 1 and enums as their
               // integer values. These are the forms Load's Convert.ToBoolean and enum casts read
               // back.
               settings_key.SetValue("SearchSingleRange", SearchSingleRange, RegistryValueKind.DWord);
               settings_key.SetValue("IgnoreExtraSpaces", IgnoreExtraSpaces, RegistryValueKind.DWord);
               settings_key.SetValue("IgnoreEmptyValues", IgnoreEmptyValues, RegistryValueKind.DWord);
               settings_key.SetValue("CopyHeader", CopyHeader, RegistryValueKind.DWord);
               settings_key.SetValue("FindDataTypeSSR", FindDataTypeSSR, RegistryValueKind.DWord);
               settings_key.SetValue("FindDataTypeCTR", FindDataTypeCTR, RegistryValueKind.DWord);
               settings_key.SetValue("UniquesProcessAction", UniquesProcessAction, RegistryValueKind.DWord);
               settings_key.SetValue("DuplicatesProcessAction", DuplicatesProcessAction, RegistryValueKind.DWord);
               settings_key.SetValue("DuplicatesCopyOption", DuplicatesCopyOption, RegistryValueKind.DWord);
               settings_key.SetValue("UniquesCopyOption", UniquesCopyOption, RegistryValueKind.DWord);
               settings_key.SetValue("DuplicatesColorIndex", DuplicatesColorIndex, RegistryValueKind.DWord);
               settings_key.SetValue("UniquesColorIndex", UniquesColorIndex, RegistryValueKind.DWord);
            }
	      }
	      finally
	      {
	         if (settings_key!=null)
	         {
		         settings_key.Close();
	         }
	      }
      }

      /// <summary>
      /// Only the two ignore flags and the quick-remove action are written, and other stored values
      /// are left as they are. Save never writes the quick-remove action, so that value is
      /// persisted only here.
      /// </summary>
      public void Save_QuickRemove_Options()
      {
	      RegistryKey settings_key=null;
	      try
	      {
	         settings_key = RootKey.CreateSubKey("Software\\Contoso Software\\Duplicate Remover for Excel\\Options", RegistryKeyPermissionCheck.ReadWriteSubTree); 
	         if (settings_key!=null)
	         {
               settings_key.SetValue("IgnoreExtraSpaces", IgnoreExtraSpaces, RegistryValueKind.DWord);
               settings_key.SetValue("IgnoreEmptyValues", IgnoreEmptyValues, RegistryValueKind.DWord);
               settings_key.SetValue("QuickRemove_DuplicatesProcessAction", QuickRemove_ProcessAction, RegistryValueKind.DWord);
            }
	      }
	      finally
	      {
	         if (settings_key!=null)
	         {
		         settings_key.Close();
	         }
	      }
      }

      // Search Single Range
      public bool SearchSingleRange { get; set;}
      public FindDataTypeSSR FindDataTypeSSR { get; set;}
      public FindDataTypeCTR FindDataTypeCTR { get; set;}
     
      /// <summary>
      /// The display name of the active find type is looked up in Consts.DataTypeNameSSR when
      /// SearchSingleRange is true and in Consts.DataTypeNameCTR otherwise.
      /// </summary>
      public string FindDataTypeName
	      {
		      get
		      {
			      if (SearchSingleRange==true)
			      {
				      return Consts.DataTypeNameSSR[FindDataTypeSSR];
			      }
			      else
			      {
				      return Consts.DataTypeNameCTR[FindDataTypeCTR];
			      }
		      }
	      }

	      /// <summary>
	      /// For example, SearchSingleRange true with fdsDuplicatesAnd1stOne gives true.
	      /// SearchSingleRange false with any find type other than fdCTRDuplicates gives false,
	      /// which is uniques mode.
	      /// </summary>
	      public bool FindDuplicatesMode
	      {
		      get
		      {
			      if (SearchSingleRange==true)
			      {
				      return FindDataTypeSSR==FindDataTypeSSR.fdsDuplicates || FindDataTypeSSR==FindDataTypeSSR.fdsDuplicatesAnd1stOne;
			      }
			      else
			      {
				      return FindDataTypeCTR == FindDataTypeCTR.fdCTRDuplicates;
			      }
		      }
	      }

	      /// <summary>
	      /// The setter stores into whichever slot is active. Changing SearchSingleRange or the
	      /// find type afterwards switches to the other slot's value rather than carrying this one
	      /// over.
	      /// </summary>
	      public ProcessAction ProcessAction
	      {
		      get
		      {
			      if (FindDuplicatesMode)
			      {
				      return DuplicatesProcessAction;
			      }
			      else
			      {
				      return UniquesProcessAction;
			      }
		      }
		      set
		      {
			      if (FindDuplicatesMode)
			      {
				      DuplicatesProcessAction = value;
			      }
			      else
			      {
				      UniquesProcessAction = value;
			      }
		      }
	      }

         public ProcessAction QuickRemove_ProcessAction
         {
            get
            {
               return this._QuickRemove_ProcessAction;
            }
            set
            {
               // Only these four actions are accepted; any other ProcessAction member throws, and
               // the stored value is left unchanged.
               switch (value)
               {
                  case ProcessAction.daDelete:
                  case ProcessAction.daColor:
                  case ProcessAction.daSelect:
                  case ProcessAction.daAddStatusColumn:
                     this._QuickRemove_ProcessAction = value;
                     break;
                  default:
                     throw new EAdxExcelAddinError(string.Format("{0} is invalid value for QuickRemove_ProcessAction!", value.ToString()));
               }
            }
         }

	      /// <summary>
	      /// This uses the same duplicates and uniques routing as ProcessAction.
	      /// </summary>
	      public CopyOption CopyOption
	      {
		      get
		      {
			      if (FindDuplicatesMode)
			      {
				      return DuplicatesCopyOption;
			      }
			      else
			      {
				      return UniquesCopyOption;
			      }
		      }
		      set
		      {
			      if (FindDuplicatesMode)
			      {
				      DuplicatesCopyOption = value;
			      }
			      else
			      {
				      UniquesCopyOption = value;
			      }
		      }
	      }


	      /// <summary>
	      /// With the built-in values, this returns 3 in duplicates mode and 37 in uniques mode. A
	      /// setter call changes only the slot for the current mode.
	      /// </summary>
	      public int ColorIndex
	      {
		      get
		      {
			      if (FindDuplicatesMode)
			      {
				      return DuplicatesColorIndex;
			      }
			      else
			      {
				      return UniquesColorIndex;
			      }
		      }
		      set
		      {
			      if (FindDuplicatesMode)
			      {
				      DuplicatesColorIndex = value;
			      }
			      else
			      {
				      UniquesColorIndex = value;
			      }
		      }
	      }

         public bool CopyHeader { get; set;}
         public bool IgnoreExtraSpaces { get; set;}
         public bool IgnoreEmptyValues { get; set;}

      internal class TemporaryOptions
      {
	      /// <summary>
	      /// This static value lives only in memory for the life of the process and is never saved
	      /// to the registry.
	      /// </summary>
	      public static Excel.Range SecondRangeSave{ get; set; }
      }
	}
}
