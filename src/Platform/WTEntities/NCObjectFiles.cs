/*
 * Lists the NCObjectFile records linked to one folder through the NCFoldersObjectsFiles join
 * table, with the folder number as ParentId. Loading stamps that folder number on each item.
 * Removal deletes a file record only when no link row still references it.
 */
using System;
using System.Data;
using System.Linq;

using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class NCObjectFiles : GalviDex.Base.ForeignEntitiesList<NCObjectFile>
    {

        public NCObjectFiles(WTDataProvider wtdp = null, long NCFolderNr = 0)
            : base(wtdp, (int)NCFolderNr, nameof(NCFolderObjectFile.NCFolderNr))
        { }

        protected override string GetQuery()
        {
            // Puts the key first, then the mapped fields, each qualified with ItemTableName, so
            // every selected column is taken from the file table and not from the join table.
            var fieldList = ItemDBMeta.GetFields().ToList();

            fieldList.Insert(0, ItemKeyName);

            return $"SELECT {string.Join(", ",fieldList.Select(fieldName => ItemTableName + "." + fieldName))} {Environment.NewLine}" +
                $"FROM NCObjectsFiles INNER JOIN NCFoldersObjectsFiles ON NCObjectsFiles.{nameof(NCObjectFile.Nr)}=NCFoldersObjectsFiles.{nameof(NCFolderObjectFile.NCObjectsFilesNr)} " +
                $"WHERE NCFoldersObjectsFiles.{nameof(NCFolderObjectFile.NCFolderNr)}={ParentId} ORDER BY {ItemTableName}.{nameof(NCObjectFile.Nr)};";
        }

        public override void DBRemoveAll()
        {
            foreach (var ncf in this) // remove any item from this list (any folder) is not used anymore elsewhere
            {
                if (!WTDP.ScalarExists($"SELECT TOP 1 {nameof(NCObjectFile.Nr)} FROM NCFoldersObjectsFiles WHERE {nameof(NCFolderObjectFile.NCObjectsFilesNr)}={ncf.NrAsInt}"))
                    ncf.DBDelete();
            }
            Clear();

            NotifyOnMassiveEntityDeletion();
        }

        /// <summary>
        /// The folder number comes from ParentId rather than from the row, and it is set before the
        /// base load runs.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode = true)
        {
            ((NCObjectFile)entity).NCFolderNr = ParentId;
            base.LoadDataRow(dr, entity, strictMode);
        }
    }
}
