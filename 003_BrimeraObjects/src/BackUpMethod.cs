/*
 * Enum-like set of backup methods. Two fixed instances, Default (Id 0) and Fast (Id 1), are
 * gathered into a lazily built list and looked up by Id or Name. Default is returned whenever
 * nothing matches.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class BackUpMethod
    {
        /// <summary>
        /// Built on the first read of BackUpMethods and holds the same instances as the static
        /// fields.
        /// </summary>
        private static List<BackUpMethod> S_EnumItems;

        public static readonly BackUpMethod Default = new BackUpMethod() { Id = 0, Name = "DEFAUT" };
        public static readonly BackUpMethod Fast = new BackUpMethod() { Id = 1, Name = "RAPIDE" };

        public static BackUpMethod GetById(int id)
        {
            foreach (var item in BackUpMethods)
            {
                if (item.Id == id)
                    return item;
            }
            // Unknown ids, for example 7, fall back to Default rather than null.
            return Default;
        }

        public static BackUpMethod GetByName(string name)
        {
            foreach (var item in BackUpMethods)
            {
                if (item.Name == name)
                    return item;
            }
            // The match is exact and case-sensitive, so "rapide" or null returns Default.
            return Default;
        }

        public static IEnumerable<BackUpMethod> BackUpMethods
        {
            get
            {
                if (S_EnumItems == null)
                {
                    S_EnumItems = new List<BackUpMethod>();

                    S_EnumItems.Add(Default);
                    S_EnumItems.Add(Fast);
                }

                return S_EnumItems;
            }
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
