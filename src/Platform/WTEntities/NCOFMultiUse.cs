/*
 * Loads NCObjectFile rows with the provider's S_NCOFMultiUse query for one file path. Once loading
 * ends, every item gets the given folder number, and then items whose FullFilePath differs from
 * the path, ignoring case, are removed.
 */
using System;

using GalviDex.Base;
using GalviDex.Platform.Miniframework;

namespace GalviDex.Platform.WTEntities
{
    public class NCOFMultiUse : GalviDex.Base.EntitiesList<NCObjectFile>
    {
        readonly string fullFileName;
        public NCOFMultiUse(WTDataProvider wtdp, string FullFileName, int ncFolderNr)
            : base(wtdp)
        {
            fullFileName = FullFileName;

            DataLoaded += (_, __) =>
            {
                foreach (var f in this)
                    f.NCFolderNr = ncFolderNr;

                RemoveAll(f => !f.FullFilePath.Equals(fullFileName,
                        StringComparison.OrdinalIgnoreCase));
            };

        }

        protected override string GetQuery() => WTDP.GetQuery.S_NCOFMultiUse(fullFileName);
    }
}
