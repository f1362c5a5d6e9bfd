/*
 * Wraps single values of several kinds in classes derived from GenericArgument: a string list, a
 * string map, a boolean, an unsigned integer, a string, a DataSet, a DataTable and a DataRow. Each
 * class pairs a payload field with a static TypeDesc that returns its PROPERTY_TYPE_ENUM tag.
 * TypeDesc is static and hidden with new rather than overridden. So the tag comes from the class
 * named at the call, not from the runtime object.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    public class GenericArgument
    {
        public GenericArgument()
        {
        }

        /// <summary>
        /// GenericArgument.TypeDesc() yields GENERIC_ARGUMENT no matter which instance is at hand.
        /// A derived tag needs the derived class named, for example BoolArgument.TypeDesc().
        /// </summary>
        public static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.GENERIC_ARGUMENT;
        }
    }

    public class StringListArgument : GenericArgument
    {
        public List<string> StringListProperty;

        public StringListArgument(List<string> _stringList)
        {
            // Stores the caller's list reference as given, so later changes the caller makes to
            // that list show through StringListProperty.
            StringListProperty = _stringList;
        }

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_LIST_ARGUMENT;
        }
    }

    public class StringHashArgument : GenericArgument
    {
        public Dictionary<string, string> StringHashProperty;

        public StringHashArgument(Dictionary<string, string> _stringHash)
        {
            // Stores the caller's dictionary reference, so entries the caller adds or removes
            // afterwards are visible here too.
            StringHashProperty = _stringHash;
        }

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_HASH_ARGUMENT;
        }
    }

    /// <summary>
    /// Keeps a boolean and its text form "TRUE"/"FALSE" in step. Every constructor and setter goes
    /// through updateBoolValue, which always writes both fields together.
    /// </summary>
    public class BoolArgument : GenericArgument
    {
        private string _BoolStringProperty = null;
        private bool _BoolProperty = false;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.BOOL_ARGUMENT;
        }

        public BoolArgument(bool _value)
        {
            this.updateBoolValue(_value);
            this.updateBoolValue(_value ? "TRUE" : "FALSE");
        }

        public BoolArgument(string _string)
        {
            // Only the exact, case-sensitive string "TRUE" gives true. "true", null or any other
            // text gives false, and the stored text becomes "FALSE".
            this.updateBoolValue(_string);
            this.updateBoolValue(_string == "TRUE");
        }

        private void updateBoolValue(bool value)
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
            }
        }

        private void updateBoolValue(string value)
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

        public string BoolStringProperty
        {
            get
            {
                return (_BoolStringProperty);
            }

            set
            {
                updateBoolValue(value);
            }
        }

        public bool BoolProperty
        {
            get
            {
                return (_BoolProperty);
            }

            set
            {
                updateBoolValue(value);
            }
        }
    }

    public class UIntArgument : GenericArgument
    {
        public UInt32 UIntProperty = 0;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.UINT_ARGUMENT;
        }

        public UIntArgument(UInt32 _uint)
        {
            UIntProperty = _uint;
        }

        /// <summary>
        /// Parse failures are swallowed and leave the field at 0. "42" gives 42, while null, "abc",
        /// "-1" or "4294967296" (above UInt32.MaxValue) all give 0.
        /// </summary>
        public UIntArgument(string _string)
        {
            try
            {
                UIntProperty = UInt32.Parse(_string);
            }
            catch
            {
            }
        }
    }

    public class StringArgument : GenericArgument
    {
        public string StringProperty = null;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_ARGUMENT;
        }

        public StringArgument(string _string)
        {
            StringProperty = _string;
        }
    }

    public class DataSetArgument : GenericArgument
    {
        public DataSet DataSetProperty = null;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATASET_ARGUMENT;
        }

        /// <summary>
        /// Like the other wrappers, this stores the reference as given, and null is accepted.
        /// </summary>
        public DataSetArgument(DataSet _dataset)
        {
            DataSetProperty = _dataset;
        }
    }

    public class DataTableArgument : GenericArgument
    {
        public DataTable DataTableProperty = null;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATATABLE_ARGUMENT;
        }

        public DataTableArgument(DataTable _datatable)
        {
            DataTableProperty = _datatable;
        }
    }

    public class DataRowArgument : GenericArgument
    {
        public DataRow DataRowProperty = null;

        public new static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATAROW_ARGUMENT;
        }

        public DataRowArgument(DataRow _datarow)
        {
            DataRowProperty = _datarow;
        }
    }    
}
