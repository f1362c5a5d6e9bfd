/*
 * Turns catalog text into typed objects. ConvertPropertyValue maps one string onto a target type
 * (string, Type, primitive, array, enum), and Build uses it to create an instance by class name
 * and fill its public properties by reflection. For keys that match a supplied property usage,
 * Build also attaches an adjusted copy of that descriptor. It then links the catalog and stamps a
 * display order from a static counter. All shared state is static, and the single instance comes
 * from Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Core
{
    public sealed class ObjectFactory
    {
        /// <summary>
        /// Case-insensitive spellings accepted for bool only after Convert.ChangeType has rejected
        /// the text.
        /// </summary>
        public const string TRUE = "VRAI";
        public const string FALSE = "FAUX";
        public const string BOOL_TYPE_STRING = "bool";
        /// <summary>
        /// Separator between items when text is converted to an array type.
        /// </summary>
        public const char STRING_ARRAY_DELIMITER = ';';
        public const string EMPTY_VALUE = "NA";
        /// <summary>
        /// Created on first primitive conversion and then reused by every call.
        /// </summary>
        public static CultureInfo _CustomCultureInfo = null;

        private static ObjectFactory __instance = null;
        /// <summary>
        /// Source of display orders: the first built object gets 1, the next 2, and so on.
        /// </summary>
        private static int __counter = 0;

        private static int GenerateDisplayOrder()
        {
            // Interlocked.Increment keeps the numbers unique even when Build runs on several
            // threads.
            return Interlocked.Increment(ref __counter);
        }

        private ObjectFactory()
        {
        }

        #region Public Methods

        /// <summary>
        /// Branches are tried in order: string, Type, primitive or object, array, enum. Any other
        /// type logs a warning and yields null. stringValue must not be null, since Equals is
        /// called on it.
        /// </summary>
        public object ConvertPropertyValue(Type targetType, string stringValue)
        {
            // Both markers become null first, so a string target receives null and a primitive
            // target receives its default value.
            if (stringValue.Equals(EMPTY_VALUE) || stringValue.Equals("__IWR__"))
            {
                stringValue = null;
            }

            if (targetType.Equals(typeof(string)))
                return stringValue;

            // An unknown type name logs a warning and returns null instead of throwing.
            if (targetType.Equals(typeof(Type)))
            {
                Type result;
                if (!TypeHelper.TryFindType(stringValue, out result))
                {
                    ApplicationContext.Logger.Warning("The type name [{0}] does not refer to any declared type.", stringValue);
                    return null;
                }
                else
                    return result;
            }

            if ((targetType.IsPrimitive) || targetType.Equals(typeof(object)))
            {
                if (string.IsNullOrEmpty(stringValue))
                {
                    return TypeHelper.GetDefaultValue(targetType);
                }
                if (_CustomCultureInfo == null)
                {
                    // Cloning is needed because InvariantCulture is read-only and its NumberFormat
                    // cannot be changed in place.
                    _CustomCultureInfo = CultureInfo.InvariantCulture.Clone() as CultureInfo;
                    _CustomCultureInfo.NumberFormat.NumberDecimalDigits = 4;
                }
                try
                {
                    // Parsing with the invariant culture makes '.' the decimal separator, so "1.5"
                    // becomes 1.5 for double whatever the machine's locale.
                    return Convert.ChangeType(stringValue, targetType, _CustomCultureInfo);
                }
                catch(Exception ex)
                {
                    // Only bool gets a second chance: the TRUE and FALSE constants are compared
                    // ignoring case, and any other text logs an error and yields false rather than
                    // throwing.
                    if (targetType == typeof(bool))
                    {
                        if (String.Compare(stringValue, TRUE, true) == 0)
                            return true;
                        else if (String.Compare(stringValue, FALSE, true) == 0)
                            return false;
                        else
                        {
                            ApplicationContext.Logger.Error("'{0}' can't be interpreted as a boolean value", stringValue);
                            return false;
                        }
                    }
                    else
                        throw new InvalidOperationException(String.Format("Can't interpret value '{0}' as [{1}]", stringValue, targetType.Name), ex);
                }
            }
            else if (targetType.IsArray)
            {
                if (string.IsNullOrEmpty(stringValue))
                    return null;

                // RemoveEmptyEntries drops empty slots, so for int[] the text "1; 2;;3" gives "1",
                // " 2" and "3", which are trimmed and converted to 1, 2 and 3.
                string[] arrayValues = stringValue.Split(new char[] { STRING_ARRAY_DELIMITER }, System.StringSplitOptions.RemoveEmptyEntries);
                if (arrayValues.Length == 0)
                    return null;

                ArrayList arrayValue = new ArrayList();
                foreach (String item in arrayValues)
                {
                    targetType.GetElementType();
                    // Each item goes back through this method with the element type, so an item
                    // made only of spaces is trimmed to empty and becomes the element's default.
                    object convertedItem = ConvertPropertyValue(targetType.GetElementType(), item.Trim());
                    arrayValue.Add(convertedItem);
                }
                if (arrayValue.Count == 0)
                    return null;
                // ToArray with the element type yields a typed array such as int[] rather than
                // object[].
                return arrayValue.ToArray(targetType.GetElementType());
            }
            else if (targetType.IsEnum)
            {
                // Enum conversion requires a [DefaultValue] attribute on the enum type; without it
                // every input returns null, even a valid member name.
                DefaultValueAttribute enumDefaultValue = targetType.GetCustomAttribute<DefaultValueAttribute>();
                if (enumDefaultValue == null)
                {
                    ApplicationContext.Logger.Warning("The enumeration [{0}] must be decorated with [DefaultValue] to be used by [ObjectFactory].", targetType.Name);
                    return null;
                }

                if (String.IsNullOrEmpty(stringValue))
                {
                    return enumDefaultValue.Value;
                }
                // Names are matched exactly and case-sensitively, so numeric text and differently
                // cased names are rejected before Enum.Parse.
                if (!Enum.GetNames(targetType).Contains(stringValue))
                {
                    ApplicationContext.Logger.Warning("[{0}] is not member of the enumeration [{1}].", stringValue, targetType.Name);
                    return null;
                }
                return Enum.Parse(targetType, stringValue);
            }
            ApplicationContext.Logger.Warning("The type [{0}] cannot be converted from a string value", targetType.Name);
            return null;
        }

        /// <summary>
        /// Keys that match neither a settable property nor a descriptor are skipped without error.
        /// Any conversion or setter failure aborts the whole build.
        /// </summary>
        public IDynamicPropertyList Build(ICatalog parentCatalog, string className, Dictionary<string, string> propertyValues,
                                          IEnumerable<IPropertyUsage> dynamicProperties)
        {
            Type objectType = TypeHelper.FindType(className);
            Debug.Assert(objectType != null);

            // The type must implement IDynamicPropertyList, because PropertyList and DisplayOrder
            // are used on the new object below.
            if (!objectType.GetInterfaces().Contains(typeof(IDynamicPropertyList)))
                throw new ObjectBuildingException("The class named [{0}] must implements [IScopedObject] to be built from [ObjectFactory].", className);

            // Activator.CreateInstance needs a public parameterless constructor and throws if
            // there is none.
            IDynamicPropertyList newObject = Activator.CreateInstance(objectType) as IDynamicPropertyList;
            Debug.Assert(newObject != null);

            foreach (KeyValuePair<string, string> item in propertyValues)
            {
                PropertyInfo memberInfo = null;
                try
                {
                    // GetProperty throws AmbiguousMatchException when more than one property
                    // matches the name, and that exception is wrapped here.
                    memberInfo = objectType.GetProperty(item.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);
                }
                catch (Exception ex)
                {
                    throw new ObjectBuildingException(ex, "Error while trying to find targeted property [{0}]", className + "." + item.Key);
                }
                if (memberInfo != null)
                {
                    try
                    {
                        // Failures in conversion or in SetValue, such as a property without a
                        // setter, are reported with the class, the property and the raw text.
                        object memberValue = ConvertPropertyValue(memberInfo.PropertyType, item.Value);
                        memberInfo.SetValue(newObject, memberValue);
                    }
                    catch (Exception ex)
                    {
                        throw new ObjectBuildingException(ex, "Error while trying to set property [{0}] with \"{1}\".", className + "." + item.Key, item.Value);
                    }
                }

                if (newObject == null)
                {
                    throw new ObjectBuildingException("Unable to add dynamic property [{0}] because [{1}] is not a [IScopedObject].", className + "." + item.Key, className);
                }

                // Descriptors are matched by exact Name, and only the result of Copy() is adjusted
                // and added.
                if (dynamicProperties.Count() != 0)
                {
                    IPropertyUsage propertyDescriptor = dynamicProperties.FirstOrDefault(descriptor => descriptor.Name.Equals(item.Key));
                    propertyDescriptor = propertyDescriptor?.Copy();
                    if (propertyDescriptor != null)
                    {
                        // This marker sets IncludedWhenRequired, keeps the marker as Value and
                        // leaves IsDefined false.
                        if (item.Value.Equals("__IWR__"))
                        {
                            propertyDescriptor.IncludedWhenRequired = true;
                            propertyDescriptor.Value = "__IWR__";
                            propertyDescriptor.IsDefined = false; 
                        }
                        else
                        {
                            propertyDescriptor.Value = item.Value;
                            propertyDescriptor.IncludedWhenRequired = false;
                            // Only "N/A" or empty text counts as undefined here; it takes the
                            // descriptor's FallbackValue when present, otherwise an empty string.
                            if (item.Value.Equals("N/A") || String.IsNullOrEmpty(item.Value))
                            {
                                propertyDescriptor.IsDefined = false;
                                if (propertyDescriptor.FallbackValue != null && propertyDescriptor.FallbackValue != null)
                                {
                                    propertyDescriptor.Value = propertyDescriptor.FallbackValue;
                                }
                                else
                                {

                                    propertyDescriptor.Value = "";
                                }
                            }
                            else
                            {
                                propertyDescriptor.IsDefined = true;
                            }
                        }
                        // The descriptor goes into the new object's own PropertyList, one for each
                        // matching key.
                        newObject.PropertyList.Add(propertyDescriptor);
                    }
                }
            }

            // Only catalog elements receive the parent catalog; other dynamic property lists are
            // returned without one.
            ICatalogElement configItem = newObject as ICatalogElement;
            if (configItem != null)
            {
                configItem.Catalog = parentCatalog;
            }
            // Stamped last, so display order follows the order in which Build calls succeed.
            newObject.DisplayOrder = ObjectFactory.GenerateDisplayOrder();
            return newObject;
        }
        #endregion

        #region Singleton Pattern
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static ObjectFactory Instance
        {
            get
            {
                if (__instance == null)
                {
                    __instance = new ObjectFactory();
                }
                return __instance;
            }
        }
        #endregion
    }
}
