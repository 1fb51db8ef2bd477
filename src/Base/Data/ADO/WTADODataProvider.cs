/*
 * Extends the OLE DB data provider with an ADO connection wrapper and keeps the two in step.
 * Setting Datasource, UserId or Password on the provider also sets it on ADOConnWrapper, and
 * SysDBPath is passed on as the system database only when the wrapper is the Jet one. All
 * constructors funnel into the four-argument one.
 */
using System;
namespace GalviDex.Base.Data.ADO {    
    
    /// <summary>
    /// ADO extension (http://msdn.microsoft.com/en-us/library/windows/desktop/ms678283%28v=vs.85%29.aspx)
    /// of WTDataProvider
    /// </summary>
    public sealed class WTADODataProvider : WTOleDbDataProvider
    {
        public override string Datasource
        {
            get
            {
                return base.Datasource;
            }
            set
            {
                ADOConnWrapper.Datasource = value;
                base.Datasource = value;
            }
        }

        public override string SysDBPath
        {
            get
            {
                return base.SysDBPath;
            }
            set
            {
                if (ADOConnWrapper is MSJetADOConnectionWrapper)
                    ((MSJetADOConnectionWrapper)ADOConnWrapper).SystemDB = value;
                
                base.SysDBPath = value;
            }
        }

        public override string UserId
        {
            get { return base.UserId; }
            set { ADOConnWrapper.UserId = value; base.UserId = value; }
        }

        public override string Password
        {
            get { return base.Password; }
            set { ADOConnWrapper.Password = value; base.Password = value; }
        }

        public WTADODataProvider(String serverPath, String sysDBPath)
            : this(serverPath, sysDBPath, "", "")
        {
        }

        public WTADODataProvider(String serverPath, String sysDBPath, String wtUser)
            : this(serverPath, sysDBPath, wtUser, "")
        {
        }

        /// <summary>
        /// Starts as a Jet wrapper with an empty data source and system database. As a property
        /// initializer it runs before the base constructor, so the overriding setters can forward
        /// to it even during construction.
        /// </summary>
        public WTADOConnectionWrapper ADOConnWrapper { get; set; } = new MSJetADOConnectionWrapper("", "");
        
        public WTADODataProvider(String serverPath, String sysDBPath, String wtUser, String password)
            : base(serverPath, sysDBPath, wtUser, password)
        {
        }

        /// <summary>
        /// Copies server path, system database path, user and password from another provider.
        /// </summary>
        public WTADODataProvider(WTOleDbDataProvider wtdp)
            : this(wtdp.ServerPath, wtdp.SysDBPath, wtdp.WTUser, wtdp.Password)
        {
        }
    }
}
