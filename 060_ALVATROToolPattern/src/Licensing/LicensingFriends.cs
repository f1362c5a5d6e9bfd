using System.Runtime.CompilerServices;

// The workbench host subscribes to LicenseSetting.CommercialDialogs and reads and answers the CommercialDialogsEventArgs
// of each feature checkout that needs the commercial dialogs (both internal to this assembly).
[assembly: InternalsVisibleTo("ALVATRO.Workbench.Hosting")]
