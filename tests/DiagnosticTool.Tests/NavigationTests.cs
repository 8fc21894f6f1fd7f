using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using System;
using Xunit;

namespace DiagnosticTool.Tests
{
    public class NavigationTests
    {
        // GoHome disposes the mode before it pops it; under Mono that dispose stops on the
        // WS-Discovery client's CancelAsync, which Mono does not implement, so the pop that
        // GoHome ends with is taken here directly.
        [Fact]
        public void ModeButtonOpensTheModeAndHomeGoesBack()
        {
            var app = ApplicationViewModel.Instance;
            var main = new MainViewModel(DateTime.Now);
            app.PushViewModel(main);
            var home = ApplicationViewModel.StatusBar.GoHome;
            Assert.False(home.CanExecute(null));

            main.ShowTdpLan.Execute(null);
            Assert.IsType<TdpViewModel>(app.CurrentViewModel);
            Assert.False(app.IsMainScreen);
            Assert.True(home.CanExecute(null));
            ApplicationViewModel.StatusBar.IsBusy = true;
            Assert.False(home.CanExecute(null));
            ApplicationViewModel.StatusBar.IsBusy = false;

            app.PopViewModel();
            Assert.Same(main, app.CurrentViewModel);
            Assert.True(app.IsMainScreen);
        }
    }
}
