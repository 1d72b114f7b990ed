/*
 * Lists the JPEG and PNG files under the MediaLibrary folder and the MP3 files under the Ringtones
 * folder in isolated storage as FileViewModel collections, copies the listed images to the phone's
 * media library, and hands ringtones to the system save-ringtone task. Each load method builds a
 * new collection and assigns it through the property setter, which raises change notifications for
 * the list and for its matching Has flag. SaveMediaLibraryFiles copies, then deletes, then
 * reloads. InstallRingtoneAutomatic reads a filename from a marker file and passes it to
 * InstallRingtoneManual.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelteZo.ViewModels;
using System.Collections.ObjectModel;
using BelteZo.Tools;
using Microsoft.Phone.Tasks;
using System.IO;
using System.IO.IsolatedStorage;

namespace IsoStoreSpyTools.ViewModels
{
    public class MainViewModel : ViewModel
    {

        public const string HasSoundFilePropertyName = "HasSoundFile";
        public const string HasMediaLibraryFilePropertyName = "HasMediaLibraryFile";

        /// <summary>
        /// Computed from the current count, but change notification for it is raised only when the
        /// SoundFiles setter replaces the whole collection, not when items are added to or removed
        /// from it.
        /// </summary>
        public bool HasSoundFile
        {
            get
            {
                return   SoundFiles.Count > 0;
            }
        }

        public bool HasMediaLibraryFile
        {
            get
            {
                return MediaLibraryFiles.Count > 0;
            }
        }


        public const string SoundFilesPropertyName = "SoundFiles";
        ObservableCollection<FileViewModel> _SoundFiles = new ObservableCollection<FileViewModel>();

        /// <summary>
        /// Sets and gets the SoundFiles property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<FileViewModel> SoundFiles
        {
            get
            {
                return _SoundFiles;
            }

            set
            {
                // This is a reference comparison, so assigning the same collection instance again
                // raises no notifications.
                if (_SoundFiles != value)
                {
                    _SoundFiles = value;
                    RaisePropertyChanged(SoundFilesPropertyName);
                    RaisePropertyChanged(HasSoundFilePropertyName);
                  
                }
            }
        }


        public const string MediaLibraryFilesPropertyName = "MediaLibraryFiles";
        ObservableCollection<FileViewModel> _MediaLibraryFiles = new ObservableCollection<FileViewModel>();
        /// <summary>
        /// Sets and gets the MediaLibraryFiles property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<FileViewModel> MediaLibraryFiles
        {
            get
            {
                return _MediaLibraryFiles;
            }

            set
            {
                if (_MediaLibraryFiles != value)
                {
                    _MediaLibraryFiles = value;
                    RaisePropertyChanged(MediaLibraryFilesPropertyName);
                    RaisePropertyChanged(HasMediaLibraryFilePropertyName);
                }
            }
        }

        /// <summary>
        /// The folder is created first so that the GetFiles patterns below run against a directory
        /// that exists. All JPEG entries come before all PNG entries, and Extension holds a display
        /// label rather than a real extension.
        /// </summary>
        public void LoadMediaLibraryFiles()
        {
            IsolatedStorageHelper.EnsureDirectoryExists("MediaLibrary");
            ObservableCollection<FileViewModel> files = new ObservableCollection<FileViewModel>();

            foreach (string filename in IsolatedStorageHelper.GetFiles("MediaLibrary/*.jpg"))
            {
                files.Add(new FileViewModel() { Filename = filename, Extension = "Jpeg file", IconSource = "Images/Image.png" });
            }

            foreach (string filename in IsolatedStorageHelper.GetFiles("MediaLibrary/*.png"))
            {
                files.Add(new FileViewModel() { Filename = filename, Extension = "Png file", IconSource = "Images/Image.png" });
            }


            // Replacing the collection, rather than filling the old one, is what makes the setter
            // raise both MediaLibraryFiles and HasMediaLibraryFile.
            MediaLibraryFiles = files;

        }

        public void LoadSoundFiles()
        {

            // Same pattern as LoadMediaLibraryFiles: create the folder, collect the matches, then
            // assign so that SoundFiles and HasSoundFile are both raised.
            IsolatedStorageHelper.EnsureDirectoryExists("Ringtones");

             ObservableCollection<FileViewModel> files = new ObservableCollection<FileViewModel>();

             foreach (string filename in IsolatedStorageHelper.GetFiles("Ringtones/*.mp3"))
             {
                 files.Add(new FileViewModel() { Filename = filename, Extension = "Mp3 file", IconSource = "Images/Sound.png" });
             }

             SoundFiles = files;


          
        }

        /// <summary>
        /// Returns false and touches nothing when the list is empty. Otherwise each listed file is
        /// copied by its bare name, and entries whose file is gone from storage are skipped.
        /// </summary>
        public bool SaveMediaLibraryFiles()
        {
            if (this.MediaLibraryFiles.Count > 0 )
            {
                string localPath;

                foreach (FileViewModel file in this.MediaLibraryFiles)
                {
                    localPath = "MediaLibrary/" + file.Filename;
                    if (IsolatedStorageHelper.FileExists(localPath))
                    {
                        IsolatedStorageHelper.CopyToMediaLibrary(localPath, file.Filename);
                    }
                }
                // These calls go through App.MainViewModel rather than this instance. The delete
                // covers every listed entry, including any that were skipped during the copy, and
                // the reload then rebuilds the list from what remains on disk.
                App.MainViewModel.DeleteMediaLibraryFiles();
                App.MainViewModel.LoadMediaLibraryFiles();
                return true;
            }

            return false;

        }

        /// <summary>
        /// Only removes files from storage and leaves MediaLibraryFiles unchanged, so callers
        /// reload afterwards to refresh the list.
        /// </summary>
        public void DeleteMediaLibraryFiles()
        {
            foreach (FileViewModel file in this.MediaLibraryFiles)
            {
                IsolatedStorageHelper.DeleteFile("MediaLibrary/" + file.Filename);
            }


        }

        /// <summary>
        /// The <see cref="SelectedSoundFile" /> property's name.
        /// </summary>
        public const string SelectedSoundFilePropertyName = "SelectedSoundFile";

        private FileViewModel _SelectedSoundFile = null;

        /// <summary>
        /// Gets the SelectedSoundFile property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public FileViewModel SelectedSoundFile
        {
            get
            {
                return _SelectedSoundFile;
            }

            set
            {
                if (_SelectedSoundFile != value)
                {
                    _SelectedSoundFile = value;
                    RaisePropertyChanged(SelectedSoundFilePropertyName);
                }
            }
        }

        /// <summary>
        /// The marker file is deleted before the task is shown, so a later call will not launch the
        /// same install again. Returns true only when the marker existed. In that case completed
        /// runs after the task finishes; otherwise it runs at once.
        /// </summary>
        public bool InstallRingtoneAutomatic(Action completed = null)
        {
            IsolatedStorageHelper.EnsureDirectoryExists("Ringtones");

            if(IsolatedStorageHelper.FileExists("Ringtones/RingtoneLauncher.txt"))
            {
                string filename = IsolatedStorageHelper.LoadFile("Ringtones/RingtoneLauncher.txt");
                IsolatedStorageHelper.DeleteFile("Ringtones/RingtoneLauncher.txt");

                // Adapts the parameterless Action to the EventHandler<TaskEventArgs> signature
                // that InstallRingtoneManual expects.
                InstallRingtoneManual(filename, (s, t) => { if (completed != null) completed(); });
                return  true;
            }

            if(completed != null)
                completed();

            return false;

        }
        /// <summary>
        /// Manual install RingTone via File
        /// </summary>
        public void InstallRingtoneManual(string filename, EventHandler<TaskEventArgs> completed = null)
        {
            // A null filename shows no task and never invokes completed.
            if (filename != null)
            {
                    SaveRingtoneTask task = new SaveRingtoneTask();

                    task.DisplayName = "IsoStoreSpyRingtone";
                    task.IsShareable = true;
                    // Maps a file in the Ringtones folder to an isolated-storage URI, for example
                    // "song.mp3" becomes isostore:/Ringtones/song.mp3.
                    task.Source = new Uri("isostore:/Ringtones/" + filename, UriKind.Absolute);

                    // The callback is queued on the UI dispatcher so that it can safely update
                    // bound properties.
                    task.Completed += (s, t) => { Deployment.Current.Dispatcher.BeginInvoke(() => { if (completed != null) completed(s, t); }); };
            
                    task.Show();


            }
        }
    }
}
