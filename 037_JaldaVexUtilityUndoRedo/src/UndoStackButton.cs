/*
 * Provides undo and redo toolbar split buttons whose drop-down lists the latest actions of an edit
 * context. The abstract base validates and stores the shared dependencies. It raises a change for
 * Items whenever the menu extension point recomposes. Each subclass listens to its stack's change
 * event, unregisters the catalog it registered before, and builds at most MaxItems extension
 * definitions with orders 1, 2, 3 and so on. It then registers them as a new catalog. A chosen
 * entry's command calls back into the button's Execute with that order, which forwards to the edit
 * context's multi-step Undo or Redo.
 */
using System;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.Data;
using JaldaVex.Business;
using ALVATRO.Workbench.Shell.ToolBars;
using DefaultSplitButton = ALVATRO.Workbench.Shell.ToolBars.DefaultSplitButton;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// Presentation layer class to create Undo / Redo split buttons.
    /// This class creates a split button with a drop button menu that contains the list of undo actions.
    /// </summary>
    public abstract class UndoStackButtonBase : DefaultSplitButton, IUndoRedoExecutor
    {        
        /// <summary>
        /// underlying extension point containing the menu items.
        /// </summary>
        private readonly IExtensionPoint<ToolBarMenuButtonItem> menuItems;

        private IJaldaVexEditContext editContext;

        private int maxItems;

        private IExtensibilityManager extensibilityManager;

        /// <summary>
        /// Catalog last registered by this button, kept so the next change event can unregister it
        /// before registering a replacement; null until the first non-empty stack.
        /// </summary>
        protected ExtensionCatalog Catalog { get; set; }

        protected IExtensibilityManager ExtensibilityManager
        {
            get { return this.extensibilityManager; }
        }

        protected int MaxItems
        {
            get { return this.maxItems; }
        }

        protected IJaldaVexEditContext EditContext
        {
            get { return editContext; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public override System.Collections.Generic.IEnumerable<ToolBarMenuButtonItem> Items
        {
            // A new list is built on each read, so the caller holds a snapshot that later
            // recomposition does not alter.
            get { return new System.Collections.Generic.List<ToolBarMenuButtonItem>(this.menuItems); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoStackButtonBase"/> class.
        /// </summary>
        /// <param name="menuItems">The menu items.</param>
        /// <param name="provider">The localization provider.</param>
        /// <param name="editContext">The edit context.</param>
        /// <param name="extensibilityManager">The extensibility manager.</param>
        /// <param name="maxItems">The maximum items.</param>
        protected UndoStackButtonBase(IExtensionPoint<ToolBarMenuButtonItem> menuItems, ILocalizationProvider provider, IJaldaVexEditContext editContext, IExtensibilityManager extensibilityManager, int maxItems, string resourceName, string shapeResource, int priority)
            : base(provider, resourceName, shapeResource, priority)
        {
            Requires.NotNull(menuItems, "menu items");
            Requires.NotNull(editContext, "editContext");
            Requires.NotNull(extensibilityManager, "extensibilityManager");
            Requires.NotNull(resourceName, "resourceName");
            Requires.NotNull(shapeResource, "shapeResource");
            // maxItems caps how many stack entries a menu shows, so zero or a negative value is
            // rejected.
            if (maxItems <= 0)
            {
                    throw new ArgumentOutOfRangeException("maxItems must be greater or equal to 0");
            }

            this.editContext = editContext;
            this.menuItems = menuItems;
            this.maxItems = maxItems;
            this.extensibilityManager = extensibilityManager;
            // Each recomposition raises a property change for Items so bindings read the menu list
            // again.
            this.menuItems.Recomposed += this.OnToolsRecomposed;
        }

        private void OnToolsRecomposed(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e)
        {
            this.OnPropertyChanged("Items");
        }

        /// <summary>
        /// Receives the order of the chosen entry and performs that many undo or redo steps.
        /// </summary>
        public abstract void Execute(int count);
    }

    public class RedoStackButton : UndoStackButtonBase
    {
        public static readonly string ExtensionContract = "http://zallanex-electric.com/workbench/shell/toolbar/RedoStack";
               
        public RedoStackButton(IExtensionPoint<ToolBarMenuButtonItem> menuItems, ILocalizationProvider localizationProvider, IJaldaVexEditContext editContext, IExtensibilityManager extensibilityManager, int maxItems)
            : base(menuItems, localizationProvider, editContext, extensibilityManager, maxItems, "Redo", "SEShape_WiredCmdRedo", 71)
        {
            // The menu is only rebuilt when RedoChanged fires; until then this button has
            // registered no catalog.
            editContext.RedoChanged += OnRedoChanged;
            this.Command = new RedoButtonCommand(editContext);
        }

        private void OnRedoChanged(object sender, EventArgs args)
        {
            // The old entries are removed first; if the stack is now empty nothing new is
            // registered, so the menu loses its entries.
            if (Catalog != null)
            {
                ExtensibilityManager.Unregister(Catalog);
            }

            // With 12 redo actions and MaxItems 10, number is 10 and only the first 10 actions are
            // listed.
            var number = Math.Min(EditContext.RedoActions.Count(), MaxItems);
            if (number > 0)
            {
                IExtensionDefinition[] definitions = new IExtensionDefinition[number];
                int i = 0;
                foreach (string s in EditContext.RedoActions)
                {
                    // A fresh local per pass is captured by the lambda below; capturing i instead
                    // would give every item the value i has after the loop ends.
                    var order = i + 1;

                    // Each definition is a factory, so the stack item is created when the
                    // extension is resolved; passing this as executor makes its command call
                    // Execute(order), and its text becomes the action name, "#", then the order.
                    definitions[i] = new ExtensionDefinition(ExtensionContract, () => new UndoRedoStackItem(s, order, this));

                    // Stops once the array holds number entries, since the stack may hold more
                    // actions than MaxItems.
                    if (++i >= number)
                    {
                        break;
                    }
                }

                // The new catalog is stored before registering so the next change event can
                // unregister it.
                Catalog = new ExtensionCatalog(definitions);
                ExtensibilityManager.Register(Catalog);
            }
        }

        public override void Execute(int count)
        {
            // Passes the chosen order to the edit context's count-based Redo.
            EditContext.Redo(count);
        }
    }

    public class UndoStackButton : UndoStackButtonBase
    {
        public static readonly string ExtensionContract = "http://zallanex-electric.com/workbench/shell/toolbar/UndoStack";

        public UndoStackButton(IExtensionPoint<ToolBarMenuButtonItem> menuItems, ILocalizationProvider localizationProvider, IJaldaVexEditContext editContext, IExtensibilityManager extensibilityManager, int maxItems)
            : base(menuItems, localizationProvider, editContext, extensibilityManager, maxItems, "Undo", "SEShape_WiredCmdUndo", 70)
        {
            // The undo menu is only rebuilt when UndoChanged fires.
            editContext.UndoChanged += OnUndoChanged;
            this.Command = new UndoButtonCommand(editContext);
        }

        private void OnUndoChanged(object sender, EventArgs args)
        {
            if (Catalog != null)
            {
                ExtensibilityManager.Unregister(Catalog);
            }

            // Same cap as for redo: the first MaxItems undo actions at most.
            var number = Math.Min(EditContext.UndoActions.Count(), MaxItems);
            if (number > 0)
            {
                IExtensionDefinition[] definitions = new IExtensionDefinition[number];
                int i = 0;
                foreach (string s in EditContext.UndoActions)
                {
                    var order = i + 1;

                    // As for redo, each item captures its own order and this button as executor.
                    definitions[i] = new ExtensionDefinition(ExtensionContract, () => new UndoRedoStackItem(s, order, this));

                    if (++i >= number)
                    {
                        break;
                    }
                }

                Catalog = new ExtensionCatalog(definitions);
                ExtensibilityManager.Register(Catalog);
            }
        }

        public override void Execute(int count)
        {
            // Passes the chosen order to the edit context's count-based Undo.
            EditContext.Undo(count);
        }
    }
}
