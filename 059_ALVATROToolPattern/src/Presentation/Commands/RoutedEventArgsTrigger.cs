/*
 * Fixes the generic event-args command trigger to RoutedEventArgs and adds no members.
 */
using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    public class RoutedEventArgsTrigger : EventArgsCommandTrigger<RoutedEventArgs>
    {
    }
}
