/*
 * Base for models that get Init, Load, Save and Generate hooks, each returning true until a
 * subclass overrides it, and that look up fields by reflection on either the model itself or a
 * separate object passed in. The constructors fix the reflected type and target once, and the
 * private fieldInfo lookup then searches that type.
 */
#pragma warning disable 1591

using MELSALIO.Common.Interface.Model;
using System;
using System.Reflection;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.Common.Utilities
{
    public class LegacyOldModelBase : IOldModel
    {
        #region Members

        private ILogger log = ApplicationContext.Logger;
        private Type _type;
        private object _target;

        protected LegacyOldModelBase()
        {
            this._type = this.GetType();
            this._target = this;
        }

        /// <summary>
        /// A null argument falls back to this instance, so the reflected type and the target always
        /// describe the same object.
        /// </summary>
        public LegacyOldModelBase(object t)
        {
            this._type = (t == null) ? this.GetType() : t.GetType();
            this._target = (t == null) ? this : t;
        }

        /// This methods should be overridden in each child class
        public virtual Boolean Init(string configurationFileName)
        {
            return true;
        }

        public virtual Boolean Load(string fileName)
        {
            return true;
        }

        public virtual Boolean Save(string fileName)
        {
            return true;
        }

        public virtual Boolean Generate(string fileName)
        {
            return true;
        }
        #endregion

        #region Protected methods

        ///<summary>
        /// Return a field info from its name with private and public fields.
        /// Throw a <see cref="ArgumentException"/> if the field does not exist.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private FieldInfo fieldInfo(String fieldName)
        {
            // The underscore-prefixed name is tried first, so fieldInfo("Speed") returns a field
            // named _Speed when one exists and only otherwise looks for Speed; if neither exists,
            // an ArgumentException is thrown.
            FieldInfo fi = _type.GetField("_" + fieldName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (fi == null)
            {
                fi = _type.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                if (fi == null)
                {
                    throw new ArgumentException("Unhandled attribute", fieldName);
                }
            }

            return fi;
        } 
        #endregion
    }
}
