/*
 * Static wrappers over the application's isolated storage and its settings dictionary, plus
 * copying a stored picture to the phone's media library. Most methods open their own user store
 * per call and release it before returning, so no store is held between calls. OpenFile and
 * SetMediaElementSource hand out streams that outlive that store; OpenFile's stream is meant to be
 * released through CloseFile, as CopyToMediaLibrary does. Settings changes made with SetSetting
 * are only written once SaveSettings is called.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Microsoft.Xna.Framework.Media;

namespace BelteZo.Tools
{
	/// <summary>
	/// This Helper class encapsulates some IsolatedStorage operations in easy to call static methods.
	/// </summary>
	public static class IsolatedStorageHelper
	{
		public static string[] GetFiles(string pattern = null)
		{
			// A null pattern becomes "*", listing every file name in the store's root.
			using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
				return store.GetFileNames(pattern ?? "*");
		}

		/// <summary>
		/// Copy a file from isolated storage to MediaLibrary
		/// </summary>
		public static void CopyToMediaLibrary(string filenameIsolatedStorage, string filenameMediaLibrary)
		{
			// OpenFile uses OpenOrCreate, so a name not in storage yields a new empty file rather
			// than an exception.
			using (var stream = OpenFile(filenameIsolatedStorage))
				try
				{
					var mediaLibrary = new MediaLibrary();
					// An existing saved picture with exactly the same name means nothing is saved;
					// the finally block still closes the stream on that early return.
					foreach (var pic in mediaLibrary.SavedPictures)
						if (pic.Name == filenameMediaLibrary)
							return;

					mediaLibrary.SavePicture(filenameMediaLibrary, stream);
				}
				finally
				{
					IsolatedStorageHelper.CloseFile(stream);
				}
		}

		public static string[] GetDirectories(string pattern = null)
		{
			using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
				return store.GetDirectoryNames(pattern ?? "*");
		}

		/// <summary>
		/// Returns true only when a file was found and deleted, and false when none existed.
		/// </summary>
		public static bool DeleteFile(string filename)
		{
			using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
				if (store.FileExists(filename))
				{
					store.DeleteFile(filename);
					return true;
				}

			return false;
		}

		public static void SetMediaElementSource(MediaElement mediaElement, string filename)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// The stream is passed to the MediaElement and is not closed in this method.
				var fileStream = new IsolatedStorageFileStream(filename, FileMode.Open, store);
				mediaElement.SetSource(fileStream);
			}
		}

		public static void SaveFile(string filename, Stream fileStream)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// FileMode.Create replaces any existing file of that name.
				var stream = new IsolatedStorageFileStream(filename, FileMode.Create, store);
				try
				{
					var bytes = new byte[fileStream.Length];
					// Rewinding first copies the whole source, whatever its current position; the
					// source must support Length and seeking.
					fileStream.Position = 0;
					fileStream.Read(bytes, 0, bytes.Length);
					stream.Write(bytes, 0, bytes.Length);
				}
				finally
				{
					stream.Close();
					stream.Dispose();
				}
			}
		}

		public static void SaveFile(string filename, string file)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				var stream = new IsolatedStorageFileStream(filename, FileMode.Create, store);
				try
				{
					using (var writer = new StreamWriter(stream))
						writer.Write(file);
				}
				finally
				{
					stream.Close();
					stream.Dispose();
				}
			}
		}

		public static bool FileExists(string filename)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
				return store.FileExists(filename);
		}

		public static string LoadFile(string filename)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// FileMode.Open throws when the file is missing; FileExists can be checked first.
				var stream = new IsolatedStorageFileStream(filename, FileMode.Open, store);
				try
				{
					using (var sr = new StreamReader(stream))
						return sr.ReadToEnd();
				}
				finally
				{
					stream.Close();
					stream.Dispose();
				}
			}
		}

		public static IsolatedStorageFileStream OpenFile(string filename)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// The returned stream remains the caller's to release, normally through CloseFile.
				return new IsolatedStorageFileStream(filename, FileMode.OpenOrCreate, store);
			}
		}

		public static void CloseFile(Stream stream)
		{
			// A null stream is ignored.
			if (stream != null)
			{
				stream.Close();
				stream.Dispose();
			}
		}

		public static void EnsureDirectoryExists(string directoryname)
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				if (!store.DirectoryExists(directoryname))
					store.CreateDirectory(directoryname);
			}
		}

		public static void SetSetting(string key, object value)
		{
			// Adds a new key or overwrites an existing value; nothing persists until SaveSettings
			// runs.
			if (!IsolatedStorageSettings.ApplicationSettings.Contains(key))
				IsolatedStorageSettings.ApplicationSettings.Add(key, value);
			else
				IsolatedStorageSettings.ApplicationSettings[key] = value;
		}

		public static object GetSetting(string key)
		{
			// A missing key returns null, which cannot be told apart from a stored null.
			if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
				return IsolatedStorageSettings.ApplicationSettings[key];
			else
				return null;
		}

		public static void SaveSettings()
		{
			IsolatedStorageSettings.ApplicationSettings.Save();
		}
	}
}
