using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// An entity that belongs to an owner (Owner.Nr).
    /// </summary>
    public interface IOwned
    {
        short OwnerNr { get; }
    }

    /// <summary>
    /// An owned entity whose ID packs the owner number and a per-owner Nr
    /// (ID = OwnerNr * <see cref="FKOwner.OwnerNrFactor"/> + Nr, see FKOwner).
    /// </summary>
    public interface IHasOwner : IOwned
    {
        int ID { get; set; }
        int NrAsInt { get; set; }
        new short OwnerNr { get; set; }
        string TableName { get; }
        WTDataProvider WTDP { get; }
    }

    /// <summary>
    /// The owner-key helpers of <see cref="FKOwner"/> for any <see cref="IHasOwner"/>.
    /// </summary>
    public static class HasOwnerExtensions
    {
        public static bool AreOwnerKeysConsistent(this IHasOwner owned) => FKOwner.AreOwnerKeysConsistent(owned);

        public static void SetNewKeys(this IHasOwner owned, short? masterOwnerNr) => FKOwner.SetNewKeys(owned, masterOwnerNr);
    }

    /// <summary>
    /// An entity that can be filled from, and updated by, a row of a catalogue.
    /// </summary>
    public interface IUpdatableFromCat
    {
        /// <summary>Takes the key fields and all data of the row.</summary>
        void FillDataFromCatalog(DataRow dr);

        /// <summary>Takes the data of the row but keeps the key fields.</summary>
        void ReplaceDataFromCatalog(DataRow dr);
    }

    /// <summary>
    /// Collects a trace of the operations done, one formatted line per call.
    /// </summary>
    public interface ITraceble
    {
        void Add(string trace, params object[] args);
    }
}
