/*
 * Base for legacy models that implements IModel with Init, Load, Save and Generate all returning
 * true and doing nothing until a subclass overrides them. It records a target object and its
 * runtime type. The protected constructor targets the instance itself, while the public one
 * targets the object it is given.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses
{
    public class LegacyModelBase : IModel
    {
        private readonly Type _type;
        protected LegacyModelBase()
        {
            _type = GetType();
            _target = this;
        }

        public LegacyModelBase(object t)
        {
            // The object passed in must not be null, since GetType is called on it here.
            _type = t.GetType();
            _target = t;
        }

        /// <summary>
        /// The field initializer runs before either constructor body, so every instance reads the
        /// application logger at construction time.
        /// </summary>
        private ILogger _log = ApplicationContext.Logger;

        private object _target;

        public virtual bool Init(string configurationFileName)
        {
            return true;
        }

        public virtual bool Load(string fileName)
        {
            return true;
        }

        public virtual bool Save(string fileName)
        {
            return true;
        }

        public virtual bool Generate(string fileName)
        {
            return true;
        }
    }
}
