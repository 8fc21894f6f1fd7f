/*
 * Backs the start screen. It holds the localized title and description, shows the entry assembly
 * version and a build date, and offers one command per tool. Each command pushes a newly created
 * view model for its tool onto ApplicationViewModel every time it runs.
 */
using System;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Models.ForEcc;
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
	internal class MainViewModel : BVM
	{
        private readonly DateTime timeStamp;

		public ICommand ShowDashboard { get; private set; }

		public ICommand ShowEcc { get; private set; }

		public ICommand ShowTdpLan { get; private set; }

		public ICommand ShowEcs { get; private set; }

		public MainViewModel(DateTime timeStamp)
        {
            this.timeStamp = timeStamp;

            ExplanationText = LocExtension.GetResourceByKey("MainScreenDescription");
            RoleName = LocExtension.GetResourceByKey("DiagnosticTool");

            ShowDashboard = new RelayCommand(DoShowDashboard);
			ShowEcc = new RelayCommand(DoShowEcc);
			ShowTdpLan = new RelayCommand(DoTdpLan);
			ShowEcs = new RelayCommand(DoShowEcs);
		}

        public string ExplanationText { get; private set; }

		public string RoleName { get; set; }

		/// <summary>
		/// Read on each access from the entry assembly, not from this library's own assembly.
		/// </summary>
		public string VersionNumber => System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

	    /// <summary>
	    /// Formats as day plus full month name in the current culture, for example 5 March; the
	    /// year is left out.
	    /// </summary>
	    public string BuildDate => $"{this.timeStamp:d MMMM}";

	    private void DoShowEcs(object obj)
		{
			ApplicationViewModel.Instance.PushViewModel(new EcsViewModel());
		}

		private void DoTdpLan(object obj)
		{
			ApplicationViewModel.Instance.PushViewModel(new TdpViewModel());
		}

		private void DoShowEcc(object obj)
		{
			ApplicationViewModel.Instance.PushViewModel(new EccViewModel());
		}

		private void DoShowDashboard(object obj)
		{
			ApplicationViewModel.Instance.PushViewModel(new DashboardViewModel());
		}
	}
}
