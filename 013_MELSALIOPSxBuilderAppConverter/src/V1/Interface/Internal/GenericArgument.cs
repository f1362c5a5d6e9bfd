/*
 * Wraps single values in subclasses of one GenericArgument base so they can be handled as one
 * type: string lists, string maps, booleans, unsigned integers, strings and ADO.NET DataSet,
 * DataTable and DataRow objects. Each class has a static TypeDesc that returns its own
 * PROPERTY_TYPE_ENUM tag. Because these methods are static and hidden with new rather than
 * overridden, the tag depends on the type named in the call, not on the runtime object. Most
 * wrappers keep the reference they are given as is; BoolArgument keeps a bool and its string form
 * in step.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public class GenericArgument
    {
        public GenericArgument()
        {
        }

        /// <summary>
        /// Static, so GenericArgument.TypeDesc() returns GENERIC_ARGUMENT whatever object is at
        /// hand. To get a subclass tag, the subclass must be named, e.g. StringArgument.TypeDesc()
        /// gives STRING_ARGUMENT.
        /// </summary>
        public static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.GENERIC_ARGUMENT;
        }
    }

    

    public class StringListArgument : GenericArgument
    {
        public List<String> StringListProperty;

        public StringListArgument(List<String> _stringList)
            : base()
        {
            // Keeps the caller's list reference, so later changes to that list show through
            // StringListProperty.
            StringListProperty = _stringList;
        }

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_LIST_ARGUMENT;
        }
    }

     public class StringHashArgument : GenericArgument
    {
        public Dictionary<String, String> StringHashProperty;

        public StringHashArgument(Dictionary<String, String> _stringHash)
            : base()
        {
            // The caller's dictionary is kept in the same way, not copied.
            StringHashProperty = _stringHash;
        }

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_HASH_ARGUMENT;
        }
    }

    public class BoolArgument : GenericArgument
    {
        // Members
        private String _BoolStringProperty;
        /// <summary>
        /// Kept in step with _BoolStringProperty: both are written only inside updateBoolValue,
        /// which sets both, so the string is only ever "TRUE" or "FALSE".
        /// </summary>
        private bool _BoolProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.BOOL_ARGUMENT;
        }

        // Ctor
        public BoolArgument(bool _value)
            : base()
        {
            updateBoolValue(_value);
            updateBoolValue(_value ? "TRUE" : "FALSE");

        }

        // Ctor
        public BoolArgument(String _string)
            : base()
        {
            // The comparison is case-sensitive: "TRUE" gives true, while "true", "True", empty or
            // null give false, and the string is normalised to "FALSE".
            updateBoolValue(_string);
            updateBoolValue(_string == "TRUE");
        }

        private void updateBoolValue(Boolean value)
        {
            if (value == true)
            {
                _BoolStringProperty = "TRUE";
                _BoolProperty = true;
            }
            else
            {
                _BoolStringProperty = "FALSE";
                _BoolProperty = false;

            }//if( value==true)
        }

        // False unless exactly "TRUE"
        private void updateBoolValue(String value)
        {
            if (value == "TRUE")
            {
                _BoolProperty = true;
                _BoolStringProperty = "TRUE";
            }
            else
            {
                _BoolProperty = false;
                _BoolStringProperty = "FALSE";
            }

        }

        public String BoolStringProperty
        {
            get { return _BoolStringProperty; }
            set { updateBoolValue(value); }
        }

        public bool BoolProperty
        {
            get { return _BoolProperty; }
            set { updateBoolValue(value); }
        }
    }

    public class UIntArgument : GenericArgument
    {
        // Members
        public uint UIntProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.UINT_ARGUMENT;
        }

        // Ctor
        public UIntArgument(uint _uint)
            : base()
        {
            UIntProperty = _uint;
        }

        // Ctor
        public UIntArgument(String _string)
            : base()
        {
            try
            {
                // If parsing throws (null, empty, non-numeric, a value such as -1, or one above
                // uint.MaxValue), the exception is swallowed and UIntProperty keeps its default of
                // 0, so "abc" and "0" end up equal.
                UIntProperty = uint.Parse(_string);
            }
            catch
            {
            }
        }
    }

    public class StringArgument : GenericArgument
    {
        public String StringProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_ARGUMENT;
        }

        public StringArgument(String _string)
            : base()
        {
            StringProperty = _string;
        }
    }

    // DataSet Argument
    public class DataSetArgument : GenericArgument
    {
        /// <summary>
        /// The DataSet reference is held as given; the DataTable and DataRow wrappers below do the
        /// same.
        /// </summary>
        public DataSet DataSetProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATASET_ARGUMENT;
        }

        public DataSetArgument(DataSet _dataset)
            : base()
        {
            DataSetProperty = _dataset;
        }
    }

    // DataTable Argument
    public class DataTableArgument : GenericArgument
    {
        public DataTable DataTableProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATATABLE_ARGUMENT;
        }

        public DataTableArgument(DataTable _datatable)
            : base()
        {
            DataTableProperty = _datatable;
        }
    }
    // DataRow Argument
    public class DataRowArgument : GenericArgument
    {
        public DataRow DataRowProperty;

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATAROW_ARGUMENT;
        }

        public DataRowArgument(DataRow _datarow)
            : base()
        {
            DataRowProperty = _datarow;
        }
    }

}
