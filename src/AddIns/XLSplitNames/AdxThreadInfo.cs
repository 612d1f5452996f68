/*
 * Holds the AdxColThread.ColThreadClass COM object for the split-names add-in and exposes its
 * activation, registration and trial-day state, a support mailto link and the about and trial
 * dialogs. The constructor creates the object and calls Method1 inside one try block. A failure in
 * either step shows an error box and leaves the object null, after which the flags read false and
 * TrialDays zero. Dialog methods build a RegistratorInfo from titles, the mail link, a version or
 * identifier, the help path and the object, then show the form modally. Dispose calls Method3 and
 * releases the object.
 */
#region Using directives

using System;
using AddinExpress.Addins.Common.XL;
using System.Globalization;
using System.Reflection;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.AddIns.Templates;
using Office = Microsoft.Office.Core;
#endregion

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIns.Tests")]

namespace AddinExpress.AddIns.XLSplitNames
{
  internal class AdxThreadInfo : IDisposable
  {
    /// <summary>
    /// Null after a failed construction; the properties below check for that.
    /// </summary>
    AdxColThread.ColThreadClass appObject;

    internal AdxColThread.ColThreadClass AppObject {
        get { return appObject; }
    }

    internal bool ActivatedVersion {
        get { return appObject != null && appObject.Property4; }
    }

    internal bool RegisteredVersion {
        get { return appObject != null && appObject.Property3; }
    }

    /// <summary>
    /// Zero when the COM object was not created.
    /// </summary>
    internal int TrialDays {
        get { return (appObject != null) ? appObject.Property7 : 0; }
    }

    internal AdxThreadInfo()
    {
        try {
            appObject = new AdxColThread.ColThreadClass();
            if (appObject != null)
                appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
        }
        catch {
            System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Split Names for Microsoft Excel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            appObject = null;
        }
    }

    void IDisposable.Dispose() 
    {
        // Method3 runs before ReleaseComObject, since the object cannot be called after its
        // reference is released.
        if (appObject != null) {
            appObject.Method3();
            adxUtils.ReleaseComObject(appObject);
        }
    }

    /// <summary>
    /// Puts the product name, the assembly version followed by the RegSuffixes entry chosen by
    /// ActivatedVersion and a C, and the Excel version into the subject. The body adds Excel's
    /// name, a 64-bit marker, service pack, MUI Pack when install and UI language IDs differ, Excel
    /// culture, OS version and the user's default locale.
    /// </summary>
    internal string GenerateSupportMail(string ProductFullName)
    {
        string mailTo = string.Empty,
               verString;

        Assembly ProductAssembly = Assembly.GetExecutingAssembly();
        verString = ProductAssembly.GetName().Version.ToString();

        bool vvs = ActivatedVersion;
        mailTo = string.Format("mailto:{0}?subject={1}&body={2}", 
            "support@addins.example", 
            Uri.EscapeUriString(String.Format("{0} version {1}/{2}", 
                ProductFullName, verString + Consts.RegSuffixes[vvs] + "C", adxExcelUtils.Application.ProductVersion)),
            Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
              ProductFullName, verString + Consts.RegSuffixes[vvs] + "C", 
              adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack, 
              adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != 
                 adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
              adxExcelUtils.Application.excelCulture.EnglishName, Environment.OSVersion.VersionString, new CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName)));
        return mailTo;
    }

    internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCollection)
    {
        // Passes a null control, so the overload below uses the aboutForm constructor without a
        // centering control.
        return this.ShowAboutForm(firstStartCollection, null);
          }

    internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCollection,
        System.Windows.Forms.Control centerInControl)
          {
    // firstStartCollection only changes the name used in the support mail; RegistratorInfo gets
    // the collection title in both cases.
    string regName = firstStartCollection ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : Consts.ProductNameWithCollectionName;

    RegistratorInfo info = new RegistratorInfo("Ixnenex.com Add-ins Collection for Microsoft Excel", 
        GenerateSupportMail(regName), 
        "http://www.addins.example/excel-addins-collection/index.php", "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
        adxUtils.GetAppVersion(), Consts.ProductHelpFilePath, appObject);

    aboutForm subsForm = null;
    // With a control the form is built through the constructor that also takes it; otherwise the
    // plain constructor is used.
    if (centerInControl != null)
    {
      subsForm = new aboutForm(info, centerInControl);
    }
    else
    {
      subsForm = new aboutForm(info);
    }

    // Shown modally; the result is returned unchanged after the reference is dropped.
    System.Windows.Forms.DialogResult res = subsForm.ShowDialog();
    subsForm = null;

    return res;
  }

    internal System.Windows.Forms.DialogResult ShowTrialForm()
  {
    string prodName = Consts.ProductNameWithCollectionName;

    // Passes a fixed identifier string where the about form passes the application version.
    RegistratorInfo info = new RegistratorInfo("Ixnenex.com Add-ins Collection for Microsoft Excel", GenerateSupportMail(prodName), 
        "http://www.addins.example/excel-addins-collection/index.php", "http://www.addins.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
        "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", Consts.ProductHelpFilePath, appObject);

        trialForm subsForm = new trialForm(info);

    System.Windows.Forms.DialogResult res = subsForm.ShowDialog();
    subsForm = null;

    return res;
  }
  }
}
