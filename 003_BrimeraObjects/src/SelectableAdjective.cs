namespace Brimera.Objects
{
    /// <summary>
    /// Emplacement d'adjectif d'une saisie : l'adjectif choisi (null si aucun) et son groupe de
    /// catégorie, calculé par AddingSalesOrderDetailInfo.ReOrderAdjectives.
    /// </summary>
    public class SelectableAdjective : BaseObject
    {
        private Adjective _Adjective;
        public Adjective Adjective
        {
            get { return _Adjective; }
            set
            {
                if (_Adjective != value)
                {
                    _Adjective = value;
                    NotifyPropertyChanged("Adjective");
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public int CategoryIndex { get; set; }

        /// <summary>
        /// Nom de l'adjectif choisi, null quand l'emplacement est vide.
        /// </summary>
        public string Name
        {
            get { return Adjective?.Name; }
        }
    }
}
