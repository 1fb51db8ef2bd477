/*
 * Maps the RoleActionAccounts table, which links an action type and a user role to a source
 * account and a target account, with a caption. NewDefaultCaption and CaptionExists keep captions
 * distinct, and TryGetByActionType loads the first rule for an action type. Two list classes share
 * one SELECT that joins both accounts and the action type. The role list narrows it to rules
 * crossing the current site and a licensed site.
 */
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
	[DBTable("", ID_NAME, TableName = TABLE_NAME, KeyName = "Nr")]
	public class RoleActionAccount : WTAutoNrEntity, ITempSettingBound
	{
		const string TABLE_NAME = "RoleActionAccounts";

		private int _ActionTypeNr;
		[DBFieldInt]
		public int ActionTypeNr { get { return _ActionTypeNr; } set { SetField(ref _ActionTypeNr, value, nameof(ActionTypeNr)); } }

		/// <summary>
		/// Typed view of ActionTypeNr without its own storage.
		/// </summary>
		public WTActionTypes ActionType { get { return (WTActionTypes)ActionTypeNr; } set { ActionTypeNr = (int)value; } }

		private int _UserRoleId;
		[DBFieldInt]
		public int UserRoleId { get { return _UserRoleId; } set { SetField(ref _UserRoleId, value, nameof(UserRoleId)); } }

		private int _AccountNrTo;
		[DBFieldInt]
		/// <summary>
		/// AccountNr in Accounts to which the action boocked
		/// </summary>
		public int AccountNrTo { get { return _AccountNrTo; } set { SetField(ref _AccountNrTo, value, nameof(AccountNrTo)); } }

		private int _AccountNrFrom;
		[DBFieldInt]
		/// <summary>
		/// AccountNr in Accounts from which the action boocked
		/// </summary>
		public int AccountNrFrom { get { return _AccountNrFrom; } set { SetField(ref _AccountNrFrom, value, nameof(AccountNrFrom)); } }

		private string _Caption;
		[DBFieldString]
		public string Caption
		{
			get { return _Caption; }
			set {
				SetField(ref _Caption, value, nameof(Caption));
			}
		}

		public RoleActionAccount() : base()
		{ }
		public RoleActionAccount(WTDataProvider wtdp = null) : base(wtdp)
		{ }

		public override string ToString()
		{
			return string.Format("{0}, ActionTypeNr={1}({2}), UserRoleId={3}, AccountNrFrom={4}, AccountNrTo={5}", base.ToString(), ActionTypeNr, ActionType, UserRoleId, AccountNrFrom, AccountNrTo);
		}

		// just implement ITempSettingBound, that it may be used for ActiveObjects
		public string SettingName() { return SETTING; }
		public const string SETTING = "ActiveRoleActionAccountNr";
		/// <summary>
		/// Same numbering scheme as Account.NewDefaultCaption, but reads only the top caption in
		/// descending order, with def passed as GetScalar's second argument. Example: top caption
		/// "New 09" gives "New 10"; a result equal to def gives "New 01"; a non-numeric ending
		/// falls back to the highest Nr plus one.
		/// </summary>
		public string NewDefaultCaption()
		{
			string def = DrabeRel.WTLang.GetMsg(Msg.WT.NewEntry);
			string maxCaption = WTDP.GetScalar<string>(
$@"SELECT TOP 1 Caption FROM {TABLE_NAME} WHERE Caption LIKE '{def}%' ORDER BY Caption DESC", def);

			if(maxCaption == def)
				return def + " 01";

			int i;
			if(int.TryParse(maxCaption.Length >= 2 ? maxCaption.Substring(maxCaption.Length - 2) : "", out i))
				return string.Format("{0} {1:00}", def, i + 1);

			return string.Format("{0} {1}", def, WTDP.GetScalar($"SELECT MAX(Nr) FROM {TABLE_NAME}", 0) + 1);
		}

		public static bool CaptionExists(WTDataProvider wtdp, RoleActionAccount roleActionAccount)
		{
			// True when a row with another Nr already uses this caption.
			return wtdp.ExecuteScalar(
$@"SELECT Nr FROM {TABLE_NAME} WHERE Caption = @caption AND Not (Nr = @nr)", new[] { "@caption", "@nr" }, new object[] { roleActionAccount.Caption, roleActionAccount.Nr }) != null;
		}

		public static bool TryGetByActionType(WTActionTypes actionType, out RoleActionAccount foundRoleActionAccount)
		{
			WTDataBoundMetaDescriptor dbMeta = GetDBMeta<RoleActionAccount>();
			// The action type number is formatted directly into the SQL.
			DataTable dt = GetWTDataProvider().FillDataTable($"SELECT * FROM {dbMeta.TableName} WHERE {nameof(ActionTypeNr)}={(int)actionType}");

			if(dt.IsEmpty())
			{
				foundRoleActionAccount = null;
				return false;
			}

			foundRoleActionAccount = new RoleActionAccount();
			// Only the first matching row is loaded when several rules share the action type.
			foundRoleActionAccount.FillDataFromSource(dt.Rows[0]);
			return true;
		}

		/// <summary>
		/// True while no field has changed since loading.
		/// </summary>
		public bool Loaded { get { return !Changed; } }
	}

	public class RoleActionAccountList : EntitiesList<RoleActionAccount>
	{
		/// <summary>
		/// Appended verbatim after the joined SELECT, so it must hold the full clause text; null
		/// adds nothing.
		/// </summary>
		public string Filter;

		public RoleActionAccountList(WTDataProvider wtdp) : base(wtdp)
		{ }

		public static string GetRoleActionAccountsSelect(string csvFields = "RoleActionAccounts.*")
		{
			// Inner joins drop rules whose accounts or action type are missing; the aliases
			// frm_acc and to_acc are what RoleActionAccountListForRole filters on.
			string
				sql =
$@"SELECT {csvFields}
FROM ((RoleActionAccounts
INNER JOIN Accounts frm_acc ON frm_acc.Nr = RoleActionAccounts.AccountNrFrom)
INNER JOIN Accounts to_acc ON to_acc.Nr = RoleActionAccounts.AccountNrTo)
INNER JOIN ActionTypes ON RoleActionAccounts.ActionTypeNr=ActionTypes.Nr";

			return sql;
		}

		protected override string GetQuery()
		{
			return
				GetRoleActionAccountsSelect()
				+ Filter;
		}
	}

	public class RoleActionAccountListForRole : ForeignEntitiesList<RoleActionAccount>
	{
		public RoleActionAccountListForRole(int userRoleId) : base(null, userRoleId)
		{ }

		/// <summary>
		/// Keeps rules where one account is on the current site and the other on a licensed site,
		/// in either direction, then restricts to the role in ParentId.
		/// </summary>
		string sqlWhere { get { return $" WHERE (frm_acc.{Site.CurrentSiteSQLWhere(false)} AND to_acc.{Site.LicensedSitesSqlWhere(false)} OR frm_acc.{Site.LicensedSitesSqlWhere(false)} AND to_acc.{Site.CurrentSiteSQLWhere(false)})"
				+ $" AND UserRoleId = {ParentId}"; } }

		protected override string GetQuery()
		{
			// Selects the entity's own fields from the joined query and orders by the rule
			// caption.
			return
				RoleActionAccountList.GetRoleActionAccountsSelect(ItemDBMeta.GetFieldsAsString(null))
				+ sqlWhere
				+ " ORDER BY " + ItemDBMeta.TableName + ".Caption"
				;
		}
	}
}
