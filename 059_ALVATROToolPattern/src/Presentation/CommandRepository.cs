/*
 * Holds a view model's commands by name in a local dictionary and falls back to a parent
 * repository for names it lacks, so lookups chain up to the shared root, whose parent is null. The
 * indexer, TryGetValue and ContainsKey follow that chain, while Keys, Values, Count, enumeration,
 * Contains and CopyTo see only the local entries. Each local change raises PropertyChanged with
 * the command name.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation
{
    /// <summary>
    /// The commands of a view model by name. A name missing here is looked up in the parent
    /// repository, by default <see cref="Root"/>. Adding, replacing or removing a command raises
    /// PropertyChanged with its name.
    /// </summary>
    public class CommandRepository : PropertyChangedBase, ICommandRepository
    {
        /// <summary>
        /// Built with a null parent, so the root ends every lookup chain instead of pointing back
        /// at itself.
        /// </summary>
        private static readonly CommandRepository root = new CommandRepository(null);

        private readonly Dictionary<string, ICommandModel> commands = new Dictionary<string, ICommandModel>();

        public CommandRepository()
            : this(root)
        {
        }

        public CommandRepository(ICommandRepository parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Gets the repository shared by the whole program, the parent of the others.
        /// </summary>
        public static CommandRepository Root
        {
            get { return root; }
        }

        public ICommandRepository Parent { get; private set; }

        public ICommandModel this[string key]
        {
            get
            {
                ICommandModel value;
                // Goes through TryGetValue, so a name held only by a parent is found; KeyNotFound
                // is thrown only when no repository in the chain has it.
                if (!TryGetValue(key, out value))
                {
                    throw ExceptionBuilder.KeyNotFound(key);
                }

                return value;
            }
            set
            {
                // Writes only here, shadowing a parent's command of the same name; PropertyChanged
                // is raised even when the same command is set again.
                commands[key] = value;
                OnPropertyChanged(key);
            }
        }

        public ICollection<string> Keys
        {
            get { return commands.Keys; }
        }

        public ICollection<ICommandModel> Values
        {
            get { return commands.Values; }
        }

        public int Count
        {
            get { return commands.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string key, ICommandModel value)
        {
            // Unlike the setter, this throws for a name already held locally, though a name held
            // only by a parent is accepted and shadows it.
            commands.Add(key, value);
            OnPropertyChanged(key);
        }

        public bool ContainsKey(string key)
        {
            ICommandModel value;
            return TryGetValue(key, out value);
        }

        public bool Remove(string key)
        {
            // Only local entries are removed, so a parent's command with the same name shows
            // through again; nothing is raised when the name was absent.
            if (commands.Remove(key))
            {
                OnPropertyChanged(key);
                return true;
            }

            return false;
        }

        public bool TryGetValue(string key, out ICommandModel value)
        {
            if (commands.TryGetValue(key, out value))
            {
                return true;
            }

            // With a child whose parent is Root, a name missing in the child is looked up in Root,
            // and false returns only after Root misses too.
            return Parent != null && Parent.TryGetValue(key, out value);
        }

        public void Add(KeyValuePair<string, ICommandModel> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            commands.Clear();
            // An empty name tells listeners that every command changed.
            OnPropertyChanged(string.Empty);
        }

        public bool Contains(KeyValuePair<string, ICommandModel> item)
        {
            // Matches only local pairs, comparing the command by the dictionary's default
            // equality.
            return ((ICollection<KeyValuePair<string, ICommandModel>>)commands).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, ICommandModel>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, ICommandModel>>)commands).CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, ICommandModel> item)
        {
            if (((ICollection<KeyValuePair<string, ICommandModel>>)commands).Remove(item))
            {
                OnPropertyChanged(item.Key);
                return true;
            }

            return false;
        }

        public IEnumerator<KeyValuePair<string, ICommandModel>> GetEnumerator()
        {
            return commands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
