/*
 * Represents a token identified by a Guid, with a caller-supplied validity window and no keys.
 * Every public constructor goes through the protected one, which checks the id and parses it as a
 * Guid. The two-date constructor uses a freshly generated Guid, while the three-argument
 * constructor keeps an existing id, which is how a token is reissued under the same identity.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IdentityModel.Tokens;

    public class GenericSecurityToken : SecurityToken
    {
        private Guid _id;
        private DateTime _validFrom;
        private DateTime _validTo;

        public override string Id => this._id.ToString();

        public override DateTime ValidFrom => this._validFrom;

        public override DateTime ValidTo => this._validTo;

        public override ReadOnlyCollection<SecurityKey> SecurityKeys => GenericSecurityToken.EmptyReadOnlyCollection<SecurityKey>.Instance;

        protected GenericSecurityToken(string id)
        {
            ToolPattern.Requires.NotNullOrEmpty(id, "id");
            // new Guid throws FormatException for text that is not a Guid, so Id always returns
            // Guid.ToString()'s standard lowercase hyphenated form, which may differ from the
            // caller's text, for example braces or uppercase.
            this._id = new Guid(id);
        }

        public GenericSecurityToken(DateTime validFrom, DateTime validTo)
            : this(Guid.NewGuid().ToString())
        {
            this._validFrom = validFrom;
            this._validTo = validTo;
        }
  
        public GenericSecurityToken(string id, DateTime validFrom, DateTime validTo)
            : this(id)
        {
            this._validFrom = validFrom;
            this._validTo = validTo;
        }

        /// <summary>
        /// Holds one empty read-only list per element type, built once by the static constructor
        /// and shared by every token, so SecurityKeys allocates nothing per call.
        /// </summary>
        private static class EmptyReadOnlyCollection<T>
        {
            public static ReadOnlyCollection<T> Instance;

            static EmptyReadOnlyCollection()
            {
                GenericSecurityToken.EmptyReadOnlyCollection<T>.Instance = new ReadOnlyCollection<T>(new List<T>());
            }
        }
    }
}
