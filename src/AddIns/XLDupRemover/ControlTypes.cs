/*
 * Enumerates the duplicate-remover choices. ProcessAction and CopyOption start at 1, so a default
 * zero matches none of their members.
 */
namespace DuplicateRemover.Engine
{
    enum ProcessAction { daSelect = 1, daColor, daCopy, daDelete, daMove, daAddStatusColumn };
    enum CopyOption { coNewWorksheet = 1, coNewWorkbook, coExistingWorksheet };
    enum FindDataTypeSSR { fdsDuplicates, fdsUniquesAnd1stOne, fdsDuplicatesAnd1stOne, fdsUniques };
    enum FindDataTypeCTR { fdCTRDuplicates, fdCTRUniques };
}
