using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.Addins.Common;
using AddinExpress.Addins.Common.Windows;
using AddinExpress.Addins.Common.XL;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Xml.XPath;

// ReSharper disable once CheckNamespace
namespace AddinExpress.Addins.Common.XL
{
#region Excel addin exceptions
/// <summary>
/// This exception is thrown when [!:AdxExcelAddinExcel] is forced to halt execution and unload itself immediately.
/// </summary>
/// <remarks>
/// In most cases this exception should not be handled, because it should stop
/// normal control flow in order to facilitate cleanup.
/// </remarks>
[ComVisible(false)]
public class EAdxExcelAddinAbortException : EAdxExcelAddinException 
{
  /// <summary>
  /// Creates a new instance of the EAdxExcelAddinAbortException without error message.
  /// </summary>
  public EAdxExcelAddinAbortException() { }
}

/// <summary>
/// The base exception for [!:AdxExcelAddin] specific exceptions.
/// </summary>
[Serializable, ComVisible(false)]
public class EAdxExcelAddinError : EAdxExcelAddinException
{
  /// <summary>
  /// Creates a new instance of the EAdxExcelAddinError class with a specified error message.
  /// </summary>
  /// <param name="message">The message that describes the error.</param>
  public EAdxExcelAddinError(String message)
    : base(message)
  { }

  /// <summary>
  /// Creates a new instance of the EAdxExcelAddinError class with a specified error message.
  /// </summary>
  /// <param name="message">The message that describes the error.</param>
  /// <param name="inner">The inner exception.</param>
  public EAdxExcelAddinError(String message, Exception inner)
    : base(message, inner)
  { }

  /// <summary>
  /// Creates a new instance of the EAdxExcelAddinError class with specified serialization information and streaming context.
  /// </summary>
  /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
  /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
  protected EAdxExcelAddinError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    : base(info, context)
  { }
}

/// <summary>
/// Represents errors that occur within adxExcelUtils.
/// </summary>
[ComVisible(false)]
public class EAdxExcelUtilsException : EAdxExcelAddinError
{
  /// <summary>
  /// Format for the final message: {0} is the numeric code and {1} is the caller's text.
  /// </summary>
  private const string ErrMsg_adxExcelUtils = "adxExcelUtils error {0}.\n\n{1}";

  /// <summary>
  /// Error code 1.
  /// An unhandled error in Excel.
  /// </summary>
  public const int ERRNO_UnhandledExcelError = 1;

  /// <summary>
  /// Error code 3.
  /// Cell address is not valid.
  /// </summary>
  public const int ERRNO_ReferenceIsNotValid = 3;

  /// <summary>
  /// Error message ERRMSG_ReferenceIsNotValid.
  /// Cell address is not valid.
  /// </summary>
  public const string ERRMSG_ReferenceIsNotValid = "Range reference is not valid!";

  /// <summary>
  /// Error code 5.
  /// A VBA array size dimension limit when assigning the Value property of a Range object.
  /// </summary>
  public const int ERRNO_RangeValueArrayLimit = 5;

  /// <summary>
  /// Error message ERRMsg_RangeValueArrayLimit.
  /// A VBA array size dimension limit when assigning the Value property of a Range object.
  /// </summary>
  public const string ERRMsg_RangeValueArrayLimit = "Setting Value property of Range class failed.\nThe source array of values contain large strings.";

  /// <summary>
  /// Error code 7.
  /// The resulted range after executing Union method, more than 8190 areas.
  /// </summary>
  public const int ERRNO_RangeUnionAreasCountLimit = 7;

  /// <summary>
  /// Error message ERRMsg_RangeUnionAreasCountLimit.
  /// The resulted range after executing Union method, more than 8190 areas.
  /// </summary>
  public const string ERRMsg_RangeUnionAreasCountLimit = "Union method of Application class failed.\n Number of areas in the Excel range exceeded the maximum limit.";

  /// <summary>
  /// Error code 8.
  /// Inserting rows goes beyond worksheet size.
  /// </summary>
  public const int ERRNO_RangeResizeWorksheetRowsCountExceeded = 8;

  /// <summary>
  /// Error message ERRMsg_RangeResizeWorksheetRowsCountExceeded.
  /// Inserting rows goes beyond worksheet size.
  /// </summary>
  public const string ERRMsg_RangeResizeWorksheetRowsCountExceeded = "There is not enough space to insert new rows into the worksheet.";

  /// <summary>
  /// Error code 9.
  /// Move range goes beyond worksheet size.
  /// </summary>
  public const int ERRNO_RangeOffsetFailed = 9;

  /// <summary>
  /// Error message.
  /// Move range goes beyond worksheet size.
  /// </summary>
  public const string ERRMsg_RangeOffsetFailed = "There is not enough space to move the data within the worksheet.";

  /// <summary>
  /// Error code 200.
  /// </summary>
  public const int ERRNO_AdxExcelUtilsError = 200;

  /// <summary>
  /// Error message.
  /// "Class adxExcelUtils is not initialized".
  /// </summary>
  public const string ErrMsg_adxExcelUtils_isNotInitialized = "Class adxExcelUtils is not initialized.";

  /// <summary>
  /// Error code 202.
  /// </summary>
  public const int ERRNO_SpecialCellsMutlipleAreas = 202;

  /// <summary>
  /// Error message.
  /// "Execute SpecialCells doesn''t support range with multiple areas".
  /// </summary>
  public const string ERRMsg_SpecialCellsMutlipleAreas = "Execute SpecialCells doesn''t support range with multiple areas!";

  /// <summary>
  /// Error code 204.
  /// </summary>
  public const int ERRNO_IndexIsOutOfBounds = 204;
  /// <summary>
  /// Error message.
  /// "Index {0} is out of bounds".
  /// </summary>
  public const string ERRMsg_IndexIsOutOfBounds = "Index {0} is out of bounds";

  /// <summary>
  /// Set only in the constructor, so the code cannot change after the exception is created.
  /// </summary>
  private int FErrorCode;

  /// <summary>
  /// Error code, specified when creating error.
  /// </summary>
  public int ErrorCode {
    get { return FErrorCode; }
  }

  /// <summary>
  /// Creates a new instance of the EAdxExcelUtilsException class with a specified error message.
  /// </summary>
  /// <param name="message">The message that describes the error.</param>
  /// <param name="errorCode">The error code.</param>
  public EAdxExcelUtilsException(String message, int errorCode)
    : base(String.Format(ErrMsg_adxExcelUtils, errorCode, message))
  {
    // The code is also embedded in Message through ErrMsg_adxExcelUtils. For example, code 3 with
    // "Range reference is not valid!" produces "adxExcelUtils error 3." followed by a blank line
    // and the text.
    FErrorCode = errorCode;
  }
}
#endregion
}
