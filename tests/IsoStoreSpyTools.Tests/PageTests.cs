/*
 * Drives App and MainPage through Phone.Start and the "swipe" and "bar" commands of Phone.Execute,
 * after seeding the app's isolated storage with Push. Each test then checks the two list boxes,
 * the theme brush, the application bar, console output captured in Screen, or files under the
 * temporary Device folder. Files pushed before Start are listed at once. Files pushed after Start
 * appear only after "bar refresh".
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;

namespace IsoStoreSpyTools.Tests
{
	/// <summary>
	/// The jobs as the user runs them: App and MainPage started and driven as the host does.
	/// </summary>
	public class PageTests : PhoneTest
	{
		[Fact]
		public void StartShowsBothListsInTheLightThemeWithTheBarOfTheShownItem()
		{
			Push("MediaLibrary/a.jpg");
			Push("MediaLibrary/b.png");
			Push("Ringtones/r.mp3");
			var page = (MainPage)Phone.Start();

			Assert.Equal(new[] { "a.jpg", "b.png" }, Listed(page.FindName("FirstListBox")));
			Assert.Equal(new[] { "r.mp3" }, Listed(page.FindName("SecondListBox")));
			// All four channels at 0xFF give opaque white, the light theme's background.
			Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF), ((SolidColorBrush)Application.Current.Resources["PhoneBackgroundBrush"]).Color);
			Assert.Same(page.FindName("MediaLibraryBar"), page.ApplicationBar);
			Phone.Execute(page, "swipe ringtone");
			// The bar follows the shown pivot item: MediaLibraryBar at start, and RingstoneBar
			// after swiping to the ringtones item.
			Assert.Same(page.FindName("RingstoneBar"), page.ApplicationBar);
		}

		[Fact]
		public void RefreshListsJpegThenPngPictures()
		{
			PhoneApplicationPage page = Phone.Start();
			Push("MediaLibrary/b.png");
			Push("MediaLibrary/c.txt");
			Push("MediaLibrary/d.jpg");
			Phone.Execute(page, "bar refresh");

			// c.txt is filtered out, and d.jpg precedes b.png although b sorts first, so jpeg
			// files are listed before png files.
			Assert.Equal(new[] { "d.jpg", "b.png" }, Listed(page.FindName("FirstListBox")));
		}

		[Fact]
		public void SaveCopiesPicturesToThePhoneAndEmptiesTheList()
		{
			Push("MediaLibrary/a.jpg", "new");
			Push("MediaLibrary/b.png", "png");
			Directory.CreateDirectory(Path.Combine(Device, "Pictures"));
			// An existing device copy of a.jpg lets the asserts show that saving keeps it ("old"
			// survives) while b.png is copied with its content.
			File.WriteAllText(Path.Combine(Device, "Pictures", "a.jpg"), "old");
			PhoneApplicationPage page = Phone.Start();
			Phone.Execute(page, "bar save");

			Assert.Contains("message: Images saved in MediaLibrary !", Screen.ToString());
			Assert.Equal("old", File.ReadAllText(Path.Combine(Device, "Pictures", "a.jpg")));
			Assert.Equal("png", File.ReadAllText(Path.Combine(Device, "Pictures", "b.png")));
			// The stored source is removed even for a.jpg, whose device copy was kept.
			Assert.False(BelteZo.Tools.IsolatedStorageHelper.FileExists("MediaLibrary/a.jpg"));
			Assert.Empty(Listed(page.FindName("FirstListBox")));
		}

		[Fact]
		public void SaveWithNoPictureDoesNothing()
		{
			PhoneApplicationPage page = Phone.Start();
			Phone.Execute(page, "bar save");

			Assert.DoesNotContain("message:", Screen.ToString());
			// A direct call with nothing to save returns false, and no Pictures folder is created.
			Assert.False(App.MainViewModel.SaveMediaLibraryFiles());
			Assert.False(Directory.Exists(Path.Combine(Device, "Pictures")));
		}
	}
}
