/*
 * Search contexts, most of them equal to the EntityContext member of the same name, plus derived
 * variants placed in values that EntityContext leaves free.
 */
namespace GalviDex.Base.UI.Search
{
	public enum SearchContext
	{
		//----------------------------------------------------------------------------------------------
		NONE = -1,
		DEFAULT = EntityContext.DEFAULT,

		//----------------------------------------------------------------------------------------------
		Part = EntityContext.Part,
        /// <summary>
        /// Part + 1 gives 2, a value EntityContext leaves unused.
        /// </summary>
        MatchingPart = EntityContext.Part + 1,
        /// <summary>
        /// Part + 25 gives 26, also free in EntityContext.
        /// </summary>
        MatchingPartForTool = EntityContext.Part + 25,
		Tool = EntityContext.Tool,
		ToolList = EntityContext.ToolList,
		NCFolder = EntityContext.NCFolder,
        /// <summary>
        /// NCFolder + 1 gives 6, unused by EntityContext.
        /// </summary>
        NCFolderByFile = EntityContext.NCFolder + 1,
        /// <summary>
        /// NCFolder + 24 gives 29, the last free value below EntityContext.NEXT_AVAILABLE_VALUE
        /// (30).
        /// </summary>
        NCFolderByFolder = EntityContext.NCFolder + 24,
        Job = EntityContext.Job,
		ToolDuplo = EntityContext.ToolDuplo,
		Commission = EntityContext.Commission,
		Machine = EntityContext.Machine,
		Class = EntityContext.Class,
		Group = EntityContext.Group,
		MatchCode = EntityContext.MatchCode,
		PartPic = EntityContext.PartPic,
		JobMaster = EntityContext.JobMaster,
		LocationPlace = EntityContext.LocationPlace,
		NCObjectFile = EntityContext.NCObjectFile,

		//----------------------------------------------------------------------------------------------
		MAX_LIMIT = EntityContext.MAX_LIMIT
	}
}
