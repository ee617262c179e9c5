// Stand-in for the maker's licence library (Brimera.Security.LicenceReader). It ALWAYS refuses: no key
// is valid. It knows no key format and decodes nothing; whatever key it is given (or none), the licence
// reads as expired: RemainingDays below 0, no duration (-1), an end date in the past, no service id
// accepted. EncrytedLicence is never empty, so the app's no-extension-key path is not taken either.
using System;

namespace Brimera.Security
{
    public class LicenceReader
    {
        public LicenceReader(string licenceKey) {
            EncrytedLicence = string.IsNullOrEmpty(licenceKey) ? "(aucune licence)" : licenceKey;
        }

        /// <summary>The key as given; never empty.</summary>
        public string EncrytedLicence { get; }

        public int RemainingDays => -1;

        public int Duration => -1;

        public DateTime EndDate => DateTime.MinValue;

        public string RemainingDaysAsString => "Licence invalide";

        public bool IsValidServiceId(string serviceId) => false;
    }
}
