using GalviDex.Base;
using GalviDex.Platform;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void StartOpensTheBackEndThroughTheFrontEndsLinkAndShowsTheMainWindow()
        {
            Assert.EndsWith("WTData.mdb", DrabeRel.WTDP.Datasource);
            Assert.EndsWith("LanriNor.mde", DrabeRel.LanriNorDataProvider.Datasource);
            Assert.Equal(WTLanguage.WTTECH_APPCODE, DrabeRel.WTLang.AppName);
            Assert.IsType<frmMain>(WTForms.MainAppForm);
            Assert.Same(WTForms.MainAppForm, DrabeRel.MainAppForm);
            Assert.Equal("Admin", WTTechApplication.appUser.Name);
            Assert.Equal("Admin", LocalSettings.GetInstance().PreviousUser);
            Assert.NotNull(LanriNorApp.Workstation);
            // The kernel holds the services (BusinessModule) and the shared licence providers (AccessProviderModule)
            Assert.IsType<Platform.Business.BusinessFacade.UserFacade>(DrabeRel.GetInstance<Business.Interfaces.IUserService>());
            Assert.Same(DrabeRel.GetInstance<Base.UserAccess.TLLicense>(), DrabeRel.GetInstance<Base.UserAccess.TLLicense>());
        }
    }
}
