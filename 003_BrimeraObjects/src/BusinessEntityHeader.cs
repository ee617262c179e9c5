/*
 * Describes a business entity's identity, contact and address details as a serializable data
 * contract, and offers two ways to detect edits. HasChanges compares live property values with
 * another instance. ToString flattens the twenty text fields into a '|||'-delimited string, and
 * GetChanges lines up a stored string of that form against this instance's current output,
 * position by position. While TouchApplication.IsDemoMode is on, Name, AddressLine1 and AltId1 to
 * AltId3 read as demo values, and every comparison and every value read for serialization sees
 * those demo values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityHeader : BaseObject
    {
        /// <summary>
        /// Returns true at the first of the twenty text fields that differs, using ordinal string
        /// equality, where null and empty count as different. A null argument also returns true, so
        /// a missing previous version counts as changed. The id, creation date, creation login and
        /// machine name are not compared. In demo mode both sides read the same demo values for
        /// Name, AddressLine1 and AltId1 to AltId3, so edits to those stored fields go unreported.
        /// </summary>
        public bool HasChanges(BusinessEntityHeader item)
        {
            if (item == null)
                return true;

            if (item.AddressAdditionalInfo != this.AddressAdditionalInfo)
                return true;

            if (item.AddressLine1 != this.AddressLine1)
                return true;

            if (item.AddressLine2 != this.AddressLine2)
                return true;

            if (item.AltId1 != this.AltId1)
                return true;

            if (item.AltId2 != this.AltId2)
                return true;

            if (item.AltId3 != this.AltId3)
                return true;

            if (item.City != this.City)
                return true;

            if (item.Code != this.Code)
                return true;

            if (item.Country != this.Country)
                return true;

            if (item.ContactName != this.ContactName)
                return true;

            if (item.Name != this.Name)
                return true;

            if (item.NameAlias1 != this.NameAlias1)
                return true;

            if (item.NameAlias2 != this.NameAlias2)
                return true;

            if (item.PostalCode != this.PostalCode)
                return true;

            if (item.Extra1 != this.Extra1)
                return true;

            if (item.Extra2 != this.Extra2)
                return true;

            if (item.Extra3 != this.Extra3)
                return true;

            if (item.Extra4 != this.Extra4)
                return true;

            if (item.Extra5 != this.Extra5)
                return true;

            if (item.Extra6 != this.Extra6)
                return true;

            return false;
        }

        public BusinessEntityHeader()
        {

        }
        /// <summary>
        /// Identity and creation audit fields; HasChanges, ToString and GetChanges all leave these
        /// out.
        /// </summary>
        [DataMember]
        public Guid BusinessEntityHeaderId { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public string CreateUserLogin { get; set; }
        [DataMember]
        public string CreatePosMachineName { get; set; }

        private string _Name;
        [DataMember]
        public string Name
        {
            get
            {
                // Masks the name on read only; the setter still stores the real value, which
                // returns once demo mode is switched off.
                if (TouchApplication.IsDemoMode)
                    return TouchApplication.DemoName;
                else
                    return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification, unlike the Extra fields below.
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string NameAlias1 { get; set; }

        [DataMember]
        public string NameAlias2 { get; set; }

        [DataMember]
        public string ContactName { get; set; }

        private string _AddressLine1;
        [DataMember]
        public string AddressLine1
        {
            get
            {
                if (TouchApplication.IsDemoMode)
                    return TouchApplication.DemoAddressLine1;
                else
                    return _AddressLine1;
            }
            set
            {
                _AddressLine1 = value;
            }
        }

        [DataMember]
        public string AddressLine2 { get; set; }

        [DataMember]
        public string AddressAdditionalInfo { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Country { get; set; }

        private string _AltId1;
        [DataMember]
        public string AltId1
        {
            get
            {
                // The same read-only demo masking applies to AltId1, AltId2 and AltId3.
                if (TouchApplication.IsDemoMode)
                    return TouchApplication.DemoAltId1;
                else
                    return _AltId1;
            }
            set
            {
                _AltId1 = value;
            }
        }

        private string _AltId2;
        [DataMember]
        public string AltId2
        {
            get
            {
                if (TouchApplication.IsDemoMode)
                    return TouchApplication.DemoAltId2;
                else
                    return _AltId2;
            }
            set
            {
                _AltId2 = value;
            }
        }

        private string _AltId3;
        [DataMember]
        public string AltId3
        {
            get
            {
                if (TouchApplication.IsDemoMode)
                    return TouchApplication.DemoAltId3;
                else
                    return _AltId3;
            }
            set
            {
                _AltId3 = value;
            }
        }

        /// <summary>
        /// True when at least one of Extra1 to Extra6 is neither null nor empty; a whitespace-only
        /// value counts as present. It has no DataMember attribute, so it is computed on each read
        /// and never serialized.
        /// </summary>
        public bool HasExtraValue
        {
            get
            {
                return
                    !string.IsNullOrEmpty(this.Extra1)
                    || !string.IsNullOrEmpty(this.Extra2)
                    || !string.IsNullOrEmpty(this.Extra3)
                    || !string.IsNullOrEmpty(this.Extra4)
                    || !string.IsNullOrEmpty(this.Extra5)
                    || !string.IsNullOrEmpty(this.Extra6);
            }
        }


        /// <summary>
        /// The six Extra fields are the only text fields here that notify on change, and only when
        /// the value actually differs.
        /// </summary>
        private string _Extra1;
        [DataMember]
        public string Extra1
        {
            get
            {
                return this._Extra1;
            }
            set
            {
                if (this._Extra1 != value)
                {
                    this._Extra1 = value;
                    this.NotifyPropertyChanged("Extra1");
                }
            }
        }

        private string _Extra2;
        [DataMember]
        public string Extra2
        {
            get
            {
                return this._Extra2;
            }
            set
            {
                if (this._Extra2 != value)
                {
                    this._Extra2 = value;
                    this.NotifyPropertyChanged("Extra2");
                }
            }
        }

        private string _Extra3;
        [DataMember]
        public string Extra3
        {
            get
            {
                return this._Extra3;
            }
            set
            {
                if (this._Extra3 != value)
                {
                    this._Extra3 = value;
                    this.NotifyPropertyChanged("Extra3");
                }
            }
        }

        private string _Extra4;
        [DataMember]
        public string Extra4
        {
            get
            {
                return this._Extra4;
            }
            set
            {
                if (this._Extra4 != value)
                {
                    this._Extra4 = value;
                    this.NotifyPropertyChanged("Extra4");
                }
            }
        }

        private string _Extra5;
        [DataMember]
        public string Extra5
        {
            get
            {
                return this._Extra5;
            }
            set
            {
                if (this._Extra5 != value)
                {
                    this._Extra5 = value;
                    this.NotifyPropertyChanged("Extra5");
                }
            }
        }

        private string _Extra6;
        [DataMember]
        public string Extra6
        {
            get
            {
                return this._Extra6;
            }
            set
            {
                if (this._Extra6 != value)
                {
                    this._Extra6 = value;
                    this.NotifyPropertyChanged("Extra6");
                }
            }
        }

        /// <summary>
        /// Writes the twenty text fields in a fixed order, each followed by '|||'. Splitting the
        /// result on '|||' therefore gives 21 parts, the last one empty. A null field appends
        /// nothing and becomes an empty part. The trailing index comments are the positions
        /// GetChanges compares, so reordering or inserting fields changes how older stored strings
        /// line up. A value that itself contains '|||' shifts every later position.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(Name).Append("|||");//0
            stringBuilder.Append(Code).Append("|||");//1
            stringBuilder.Append(NameAlias1).Append("|||");//2
            stringBuilder.Append(NameAlias2).Append("|||");//3
            stringBuilder.Append(ContactName).Append("|||");//4
            stringBuilder.Append(AddressLine1).Append("|||");//5
            stringBuilder.Append(AddressLine2).Append("|||");//6
            stringBuilder.Append(AddressAdditionalInfo).Append("|||");//7
            stringBuilder.Append(PostalCode).Append("|||");//8
            stringBuilder.Append(City).Append("|||");//9
            stringBuilder.Append(Country).Append("|||");//10
            stringBuilder.Append(AltId1).Append("|||");//11
            stringBuilder.Append(AltId2).Append("|||");//12
            stringBuilder.Append(AltId3).Append("|||");//13

            stringBuilder.Append(Extra1).Append("|||");//14
            stringBuilder.Append(Extra2).Append("|||");//15
            stringBuilder.Append(Extra3).Append("|||");//16
            stringBuilder.Append(Extra4).Append("|||");//17
            stringBuilder.Append(Extra5).Append("|||");//18
            stringBuilder.Append(Extra6).Append("|||");//19

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns each position whose value differs as 'current-previous', with entries joined by
        /// '_'. For example, if only City changed from 'Lyon' to 'Paris', the result is
        /// 'Paris-Lyon'. An unchanged object yields an empty string. A field that went from null to
        /// empty, or the reverse, reads as unchanged, because both produce an empty part. The
        /// stored string must split into at least as many parts as this instance's output, or
        /// indexing it throws IndexOutOfRangeException; a null argument throws on Split.
        /// </summary>
        public string GetChanges(string objectAsString)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // StringSplitOptions.None keeps empty parts, so empty fields hold their positions and
            // the indexes of both arrays stay aligned.
            string[] objectAsStringSplitted = objectAsString.Split(new string[] { "|||" }, StringSplitOptions.None);
            string[] thisSplitted = this.ToString().Split(new string[] { "|||" }, StringSplitOptions.None);

            for (int i = 0; i < thisSplitted.Length; i++)
            {
                if (thisSplitted[i] == objectAsStringSplitted[i])
                { 
                
                }
                else
                    stringBuilder.Append(thisSplitted[i] + "-" + objectAsStringSplitted[i] + "_");
            }
            // Drops the '_' left after the last difference; the length check keeps Remove from
            // throwing when nothing differed.
            if (stringBuilder.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);

            return stringBuilder.ToString();
        }
    }
}
