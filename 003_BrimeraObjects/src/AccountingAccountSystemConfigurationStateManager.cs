/*
 * Stores the account mappings of accounting export models in a SystemConfigurationState, split
 * across its OpeConfig and TechConfig fields. Models deserializes both fields once and joins their
 * SimpleMapping arrays, OpeConfig first, into one AccountingExportModelCollection. Synchronize
 * takes the mappings produced from Models.M1 and puts the first half back in OpeConfig and the
 * rest in TechConfig, so a later load rebuilds them in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    public class AccountingAccountSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        /// <summary>
        /// Cached collection, built by the Models getter on first read and kept for the life of
        /// this manager.
        /// </summary>
        private AccountingExportModelCollection _Models;

        public AccountingAccountSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }
        
        public override void Synchronize()
        {
            SimpleMapping[] simpleMappings = this.Models.M1.ToSimpleMappings();
            // Uses integer division: 5 mappings give a count of 2, so OpeConfig holds 2 and
            // TechConfig holds 3. A single mapping goes wholly to TechConfig.
            int count = simpleMappings.Length / 2;
            this.SystemConfigurationState.OpeConfig = SimpleMappingCollection.Serialize(new SimpleMappingCollection() { SimpleMappings = simpleMappings.Take(count).ToArray() });
            this.SystemConfigurationState.TechConfig = SimpleMappingCollection.Serialize(new SimpleMappingCollection() { SimpleMappings = simpleMappings.Skip(count).ToArray() });
        }

        public AccountingExportModelCollection Models
        {
            get
            {
                if (this._Models == null)
                {
                    AccountingExportModelCollection models = new AccountingExportModelCollection();
                    List<SimpleMapping> simpleMappings = new List<SimpleMapping>();
                    // An empty field, a null result from Deserialize or a null array adds nothing,
                    // so a fresh state yields a collection with an empty mapping array.
                    if (!string.IsNullOrEmpty(this.SystemConfigurationState.OpeConfig))
                    {
                        SimpleMappingCollection c = SimpleMappingCollection.Deserialize(this.SystemConfigurationState.OpeConfig);
                        if (c != null && c.SimpleMappings != null )
                        {
                            simpleMappings.AddRange(c.SimpleMappings);
                        }
                    }

                    if (!string.IsNullOrEmpty(this.SystemConfigurationState.TechConfig))
                    {
                        SimpleMappingCollection c = SimpleMappingCollection.Deserialize(this.SystemConfigurationState.TechConfig);
                        if (c != null && c.SimpleMappings != null)
                        {
                            simpleMappings.AddRange(c.SimpleMappings);
                        }
                    }

                    models.SimpleMappings = simpleMappings.ToArray();
                    this._Models = models;
                }

                return _Models;
            }
        }

        public override string Info
        {
            get { return this.SystemConfigurationState.SystemConfigurationItemCode; }
        }
    }
}
