// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// ObjectBuilder2 build context, strategies and the staged strategy chain.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>The state of one build: the key requested, the key being built and the object so far.</summary>
    public interface IBuilderContext
    {
        /// <summary>The key as requested, before any type mapping.</summary>
        NamedTypeBuildKey OriginalBuildKey { get; }

        /// <summary>The key being built; the mapping stage replaces it by the mapped key.</summary>
        NamedTypeBuildKey BuildKey { get; set; }

        /// <summary>The object built so far (or passed to BuildUp); the result of the build.</summary>
        object Existing { get; set; }

        /// <summary>Set by a strategy to stop the remaining strategies of the chain.</summary>
        bool BuildComplete { get; set; }

        IPolicyList Policies { get; }

        /// <summary>Runs a separate build of another key in the same container and returns its result.</summary>
        object NewBuildUp(NamedTypeBuildKey newBuildKey);

        /// <summary>As <see cref="NewBuildUp(NamedTypeBuildKey)"/>; the block may adjust the new context first.</summary>
        object NewBuildUp(NamedTypeBuildKey newBuildKey, Action<IBuilderContext> childCustomizationBlock);
    }

    public static class BuilderContextExtensions
    {
        public static TResult NewBuildUp<TResult>(this IBuilderContext context)
        {
            return (TResult)context.NewBuildUp(new NamedTypeBuildKey(typeof(TResult), null));
        }
    }

    /// <summary>
    /// One step of the build chain. PreBuildUp runs in stage order; PostBuildUp runs in reverse
    /// order for every strategy whose PreBuildUp ran.
    /// </summary>
    public interface IBuilderStrategy
    {
        void PreBuildUp(IBuilderContext context);

        void PostBuildUp(IBuilderContext context);

        void PreTearDown(IBuilderContext context);

        void PostTearDown(IBuilderContext context);
    }

    /// <summary>Strategy base with do-nothing steps.</summary>
    public abstract class BuilderStrategy : IBuilderStrategy
    {
        public virtual void PreBuildUp(IBuilderContext context)
        {
        }

        public virtual void PostBuildUp(IBuilderContext context)
        {
        }

        public virtual void PreTearDown(IBuilderContext context)
        {
        }

        public virtual void PostTearDown(IBuilderContext context)
        {
        }
    }

    /// <summary>
    /// Strategies grouped by stage. A child container's chain also runs the strategies of its
    /// parent's chain (parent's first within each stage).
    /// </summary>
    public class StagedStrategyChain<TStageEnum>
    {
        private readonly StagedStrategyChain<TStageEnum> innerChain;
        private readonly List<IBuilderStrategy>[] stages;

        internal StagedStrategyChain(StagedStrategyChain<TStageEnum> innerChain)
        {
            this.innerChain = innerChain;
            stages = new List<IBuilderStrategy>[Enum.GetValues(typeof(TStageEnum)).Length];
            for (int i = 0; i < stages.Length; i++)
            {
                stages[i] = new List<IBuilderStrategy>();
            }
        }

        public void AddNew<TStrategy>(TStageEnum stage) where TStrategy : IBuilderStrategy, new()
        {
            Add(new TStrategy(), stage);
        }

        public void Add(IBuilderStrategy strategy, TStageEnum stage)
        {
            stages[Convert.ToInt32(stage)].Add(strategy);
        }

        internal void Clear()
        {
            foreach (var stage in stages)
            {
                stage.Clear();
            }
        }

        internal List<IBuilderStrategy> MakeStrategyList()
        {
            var result = new List<IBuilderStrategy>();
            for (int i = 0; i < stages.Length; i++)
            {
                AddStage(result, i);
            }
            return result;
        }

        private void AddStage(List<IBuilderStrategy> result, int stage)
        {
            innerChain?.AddStage(result, stage);
            result.AddRange(stages[stage]);
        }
    }
}
