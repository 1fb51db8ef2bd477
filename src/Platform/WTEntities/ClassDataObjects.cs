/*
 * Maps a three-level classification hierarchy onto database tables: ClassGroups1 rows own
 * ClassGroups2 rows through ClassGroup1Nr, and ClassGroups2 rows own Classes rows through
 * ClassGroup2Nr. Each child entity exposes its foreign key as ParentId and names that column in
 * FKColumnName. GetPossibleParents returns the Nr/Name table of the level above, for choosing a
 * parent. The two group entities lazily load their child lists and use the child count to decide
 * IsReferenced, while Class checks the Parts and Tools tables instead. The list classes supply the
 * SELECT text that their generic list bases run, filtered by parent where they derive from
 * ForeignEntitiesList.
 */
using System;
using System.Data;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Classes", "ID", KeyName = "Nr")]
    public class Class : ClassBase, IAppUserSelectionBound, ISettingBound
    {
        private string _Comment;
        [DBFieldString()]
        public string Comment
        {
            get { return this._Comment; }
            set { this.SetField<string>(ref this._Comment, value, "Comment"); }
        }

        /// <summary>
        /// Rem is the base class's remark slot; for Class it reads and writes Comment, so both
        /// names edit the same stored value.
        /// </summary>
        public override string Rem
        {
            get { return this.Comment; }
            set { this.Comment = value; }
        }

        /// <summary>
        /// Static, so a parent picker can be filled without an instance; the instance override
        /// below delegates here with its own data provider.
        /// </summary>
        public static DataTable PossibleParents(WTDataProvider wtdp)
        {
            return wtdp.FillDataTable("SELECT Nr, Name FROM ClassGroups2 ORDER BY Name;");
        }

        public override DataTable GetPossibleParents()
        {
            return Class.PossibleParents(this.WTDP);
        }

        public override string FKColumnName
        {
            get { return "ClassGroup2Nr"; }
        }

        /// <summary>
        /// Bridges the base class's int key and the long ClassGroup2Nr column; Convert.ToInt32
        /// throws OverflowException for a stored value above int.MaxValue.
        /// </summary>
        public override int ParentId
        {
            get { return Convert.ToInt32(this.ClassGroup2Nr); }
            set { this.ClassGroup2Nr = Convert.ToInt64(value); }
        }

        private long _ClassGroup2Nr;
        [DBFieldLong()]
        public long ClassGroup2Nr
        {
            get { return _ClassGroup2Nr; }
            // The ParentId change is raised only when SetField reports that the value really
            // changed, so bindings on ParentId follow edits of ClassGroup2Nr.
            set { if (SetField<long>(ref _ClassGroup2Nr, value, "ClassGroup2Nr")) OnPropertyChanged("ParentId"); }
        }

        public Class()
            : base() { }

        public Class(WTDataProvider _wtdp = null, long _activeNr = 0)
            : base(_wtdp, _activeNr) { }

        public override int DBInsert()
        {
            // A class still in group 0 is given the Nr from ClassGroup2.GetFirst before the insert
            // runs, so it is not written with 0 whenever that query finds a group.
            if (this.ClassGroup2Nr == 0)
                this.ClassGroup2Nr = ClassGroup2.GetFirst(this.WTDP);
            return base.DBInsert();
        }

        public override string ToString()
        {
            return string.Format("{0}, Comment='{1}', ClassGroup2Nr={2}", base.ToString(), Comment, ClassGroup2Nr);
        }

        #region ISettingBound Member

        public string SelectionName()
        {
            return "SelClassNr";
        }

        #endregion

        /// <summary>
        /// Parts is checked first and a hit returns at once; Tools is queried only otherwise. A
        /// non-null scalar means a matching row exists, so a match in either table counts as a
        /// reference.
        /// </summary>
        public override bool IsReferenced()
        {
            if (this.WTDP.ExecuteScalar(string.Format("SELECT UClass FROM Parts WHERE UClass={0}", this.Nr), null, null) != null)
                return true;
            return this.WTDP.ExecuteScalar(string.Format("SELECT ClassNr FROM Tools WHERE ClassNr={0}", this.Nr), null, null) != null;
        }

        public override void FillDataFromSource(DataRow dr)
        {
            // Own columns are copied before the base fill; setting ClassGroup2Nr also raises
            // ParentId when the value differs.
            this.Comment = WTDataProvider.GetFieldValue<string>(dr, "Comment");
            this.ClassGroup2Nr = WTDataProvider.GetFieldValue<long>(dr, "ClassGroup2Nr");
            base.FillDataFromSource(dr);
        }
    }

    [DBTable("ClassGroups1", "ID", KeyName = "Nr")]
    public class ClassGroup1 : ClassBase
    {
        private ClassGroups2List _CG2List;
        public ClassGroups2List CG2List
        {
            // The list is created on first read and reloaded whenever its ParentId no longer
            // equals this group's Nr. For example, after Nr changes from 3 to 5, the next read
            // loads the ClassGroups2 rows with ClassGroup1Nr=5, and later reads with an unchanged
            // Nr reuse that list.
            get
            {
                if (this._CG2List == null)
                {
                    this._CG2List = new ClassGroups2List(this.WTDP);
                }

                if (this._CG2List.ParentId != Nr)
                {
                    this._CG2List.Load(Convert.ToInt32(Nr));
                }
                return this._CG2List;
            }
            set { this._CG2List = value; }
        }

        public override bool IsReferenced()
        {
            // Reading CG2List may trigger a database load; any child ClassGroup2 counts as a
            // reference.
            return this.CG2List.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            // Top of the hierarchy: there is no parent table to offer, so callers get null.
            return null;
        }
    }

    [DBTable("ClassGroups2", "ID", KeyName = "Nr")]
    public class ClassGroup2 : ClassBase
    {
        private long _ClassGroup1Nr;
        public override int ParentId
        {
            get { return Convert.ToInt32(this.ClassGroup1Nr); }
            set { this.ClassGroup1Nr = Convert.ToInt64(value); }
        }

        public ClassGroup2() : base() { }

        [DBFieldLong()]
        public long ClassGroup1Nr
        {
            get { return _ClassGroup1Nr; }
            set { if (SetField<long>(ref _ClassGroup1Nr, value, "ClassGroup1Nr")) OnPropertyChanged("ParentId"); }
        }

        private ClassesList _Classes;

        public ClassesList Classes
        {
            // Same lazy pattern as ClassGroup1.CG2List: the list is built once with parent 0, then
            // reloaded whenever its ParentId differs from this group's Nr.
            get
            {
                if (this._Classes == null)
                {
                    this._Classes = new ClassesList(this.WTDP, 0);
                }

                if (this._Classes.ParentId != Nr)
                {
                    this._Classes.Load(Convert.ToInt32(Nr));
                }
                return this._Classes;
            }
            set { this._Classes = value; }
        }

        public override string ToString()
        {
            return string.Format("{0}, ClassGroup1Nr={1};", base.ToString(), this.ClassGroup1Nr);
        }

        public static long GetFirst(WTDataProvider wtdp)
        {
            // Returns the Nr of the first row the query yields; Class.DBInsert uses it as the
            // fallback group for new classes.
            return wtdp.GetScalar<long>("SELECT TOP 1 Nr FROM ClassGroups2;");
        }

        public override void FillDataFromSource(DataRow dr)
        {
            this.ClassGroup1Nr = WTDataProvider.GetFieldValue<long>(dr, "ClassGroup1Nr");
            base.FillDataFromSource(dr);
        }

        public override bool IsReferenced()
        {
            return this.Classes.Count > 0;
        }

        public override DataTable GetPossibleParents()
        {
            return WTDP.FillDataTable("SELECT Nr, Name FROM ClassGroups1 ORDER BY Name;");
        }

        public override string FKColumnName
        {
            get { return "ClassGroup1Nr"; }
        }
    }

    public class ClassGroups1List : EntitiesList<ClassGroup1>
    {
        public ClassGroups1List(WTDataProvider wtdp) : base(wtdp)
        {
        }

        protected override string GetQuery()
        {
            return "SELECT Nr, Name FROM " + this.ItemTableName + " ORDER BY Name;";
        }
    }

    public class ClassGroups2List : ForeignEntitiesList<ClassGroup2>
    {
        public ClassGroups2List(WTDataProvider wtdp = null, long classGroup1Nr = 0) : base(wtdp, Convert.ToInt32(classGroup1Nr))
        {
        }

        protected override string GetQuery()
        {
            // ParentId is formatted straight into the WHERE clause, so a list whose ParentId is 0
            // selects only rows with ClassGroup1Nr=0.
            return string.Format("SELECT Nr, Name, ClassGroup1Nr FROM {0} WHERE (ClassGroup1Nr={1}) ORDER BY Name;", this.ItemTableName, this.ParentId);
        }
    }

    public class ClassesList : ForeignEntitiesList<Class>
    {
        public ClassesList(WTDataProvider wtdp, long classGroup2Nr) : base(wtdp, Convert.ToInt32(classGroup2Nr))
        {
        }

        protected override string GetQuery()
        {
            // Selects the Comment and ClassGroup2Nr columns that Class.FillDataFromSource reads,
            // restricted to the group in ParentId.
            return string.Format("SELECT Nr, Name, Comment, ClassGroup2Nr FROM {0} WHERE (ClassGroup2Nr={1}) ORDER BY Name;", this.ItemTableName, this.ParentId);
        }
    }

    public class AllClassesList : EntitiesList<Class>
    {
        public AllClassesList(WTDataProvider wtdp) : base(wtdp)
        {
        }

        protected override string GetQuery()
        {
            // Unlike ClassesList, this lists every class regardless of group.
            return "SELECT Nr, Name, Comment, ClassGroup2Nr FROM Classes ORDER BY Name;";
        }
    }
}
