using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>   Required user input data for connecting to a server with a login procedure.  </summary>
    public class UserLoginData
    {
        /// <summary>   Gets or sets identifier for the user.</summary>
        public virtual string UserId { get; set; }
        /// <summary>   Gets or sets the password.</summary>
        public virtual string Password { get; set; }
        /// <summary>   Gets a value indicating whether this object is a passwordless user.</summary>
        public bool IsPasswordless => string.IsNullOrEmpty(UserId) && string.IsNullOrEmpty(Password);

        /// <summary>   Initializes a new instance of the <see cref="UserLoginData"/> class with empty
        ///             user id and password. </summary>
        public UserLoginData()
        {
            // Starts with empty strings, so IsPasswordless is true for a fresh instance.
            UserId = "";
            Password = "";
        }

        /// <summary>   Initializes a new instance of the <see cref="UserLoginData"/> class.</summary>
        /// <param name="userId">   Identifier for the user.         </param>
        /// <param name="password"> The password.                   </param>
        public UserLoginData(string userId, string password)
        {
            // Values are kept as passed, including null. IsPasswordless treats null like empty.
            UserId = userId;
            Password = password;
        }

        /// <summary>   Wipes the value of UserId and Password by setting their values to an empty string.  </summary>
        public virtual void Clear()
        {
            UserId = "";
            Password = "";
        }
    }

    /// <summary>   Description of all connection data for a database access or BCD file load.  </summary>
    public class ConnectionData : UserLoginData
    {
        /// <summary>   Gets or sets the datasource which represents the database server or physical file
        ///             path.   </summary>
        public virtual string Datasource { get; set; }
        /// <summary>   Gets or sets a value indicating whether to use integrated security.  </summary>
        public virtual bool UseIntegratedSecurity { get; set; }

        /// <summary>   Initializes a new instance of the <see cref="ConnectionData"/> class with
        ///             cleared values. </summary>
        public ConnectionData()
        {
            // Clear is virtual, so the most derived override runs here. By default the data source
            // is empty and integrated security is on.
            Clear();
        }

        /// <summary>   Initializes a new instance of the <see cref="ConnectionData"/> class to store a
        ///             specific server's access details. </summary>
        /// <param name="datasource">               The datasource.                 </param>
        /// <param name="userId">                   Identifier for the user.        </param>
        /// <param name="password">                 The password.                   </param>
        /// <param name="useIntegratedSecurity">    True to use integrated security.</param>
        public ConnectionData(string datasource, string userId, string password, bool useIntegratedSecurity)
            : base(userId, password)
        {
            Datasource = datasource;
            UseIntegratedSecurity = useIntegratedSecurity;
        }

        /// <summary>   Copy constructor. </summary>
        /// <param name="sourceConnectionData"> ConnectionData to copy for creating a new independent object.</param>
        public ConnectionData(ConnectionData sourceConnectionData)
        {
            // Skips Clear, so every value comes from the source. A null source throws
            // NullReferenceException.
            Copy(sourceConnectionData);
        }

        /// <summary>   Resets the user login data (Clear()) and sets UseIntegratedSecurity to True. </summary>
        public override void Clear()
        {
            base.Clear();
            Datasource = "";
            UseIntegratedSecurity = true;
        }

        /// <summary>   Copies the values of the argument into the current instance.</summary>
        /// <param name="sourceConnectionData"> The source connection data.  </param>
        /// <remarks>   Does not copy/duplicate the referenced object since its concept to this DataAccess
        ///             class is always using a constant source. </remarks>
        public virtual void Copy(ConnectionData sourceConnectionData)
        {
            // Copies the four ConnectionData values only. Strings are immutable, so sharing them
            // keeps the copies independent.
            Datasource = sourceConnectionData.Datasource;
            UserId = sourceConnectionData.UserId;
            Password = sourceConnectionData.Password;
            UseIntegratedSecurity = sourceConnectionData.UseIntegratedSecurity;
        }
    }

    public class ConnectionDataUserInput : ConnectionData
    {
        public virtual DataSourceTypes DSType { get; set; }
        public ConnectionDataUserInput()
        {
            // Starts as Unknown. Clear and Copy leave DSType unchanged.
            DSType = DataSourceTypes.Unknown;
        }
    }
}
