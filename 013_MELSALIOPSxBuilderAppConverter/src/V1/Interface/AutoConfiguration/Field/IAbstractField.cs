/*
 * Declares the untyped side of a configuration field: a key, its owning category, and access to
 * read, write, reset and clone its value without knowing the value's type.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
  public interface IAbstractField : IScopedObject, ICloneable
  {
    string Key { get; set; }

    ICategoryConfiguration ParentCategory { get; set; }

    Type GetValueType ();

    object GetValue ();

    void SetValue ( object value );

    void ResetValue ();
  }
}
