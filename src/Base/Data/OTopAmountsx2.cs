namespace GalviDex.Base.Data
{
	/// <summary>
	/// Represents a pass of an item, e.g. document, record or whatever else, identified by caption (name),
	/// with 2 amounts of type Object.
	/// It's primary intention is to provide an object, in which you can retrieve such items from database.
	/// But in opposite to the TopAmountsx2 entity, you could insert non-int values there.
	/// </summary>
	public class OTopAmountsx2
	{
		/// <summary>
		/// Members are object, so any value fits without conversion; readers must cast or convert.
		/// </summary>
		public object  Caption { get; set; }

        public object Amount1 { get; set; }

        public object Amount2 { get; set; }
    }
}
