namespace ALVATRO.ToolPattern.Hosting
{
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// Defines functionality for an environment, which may require deployment.
    /// </summary>
    public interface IEnvironment
    {
        /// <summary>Gets the product name [Assembly:AssemblyProduct or application file name].</summary>
        /// <value>The product name.</value>
        string ApplicationName { get; }

        /// <summary>Gets the product version [Assembly:AssemblyVersion or application version defined].</summary>
        /// <value>The product version.</value>
        string ApplicationVersion { get; }

        /// <summary>Gets the product manufacturer [Assembly: AssemblyCompany or application manufacturer defined].</summary>
        /// <value>The manufacturer.</value>
        string ApplicationManufacturer { get; }

        /// <summary>
        /// Gets application base directory that app is running in.
        /// </summary>
        /// <returns>Application base directory.</returns>
        string BaseDirectory { get; }

        /// <summary>
        /// Gets the path to the directory that is available for all users for the application to store common documents or application data.
        /// </summary>
        /// <returns>The full path to common folder for user or empty string if it cannot be found for some reason.</returns>
        string CommonApplicationDataPath { get; }

        /// <summary>
        /// Gets the path to the directory that is assigned to the current non-roamed user's for the application to store user or application settings.
        /// </summary>
        /// <returns>The full path to the user specific application settings folder.</returns>
        string UserSettingsPath { get; }

        /// <summary>
        /// Gets the path to the My Documents directory that is assigned to the current user for the application to store non-roamed user document or application retrive source docuemnts.
        /// </summary>
        /// <returns>The full path to the non-roamed user specific My Documents folder.</returns>
        string UserMyDocumentsPath { get; }

        /// <summary>
        /// Gets the path to the folder assigned to a current user to stores root user folder for temporary documents or application data.
        /// </summary>
        /// <returns>The full path to the user specific folder to be used for temporary files.</returns>
        string TemporaryFilesPath { get; }

        /// <summary>
        /// Gets a collection of strings with installation parameters.
        /// </summary>
        /// <value>The collection of installation parameters.</value>
        /// <remarks>
        /// <para>Installation parameters provide information about intallation of the application on the host machine and from where it was deployed, and by whom the deployment was done. Content of <see cref="InstallParams"/> is optional and may be empty therefore use null check first.</para>
        /// <para>Arguments consist of key value pairs and additional entries compatibile with Application Blocks for .Net application configuration. Typiaclly are used for following keys: UpdateSiteUrl specifying to the URL of the update site that can be used to resolve for the newer product version to download, configSecKey and configSecIv specify the key and initilazation vector strings for retriving the in protected configuration file with connection strings for authentication and other secured entries.</para>
        /// <para>Note that installation parameters are actually collection of strings, therefore any other information passed with collection is encoded as string in arelady declared format e.g. keys passed as XML, etc.</para>
        /// </remarks>
        NameValueCollection InstallParams { get; }

        /// <summary>
        /// Gets a collection of objects transferrable to user session.
        /// </summary>
        /// <value>
        /// A session object collection with underlying <see cref="IDictionary{TKey,TValue}" /> where TKey is type of string and TValue an object.
        /// </value>
        IDictionary<string, object> Session { get; }

        /// <summary>Generates the temporary folder full name supporting concurency.</summary>
        /// <returns>Temporary folder name given by name of the <see cref="ApplicationName"/>, concatenated with application domain ID, current thread ID and a new guid.
        /// </returns>
        /// <remarks>Because one application can run side by side in two or more appdomains or can be shared across more appdomain within on .exe application and as new thread can be spawned and used to do all tasks, each appdomain requires its own temporary folder and so does any other thread working against folder that is reserved exclusively by current thread. Although this has little sense, it does simplify and streamlie implementation in connection with <see cref="TemporaryFilesPath"/>.</remarks>
        string GenerateTemporaryFolder();
    }
}
