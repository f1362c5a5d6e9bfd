using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.ProductCatalog.Product
{
    /// <summary>
    /// Node of the discount tree. A group with a null code is the root and matches every product
    /// code; other groups match codes that start with their code once trailing zeros are trimmed.
    /// </summary>
    public class DiscountGroup : IDiscountGroup
    {
        /// <summary>
        /// Not referenced here; "no discount" is signalled by NO_DISCOUNT_VALUE on input and stored
        /// as NO_DISCOUNT_PERCENTAGE.
        /// </summary>
        public const double NO_DISCOUNT_RATE = 1000;
        public const int NO_DISCOUNT_PERCENTAGE = 0;
        public const int NO_DISCOUNT_VALUE = -1;

        private List<IDiscountGroup> _Children;

        private bool _isDiscountDefined;

        private int _discount;

        public DiscountGroup( string code, string groupName, int sellingRate )
        {
            // Codes are upper-cased on entry so equality checks in Add compare like with like; a
            // null code is kept null so the group acts as a root.
            Code = code == null ? null : code.ToUpperInvariant();
            Name = groupName;
            Discount = sellingRate;
            _Children = new List<IDiscountGroup>();
        }

        public string Code { get; private set; }

        public string Name { get; set; }

        public int Discount
        {
            get { return _discount; }
            set
            {
                // -1 means "inherit": the group stores 0 and reports IsDiscountDefined false, so
                // Add can later copy the parent's discount into it.
                if ( value == NO_DISCOUNT_VALUE )
                {
                    _isDiscountDefined = false;
                    _discount = NO_DISCOUNT_PERCENTAGE;
                }
                else
                {
                    _isDiscountDefined = true;
                    _discount = value;
                }
            }
        }

        public bool IsDiscountDefined
        {
            get { return _isDiscountDefined; }
        }

        public IEnumerable<IDiscountGroup> Children
        {
            get { return _Children; }
        }

        /// <summary>
        /// Add group.
        /// </summary>
        /// <param name="isBestMatchingGroup">FALSE if (re-)adding a child element</param>
        /// <param name="group">New group</param>
        public IDiscountGroup Add( IDiscountGroup group, bool isBestMatchingGroup = false )
        {
            // A null group is ignored and null is returned instead of throwing.
            if ( group == null ) return null;

            // we know we are already best match
            if ( isBestMatchingGroup )
            {
                // The caller already chose this node as the deepest match, so the group is
                // attached without a further search.
                if ( !group.IsDiscountDefined ) group.Discount = Discount;
                _Children.Add( group );
                return group;
            }

            // Match returns null when this node itself does not match, so a non-root node can
            // reject a group from another series.
            IDiscountGroup bestMatchingGroup = Match( group.Code );

            // Same code already in the tree: the existing node is updated in place, so a group
            // added twice never makes a duplicate node.
            if ( bestMatchingGroup != null && bestMatchingGroup.Code == group.Code )
            {
                bestMatchingGroup.Name = group.Name;
                // An inheriting group takes this node's discount, not the discount of the matched
                // node.
                bestMatchingGroup.Discount = group.IsDiscountDefined ? group.Discount : Discount;
                return bestMatchingGroup;
            }

            if ( bestMatchingGroup != null )
            {
                // The return value is discarded; this call does not change the tree.
                bestMatchingGroup.Match( group.Code ); // reevaluate best matching
                bestMatchingGroup.Add( group, true ); // go to the better matching group and add the new
            }
            else
            {
                if ( !group.IsDiscountDefined ) group.Discount = Discount;
                _Children.Add( group );
            }

            return group;
        }

        /// <summary>
        /// Deletes group from (parent,child)-"Topology".
        /// Discount groups are no longer anonymous (value instead of name)
        /// they must be pseudonymous (name + value)
        /// </summary>
        /// <param name="parent">Group to append children</param>
        public void Delete( IDiscountGroup parent = null )
        {
            if ( Name != null )
            {
                // Only unnamed children survive when this group has a name; named subgroups are
                // removed together with it.
                _Children.RemoveAll( d => d.Name != null ); // delete all areas subgroups of this region that are not default
            }

            // With no parent the remaining children are dropped along with this group; with a
            // parent they are re-added there and placed again by prefix matching.
            if ( parent == null || _Children.Count == 0 ) return; // only parent == null disposes of any unnamed (value) unreferenced groups

            foreach ( IDiscountGroup child in _Children )
            {
                parent.Add( child );
            }
        }

        /// <summary>
        /// Returns the best matching group for a given input series.
        /// It starts with the root element since the root element is the parent of all best matching elements, it itself can remain unmatched
        /// Currently, returns NULL if current element does not match.
        /// </summary>
        public IDiscountGroup Match( string partialCode )
        {
            int cscore;
            // Depth-first descent: keep following the highest-scoring child until none scores
            // above zero, then this node is the most specific match.
            if ( !Match( partialCode, this, out cscore ) ) return null;

            IDiscountGroup bestMatchingChild = FindBestMatch( partialCode, _Children );
            if ( bestMatchingChild == null ) return this;
            return bestMatchingChild.Match( partialCode );
        }

        /// <summary>
        /// Checks if current group belongs to the any series described with pointCode and sets the quality of match value.
        /// Group WITH NO CODE MATCHES ANYTHING for example root group MATCHES all the time. root code matches all product codes.
        /// </summary>
        private static bool Match( string partialCode, IDiscountGroup group, out int score )
        {
            score = 0;

            if ( group.Code == null ) return true; // root group matches all the series

            // Trailing zeros are ignored, so "AB00" and "AB" denote the same series; a code of
            // only zeros becomes empty and matches every non-empty input.
            var groupCode = group.Code.TrimEnd( '0' ).ToUpperInvariant();
            var pointCode = partialCode.TrimEnd( '0' ).ToUpperInvariant();

            //	check if the input code is the same as the group code or a followup of the group code (substring started from 0)
            //	if so the -new- group is part of (a point of) the old group; continue checking in a next level

            bool isWithinInput = pointCode.Length > 0 && pointCode.StartsWith( groupCode );
            // Score is the trimmed group code length, so the longest prefix wins; e.g. input
            // "AB12" scores 2 against "AB" and 3 against "AB1".
            score = isWithinInput ? groupCode.Length : 0;

            return isWithinInput;
        }

        /// <summary>
        /// Returns the best match for a given code (only index for code!)
        /// </summary>
        /// <param name="groupList">list of groups to match directly which each other</param>
        static private IDiscountGroup FindBestMatch( string partialCode, IEnumerable<IDiscountGroup> groupList )
        {
            var scores = groupList.Select( g =>
            {
                int score;
                Match( partialCode, g, out score );
                return new KeyValuePair<IDiscountGroup, int>( g, score );
            } ).OrderByDescending( k => k.Value );

            // On an empty list FirstOrDefault yields a default pair with a null key and score 0,
            // so null is returned. On equal scores the first in list order wins, since
            // OrderByDescending keeps ties in order.
            IDiscountGroup bestMatchingChild = scores.FirstOrDefault().Key;
            return scores.FirstOrDefault().Value > 0 ? bestMatchingChild : null;
        }

        static readonly private Regex AnyRemainingCharacter = new Regex( "[a-z1-9]+" );
    }
}
