using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AddinExpress.Addins.Common
{
    /// <summary>
    /// A message box for texts that may carry HTML markup: the box shows the plain text.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class MessageBoxHtml
    {
        public static DialogResult Show(string AText, string ACaption, MessageBoxButtons AButtons, MessageBoxIcon AIcon)
        {
            return MessageBox.Show(GetTextFromHTML(AText), ACaption, AButtons, AIcon);
        }

        /// <summary>
        /// Line breaks for &lt;br&gt; and &lt;p&gt;, no other tags, entities decoded; the text's
        /// own line breaks stay.
        /// </summary>
        public static string GetTextFromHTML(string AHtml)
        {
            string text = Regex.Replace(AHtml, @"<\s*(br|/p)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
        }
    }
}
