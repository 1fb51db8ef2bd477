/*
 * Numeric identifiers for entity kinds; SearchContext takes its values from these, so renumbering
 * a member here also shifts the matching SearchContext member.
 */
using System;

namespace GalviDex.Base
{
    public enum EntityContext
    {
        //----------------------------------------------------------------------------------------------
        NONE = -1,
        /// <summary>
        /// NONE is -1, so default(EntityContext) is DEFAULT, not NONE.
        /// </summary>
        DEFAULT = 0,

        //----------------------------------------------------------------------------------------------
        Part = 1,
        /// <summary>
        /// Value 2 is left free here; SearchContext.MatchingPart takes it.
        /// </summary>
        Tool = 3,
        ToolList = 4,
        /// <summary>
        /// Value 6 is left free here; SearchContext.NCFolderByFile takes it.
        /// </summary>
        NCFolder = 5,
        Job = 7,
        ToolDuplo = 8,
        Commission = 9,
        Machine = 10,
        Class = 11,
        Group = 12,
        MatchCode = 13,
        PartPic = 14,
        JobMaster = 15,
        LocationPlace = 16,
        Action = 17,
        SitePart = 18,
        Owner = 19,
        Revision = 20,
        NCMachine = 21,
        NCFolderStatus = 22,
        Material = 23,
        JobDuplo = 24,
        Address = 25,
        JobStepType = 27,
        NCObjectFile = 28,
        //----------------------------------------------------------------------------------------------
        NEXT_AVAILABLE_VALUE = 30,
        /// <summary>
        /// SearchContext.MAX_LIMIT mirrors this 1000.
        /// </summary>
        MAX_LIMIT = 1000
    }
}
