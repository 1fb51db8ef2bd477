/*
 * Holds a new role name. The setter lowercases it and turns each space into an underscore, so
 * "Shop Admin" becomes "shop_admin"; assigning null throws.
 */
using System;

namespace GalviDex.Models
{
    [Serializable]
	public class RolesAddModel: BaseModel
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set
			{
				SetField(ref _name, value.Replace(" ", "_").ToLower());
			}
		}
	}
}
