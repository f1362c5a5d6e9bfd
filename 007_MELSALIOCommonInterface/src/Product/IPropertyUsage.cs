namespace MELSALIO.Common.Interface.Product
{
    /// <summary>
    /// A property as used on one object. IsDefined tells a stored Value from the fallback.
    /// </summary>
    public interface IPropertyUsage : IProperty
    {
        IProperty Property { get; }
        bool IsCriteria { get; set; }
        bool IsDisplayed { get; set; }
        string Value { get; set; }
        bool IncludedWhenRequired { get; set; }
        bool IsDefined { get; set; }

        /// <summary>
        /// A new usage of the same property, with this usage's value and flags.
        /// </summary>
        IPropertyUsage Copy();
    }
}
