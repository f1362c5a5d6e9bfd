using CommonServiceLocator;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    /// <summary>
    /// Represents a mechanism for storing and locating UI Context.
    /// </summary>
    [TypeDescriptionProvider(typeof(UIContextRepositoryTypeDescriptionProvider))]
    public class UIContextRepository : IUIContextRepository
    {
        private readonly IDictionary<string, IUIContext> dictionary = new Dictionary<string, IUIContext>();
        private readonly IServiceLocator serviceLocator;

        private IUIContextRepository parent;

        /// <summary>
        /// Gets or sets the <see cref="IUIContext"/> object stored in the current UIContextRepository.
        /// </summary>
        /// <param name="key">
        /// The key of the element to get or set.
        /// </param>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        public IUIContext this[string key]
        {
            get
            {
                IUIContext value;
                // Local entries win. The parent is consulted only for keys not stored here.
                if ( !this.dictionary.TryGetValue(key, out value) )
                {
                    value = this.Resolve(key);
                }

                if ( value != null )
                {
                    return value;
                }

                // A missing key throws at every level. The parent indexer throws too, so Resolve
                // returns null only when there is no parent.
                throw ExceptionBuilder.KeyNotFound(key);
            }
            set
            {
                // Storing null under a key makes the getter throw for it without consulting the
                // parent.
                this.dictionary[key] = value;
            }
        }

        /// <summary>
        /// Lists local keys only. The type descriptor builds its properties from these, so parent
        /// entries are not exposed as properties.
        /// </summary>
        internal IEnumerable<string> Keys 
        { 
            get { return this.dictionary.Keys; } 
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UIContextRepository"/> class.
        /// </summary>
        public UIContextRepository() : this(ServiceLocator.Current)
        {            
        }

        public UIContextRepository(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        private IUIContext Resolve(string key)
        {
            // The parent repository is resolved lazily from the parent Unity container on the
            // first miss and then cached. With no parent container the check repeats on every
            // miss. The locator must supply an IUnityContainer.
            if (this.parent == null && serviceLocator != null && serviceLocator.GetInstance<IUnityContainer>().Parent != null)
            {
                this.parent = serviceLocator.GetInstance<IUnityContainer>().Parent.Resolve<IUIContextRepository>();
            }

            return this.parent != null ? this.parent[key] : null;
        }
    }
}
