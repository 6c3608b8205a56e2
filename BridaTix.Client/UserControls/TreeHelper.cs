/*
 * Extension that walks the WPF visual tree under an element and yields matching descendants
 * lazily.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BridaTix.Client.UserControls
{
    public static class TreeHelper
    {
        /// <summary>
        /// Every descendant of the given type in the visual tree, depth first.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // A match is still searched below, so nested matches come after their ancestor.
                if (child is T)
                    yield return (T)child;

                // Recursion goes as deep as the tree does.
                foreach (T descendant in FindChildren<T>(child))
                    yield return descendant;
            }
        }
    }
}
