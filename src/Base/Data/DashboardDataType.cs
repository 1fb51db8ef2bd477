// ReSharper disable InconsistentNaming

namespace GalviDex.Base.Data
{
    /// <summary>
    /// Used as the selector argument of IDXDashboardDataProvider.GetData; Undefined (0) is the
    /// default value.
    /// </summary>
    public enum DashboardDataType
    {
        Undefined = 0,
        New = 1,
        Custom = 2,
        CreatedParts = 3,
        CreatedTools = 4,
        CreatedToolLists = 5,
        CreatedNCFolders = 6,
        CreatedNCObjects = 7,
        /// <summary>
        /// Status-change members follow the Created members in the same entity order: parts, tools,
        /// tool lists, NC folders, NC objects.
        /// </summary>
        RCPartStatusChange = 8,
        RCToolStatusChange = 9,
        RCToolListStatusChange = 10,
        RCNCFolderStatusChange = 11,
        RCNCObjectStatusChange = 12,
        TopPartsUsed = 13,
        TopToolsUsed = 14,
        DuplosUsedInJobs = 15
    }
}
