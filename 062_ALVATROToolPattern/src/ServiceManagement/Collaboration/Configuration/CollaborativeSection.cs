/*
 * Configuration section with a "sessions" collection whose entries are written as <session>
 * elements and created as SessionElement. SessionsCollection uses each element object itself as
 * its key.
 */
using System.Configuration;

using ALVATRO.ToolPattern.Configuration.ConfigurationAccessor;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration
{
	[Unprotected]
	public class CollaborativeSection : ConfigurationSection
	{
		[ConfigurationProperty("sessions")]
		[ConfigurationCollection(typeof(SessionsCollection), AddItemName="session")]
		public SessionsCollection Sessions
		{
			get
			{
				return (SessionsCollection)this["sessions"];
			}
			set
			{
				this["sessions"] = value;
			}
		}
	}

	[ConfigurationCollection(typeof(SessionElement))]
	public class SessionsCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new SessionElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return element;
		}
	}
}
