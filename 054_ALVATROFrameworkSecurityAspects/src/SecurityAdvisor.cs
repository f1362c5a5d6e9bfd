/*
 * Gathers the permission checks for one method and has the weaver insert a demand for them at the
 * start of the method body. SetAttribute turns each SecureAttributeBase it receives into an
 * EtsPermissionEntity and skips exact duplicates. AddAdvices then hands the gathered entities to
 * SecurityInjector.WeaveDemand through a before-body boundary advice. The collection is created
 * only in SetAttribute, so AddAdvices expects at least one security attribute to have been set
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects;
using ALVATRO.ToolPattern.Aspects.Advices;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Entities;

namespace ALVATRO.Framework.Security.Aspects
{
    /// <summary>
    /// SecurityAdvisor
    /// </summary>
    public class SecurityAdvisor : IAdvisor<SecurityInjector>
    {
        private readonly MethodDefDeclaration method;

        /// <summary>
        /// Null until the first security attribute arrives; it then holds distinct (name,
        /// permission id, value) triples.
        /// </summary>
        private ICollection<EtsPermissionEntity> etsPermissionCollection;

        internal SecurityAdvisor(MethodDefDeclaration method)
        {
            this.method = method;
        }

        public void RefineAttributes()
        {
        }

        public void AddAdvices(Weaver weaver, SecurityInjector injector)
        {
            weaver.AddMethodLevelAdvice(
                new MethodBoundaryAdvice(0) { WeaveBefore = writer => injector.WeaveDemand(writer, etsPermissionCollection.ToArray()) },
                new[] { method },
                JoinPointKinds.BeforeMethodBody,
                null);
        }

        public void SetAttribute(object attribute)
        {
            var securityAttribute = attribute as SecureAttributeBase;
            if (securityAttribute != null)
            {
                if (etsPermissionCollection == null)
                {
                    etsPermissionCollection = new List<EtsPermissionEntity>();
                }

                // Without an explicit Ets, the entry is named after the method and gets value 1
                // (RunPermission), and the attribute's PermissionValue is ignored; the permission
                // id always comes from the attribute.
                var etsName = !string.IsNullOrEmpty(securityAttribute.Ets)
                                  ? securityAttribute.Ets
                                  : GetMethodName(method);
                const int RunPermission = 0x00000001;
                var permissionValue = !string.IsNullOrEmpty(securityAttribute.Ets)
                                          ? securityAttribute.PermissionValue
                                          : RunPermission;
                var ep = new EtsPermissionEntity(etsName, securityAttribute.Permission, permissionValue);
                // An entry that matches an existing one in all three fields is not added, so
                // repeating the same attribute yields one check.
                if (etsPermissionCollection.FirstOrDefault(
                    e => e.EtsName.Equals(ep.EtsName) && e.PermissionId == ep.PermissionId && e.PermissionValue == ep.PermissionValue) == null)
                {
                    etsPermissionCollection.Add(ep);
                }
            }
        }

        /// <summary>
        /// Removes the first matching accessor prefix, so get_Balance becomes Balance, and maps an
        /// instance constructor to its type name; other names, including .cctor, are returned
        /// unchanged.
        /// </summary>
        private string GetMethodName(MethodDefDeclaration method)
        {
            var prefixes = new[]{"get_", "set_", "add_", "remove_"};
            string name = method.Name;
            foreach (string pfx in prefixes)
            {
                if (name.StartsWith(pfx))
                {
                    return name.Substring(pfx.Length);
                }
            }

            if (name.Equals(".ctor"))
            {
                name = method.DeclaringType.Name;
            }

            return name;
        }
    }
}
