// Stand-in of Silverlight for Windows Phone (System.Windows): only the members that the app, BelteZo,
// App.xaml and MainPage.xaml use. It renders nothing; the host prints what a screen would show.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
	public class Application
	{
		public static Application Current { get; private set; }

		public ResourceDictionary Resources { get; } = new ResourceDictionary();

		public List<object> ApplicationLifetimeObjects { get; } = new List<object>();

		public UIElement RootVisual { get; set; }

		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		public Application()
		{
			Current = this;
			// The phone's default theme is the dark one.
			AddThemeColor("PhoneBackground", Color.FromArgb(0xFF, 0x00, 0x00, 0x00));
			AddThemeColor("PhoneForeground", Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
			AddThemeColor("PhoneChrome", Color.FromArgb(0xFF, 0x1F, 0x1F, 0x1F));
		}

		private void AddThemeColor(string name, Color color)
		{
			Resources.Add(name + "Color", color);
			Resources.Add(name + "Brush", new SolidColorBrush(color));
		}

		/// <summary>
		/// Builds the XAML that "/Assembly;component/Path.xaml" names onto the component.
		/// </summary>
		public static void LoadComponent(object component, Uri resourceLocator)
		{
			string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
			XamlBuilder.Fill(component, XamlBuilder.Read(Assembly.Load(parts[0]), parts[1]), component);
		}
	}

	public class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
	}

	public class DependencyObject
	{
		private static readonly Dispatcher UIDispatcher = new Dispatcher();

		/// <summary>
		/// The phone has one UI thread, so every object shares its dispatcher.
		/// </summary>
		public Dispatcher Dispatcher
		{
			get { return UIDispatcher; }
		}
	}

	public class Deployment : DependencyObject
	{
		public static Deployment Current { get; } = new Deployment();
	}

	public enum MessageBoxButton { OK, OKCancel }

	public enum MessageBoxResult { None, OK, Cancel }

	public static class MessageBox
	{
		public static MessageBoxResult Show(string messageBoxText)
		{
			return Show(messageBoxText, null, MessageBoxButton.OK);
		}

		/// <summary>
		/// Prints the text; with OK/Cancel the next input line answers: "ok" is OK, anything else or the
		/// end of input is Cancel.
		/// </summary>
		public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
		{
			Console.WriteLine("message: " + (caption == null ? "" : caption + ": ") + messageBoxText + (button == MessageBoxButton.OK ? "" : " [ok/cancel]"));
			if (button == MessageBoxButton.OK)
				return MessageBoxResult.OK;
			return (Console.ReadLine() ?? "").Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
		}
	}

	public enum Visibility { Visible, Collapsed }

	public class UIElement : DependencyObject
	{
	}

	public class FrameworkElement : UIElement
	{
		private object _dataContext;

		internal FrameworkElement VisualParent;
		internal readonly List<FrameworkElement> VisualChildren = new List<FrameworkElement>();
		internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
		internal readonly Dictionary<string, string> Bindings = new Dictionary<string, string>();

		public ResourceDictionary Resources { get; } = new ResourceDictionary();

		public event RoutedEventHandler Loaded;

		/// <summary>
		/// Inherited from the parent until set.
		/// </summary>
		public object DataContext
		{
			get { return _dataContext ?? (VisualParent == null ? null : VisualParent.DataContext); }
			set { _dataContext = value; }
		}

		public object FindName(string name)
		{
			object element;
			Names.TryGetValue(name, out element);
			return element;
		}

		/// <summary>
		/// A property bound with {Binding Path} reads Path from the DataContext each time it is read.
		/// </summary>
		internal object GetBound(string property, object value)
		{
			string path;
			if (!Bindings.TryGetValue(property, out path))
				return value;
			object context = DataContext;
			return context == null ? null : context.GetType().GetProperty(path).GetValue(context);
		}

		internal virtual IList<FrameworkElement> GetVisualChildren()
		{
			return VisualChildren;
		}

		internal void RaiseLoaded()
		{
			if (Loaded != null)
				Loaded(this, new RoutedEventArgs());
			foreach (FrameworkElement child in GetVisualChildren())
				child.RaiseLoaded();
		}
	}

	public class RoutedEventArgs : EventArgs
	{
	}

	public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

	public class ResourceDictionary : Dictionary<object, object>
	{
	}

	/// <summary>
	/// Keeps its XML; each LoadContent builds it anew, with events bound to the page that holds it.
	/// </summary>
	public class DataTemplate : DependencyObject
	{
		internal System.Xml.Linq.XElement Content;
		internal object Root;

		public DependencyObject LoadContent()
		{
			return (DependencyObject)XamlBuilder.Create(Content, Root);
		}
	}
}

namespace System.Windows.Data
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

		object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
	}
}

namespace System.Windows.Media
{
	public struct Color
	{
		public byte A, R, G, B;

		public static Color FromArgb(byte a, byte r, byte g, byte b)
		{
			return new Color { A = a, R = r, G = g, B = b };
		}
	}

	public class SolidColorBrush
	{
		public SolidColorBrush(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
	}

	public static class VisualTreeHelper
	{
		public static DependencyObject GetParent(DependencyObject reference)
		{
			var element = reference as FrameworkElement;
			return element == null ? null : element.VisualParent;
		}

		public static int GetChildrenCount(DependencyObject reference)
		{
			return ((FrameworkElement)reference).GetVisualChildren().Count;
		}

		public static DependencyObject GetChild(DependencyObject reference, int childIndex)
		{
			return ((FrameworkElement)reference).GetVisualChildren()[childIndex];
		}
	}
}

namespace System.Windows.Navigation
{
	public class NavigationEventArgs : EventArgs
	{
	}

	public class NavigationFailedEventArgs : EventArgs
	{
	}
}

namespace System.Windows.Threading
{
	public class Dispatcher
	{
		private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

		public void BeginInvoke(Action action)
		{
			_queue.Add(action);
		}

		/// <summary>
		/// The phone's part: runs the queue on the calling thread until it stays empty for half a second
		/// with no thread-pool work waiting to start, so that work started off the UI thread can post back
		/// into it.
		/// </summary>
		public void Run()
		{
			Action action;
			while (_queue.TryTake(out action, 500) || System.Threading.ThreadPool.PendingWorkItemCount > 0)
				if (action != null)
					action();
		}
	}
}
