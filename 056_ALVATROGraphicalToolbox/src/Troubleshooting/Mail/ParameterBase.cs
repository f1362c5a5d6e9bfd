/*
 * Base for mail template placeholders: each parameter has a Name to search for and produces its
 * text through ToString, which calls the subclass's GetValue. The fixed-name subclasses expand to
 * the application domain name or the machine name. The HTML subclasses render a link, or text with
 * line breaks, and their Name is set by the caller.
 */
using System;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public abstract class ParameterBase : IParameter
    {
        #region Properties

        public virtual string Name { get; set; }

        #endregion

        #region Public methods

        public override string ToString()
        {
            // Called on each Format, so values are computed at that moment; GetValue must not
            // return null or this throws NullReferenceException.
            return GetValue().ToString();
        }

        #endregion

        #region Protected methods

        protected abstract object GetValue();

        #endregion

        #region Default constructor

        // Force default constructor

        protected ParameterBase()
        {
        }

        #endregion
    }

    public class ApplicationNameParameter : ParameterBase
    {
        public override string Name
        {
            get { return "{Application}"; }
            // Name is the key in ParameterCollection, so fixed-name parameters reject any change
            // to it.
            set { throw new NotSupportedException(); }
        }

        protected override object GetValue()
        {
            return AppDomain.CurrentDomain.FriendlyName;
        }
    }

    public class HtmlLinkParameter : ParameterBase
    {
        public string Url { get; set; }

        public string Content { get; set; }

        protected override object GetValue()
        {
            // Uses the URL as link text when Content is null or empty, so Url "x" with no Content
            // gives <a href="x">x</a>. Url and Content are inserted as they are.
            return string.Format("<a href=\"{0}\">{1}</a>", Url, string.IsNullOrEmpty(Content) ? Url : Content);
        }
    }

    public class HtmlTextParameter : ParameterBase
    {
        #region Properties

        public string Text { get; set; }

        #endregion

        #region Protected methods

        protected override object GetValue()
        {
            // Null or empty text expands to an empty string instead of failing.
            if (string.IsNullOrEmpty(Text)) return string.Empty;
            // Only Environment.NewLine sequences become <br />. On Windows, "a\r\nb" gives "a<br
            // />b", while a lone "\n" stays as it is.
            return Text.Replace(Environment.NewLine, "<br />");
        }

        #endregion
    }

    public class MachineNameParameter : ParameterBase
    {
        public override string Name
        {
            get { return "{Machine}"; }
            set { throw new NotSupportedException(); }
        }

        protected override object GetValue()
        {
            return Environment.MachineName;
        }
    }
}
