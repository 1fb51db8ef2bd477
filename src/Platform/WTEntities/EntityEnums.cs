using System;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// State of an action (Actions.State). An action is planned (e.g. in the shopping cart), active
    /// or opened while its Debit is still open, and closed or done when booked completely.
    /// </summary>
    public enum WTActionStates
    {
        Done = 0,
        Closed = 1,
        Active = 2,
        Opened = Active,
        Planned = 3
    }

    /// <summary>
    /// Type of an account (Accounts.AccountTypeNr, AccountTypes.Nr); 1 is the stock.
    /// </summary>
    public enum WTAccountTypes
    {
        NotDefined = 0,
        InStock = 1,
        Stock = InStock,
        InUse = 2,
        Ordered = 3,
        SortedOut = 4,
        Unavailable = 5,
        Commission = 6
    }

    /// <summary>
    /// State of a commission (Commissions.State).
    /// </summary>
    public enum CommissionStates
    {
        Active = 1,
        Done = 2,
        Closed = Done
    }

    /// <summary>
    /// Kind of a job master (JobMaster.JobType, TypeOfJobMaster.ID).
    /// </summary>
    public enum JobTypes
    {
        easy = 0,
        NC = 1
    }

    /// <summary>
    /// Job status (Jobs.Status) in steps of 10 (S00Date ... S80Date); from 70 on a job is finished.
    /// </summary>
    public enum JobStates
    {
        Finished = 70
    }

    /// <summary>
    /// Level of a parts-defaults entry in its tree: the root, all parts, one mask, one sub-mask.
    /// </summary>
    public enum PDTREE_LEVEL
    {
        ROOT = 0,
        PART = 1,
        MASK = 2,
        SUBMASK = 3
    }

    /// <summary>
    /// Assembly state of a tool (Tools.StockState, TypeOfAssemblyState.ID).
    /// </summary>
    public enum StockStates
    {
        Disassembled = 0,
        ReadyForUse = 1,
        InUse = 2
    }

    /// <summary>
    /// How a tool copy in a net calculation relates to another one; none by default.
    /// </summary>
    public enum DuploRelationType
    {
        None = 0
    }

    /// <summary>
    /// Colour an amount is marked with in the net calculation.
    /// </summary>
    public enum MarkColor
    {
        Gray = 0
    }

    /// <summary>
    /// How far a parts validation rule reaches: a sub-mask (Direct), a mask (Loose), all parts
    /// (Generic), or nothing.
    /// </summary>
    public enum PartsValidationScope
    {
        None = 0,
        Generic = 1,
        Loose = 2,
        Direct = 3
    }

    /// <summary>
    /// Language entries compare by their key only (the default) or by all their fields.
    /// </summary>
    public enum CompareLanguageEntriesBy
    {
        Key = 0,
        AllFields = 1
    }

    /// <summary>
    /// What happens with a tool copy of a job; the values are the sort order of the job's copies
    /// (SortCol of the query S_Job_Duplos, whose DAction column holds the names).
    /// </summary>
    public enum DAction
    {
        Leave = 1,
        Unload = 2,
        Load = 3,
        Rebuild = 4,
        Absent = 5
    }

    /// <summary>
    /// Origin state of a tool copy (ToolDuplos.OriginState, a short whose sign tells the direction
    /// of the relation). No state names are known, so states show as their numbers.
    /// </summary>
    public enum OriginStates : short
    {
    }

    /// <summary>
    /// Kinds of machining a tool or part is for, derived from its mask.
    /// </summary>
    [Flags]
    public enum OperationTypes
    {
        NoNum = 0,
        Planen = 1,
        Milling = 2,
        Drilling = 4,
        Reaming = 8,
        Drillout = 16,
        Screw = 32,
        Lathe = 64
    }
}
