/*
 * Contract for a per-method advisor parameterized by the injector type it uses to weave advice.
 */
using PostSharp.Sdk.CodeWeaver;

namespace ALVATRO.ToolPattern.Aspects
{
    public interface IAdvisor<TInjector>
    {
        void RefineAttributes();
        void AddAdvices(Weaver weaver, TInjector injector);
        void SetAttribute(object attribute);
    }
}
