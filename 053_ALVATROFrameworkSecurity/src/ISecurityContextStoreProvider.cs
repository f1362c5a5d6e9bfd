using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// Interface to store, retrieve and delete security contexts
    /// </summary>
    public interface ISecurityContextStoreProvider
    {
        /// <summary>
        /// Store the security context
        /// </summary>
        /// <param name="token">Security token</param>
        /// <param name="context">Security context</param>
        /// <param name="credentials">Authentication credentials</param>
        /// <param name="validTo">Date until security context is valid</param>
        void Store(SecurityToken token, ISecurityContext context, IAuthenticationCredentials credentials, DateTime validTo);

        /// <summary>
        /// Remove a stored security context
        /// </summary>
        /// <param name="tokenId">Security token id of the stored context</param>
        void Remove(Guid tokenId);

        /// <summary>
        /// Get a stored context entry by a token
        /// </summary>
        /// <param name="token">Security token</param>
        /// <returns>Context entry</returns>
        ContextStoreEntry GetStoredEntry(SecurityToken token);

        /// <summary>
        /// Get a stored context entry by a token id
        /// </summary>
        /// <param name="tokenId">Security token id of the stored context</param>
        /// <returns>Context entry</returns>
        ContextStoreEntry GetStoredEntry(Guid tokenId);
        
        /// <summary>
        /// Get a collection of stored keys
        /// </summary>
        /// <returns>Collection of keys</returns>
        IEnumerable<Guid> GetAllKeys();
        
        /// <summary>
        /// Get all the stored context entries
        /// </summary>
        /// <returns>Collection of context entries</returns>
        IEnumerable<ContextStoreEntry> GetAllEntries();
        
        /// <summary>
        /// Indicates if security context is contained in the context store provider
        /// </summary>
        /// <param name="tokenId">Security token id of the stored context</param>
        /// <returns>True if securiy context is contained, false otherwise</returns>
        bool ContainsContext(Guid tokenId);
    }
}
