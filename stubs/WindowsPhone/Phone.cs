// Stand-in of the Windows Phone 7 SDK (Microsoft.Phone) and of the XNA media library: only the members
// that the app and its XAML use. The phone's own stores are folders under PHONE_DEVICE_DIR.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
	public static class Device
	{
		/// <summary>
		/// PHONE_DEVICE_DIR, by default a folder under the user's local application data.
		/// </summary>
		public static string Folder
		{
			get
			{
				return Environment.GetEnvironmentVariable("PHONE_DEVICE_DIR")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhoneDevice");
			}
		}

		internal static string Store(string name)
		{
			return Directory.CreateDirectory(Path.Combine(Folder, name)).FullName;
		}
	}
}

namespace Microsoft.Phone.Controls
{
	public class PhoneApplicationPage : ContentControl
	{
		public ApplicationBar ApplicationBar { get; set; }

		protected virtual void OnNavigatedTo(NavigationEventArgs e)
		{
		}

		internal void NavigatedTo(NavigationEventArgs e)
		{
			OnNavigatedTo(e);
		}
	}

	public class PhoneApplicationFrame : ContentControl
	{
		public event EventHandler<NavigationEventArgs> Navigated;

		public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

		/// <summary>
		/// Makes the page that the XAML's x:Class names, shows it, then raises Navigated, OnNavigatedTo and
		/// Loaded.
		/// </summary>
		public bool Navigate(Uri source)
		{
			// Navigation here is synchronous: the page is created, shown and loaded before
			// Navigate returns. On the phone, navigation completes later on the UI thread.
			PhoneApplicationPage page;
			try
			{
				Assembly assembly = Application.Current.GetType().Assembly;
				XElement xaml = XamlBuilder.Read(assembly, source.OriginalString.TrimStart('/'));
				page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(xaml.Attribute(XamlBuilder.X + "Class").Value));
			}
			catch (Exception)
			{
				if (NavigationFailed != null)
					NavigationFailed(this, new NavigationFailedEventArgs());
				throw;
			}
			Content = page;
			var args = new NavigationEventArgs();
			if (Navigated != null)
				Navigated(this, args);
			page.NavigatedTo(args);
			page.RaiseLoaded();
			return true;
		}
	}

	public class Pivot : ItemsControl
	{
		private object _selectedItem;

		public event EventHandler<PivotItemEventArgs> LoadedPivotItem;

		public Pivot()
		{
			Loaded += (sender, e) => OnLoadedPivotItem();
		}

		/// <summary>
		/// The first item until another is selected, as a swipe does; each selection loads that item.
		/// </summary>
		public object SelectedItem
		{
			get { return _selectedItem ?? Items.FirstOrDefault(); }
			set
			{
				_selectedItem = value;
				OnLoadedPivotItem();
			}
		}

		private void OnLoadedPivotItem()
		{
			if (LoadedPivotItem != null)
				LoadedPivotItem(this, new PivotItemEventArgs());
		}
	}

	public class PivotItem : ContentControl
	{
		public object Header { get; set; }
	}

	public class PivotItemEventArgs : EventArgs
	{
	}
}

namespace Microsoft.Phone.Shell
{
	public class ApplicationBar
	{
		public List<ApplicationBarIconButton> Buttons { get; } = new List<ApplicationBarIconButton>();
	}

	public class ApplicationBarIconButton
	{
		public string Text { get; set; }

		public event EventHandler Click;

		/// <summary>
		/// The phone's part: a tap on the button.
		/// </summary>
		public void Tap()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
		}
	}

	public class ProgressIndicator
	{
		public bool IsVisible { get; set; }

		public bool IsIndeterminate { get; set; }
	}

	public static class SystemTray
	{
		private static readonly ConditionalWeakTable<DependencyObject, ProgressIndicator> Indicators = new ConditionalWeakTable<DependencyObject, ProgressIndicator>();

		public static ProgressIndicator GetProgressIndicator(DependencyObject element)
		{
			ProgressIndicator indicator;
			Indicators.TryGetValue(element, out indicator);
			return indicator;
		}

		public static void SetProgressIndicator(DependencyObject element, ProgressIndicator value)
		{
			Indicators.AddOrUpdate(element, value);
		}
	}

	public enum IdleDetectionMode { Enabled, Disabled }

	public class LaunchingEventArgs : EventArgs
	{
	}

	public class ActivatedEventArgs : EventArgs
	{
	}

	public class DeactivatedEventArgs : EventArgs
	{
	}

	public class ClosingEventArgs : EventArgs
	{
	}

	public class PhoneApplicationService
	{
		public static PhoneApplicationService Current { get; private set; }

		public PhoneApplicationService()
		{
			Current = this;
		}

		public IdleDetectionMode UserIdleDetectionMode { get; set; }

		public event EventHandler<LaunchingEventArgs> Launching;

		public event EventHandler<ActivatedEventArgs> Activated;

		public event EventHandler<DeactivatedEventArgs> Deactivated;

		public event EventHandler<ClosingEventArgs> Closing;

		/// <summary>
		/// The phone's part: the app is started.
		/// </summary>
		public void Launch()
		{
			if (Launching != null)
				Launching(this, new LaunchingEventArgs());
		}

		/// <summary>
		/// The phone's part: the app is closed.
		/// </summary>
		public void Close()
		{
			if (Closing != null)
				Closing(this, new ClosingEventArgs());
		}
	}
}

namespace Microsoft.Phone.Tasks
{
	public enum TaskResult { None, OK, Cancel }

	public class TaskEventArgs : EventArgs
	{
		public TaskResult TaskResult { get; internal set; }

		public Exception Error { get; internal set; }
	}

	public class SaveRingtoneTask
	{
		public string DisplayName { get; set; }

		public bool IsShareable { get; set; }

		public Uri Source { get; set; }

		public event EventHandler<TaskEventArgs> Completed;

		/// <summary>
		/// Copies the isostore: file into the phone's ringtones, then reports through the dispatcher.
		/// </summary>
		public void Show()
		{
			// Unlike the phone, which shows a screen where the user may save or cancel, this stub
			// saves at once with no prompt. TaskResult is therefore never Cancel, and a missing
			// file leaves it None with Error set.
			var result = new TaskEventArgs();
			string path = Source.OriginalString.Substring("isostore:".Length).TrimStart('/');
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
				if (store.FileExists(path))
				{
					using (var file = store.OpenFile(path, FileMode.Open))
					using (var ringtone = File.Create(Path.Combine(WindowsPhone.Device.Store("Ringtones"), Path.GetFileName(path))))
						file.CopyTo(ringtone);
					result.TaskResult = TaskResult.OK;
				}
				else
					result.Error = new FileNotFoundException("No such file in isolated storage: " + path);
			Deployment.Current.Dispatcher.BeginInvoke(() =>
			{
				if (Completed != null)
					Completed(this, result);
			});
		}
	}
}

namespace Microsoft.Xna.Framework.Media
{
	public class Picture
	{
		public string Name { get; internal set; }
	}

	public class MediaLibrary
	{
		public IEnumerable<Picture> SavedPictures
		{
			get { return Directory.GetFiles(WindowsPhone.Device.Store("Pictures")).Select(file => new Picture { Name = Path.GetFileName(file) }).ToList(); }
		}

		public Picture SavePicture(string name, Stream source)
		{
			using (var picture = File.Create(Path.Combine(WindowsPhone.Device.Store("Pictures"), name)))
				source.CopyTo(picture);
			return new Picture { Name = name };
		}
	}
}
