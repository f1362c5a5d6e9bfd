/*
 * Describes a named field with a data type and an optional display name, and compares fields by
 * value.
 */
using System;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis.Plugin
{
    public class Field : IField, IEquatable<IField>
    {
        public string Name { get; private set; }
        public string DisplayName { get; set; }
        public Type DataType{ get; set; }
        
        public Field (string name, string dispalyName, Type type)
        {
            Requires.NotNullOrEmpty (name, "name");
            Requires.NotNull (type, "type");
            Name = name;
            DisplayName = dispalyName;
            DataType = type;
        }

        public Field (string name, Type type)
            : this (name, null, type)
        { }

        #region IField Members

        /// <summary>
        /// Equal only when name, display name and data type all match; a null display name equals
        /// only another null, not an empty string.
        /// </summary>
        public bool Equals (IField other)
        {
            return Name == other.Name && DisplayName == other.DisplayName && DataType == other.DataType;
        }

        #endregion
    }
}
