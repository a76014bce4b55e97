using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Calvonia.RBAC;
using Mconsole.Commom.Models;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Common;
using Mconsole.RegionAdapters;
using Mconsole.Themes.Interface;
using Mconsole.Themes.Service;
using Mconsole.Themes.ViewModels;
using Mconsole.Themes.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Mconsole
{
    public partial class App : Mconsole.Modules.App
    {
        public override ObservableCollection<MenuInfo> MenuList => DataControl.MenuList;

        private ResourceDictionary _language;

        protected override Window CreateShell()
        {
            // Settings, language, theme and the database load before the shell is built.
            SystemManage.InitiSystem();
            LanguageLoad();
            // The language dialog switches the language: its texts replace the others at once.
            CurrentLanguage.CurLanguageChanged += () => { LanguageLoad(); SystemManage.LanguageSave(); };
            return Container.Resolve<MainWindow>();
        }

        /// <summary>
        /// Merges the texts of the current language (Language/cn-zh.xaml or en-us.xaml) in place of
        /// the ones merged before.
        /// </summary>
        private void LanguageLoad()
        {
            ResourceDictionary language = new ResourceDictionary { Source = new Uri($"/Mconsole;component/Language/{CurrentLanguage.ResoureceKey}.xaml", UriKind.Relative) };
            Resources.MergedDictionaries.Remove(_language);
            Resources.MergedDictionaries.Add(language);
            _language = language;
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<ITheme, ThemeService>();
            containerRegistry.RegisterDialog<ThemeAddView, ThemeAddViewModel>(nameof(ThemeAddView));
            // The customer ID checks go to the verification server, here its refusing stand-in.
            containerRegistry.RegisterSingleton<Mconsole.Commom.Interface.ICustomerVerify, VerificationStandIn.CustomerVerifyStandIn>();
            // The batch dialog's web upgrade goes to the firmware resource server, here its refusing stand-in.
            containerRegistry.Register<Mconsole.Commom.Interface.IFirmwareUpdate, VerificationStandIn.FirmwareServerStandIn>();
            Mconsole.Services.LanguageResources.Lookup = key => Current.TryFindResource(key) as string;
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<RBACModule>();
            moduleCatalog.AddModule<ToolModule.ToolModule>();
            moduleCatalog.AddModule<Mconsole.Modules.MainModule>();
        }

        protected override void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            base.ConfigureRegionAdapterMappings(regionAdapterMappings);
            regionAdapterMappings.RegisterMapping(typeof(DockPanel), Container.Resolve<DockPanelRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(StackPanel), Container.Resolve<StackPanelRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(Ribbon), Container.Resolve<RibbonRegionAdapter>());
        }
    }
}
