using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

namespace BelteZo.Tools
{
    internal static class TreeHelpers
    {
        /// <summary>
        /// Gets a collection of the visual ancestors of the specified element.
        /// </summary>
        /// <param name="node">The node.</param>
        public static IEnumerable<FrameworkElement> GetVisualAncestors(this FrameworkElement node)
        {
            // Starts at the parent, so the element itself is never yielded; the walk is lazy and
            // climbs only as far as the caller enumerates.
            FrameworkElement parent = node.GetVisualParent();
            while (parent != null)
            {
                yield return parent;
                parent = parent.GetVisualParent();
            }
        }

        /// <summary>
        /// Gets the visual parent of the specified element.
        /// </summary>
        /// <param name="node">The node.</param>
        public static FrameworkElement GetVisualParent(this FrameworkElement node)
        {
            // Null at the root or for a non-FrameworkElement parent, which ends the ancestor walk.
            return VisualTreeHelper.GetParent(node) as FrameworkElement;
        }
    }
}
