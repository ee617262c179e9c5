/*
 * Holds a company's accounting export settings as a JSON-serialisable object, with static helpers
 * that convert it to and from a string using Json.NET. It also lists the accounting software
 * format codes the exports can target. Property setters report changes through
 * NotifyPropertyChanged, and the model list is created on demand, so callers can always add to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class AccountingExportDataModels : BaseObject
    {
        /// <summary>
        /// A null or empty string gives a new instance, stamped with the current time and holding
        /// an empty model list, so callers never need a stored payload to start from.
        /// </summary>
        public static AccountingExportDataModels Deserialize(string dataString)
        {
            if (!string.IsNullOrEmpty(dataString))
            {
                var r = JsonConvert.DeserializeObject<AccountingExportDataModels>(dataString);
                return r;
            }
            else
            {
                var r = new AccountingExportDataModels();
                return r;
            }
        }

        public static string Serialize(AccountingExportDataModels businessData)
        {
            return JsonConvert.SerializeObject(businessData);
        }

        DateTime _xModifiedDate;
        /// <summary>
        ///   Date de dernière modification
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate
        {
            // A setter that receives the value already held raises no change notification.
            get
            {
                return _xModifiedDate;
            }
            set
            {
                if (_xModifiedDate != value)
                {
                    _xModifiedDate = value;
                    NotifyPropertyChanged("xModifiedDate");
                }
            }
        }

        /// <summary>
        ///   Code Brimera
        /// </summary>
        [DataMember]
        public string BrimeraCode { get; set; }

        List<AccountingExportDataModel> _Models;
        /// <summary>
        ///   Le model d'export
        /// </summary>
        [DataMember]
        public List<AccountingExportDataModel> Models
        {
            // Reading never returns null: a list set to null is replaced by a new empty one on the
            // next read.
            get
            {
                if (_Models == null)
                    _Models = new List<AccountingExportDataModel>();

                return _Models;
            }
            // Notifies on every assignment, even if the same list is assigned again.
            set
            {
                _Models = value;
                NotifyPropertyChanged("Models");
            }
        }



        public AccountingExportDataModels()
        {
            xModifiedDate = DateTime.Now;
            _Models = new List<AccountingExportDataModel>();
        }
    }

    public static class AccountingSoftwareFormats
    {
        public const string Universal = "UNIVERSEL";
        public const string Quadratus = "QUADRATUS";

        /// <summary>
        /// A new array is built on each call, so a caller can change the returned array without
        /// affecting the constants.
        /// </summary>
        public static string[] GetAllFormats()
        {
            return new string[] { Universal, Quadratus };
        }
    }
}
