/*
 * Opens the class search dialog modally and maps the chosen class number to its name through a
 * scalar database query.
 */
using GalviDex.Base;

namespace GalviDex.Platform.Search
{
    internal class ClassNameValueProvider : IWTXResultProvider<string>
    {
        /// <summary>
        /// Fires modal dialog and returns result
        /// </summary>
        public WTXResult<string> GetResult()
        {
            // The result stays a user-cancel with an empty string unless DataChanged fires before
            // ShowDialog returns.
            var res = new WTXResult<string>(WTResult.UserCancel,"");

            var dxSearch = ClassSearch.GetInstance();

            dxSearch.DataChanged += (object o, SearchValueEventArgs<object> args) =>
            {
                res =
                new WTXResult<string>(
                    WTDataProvider.GetDefaultInstance().GetScalar<string>($"SELECT [Name] FROM Classes WHERE Nr={args.Value}"));
            };

           dxSearch.ShowDialog();
           
            return res;
        }
    }
}
