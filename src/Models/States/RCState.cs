namespace GalviDex.Models.States
{
    /// <summary>
    /// Revision state of a data model; Unknown (0) is a model without a revision state, the value
    /// of GalviDex.Base.RevisionStates.Unrevisioned.
    /// </summary>
    public enum RCState
    {
        Unknown = 0
    }
}
