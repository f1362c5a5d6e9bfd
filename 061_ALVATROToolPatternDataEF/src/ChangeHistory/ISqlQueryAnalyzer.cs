/*
 * Declares one yes-or-no check, HasDmlStatement, over a query string; implementers supply the
 * logic.
 */
namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public interface ISqlQueryAnalyzer
    {
        bool HasDmlStatement(string query);
    }
}
