// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// writes a docking manager's layout tree to XML and reads it back into a new tree, which
// replaces the manager's layout; contents keep the content objects of the current layout
// with the same ContentId.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class XmlLayoutSerializer
    {
        private static readonly GridLengthConverter GridLengths = new GridLengthConverter();

        public XmlLayoutSerializer(DockingManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException(nameof(manager));
            Manager = manager;
        }

        public DockingManager Manager { get; }

        public void Serialize(TextWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            new Writer().Root(Manager.Layout).Save(writer);
        }

        /// <summary>
        /// Unlike AvalonDock, this stub raises no LayoutSerializationCallback, so a caller cannot
        /// supply or cancel contents while loading; a content only takes the Content of the current
        /// layout's content with the same ContentId, and one with no match is left as read.
        /// </summary>
        public void Deserialize(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            LayoutRoot root = new Reader().Root(XElement.Load(reader));

            // Contents take the content object of the current layout's content with the same id.
            if (Manager.Layout != null)
            {
                var current = Manager.Layout.Descendents().OfType<LayoutContent>()
                    .Where(c => c.ContentId != null && c.Content != null)
                    .GroupBy(c => c.ContentId)
                    .ToDictionary(g => g.Key, g => g.First().Content);
                foreach (var content in root.Descendents().OfType<LayoutContent>())
                {
                    object value;
                    if (content.ContentId != null && current.TryGetValue(content.ContentId, out value))
                        content.Content = value;
                }
            }

            Manager.Layout = root;
        }

        private sealed class Writer
        {
            private readonly Dictionary<ILayoutContainer, string> ids = new Dictionary<ILayoutContainer, string>();

            internal XElement Root(LayoutRoot root)
            {
                // Containers are numbered first, so a content can name the container it came from.
                foreach (var container in root.Descendents().OfType<ILayoutContainer>())
                    ids[container] = ids.Count.ToString(CultureInfo.InvariantCulture);

                var element = new XElement("LayoutRoot");
                if (root.RootPanel != null) element.Add(new XElement("RootPanel", Element(root.RootPanel)));
                if (root.TopSide != null) element.Add(new XElement("TopSide", Element(root.TopSide)));
                if (root.RightSide != null) element.Add(new XElement("RightSide", Element(root.RightSide)));
                if (root.LeftSide != null) element.Add(new XElement("LeftSide", Element(root.LeftSide)));
                if (root.BottomSide != null) element.Add(new XElement("BottomSide", Element(root.BottomSide)));
                element.Add(new XElement("FloatingWindows", root.FloatingWindows.Select(Element)));
                element.Add(new XElement("Hidden", root.Hidden.Select(Element)));
                return element;
            }

            private XElement Element(ILayoutElement node)
            {
                var element = new XElement(node.GetType().Name);
                if (node is ILayoutContainer container && ids.ContainsKey(container))
                    element.SetAttributeValue("Id", ids[container]);
                if (node is ILayoutOrientableGroup orientable)
                    element.SetAttributeValue("Orientation", orientable.Orientation);
                if (node is LayoutAnchorablePaneGroup group)
                {
                    element.SetAttributeValue("DockWidth", GridLengths.ConvertToInvariantString(group.DockWidth));
                    element.SetAttributeValue("DockHeight", GridLengths.ConvertToInvariantString(group.DockHeight));
                }
                if (node is LayoutAnchorGroup anchorGroup && anchorGroup.PreviousContainer != null && ids.ContainsKey(anchorGroup.PreviousContainer))
                    element.SetAttributeValue("PreviousContainerId", ids[anchorGroup.PreviousContainer]);
                if (node is LayoutContent content)
                    Content(element, content);

                if (node is LayoutAnchorableFloatingWindow window)
                {
                    if (window.RootPanel != null)
                        element.Add(Element(window.RootPanel));
                }
                else if (node is ILayoutContainer children)
                {
                    foreach (var child in children.Children)
                        element.Add(Element(child));
                }
                return element;
            }

            private void Content(XElement element, LayoutContent content)
            {
                element.SetAttributeValue("ContentId", content.ContentId);
                element.SetAttributeValue("Title", content.Title);
                element.SetAttributeValue("IsSelected", content.IsSelected);
                element.SetAttributeValue("IsActive", content.IsActive);
                element.SetAttributeValue("CanClose", content.CanClose);
                element.SetAttributeValue("CanFloat", content.CanFloat);
                element.SetAttributeValue("FloatingLeft", content.FloatingLeft);
                element.SetAttributeValue("FloatingTop", content.FloatingTop);
                element.SetAttributeValue("FloatingWidth", content.FloatingWidth);
                element.SetAttributeValue("FloatingHeight", content.FloatingHeight);
                if (content.PreviousContainer != null && ids.ContainsKey(content.PreviousContainer))
                {
                    element.SetAttributeValue("PreviousContainerId", ids[content.PreviousContainer]);
                    element.SetAttributeValue("PreviousContainerIndex", content.PreviousContainerIndex);
                }
                if (content is LayoutAnchorable anchorable)
                {
                    element.SetAttributeValue("CanHide", anchorable.CanHide);
                    element.SetAttributeValue("CanAutoHide", anchorable.CanAutoHide);
                    element.SetAttributeValue("CanDocked", anchorable.CanDocked);
                    element.SetAttributeValue("CanTabbed", anchorable.CanTabbed);
                    element.SetAttributeValue("CanMove", anchorable.CanMove);
                }
            }
        }

        private sealed class Reader
        {
            private readonly Dictionary<string, ILayoutContainer> containers = new Dictionary<string, ILayoutContainer>();
            private readonly List<KeyValuePair<object, string>> previous = new List<KeyValuePair<object, string>>();
            private LayoutContent active;

            internal LayoutRoot Root(XElement element)
            {
                if (element.Name != "LayoutRoot")
                    throw new InvalidOperationException("The XML holds no layout root.");

                var root = new LayoutRoot();
                root.RootPanel = (LayoutPanel)Single(element, "RootPanel");
                root.TopSide = (LayoutAnchorSide)Single(element, "TopSide");
                root.RightSide = (LayoutAnchorSide)Single(element, "RightSide");
                root.LeftSide = (LayoutAnchorSide)Single(element, "LeftSide");
                root.BottomSide = (LayoutAnchorSide)Single(element, "BottomSide");
                foreach (var child in Children(element, "FloatingWindows"))
                    root.FloatingWindows.Add((LayoutFloatingWindow)Node(child));
                foreach (var child in Children(element, "Hidden"))
                    root.Hidden.Add((LayoutAnchorable)Node(child));

                foreach (var pair in previous)
                {
                    ILayoutContainer container;
                    if (!containers.TryGetValue(pair.Value, out container))
                        continue;
                    if (pair.Key is LayoutContent content)
                        content.PreviousContainer = container;
                    else if (pair.Key is LayoutAnchorGroup group)
                        group.PreviousContainer = container;
                }

                if (active != null)
                    root.ActiveContent = active;
                return root;
            }

            private ILayoutElement Single(XElement element, string name)
            {
                var holder = element.Element(name);
                var child = holder?.Elements().FirstOrDefault();
                return child != null ? Node(child) : null;
            }

            private static IEnumerable<XElement> Children(XElement element, string name)
            {
                var holder = element.Element(name);
                return holder != null ? holder.Elements() : Enumerable.Empty<XElement>();
            }

            private ILayoutElement Node(XElement element)
            {
                ILayoutElement node;
                switch (element.Name.LocalName)
                {
                    case nameof(LayoutPanel): node = new LayoutPanel(); break;
                    case nameof(LayoutAnchorablePaneGroup):
                        node = new LayoutAnchorablePaneGroup
                        {
                            DockWidth = GridLength(element, "DockWidth"),
                            DockHeight = GridLength(element, "DockHeight")
                        };
                        break;
                    case nameof(LayoutDocumentPaneGroup): node = new LayoutDocumentPaneGroup(); break;
                    case nameof(LayoutAnchorablePane): node = new LayoutAnchorablePane(); break;
                    case nameof(LayoutDocumentPane): node = new LayoutDocumentPane(); break;
                    case nameof(LayoutAnchorSide): node = new LayoutAnchorSide(); break;
                    case nameof(LayoutAnchorGroup): node = new LayoutAnchorGroup(); break;
                    case nameof(LayoutAnchorableFloatingWindow): node = new LayoutAnchorableFloatingWindow(); break;
                    case nameof(LayoutAnchorable): node = Anchorable(element); break;
                    // AvalonDock's serializer also reads LayoutDocument nodes and document
                    // floating windows; here any element name not listed above, including those,
                    // throws InvalidOperationException.
                    default: throw new InvalidOperationException("Unknown layout element '" + element.Name.LocalName + "'.");
                }

                var id = (string)element.Attribute("Id");
                if (id != null && node is ILayoutContainer container)
                    containers[id] = container;
                var previousId = (string)element.Attribute("PreviousContainerId");
                if (previousId != null)
                    previous.Add(new KeyValuePair<object, string>(node, previousId));
                var orientation = (string)element.Attribute("Orientation");
                if (orientation != null && node is ILayoutOrientableGroup orientable)
                    orientable.Orientation = (Orientation)Enum.Parse(typeof(Orientation), orientation);

                if (node is LayoutAnchorableFloatingWindow window)
                {
                    var panel = element.Elements().FirstOrDefault();
                    if (panel != null)
                        window.RootPanel = (LayoutAnchorablePaneGroup)Node(panel);
                }
                else if (node is ILayoutGroup group)
                {
                    foreach (var child in element.Elements())
                        group.InsertChildAt(group.ChildrenCount, Node(child));
                }
                return node;
            }

            private LayoutAnchorable Anchorable(XElement element)
            {
                var content = new LayoutAnchorable
                {
                    ContentId = (string)element.Attribute("ContentId"),
                    Title = (string)element.Attribute("Title"),
                    CanClose = Flag(element, "CanClose", true),
                    CanFloat = Flag(element, "CanFloat", true),
                    CanHide = Flag(element, "CanHide", true),
                    CanAutoHide = Flag(element, "CanAutoHide", true),
                    CanDocked = Flag(element, "CanDocked", true),
                    CanTabbed = Flag(element, "CanTabbed", true),
                    CanMove = Flag(element, "CanMove", true),
                    FloatingLeft = (double?)element.Attribute("FloatingLeft") ?? 0,
                    FloatingTop = (double?)element.Attribute("FloatingTop") ?? 0,
                    FloatingWidth = (double?)element.Attribute("FloatingWidth") ?? 0,
                    FloatingHeight = (double?)element.Attribute("FloatingHeight") ?? 0,
                    PreviousContainerIndex = (int?)element.Attribute("PreviousContainerIndex") ?? -1,
                };
                content.IsSelected = Flag(element, "IsSelected", false);
                if (Flag(element, "IsActive", false))
                    active = content;
                return content;
            }

            private static bool Flag(XElement element, string name, bool fallback)
            {
                return (bool?)element.Attribute(name) ?? fallback;
            }

            private static GridLength GridLength(XElement element, string name)
            {
                var text = (string)element.Attribute(name);
                return text != null ? (GridLength)GridLengths.ConvertFromInvariantString(text) : new GridLength(1.0, GridUnitType.Star);
            }
        }
    }
}
