using Brimera.ApplicationObjects;
using Brimera.Common;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents a collection of preparation profils.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class PreparationProfils : BaseObject
    {
        private PreparationProfil _PreparationProfil1;
        private PreparationProfil _PreparationProfil2;
        private PreparationProfil _PreparationProfil3;
        private PreparationProfil _PreparationProfil4;

        /// <summary>
        /// This is a single shared instance, returned as the "not found" result by every lookup.
        /// Any change made to it is seen by all callers and all collections.
        /// </summary>
        public static readonly PreparationProfil NullProfil = new PreparationProfil() { Id = string.Empty, Name = string.Empty };

        #region Json methods

        /// <summary>
        /// Deserializes from JSON
        /// </summary>
        /// <param name="dataInJson"></param>
        /// <returns></returns>
        public static PreparationProfils Deserialize(string dataInJson)
        {
            // A null or empty input returns the four default profiles, never null.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PreparationProfils>(dataInJson);
            else
                return new PreparationProfils();
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PreparationProfils()
        {
            // The default Ids let GetProfilById find each slot before any name is set. Names stay
            // null.
            _PreparationProfil1 = new PreparationProfil() { Id = "Profil1" };
            _PreparationProfil2 = new PreparationProfil() { Id = "Profil2" };
            _PreparationProfil3 = new PreparationProfil() { Id = "Profil3" };
            _PreparationProfil4 = new PreparationProfil() { Id = "Profil4" };
        }

        /// <summary>
        /// Serializes
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static string Serialize(PreparationProfils options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// Gets a string representing the instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The state manager stores this string in OpeConfig, so it must stay the JSON
            // serialization.
            return Serialize(this);
        }

        #region Accessors for profils :

        /// <summary>
        /// Returns all profils that are not null
        /// </summary>
        public PreparationProfil[] AllNotNullProfils
        {
            get
            {
                // These are the four slots in order, without NullProfil. GetProfilIndex relies on
                // this order.
                return new PreparationProfil[] { PreparationProfil1, PreparationProfil2, PreparationProfil3, PreparationProfil4 };
            }
        }

        /// <summary>
        /// Returns all the profils.
        /// </summary>
        public PreparationProfil[] AllProfils
        {
            get
            {
                // NullProfil comes first, so a lookup by an empty name or id matches it before any
                // slot.
                return new PreparationProfil[] { NullProfil, PreparationProfil1, PreparationProfil2, PreparationProfil3, PreparationProfil4 };
            }
        }

        /// <summary>
        /// Returns the profil by its name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public PreparationProfil GetProfilByName(string name)
        {
            foreach (PreparationProfil preparationProfil in AllProfils)
            {
                // The comparison is ordinal and case-sensitive, and the first match wins, so
                // duplicate names resolve to the lower slot. A null name matches the first slot
                // whose Name is still null.
                if (name == preparationProfil.Name)
                {
                    return preparationProfil;
                }
            }

            // The method never returns null. Callers get NullProfil, with an empty Id and Name.
            return NullProfil;
        }

        /// <summary>
        /// Returns the profil by its id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PreparationProfil GetProfilById(string id)
        {
            foreach (PreparationProfil preparationProfil in AllProfils)
            {
                // The first match wins, so duplicate Ids resolve to the lower slot.
                if (id == preparationProfil.Id)
                {
                    return preparationProfil;
                }
            }

            return NullProfil;
        }

        /// <summary>
        /// Gets the profil index from 1.
        /// Only profil from 1 to 4 can be returned.
        /// </summary>
        /// <param name="indexFrom1"></param>
        /// <returns></returns>
        public PreparationProfil GetProfilIndex(int indexFrom1)
        {
            // For example, 1 gives PreparationProfil1 and 4 gives PreparationProfil4. An index of
            // 0, a negative index or 5 and above gives NullProfil.
            if (indexFrom1 >= 1 && indexFrom1 <= 4)
            {
                return AllNotNullProfils[indexFrom1 - 1];
            }
            else
                return NullProfil;
        }

        #endregion

        /// <summary>
        /// Gets or sets the Profil 1.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public PreparationProfil PreparationProfil1
        {
            get { return _PreparationProfil1; }
            set
            {
                // The comparison is by reference, so reassigning the same instance raises no
                // event.
                if (!ReferenceEquals(_PreparationProfil1, value))
                {
                    _PreparationProfil1 = value;
                    NotifyPropertyChanged("PreparationProfil1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Profil 2.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public PreparationProfil PreparationProfil2
        {
            get { return _PreparationProfil2; }
            set
            {
                if (!ReferenceEquals(_PreparationProfil2, value))
                {
                    _PreparationProfil2 = value;
                    NotifyPropertyChanged("PreparationProfil2");
                }
            }

        }

        /// <summary>
        /// Gets or sets the Profil 3.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public PreparationProfil PreparationProfil3
        {
            get { return _PreparationProfil3; }
            set
            {
                if (!ReferenceEquals(_PreparationProfil3, value))
                {
                    _PreparationProfil3 = value;
                    NotifyPropertyChanged("PreparationProfil3");
                }
            }

        }

        /// <summary>
        /// Gets or sets the Profil 4.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public PreparationProfil PreparationProfil4
        {
            get { return _PreparationProfil4; }
            set
            {
                if (!ReferenceEquals(_PreparationProfil4, value))
                {
                    _PreparationProfil4 = value;
                    NotifyPropertyChanged("PreparationProfil4");
                }
            }
        }
    }
}
