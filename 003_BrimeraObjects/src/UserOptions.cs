/*
 * Carries per-user option flags and limits as a data contract that round-trips through Json.NET.
 * Deserialize turns a null or empty string into a default instance, and every setter notifies only
 * when the value changes.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Options supplémentaires demandées par l'utilisateur sous forme de paramètres texte.
    /// </summary>
    [DataContract]
    public class UserOptions : BaseObject
    {
        private bool _StartOnPointOfSales;
        /// <summary>
        /// Nullable, so an option that was never set stays null and is written to JSON as null
        /// rather than zero.
        /// </summary>
        private int? _Kb;
        private int? _MaxPendingSalesOrderCount;
        private bool _CanSale;

        #region Static methods

        public static UserOptions Deserialize(string optionsInJson)
        {
            if (!string.IsNullOrEmpty(optionsInJson)) return JsonConvert.DeserializeObject<UserOptions>(optionsInJson);
            else return new UserOptions();
        }

        public static string Serialize(UserOptions userOption)
        {
            return JsonConvert.SerializeObject(userOption);
        }

        #endregion

        public UserOptions()
        {
            // CanSale is the only option that starts true. A default instance, and JSON lacking
            // that member, leave it true, while the other flags start false and the nullable
            // limits start null.
            _CanSale = true;
        }
        /// <summary>
        /// Au démarrage automatique lancer l'application panel de vente.
        /// </summary>
        
        [DataMember]
        public bool StartOnPointOfSales
        {
            get { return _StartOnPointOfSales; }
            set { if (_StartOnPointOfSales != value) { _StartOnPointOfSales = value; NotifyPropertyChanged(nameof(StartOnPointOfSales)); } }
        }

        [DataMember]
        public int? Kb
        {
            get { return _Kb; }
            set { if (_Kb != value) { _Kb = value; NotifyPropertyChanged(nameof(Kb)); } }
        }

        [DataMember]
        public int? MaxPendingSalesOrderCount
        {
            get { return _MaxPendingSalesOrderCount; }
            set { if (_MaxPendingSalesOrderCount != value) { _MaxPendingSalesOrderCount = value; NotifyPropertyChanged(nameof(MaxPendingSalesOrderCount)); } }
        }

        [DataMember]
        public bool CanSale
        {
            get { return _CanSale; }
            set { if (_CanSale != value) { _CanSale = value; NotifyPropertyChanged(nameof(CanSale)); } }
        }
    }
}
