// Stand-in of Silverlight for Windows Phone's controls and of the Coding4Fun phone controls: only the
// members that the app and MainPage.xaml use. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace System.Windows.Controls
{
	public class Control : FrameworkElement
	{
		public bool IsEnabled { get; set; } = true;
	}

	public class ContentControl : Control
	{
		public object Content { get; set; }
	}

	public class Button : ContentControl
	{
		public event RoutedEventHandler Click;

		/// <summary>
		/// The phone's part: a tap on the button.
		/// </summary>
		public void Tap()
		{
			if (Click != null)
				Click(this, new RoutedEventArgs());
		}
	}

	public class Panel : FrameworkElement
	{
		public List<UIElement> Children { get; } = new List<UIElement>();
	}

	public class Grid : Panel
	{
	}

	public class StackPanel : Panel
	{
	}

	public class Image : FrameworkElement
	{
	}

	public class TextBlock : FrameworkElement
	{
		private string _text;

		public string Text
		{
			get { return (string)GetBound("Text", _text); }
			set { _text = value; }
		}
	}

	public class ItemsControl : Control
	{
		private IEnumerable _itemsSource;

		public List<object> Items { get; } = new List<object>();

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetBound("ItemsSource", _itemsSource); }
			set { _itemsSource = value; }
		}

		public DataTemplate ItemTemplate { get; set; }

		/// <summary>
		/// With an ItemsSource, one element of the ItemTemplate for each item, with that item as its
		/// DataContext.
		/// </summary>
		internal override IList<FrameworkElement> GetVisualChildren()
		{
			if (ItemsSource == null)
				return base.GetVisualChildren();
			var elements = new List<FrameworkElement>();
			foreach (object item in ItemsSource)
			{
				var element = (FrameworkElement)ItemTemplate.LoadContent();
				element.DataContext = item;
				element.VisualParent = this;
				elements.Add(element);
			}
			return elements;
		}
	}

	public class ListBox : ItemsControl
	{
	}

	public enum MediaElementState { Closed, Stopped, Playing }

	public class MediaElement : FrameworkElement
	{
		private Uri _source;
		private Stream _media;

		public double Volume { get; set; }

		public MediaElementState CurrentState { get; private set; }

		/// <summary>
		/// Setting it drops the media that SetSource gave.
		/// </summary>
		public Uri Source
		{
			get { return _source; }
			set
			{
				_source = value;
				_media = null;
				CurrentState = MediaElementState.Closed;
			}
		}

		/// <summary>
		/// Keeps the stream, which the phone reads while the media plays, so the caller must leave it open.
		/// </summary>
		public void SetSource(Stream stream)
		{
			_media = stream;
			CurrentState = MediaElementState.Stopped;
		}

		/// <summary>
		/// A stream closed since SetSource can't be read: the media fails and the element closes.
		/// </summary>
		public void Play()
		{
			if (_media != null)
				CurrentState = _media.CanRead ? MediaElementState.Playing : MediaElementState.Closed;
		}

		public void Stop()
		{
			if (_media != null)
				CurrentState = MediaElementState.Stopped;
		}
	}
}

namespace Coding4Fun.Phone.Controls
{
	public class RoundButton : System.Windows.Controls.Button
	{
	}
}
