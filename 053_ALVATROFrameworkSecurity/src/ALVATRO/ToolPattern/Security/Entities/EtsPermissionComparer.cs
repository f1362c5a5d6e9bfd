namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;
    using System.Collections.Generic;

    using ALVATRO.ToolPattern;
    using ToolPattern.Security.Entities;

    /// <summary>
    /// The comparer.
    /// </summary>
    public class EtsPermissionComparer : IEqualityComparer<Pair<IUserRoleEntity, EtsPermissionEntity>>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object of type <paramref name="x"/> to compare.</param>
        /// <param name="y">The second object of type <paramref name="y"/> to compare.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public bool Equals(Pair<IUserRoleEntity, EtsPermissionEntity> x, Pair<IUserRoleEntity, EtsPermissionEntity> y)
        {
            // Two pairs are equal when they share the role id, the ets name and the permission id.
            // Every other field of either entity is ignored. A null First or Second in x or y
            // throws.
            return x.First.RoleId.Equals(y.First.RoleId) && x.Second.EtsName.Equals(y.Second.EtsName) && x.Second.PermissionId == y.Second.PermissionId;
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The
        ///                     <see cref="T:System.Object" />
        ///                      for which a hash code is to be returned.
        ///                 </param>
        ///                 <exception cref="T:System.ArgumentNullException">The type of <paramref name="obj" /> is a reference type and <paramref name="obj" /> is null.
        ///                 </exception>
        ///                 <filterpriority>2</filterpriority>
        public int GetHashCode(Pair<IUserRoleEntity, EtsPermissionEntity> obj)
        {
            // XOR of the same three fields that Equals compares, so equal pairs always hash the
            // same. Any change to Equals has to be matched here.
            return obj.First.RoleId.GetHashCode() ^ obj.Second.EtsName.GetHashCode() ^ obj.Second.PermissionId.GetHashCode();
        }
    }
}
