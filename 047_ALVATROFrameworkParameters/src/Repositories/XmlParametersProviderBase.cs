using System.Text;
using System.Xml;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.ToolPattern;
using Parameter = ALVATRO.Framework.Parameters.DomainModel.Parameter;

namespace ALVATRO.Framework.Parameters.Repositories
{
    /// <summary>
    /// Base class for a parameters provider that gets its parameter definitions from values
    /// found in an XML-file.
    /// </summary>
    public abstract class XmlParametersProviderBase : IParametersProvider
    {
        private XmlDocument parametersXml;
        private Encoding encoding;

        protected XmlParametersProviderBase()
        {
            this.parametersXml = new XmlDocument();
            // Stored values are node text, and GetValue turns that text into UTF-8 bytes.
            this.encoding = new UTF8Encoding();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            InitializeParameterXmlDocument(this.parametersXml);
        }

        /// <summary>
        /// Gets the <see cref="Value"/> representing the
        /// value of the specified parameter for the specified <see cref="ScopeBase"/>
        /// and <see cref="ValueId"/>.
        /// </summary>
        /// <param name="parameter">The <see cref="Parameter"/>.</param>
        /// <param name="scope">The <see cref="ScopeBase"/>.</param>
        /// <param name="valueId">The <see cref="ValueId"/>.</param>
        /// <returns>
        /// The <see cref="Value"/> or <see langword="null"/> if
        /// such value node does not exist.
        /// </returns>
        public Value GetValue(Parameter parameter, ScopeBase scope, ValueId valueId)
        {
            Requires.NotNull(parameter, "parameter");
            Requires.NotNull(scope, "scope");
            Requires.NotNull(valueId, "valueId");

            // Names are inserted into the XPath unescaped, so a name containing an apostrophe
            // makes an invalid query.
            string xpath = GetXPathQuery(parameter, scope, valueId);

            XmlNode valueNode = this.parametersXml.SelectSingleNode(xpath);
            if (valueNode != null)
            {
                // The first matching node wins if the same scope, parameter and owner appear more
                // than once.
                return new Value
                {
                    Parameter = parameter,
                    Scope = scope,
                    ValueId = valueId,
                    SerializedValue = this.encoding.GetBytes(valueNode.InnerText)
                };
            }

            return null;
        }

        /// <summary>
        /// Sets the specified <paramref name="value"/> for its parameter, scope and value id,
        /// and persists the parameter storage.
        /// </summary>
        /// <param name="value">The Value.</param>
        public void SetValue(Value value)
        {
            Requires.NotNull(value, "value");

            // Builds any missing scope, parameter and value elements, so a set on an empty
            // document gives /parametersValues/scope/parameter/value.
            XmlNode valueNode = GetOrCreateValueNode(value.Parameter, value.Scope, value.ValueId);

            UTF8Encoding encoding = new UTF8Encoding();

            // Bytes are read back as UTF-8 text, so only text-encodable serialized values survive
            // a round trip.
            valueNode.InnerText = encoding.GetString(value.SerializedValue);

            // Every set writes the whole document; ResetValue saves only when it removes a node.
            SaveParameters(this.parametersXml);
        }

        private XmlNode GetOrCreateValueNode(Parameter parameter, ScopeBase scope, ValueId valueId)
        {
            Requires.NotNull(parameter, "parameter");
            Requires.NotNull(scope, "scope");
            Requires.NotNull(valueId, "valueId");

            XmlNode scopeNode = this.parametersXml.SelectSingleNode(string.Format("/{1}/scope[@name='{0}']", scope.Name, "parametersValues"));

            if (scopeNode == null)
            {
                scopeNode = this.parametersXml.CreateNode(XmlNodeType.Element, "scope", string.Empty);

                XmlAttribute nameAttribute = this.parametersXml.CreateAttribute("name");
                nameAttribute.Value = scope.Name;

                scopeNode.Attributes.Append(nameAttribute);

                // Assumes the root element exists, which each InitializeParameterXmlDocument
                // override puts in place.
                this.parametersXml.SelectSingleNode(string.Format("/{0}", "parametersValues")).AppendChild(scopeNode);
            }

            XmlNode parameterNode = scopeNode.SelectSingleNode(string.Format("parameter[@name='{0}']", parameter.Name));

            if (parameterNode == null)
            {
                parameterNode = this.parametersXml.CreateNode(XmlNodeType.Element, "parameter", string.Empty);

                XmlAttribute nameAttribute = this.parametersXml.CreateAttribute("name");
                nameAttribute.Value = parameter.Name;

                parameterNode.Attributes.Append(nameAttribute);

                scopeNode.AppendChild(parameterNode);
            }

            XmlNode valueNode = parameterNode.SelectSingleNode(string.Format("value[@owner='{0}']", valueId.Key));

            if (valueNode == null)
            {
                valueNode = this.parametersXml.CreateNode(XmlNodeType.Element, "value", string.Empty);

                XmlAttribute ownerAttribute = this.parametersXml.CreateAttribute("owner");
                ownerAttribute.Value = valueId.Key;

                valueNode.Attributes.Append(ownerAttribute);

                parameterNode.AppendChild(valueNode);
            }

            return valueNode;
        }

        /// <summary>
        /// Removes the node of the specified <paramref name="value"/> for its parameter, scope and value id,
        /// if such a node exists.
        /// </summary>
        /// <param name="value">The <see cref="Value"/> to reset.</param>
        public void ResetValue(Value value)
        {
            Requires.NotNull(value, "value");

            string xpath = GetXPathQuery(value.Parameter, value.Scope, value.ValueId);

            XmlNode valueNode = this.parametersXml.SelectSingleNode(xpath);
            if (valueNode != null)
            {
                valueNode.ParentNode.RemoveChild(valueNode);
                SaveParameters(this.parametersXml);
            }
        }

        private string GetXPathQuery(Parameter parameter, ScopeBase scope, ValueId valueId)
        {
            Requires.NotNull(parameter, "parameter");
            Requires.NotNull(scope, "scope");
            Requires.NotNull(valueId, "valueId");

            // For example, scope "User", parameter "Color" and key "k" give
            // /parametersValues/scope[@name='User']/parameter[@name='Color']/value[@owner='k'].
            return string.Format("/{3}/scope[@name='{0}']/parameter[@name='{1}']/value[@owner='{2}']", scope.Name, parameter.Name, valueId.Key, "parametersValues");
        }

        /// <summary>
        /// Initializes the parameter XML document.
        /// </summary>
        /// <param name="parametersXml">The parameter XML document.</param>
        protected abstract void InitializeParameterXmlDocument(XmlDocument parametersXml);

        /// <summary>
        /// Persists the XML representation of the parameter storage.
        /// </summary>
        /// <param name="parametersXml">The default parameters XML.</param>
        protected abstract void SaveParameters(XmlDocument parametersXml);

        public string Name { get; set; }
    }
}
