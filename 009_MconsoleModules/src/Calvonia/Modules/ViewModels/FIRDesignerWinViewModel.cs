/*
 * Hosts a DesignerView in a dialog, navigates its region to the left designer when the left input
 * channel is passed, and lets the designer apply its settings on OK.
 */
using Calvonia.Modules.Views;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Calvonia.Commom.Extensions;
using Prism.Commands;
using DevOperate;
using Calvonia.Commom;

namespace Calvonia.Modules.ViewModels
{
    public class FIRDesignerWinViewModel : WinViewModelBase
    {
        private readonly IRegionManager _regionManager;

        private DesignerView _designer;

        public DesignerView Designer
        {
            get { return _designer; }
            set
            {
                _designer = value;
                RaisePropertyChanged(nameof(Designer));
            }
        }

        public FIRDesignerWinViewModel(IRegionManager regionManager, DesignerView view)
        {
            _regionManager = regionManager;
            Designer = view;
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            if (parameters.ContainsKey("Channel"))
            {
                Enum_Channel_Type channel = parameters.GetValue<Enum_Channel_Type>("Channel");
                // Other channels, or no "Channel" parameter, leave the region as it is.
                if (channel == Enum_Channel_Type.InputCH_L)
                {
                    _regionManager.RequestNavigate("FIRDesignerRegion", "LeftDesigner");
                }
            }
        }

        public override void OKClick(IDialogParameters dp)
        {
            // The designer handles OK first, then the base handler runs.
            Designer.OKClick();
            base.OKClick(dp);
        }
    }
}
