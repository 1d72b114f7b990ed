/*
 * Drives the ringtones pivot item and checks its results. Refresh filtering, play and stop through
 * the MediaRingtone element, and installing onto the temporary Device folder are all covered.
 * Console input stands in for the user's answer to the install confirmation: "ok" or "cancel". A
 * RingtoneLauncher.txt file in storage names a ringtone that Start installs. The direct
 * InstallRingtoneAutomatic calls show how it reports and calls back.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using BelteZo.Tools;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;

namespace IsoStoreSpyTools.Tests
{
	public class RingtoneTests : PhoneTest
	{
		/// <summary>
		/// Starts the app and swipes, so each test begins with the ringtone list and its bar shown.
		/// </summary>
		private PhoneApplicationPage StartOnRingtones()
		{
			PhoneApplicationPage page = Phone.Start();
			Phone.Execute(page, "swipe ringtone");
			return page;
		}

		[Fact]
		public void RefreshListsMp3FilesOnly()
		{
			PhoneApplicationPage page = StartOnRingtones();
			Push("Ringtones/r.mp3");
			Push("Ringtones/notes.txt");
			// The files were pushed after Start, so only the refresh makes r.mp3 appear, and
			// notes.txt stays out.
			Phone.Execute(page, "bar refresh");

			Assert.Equal(new[] { "r.mp3" }, Listed(page.FindName("SecondListBox")));
		}

		[Fact]
		public void FirstButtonPlaysThenStopsTheSameItem()
		{
			Push("Ringtones/r.mp3");
			PhoneApplicationPage page = StartOnRingtones();
			var media = (MediaElement)page.FindName("MediaRingtone");

			Phone.Execute(page, "tap 1 1");
			Assert.Equal(MediaElementState.Playing, media.CurrentState);
			Assert.Equal("r.mp3", App.MainViewModel.SelectedSoundFile.Filename);
			// Tapping the same button again stops playback and clears SelectedSoundFile.
			Phone.Execute(page, "tap 1 1");
			Assert.Equal(MediaElementState.Stopped, media.CurrentState);
			Assert.Null(App.MainViewModel.SelectedSoundFile);
		}

		[Fact]
		public void SecondButtonInstallsOnOkOnlyAndReportsTheResult()
		{
			Push("Ringtones/r.mp3", "tune");
			PhoneApplicationPage page = StartOnRingtones();
			string installed = Path.Combine(Device, "Ringtones", "r.mp3");

			// "cancel" as the confirmation answer leaves nothing installed.
			Console.SetIn(new StringReader("cancel"));
			Phone.Execute(page, "tap 1 2");
			Assert.False(File.Exists(installed));

			Console.SetIn(new StringReader("ok"));
			Phone.Execute(page, "tap 1 2");
			Assert.Equal("tune", File.ReadAllText(installed));
			Assert.Contains("message: Ringstone saved succesfully !", Screen.ToString());

			// With the stored source deleted, a confirmed install reports the failure message.
			IsolatedStorageHelper.DeleteFile("Ringtones/r.mp3");
			Console.SetIn(new StringReader("ok"));
			Phone.Execute(page, "tap 1 2");
			Assert.Contains("message: Ringstone failed !", Screen.ToString());
		}

		[Fact]
		public void LauncherFileInstallsItsRingtoneOnceAtStart()
		{
			Push("Ringtones/r.mp3");
			Push("Ringtones/RingtoneLauncher.txt", "r.mp3");
			Phone.Start();

			Assert.True(File.Exists(Path.Combine(Device, "Ringtones", "r.mp3")));
			Assert.False(IsolatedStorageHelper.FileExists("Ringtones/RingtoneLauncher.txt"));
			int calls = 0;
			// With the launcher file already consumed, the call returns false but still invokes
			// the callback once before returning.
			Assert.False(App.MainViewModel.InstallRingtoneAutomatic(() => calls++));
			Assert.Equal(1, calls);
			Push("Ringtones/RingtoneLauncher.txt", "r.mp3");
			Assert.True(App.MainViewModel.InstallRingtoneAutomatic(() => calls++));
			// Returns true when a launcher file exists again, and the count is checked only after
			// the dispatcher has run its queued work.
			Deployment.Current.Dispatcher.Run();
			Assert.Equal(2, calls);
		}
	}
}
