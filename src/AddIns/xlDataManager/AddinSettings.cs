/*
 * Keeps the data manager settings in one shared SettingsData object and persists it as XML beside
 * the executing assembly. Initialize calls Load, which replaces the object with the file's
 * contents when the file exists; otherwise the defaults stay. Save overwrites the file and reports
 * failures in a message box, while Load ignores failures that happen after the file is opened.
 * Properties such as Enable read and write the current object, so they follow whatever Load
 * installed.
 */
namespace AddinExpress.AddIns.xlDataManager
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    internal class AddinSettings
    {
        /// <summary>
        /// Created eagerly with defaults. The public constructor still lets other instances exist,
        /// each with its own data.
        /// </summary>
        private static AddinSettings instance = new AddinSettings();
        private SettingsData data;

		public static AddinSettings Instance
		{
			get
			{
				return instance;
			}
		}

        public AddinSettings()
        {
            this.data = new SettingsData();
        }

        /// <summary>
        /// Must be called to pick up saved settings; until then every value is a SettingsData
        /// default.
        /// </summary>
        public void Initialize()
        {
            Load();
        }

        public bool Enable
        {
            get
            {
                return this.data.Enable;
            }
            set
            {
                this.data.Enable = value;
            }
        }

        public string SettingsFullFileName
        {
            get
            {
                string path = String.Empty;

                // This comparison is always true, so the path is always the assembly's directory.
                if ("" == String.Empty)
                    path = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                else
                    path = "";

                return System.IO.Path.Combine(path, "xlDataManagerUserSettings.xml");
            }
        }
       
        public SettingsData Data
        {
            get
            {
                return this.data;
            }
        }

        internal void Save()
        {
            XL.Log.AddMessage("AddinSettings.Save");

            if (this.data != null)
            {
                FileStream fs = null;
                try
                {
                    // FileMode.Create replaces any existing file's contents.
                    fs = new FileStream(SettingsFullFileName, FileMode.Create);
                    if (fs != null)
                    {
                        System.Xml.Serialization.XmlSerializer serializer =
                            new System.Xml.Serialization.XmlSerializer(typeof(SettingsData));
                        if (serializer != null)
                        {
                            serializer.Serialize(fs, this.data);
                            fs.Close();
                            fs = null;
                            serializer = null;
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (fs != null)
                        fs.Close();
                    // Errors reach the user as a message box and are not rethrown.
                    MessageBox.Show("AddinSettings.Save: " + exc.Message, "Cell Cleaner for Excel");
                }
            }
        }

        internal void Load()
        {
            if (this.data != null)
            {
                if (System.IO.File.Exists(SettingsFullFileName))
                {
                    // The file is opened outside the try, so an error while opening, such as a
                    // locked file, reaches the caller. Only failures after opening are caught.
                    FileStream fs = new FileStream(SettingsFullFileName, FileMode.Open, FileAccess.Read);
                    try
                    {
                        if (fs != null)
                        {
                            System.Xml.Serialization.XmlSerializer serializer =
                                new System.Xml.Serialization.XmlSerializer(typeof(SettingsData));
                            if (serializer != null)
                            {
                                // XmlSerializer builds a fresh SettingsData, so fields absent from
                                // the file keep their initializer defaults.
                                this.data = (SettingsData)serializer.Deserialize(fs);
                                fs.Close();
                                fs = null;
                                serializer = null;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On failure the previous data object is kept.
                        if (fs != null)
                            fs.Close();
                    }
                }
            }
        }
    }

    /// <summary>
    /// XmlSerializer writes and reads these public fields; the initializers supply the defaults.
    /// </summary>
    [System.Serializable]
    public class SettingsData
    {
        public bool Enable = true;
        public bool chTrimTrailingLeadingSpaces = true;
        
        public bool chTrimSpacesBetween = false;
        public bool chRemoveNbsp = false;
        public bool chTextToNumber = true;
        
        public bool chCharSetToSymbol = false;
        /// <summary>
        /// These lists default to empty arrays rather than null.
        /// </summary>
        public string[] cbCharSet = new string[] { };
        public string[] cbChar1 = new string[] { };
        public string[] cbChar2 = new string[] { };
        
        public bool chCarriageReturnToSymbol = false;
        public bool chChangeCaseUpper = true;
        public bool chChangeCaseLower = false;
        public bool chChangeCaseProper = false;
        public bool chChCapitalizeEachCell = false;
        /// <summary>
        /// This default matches chChangeCaseUpper, the only case option set to true.
        /// </summary>
        public string cbCase = "UPPERCASE";

        public bool chRemoveNonPrintingCharacters = true;
        public bool chRemoveDigitalCharacters = false;
        public bool chRemoveLetterCharacters = false;
        public bool chRemoveSymbolCharacters = false;

        public bool chRemoveCustomCharacters = false;
        public string[] cbCustomCharacters = new string[] { };

        /// <summary>
        /// Only the first group starts expanded.
        /// </summary>
        public bool navBarGroup1Expanded = true;
        public bool navBarGroup2Expanded = false;
        public bool navBarGroup3Expanded = false;
        public bool navBarGroup4Expanded = false;
    }
}
