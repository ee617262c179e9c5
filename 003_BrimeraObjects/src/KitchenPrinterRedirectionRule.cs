/*
 * Holds one print location's redirection setting: a flag, the list of locations to send to
 * instead, and a comma-separated text built from them for display. Setters call the base class's
 * NotifyPropertyChanged and return early when the new value equals the old one, so assigning the
 * same value raises nothing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Brimera.Objects
{
    public class KitchenPrinterRedirectionRule : BaseObject
    {
        public KitchenPrinterRedirectionRule()
        {

        }

        private bool _UseRedirection;
        [DataMember]
        public bool UseRedirection
        {
            get { return _UseRedirection; }
            set
            {
                if (_UseRedirection == value)
                    return;
                _UseRedirection = value;
                NotifyPropertyChanged("UseRedirection");
            }
        }

        private List<EPrintLocation> _Redirections;
        [DataMember]
        public List<EPrintLocation> Redirections
        {
            // Created on first read, so callers never get null; adding to or removing from the
            // returned list raises no notification, only replacing the whole list does.
            get { if (this._Redirections == null) this._Redirections = new List<EPrintLocation>(); return _Redirections; }
            set
            {
                if (_Redirections == value)
                    return;
                _Redirections = value;
                NotifyPropertyChanged("Redirections");
                NotifyPropertyChanged("DisplayedRedirections");
            }
        }

        public string DisplayedRedirections
        {
            get
            {
                var displayedRedirections = new StringBuilder();
                if (UseRedirection)
                {
                    foreach (var redirection in Redirections)
                    {
                        displayedRedirections.AppendFormat("{0}, ", redirection.GetDisplayName());
                    }
                    // Each name is followed by ", ", so the last two characters are dropped: for
                    // two locations "A, B, " becomes "A, B". With redirection off or an empty list
                    // the text stays empty and nothing is removed.
                    if (displayedRedirections.Length > 2)
                        displayedRedirections.Remove(displayedRedirections.Length - 2, 2);
                }
                return displayedRedirections.ToString();
            }
        }
    }
}
