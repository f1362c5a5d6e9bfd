/*
 * Base view model for tree nodes that registers five commands (open, add, remove, copy, paste) and
 * builds a localized context menu from them. InitializeComponent adds each command to Commands and
 * then calls InvalidateContextMenu, which clears the menu collection and lets PopulateContextMenu
 * refill it. Selection changes rebuild the menu the same way. By default every command can
 * execute, and each one hands this node to the matching controller method; protected virtual
 * overloads are the override points. The nested menu types are what the ContextMenu collection
 * holds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ALVATRO.GraphicalToolbox.DragDrop;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using BitmapSource = System.Windows.Media.Imaging.BitmapSource;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	public abstract class NodeBaseViewModel : TreeViewItemViewModel
	{
		/// <summary>
		/// Resource location passed to the localization provider; the command names serve as the
		/// keys looked up under it.
		/// </summary>
		private const string ResourceKey = "http://zallanex-electric.com/graphicaltoolbox/localization/TreeViewResources";

		private readonly ITreeViewController controller;

		private readonly ILocalizationProvider localizationProvider;

		/// <summary>
		/// Mutable backing list of menu entries; only this class changes it, through
		/// InvalidateContextMenu.
		/// </summary>
		private readonly ObservableCollection<MenuItemBase> collection;

		/// <summary>
		/// Read-only view over collection, created once, so binders see every rebuild but cannot
		/// alter the list.
		/// </summary>
		private readonly ReadOnlyObservableCollection<MenuItemBase> wrapper;

		/// <summary>
		/// Keys under which the commands are stored in Commands and looked up in the localization
		/// resources.
		/// </summary>
		public const string OpenCommandName = "Open";

		public const string AddCommandName = "Add";

		public const string RemoveCommandName = "Remove";

		public const string CopyCommandName = "Copy";

		public const string PasteCommandName = "Paste";

		private ILocalizedData header;

		private ILocalizedData toolTip;

		private IDragDataProvider dragProvider;

		private IDragDataConsumer dropConsumer;

		public ILocalizedData Header
		{
			get
			{
				return this.header;
			}

			set
			{
				this.header = value;
				this.OnPropertyChanged(nameof(Header));
			}
		}

		public ILocalizedData ToolTip
		{
			get
			{
				return this.toolTip;
			}

			set
			{
				this.toolTip = value;
				this.OnPropertyChanged(nameof(ToolTip));
			}
		}

		/// <summary>
		/// Defaults to no image; subclasses override it to supply one.
		/// </summary>
		public virtual BitmapSource Icon
		{
			get
			{
				return null;
			}
		}

		protected ITreeViewController Controller
		{
			get
			{
				return this.controller;
			}
		}

		public ReadOnlyObservableCollection<MenuItemBase> ContextMenu
		{
			get
			{
				return this.wrapper;
			}
		}

		public IDragDataProvider DragProvider
		{
			get
			{
				return this.dragProvider;
			}

			protected set
			{
				this.dragProvider = value;
				this.OnPropertyChanged(nameof(DragProvider));
			}
		}

		public IDragDataConsumer DropConsumer
		{
			get
			{
				return this.dropConsumer;
			}

			protected set
			{
				this.dropConsumer = value;
				this.OnPropertyChanged(nameof(DropConsumer));
			}
		}

		/// <summary>
		/// Guards controller and localizationProvider via Requires.NotNull and passes lazyLoad and
		/// dispose to the base class. The menu collection and its wrapper are created here, before
		/// any menu population.
		/// </summary>
		protected NodeBaseViewModel(ITreeViewController controller, ILocalizationProvider localizationProvider, bool lazyLoad = false, bool dispose = true)
			: base(controller, lazyLoad, dispose)
		{
			Requires.NotNull<ITreeViewController>(controller, "controller");
			Requires.NotNull<ILocalizationProvider>(localizationProvider, "localizationProvider");

			this.controller = controller;
			this.localizationProvider = localizationProvider;
			this.collection = new ObservableCollection<MenuItemBase>();
			this.wrapper = new ReadOnlyObservableCollection<MenuItemBase>(this.collection);
		}

		/// <summary>
		/// Commands must be registered before InvalidateContextMenu runs, because
		/// PopulateContextMenu only creates items for commands it finds in Commands.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			this.Commands.Add(OpenCommandName, CommandModelFactory.Create<object>(this.OnOpenCommandCanExecute, this.OnOpenCommandExecuted));
			this.Commands.Add(AddCommandName, CommandModelFactory.Create<object>(this.OnAddCommandCanExecute, this.OnAddCommandExecuted));
			this.Commands.Add(RemoveCommandName, CommandModelFactory.Create<object>(this.OnRemoveCommandCanExecute, this.OnRemoveCommandExecuted));
			this.Commands.Add(CopyCommandName, CommandModelFactory.Create<object>(this.OnCopyCommandCanExecute, this.OnCopyCommandExecuted));
			this.Commands.Add(PasteCommandName, CommandModelFactory.Create<object>(this.OnPasteCommandCanExecute, this.OnPasteCommandExecuted));

			this.InvalidateContextMenu();
		}

		/// <summary>
		/// The private two-argument handlers match the command factory's signature and forward to
		/// the protected virtual overloads, which subclasses override to change availability or
		/// behavior.
		/// </summary>
		private void OnOpenCommandCanExecute(object sender, CanExecuteEventArgs<object> e)
		{
			this.OnOpenCommandCanExecute(e);
		}

		private void OnOpenCommandExecuted(object sender, ExecutedEventArgs<object> e)
		{
			this.OnOpenCommandExecuted(e);
		}

		/// <summary>
		/// Every command is enabled by default.
		/// </summary>
		protected virtual void OnOpenCommandCanExecute(CanExecuteEventArgs<object> e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Default action passes this node to the controller; Add, Remove, Copy and Paste below
		/// follow the same pattern.
		/// </summary>
		protected virtual void OnOpenCommandExecuted(ExecutedEventArgs<object> e)
		{
			this.Controller.Open(this);
		}

		private void OnAddCommandCanExecute(object sender, CanExecuteEventArgs<object> e)
		{
			this.OnAddCommandCanExecute(e);
		}

		private void OnAddCommandExecuted(object sender, ExecutedEventArgs<object> e)
		{
			this.OnAddCommandExecuted(e);
		}

		protected virtual void OnAddCommandCanExecute(CanExecuteEventArgs<object> e)
		{
			e.CanExecute = true;
		}

		protected virtual void OnAddCommandExecuted(ExecutedEventArgs<object> e)
		{
			this.Controller.Add(this);
		}

		private void OnRemoveCommandCanExecute(object sender, CanExecuteEventArgs<object> e)
		{
			this.OnRemoveCommandCanExecute(e);
		}

		private void OnRemoveCommandExecuted(object sender, ExecutedEventArgs<object> e)
		{
			this.OnRemoveCommandExecuted(e);
		}

		protected virtual void OnRemoveCommandCanExecute(CanExecuteEventArgs<object> e)
		{
			e.CanExecute = true;
		}

		protected virtual void OnRemoveCommandExecuted(ExecutedEventArgs<object> e)
		{
			this.Controller.Remove(this);
		}

		private void OnCopyCommandCanExecute(object sender, CanExecuteEventArgs<object> e)
		{
			this.OnCopyCommandCanExecute(e);
		}

		private void OnCopyCommandExecuted(object sender, ExecutedEventArgs<object> e)
		{
			this.OnCopyCommandExecuted(e);
		}

		protected virtual void OnCopyCommandCanExecute(CanExecuteEventArgs<object> e)
		{
			e.CanExecute = true;
		}

		protected virtual void OnCopyCommandExecuted(ExecutedEventArgs<object> e)
		{
			this.Controller.Copy(this);
		}

		private void OnPasteCommandCanExecute(object sender, CanExecuteEventArgs<object> e)
		{
			this.OnPasteCommandCanExecute(e);
		}

		private void OnPasteCommandExecuted(object sender, ExecutedEventArgs<object> e)
		{
			this.OnPasteCommandExecuted(e);
		}

		protected virtual void OnPasteCommandCanExecute(CanExecuteEventArgs<object> e)
		{
			e.CanExecute = true;
		}

		protected virtual void OnPasteCommandExecuted(ExecutedEventArgs<object> e)
		{
			this.Controller.Paste(this);
		}

		/// <summary>
		/// Rebuilds the menu after the base class handles selection, so subclasses can vary items
		/// by selection state.
		/// </summary>
		protected override void OnSelectedChanged()
		{
			base.OnSelectedChanged();
			this.InvalidateContextMenu();
		}

		/// <summary>
		/// Clearing first keeps a rebuild from appending duplicates to the entries already shown.
		/// </summary>
		protected void InvalidateContextMenu()
		{
			this.collection.Clear();
			this.PopulateContextMenu(this.collection);
		}

		/// <summary>
		/// Items are grouped as Open, then Add and Remove, then Copy and Paste, with one shared
		/// Separator instance inserted before each nonempty later group. For example, with only
		/// Open, Remove and Paste registered the result is Open, separator, Remove, separator,
		/// Paste; with only Copy it is separator, Copy.
		/// </summary>
		protected virtual void PopulateContextMenu(ICollection<MenuItemBase> collection)
		{
			MenuItem openItem = null;
			MenuItem addItem = null;
			MenuItem removeItem = null;
			MenuItem copyItem = null;
			MenuItem pasteItem = null;
			ICommandModel value;
			// A command missing from Commands leaves its item null and so absent from the menu.
			if (this.Commands.TryGetValue(OpenCommandName, out value))
			{
				ILocalizedData openText = this.localizationProvider.GetLocalizedData(ResourceKey, OpenCommandName);
				openItem = new MenuItem(openText, openText, value);
			}

			Separator separator;
			if (this.Commands.TryGetValue(AddCommandName, out value))
			{
				ILocalizedData header = this.localizationProvider.GetLocalizedData(ResourceKey, AddCommandName);
				// Add is the one item whose tooltip comes from a separate resource key rather than
				// reusing its header text.
				ILocalizedData toolTip = this.localizationProvider.GetLocalizedData(ResourceKey, "AddChild");
				addItem = new MenuItem(header, toolTip, value);
			}

			if (this.Commands.TryGetValue(RemoveCommandName, out value))
			{
				ILocalizedData removeText = this.localizationProvider.GetLocalizedData(ResourceKey, RemoveCommandName);
				removeItem = new MenuItem(removeText, removeText, value);
			}

			if (this.Commands.TryGetValue(CopyCommandName, out value))
			{
				ILocalizedData copyText = this.localizationProvider.GetLocalizedData(ResourceKey, CopyCommandName);
				copyItem = new MenuItem(copyText, copyText, value);
			}

			if (this.Commands.TryGetValue(PasteCommandName, out value))
			{
				ILocalizedData pasteText = this.localizationProvider.GetLocalizedData(ResourceKey, PasteCommandName);
				pasteItem = new MenuItem(pasteText, pasteText, value);
			}

			separator = new Separator();
			if (openItem != null)
			{
				collection.Add(openItem);
			}

			if (addItem != null || removeItem != null)
			{
				collection.Add(separator);
			}

			if (addItem != null)
			{
				collection.Add(addItem);
			}

			if (removeItem != null)
			{
				collection.Add(removeItem);
			}

			if (copyItem != null || pasteItem != null)
			{
				collection.Add(separator);
			}

			if (copyItem != null)
			{
				collection.Add(copyItem);
			}

			if (pasteItem != null)
			{
				collection.Add(pasteItem);
			}
		}

		/// <summary>
		/// The internal constructor limits subclasses to this assembly; IsSeparator lets templates
		/// tell the two kinds apart.
		/// </summary>
		public abstract class MenuItemBase:PropertyChangedBase
		{
			public abstract bool IsSeparator { get; }

			internal MenuItemBase()
			{
			}
		}

		public sealed class Separator:MenuItemBase
		{
			public override bool IsSeparator
			{
				get
				{
					return true;
				}
			}
		}

		public class MenuItem : MenuItemBase
		{
			private ILocalizedData header;

			private ILocalizedData toolTip;

			private ICommand command;

			/// <summary>
			/// Created empty in the constructor and never filled by PopulateContextMenu; the getter
			/// returns the same instance each time.
			/// </summary>
			private readonly ObservableCollection<MenuItemBase> items;

			public override bool IsSeparator
			{
				get
				{
					return false;
				}
			}

			public ILocalizedData Header
			{
				get
				{
					return this.header;
				}

				set
				{
					this.header = value;
					this.OnPropertyChanged(nameof(Header));
				}
			}

			public ILocalizedData ToolTip
			{
				get
				{
					return this.toolTip;
				}

				set
				{
					this.toolTip = value;
					this.OnPropertyChanged(nameof(ToolTip));
				}
			}

			public ICommand Command
			{
				get
				{
					return this.command;
				}

				set
				{
					this.command = value;
					this.OnPropertyChanged(nameof(Command));
				}
			}

			public ObservableCollection<MenuItemBase> Items
			{
				get
				{
					return this.items;
				}
			}

			/// <summary>
			/// Assigns fields directly, so no change notifications fire during construction.
			/// </summary>
			public MenuItem(ILocalizedData header, ILocalizedData toolTip, ICommand command)
			{
				this.header = header;
				this.toolTip = toolTip;
				this.command = command;
				this.items = new ObservableCollection<MenuItemBase>();
			}
		}
	}
}
