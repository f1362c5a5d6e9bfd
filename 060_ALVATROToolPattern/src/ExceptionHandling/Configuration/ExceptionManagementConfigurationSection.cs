/*
 * Describes a configuration section with a required "type" attribute that holds a type name. Type
 * converts that name to a System.Type through TypeNameConverter on every read and back to a string
 * on write. ExceptionPolicy reads this Type to create the configurator instance.
 */
using System.Configuration;

namespace ALVATRO.ToolPattern.ExceptionHandling.Configuration
{
    /// <summary>
    ///     Класс - описание секции "exceptionManagement"
    /// </summary>
    public class ExceptionManagementConfigurationSection : ConfigurationSection
    {
        #region Public properties

        /// <summary>
        /// One converter per section instance. It is used in both directions by the Type property.
        /// </summary>
        private readonly TypeNameConverter converter = new TypeNameConverter();

        /// <summary>
        ///     Тип обработчика исключений
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            // The value lives in the base ConfigurationSection's property bag under the same
            // "type" key as the attribute.
            get { return (string) this["type"]; }
            set { this["type"] = value; }
        }

        /// <summary>
        ///     Тип обработчика исключений
        /// </summary>
        public System.Type Type
        {
            // Nothing is cached, so each read resolves the name again.
            get { return (System.Type) converter.ConvertFrom(TypeName); }
            set { TypeName = converter.ConvertToString(value); }
        }

        #endregion
    }
}
