/*
 * List contract for data-bound entities (add, remove, load, clear, sort, count); through
 * IWTDataBoundCompatible it also yields a WTDataBound instance.
 */
namespace GalviDex.Base
{
    public interface IWTDataBoundCompatible
    {
        WTDataBound GetWTDataBoundInstance();
    }

    public interface IWTDataBoundList : IWTDataBoundCompatible
    {
        void DBAdd(WTDataBound foreignObject);
        void DBRemove(WTDataBound foreignObject);
        void Load();
        void Clear();
        void DefaultSort();
        int Count { get; }
    }
}
