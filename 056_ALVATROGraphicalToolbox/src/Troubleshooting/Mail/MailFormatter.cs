/*
 * Fills placeholders in a mail template. Each parameter's Name is replaced in the message by its
 * current string value, in the order the parameters were added.
 */
using System.Text;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public class MailFormatter : IMailFormatter
    {
        public ParameterCollection Parameters { get; private set; }

        public MailFormatter(params IParameter[] parameters)
        {
            Parameters = new ParameterCollection();
            foreach (IParameter parameter in parameters)
            {
                // ParameterCollection is keyed by Name, so two parameters with the same name make
                // this throw ArgumentException.
                Parameters.Add(parameter);
            }
        }

        public string Format(string message)
        {
            var builder = new StringBuilder(message);
            foreach (IParameter parameter in Parameters)
            {
                // Replaces every occurrence. For example, with MachineNameParameter, "Sent from
                // {Machine}" becomes "Sent from " followed by the machine name. A parameter with a
                // null or empty Name makes StringBuilder.Replace throw. A value that contains a
                // later parameter's name gets replaced again.
                builder.Replace(parameter.Name, parameter.ToString());
            }
            return builder.ToString();
        }
    }
}
