/*
 * Combines several boolean UI contexts into one boolean that is recomputed whenever any inner
 * context raises DataChanged. The constructor copies the contexts into its own list, subscribes to
 * each one and then refreshes. AddContext extends the list later in the same way. Each refresh
 * calls Query, which folds the inner values in list order with And or Or.
 */
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    /// <summary>
    /// Type of aggregation
    /// </summary>
    public enum AggregateType
    {
        /// <summary>
        ///  And aggregation
        /// </summary>
        And, 

        /// <summary>
        /// Or aggregation
        /// </summary>
        Or
    };

    public class AggregateUIContext : UIContext<bool>
    {
        /// <summary>
        /// A private copy, so later changes to the caller's sequence do not change what is
        /// aggregated.
        /// </summary>
        private readonly List<IUIContext<bool>> contexts;

        /// <summary>
        /// Gets the type of aggregtion
        /// </summary>
        public AggregateType AggregateType { get; private set; }      

        public AggregateUIContext(IEnumerable<IUIContext<bool>> contexts) : this(contexts, AggregateType.And)
        {
        }

        public AggregateUIContext(IEnumerable<IUIContext<bool>> contexts, AggregateType aggregateType)
        {
            Requires.NotNullOrNullElements(contexts, "contexts");

            this.contexts = new List<IUIContext<bool>>(contexts);
            AggregateType = aggregateType;

            foreach ( var context in this.contexts )
            {
                context.DataChanged += this.OnInnerContextDataChanged;
            }

            // Runs after every subscription is made, so Data holds the aggregate from construction
            // on.
            this.Refresh();
        }

        public void AddContext(IUIContext<bool> context)
        {
            Requires.NotNull(context, "context");

            this.contexts.Add(context);
            context.DataChanged += this.OnInnerContextDataChanged;
            // Refreshes at once so the new context's current value counts without waiting for it
            // to change.
            this.Refresh();
        }

        protected override object Query()
        {
            return AggregateValue();
        }

        private void OnInnerContextDataChanged(object sender, System.EventArgs args)
        {
            this.Refresh();
        }

        private bool AggregateValue()
        {
            // Stays null until the first context seeds it. For example, Or over false, true gives
            // false, then false | true = true.
            bool? data = null;
            foreach ( var context in this.contexts )
            {
                var currentData = context.Data;
                if ( data != null )
                {
                    if ( AggregateType == AggregateType.And )
                    {
                        data &= currentData;
                    }
                    else if ( AggregateType == AggregateType.Or )
                    {
                        data |= currentData;
                    }
                }
                else
                {
                    data = currentData;
                }
            }

            // With no contexts, data stays null and the result is true for both And and Or.
            return data ?? true;
        }
    }
}
