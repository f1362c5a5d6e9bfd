#region Using

using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
#endregion Using

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    /// <summary>
    /// This class is the basic class for models.
    /// It implements basic functions to create, load and save data.
    /// </summary>
    public class LegacyOldModelBase : IOldModel
    {
        #region Private data
        private Type _type;
        private object _target;
        private ILogger log = ApplicationContext.Logger;
        #endregion Private data

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        protected LegacyOldModelBase()
        {
            _type = GetType();
            _target = this;
        }

        /// <summary>
        /// Constructor that initialize a model for another object
        /// </summary>
        /// <param name="target">Target object</param>
        public LegacyOldModelBase(object target)
        {
            // A null target falls back to this instance, so the model then reflects on its own
            // type.
            _type = (target == null) ? GetType() : target.GetType();
            _target = (target == null) ? this : target;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Default init function
        /// </summary>
        /// <param name="configurationFileName">Parameter not used in this reference implementation</param>
        /// <returns>Return always true</returns>
        public virtual bool Init(string configurationFileName)
        {
            return true;
        }

        /// <summary>
        /// Virtual load function
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Always true in reference implementation</returns>
        public virtual bool Load(string fileName)
        {
            return true;
        }

        /// <summary>
        /// Virtual save function
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Always true in reference implementation</returns>
        public virtual bool Save(string fileName)
        {
            return true;
        }

        /// <summary>
        /// Virtual generate function
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Always true in reference implementation</returns>
        public virtual bool Generate(string fileName)
        {
            return true;
        }
        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Looks up an instance field by name, trying the underscore-prefixed form first, so "Name"
        /// resolves to "_Name" before "Name".
        /// </summary>
        private System.Reflection.FieldInfo fieldInfo(string fieldName)
        {
            System.Reflection.FieldInfo field = _type.GetField("_" + fieldName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic);
            if (field == null)
            {
                field = _type.GetField(fieldName,
                                                     System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                                     System.Reflection.BindingFlags.NonPublic);
                if (field == null)
                {
                    // Neither spelling exists on the target type, so the name cannot be mapped to
                    // a field.
                    throw new ArgumentException("Unhandled attribute", fieldName);
                }
            }
            return field;
        }
        

        #endregion Private methods
    }
}
