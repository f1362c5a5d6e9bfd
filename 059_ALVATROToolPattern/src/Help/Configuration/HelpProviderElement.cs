/*
 * Describes the configured help provider: a key, a location string and a Type read from a type
 * name. As in the section class, the three properties are created once in the static constructor
 * and returned through the Properties override. That collection, not the attributes on the
 * properties, governs how the element is read and validated.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Help.Configuration
{
	public class HelpProviderElement : ConfigurationElement
	{
		#region Constants

		private const string KeyPropertyName = "key";
		private const string LocationPropertyName = "location";
		private const string TypePropertyName = "type";

		#endregion

		#region Fields

		private static readonly ConfigurationPropertyCollection properties;
		private static readonly ConfigurationProperty KeyProperty;
		private static readonly ConfigurationProperty LocationProperty;
		private static readonly ConfigurationProperty TypeProperty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="Properties"/> of the service defined in configuration.
		/// </summary>
		/// <value>
		/// The <see cref="Properties"/> of the service.
		/// </value>
		/// <seealso cref="ConfigurationPropertyCollection"/>
		protected override ConfigurationPropertyCollection Properties
		{
			// Every instance returns the same static collection, so the properties are registered
			// only once.
			get { return properties; }
		}

		[ConfigurationProperty(KeyPropertyName, IsKey = true, IsRequired = true)]
		public string Key
		{
			get { return (string)base[KeyProperty]; }
			set { base[KeyProperty] = value; }
		}

		[ConfigurationProperty(LocationPropertyName, IsRequired = true)]
		public string Location
		{
			get { return (string)base[LocationProperty]; }
			set { base[LocationProperty] = value; }
		}

		[ConfigurationProperty(TypePropertyName, IsRequired = true)]
		[TypeConverter(typeof(System.Configuration.TypeNameConverter))]
		public Type Type
		{
			// The cast holds because TypeProperty is declared with typeof(Type) and a converter
			// that yields a Type.
			get { return (Type)base[TypeProperty]; }
			set { base[TypeProperty] = value; }
		}

		#endregion

		#region Constructors

		static HelpProviderElement()
		{
			properties = new ConfigurationPropertyCollection();
			// Key is registered with IsKey alone, so the runtime property itself carries no
			// IsRequired option.
			KeyProperty = new ConfigurationProperty(KeyPropertyName, typeof(string), null, ConfigurationPropertyOptions.IsKey);
			LocationProperty = new ConfigurationProperty(LocationPropertyName, typeof(string), null, ConfigurationPropertyOptions.IsRequired);
			// The converter passed here is the one the prebuilt property uses to turn the
			// attribute text into a Type.
			TypeProperty = new ConfigurationProperty(TypePropertyName, typeof(Type), null, Converters.TypeName, null, ConfigurationPropertyOptions.IsRequired);

			properties.Add(KeyProperty);
			properties.Add(LocationProperty);
			properties.Add(TypeProperty);
		}

		#endregion
	}
}
