/*
 * Checks GenericSecurityToken instances against the context store. The token's Guid must have a
 * stored entry, and the current UTC time must fall inside both the token's own window and the
 * stored entry's ValidTo. On expiry, the entry is removed from the store before the exception is
 * thrown, so later checks of the same token fail as not valid.
 */
namespace ALVATRO.Framework.Security
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IdentityModel.Policy;
    using System.IdentityModel.Selectors;
    using System.IdentityModel.Tokens;

    using ToolPattern.Security.Exceptions;

    public class GenericTokenAuthenticator : SecurityTokenAuthenticator
    {
        private ISecurityContextStoreProvider contextStoreProvider;

        public GenericTokenAuthenticator(ISecurityContextStoreProvider contextStoreProvider)
        {
            this.contextStoreProvider = contextStoreProvider;
        }

        protected override bool CanValidateTokenCore(SecurityToken token)
        {
            return token is GenericSecurityToken;
        }

        protected override ReadOnlyCollection<IAuthorizationPolicy> ValidateTokenCore(SecurityToken token)
        {
            ToolPattern.Requires.NotNull(token, "token");

            // Throws if Id is not Guid text, which GenericSecurityToken ids always are.
            var tokenId = new global::System.Guid(token.Id);

            var storedEntry = this.contextStoreProvider.GetStoredEntry(tokenId);
            if (storedEntry == null)
            {
                throw new TokenNotValidException();
            }


            var currentDate = System.DateTime.UtcNow;
            // Times are compared to UtcNow, so token dates must be UTC; with ValidTo 10:00 and now
            // 10:05, the entry is removed and TokenExpiredException follows.
            if (token.ValidFrom > currentDate || token.ValidTo < currentDate || storedEntry.ValidTo < currentDate)
            {
                this.contextStoreProvider.Remove(tokenId);
                throw new TokenExpiredException();
            }

            // Success grants no authorization policies, only acceptance of the token.
            return new List<IAuthorizationPolicy>().AsReadOnly();
        }
    }
}
