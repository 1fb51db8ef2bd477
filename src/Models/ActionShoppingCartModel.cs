/*
 * Starts IsNew as true and places its reports under its own tree location.
 */
namespace GalviDex.Models
{
    public class ActionShoppingCartModel : ActionInsertContModel
    {
        public bool IsNew { get; set; } = true;

        public override string ReportTreeLocation => @"6-Stock\ComSuggest";
    }
}
