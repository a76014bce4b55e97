/*
 * Hosts the designer's three tabbed pages: a string command from the tab bar picks a child view
 * model, creates it on first use with the shared region manager, refreshes its data and sets
 * PageIndex to that tab's position. Every navigation into the view runs the data-import tab, so
 * import data is reloaded on each arrival.
 */
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FIR;
using Mconsole.Modules.ViewModels;
using Mconsole.RBAC;
using Prism.Commands;
using Prism.Regions;
using System;

namespace Mconsole.Modules.ViewModels
{
    public class DesignerViewModel : DesignePageBase
    {
        public bool DesignerShow { get; set; } = true;
        public int PageIndex { get; set; } = 0;
        public DelegateCommand<string> PageTabCommand { get; } = null;
        public DesignerViewModel()
        {
            PageTabCommand = new DelegateCommand<string>(PageTap_Click);
        }
        /// <summary>
        /// Keys are trimmed before comparison but not null-checked; an unknown key leaves PageIndex
        /// and every child view model untouched.
        /// </summary>
        public void PageTap_Click(string obj)
        {
            if (obj.Trim() == "Date")
            {
                if (ImportVM == null)
                {
                    ImportVM = new FirDesignerImportViewModel(RegionManager);
                }
                ImportVM.UpdateData();
                this.PageIndex = 0;
            }
            else if (obj.Trim() == "XOVER")
            {
                if (FIR_EQ_VM == null)
                {
                    FIR_EQ_VM = new FIR_EQViewModel(RegionManager);
                }
                // The XOVER page loads its cache before refreshing, and does so each time the tab
                // is chosen.
                FIR_EQ_VM.LoadCache();
                FIR_EQ_VM.UpdateData();
                this.PageIndex = 1;
            }
            else if (obj.Trim() == "MagPhaCheck")
            {
                if (MagCheckVM == null)
                {
                    MagCheckVM = new MagCheckViewModel(RegionManager);
                }
                MagCheckVM.UpdateData();
                this.PageIndex = 2;

            }
        }

        public FirDesignerImportViewModel ImportVM { get; set; } = null;
        public FIR_EQViewModel FIR_EQ_VM { get; set; } = null;
        public MagCheckViewModel MagCheckVM { get; set; } = null;
        public MagCheckViewModel PhaseCheckVM { get; set; } = null;
        public FIRProduceViewModel FIRProduce { get; set; } = null;
        void ChartInit()
        {

        }
        /// <summary>
        /// Because IsNavigationTarget returns true the instance is reused, and this resets it to
        /// tab 0 on each arrival.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.PageTap_Click("Date");
        }
        void CreateEQDData()
        {

        }
    }
}
