/*
 * Lists the two level modes with their French display names and finds one by enum value or by
 * display name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{

    public class LevelMode
    {
        public ELevelMode Value { get; set; }
        public string DisplayName { get; set; }

        public static IEnumerable<LevelMode> GetLevelModes()
        {
            // Builds a new array of new objects on every call, so changing a returned item never
            // affects later lookups.
            return new[]
            {
                new LevelMode
                    {
                        Value = ELevelMode.NextLevel,
                        DisplayName = "A SUIVRE"
                    },
                new LevelMode
                    {
                        Value = ELevelMode.NextGuest,
                        DisplayName = "CLIENT SUIVANT"
                    }
            };
        }

        public static LevelMode GetById(ELevelMode levelModeEnum)
        {
            // Returns null when the value is not one of the two listed.
            return GetLevelModes().Where(it => it.Value == levelModeEnum).FirstOrDefault();
        }

        public static LevelMode GetByName(string value)
        {
            // Matching is exact and case-sensitive: "A SUIVRE" finds NextLevel, but "a suivre"
            // gives null.
            return GetLevelModes().Where(it => it.DisplayName == value).FirstOrDefault();
        }

    }
}
