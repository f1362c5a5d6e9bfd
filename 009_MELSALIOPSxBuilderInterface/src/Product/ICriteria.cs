/*
 * A property usage that can be implicit and can be selected; ICriteriaCategory groups these.
 */
#region
    #region Import
    using MELSALIO.Common.Interface.Product;
    #endregion
#endregion

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface ICriteria : IPropertyUsage
    {
        bool IsImplicit { get; set; }

        bool IsSelected { get; set; }
    }
}
