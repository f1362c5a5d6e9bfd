/*
 * Turns a set of name/value strings into a typed object. Build resolves a class by name and
 * creates an instance. For each pair, ConvertPropertyValue turns the string into the type of the
 * matching public property, and the result is set on that property. ConvertPropertyValue handles
 * strings, type names, primitives and object, delimited arrays (each element converted
 * recursively) and enums carrying a DefaultValue attribute; any other type is logged and yields
 * null. Build also appends a copied descriptor for each key found in dynamicProperties, links
 * catalog elements to the parent catalog and stamps a display order from a counter shared by every
 * build.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;

using utils = MELSALIO.PSxBuilder.AppConverter.V2.Utilities;
using interfaces = MELSALIO.PSxBuilder.AppConverter.V2.Interface;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Factory
{
  /// <summary>
  /// Associated exception for <see cref="ObjectFactory" />.
  /// </summary>
  public class ObjectBuildingException : Exception
  {
    /// <summary>
    /// The message comes from string.Format, so the placeholders in format must match the arguments
    /// supplied.
    /// </summary>
    public ObjectBuildingException(string format, params object[] arguments)
      : base(string.Format(format, arguments))
    { }

    public ObjectBuildingException(Exception innerException, string format, params object[] arguments)
      : base(string.Format(format, arguments), innerException)
    { }
  }

  /// <summary>
  /// Factory of objects built from string property values.
  /// </summary>
  public sealed class ObjectFactory
  {
    /// <summary>
    /// Number culture used for primitive conversion; it is cloned from the invariant culture on the
    /// first such conversion and then reused by all later calls.
    /// </summary>
    public static CultureInfo _CustomCultureInfo = null;

    /// <summary>
    /// Extra boolean spellings, tried only after Convert.ChangeType has rejected the input, and
    /// compared ignoring letter case.
    /// </summary>
    public const string TRUE = "VRAI";
    public const string FALSE = "FAUX";
    public const string BOOL_TYPE_STRING = "bool";
    public const char STRING_ARRAY_DELIMITER = ';';
    /// <summary>
    /// Treated as "no value": ConvertPropertyValue turns it, like the IWR marker, into null before
    /// converting.
    /// </summary>
    public const string EMPTY_VALUE = "NA";

    private static ObjectFactory __instance = null;

    public static ObjectFactory Instance
    {
      get
      {
        if (__instance == null)
          __instance = new ObjectFactory();
        return __instance;
      }
    }

    /// <summary>
    /// Shared by all builds, so the first object built gets 1, the next 2, and so on.
    /// </summary>
    private static int __counter = 0;
    private static int GenerateDisplayOrder()
    {
      // Interlocked keeps the numbers unique even when Build runs on several threads.
      return Interlocked.Increment(ref __counter);
    }

    private ObjectFactory()
    {
    }

    /// <summary>
    /// Convert a string value to targeted property type value.
    /// </summary>
    /// <param name="targetType"><see cref="Type"/> of targeted property.</param>
    /// <param name="stringValue">string serialized value</param>
    /// <returns>Returns a new <see cref="Type"/> instance <see cref="object"/>.</returns>
    public object ConvertPropertyValue(Type targetType, string stringValue)
    {
      Debug.Assert(targetType != null);

      // From here on, null means no value: strings return null, primitives their default, arrays
      // null and enums their DefaultValue.
      if (stringValue.Equals(EMPTY_VALUE) || stringValue.Equals("__IWR__"))
        stringValue = null;

      if (targetType.Equals(typeof(string)))
      {
        return stringValue;
      }

      if (targetType.Equals(typeof(Type)))
      {
        Type resultType;

        // A name that cannot be resolved is logged as a warning and yields null rather than
        // throwing.
        if (!utils.Helper.Reflection.TypeHelper.TryFindType(stringValue, out resultType))
        {
          utils.Application.ApplicationContext.Logger.Warning("The type name [{0}] does not refer to any declared type.", stringValue);
          return null;
        }

        return resultType;
      }
      else
      if (targetType.IsPrimitive || (targetType == typeof(object)))
      {
        // Empty input gives the type's default, such as 0 for int, without calling ChangeType.
        if (string.IsNullOrEmpty(stringValue))
          return utils.Helper.Reflection.TypeHelper.GetDefaultValue(targetType);

        if (_CustomCultureInfo == null)
        {
          _CustomCultureInfo = CultureInfo.InvariantCulture.Clone() as CultureInfo;
          _CustomCultureInfo.NumberFormat.NumberDecimalDigits = 4;
        }

        try
        {
          // Parsing uses the invariant-based culture, so "1.5" becomes 1.5 for double whatever the
          // machine's locale is.
          return Convert.ChangeType(stringValue, targetType, _CustomCultureInfo);
        }
        catch (Exception innerException)
        {
          // Only bool gets a second try: the TRUE or FALSE constant in any case is accepted, and
          // any other text is logged and gives false instead of an exception.
          if (targetType == typeof(bool))
          {
            if (string.Compare(stringValue, TRUE, /*ignoreCase*/true) == 0)
              return true;
            if (string.Compare(stringValue, FALSE, /*ignoreCase*/true) == 0)
              return false;

            utils.Application.ApplicationContext.Logger.Error("'{0}' can't be interpreted as a boolean value", stringValue);

            return default(bool);
          }

          // Other primitives throw; Build wraps this error in an ObjectBuildingException that
          // names the property.
          throw new InvalidOperationException(string.Format("Can't interpret value '{0}' as [{1}]", stringValue, targetType.Name), innerException);
        }
      }
      else
      if (targetType.IsArray)
      {
        if (string.IsNullOrEmpty(stringValue))
          return null;

        // Example: "1; 2;;3" for int[] splits into "1", " 2" and "3" (the empty entry is dropped),
        // and each element is trimmed and converted, giving {1, 2, 3}.
        string[] arrayOfValue = stringValue.Split(new char[] { STRING_ARRAY_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

        if (arrayOfValue.Length == 0)
          return null;

        ArrayList items = new ArrayList();

        foreach (string itemString in arrayOfValue)
        {
          object item = ConvertPropertyValue(targetType.GetElementType(), itemString.Trim());

          items.Add(item);
        }

        if (items.Count == 0)
          return null;

        // Passing the element type gives a typed array such as int[] rather than object[].
        return items.ToArray(targetType.GetElementType());
      }
      else
      if (targetType.IsEnum)
      {
        // The DefaultValue attribute is needed even for non-empty input; without it, every value
        // of this enum converts to null.
        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute<DefaultValueAttribute>(targetType);
        if (attribute == null)
        {
          utils.Application.ApplicationContext.Logger.Warning("The enumeration [{0}] must be decorated with [DefaultValue] to be used by [ObjectFactory].", targetType.Name);
          return null;
        }

        if (string.IsNullOrEmpty(stringValue))
          return attribute.Value;

        // Only declared names are checked, and the match is case-sensitive, so "red" fails for a
        // member named Red and numeric strings are rejected.
        if (!System.Enum.GetNames(targetType).Contains(stringValue))
        {
          utils.Application.ApplicationContext.Logger.Warning("[{0}] is not member of the enumeration [{1}].", stringValue, targetType.Name);
          return null;
        }

        return System.Enum.Parse(targetType, stringValue);
      }
      else
      {
        utils.Application.ApplicationContext.Logger.Warning("The type [{0}] cannot be converted from a string value", targetType.Name);
      }

      return null;
    }

    /// <summary>
    /// Build a new instance of specilized <see cref="interfaces.Product.IDynamicPropertyList"/>.
    /// </summary>
    ///         <param name="parentCatalog">Specifies a reference to the parent catalog.</param>
    /// <param name="className">Name of the class to build</param>
    /// <param name="propertyValues">Source data values to set</param>
    /// <returns>Returns specilized <see cref="interfaces.Product.IDynamicPropertyList"/></returns>
    public interfaces.Product.IDynamicPropertyList Build(interfaces.Catalog.ICatalog parentCatalog, string className, Dictionary<string, string> propertyValues, IEnumerable<interfaces.Product.IPropertyUsage> dynamicProperties)
    {
      Debug.Assert(parentCatalog != null);

      Type targetType = utils.Helper.Reflection.TypeHelper.FindType(className);

      // Check required interfaces.
      if (!targetType.GetInterfaces().Contains(typeof(interfaces.Product.IDynamicPropertyList)))
        throw new ObjectBuildingException("The class named [{0}] must implements [IScopedObject] to be built from [ObjectFactory].", className);

      // Crée l'instance de l'objet souhaité.
      interfaces.Product.IDynamicPropertyList resultObject = (interfaces.Product.IDynamicPropertyList)Activator.CreateInstance(targetType);

      foreach (KeyValuePair<string, string> pair in propertyValues)
      {
        PropertyInfo targetPropertyInfo = null;

        try
        {
          // Only public instance properties are looked up. A key with no such property is not set
          // but can still produce a descriptor below.
          targetPropertyInfo = targetType.GetProperty(pair.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
        }
        catch (Exception ex)
        {
          throw new ObjectBuildingException(ex, "Error while trying to find targeted property [{0}]", className + "." + pair.Key);
        }

        if (targetPropertyInfo != null)
        {
          try
          {
            // Conversion errors and setter exceptions are both rewrapped with the class, the
            // property and the raw value.
            object targetValue = ConvertPropertyValue(targetPropertyInfo.PropertyType, pair.Value);
            targetPropertyInfo.SetValue(resultObject, targetValue);
          }
          catch (Exception innerException)
          {
            throw new ObjectBuildingException(innerException,
              "Error while trying to set property [{0}] with \"{1}\".",
              className + "." + pair.Key,
              pair.Value);
          }
        }

        if (resultObject == null)
          throw new ObjectBuildingException("Unable to add dynamic property [{0}] because [{1}] is not a [IScopedObject].", className + "." + pair.Key, className);

        // Only keys that also name an entry in dynamicProperties produce a descriptor, matched by
        // exact name with the first match winning.
        if (dynamicProperties.Count() != 0)
        {
          interfaces.Product.IPropertyUsage descriptor = dynamicProperties.FirstOrDefault(p => p.Name.Equals(pair.Key));

          // The code below assigns only to the copy, so this method never modifies the entries of
          // dynamicProperties.
          descriptor = descriptor?.Copy();
          
          if (descriptor != null)
          {
            // For specific IWR control. When this value is supply for a technical criteria, all attached criteria's will have this value.
            if (pair.Value.Equals("__IWR__"))
            {
              descriptor.IncludedWhenRequired = true;
              descriptor.Value = "__IWR__";
              descriptor.IsDefined = false;
            }
            else
            {
              // Any other value is stored as given and clears IncludedWhenRequired. "N/A" or an
              // empty value marks the descriptor as undefined and uses FallbackValue when one is
              // present, otherwise an empty string.
              descriptor.Value = pair.Value;
              descriptor.IncludedWhenRequired = false;

              if (pair.Value.Equals("N/A") || string.IsNullOrEmpty(pair.Value))
              {
                descriptor.IsDefined = false;

                if (descriptor.FallbackValue != null && descriptor.FallbackValue != null)
                  descriptor.Value = descriptor.FallbackValue;
                else
                  descriptor.Value = "";
              }
              else
              {
                descriptor.IsDefined = true;
              }
            }

            // One descriptor per matched key is appended, in the dictionary's enumeration order.
            resultObject.PropertyList.Add(descriptor);
          }
        }
      }

      // Only catalog elements receive the parent reference; other IDynamicPropertyList types
      // ignore parentCatalog.
      var scopedObject = resultObject as interfaces.Catalog.ICatalogElement;
      if (scopedObject != null)
        scopedObject.Catalog = parentCatalog;

      // Assigned after all properties, so a DisplayOrder key in propertyValues would be
      // overwritten here.
      resultObject.DisplayOrder = GenerateDisplayOrder();
      return resultObject;
    }
  }
}
