/*
 * Holds the state of a tool insert action: info tables for a tool and a tool list, their part
 * list, and the tables behind two grids that split parts into ok and not ok. NoItemToMove supplies
 * the message for the no-item-to-move case, and ActionInsertToolListModel overrides it to give the
 * list version.
 */
using System.Collections.Generic;
using System.Data;
using GalviDex.Base.UI;
using GalviDex.Base.UI.Results;
using GalviDex.Models.DataModels;
using GalviDex.Shared.Messages;

namespace GalviDex.Models
{
    public class ActionInsertToolModel : ActionInsertWithExternalStockAppModel
    {
        private DataTable _toolInfoData;
        private DataTable _toolListInfoData;
        private List<ActionToolPartItemDataModel> _partList;

        private int? _toolId;

        private int? _toolListId;

        /// <summary>
        /// Virtual so the list variant can return its own message; this one returns the assembly
        /// message.
        /// </summary>
        public virtual Message NoItemToMove()
        {
            return ToolMessages.NoItemToMoveForAssembly;
        }

        /// <summary>
        /// Start as empty tables with the grids' columns (number, UNr, description) rather than
        /// null, so grids can bind right away.
        /// </summary>
        private DataTable _dgvOkTable = new DataTable { Columns = { { "Nbr", typeof(int) }, { "UNr", typeof(int) }, "Descript" } };
        private DataTable _dgvNotOkTable = new DataTable { Columns = { { "Nbr", typeof(int) }, { "UNr", typeof(int) }, "Descript" } };
        
        /// <summary>
        /// Replacing the table raises a change so grids rebind; rows added to the existing table do
        /// not go through this setter.
        /// </summary>
        public DataTable DgvOkTable 
        { 
            get
            {
                return _dgvOkTable;
            }
            set
            {
                SetField(ref _dgvOkTable, value);
            }
        }
        
        public DataTable DgvNotOkTable 
        { 
            get
            {
                return _dgvNotOkTable;
            }
            set
            {
                SetField(ref _dgvNotOkTable, value);
            }
        }
        
        /// <summary>
        /// Null until assigned, unlike the two grid tables.
        /// </summary>
        public DataTable ToolInfoData
        {
            get
            {
                return _toolInfoData;
            }
            set
            {
                SetField(ref _toolInfoData, value);
            }
        }

        public DataTable ToolListInfoData
        {
            get
            {
                return _toolListInfoData;
            }
            set
            {
                SetField(ref _toolListInfoData, value);
            }
        }

        public List<ActionToolPartItemDataModel> PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                SetField(ref _partList, value);
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter and the ToolListId setter assign directly and
        /// raise no change, so a view bound to them is not told of new values.
        /// </summary>
        public int? ToolId 
        { 
            get
            {
                return _toolId;
            }
            set
            {
                _toolId = value;
            }
        }

        public int? ToolListId
        {
            get
            {
                return _toolListId;
            }
            set
            {
                _toolListId = value;
            }
        }
    }
}
