using ALVATRO.ToolPattern.Configuration;


namespace ALVATRO.ToolPattern.ExceptionHandling.Configuration
{
    /// <summary>
    /// Класс - конфигурация секции "exceptionManagement"
    /// </summary>
    public class ExceptionManagementConfiguration : ConfigurationBase<ExceptionManagementConfigurationSection>
    {
        #region Public properties

        /// <summary>
        /// Ссылается на экземпляр класса-конфигурации секции "exceptionManagement"
        /// </summary>
        public ExceptionManagementConfigurationSection Configuration
        {
            // May be null when the section is absent; GetPolicyConfigurator reads null as "nothing
            // to configure".
            get { return Section; }
        }

        #endregion

        #region Constructors and finilizators

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="configurationAccessor">Accessor к конфигурации</param>
        public ExceptionManagementConfiguration(IConfigurationAccessor configurationAccessor)
            : base(configurationAccessor, "exceptionManagement", false)
        {
        }

        #endregion
    }
}
