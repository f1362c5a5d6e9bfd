/*
 * Read-only property description; unlike IProperty's strings, Type is a System.Type and
 * FallbackValue an object.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System;

    public interface IObjectPropertyDescriptor : IScopedObject
    {
        string Name { get; }
        Type Type { get; }
        bool IsCriteria { get; }
        string Unit { get; }
        object FallbackValue { get; }
        string DisplayName { get; }
    }
}
