using System.Data.Common;
using System.Linq;

namespace GalviDex.Base
{
	/// <inheritdoc />
	/// <summary>
	/// Base class for business objects that are represented in the database
	/// by a table that has a compound primary key.
	/// This class implements all CRUD, being object-data storage and retrieval,
	/// and destruction operations (such as fetching and deleting the object).
	/// </summary>
	[DBMetaDescriptor(typeof(WTDataBoundWithCompoundKeyMetaDescriptor))]
	public class WTDataBoundWithCompoundKey : WTDataBound
	{
		/// <inheritdoc />
		protected WTDataBoundWithCompoundKey(WTDataProvider wtdp = null) : base(wtdp)
		{
		}

		/// <summary>
		/// Null when DBMeta is not a compound-key descriptor, in which case every KeyNames loop
		/// below throws NullReferenceException. The DBMetaDescriptor attribute on this class
		/// supplies the matching type.
		/// </summary>
		private WTDataBoundWithCompoundKeyMetaDescriptor dbMeta => DBMeta as WTDataBoundWithCompoundKeyMetaDescriptor;

		/// <summary>
		/// A compound key has no single key value.
		/// </summary>
		/// <returns>Always null.</returns>
		public override object GetKeyValue()
		{
			// Callers that convert the key with Convert.ToInt64, as WTDataBoundList.DBAdd does,
			// get 0 for this null.
			return null;
		}

		/// <summary>
		/// Assigns the values of all key fields to the parameters of the select command.
		/// </summary>
		/// <param name="selectCommand">The select command whose key parameters are set.</param>
		protected override void AssignValuesToSelectParameters(DbCommand selectCommand)
		{
			// Every part of the key is bound, so the select matches a row only when all key fields
			// agree.
			foreach (string keyName in dbMeta.KeyNames)
			{
				AssignValueToCommandParameter(selectCommand, keyName, null);
			}
		}

		protected override void AssignValuesToDeleteParameters()
		{
			foreach (string keyName in dbMeta.KeyNames)
			{
				AssignValueToCommandParameter(DeleteCommand, keyName, null);
			}
		}

		protected override void AssignValuesToInsertParameters() { AssignValuesToCommandParameters(InsertCommand); }
		protected override void AssignValuesToUpdateParameters() { AssignValuesToCommandParameters(UpdateCommand); }

		/// <summary>
		/// Parameter names and values come from the same KeyNames sequence, so the nth name always
		/// pairs with the nth value.
		/// </summary>
		protected override bool CheckIfExists() { return WTDP.ScalarExists(
			"SELECT 1 FROM " + dbMeta.TableName + " WHERE " + dbMeta.KeysWhereClause, 
			dbMeta.KeyNames.Select(WTDataBoundMetaDescriptor.FieldNameToParamName).ToArray(), 
			dbMeta.KeyNames.Select(GetFieldOrPropertyValueByName).ToArray()); }
	}
}
