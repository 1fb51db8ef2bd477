/*
 * Plugin control contract: it receives data via SetData, signals EndDataInit, and reports
 * key/value changes through DataChanged.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
    public interface IPluginControl : IDataSelector<System.Collections.Generic.KeyValuePair<string, object>>
    {
        void SetData(object value); //z.B. Projektnummer
        event EventHandler EndDataInit;
    }
}
