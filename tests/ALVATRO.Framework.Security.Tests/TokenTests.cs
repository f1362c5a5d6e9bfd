/*
 * Checks that the token provider issues and renews tokens, and how the authenticator judges tokens
 * against an in-memory context store. Most facts put a token into the store with a store validity
 * of their own. This way the token's own window and the store entry's validity can be expired
 * separately. The facts expect the authenticator to reject unknown tokens as not valid. They
 * expect tokens that are expired by either measure to be rejected as expired and dropped from the
 * store.
 */
using System;
using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Exceptions;
using Xunit;

namespace ALVATRO.Framework.Security.Tests
{
    /// <summary>
    /// Issuing and renewing tokens, and their validation against the context store.
    /// </summary>
    public class TokenTests
    {
        /// <summary>
        /// Passed to the provider as its default window length; facts compare token spans against
        /// it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(20);

        private readonly GenericTokenProvider provider = new GenericTokenProvider(Timeout);
        private readonly SecurityContextMemoryStoreProvider store = new SecurityContextMemoryStoreProvider();

        /// <summary>
        /// A minimal context that only carries its token, so the store has something to hold.
        /// </summary>
        private class Context : ISecurityContext
        {
            public SecurityToken Token { get; set; }
        }

        /// <summary>
        /// Stores the token with a context until validTo and hands the same token back, so a fact
        /// can issue and store in one expression.
        /// </summary>
        private SecurityToken Stored(SecurityToken token, DateTime validTo)
        {
            this.store.Store(token, new Context { Token = token }, null, validTo);
            return token;
        }

        [Fact]
        public void IssuedTokenHoldsForTheDefaultTimeoutFromNow()
        {
            var before = DateTime.UtcNow;

            var token = this.provider.GetToken();

            Assert.IsType<GenericSecurityToken>(token);
            // Bracketing ValidFrom between the time before the call and the time after it shows
            // the window starts at issue.
            Assert.InRange(token.ValidFrom, before, DateTime.UtcNow);
            Assert.Equal(Timeout, token.ValidTo - token.ValidFrom);
        }

        [Fact]
        public void RenewedTokenKeepsItsIdWithAWindowStartingAtTheRenewal()
        {
            // The window ended an hour ago, so a renewal that merely extended it would fail the
            // next assertions.
            var token = new GenericSecurityToken(DateTime.UtcNow.AddHours(-2), DateTime.UtcNow.AddHours(-1));

            var renewed = this.provider.RenewToken(token);

            Assert.Equal(token.Id, renewed.Id);
            // The new window starts after the old end, that is at renewal time, and again lasts
            // the full timeout.
            Assert.True(renewed.ValidFrom > token.ValidTo);
            Assert.Equal(Timeout, renewed.ValidTo - renewed.ValidFrom);
        }

        [Fact]
        public void StoredTokenInItsWindowIsValid()
        {
            var token = this.Stored(this.provider.GetToken(), DateTime.UtcNow.AddMinutes(5));

            var policies = new GenericTokenAuthenticator(this.store).ValidateToken(token);

            // A valid token yields an empty policy collection rather than an exception.
            Assert.Empty(policies);
        }

        [Fact]
        public void TokenMissingFromTheStoreIsNotValid()
        {
            var token = this.provider.GetToken();

            // Never stored, so the failure is "not valid" rather than "expired".
            Assert.Throws<TokenNotValidException>(() => new GenericTokenAuthenticator(this.store).ValidateToken(token));
        }

        [Fact]
        public void TokenPastItsWindowHasExpiredAndIsDroppedFromTheStore()
        {
            // The token's window ended ten minutes ago, while its store entry has five minutes
            // left, so only the token's own window has run out.
            var token = this.Stored(new GenericSecurityToken(DateTime.UtcNow.AddMinutes(-30), DateTime.UtcNow.AddMinutes(-10)), DateTime.UtcNow.AddMinutes(5));
            var authenticator = new GenericTokenAuthenticator(this.store);

            Assert.Throws<TokenExpiredException>(() => authenticator.ValidateToken(token));
            // The store is keyed by the Guid parsed from the token id. The first validation
            // removed the entry, so the second call sees a missing token.
            Assert.False(this.store.ContainsContext(new Guid(token.Id)));
            Assert.Throws<TokenNotValidException>(() => authenticator.ValidateToken(token));
        }

        [Fact]
        public void StoreEntryPastItsValidityExpiresATokenStillInItsWindow()
        {
            // The reverse case: the token's window is current, but its store entry ended a minute
            // ago.
            var token = this.Stored(this.provider.GetToken(), DateTime.UtcNow.AddMinutes(-1));

            Assert.Throws<TokenExpiredException>(() => new GenericTokenAuthenticator(this.store).ValidateToken(token));
        }

        [Fact]
        public void StoringDropsTheContextsWhoseValidityHasEnded()
        {
            // Its store validity ended a minute ago; storing the next token is what is expected to
            // prune it.
            var expired = this.Stored(this.provider.GetToken(), DateTime.UtcNow.AddMinutes(-1));

            var current = this.Stored(this.provider.GetToken(), DateTime.UtcNow.AddMinutes(5));

            Assert.False(this.store.ContainsContext(new Guid(expired.Id)));
            Assert.True(this.store.ContainsContext(new Guid(current.Id)));
        }
    }
}
