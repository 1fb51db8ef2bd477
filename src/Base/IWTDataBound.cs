/*
 * Data-bound entity contract around a WTDataProvider: FillData returns an IWTDataBound, which
 * allows chained calls, and DBUpdate, DBDelete and DBInsert each return an int.
 */
namespace GalviDex.Base
{
    public interface IWTDataBound
    {
        #region Properties
        WTDataProvider WTDP
        {
            get;
            set;
        }
        #endregion Properties

        #region public Methods
        IWTDataBound FillData(bool beQuiet);
        int DBUpdate();
        int DBDelete();
        int DBInsert();
        #endregion public Methods
    }
}
