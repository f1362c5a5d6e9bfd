/*
 * LINQ to SQL context for the parameter tables. Its connection string is resolved by name through
 * DefaultBootstrap, and its mapping is an XML file embedded in this assembly under this class's
 * namespace followed by ".ParametersMapping.xml".
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO;
using System.Reflection;
using ALVATRO.Framework.Parameters.Hosting;

namespace ALVATRO.Framework.Parameters.Repositories
{
	public class ParametersContext : DataContext
	{
		private static readonly string MappingResourceKey = typeof( ParametersContext ).Namespace + ".ParametersMapping.xml";

		public ParametersContext( string connectionStringName )
			: base( DefaultBootstrap.ConnectionString( connectionStringName ), GetMappingSource() )
		{
			LoadOptions = GetDataLoadOptions();
		}

		public static XmlMappingSource GetMappingSource()
		{
			Assembly assembly = Assembly.GetAssembly( typeof( ParametersContext ) );
			// The resource stream is disposed once FromStream has read the mapping.
			using ( Stream embeddedResource = assembly.GetManifestResourceStream( MappingResourceKey ) )
			{
				return XmlMappingSource.FromStream( embeddedResource );
			}
		}

		private static DataLoadOptions GetDataLoadOptions()
		{
			return new DataLoadOptions();
		}
	}
}
