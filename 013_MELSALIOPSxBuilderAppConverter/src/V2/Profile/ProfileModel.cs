/*
 * Loads profiles from disk and validates them. Load rejects a file whose name fails CheckName,
 * lets ModelBase read the data, then strips empty references and replaces the profile name with
 * the file name. CheckProfile collects errors from the catalog's rules for each top-level item and
 * from the name check. CheckName applies the name pattern that both use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Profile
{
    public class ProfileModel : ModelBase<Profile>
    {
        #region constants

        public const string DEFAULT_PROFILE_NAME = @"New profile";
        /// <summary>
        /// The whole string must be 1 to 64 characters from the listed set, matched
        /// case-insensitively. For example, "Line A.pfl" passes, while "a/b" fails because '/' is
        /// outside the set.
        /// </summary>
        public static readonly string PROFILE_NAME_PATTERN = @"^[\w\s-_;,.#]{1,64}$";
        private static readonly Regex __nameRegex = new Regex(PROFILE_NAME_PATTERN, RegexOptions.IgnoreCase);

        #endregion
        #region accesseurs

        #region from ModelBase

        public override string DefaultFileName
        {
            get { return @"Default.pfl"; }
        }

        #endregion

        #endregion
        #region constructor(s)

        public ProfileModel()
        {

        }

        #endregion
        #region from ModelBase

        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            // The name checked includes the extension, so the 64-character limit counts it too.
            // With no fileInfo the check is skipped.
            if (fileInfo != null && !CheckName(fileInfo.File.Name))
                return OperationResult.GetBadOperationResult(@"Invalid profile name");

            IOperationResult result = base.Load(fileInfo);
            if (result.IsOperationSuccessful)
            {
                // Runs only after a successful load. Data.Name is then overwritten by the file
                // name without its extension: "Line A.pfl" becomes "Line A", and with no file it
                // becomes "Default".
                Data.RemoveEmptyReference();

                // On profile view header, we use file name display instead profile name
                string fileName = Path.GetFileNameWithoutExtension(fileInfo != null ? fileInfo.File.FullName : DefaultFileName);
                // We set profile name with file name
                Data.Name = fileName;
            }

            return result;
        }

        #endregion

        #region helper(s)

        /// <summary>
        /// Vérifie les profils
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="foundErrors"></param>
        /// <returns>True si le profile est valide, false otherwise.</returns>
        public static bool CheckProfile(IProfile profile, out IEnumerable<string> foundErrors)
        {
// ReSharper disable ExpressionIsAlwaysNull
            Debug.Assert(profile != null);
// ReSharper restore ExpressionIsAlwaysNull
            foundErrors = null;

            List<String> errors = new List<String>(); 

            //Vérifie les catalogues des profils.
            GenericCatalog currentCatalog = (GenericCatalog)CatalogManager.Instance.GetCatalog(profile.CatalogName);

            // If no catalog is found for the profile's catalog name, the rule checks are skipped
            // and only the name is checked. A catalog that is not a GenericCatalog makes the cast
            // above throw.
            if (currentCatalog != null)
            {
                // Only the profile's top-level items go to the catalog; each failing result adds
                // its list of error messages.
                foreach (ProfileCheckRuleResult resultCheck in profile.Items
                    .Select(subProfile => currentCatalog.CheckProfile(subProfile))
                    .Where(resultCheck => (resultCheck.Result == false)))
                {
                    errors.AddRange(GenericCatalog.GetErrorList(resultCheck));
                }
            }

            //Vérifie le nom de profile
            if (!CheckName(profile.Name))
            {
                errors.Add(Translations_EN.ProductSelector_INVALID_PROFILE_NAME);
            }

            // foundErrors stays null on success and is set only when at least one error was found.
            if (errors.Count > 0)
            {
                foundErrors = errors;
                return false;
            }

            return true;
        }

        public static bool CheckName(string name)
        {
            // Null, empty and whitespace-only names are rejected before the regex runs.
            return !string.IsNullOrWhiteSpace(name)
                && __nameRegex.IsMatch(name);
        }

        #endregion
    }
}
