/*
 * Maps the ActionTypes table to an entity with a caption and a color number. Two static switch
 * tables give, for each WTActionTypes value, the account type a booking draws from and the one it
 * books to. Any value not listed maps to NotDefined in both. The setting name lets the type serve
 * as an active object through ITempSettingBound.
 */
using GalviDex.Base;
using System;

namespace GalviDex.Platform.WTEntities
{
	[DBTable("", ID_NAME, TableName = TABLE_NAME, KeyName = "Nr")]
	public class ActionType : WTNrEntity, ITempSettingBound
	{
		const string TABLE_NAME = "ActionTypes";

		private string _Caption;
		[DBFieldString]
		public string Caption { get { return _Caption; } set { SetField(ref _Caption, value, nameof(Caption)); } }

		private int _Color;
		[DBFieldInt]
		public int Color { get { return _Color; } set { SetField(ref _Color, value, nameof(Color)); } }


		public ActionType() : base()
		{}
		public ActionType(WTDataProvider wtdp = null) : base(wtdp)
		{}

		/// <summary>
		/// True while no field has been changed since loading, read from the inherited Changed
		/// flag.
		/// </summary>
		public bool Loaded { get { return !Changed; } }
		public static int GetColor(int actionTypeNr)
		{
			// The table name comes from the entity's DB metadata, and the action type number is
			// formatted straight into the SQL text.
			return WTDataProvider.WTDP.GetScalar(String.Format("SELECT {0} FROM {1} WHERE {2}={3}", nameof(Color), GetDBMeta(typeof(ActionType)).TableName, "Nr", actionTypeNr), 0);
		}

		/// <summary>
		/// Target account type of a booking; read together with AccountsFrom, Issue moves stock
		/// from InStock to InUse.
		/// </summary>
		public static WTAccountTypes AccountsTo(WTActionTypes actionType)
		{
			switch(actionType)
			{
				case WTActionTypes.Issue: return WTAccountTypes.InUse;
				case WTActionTypes.Return: return WTAccountTypes.InStock;
				case WTActionTypes.Purchase: return WTAccountTypes.Ordered;
				case WTActionTypes.Receive: return WTAccountTypes.InStock;
				case WTActionTypes.IncreaseInventory: return WTAccountTypes.InStock;
				case WTActionTypes.ReduceInventory: return WTAccountTypes.SortedOut;
				case WTActionTypes.Cancel: return WTAccountTypes.Unavailable;
				case WTActionTypes.Extra: return WTAccountTypes.InStock;
				case WTActionTypes.Transfer: return WTAccountTypes.InStock;
				case WTActionTypes.Pass: return WTAccountTypes.InUse;
				case WTActionTypes.Scrap: return WTAccountTypes.SortedOut;
				case WTActionTypes.Service: return WTAccountTypes.Ordered;
				default: return WTAccountTypes.NotDefined;
			}
		}

		/// <summary>
		/// Source account type, paired with AccountsTo: Purchase goes Unavailable to Ordered, then
		/// Receive goes Ordered to InStock. Transfer and Pass have the same source and target type.
		/// </summary>
		public static WTAccountTypes AccountsFrom(WTActionTypes actionType)
		{
			switch(actionType)
			{
				case WTActionTypes.Issue: return WTAccountTypes.InStock;
				case WTActionTypes.Return: return WTAccountTypes.InUse;
				case WTActionTypes.Purchase: return WTAccountTypes.Unavailable;
				case WTActionTypes.Receive: return WTAccountTypes.Ordered;
				case WTActionTypes.IncreaseInventory: return WTAccountTypes.Unavailable;
				case WTActionTypes.ReduceInventory: return WTAccountTypes.InStock;
				case WTActionTypes.Cancel: return WTAccountTypes.Ordered;
				case WTActionTypes.Extra: return WTAccountTypes.Unavailable;
				case WTActionTypes.Transfer: return WTAccountTypes.InStock;
				case WTActionTypes.Pass: return WTAccountTypes.InUse;
				case WTActionTypes.Scrap: return WTAccountTypes.InUse;
				case WTActionTypes.Service: return WTAccountTypes.SortedOut;
				default: return WTAccountTypes.NotDefined;
			}
		}

		// just implement ITempSettingBound, that it may be used for ActiveObjects
		public string SettingName() { return SETTING; }
		/// <summary>
		/// Key returned by SettingName to store the active action type number.
		/// </summary>
		public const string SETTING = "ActiveActionTypeNr";
	}
}
