using System;
using System.Security.Permissions;
using System.Reflection;
using System.Runtime.InteropServices;
using NLog;

namespace GalviDex.Base
{
    /// <summary>
    /// Utility class to perform windows logon procedure
    /// See https://www.pinvoke.net/default.aspx/advapi32.logonuser
    /// </summary>
    public static class WinLogon
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        ///https://www.pinvoke.net/default.aspx/advapi32.logonuser
        /// declaration for the logon function extern,
        /// SetLastError attribute to make the last error available
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(
            string lpszUsername, 
            string lpszDomain, 
            string lpszPassword,
            int dwLogonType, 
            int dwLogonProvider, 
            ref IntPtr phToken);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Try to do Windows logon with domain logon call and then with local machine logon call
        /// </summary>
        /// <param name="userName">Domain or local (depending on local machine being a part of Windows domain) user name</param>
        /// <param name="password">associated password</param>
        /// <param name="lastWin32Error">Last win32 error when this function fails</param>
        /// <returns></returns>
        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        public static bool TryLogonUser(string userName, string password, out int lastWin32Error)
        {
            // The token starts as zero, so finally can tell whether any LogonUser call produced a
            // handle.
            IntPtr tokenHandle = new IntPtr(0);
            tokenHandle = IntPtr.Zero;
            lastWin32Error = 0;
            try
            {
                log.Debug("Username: " + userName);
                int logonType = 2; //LOGON_TYPE.LOGON32_LOGON_INTERACTIVE;
                int logonProvider = 0; //LOGON_PROVIDER.LOGON32_PROVIDER_DEFAULT;
                // "." as the domain makes LogonUser check the local account database.
                var ret = LogonUser(userName, ".", password, logonType, logonProvider, ref tokenHandle);
                if (!ret)
                {
                    // The error is read right after the call, which needs SetLastError = true on
                    // the import. A later interop call could overwrite it.
                    lastWin32Error = Marshal.GetLastWin32Error();
                    log.Debug($"Local user logon({userName}) failed with error code : {lastWin32Error}");
                    // The second attempt uses the domain of the current process user, not a domain
                    // taken from userName.
                    ret = LogonUser(userName, Environment.UserDomainName, password, logonType, logonProvider, ref tokenHandle);
                    if (!ret)
                    {
                        lastWin32Error = Marshal.GetLastWin32Error();
                        log.Debug($"Domain user logon({userName}@{Environment.UserDomainName}) failed with error code : {lastWin32Error}");
                        // On failure, lastWin32Error holds only the domain attempt's error,
                        // because the local one was overwritten.
                        return false;
                    }
                }
                log.Debug("User logon succeeded");
            }
            finally
            {
                // The token is only used to prove the credentials are valid. It is closed on every
                // path, including exceptions.
                if (!tokenHandle.Equals(IntPtr.Zero))
                {
                    CloseHandle(tokenHandle);
                }
            }
            return true;
        }
        /// <summary>
        /// Try Windows logon (local and then domain) with every combination of logon provider and logon type, logging the outcome of each attempt
        /// </summary>
        /// <param name="userName">Domain or local user name</param>
        /// <param name="password">associated password</param>
        /// <returns></returns>
        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        public static bool TryLogons(string userName, string password)
        {
            // Each provider and type combination is tried. Outcomes go only to the debug log, and
            // the method returns true whenever it completes.
            IntPtr tokenHandle = IntPtr.Zero;
            try
            {
                log.Debug("Username: " + userName);
                foreach (object logonProvider in Enum.GetValues(typeof(LOGON_PROVIDER)))
                {
                    foreach (object logonType in Enum.GetValues(typeof(LOGON_TYPE)))
                    {
                        log.Debug($"Trying type={logonType}/{(int)logonType} for provider={logonProvider}/{(int)logonProvider}");
                        // Every attempt goes local first, then to the current user's domain, as in
                        // TryLogonUser.
                        var ret = LogonUser(userName, ".", password, (int)logonType, (int)logonProvider, ref tokenHandle);
                        if (!ret)
                        {
                            int lastWin32Error = Marshal.GetLastWin32Error();
                            log.Debug($"    ...Local user logon({userName}) failed with error code : {lastWin32Error}");
                            ret = LogonUser(userName, Environment.UserDomainName, password, (int)logonType, (int)logonProvider, ref tokenHandle);
                            if (!ret)
                            {
                                lastWin32Error = Marshal.GetLastWin32Error();
                                log.Debug($"    ...Domain user logon({userName}@{Environment.UserDomainName}) failed with error code : {lastWin32Error}");
                                continue;
                            }
                        }
                        // The handle is closed and reset after each success, so the next LogonUser
                        // call does not leave the previous token open.
                        if (!tokenHandle.Equals(IntPtr.Zero))
                        {
                            CloseHandle(tokenHandle);
                            tokenHandle = IntPtr.Zero;
                        }
                        log.Debug("    ...User logon succeeded");
                    }
                }
            }
            finally
            {
                // Closes a token still held when an exception interrupts the loop.
                if (!tokenHandle.Equals(IntPtr.Zero))
                {
                    CloseHandle(tokenHandle);
                }
            }
            return true;
        }
    }
}
