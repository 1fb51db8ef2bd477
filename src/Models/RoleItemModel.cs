/*
 * Holds one user role as a name and a numeric id, both set through SetField; the id defaults to 0.
 */
using System.Windows.Forms;

namespace GalviDex.Models
{
    public class RoleItemModel : BaseModel
    {
        private string _userRole;
        public string UserRole 
        {
            get
            { return _userRole; }
            set
            {
                SetField(ref _userRole, value);
            }
        }

        private int _userRoleId;
        public int UserRoleId
        {
            get { return _userRoleId; }
            set { SetField(ref _userRoleId, value); }
        }
    }
}
