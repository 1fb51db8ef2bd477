using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Platform
{
    /// <summary>
    /// A list of MaterialForm: the rows of one table, keyed by Nr. A list with a parent column
    /// shows only the rows of the parent in ParentNr (none while ParentNr is null) and reloads
    /// whenever ParentNr is set.
    /// </summary>
    public class MatGroupsBaseDGV : WTDGVCriteriaSetDataGridView
    {
        private readonly string selectFrom;
        private readonly string parentColumn;
        private readonly string orderBy;
        protected int? parentNr;

        protected MatGroupsBaseDGV(string selectFrom, string parentColumn, string orderBy)
        {
            this.selectFrom = selectFrom;
            this.parentColumn = parentColumn;
            this.orderBy = orderBy;
        }

        public int? ParentNr
        {
            get => parentNr;
            set
            {
                parentNr = value;
                LoadData();
            }
        }

        /// <summary>
        /// Nr of the selected row, 0 when none is selected.
        /// </summary>
        public int Nr => CurrentNr;

        public override void LoadData(WTDataProvider wtdp = null)
        {
            wtdp = wtdp ?? WTDataProvider.WTDP;
            DataTable dt = parentColumn == null
                ? wtdp.FillDataTable($"{selectFrom} ORDER BY {orderBy};")
                : wtdp.FillDataTable($"{selectFrom} WHERE {parentColumn} = @ParentNr ORDER BY {orderBy};", new[] { "@ParentNr" }, new object[] { parentNr });
            // MaterialForm finds rows by their number.
            dt.PrimaryKey = new[] { dt.Columns["Nr"] };
            LoadData(dt);
            if (CriteriaSet != null)
                Filter();
        }

        public virtual void InitializeColumns()
        {
            AddColumns(new[] { "Description" });
        }

        /// <summary>
        /// The hidden key column ValueMemberColumnName, then one column per data column, each
        /// named like it.
        /// </summary>
        protected void AddColumns(IEnumerable<string> dataColumns)
        {
            Columns.Clear();
            Columns.Add(new DataGridViewTextBoxColumn { Name = ValueMemberColumnName, DataPropertyName = "Nr", Visible = false });
            foreach (string c in dataColumns)
                Columns.Add(new DataGridViewTextBoxColumn { Name = c, DataPropertyName = c, HeaderText = c });
            MakeColumnsTranslatable();
        }

        /// <summary>
        /// Makes the row at a 1-based position current: each character of a material class DMC
        /// gives the position on one level, e.g. "2" the second row. Other values change nothing.
        /// </summary>
        public void SetCurrentByPos(string pos)
        {
            if (int.TryParse(pos, out int p) && p >= 1 && p <= RowCount)
                SelectRow(p - 1);
        }

        /// <summary>
        /// A number field of the selected row; null when no row is selected or the field is empty.
        /// </summary>
        protected int? SelectedField(string column)
        {
            object value = IsItemSelected ? (SelectedRows[0].DataBoundItem as DataRowView)?[column] : null;
            return value == null || value is DBNull ? null : (int?)Convert.ToInt32(value);
        }
    }

    /// <summary>
    /// Material groups, the first classification level.
    /// </summary>
    public class MatGroupsDGV : MatGroupsBaseDGV
    {
        public MatGroupsDGV() : base("SELECT Nr, Description FROM MatGroups1", null, "Nr") { }
    }

    /// <summary>
    /// Subgroups of the group in ParentNr.
    /// </summary>
    public class MatGroups2DGV : MatGroupsBaseDGV
    {
        public MatGroups2DGV() : base("SELECT Nr, Description, MatGroup1Nr FROM MatGroups2", "MatGroup1Nr", "Nr") { }
    }

    /// <summary>
    /// Material classes of the subgroup in ParentNr.
    /// </summary>
    public class MatClassesDGV : MatGroupsBaseDGV
    {
        public MatClassesDGV() : base("SELECT Nr, DMC, Description, Quality, MatGroup2Nr FROM MatClasses", "MatGroup2Nr", "DMC") { }

        public int MatClassNr => CurrentNr;

        public override void InitializeColumns()
        {
            AddColumns(new[] { "DMC", "Description", "Quality" });
        }
    }

    /// <summary>
    /// Materials of the material class in ParentNr.
    /// </summary>
    public class MCMaterialsDGV : MatGroupsBaseDGV
    {
        public MCMaterialsDGV() : this("MatClassNr") { }

        protected MCMaterialsDGV(string parentColumn) : base("SELECT * FROM Materials", parentColumn, "Description") { }

        /// <summary>
        /// ParentNr as the designer stores it (0 for none); setting it does not reload.
        /// </summary>
        public int parentMatClassNr
        {
            get => parentNr ?? 0;
            set => parentNr = value == 0 ? null : (int?)value;
        }

        public int? MatNr => SelectedField("Nr");

        /// <summary>
        /// Nr of the materials shown, in their order, for printing.
        /// </summary>
        public List<object> DataSourceAsIEnumerable => DS?.Cast<DataRowView>().Select(r => r["Nr"]).ToList() ?? new List<object>();

        /// <summary>
        /// Description and Quality, then the configured material fields.
        /// </summary>
        public void InitializeColumns(string[] customFields)
        {
            AddColumns(new[] { "Description", "Quality" }.Concat(customFields));
        }
    }

    /// <summary>
    /// All materials, for the search page.
    /// </summary>
    public class MaterialsDGV : MCMaterialsDGV
    {
        public MaterialsDGV() : base(null) { }

        public int? MatClassNr => SelectedField("MatClassNr");
    }
}
