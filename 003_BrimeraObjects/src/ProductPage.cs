using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Page d'un clavier de produits. Quand NameAlias1 est renseigné, il désigne la catégorie de
    /// produits affichée sur la page, sous la forme "CATEGORIE" ou "CATEGORIE/SOUS-CATEGORIE".
    /// </summary>
    [DataContract]
    public class ProductPage : BaseObject
    {
        public const char CategorySeparator = '/';

        /// <summary>
        /// Catégorie désignée par l'alias de la page (partie avant le séparateur).
        /// </summary>
        public static string GetProductCategory(string nameAlias1)
        {
            if (string.IsNullOrEmpty(nameAlias1)) return null;
            return nameAlias1.Split(CategorySeparator)[0].Trim();
        }

        /// <summary>
        /// Sous-catégorie désignée par l'alias de la page (partie après le séparateur), null s'il n'y en a pas.
        /// </summary>
        public static string GetProductSubCategory(string nameAlias1)
        {
            if (string.IsNullOrEmpty(nameAlias1)) return null;
            string[] parts = nameAlias1.Split(new[] { CategorySeparator }, 2);
            return parts.Length > 1 ? parts[1].Trim() : null;
        }

        [DataMember]
        public Guid ProductPageId { get; set; }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); } }
        }

        [DataMember]
        public string NameAlias1 { get; set; }
        [DataMember]
        public EProductPageType PageType { get; set; }
        [DataMember]
        public int PageIndex { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        /// <summary>
        /// Étape facultative d'un menu : on peut passer à la suivante sans choisir.
        /// </summary>
        [DataMember]
        public bool IsOptionalChoice { get; set; }
        /// <summary>
        /// Niveau (suite) donné aux lignes ajoutées depuis cette page.
        /// </summary>
        [DataMember]
        public int SalesOrderDetailLevel { get; set; }
        [DataMember]
        public string BackColor { get; set; }
        [DataMember]
        public string ForeColor { get; set; }
        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
