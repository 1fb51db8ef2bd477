using System;
using System.Data.Common;

namespace GalviDex.Base
{
	/// <summary>
	/// Base class for business objects (WTDataBound) that are represented in the database
	/// by a table with a primary key stored in the "ID" numerica field.
	///
	/// Key/"ID" numbers are unique only within the class and not for all objects.
	/// During object creation the value of component ID is set to zero. In the method DBInsert
	/// that queries for the last used key from component ID of a correcponding table and then 
	/// increments it, assigning to the class under creation.
	///
	/// This class implements all CRUD, being object-data storage and retrieval,
	/// and destruction operations (such as fetching and deleting the object).
	/// </summary>
	public class WTDataBoundWithNumNoAutoKey : WTDataBoundWithNoAutoKey
	{
		/// <inheritdoc />
		protected WTDataBoundWithNumNoAutoKey() : base() {	}

		/// <inheritdoc />
		protected WTDataBoundWithNumNoAutoKey(WTDataProvider wtdp) : base(wtdp)
		{
		}

		#region CRUD, being object-data storage and retrieval

		/// <summary>
		/// Saves the object in the database.
		/// </summary>
		/// <returns>The number of rows affected.</returns>
		public override int DBInsert()
		{
    		// The last-key read and the insert run under one lock and one transaction, so the
    		// number read is still the last one when the new row is written.
    		using (WTDP.GetLock())
		    {
			    var conn = WTDP.GetConnection();
			    var trans = conn.BeginTransaction();
				try
				{
					// Assign data fields automated by the class, such as current user and timestamp.
					UpdateCreationData();
					UpdateModificationData();

					// Get the next free key and assign it to the object:
					SetKeyValues(GetLastKey(false, conn, trans) + 1);

					// Update the object's fields:
					AssignValuesToInsertParameters();

					// Execute the insert query:
					return SetUnchangedOnSuccess(WTDP.ExecuteNonQuery(InsertCommand, conn, trans, true), EntityState.Added);
				}
				catch (Exception)
				{
					// Rollback throws InvalidOperationException when the transaction has already
					// completed. That is swallowed so the original exception is the one rethrown.
					try { trans.Rollback(); } catch (System.InvalidOperationException) { }
					throw;
				}
				finally
				{
					// Runs on success and on failure alike, so the connection is always handed
					// back.
					WTDP.ReleaseConnection(conn);
				}
		    }

		}

		#endregion
	}
}
