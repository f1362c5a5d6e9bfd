/*
 * Supplies a sequence of mail contents, each with recipient, subject and body.
 */
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public interface IMailContentProvider
    {
        IEnumerable<IMailContent> GetMailContents();
    }
}
