/*
 * Wraps one instance of the AdxColThread.ColThreadClass COM object for the units-converter add-in
 * and uses it to report activation, registration and trial-day state, to build a support mailto
 * link and to show the about and trial dialogs. The constructor creates the object and then calls
 * Method1 on it. If creation throws, a message box is shown, the flags read false and TrialDays
 * reads zero. Each dialog method puts captions, the link from GenerateSupportMail and the same
 * object into a RegistratorInfo, shows the form modally and returns its result. Dispose should run
 * last, since it calls Method3 and releases the object.
 */
#region Using directives

using System;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;
using System.Globalization;
using System.Reflection;
using AddinExpress.AddIns;
using AddinExpress.AddIns.Templates;
using Office = Microsoft.Office.Core;
#endregion

namespace AddinExpress.AddIns.ValuesConverter
{
  internal class AdxThreadInfo : IDisposable
  {
    /// <summary>
    /// Returns the Windows user's default locale identifier; GenerateSupportMail turns it into a
    /// CultureInfo so the mail body can name the user locale.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    public static extern int GetUserDefaultLCID();

    const string CollectionTitle = "IxneNex.com Add-ins Collection";

    /// <summary>
    /// Null when creation failed; every member below checks for null rather than throwing.
    /// </summary>
    AdxColThread.ColThreadClass appObject;

    internal AdxColThread.ColThreadClass AppObject {
        get { return appObject; }
    }

    /// <summary>
    /// False whenever the COM object is missing, so callers may query state after a failed
    /// construction; GenerateSupportMail uses this flag to pick the version suffix.
    /// </summary>
    internal bool ActivatedVersion {
        get { return appObject != null && appObject.Property4; }
    }

    internal bool RegisteredVersion {
        get { return appObject != null && appObject.Property3; }
    }

    /// <summary>
    /// Zero when the COM object is missing.
    /// </summary>
    internal int TrialDays {
        get { return (appObject != null) ? appObject.Property7 : 0; }
    }

    internal AdxThreadInfo()
    {
        try {
            appObject = new AdxColThread.ColThreadClass();
        }
        catch {
            // Only creation is guarded: an exception from the Method1 call below is not caught
            // here and leaves the constructor.
            System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Measurement Units Converter for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            appObject = null;
        }

        if (appObject != null)
            appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
    }

    void IDisposable.Dispose() 
    {
        // Method3 runs before ReleaseComObject, because the object can no longer be called once
        // its reference is released.
        if (appObject != null) {
            appObject.Method3();
            adxUtils.ReleaseComObject(appObject);
        }
    }

    internal string GenerateSupportMail(string ProductFullName, bool firstStartCl)
    {
        string mailTo = string.Empty,
               verString;

        Assembly ProductAssembly = Assembly.GetExecutingAssembly();
        verString = ProductAssembly.GetName().Version.ToString();

        bool vvs = ActivatedVersion;
        mailTo = string.Format("mailto:{0}?subject={1}&body={2}", 
            "support@addins.example", 
            Uri.EscapeUriString(String.Format("({0}) version {1}/{2}", 
                ProductFullName, verString + Consts.RegSuffixes[vvs] + "C", adxExcelUtils.Application.ProductVersion)),
            Uri.EscapeUriString(String.Format("({0}) ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
              ProductFullName, verString + Consts.RegSuffixes[vvs] + "C", 
              adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit": string.Empty, adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack, 
              adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != 
                 adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
              adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString, new CultureInfo(GetUserDefaultLCID()).EnglishName)));
        return mailTo;
    }

    internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCl)
    {
        // CollectionTitle is non-empty, so the collection captions are chosen and firstStartCl
        // picks between the collection title and the converter title with the collection name;
        // this caption only feeds the support mail, while RegistratorInfo gets its own title.
        string prodCaption = CollectionTitle.Length > 0
            ? (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "Measurement Units Converter for Microsoft Excel (IxneNex.com Add-ins Collection)")
            : "IxneNex.com Measurement Units Converter for Microsoft Excel";

        Assembly ProductAssembly = Assembly.GetExecutingAssembly();
        string verString = ProductAssembly.GetName().Version.ToString();

        RegistratorInfo Info = new RegistratorInfo(
            CollectionTitle.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Measurement Units Converter for Microsoft Excel", 
            GenerateSupportMail(prodCaption, firstStartCl), 
            "http://www.addins.example/excel-addins-collection/index.php", "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
            verString, Consts.HelpFilename, appObject);

        aboutForm subsForm = new aboutForm(Info);

        // The form is shown modally and its reference dropped afterwards; the dialog result is
        // passed back unchanged.
        System.Windows.Forms.DialogResult res = subsForm.ShowDialog();
        subsForm = null;
        return res;
    }

    internal System.Windows.Forms.DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
    {
        string prodName = CollectionTitle.Length > 0
            ? "Measurement Units Converter for Microsoft Excel (IxneNex.com Add-ins Collection)"
            : "Measurement Units Converter for Microsoft Excel";

        Assembly ProductAssembly = Assembly.GetExecutingAssembly();
        string verString = ProductAssembly.GetName().Version.ToString();

        string strApplicationFolder = System.IO.Path.Combine(adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("help.chm"));

        // Here the support mail and RegistratorInfo both use the same product name.
        RegistratorInfo Info = new RegistratorInfo(prodName, 
            GenerateSupportMail(prodName, false), 
            "http://www.addins.example/excel-addins-collection/index.php", "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
            verString, Consts.HelpFilename, appObject);

        aboutForm subsForm = new aboutForm(Info);

        System.Windows.Forms.DialogResult res = subsForm.ShowDialog();
        subsForm = null;
        return res;
    }

    internal System.Windows.Forms.DialogResult ShowTrialForm()
    {
        string prodName = CollectionTitle.Length > 0
            ? "Measurement Units Converter for Microsoft Excel (IxneNex.com Add-ins Collection)"
            : "IxneNex.com Measurement Units Converter for Microsoft Excel";

        // This form gets a fixed identifier string in the argument where the about forms pass the
        // assembly version.
        RegistratorInfo Info = new RegistratorInfo(
            CollectionTitle.Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Measurement Units Converter for Microsoft Excel", GenerateSupportMail(prodName, false), 
            "http://www.addins.example/excel-addins-collection/index.php", "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
            "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", Consts.HelpFilename, appObject);

        trialForm subsForm = new trialForm(Info);

        System.Windows.Forms.DialogResult res = subsForm.ShowDialog();
        subsForm = null;
        return res;
    }
  }
}
