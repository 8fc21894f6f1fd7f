using System;
using System.Windows;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.StatusBar
{
    public static class StatusBarUtils
    {
        public static void Error(string message)
        {
            DoOnStatusBar(x => x.AddMessage(new ErrorStatusMessage(message)));
        }

        /// <summary>
        /// Falls back to defaultText when message is null, empty or whitespace.
        /// </summary>
        public static void Error(string message, string defaultText)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                DoOnStatusBar(x => x.AddMessage(new ErrorStatusMessage(defaultText)));
            }
            else
            {
                DoOnStatusBar(x => x.AddMessage(new ErrorStatusMessage(message)));
            }            
        }

        // Ex: local display message key or a general message
        public static void Info(string localizationKey)
        {
            DoOnStatusBar(x => x.AddMessage(new InfoStatusMessage(localizationKey)));
        }

        /// <summary>
        /// Runs the action against the status bar; every public method goes through here. Callers
        /// run on background tasks, so the action goes through the application's dispatcher.
        /// </summary>
        private static void DoOnStatusBar(Action<DiangnosticToolStatusBar> action)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => action(ApplicationViewModel.StatusBar)));
        }
    }
}
