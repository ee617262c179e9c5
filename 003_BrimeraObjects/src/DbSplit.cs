/*
 * Holds one serializable data-contract record, with its flags stored as a nullable raw integer and
 * exposed through a typed enum wrapper. DbSplitFlagHelper provides static bit tests and bit
 * changes on that enum. IsDbSplitProcessing combines IsMainDb with the flag bits to decide whether
 * the record is still being processed.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// DataContract class pour caisse lourde et légère
    /// </summary>
    [DataContract]
    public class DbSplit : BaseObject
    {
        [DataMember]
        public Guid DbSplitId { get; set; }
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        [DataMember]
        public DateTime xCreateDate { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string LastModificationInformation { get; set; }
        [DataMember]
        public DateTime BeginDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime? LastSaveDate { get; set; }
        [DataMember]
        public long? Size { get; set; }
        [DataMember]
        public bool IsMainDb { get; set; }
        /// <summary>
        /// Raw flag storage that is serialized. DbSplitFlag reads and writes through this field, so
        /// both always agree.
        /// </summary>
        [DataMember]
        public Int32? xFlags { get; set; }

        public EDbSplitFlags DbSplitFlag
        {
            // A null xFlags reads as the enum value 0, so a record whose flags were never set
            // behaves like one whose bits are all clear.
            get { return (EDbSplitFlags)(xFlags ?? 0); }
            // Assigning through the enum always stores a non-null integer.
            set { xFlags = (Int32)value; }
        }

        [DataMember]
        public Int32? ExtraI1 { get; set; }      
        [DataMember]
        public Int32? ExtraI2 { get; set; }     
        [DataMember]
        public string ExtraS1 { get; set; }    
        [DataMember]
        public string ExtraS2 { get; set; }     
        [DataMember]
        public DateTime? ExtraDate1 { get; set; }   
        [DataMember]
        public DateTime? ExtraDate2 { get; set; }

        public bool IsDbSplitProcessing
        {
            // True only when all three conditions hold: this is not the main record, some flag is
            // set, and the IsMoved bit is clear. For example, a non-main record with only
            // IsToProcess set gives true; after SetIsMoved is applied and assigned back, it gives
            // false.
            get { return (!IsMainDb && DbSplitFlag != EDbSplitFlags.None && !DbSplitFlagHelper.GetIsMoved(DbSplitFlag)); }
        }
    }

    /// <summary>
    /// Each method returns a new flag value and leaves its input unchanged, so callers must assign
    /// the result back (for example to DbSplitFlag).
    /// </summary>
    public class DbSplitFlagHelper
    {
        public static bool GetIsToProcess(EDbSplitFlags xFlags)
        {
            return (xFlags & EDbSplitFlags.IsToProcess) == EDbSplitFlags.IsToProcess;
        }
        public static EDbSplitFlags SetIsToProcess(EDbSplitFlags xFlags)
        {
            return (xFlags | EDbSplitFlags.IsToProcess);
        }
        public static EDbSplitFlags RemoveIsToProcess(EDbSplitFlags xFlags)
        {
            // XOR toggles the bit, so it is applied only when the bit is set. Without this check,
            // calling RemoveIsToProcess on flags that lack the bit would turn it on.
            if (GetIsToProcess(xFlags))
                return (xFlags ^ EDbSplitFlags.IsToProcess);
            return xFlags;
        }

        public static bool GetIsMoved(EDbSplitFlags xFlags)
        {
            return (xFlags & EDbSplitFlags.IsMoved) == EDbSplitFlags.IsMoved;
        }
        public static EDbSplitFlags SetIsMoved(EDbSplitFlags xFlags)
        {
            return (xFlags | EDbSplitFlags.IsMoved);
        }
    }
}
