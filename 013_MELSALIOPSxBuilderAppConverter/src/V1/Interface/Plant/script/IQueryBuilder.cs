/*
 * Text builder with Append, formatted AppendLine, paired Push and Pop, and a read-only Level.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.script
{
    public interface IQueryBuilder
    {
        int Level { get; }

        void Append(string content);

        void AppendLine(string format, params object[] arguments);

        void Push();

        void Pop();

        string ToString();
    }
}
