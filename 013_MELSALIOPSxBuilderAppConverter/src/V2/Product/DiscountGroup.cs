/*
 * Keeps discount groups as a tree keyed by product code prefixes, where a node accepts a code when
 * its own code, with trailing zeros trimmed, is a prefix of that code. Add uses the recursive
 * Match to find the deepest accepting node. It then either merges the new group into a node with
 * the identical code or appends it under that deepest node. A group built with a discount of -1
 * has none of its own and takes one from the tree as it is added. Delete hands surviving children
 * back to a parent through the same Add path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class DiscountGroup : IDiscountGroup 
    {
        public const double NO_DISCOUNT_RATE = 1000;
        public const int NO_DISCOUNT_PERCENTAGE = 0;
        /// <summary>
        /// Passing -1 as a discount marks it undefined: the stored percentage then reads as 0 and
        /// IsDiscountDefined becomes false.
        /// </summary>
        public const int NO_DISCOUNT_VALUE = -1;

        private static readonly Regex AnyRemainingCharacter = new Regex(@"[a-z1-9]+");


        /// <summary>
        /// Direct sub-groups; FindBestMatch searches these when Match descends the tree.
        /// </summary>
        private List<IDiscountGroup> _Children;
        private bool _isDiscountDefined;
        private int _discount;


        #region Properties

        public string Code { get; private set; }
        public string Name { get; set; }
        public int Discount
        {
            get
            {
                return _discount;
            }
            set
            {
                if (value == NO_DISCOUNT_VALUE)
                {
                    _isDiscountDefined = false;
                    _discount = NO_DISCOUNT_PERCENTAGE; // Discount equals 0%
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
            get
            {
                return _isDiscountDefined;
            }
        }

        public IEnumerable<IDiscountGroup> Children
        {
            get
            {
                return _Children;
            }
        }

        #endregion

        #region Constructors

        public DiscountGroup(string code, string groupName, int sellingRate)
        {
            // Codes are upper-cased here and again in Match, so comparisons ignore case; a null
            // code makes this node accept any code, as a root does.
            Code = code != null ? code.ToUpperInvariant() : null;
            Name = groupName;
            Discount = sellingRate;


            _Children = new List<IDiscountGroup>();
        }
        #endregion

        #region Methods
        public IDiscountGroup Add(IDiscountGroup group, bool isBestMatchingGroup = false)
        {
            if (group == null) return null;

            // The caller has already found this node as the deepest match, so the group is
            // appended without searching again.
            if (isBestMatchingGroup)
            {
                if (!group.IsDiscountDefined)
                    group.Discount = Discount;

                _Children.Add(group);
                return group;
            }

            var match = Match(group.Code); // Get the best matching group for the new one.

            // In that case, this new group would overwrite an existing one.
            // The existing one would gain in information, then considered as a 'match'.
            if (match != null && match.Code == group.Code)
            {
                match.Name = group.Name;
                // An undefined discount keeps the existing group's one, or inherits this node's.
                match.Discount = group.IsDiscountDefined ? group.Discount : (match.IsDiscountDefined ? match.Discount : Discount);
                return match;
            }

            // There is really a match to consider.
            if (match != null)
            {
                var m = match.Match(group.Code);
                // The match is the deepest accepting node, possibly this node itself when no child
                // matches; the group becomes its direct child and inherits its discount if
                // undefined.
                match.Add(group, true);
            }
            // No match, we simply add the group here.
            else
            {
                // Reached only when this node's own code does not prefix the new code; the group
                // is still attached here.
                if (!group.IsDiscountDefined)
                    group.Discount = Discount;

                _Children.Add(group);
            }
            return group;
        }

        public void Delete(IDiscountGroup parent = null)
        {
            if (Name != null)
            {
                // Children that have a name are dropped together with their subtrees, so only
                // unnamed children are re-homed; when this node has no name, nothing is dropped.
                _Children.RemoveAll(d => d.Name != null);
            }

            if (parent == null || _Children.Count == 0)
                return;

            // Add the remaining child in the parent
            foreach (var child in _Children)
            {
                // Each survivor goes through the parent's normal Add, so it lands under the
                // deepest matching node or merges with a same-code group there.
                parent.Add(child);
            }
        }

        public IDiscountGroup Match(string partialCode) 
        {
            int score = 0;
            // Returns null when this node does not accept the code; otherwise it descends through
            // the best matching child until none matches and returns the deepest node.
            if (!Match(partialCode, this, out score))
                return null;
            var match = FindBestMatch(partialCode, _Children);
            return match != null ? match.Match(partialCode) : this;
        }

        #endregion


        private static bool Match(string partialCode, IDiscountGroup group, out int score)
        {
            score = 0;

            if (group.Code == null) return true;


            // Trailing zeros are ignored on both sides: group 'A100' becomes 'A1' and code 'A1200'
            // becomes 'A12', which starts with 'A1' and scores 2.
            var groupCode = group.Code.TrimEnd('0').ToUpperInvariant();
            var trimmedCode = partialCode.TrimEnd('0').ToUpperInvariant();

            // A code made only of zeros trims to nothing, so only groups without a code accept it.
            var result = trimmedCode.Length > 0 && trimmedCode.StartsWith(groupCode);

            // The score is the length of the matched prefix, so longer, more specific group codes
            // win in FindBestMatch.
            score = result ? groupCode.Length : 0;
            return result;
        }

        private static IDiscountGroup FindBestMatch(string partialCode, IEnumerable<IDiscountGroup> groupList)
        {
            // OrderByDescending is stable, so among children with equal scores the one added first
            // wins.
            var groups = groupList.Select(g => 
            { 
                var val = 0;
                DiscountGroup.Match(partialCode, g, out val);
                return new KeyValuePair<IDiscountGroup, int>(g, val); 
            }).OrderByDescending(k => k.Value);

            // An empty list yields a default pair with a null key and score 0, so it also returns
            // null; children without a code score 0 and are never chosen.
            var best = groups.FirstOrDefault().Key;

            // 0 means there was no match, so we return null to indicate that.
            if (groups.FirstOrDefault().Value == 0)
                return null;

            return best;
        }
    }
}
