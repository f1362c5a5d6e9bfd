/*
 * Composable part that serves extension points and receives the exports that match them. Each
 * GetExportedValue call creates a new ExtensionPoint for the contract name, fills it from the most
 * recently received exports and remembers it. Each SetImport call stores the new exports and
 * refreshes the values of every point already handed out for that name. The two dictionaries
 * below, keyed by contract name, are shared between these paths, and their locks use syncObject.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPointPart : ComposablePart
	{
		private readonly ExtensionPointPartDefinition definition;

		public override IEnumerable<ExportDefinition> ExportDefinitions
		{
			get { return definition.ExportDefinitions; }
		}
		public override IEnumerable<ImportDefinition> ImportDefinitions
		{
			get { return definition.ImportDefinitions; }
		}

		private readonly object syncObject = new object();
		/// <summary>
		/// Every point handed out for each contract name, kept so that later imports can update all
		/// of them.
		/// </summary>
		private readonly IDictionary<string, IList<ExtensionPoint>> extensionPoints = new Dictionary<string, IList<ExtensionPoint>>();
		/// <summary>
		/// The exports last received for each contract name, null until SetImport stores its first
		/// array.
		/// </summary>
		private readonly IDictionary<string, IEnumerable<Export>> extPointState = new Dictionary<string, IEnumerable<Export>>();

		internal ExtensionPointPart(ExtensionPointPartDefinition definition)
		{
			this.definition = definition;
		}

		public override object GetExportedValue(ExportDefinition definition)
		{
            Requires.NotNull(definition, "definition");
            Requires.OfType<IExtensionPointDefinition>(definition, "definition");

            string contractName = ((IExtensionPointDefinition)definition).ContractName;
			// Checked again inside the lock so two threads cannot both add the same key. The Add
			// to the list further down is also under the lock.
			if (!extensionPoints.ContainsKey(contractName)) {
				lock (syncObject) {
					if (!extensionPoints.ContainsKey(contractName)) {
						extensionPoints.Add(contractName, new List<ExtensionPoint>());
					}
				}
			}

			lock (syncObject) {
				var exPoint = new ExtensionPoint(contractName);
				IEnumerable<Export> state;
				// A point requested before any import arrives starts with no values, because
				// missing or null state falls back to an empty list.
				exPoint.Values = GetExportedValues((extPointState.TryGetValue(contractName, out state) && state != null) ? state : new List<Export>());
				extensionPoints[contractName].Add(exPoint);

				return exPoint;
			}
		}

		public override void SetImport(ImportDefinition definition, IEnumerable<Export> exports)
		{
			Requires.NotNull(definition, "definition");
			Requires.NotNull(exports, "exports");
			Requires.OfType<IExtensionPointDefinition>(definition, "definition");

			string contractName = ((IExtensionPointDefinition)definition).ContractName;
			if (!extPointState.ContainsKey(contractName)) {
				lock (syncObject) {
					if (!extPointState.ContainsKey(contractName)) {
						extPointState.Add(contractName, null);
					}
				}
			}
			// ToArray materializes the exports, so later changes to the source sequence do not
			// change what is stored here or what points created later see.
			extPointState[contractName] = exports.ToArray();
			RecomposeExtensionPoints(contractName, extPointState[contractName]);
		}

		private void RecomposeExtensionPoints(string contractName, IEnumerable<Export> exports)
		{
            lock (syncObject) {
                if (extensionPoints.ContainsKey(contractName)) {
                    var exPoints = this.extensionPoints[contractName];
                    foreach (var exPoint in exPoints) {
                        // Each point gets its own newly built list, so extension providers run
                        // once per point, and two points for the same name can hold different
                        // objects.
                        exPoint.Values = GetExportedValues(exports);
                    }
                }
            }
        }

		private IEnumerable<object> GetExportedValues(IEnumerable<Export> exports)
		{
			var exportedValues = new List<object>();
			foreach (Export export in exports) {
				var exDefinition = export.Definition as IExtensionDefinition;
				if (exDefinition != null) {
					// Calling GetExtension bypasses the Export's cached Value, so the provider
					// runs again on every refresh; all other exports go through Export.Value.
					exportedValues.Add(exDefinition.GetExtension());
				}
				else {
					exportedValues.Add(export.Value);
				}
			}
			return exportedValues;
		}
	}
}
