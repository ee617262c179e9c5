/*
 * Records a single drawer movement with its type, amount, comment, creation date and user, all
 * serialized as data members. Only Value and Comment raise change notifications. Type, CreateDate
 * and CreateUser are auto-properties that change without notifying bindings.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CashDrawerMovementItem : BaseObject
    {
        #region Type
        [DataMember]
        public string Type { get; set; }
        #endregion

        #region Value
        private decimal _Value;
        [DataMember]
        public decimal Value
        {
            get { return _Value; }
            set
            {
                // The equality guard means assigning the current amount again raises no
                // notification.
                if (_Value != value)
                {
                    _Value = value;
                    NotifyPropertyChanged(nameof(Value));
                }
            }
        }
        #endregion

        #region Comment
        private string _Comment;
        [DataMember]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged(nameof(Comment));
                }
            }
        }
        #endregion

        #region CreateDate
        [DataMember]
        public DateTime CreateDate { get; set; }
        #endregion

        #region CreateUser
        [DataMember]
        public string CreateUser { get; set; }
        #endregion

    }
}
