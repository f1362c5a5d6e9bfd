using System.Configuration;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration
{
	/// <summary>
	/// One &lt;session&gt; of the "collaboration" section: the session name and the configuration
	/// file (in its directory) whose "unity" section configures the session's container; the
	/// values of a <see cref="SessionConfiguration"/>.
	/// </summary>
	public class SessionElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsRequired = true)]
		public string Name
		{
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}

		[ConfigurationProperty("configFileName", IsRequired = true)]
		public string ConfigFileName
		{
			get { return (string)this["configFileName"]; }
			set { this["configFileName"] = value; }
		}

		[ConfigurationProperty("directory", DefaultValue = "")]
		public string Directory
		{
			get { return (string)this["directory"]; }
			set { this["directory"] = value; }
		}
	}
}
