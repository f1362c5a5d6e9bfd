using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace ALVATRO.ToolPattern.Presentation.Help
{
    /// <summary>
    /// Provides an <c>EventArgs</c> for the <c>HelpRequested</c> event with the information about an
    /// element's help topic identifier and resource string key.
    /// </summary>
    public class ContextualHelpRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// A null or empty topic id or resource key throws here. Raisers must check both first.
        /// </summary>
        public ContextualHelpRequestedEventArgs(string topicId, string resourceKey)
        {
            Requires.NotNullOrEmpty(topicId, "topicId");
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");

            this.TopicId = topicId;
            this.ResourceKey = resourceKey;
        }

        public string TopicId { get; private set; }

        public string ResourceKey { get; private set; }
    }

    /// <summary>
    /// Provides the attached properties for an element's help topic identifier and resource string key.
    /// </summary>
    public class HelpContext : DependencyObject
    {
        /// <summary>
        /// Read by ContextualHelpHandler. Help is enabled on an element only when both TopicId and
        /// ResourceKey are non-empty on it.
        /// </summary>
        public static DependencyProperty TopicIdProperty = DependencyProperty.Register(
            "TopicId",
            typeof(string),
            typeof(HelpContext),
            new PropertyMetadata());

        public static DependencyProperty ResourceKeyProperty = DependencyProperty.Register(
            "ResourceKey",
            typeof(string),
            typeof(HelpContext),
            new PropertyMetadata());

        public static string GetTopicId(DependencyObject owner)
        {
            return (string)owner.GetValue(TopicIdProperty);
        }

        public static void SetTopicId(DependencyObject owner, string value)
        {
            owner.SetValue(TopicIdProperty, value);
        }

        public static string GetResourceKey(DependencyObject owner)
        {
            return (string)owner.GetValue(ResourceKeyProperty);
        }

        public static void SetResourceKey(DependencyObject owner, string value)
        {
            owner.SetValue(ResourceKeyProperty, value);
        }
    }
}
