/*
 * Defines the exception types the Excel add-ins throw: a general error that supports serialization
 * and a warning that can also point to the form control involved.
 */
namespace AddinExpress.Addins.Common.XL
{
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.Serialization;
  using Excel = Microsoft.Office.Interop.Excel;

  [Serializable]
  [ComVisible(false)]
  public class EAdxExcelAddinException : ApplicationException
  {
    public EAdxExcelAddinException() {}

    public EAdxExcelAddinException(string message) : base(message) {}

    public EAdxExcelAddinException(string message, Exception inner) : base(message, inner) {}

    protected EAdxExcelAddinException(SerializationInfo info, StreamingContext context) : base(info, context) {}
  }

  [ComVisible(false)]
  public class EAdxExcelAddinWarning : EAdxExcelAddinException
  {
    public EAdxExcelAddinWarning(string message) : base(message) {}

    public EAdxExcelAddinWarning(string message, System.Windows.Forms.Control errorControl) : base(message) {
      Control = errorControl;
    }

    /// <summary>
    /// The control linked to the warning; it stays null when the message-only constructor is used.
    /// </summary>
    public System.Windows.Forms.Control Control { get; private set; }
  }
}
