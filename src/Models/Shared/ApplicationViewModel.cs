using System.Collections.Generic;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
    /// <summary>
    /// A Singleton class to control the ViewModel which are obtained
    /// in time
    /// </summary>
    public class ApplicationViewModel : BVM
    {
        private BVM currentViewModel = null;              
        private readonly Stack<BVM> viewModelsStack = new Stack<BVM>();

        /// <summary>
        /// Initializes the single instance of the <see cref="ApplicationViewModel"/> class.
        /// </summary>
        static ApplicationViewModel()
        {
            // The static constructor creates the single instance and the status bar before either
            // is first used.
            Instance = new ApplicationViewModel();
            StatusBar = new DiangnosticToolStatusBar();
        }

        /// <summary>
        /// Gets the instance of this class
        /// </summary>
        public static ApplicationViewModel Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the StatusBar instance of this diagnostic
        /// </summary>
        public static DiangnosticToolStatusBar StatusBar
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets whether the Current ViewModel is the MainWindowViewModel
        /// </summary>
        public bool IsMainScreen
        {
            get { return CurrentViewModel is MainViewModel; }

        }

        /// <summary>
        /// Gets the ViewModel which is being used
        /// </summary>
        public BVM CurrentViewModel
        {
            get { return currentViewModel; }       
            set
            {
              // Setting the same view model again raises no change events.
              if (value == currentViewModel)  return;
              currentViewModel = value;
              OnPropertyChanged(() => CurrentViewModel);
              // IsMainScreen is derived from CurrentViewModel, so it has to be re-announced on
              // every change.
              OnPropertyChanged(() => IsMainScreen);
             }
        }

        /// <summary>
        /// Push a new ViewModel to the current instance
        /// </summary>
        /// <param name="viewModel"></param>
        public void PushViewModel(BVM viewModel)
        {
            // A null current view model is not pushed, so the stack never holds null.
            if (CurrentViewModel != null)
                viewModelsStack.Push(CurrentViewModel);
            CurrentViewModel = viewModel;
        }

        public void PopViewModel()
        {
            // Pop throws InvalidOperationException when nothing has been pushed, so callers must
            // not pop past the first screen.
            CurrentViewModel = viewModelsStack.Pop();
        }
    }
}
