/*
 * Holds twelve redirection rules, one per bar, kitchen and prep printer slot, and converts them to
 * and from JSON through Json.NET. Because the class is marked [DataContract], Json.NET writes only
 * [DataMember] members, and in this class those are the twelve rule properties. Every rule getter
 * creates an empty rule on first read, so a fresh or partly filled object still returns a real
 * rule for every slot. GetRedirectionRuleByPrintLocation turns a print location into the matching
 * property. ToString gives the same JSON as Serialize, so that text can be read back with
 * Deserialize.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class KitchenPrinterRedirectionRules : BaseObject
    {
        /// <summary>
        /// A null or empty string gives a new object whose rules are created empty on first read,
        /// never null. Any other text goes to Json.NET, which throws on malformed JSON, and the
        /// literal JSON null yields null.
        /// </summary>
        public static KitchenPrinterRedirectionRules Deserialize(string dataString)
        {
            if (!string.IsNullOrEmpty(dataString)) return JsonConvert.DeserializeObject<KitchenPrinterRedirectionRules>(dataString);
            else return new KitchenPrinterRedirectionRules();
        }

        /// <summary>
        /// Json.NET reads each rule property to write it, so serializing also creates any rule that
        /// was still null; a null argument produces the JSON text null.
        /// </summary>
        public static string Serialize(KitchenPrinterRedirectionRules data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public KitchenPrinterRedirectionRules()
        {

        }

        /// <summary>
        /// Returns the JSON form, so string concatenation or logging of this object prints the full
        /// rule set.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Compares the location against twelve values in turn and returns the stored rule on a
        /// match, e.g. KitchenPrinter2 gives Kitchen2_RedirectionRule. Any other location gets a
        /// new rule with UseRedirection false and an empty list that belongs to no property, so
        /// changes made to it are not kept.
        /// </summary>
        public KitchenPrinterRedirectionRule GetRedirectionRuleByPrintLocation(EPrintLocation printLocation)
        {
            if (printLocation == EPrintLocation.BarPrinter1) return this.Bar1_RedirectionRule;
            else if (printLocation == EPrintLocation.BarPrinter2) return this.Bar2_RedirectionRule;
            else if (printLocation == EPrintLocation.BarPrinter3) return this.Bar3_RedirectionRule;
            else if (printLocation == EPrintLocation.BarPrinter4) return this.Bar4_RedirectionRule;
            else if (printLocation == EPrintLocation.KitchenPrinter1) return this.Kitchen1_RedirectionRule;
            else if (printLocation == EPrintLocation.KitchenPrinter2) return this.Kitchen2_RedirectionRule;
            else if (printLocation == EPrintLocation.KitchenPrinter3) return this.Kitchen3_RedirectionRule;
            else if (printLocation == EPrintLocation.KitchenPrinter4) return this.Kitchen4_RedirectionRule;
            else if (printLocation == EPrintLocation.PrepaPrinter1) return this.Prepa1_RedirectionRule;
            else if (printLocation == EPrintLocation.PrepaPrinter2) return this.Prepa2_RedirectionRule;
            else if (printLocation == EPrintLocation.PrepaPrinter3) return this.Prepa3_RedirectionRule;
            else if (printLocation == EPrintLocation.PrepaPrinter4) return this.Prepa4_RedirectionRule;
            else return new KitchenPrinterRedirectionRule();
        }

        /// <summary>
        /// Backing field, null until the property is first read or assigned; the same pattern
        /// repeats for all twelve slots.
        /// </summary>
        private KitchenPrinterRedirectionRule _Bar1_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Bar1_RedirectionRule
        {
            // Lazy creation keeps the getter non-null, which lets
            // GetRedirectionRuleByPrintLocation hand back a usable rule for every known slot.
            get { if(this._Bar1_RedirectionRule == null)this._Bar1_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Bar1_RedirectionRule; }
            set
            {
                // Assigning the rule already held returns without notifying; assigning null stores
                // null, but the next read replaces it with a fresh empty rule.
                if (_Bar1_RedirectionRule == value)
                    return;
                _Bar1_RedirectionRule = value;
                NotifyPropertyChanged("Bar1_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for BarPrinter2; same lazy getter and notify-on-change setter as Bar1.
        /// </summary>
        private KitchenPrinterRedirectionRule _Bar2_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Bar2_RedirectionRule
        {
            get { if (this._Bar2_RedirectionRule == null) this._Bar2_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Bar2_RedirectionRule; }
            set
            {
                if (_Bar2_RedirectionRule == value)
                    return;
                _Bar2_RedirectionRule = value;
                NotifyPropertyChanged("Bar2_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for BarPrinter3; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Bar3_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Bar3_RedirectionRule
        {
            get { if (this._Bar3_RedirectionRule == null) this._Bar3_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Bar3_RedirectionRule; }
            set
            {
                if (_Bar3_RedirectionRule == value)
                    return;
                _Bar3_RedirectionRule = value;
                NotifyPropertyChanged("Bar3_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for BarPrinter4; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Bar4_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Bar4_RedirectionRule
        {
            get { if (this._Bar4_RedirectionRule == null) this._Bar4_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Bar4_RedirectionRule; }
            set
            {
                if (_Bar4_RedirectionRule == value)
                    return;
                _Bar4_RedirectionRule = value;
                NotifyPropertyChanged("Bar4_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for KitchenPrinter1; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Kitchen1_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Kitchen1_RedirectionRule
        {
            get { if (this._Kitchen1_RedirectionRule == null) this._Kitchen1_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Kitchen1_RedirectionRule; }
            set
            {
                if (_Kitchen1_RedirectionRule == value)
                    return;
                _Kitchen1_RedirectionRule = value;
                NotifyPropertyChanged("Kitchen1_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for KitchenPrinter2; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Kitchen2_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Kitchen2_RedirectionRule
        {
            get { if (this._Kitchen2_RedirectionRule == null) this._Kitchen2_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Kitchen2_RedirectionRule; }
            set
            {
                if (_Kitchen2_RedirectionRule == value)
                    return;
                _Kitchen2_RedirectionRule = value;
                NotifyPropertyChanged("Kitchen2_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for KitchenPrinter3; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Kitchen3_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Kitchen3_RedirectionRule
        {
            get { if (this._Kitchen3_RedirectionRule == null) this._Kitchen3_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Kitchen3_RedirectionRule; }
            set
            {
                if (_Kitchen3_RedirectionRule == value)
                    return;
                _Kitchen3_RedirectionRule = value;
                NotifyPropertyChanged("Kitchen3_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for KitchenPrinter4; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Kitchen4_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Kitchen4_RedirectionRule
        {
            get { if (this._Kitchen4_RedirectionRule == null) this._Kitchen4_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Kitchen4_RedirectionRule; }
            set
            {
                if (_Kitchen4_RedirectionRule == value)
                    return;
                _Kitchen4_RedirectionRule = value;
                NotifyPropertyChanged("Kitchen4_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for PrepaPrinter1; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Prepa1_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Prepa1_RedirectionRule
        {
            get { if (this._Prepa1_RedirectionRule == null) this._Prepa1_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Prepa1_RedirectionRule; }
            set
            {
                if (_Prepa1_RedirectionRule == value)
                    return;
                _Prepa1_RedirectionRule = value;
                NotifyPropertyChanged("Prepa1_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for PrepaPrinter2; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Prepa2_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Prepa2_RedirectionRule
        {
            get { if (this._Prepa2_RedirectionRule == null) this._Prepa2_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Prepa2_RedirectionRule; }
            set
            {
                if (_Prepa2_RedirectionRule == value)
                    return;
                _Prepa2_RedirectionRule = value;
                NotifyPropertyChanged("Prepa2_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for PrepaPrinter3; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Prepa3_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Prepa3_RedirectionRule
        {
            get { if (this._Prepa3_RedirectionRule == null) this._Prepa3_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Prepa3_RedirectionRule; }
            set
            {
                if (_Prepa3_RedirectionRule == value)
                    return;
                _Prepa3_RedirectionRule = value;
                NotifyPropertyChanged("Prepa3_RedirectionRule");
            }
        }

        /// <summary>
        /// Rule returned for PrepaPrinter4; same lazy getter and setter pattern.
        /// </summary>
        private KitchenPrinterRedirectionRule _Prepa4_RedirectionRule;
        [DataMember]
        public KitchenPrinterRedirectionRule Prepa4_RedirectionRule
        {
            get { if (this._Prepa4_RedirectionRule == null) this._Prepa4_RedirectionRule = new KitchenPrinterRedirectionRule(); return _Prepa4_RedirectionRule; }
            set
            {
                if (_Prepa4_RedirectionRule == value)
                    return;
                _Prepa4_RedirectionRule = value;
                NotifyPropertyChanged("Prepa4_RedirectionRule");
            }
        }
    }
}
