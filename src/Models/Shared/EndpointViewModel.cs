/*
 * Represents one service endpoint, identified by host name, with observable availability and
 * default flags. Identity rests on UriPath alone. Two instances with the same host string compare
 * equal and hash alike, even when their flags differ.
 */
using System;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
    public sealed class EndpointViewModel : BVM
    {
        public EndpointViewModel(Uri endpointUri)
        {
            if (endpointUri == null)
            {
                throw new ArgumentNullException("endpointUri");
            }

            Name = endpointUri.Host;
            UriPath = endpointUri.Host;
        }

        public string Name { get; private set; }

        public string UriPath { get; set; }

        public bool IsValid => !string.IsNullOrWhiteSpace(UriPath);

        private bool isAvailable;
        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }

            set
            {
                if (value != isAvailable)
                {
                    isAvailable = value;
                    OnPropertyChanged(() => IsAvailable);
                    // Asks WPF to re-run CanExecute checks, so commands that depend on
                    // availability update at once.
                    System.Windows.Input.CommandManager.InvalidateRequerySuggested();                    
                }
            }
        }

        private bool isDefaultEndpoint;

        public bool IsDefaultEndpoint
        {
            get
            {
                return isDefaultEndpoint;
            }

            set
            {
                if (value != isDefaultEndpoint)
                {
                    isDefaultEndpoint = value;
                    OnPropertyChanged(() => IsDefaultEndpoint);
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is EndpointViewModel && Equals((EndpointViewModel)obj);
        }

        private bool Equals(EndpointViewModel other)
        {
            // Uses an ordinal, case-sensitive comparison, so Srv and srv are different endpoints;
            // two null paths are equal.
            return string.Equals(UriPath, other.UriPath);
        }

        public override int GetHashCode()
        {
            // A null UriPath hashes to 0, which stays consistent with Equals treating two null
            // paths as equal.
            return UriPath?.GetHashCode() ?? 0;
        }
    }
}
