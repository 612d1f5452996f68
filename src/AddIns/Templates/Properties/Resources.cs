using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace AddIns.Templates.Properties
{
    /// <summary>
    /// The templates' images, as blank (transparent) placeholders of the size each is shown at,
    /// drawn when asked for; by name or through ResourceManager.GetObject("&lt;skin&gt;_wizard_big_bg").
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Keys are matched exactly and are case-sensitive. Names without a property below can be
        /// reached only through ResourceManager.GetObject.
        /// </summary>
        private static readonly Dictionary<string, Size> sizes = new Dictionary<string, Size>
        {
            { "wizard_header_bg", new Size(594, 60) }, { "wizard_step_arrow", new Size(16, 16) },
            { "range_select", new Size(16, 16) }, { "tip", new Size(16, 16) }, { "key", new Size(16, 16) },
            { "ico_about", new Size(16, 16) }, { "ico_help", new Size(16, 16) },
            { "ico_options", new Size(16, 16) }, { "ico_support", new Size(16, 16) },
            { "Ixnenex_Blue1_wizard_big_bg", new Size(594, 422) }, { "Ixnenex_Gray1_wizard_big_bg", new Size(594, 422) },
            { "Ixnenex_Black1_wizard_big_bg", new Size(594, 422) },
            { "Ixnenex_Blue1_WizardBanner", new Size(132, 95) }, { "Ixnenex_Gray1_WizardBanner", new Size(132, 95) },
        };

        private class BlankImages : ResourceManager
        {
            /// <summary>
            /// Both overloads end here, so Culture never changes what is returned.
            /// </summary>
            public override object GetObject(string name) => GetObject(name, null);

            public override object GetObject(string name, CultureInfo culture)
            {
                Size size;
                // A new bitmap is made on every call, and the caller owns it. An unknown name
                // gives null.
                return sizes.TryGetValue(name, out size) ? new Bitmap(size.Width, size.Height) : null;
            }
        }

        public static ResourceManager ResourceManager { get; } = new BlankImages();
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// CallerMemberName makes each property look up its own name, so renaming a property
        /// changes the key it asks for and it then returns null.
        /// </summary>
        private static Bitmap Get([CallerMemberName] string name = null) => (Bitmap)ResourceManager.GetObject(name, Culture);

        public static Bitmap wizard_header_bg => Get();
        public static Bitmap wizard_step_arrow => Get();
        public static Bitmap range_select => Get();
        public static Bitmap tip => Get();
        public static Bitmap key => Get();
        public static Bitmap ico_about => Get();
        public static Bitmap ico_help => Get();
        public static Bitmap ico_options => Get();
        public static Bitmap ico_support => Get();
        public static Bitmap Ixnenex_Blue1_wizard_big_bg => Get();
    }
}
