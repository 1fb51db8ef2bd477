/*
 * Reports design mode by comparing the current process name with four fixed designer host names;
 * any other process counts as runtime.
 */
using System;

namespace GalviDex.Shared.Misc {
    public class Environment {
        public static bool IsDesignMode {
            get {
                // The process is queried again on each property read; the result is not cached.
                string processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                return processName == "devenv" || processName == "RiderWinFormsDesignerLauncher" || processName == "RiderWinFormsDesignerLauncher32" || processName == "JetBrains.ReSharper.Features.WinForms.Designer.External";
            }

        }
    }
}
