/*
 * Describes one quantity-based pricing rule: a position, an on switch, an inclusive quantity
 * range, a mode and a unit price. Rules are stored as text, one per line with six pipe-separated
 * fields. DeserializeFromCSV builds rules from such text through the line constructor, and
 * SerializeToCSV writes them back through ToString, using the invariant culture for the price.
 * IsMatch tells whether an enabled rule covers a given quantity.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Globalization;
using System.Text;

namespace Brimera.Objects
{

    [DataContract]
    public class PricingPerQtyRule : BaseObject
    {
        /// <summary>
        /// Chains with a null line, so every field keeps its default value.
        /// </summary>
        public PricingPerQtyRule() : this(null) { }
        public PricingPerQtyRule(string line)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                // Fields are split on '|'; a line with fewer than six fields leaves the rule at
                // its defaults, and any field past the sixth is ignored. For example,
                // "0|True|1|9|0|2.50" gives Pos 0, MinQty 1, MaxQty 9, Mode 0 and UnitPrice 2.50.
                var temp = line.Split(new char[] { '|' });
                if ( temp.Length >= 6 )
                {
                    this.Pos = temp[0].ToInt(0);
                    this.IsOn = temp[1].ToBool();
                    this.MinQty = temp[2].ToInt(0);
                    this.MaxQty = temp[3].ToInt(0);
                    this.Mode = temp[4].ToInt(0);
                    this.UnitPrice = temp[5].ToDecimal(CultureInfo.InvariantCulture, 0m);
                }
            }
        }
        public override string ToString()
        {
            // Writes the six fields in the order the constructor reads them; the price uses the
            // invariant culture, so it is written with a decimal point whatever the machine
            // culture, and Name is left out.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}", this.Pos, this.IsOn, this.MinQty, this.MaxQty, this.Mode, this.UnitPrice.ToString(CultureInfo.InvariantCulture));
        }
        public static PricingPerQtyRule[] DeserializeFromCSV(string csvData)
        {
            var rules = new List<PricingPerQtyRule>();
            if (!string.IsNullOrWhiteSpace(csvData))
            {
                string line = null;
                using (var stringReader = new StringReader(csvData))
                {
                    while ((line = stringReader.ReadLine()) != null)
                    {
                        // Blank lines are skipped, and every other line becomes a rule, including
                        // malformed lines, which come out as default rules.
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            var rule = new PricingPerQtyRule(line);
                            rules.Add(rule);
                        }
                    }
                }
            }
            // With fewer than five rules, five disabled rules with Pos 0 to 4 are appended after
            // the parsed ones, so empty or null input yields exactly five default rules.
            if (rules.Count < 5)
            {
                for (int i = 0; i < 5; i++)
                {
                    rules.Add
                    (
                        new PricingPerQtyRule() { IsOn = false, MaxQty = 0, MinQty = 0, Mode = 0, Pos = i, UnitPrice = 0 }
                    );
                }
            }
            return rules.ToArray();
        }
        public static string SerializeToCSV(PricingPerQtyRule[] rules)
        {
            var sb = new StringBuilder();
            foreach (var rule in rules)
            {
                // AppendLine ends each rule with the platform newline, which StringReader.ReadLine
                // in DeserializeFromCSV splits on.
                sb.AppendLine(rule.ToString());
            }
            return sb.ToString();
        }

        // -------------------------------------------------------------------------

        string _Name;
        /// <summary>
        /// Name is a DataMember but is not part of the pipe-separated line, so a CSV round trip
        /// leaves it null.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged(nameof(Name));
                }
            }
        }

        bool _IsOn;
        [DataMember]
        public bool IsOn
        {
            get { return _IsOn; }
            set
            {
                if (_IsOn != value)
                {
                    _IsOn = value;
                    NotifyPropertyChanged(nameof(IsOn));
                }
            }
        }

        int _Pos;
        [DataMember]
        public int Pos
        {
            get { return _Pos; }
            set
            {
                if (_Pos != value)
                {
                    _Pos = value;
                    NotifyPropertyChanged(nameof(Pos));
                }
            }
        }
        public string PosAsString
        {
            // One-based label for display: Pos 0 shows as "1".
            get { return (this.Pos + 1).ToString(); }
        }


        int _MinQty;
        [DataMember]
        public int MinQty
        {
            get { return _MinQty; }
            set
            {
                if (_MinQty != value)
                {
                    _MinQty = value;
                    NotifyPropertyChanged(nameof(MinQty));
                }
            }
        }

        int _MaxQty;
        [DataMember]
        public int MaxQty
        {
            get { return _MaxQty; }
            set
            {
                if (_MaxQty != value)
                {
                    _MaxQty = value;
                    NotifyPropertyChanged(nameof(MaxQty));
                }
            }
        }

        int _Mode;
        [DataMember]
        public int Mode
        {
            get { return _Mode; }
            set
            {
                if (_Mode != value)
                {
                    _Mode = value;
                    NotifyPropertyChanged(nameof(Mode));
                }
            }
        }

        decimal _UnitPrice;
        [DataMember]
        public decimal UnitPrice
        {
            get { return _UnitPrice; }
            set
            {
                if (_UnitPrice != value)
                {
                    _UnitPrice = value;
                    NotifyPropertyChanged(nameof(UnitPrice));
                }
            }
        }

        // -------------------------------------------------------------------------

        bool IsQtyMatch(double qty)
        {
            // Both bounds are inclusive: with MinQty 5 and MaxQty 10, quantities 5 and 10 match
            // while 4.5 and 10.5 do not, and the default range of 0 to 0 matches only 0.
            if (qty < this.MinQty) return false;
            if (qty > this.MaxQty) return false;
            return true;
        }
        public bool IsMatch(double qty)
        {
            // A disabled rule never matches, whatever its range.
            if (!this.IsOn) return false;
            if (!IsQtyMatch(qty)) return false;
            return true;
        }

        // -------------------------------------------------------------------------
    }
}
