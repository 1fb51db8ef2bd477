using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Clipboard Utility methods
    /// </summary>
    public class WTClipboard
    {
        /// <summary>
        /// Sets objects shape to clipboard
        /// </summary>
        /// <param name="obj"></param>
        public static void Set(IClipboardable obj)
        {
            // One data object carries three formats so each paste target can pick the richest one
            // it understands.
            DataObject dataObject = new DataObject();             // create data object

            dataObject.SetText(obj.SelfToString());               // sets plain text
            dataObject.SetText(obj.SelfToHtml(), TextDataFormat.Html);  // sets HTML
            // The object is stored under its own type name, which is the type Get must ask for to
            // read it back.
            dataObject.SetData(obj);                              // sets own type

            // Without the copy flag the data lives only while this process runs.
            Clipboard.SetDataObject(dataObject);                  // copies dataobject to clipboard
        }

        /// <summary>
        /// Gets object of given type from clipboard if available
        /// </summary>
        /// <param name="objType"></param>
        /// <returns></returns>
        public static object Get(Type objType)
        {
            // The cast throws if the clipboard holds an IDataObject that is not a DataObject.
            DataObject dataObject =
                (DataObject)Clipboard.GetDataObject();            // object from clipboard

            // Callers get null both when the type is absent and when its data is null, so they
            // cannot tell the two apart.
            if (dataObject.GetDataPresent(objType))
            {
                object obj = dataObject.GetData(objType);         // get objcet of given type

                if (obj != null)                                  // if data present
                    return obj;                                   // return it
            }
            return null;
        }
    }
}
