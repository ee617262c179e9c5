/*
 * SystemConfigurationState records the state of one configuration item on one machine: its status
 * and two configuration strings. SystemConfigurationStateManager wraps one such state for
 * subclasses that supply Synchronize and Info. Both classes expose IsActive, which reads and
 * writes the status enum. Setting IsActive on the manager writes through to the wrapped state and
 * raises change events on both objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SystemConfigurationState : BaseObject
    {
        #region Constructors
        public SystemConfigurationState()
        {
            // Stamps the local current time; a DataContractSerializer read skips this constructor,
            // so a loaded state keeps its stored date.
            this.xModifiedDate = DateTime.Now;
        }
        #endregion
        #region Properties
        [DataMember]
        public Guid PosMachineId { get; set; }
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        [DataMember]
        public string SystemConfigurationItemCode { get; set; }

        private ESystemConfigurationStateStatus _SystemConfigurationStatus;
        [DataMember]
        public ESystemConfigurationStateStatus SystemConfigurationStatus
        {
            get { return _SystemConfigurationStatus; }
            set
            {
                // An unchanged value returns before any event fires; IsActive is notified too
                // because it is derived from this status.
                if (_SystemConfigurationStatus == value) return;
                _SystemConfigurationStatus = value;
                NotifyPropertyChanged("SystemConfigurationStatus");
                NotifyPropertyChanged("IsActive");
            }
        }

        private string _TechConfig;
        [DataMember]
        public string TechConfig
        {
            get { return _TechConfig; }
            set { _TechConfig = value; }
        }

        private string _OpeConfig;
        [DataMember]
        public string OpeConfig
        {
            get { return _OpeConfig; }
            set { _OpeConfig = value; }
        }

        /// <summary>
        /// Not a DataMember: only the status is stored. Setting false writes Inactive, whatever the
        /// status was before.
        /// </summary>
        public bool IsActive
        {
            get { return SystemConfigurationStatus == ESystemConfigurationStateStatus.Active; }
            set
            {
                if (value)
                    SystemConfigurationStatus = ESystemConfigurationStateStatus.Active;
                else
                    SystemConfigurationStatus = ESystemConfigurationStateStatus.Inactive;
            }
        }

        #endregion
        public static readonly string FilePrefix = "SCS_";

        /// <summary>
        /// Joins the machine Guid (default "D" format) and the item code with a comma, so the
        /// result holds no spaces or braces.
        /// </summary>
        public string GetUniqueId()
        {
            return $"{PosMachineId},{SystemConfigurationItemCode}";
        }
    }

    public abstract class SystemConfigurationStateManager : BaseObject
    {
        public SystemConfigurationStateManager(SystemConfigurationState systemConfigurationState)
        {
            // The state is not null-checked, so IsActive throws on a null state.
            this._SystemConfigurationState = systemConfigurationState;
        }

        private SystemConfigurationState _SystemConfigurationState;

        public SystemConfigurationState SystemConfigurationState
        {
            get { return _SystemConfigurationState; }
        }

        public bool IsActive
        {
            get
            {
                return SystemConfigurationState.IsActive;
            }
            set
            {
                if (SystemConfigurationState.IsActive == value) return;
                SystemConfigurationState.IsActive = value;
                NotifyPropertyChanged("IsActive");
                // Info is notified because a subclass's text may depend on IsActive.
                NotifyPropertyChanged("Info");
            }
        }
        public abstract void Synchronize();

        public abstract string Info { get; }
    }
}
