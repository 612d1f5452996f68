/*
 * Wraps a COM object that is created when an instance is built, and turns it into read-only flags,
 * a day count, and about and trial dialogs. If creating the object fails, an error box is shown
 * and every member falls back to false, 0 or a null reference instead of throwing. The constructor
 * calls Method1 on a new object, and Dispose calls Method3 and then releases it, so the dialogs
 * must be shown between these two calls. Each dialog gets a RegistratorInfo that carries the COM
 * object and a mailto link built by GenerateSupportMail from the assembly version and details
 * about Excel and the OS.
 */
using System;
using AdxColThread;
using Office = Microsoft.Office.Core;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;


namespace AddinExpress.AddIns.xlWorkbookManager
{
    internal class AdxThreadInfo:IDisposable
    {
        /// <summary>
        /// Null when the constructor could not create the COM object; each member below checks for
        /// null before using it.
        /// </summary>
        private AdxColThread.ColThreadClass appObject;

        internal AdxColThread.ColThreadClass AppObject
        {
          get { return appObject; }
        }

        /// <summary>
        /// Also picks the registration suffix in GenerateSupportMail, so a missing object gives the
        /// same subject as a false Property4.
        /// </summary>
        internal bool ActivatedVersion
        {
          get { return (appObject != null) && (appObject.Property4); }
        }

        internal bool RegisteredVersion
        {
          get { return (appObject != null) && (appObject.Property3); }
        }

        /// <summary>
        /// Returns 0 both when there is no object and when Property7 itself is 0, so callers cannot
        /// tell these cases apart.
        /// </summary>
        internal int TrialDays
        {
          get
          {
            return (appObject != null) ? appObject.Property7 : 0;
          }
        }

        /// <summary>
        /// A failed creation leaves a usable instance with appObject null, and Method1 runs only on
        /// success.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
              appObject = new AdxColThread.ColThreadClass();
            }
            catch
            {
              System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Workbook Manager for Microsoft Excel", 
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
              appObject = null;
            }
            if (appObject != null) appObject.Method1("Add-in Express\\Excel Add-ins Collection", "EACL2");
        }

        /// <summary>
        /// Because this is an explicit interface implementation, it runs only through an
        /// IDisposable reference or a using block. Method3 is called before the COM reference is
        /// released, since the object cannot be called after release.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
              appObject.Method3();
              adxUtils.ReleaseComObject(appObject);
            }
        }

        internal string GenerateSupportMail(string ProductFullName, bool firstStartCl)
        {
          string subj;
          string msg;
          string mailTemplate;
          System.Reflection.Assembly thisExe;
          thisExe = System.Reflection.Assembly.GetExecutingAssembly();

          string So = string.Concat(thisExe.GetName().Version.ToString(), Consts.RegSuffixes[ActivatedVersion], "C");

          subj = string.Format("{0} version {1}/{2}",
            ProductFullName, So, adxExcelUtils.Application.ProductVersion);

          // "MUI Pack " is added only when the installed language ID differs from the UI language
          // ID, and " 64-bit" only for 64-bit Excel. The final culture comes from the Windows user
          // default LCID, not from Excel.
          msg = string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
            ProductFullName, So, adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty, 
            adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack,
            (adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall)
            != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI)) ? "MUI Pack " : string.Empty, 
            adxExcelUtils.Application.excelCulture.EnglishName,
            System.Environment.OSVersion.VersionString, new System.Globalization.CultureInfo(AddinExpress.Addins.Common.Windows.adxWindows.GetUserDefaultLCID()).EnglishName);

          // The subject and body go into the query part of the mailto URI. EscapeUriString
          // percent-encodes spaces and the newlines in the body.
          mailTemplate = string.Format("mailto:{0}?subject={1}&body={2}",
            "support@addins-vendor.example", Uri.EscapeUriString(subj), Uri.EscapeUriString(msg));

          return mailTemplate;
        }

        /// <summary>
        /// This dialog gets the assembly version, the help file name, the COM object and the
        /// support link through RegistratorInfo.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCl)
        {
          // The tested literal is non-empty, so the first branch is taken, and firstStartCl then
          // chooses between the two names.
          string regFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
            (firstStartCl ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "Workbook Manager for Microsoft Excel (IxneNex.com Add-ins Collection)") :
            "IxneNex.com Workbook Manager for Microsoft Excel";		
          System.Reflection.Assembly thisExe;
          thisExe = System.Reflection.Assembly.GetExecutingAssembly();
          string So = thisExe.GetName().Version.ToString();
          AddinExpress.AddIns.Templates.RegistratorInfo regInfo = new AddinExpress.AddIns.Templates.RegistratorInfo(
            "IxneNex.com Add-ins Collection".Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Workbook Manager for Microsoft Excel",
            GenerateSupportMail(regFullName, firstStartCl), "http://www.addins-vendor.example/excel-addins-collection/index.php",
            "http://www.addins-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about", So, Consts.HelpFilename, this.appObject);
          AddinExpress.AddIns.Templates.aboutForm aboutForm;
          aboutForm = new AddinExpress.AddIns.Templates.aboutForm(regInfo);
          // ShowDialog blocks until the form closes. Setting the local to null only drops this
          // method's reference.
          System.Windows.Forms.DialogResult result = aboutForm.ShowDialog();
          aboutForm = null;
          return result;
        }

        /// <summary>
        /// Unlike the other overload, this one uses one display name for both the title and the
        /// mail subject, and it passes false to GenerateSupportMail.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(System.Windows.Forms.Control centerInControl)
        {
          string regFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
            "Workbook Manager for Microsoft Excel (IxneNex.com Add-ins Collection)" :
            "Workbook Manager for Microsoft Excel";		
          System.Reflection.Assembly thisExe;
          thisExe = System.Reflection.Assembly.GetExecutingAssembly();
          string So = thisExe.GetName().Version.ToString();
          System.IO.Path.Combine(adxUtils.GetAppDirectory(), System.IO.Path.GetFileName("Help.chm"));
          AddinExpress.AddIns.Templates.RegistratorInfo regInfo = new AddinExpress.AddIns.Templates.RegistratorInfo(regFullName,
            GenerateSupportMail(regFullName, false), "http://www.addins-vendor.example/excel-addins-collection/index.php",
            "http://www.addins-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about", So, Consts.HelpFilename, this.appObject);
          AddinExpress.AddIns.Templates.aboutForm aboutForm;
          aboutForm = new AddinExpress.AddIns.Templates.aboutForm(regInfo);
          System.Windows.Forms.DialogResult result = aboutForm.ShowDialog();
          aboutForm = null;
          return result;
        }

        /// <summary>
        /// Built like the about form, but the fifth RegistratorInfo argument is a fixed GUID string
        /// instead of the assembly version.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowTrialForm()
        {
          string regFullName = "IxneNex.com Add-ins Collection".Length > 0 ?
            "Workbook Manager for Microsoft Excel (IxneNex.com Add-ins Collection)" :
            "IxneNex.com Workbook Manager for Microsoft Excel";          
          AddinExpress.AddIns.Templates.RegistratorInfo regInfo = new AddinExpress.AddIns.Templates.RegistratorInfo(
            "IxneNex.com Add-ins Collection".Length > 0 ? "Ixnenex.com Add-ins Collection for Microsoft Excel" : "IxneNex.com Workbook Manager for Microsoft Excel",
            GenerateSupportMail(regFullName, false), "http://www.addins-vendor.example/excel-addins-collection/index.php",
            "http://www.addins-vendor.example/purchase/index.php?r1=purchase&r2=excel-collection&r3=about",
            "{AA3C0565-C5BC-4643-8108-B0AD44C39298}", Consts.HelpFilename, this.appObject);          
          AddinExpress.AddIns.Templates.trialForm trialForm;
          trialForm = new AddinExpress.AddIns.Templates.trialForm(regInfo);
          System.Windows.Forms.DialogResult result = trialForm.ShowDialog();
          trialForm = null;
          return result;
        }

    }
}
