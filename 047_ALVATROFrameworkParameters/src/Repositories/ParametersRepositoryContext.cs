/*
 * Unit of work over one ParametersContext: the repositories it hands out query and queue changes
 * on that context, and Commit submits them in one call between the base class's before and after
 * hooks. The context is replaced whenever a user logs in or out.
 */
using System.Data.Linq;
using Microsoft.Practices.ServiceLocation;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Parameters.Repositories
{
	public class ParametersRepositoryContext : RepositoryContextBase
	{
		private const string Parameters = "Parameters";
		
		private ParametersContext parametersContext;

		public ParametersRepositoryContext( ParametersContext context )
		{
			Requires.NotNull( context, "context" );

			parametersContext = context;
			// The security manager comes from ServiceLocator.Current, so a locator able to resolve
			// ISecurityManager must be set up before this constructor runs.
			ISecurityManager securityManager = ServiceLocator.Current.GetInstance<ISecurityManager>();
			securityManager.LoggedIn += OnLoggedIn;
			securityManager.LoggedOut += OnLoggedOut;
		}

		#region Overrides of RepositoryContext

		public override IRepository<TEntity, TIdentifier> GetRepository<TEntity, TIdentifier>()
		{
			return new ParametersRepository<TEntity, TIdentifier>( () => parametersContext );
		}

		public override void Commit()
		{
			OnBeforeCommit();

			parametersContext.SubmitChanges();

			OnAfterCommit();
		}

		public override void Rollback()
		{
		}
		#endregion

		/// <summary>
		/// Recreated so that no entity cached under the previous user carries over; repositories
		/// obtained earlier use the new context from then on.
		/// </summary>
		private void OnLoggedIn( object sender, SecurityEventArgs e )
		{
			parametersContext.Dispose();
			parametersContext = new ParametersContext( Parameters );
		}

		private void OnLoggedOut( object sender, SecurityEventArgs e )
		{
			// Changes that were queued but not yet committed are lost with the disposed context,
			// and the replacement always uses the connection string name "Parameters".
			parametersContext.Dispose();
			parametersContext = new ParametersContext( Parameters );
		}
	}
}
