using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UserAccess;
using GalviDex.Protection;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class AccessControlTests
    {
        /// <summary>
        /// Gives the tests WTForm's protected variant that shows or hides the controls.
        /// </summary>
        class AccessForm : WTForm
        {
            public static void SetupVisibility(IAccessProvider provider, params Control[] controls) =>
                SetupAccessForControls(provider, ControlVisibilityAction, controls);
        }

        [Fact]
        public void ControlsAreLockedOrHiddenByCombinedConditionsAndFollowTheirChanges()
        {
            var itemSelected = new ExplicitAccessProvider(false);
            var editable = new ExplicitAccessProvider(true);
            var temp = TempSettings.GetInstance();
            // TempSettings is one shared instance. Starting from false keeps noLogin from granting
            // access, and the finally below puts the value back for the later tests of the
            // collection.
            temp.UserAddNoLogin = false;
            var noLogin = new BoolPropertyValue(temp, nameof(TempSettings.UserAddNoLogin));

            using (var form = new Form())
            {
                var save = new Button();
                var name = new TextBox();
                var hint = new Label();
                form.Controls.AddRange(new Control[] { save, name, hint });
                // A control's Visible reads false while its form is not shown, so the check on
                // hint needs the form shown.
                form.Show();

                // Save and name are allowed only when an item is selected and either editable or
                // the setting is on. At first nothing is selected, so save is disabled and the
                // text box is read-only.
                WTForm.SetupAccessForControls(new AccessProviderContainer(itemSelected, new OneOf(editable, noLogin)), save, name);
                // The hint shows exactly while no item is selected.
                AccessForm.SetupVisibility(new InvertAccess(itemSelected), hint);
                Assert.False(save.Enabled);
                Assert.True(name.ReadOnly);
                Assert.True(hint.Visible);

                itemSelected.SetAllowed(true);
                Assert.True(save.Enabled);
                Assert.False(name.ReadOnly);
                Assert.False(hint.Visible);

                editable.SetAllowed(false);
                Assert.False(save.Enabled);

                // One of the alternatives is enough: a setting's bool property.
                try
                {
                    temp.UserAddNoLogin = true;
                    Assert.True(save.Enabled);
                }
                finally
                {
                    temp.UserAddNoLogin = false;
                }
                Assert.False(save.Enabled);
            }
        }

        [Fact]
        public void LicenceProvidersAnswerNotLicensedAndCheckAgainOnALicenceChange()
        {
            // As the search forms combine them: (tool library or NC archive) and revision control.
            var toolLibrary = new TLLicense();
            var rcEnabled = new AccessProviderContainer(new OneOf(toolLibrary, new NCLicense()), new RCToolLicense());
            var logistics = new ModuleLicenseAccessProvider(WTLicense.Product.WTLogistics);
            var button = new Button();
            WTForm.SetupAccessForControls(rcEnabled, button);
            Assert.False(toolLibrary.IsAllowed);
            Assert.False(logistics.IsAllowed);
            Assert.False(button.Enabled);

            // The dongle reports a change of the tool library's licence mode; the providers ask the
            // licence again, which still says no.
            var licenceChange = (WTLicense.LicenseChangeHandler)typeof(WTLicense)
                .GetField(nameof(WTLicense.OnLicenseChange), BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            licenceChange(WTLicense.Product.ToolLibrary, (WTLicense.Mode)1);
            Assert.False(toolLibrary.IsAllowed);
            Assert.False(logistics.IsAllowed);
            Assert.False(button.Enabled);
        }
    }
}
