using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Brimera.Objects
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Name given by the member's [Display] attribute, else the member name (ToString).
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            if (value == null) return null;
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            DisplayAttribute display = field?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? name;
        }
    }
}
