/*
 * Appends raw or formatted text, exposes a read-only Level alongside Push and Pop, and redeclares
 * ToString.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.script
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
