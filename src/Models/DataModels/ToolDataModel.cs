/*
 * Table-only model: the Tools name with no message and no data properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class ToolDataModel : BaseDataModel
    {

        #region Table

        public override string TableName
        {
            get { return "Tools"; }
        }

        /// <summary>
        /// Returns null; no message is linked.
        /// </summary>
        public override Message TableNameMessage => null;

        #endregion // Table

    }
}
