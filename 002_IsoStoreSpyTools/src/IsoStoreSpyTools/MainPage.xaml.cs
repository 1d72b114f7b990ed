/*
 * Code-behind for a pivot page listing media-library and ringtone files, with a progress spinner
 * while loading. The files load off the UI thread when the page loads, then bind to
 * App.MainViewModel. Each pivot item gets its own application bar, chosen from the header text.
 * Saving, refreshing, playing and installing all go through the shared view model.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using System.Threading;
using Coding4Fun.Phone.Controls;
using Microsoft.Xna.Framework.Media;

namespace IsoStoreSpyTools
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructeur
        public MainPage()
        {
            InitializeComponent();
            BelteZo.Tools.ForceTheme.ForceLightTheme(Application.Current);
            // Resource lookup and file loading wait for Loaded, once the page is in the visual
            // tree.
            Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        #region Events

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The 'as' casts give null if a key is missing or holds another type, and
            // SetApplicationBar would then assign that null bar.
            MediaLibraryBar = LayoutRoot.Resources["MediaLibraryBar"] as ApplicationBar;
            RingstoneBar = LayoutRoot.Resources["RingstoneBar"] as ApplicationBar;
            // The bar is chosen here only when InstallRingtoneAutomatic returns false.
            if (!App.MainViewModel.InstallRingtoneAutomatic())
                SetApplicationBar();

            // SetIndeterminateProgression expects this indicator, because GetProgressIndicator
            // returns null before it is set.
            ProgressIndicator indicator = new ProgressIndicator();
            indicator.IsVisible = true;
            indicator.IsIndeterminate = true;
            SystemTray.SetProgressIndicator(this, indicator);

            // Both lists load on a pool thread. Only the dispatcher callback touches page
            // properties, and DataContext is set after both loads have finished.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                App.MainViewModel.LoadMediaLibraryFiles();
                App.MainViewModel.LoadSoundFiles();
                Dispatcher.BeginInvoke(() =>
                {
                    DataContext = App.MainViewModel;
                    SetIndeterminateProgression(false);
                });
            });

        }

        /// <summary>
        /// Passing true starts the spinner and disables the page so no input arrives while work
        /// runs. Passing false reverses both.
        /// </summary>
        private void SetIndeterminateProgression(bool isIndeterminate)
        {
            ProgressIndicator indicator = SystemTray.GetProgressIndicator(this);
            indicator.IsIndeterminate = isIndeterminate;
            IsEnabled = !isIndeterminate;
        }



        #endregion

        #region Application Bar

        private void Pivot_LoadedPivotItem(object sender, PivotItemEventArgs e)
        {
            SetApplicationBar();
        }

        private void SetApplicationBar()
        {
            PivotItem selectedPivotItem = Pivot.SelectedItem as PivotItem;
            if (selectedPivotItem == null)
                return;

            // The lowercased header is matched, so "MediaLibrary" becomes "medialibrary". Any
            // other header, such as a third pivot, clears the bar.
            switch (selectedPivotItem.Header.ToString().ToLower())
            {
                case "medialibrary":
                    ApplicationBar = MediaLibraryBar;
                    break;
                case "ringtone":
                    ApplicationBar = RingstoneBar;
                    break;
                default:
                    ApplicationBar = null;
                    break;
            }
        }
        #endregion
        #region Media Library
        private void SaveMediaLibraryButton_Click(object sender, EventArgs e)
        {
            SetIndeterminateProgression(true);
            // The finally block re-enables the page even when the save throws. A false result ends
            // without any message.
            try
            {
                var result = App.MainViewModel.SaveMediaLibraryFiles();
                if (result)
                {
                    MessageBox.Show("Images saved in MediaLibrary !");
                }
            }
            finally
            {
                SetIndeterminateProgression(false);
            }
        }
        #endregion
        #region Ringstone

        private void ringstone_Completed(object sender, TaskEventArgs e)
        {
            // A cancelled chooser or an error both lead to the failure message.
            if (e.Error == null && e.TaskResult == TaskResult.OK)
            {
                MessageBox.Show("Ringstone saved succesfully !");
                return;
            }

            MessageBox.Show("Ringstone failed !");
        }
        #endregion
        #region Buttons

        private void RefreshMediaLibraryButton_Click(object sender, EventArgs e)
        {
            SetIndeterminateProgression(true);
            App.MainViewModel.LoadMediaLibraryFiles();
            SetIndeterminateProgression(false);
        }

        private void RefreshRingtoneButton_Click(object sender, EventArgs e)
        {
            SetIndeterminateProgression(true);
            App.MainViewModel.LoadSoundFiles();
            SetIndeterminateProgression(false);
        }
        #endregion
        #region Sound

        private void PlayRoundButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure in this block is reported in a message box, including a null sender,
                // a null DataContext or an unreadable file.
                RoundButton btn = sender as RoundButton;
                FileViewModel selectedItem = btn.DataContext as FileViewModel;
                // This is a reference comparison, so pressing the button of the item now playing
                // acts as a stop toggle.
                if (App.MainViewModel.SelectedSoundFile == selectedItem)
                {
                    MediaRingtone.Stop();
                    App.MainViewModel.SelectedSoundFile = null;
                }
                else
                {
                    // The current sound is stopped and its source cleared before the new bytes are
                    // set.
                    MediaRingtone.Volume = 1;
                    MediaRingtone.Stop();
                    MediaRingtone.Source = null;
                    // Sounds are read from the Ringtones folder in isolated storage, by file name.
                    // The element reads its source while it plays, so it gets a copy in memory
                    // that stays open when the file is closed.
                    using (var stream = BelteZo.Tools.IsolatedStorageHelper.OpenFile("Ringtones/" + selectedItem.Filename))
                    {
                        var sound = new byte[stream.Length];
                        stream.Read(sound, 0, sound.Length);
                        MediaRingtone.SetSource(new System.IO.MemoryStream(sound));
                        BelteZo.Tools.IsolatedStorageHelper.CloseFile(stream);
                    }
                    MediaRingtone.Play();
                    // The item is recorded after Play starts, so pressing the same button again
                    // stops it.
                    App.MainViewModel.SelectedSoundFile = selectedItem;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossible to play this file !\n" + ex.Message);
            }
        }

        private void InstallRoundButton_Click(object sender, RoutedEventArgs e)
        {
            var msgBoxResult = MessageBox.Show("Do you want to install this ringtone ?", "IsoStoreSpyTools", MessageBoxButton.OKCancel);
            // Nothing happens unless the user confirms with OK.
            if (msgBoxResult == MessageBoxResult.OK)
            {
                var btn = sender as Button;
                var selectedFile = btn.DataContext as FileViewModel;
                try
                {
                    // The result arrives later through ringstone_Completed. Only exceptions raised
                    // by the call itself reach this catch.
                    App.MainViewModel.InstallRingtoneManual(selectedFile.Filename, ringstone_Completed);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        } 
        #endregion

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The bar is chosen again from the current pivot item on each navigation to the page.
            SetApplicationBar();
        }

    }
}
