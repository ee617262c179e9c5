using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Base of the data objects: change notification for bound screens. It carries no data member,
    /// so a subclass serializes only its own [DataMember] properties.
    /// </summary>
    [DataContract]
    public class BaseObject : INotifyPropertyChanged
    {
        public BaseObject()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
