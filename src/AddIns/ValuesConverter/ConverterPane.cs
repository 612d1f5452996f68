using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using AddinExpress.XL;
using AddinExpress.AddIns.Templates;
using AddinExpress.Addins.Common.XL;
using AddinExpress.Addins.Common;

namespace AddinExpress.AddIns.ValuesConverter
{
	public partial class ConverterPane : XL.ADXExcelTaskPane
	{
        #region Constructor
		public ConverterPane()
		{
			//
			// Required for SubDesigner support - do not remove
			//
			InitializeComponent();

			using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo())
				if (adxThreadInfo.ActivatedVersion)
					taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;

            // CurrentCulture can be read-only, so a clone is changed and installed instead. The
            // whole thread then formats numbers with a dot: 1234.5 shows as "1234.5" rather than
            // "1234,5".
            CultureInfo customCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = customCulture;
        }
        #endregion

        #region Variable Ddeclaration
        private DimensionClasses DimInstance;
        private int activeDim;
        private object currentValue;
        /// <summary>
        /// The setter assumes a selected tab whose first control is a DimensionControl. A null
        /// value is stored but not shown.
        /// </summary>
        internal object _CurrentValue
        {
            set
            {
                currentValue = value;
                if (currentValue != null)
                    (mainTab.SelectedTabPage.Controls[0] as DimensionControl).edValue.Text = currentValue.ToString();
            }
            get
            {
                return currentValue;
            }
        }
        #endregion

        #region SubDesigner functions
        private void page_Click(object sender, EventArgs e)
        {
            (sender as XtraTabPage).Controls[0].Focus();
        }
        #endregion

        private void ConverterPane_Activated(object sender, System.EventArgs e)
        {
            DimInstance = new DimensionClasses();
            BuildHeaderBar();
        }

        private void BuildHeaderBar()
        {
            // Links are cleared first because this runs on every activation and again after the
            // options dialog.
            bar3.ClearLinks();
            for (int dCls = 0; dCls < DimInstance.Count; dCls++)
            {
                if (DimInstance[dCls].DimXml.Visible)
                {
                    BarButtonItem item = new BarButtonItem(taskPaneTemplate1.addinBarManager, DimInstance[dCls]._Caption);
                    // The button icon is a PNG beside the class file, so "Length.xml" gives
                    // "Length.png". Without that file the button has no glyph.
                    string pFile = DimInstance[dCls]._FileName.Replace(".xml", ".png");
                    if (System.IO.File.Exists(pFile))
                        item.Glyph = new Bitmap(pFile);
                    foreach (DimensionUnits units in DimInstance[dCls].DimXml.Collection)
                        item.Hint = item.Hint + units._Type + ", ";
                    // Drops the trailing separator, so "m, cm, " becomes "m, cm".
                    item.Hint = item.Hint.TrimEnd(',', ' ');
                    // Tag holds the index into DimInstance, which classButton_ItemClick turns back
                    // into activeDim.
                    item.Tag = dCls;
                    // Same group, no all-up and check style make the class buttons act as radio
                    // buttons, one pressed at a time.
                    item.GroupIndex = 1;
                    item.AllowAllUp = false;
                    item.ButtonStyle = BarButtonStyle.Check;
                    item.ItemClick += new ItemClickEventHandler(classButton_ItemClick);
                    bar3.AddItem(item);
                    taskPaneTemplate1.addinBarManager.Items.AddRange(new BarItem[] { item });
                    // Pressing the button restores the saved selection by running
                    // classButton_ItemClick.
                    if (DimInstance[dCls].DimXml.Active) 
                        item.PerformClick();
                }
            }
        }

        private void classButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The previous class is marked inactive and saved before the new one is marked active,
            // so the stored Active flag follows the last choice. Index 0 skips this step.
            if (activeDim != 0)
            {
                DimInstance[activeDim].DimXml.Active = false;
                DimInstance[activeDim].DimXml.SaveCollection();
            }
            activeDim = Convert.ToInt32(e.Item.Tag);
            BuildDimensionPanel(DimInstance[activeDim].DimXml);
            DimInstance[activeDim].DimXml.Active = true;
            DimInstance[activeDim].DimXml.SaveCollection();
            if (mainTab.SelectedTabPage != null)
                (mainTab.SelectedTabPage.Controls[0] as DimensionControl).RecalculateValues(currentValue);
        }

        private void BuildDimensionPanel(DimensionXml xml)
        {
            // The handler is detached while pages are cleared and rebuilt. Each page is added
            // before its DimensionControl, so the handler would otherwise see pages with no
            // control. The finally block re-attaches it even if building fails.
            mainTab.SelectedPageChanged -= new DevExpress.XtraTab.TabPageChangedEventHandler(mainTab_SelectedPageChanged);
            try
            {
                mainTab.TabPages.Clear();
                for (int i = 0; i < xml.Collection.Count; i++)
                {
                    if (xml.Collection[i].Visible)
                    {
                        XtraTabPage page = new XtraTabPage();
                        page.Text = xml.Collection[i]._Type;
                        page.Click += new EventHandler(page_Click);
                        mainTab.TabPages.Add(page);
                        DimensionControl dCtrl = new DimensionControl(xml.Collection[i], this);
                        page.Controls.Add(dCtrl);
                        dCtrl.Dock = DockStyle.Fill;
                    }
                }
            }
            finally
            {
                mainTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(mainTab_SelectedPageChanged);
            }
        }

        public void RecalculateValues()
        {
            if (mainTab.SelectedTabPage != null)
                (mainTab.SelectedTabPage.Controls[0] as DimensionControl).RecalculateValues(currentValue);
        }

        private void taskPaneTemplate1_AdxOptionsClick(object sender, System.EventArgs e)
        {
            using (OptionsForm optForm = new OptionsForm(DimInstance, true))
            {
                // Toolbar and tabs are rebuilt only after OK, picking up changed visibility and
                // precision.
                if (optForm.ShowDialog() == DialogResult.OK)
                {
                    BuildHeaderBar();
                    this.BuildDimensionPanel(DimInstance[activeDim].DimXml);
                }
            }
        }

        private void mainTab_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
        }

        private void mainTab_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The typed value is shared across tabs and shown again on whichever tab becomes
            // selected.
            if (e.Page != null && e.Page.Controls.Count > 0 && currentValue != null)
                (e.Page.Controls[0] as DimensionControl).edValue.Text = currentValue.ToString();

        }

        private void ConverterPane_ADXSplitterMove(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
        {
            System.Drawing.Size size = e.NewRegionSize;
            // Only shrinking below 300 px is refused. Dragging from 330 to 280 is cancelled, while
            // 250 to 280 is allowed.
            if (size.Width < 300)
                if (this.Width - e.NewRegionSize.Width > 0)
                    e.Cancel = true;
        }

        private void taskPaneTemplate1_AdxSupportClick(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo())
                System.Diagnostics.Process.Start(adxThreadInfo.GenerateSupportMail("Measurement Units Converter for Microsoft Excel", false));
        }

        private void taskPaneTemplate1_AdxLogoClick(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/excel-addins-collection/index.php");
        }

        private void taskPaneTemplate1_AdxHelpClick(object sender, System.EventArgs e)
        {
            string Path = adxUtils.GetAppDirectory() + "\\help.chm";
            if (System.IO.File.Exists(Path))
                System.Diagnostics.Process.Start(Path);
        }

        private void taskPaneTemplate1_AdxActivateClick(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo())
                if (adxThreadInfo.AppObject.Method2("Measurement Units Converter for Microsoft Excel", "", "Excel"))
                    taskPaneTemplate1.ShowActivateButton = BarItemVisibility.Never;
        }

        private void taskPaneTemplate1_AdxAboutClick(object sender, System.EventArgs e)
        {
            using (AdxThreadInfo adxThreadInfo = new AdxThreadInfo())
                adxThreadInfo.ShowAboutForm(false);
        }
    }
}
