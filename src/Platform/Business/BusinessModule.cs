/*
 * Registers the business layer's Ninject bindings, mapping service interfaces to facade or service
 * classes. Most bindings are singletons; the rest are transient and give a new instance per
 * resolution. Two bindings are contextual: IEntityService resolves to JobMasterFacade only under a
 * request chain that has an ancestor named "frmJobMaster", and IEntityBusinessService resolves
 * only when it is being injected into JobMasterFacade.
 */
using Ninject;
using Ninject.Modules;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.Business.BusinessFacade;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Models;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business
{
    public class BusinessModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IUserService>().To<UserFacade>().InSingletonScope();
            Bind<IRoleService>().To<RoleFacade>().InSingletonScope();
            Bind<IAccountService>().To<AccountFacade>().InSingletonScope();
            Bind<IActionBaseService>().To<ActionBaseFacade>().InSingletonScope();
            Bind<IAddressService>().To<AddressFacade>().InSingletonScope();
            Bind<ILogisticsAccount>().To<LogisticsAccountFacade>().InSingletonScope();
            Bind<IActionAddItemToCartService>().To<ActionAddItemToCartFacade>().InSingletonScope();
            Bind<IBookingService>().To<CommissionSelectFacade>().InSingletonScope();
            Bind<ISiteService>().To<SiteConfigurationFacade>().InSingletonScope();
            Bind<IRCSettingsService>().To<RCSettingsFacade>().InSingletonScope();
            Bind<ILicenseService>().To<LicenseFacade>().InSingletonScope();
            Bind<IExpertService>().To<ExpertFacade>().InSingletonScope();
            Bind<ILogisticsSetupService>().To<LogisticsSetupFacade>().InSingletonScope();
            Bind<IRoleActionAccountService>().To<RoleActionAccountFacade>().InSingletonScope();
            Bind<IActionReturnItemsService>().To<ActionReturnItemsFacade>().InSingletonScope();
            // This binding has no scope, so Ninject creates a new ActionShoppingCartFacade for
            // each resolution, unlike its singleton neighbours.
            Bind<IActionShoppingCartService>().To<ActionShoppingCartFacade>();
            Bind<IMaintenanceService>().To<MaintenanceFacade>().InSingletonScope();
            Bind<IDBAccessService<DataPathsConfigModel>>().To<DataPathsConfigFacade>().InSingletonScope();
            Bind<IJobMasterService>().To<JobMasterFacade>().InSingletonScope();
            Bind<IActionInsertContService>().To<ActionInsertContFacade>().InSingletonScope();
            Bind<IActionPurchaseOrdersService>().To<ActionPurchaseOrdersFacade>().InSingletonScope();
            Bind<IActionInsertService>().To<ActionInsertFacade>().InSingletonScope();
            Bind<IActionInsertWithExternalStockAppService>().To<ActionInsertWithExternalStockAppFacade>().InSingletonScope();
            Bind<IActionInsertToolService>().To<ActionInsertToolFacade>().InSingletonScope();
            // The name given here is the one that the WhenAnyAncestorNamed condition on the next
            // binding matches. The form itself stays transient.
            Bind<frmJobMaster>().ToSelf().Named("frmJobMaster");
            // IEntityService has no other binding in this module. Outside a request chain that has
            // frmJobMaster as an ancestor, this binding does not apply.
            Bind<IEntityService>().To<JobMasterFacade>().WhenAnyAncestorNamed("frmJobMaster").InSingletonScope();
            // The constraint limits this generic EntityService closing over JobMaster and
            // JobMasterDataModel to JobMasterFacade's dependencies.
            Bind<IEntityBusinessService>().To<EntityService<JobMaster, JobMasterDataModel>>().WhenInjectedInto<JobMasterFacade>().InSingletonScope();
            // These self-bindings carry no scope, so each request for one of these concrete
            // classes gets a fresh instance.
            Bind<RoleService>().ToSelf();
            Bind<ActionShoppingCartService>().ToSelf();
            Bind<EntityService>().ToSelf();
            Bind<AddressService>().ToSelf();
            Bind<AccountService>().ToSelf();
            Bind<SiteService>().ToSelf();
            Bind<ActionService>().ToSelf();
            Bind<AddressHandler>().ToSelf();
        }
    }
}
