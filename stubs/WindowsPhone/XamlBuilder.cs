// Stand-in of the phone's XAML runtime: builds the XAML that an assembly carries onto its component,
// for what App.xaml and MainPage.xaml use.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows.Markup
{
	internal static class XamlBuilder
	{
		internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

		/// <summary>
		/// Where an element's content goes, the first that its type has.
		/// </summary>
		private static readonly string[] ContentProperties = { "Children", "Items", "Buttons", "Content" };

		internal static XElement Read(Assembly assembly, string path)
		{
			using (Stream stream = assembly.GetManifestResourceStream(path) ?? throw new FileNotFoundException("No XAML resource " + path))
				return XElement.Load(stream);
		}

		internal static object Create(XElement xml, object root)
		{
			object element = Activator.CreateInstance(Resolve(xml.Name, root));
			var template = element as DataTemplate;
			if (template == null)
				Fill(element, xml, root);
			else
			{
				template.Content = xml.Elements().Single();
				template.Root = root;
			}
			return element;
		}

		/// <summary>
		/// Names go into the root's name scope and events are bound to the root's methods; attributes
		/// that the type has no property for (layout, brushes) and {StaticResource} values are ignored.
		/// </summary>
		internal static void Fill(object element, XElement xml, object root)
		{
			Type type = element.GetType();
			foreach (XAttribute attribute in xml.Attributes())
			{
				string name = attribute.Name.LocalName, value = attribute.Value;
				if (attribute.Name == X + "Name")
					((FrameworkElement)root).Names[value] = element;
				if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None)
					continue;
				EventInfo evt = type.GetEvent(name);
				PropertyInfo property = type.GetProperty(name);
				if (evt != null)
					evt.AddEventHandler(element, Delegate.CreateDelegate(evt.EventHandlerType, root, value));
				else if (property == null || value.StartsWith("{StaticResource"))
					continue;
				else if (value.StartsWith("{Binding"))
					((FrameworkElement)element).Bindings[name] = value.Substring(8).TrimEnd('}').Trim();
				else
					property.SetValue(element, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, value)
						: Convert.ChangeType(value, property.PropertyType == typeof(object) ? typeof(string) : property.PropertyType, CultureInfo.InvariantCulture));
			}

			foreach (XElement child in xml.Elements())
			{
				string[] parts = child.Name.LocalName.Split('.');
				if (parts.Length == 2)
					foreach (XElement item in child.Elements())
						Add(element, type.GetProperty(parts[1]), item, root);
				else
					Add(element, ContentProperties.Select(content => type.GetProperty(content)).First(content => content != null), child, root);
			}
		}

		/// <summary>
		/// An x:Key puts the child into a dictionary; otherwise it is added to a list or set.
		/// </summary>
		private static void Add(object parent, PropertyInfo property, XElement xml, object root)
		{
			object child = Create(xml, root), value = property.GetValue(parent);
			XAttribute key = xml.Attribute(X + "Key");
			if (key != null)
			{
				((IDictionary)value)[key.Value] = child;
				return;
			}
			if (value is IList)
				((IList)value).Add(child);
			else
				property.SetValue(parent, child);
			var visual = child as FrameworkElement;
			if (visual != null)
			{
				visual.VisualParent = (FrameworkElement)parent;
				visual.VisualParent.VisualChildren.Add(visual);
			}
		}

		private static Type Resolve(XName name, object root)
		{
			string[] spaces = name.NamespaceName.StartsWith("clr-namespace:")
				? new[] { name.NamespaceName.Substring(14).Split(';')[0] }
				: new[] { "System.Windows.Controls", "System.Windows" };
			foreach (string space in spaces)
				foreach (Assembly assembly in new[] { typeof(XamlBuilder).Assembly, root.GetType().Assembly })
				{
					Type type = assembly.GetType(space + "." + name.LocalName);
					if (type != null)
						return type;
				}
			throw new InvalidOperationException("Unknown XAML element " + name);
		}
	}
}
