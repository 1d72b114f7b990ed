/*
 * Calls BelteZo's converter, isolated-storage helper and theme tool, the app's view model and the
 * plug-in access enum directly, with no host command loop. Each test builds what it needs and
 * checks return values, stored file contents or raised notifications.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelteZo.Converters;
using BelteZo.Tools;
using IsoStoreSpy.Plugins.Shared;
using Xunit;

namespace IsoStoreSpyTools.Tests
{
	/// <summary>
	/// BelteZo and the plug-in contract, called as a library.
	/// </summary>
	public class LibraryTests : PhoneTest
	{
		[Fact]
		public void VisibilityConverterTurnsBooleansAndIntegersIntoVisibility()
		{
			// True, any nonzero integer and any non-null object give Visible, while false, zero
			// and null give Collapsed. A parameter of "True" inverts the result: 0 gives Visible
			// and true gives Collapsed. Any other parameter, such as "yes", leaves the result as
			// it is.
			var converter = new VisibilityConverter();

			Assert.Equal(Visibility.Visible, converter.Convert(true, null, null, null));
			Assert.Equal(Visibility.Collapsed, converter.Convert(false, null, null, null));
			Assert.Equal(Visibility.Visible, converter.Convert(3, null, null, null));
			Assert.Equal(Visibility.Collapsed, converter.Convert(0, null, null, null));
			Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, null, null));
			Assert.Equal(Visibility.Visible, converter.Convert("text", null, null, null));
			Assert.Equal(Visibility.Visible, converter.Convert(0, null, "True", null));
			Assert.Equal(Visibility.Collapsed, converter.Convert(true, null, "True", null));
			Assert.Equal(Visibility.Visible, converter.Convert(true, null, "yes", null));
		}

		[Fact]
		public void IsolatedStorageHelperKeepsFilesAndFolders()
		{
			Push("Tests/a.txt", "hello");
			Push("a.txt");
			Assert.Contains("a.txt", IsolatedStorageHelper.GetFiles());
			Assert.Contains("Tests", IsolatedStorageHelper.GetDirectories());
			Assert.Equal(new[] { "a.txt" }, IsolatedStorageHelper.GetFiles("Tests/*"));
			Assert.Equal("hello", IsolatedStorageHelper.LoadFile("Tests/a.txt"));

			// After Write the stream's position is 3, not 0. The test still expects all three
			// bytes back, so SaveFile must not depend on the caller rewinding the stream.
			var source = new MemoryStream();
			source.Write(new byte[] { 1, 2, 3 }, 0, 3);
			IsolatedStorageHelper.SaveFile("Tests/a.txt", source);
			Assert.Equal("\u0001\u0002\u0003", IsolatedStorageHelper.LoadFile("Tests/a.txt"));
			// In this stub, Play reaches Playing only if the stream given to SetSource is still
			// readable. This therefore checks that the helper leaves the file stream open.
			var media = new MediaElement();
			IsolatedStorageHelper.SetMediaElementSource(media, "Tests/a.txt");
			media.Play();
			Assert.Equal(MediaElementState.Playing, media.CurrentState);

			// A second delete of the same file returns false rather than throwing, but loading the
			// missing file throws IsolatedStorageException.
			Assert.True(IsolatedStorageHelper.DeleteFile("Tests/a.txt"));
			Assert.False(IsolatedStorageHelper.FileExists("Tests/a.txt"));
			Assert.False(IsolatedStorageHelper.DeleteFile("Tests/a.txt"));
			Assert.Throws<IsolatedStorageException>(() => IsolatedStorageHelper.LoadFile("Tests/a.txt"));
		}

		[Fact]
		public void SettingsAreAddedOverwrittenAndSaved()
		{
			Pushed.Add("__ApplicationSettings");
			IsolatedStorageHelper.SetSetting("count", 1);
			// A second SetSetting on the same key overwrites the value without failing. Reading a
			// key that was never set gives null.
			IsolatedStorageHelper.SetSetting("count", 2);
			IsolatedStorageHelper.SaveSettings();

			Assert.Equal(2, IsolatedStorageHelper.GetSetting("count"));
			Assert.Null(IsolatedStorageHelper.GetSetting("missing"));
			Assert.Contains("count", IsolatedStorageHelper.LoadFile("__ApplicationSettings"));
		}

		[Fact]
		public void ForceLightThemeGivesTheThemeResourcesTheLightValues()
		{
			// A new App starts with the dark values, so the checks pass only if both the Color key
			// and the shared brush were changed.
			var app = new App();
			ForceTheme.ForceLightTheme(app);

			Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF), app.Resources["PhoneBackgroundColor"]);
			Assert.Equal(Color.FromArgb(0xDE, 0x00, 0x00, 0x00), ((SolidColorBrush)app.Resources["PhoneForegroundBrush"]).Color);
		}

		[Fact]
		public void ReloadingALiveListNotifiesItAndItsCount()
		{
			var raised = new List<string>();
			var model = new ViewModels.MainViewModel();
			model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
			model.LoadSoundFiles();

			// Exactly these two notifications, in this order, are expected from one reload.
			Assert.Equal(new[] { "SoundFiles", "HasSoundFile" }, raised);
		}

		[Fact]
		public void PluginAccessModesKeepTheContractValues()
		{
			// Pinning the numbers means that reordering or renumbering the enum members fails this
			// test.
			Assert.Equal(0, (int)PluginAccessModes.ReadOnly);
			Assert.Equal(1, (int)PluginAccessModes.Write);
		}
	}
}
