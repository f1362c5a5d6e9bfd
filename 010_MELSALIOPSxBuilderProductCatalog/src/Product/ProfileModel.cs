/*
 * Loads and validates profiles. Load rejects a file whose name fails the name pattern, delegates
 * reading to the base model, then removes packages whose item did not resolve, sorts the rest, and
 * renames the profile after its file. CheckProfile gathers errors from the catalog's check of each
 * sub-profile and from the name check, returning them only on failure.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Interface.Catalog;
    using MELSALIO.Common.Interface.EventArgs;
    using MELSALIO.Common.Interface.Model;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
    using MELSALIO.PSxBuilder.Interface.Product;
    using RuleEngine;
    using Resources;
    
    public class ProfileModel : ModelBase<Profile>
    {
        public const string DEFAULT_PROFILE_NAME = "New profile";

        /// <summary>
        /// Allowed pattern for the profile name : Do not change this pattern without validating new pattern with other applications
        /// </summary>
        public static readonly string PROFILE_NAME_PATTERN = @"^[\w\s-_;,.#]{1,64}$";

        /// <summary>
        /// Case-insensitive, and anchored at both ends, so the whole name must match and be 1 to 64
        /// characters long.
        /// </summary>
        private static readonly Regex __nameRegex = new Regex(PROFILE_NAME_PATTERN, RegexOptions.IgnoreCase);

        public override string DefaultFileName
        {
            get { return "Default.pfl"; }
        }

        public ProfileModel()
        {
        }
        
        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            // The check runs on the file name including its extension, for example "Plant.pfl";
            // the pattern allows the dot.
            if (fileInfo != null && !CheckName(fileInfo.File.Name))
            {
                return OperationResult.GetBadOperationResult("Invalid profile name");
            }

            IOperationResult opResult = base.Load(fileInfo);

            if (!opResult.IsOperationSuccessful)
            {
                return opResult;
            }

            IModel<Profile> model = this;

            // Drops packages whose item did not resolve, then orders the remaining packages by
            // DisplayOrder.
            model.Data.RemoveEmptyReference();
            model.Data.SortReferences();

            // The name must corresponds to the file name
            if (fileInfo != null)
            {
                // Overrides any name stored in the file; for example, "Plant.pfl" gives "Plant".
                string profileName = Path.GetFileNameWithoutExtension(fileInfo.File.FullName);
                model.Data.Name = profileName;
            }

            return opResult;
        }

        public static bool CheckProfile(IProfile profile, out IEnumerable<string> foundErrors)
        {
            foundErrors = null;

            List<string> errorsFound = new List<string>();

            GenericCatalog currentCatalog = (GenericCatalog)CatalogManager.Instance.GetCatalog(profile.CatalogName);

            // Without a matching catalog, the sub-profiles are not checked and only the name is
            // validated.
            if (currentCatalog != null)
            {
                foreach (var resultCheck in profile.Items.Select(subProfile => currentCatalog.CheckProfile(subProfile)).Where(resultCheck => !resultCheck.Result))
                {
                    errorsFound.AddRange(GenericCatalog.GetErrorList(resultCheck));
                }
            }

            if (!CheckName(profile.Name))
            {
                errorsFound.Add(Translations_EN.ProductSelector_INVALID_PROFILE_NAME);
            }

            // On success, foundErrors stays null rather than being set to an empty list.
            if (errorsFound.Count > 0)
            {
                foundErrors = errorsFound;
                return false;
            }

            return true;
        }

        public static bool CheckName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && __nameRegex.IsMatch(name);
        }
    }
}
