// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// the base of every layout node (parent link, root lookup, change notification) and the ordered
// group whose children collection keeps each child's parent link: a child added to a group leaves
// the container it was in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutElement : DependencyObject, ILayoutElement
    {
        private ILayoutContainer parent;

        /// <summary>
        /// Only PropertyChanged is offered here; AvalonDock's layout elements also implement
        /// INotifyPropertyChanging and raise PropertyChanging before a property such as Parent
        /// changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public ILayoutContainer Parent
        {
            get { return parent; }
            internal set
            {
                if (!ReferenceEquals(parent, value))
                {
                    parent = value;
                    RaisePropertyChanged(nameof(Parent));
                    RaisePropertyChanged(nameof(Root));
                }
            }
        }

        public ILayoutRoot Root
        {
            get
            {
                ILayoutElement element = this;
                while (element != null)
                {
                    if (element is ILayoutRoot root)
                        return root;
                    element = element.Parent;
                }
                return null;
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Makes the container the child's parent, taking the child out of its former container first.</summary>
        internal static void Adopt(ILayoutContainer container, ILayoutElement child)
        {
            if (child == null || ReferenceEquals(child.Parent, container))
                return;
            if (child.Parent != null)
                child.Parent.RemoveChild(child);
            ((LayoutElement)child).Parent = container;
        }

        /// <summary>Clears the child's parent link when it still points at the container.</summary>
        internal static void Release(ILayoutContainer container, ILayoutElement child)
        {
            if (child != null && ReferenceEquals(child.Parent, container))
                ((LayoutElement)child).Parent = null;
        }

        /// <summary>Keeps the parent links of a container's children collection after a change of it.</summary>
        internal static void UpdateParents(ILayoutContainer container, System.Collections.IList children, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ILayoutElement child in e.OldItems)
                {
                    if (!children.Contains(child))
                        Release(container, child);
                }
            }
            if (e.NewItems != null)
            {
                foreach (ILayoutElement child in e.NewItems)
                    Adopt(container, child);
            }
        }

        /// <summary>Tells the root of this element that the tree changed.</summary>
        internal void NotifyUpdated()
        {
            (Root as LayoutRoot)?.OnUpdated();
        }
    }

    public abstract class LayoutGroup<T> : LayoutElement, ILayoutGroup where T : class, ILayoutElement
    {
        private readonly ObservableCollection<T> children = new ObservableCollection<T>();

        protected LayoutGroup()
        {
            children.CollectionChanged += OnChildrenCollectionChanged;
        }

        public ObservableCollection<T> Children
        {
            get { return children; }
        }

        IEnumerable<ILayoutElement> ILayoutContainer.Children
        {
            get { return children.Cast<ILayoutElement>(); }
        }

        public int ChildrenCount
        {
            get { return children.Count; }
        }

        public int IndexOfChild(ILayoutElement element)
        {
            return children.IndexOf(element as T);
        }

        public void InsertChildAt(int index, ILayoutElement element)
        {
            children.Insert(index, Cast(element));
        }

        public void RemoveChildAt(int index)
        {
            children.RemoveAt(index);
        }

        public void RemoveChild(ILayoutElement element)
        {
            children.Remove(element as T);
        }

        public void ReplaceChild(ILayoutElement oldElement, ILayoutElement newElement)
        {
            int index = children.IndexOf(oldElement as T);
            if (index < 0)
                throw new ArgumentException("The element is not a child of this group.", nameof(oldElement));
            children[index] = Cast(newElement);
        }

        private static T Cast(ILayoutElement element)
        {
            T child = element as T;
            if (child == null)
                throw new ArgumentException("A " + typeof(T).Name + " is expected, not " + (element == null ? "null" : element.GetType().Name) + ".", nameof(element));
            return child;
        }

        private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateParents(this, children, e);
            RaisePropertyChanged(nameof(ChildrenCount));
            NotifyUpdated();
        }
    }
}
