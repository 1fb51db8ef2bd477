using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>Allows maintaining a certain set of possible job types for some part of the control logic.</summary>
	[DBTable("TypeOfJobMaster", "ID")]
	public class TypeOfJobMaster : WTReadOnlyEntity
	{
		#region Id
		private int _Id;

		[DBFieldInt]
		public int ID
		{
			get => _Id;
			// Assigns the field directly, bypassing SetField, so no change notification is raised.
			set => _Id = value;
		}
		#endregion Id
		#region hyphenated caption
		private string _Caption;

		[DBFieldString]
		public string Caption {
			get => _Caption; 
			set => SetField(ref _Caption, value);
		}
		#endregion hyphenated caption

		public TypeOfJobMaster() : base() { }
		public TypeOfJobMaster(int id): base(null, 0)
		{
			this.ID = id;
		}

		public override string ToString() => $"{GetType().Name}({ID})='{Caption}'";
	}
}
