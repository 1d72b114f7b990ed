using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using BelteZo.Tools;
using Xunit;

// The tests share the app's isolated storage, App.MainViewModel and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IsoStoreSpyTools.Tests
{
	/// <summary>
	/// Gives each test its own phone stores and console, and removes what it put into the app's storage.
	/// </summary>
	public abstract class PhoneTest : IDisposable
	{
		protected readonly List<string> Pushed = new List<string>();
		private readonly TextWriter _console = Console.Out;
		protected readonly StringWriter Screen = new StringWriter();
		protected readonly string Device = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid());

		protected PhoneTest()
		{
			Environment.SetEnvironmentVariable("PHONE_DEVICE_DIR", Device);
			Console.SetOut(Screen);
		}

		protected void Push(string path, string content = "data")
		{
			IsolatedStorageHelper.EnsureDirectoryExists(Path.GetDirectoryName(path));
			IsolatedStorageHelper.SaveFile(path, content);
			Pushed.Add(path);
		}

		protected static string[] Listed(object listBox)
		{
			return ((ListBox)listBox).ItemsSource.Cast<FileViewModel>().Select(file => file.Filename).ToArray();
		}

		public void Dispose()
		{
			foreach (string path in Pushed)
				IsolatedStorageHelper.DeleteFile(path);
			Console.SetOut(_console);
			Console.SetIn(new StringReader(""));
			if (Directory.Exists(Device))
				Directory.Delete(Device, true);
		}
	}
}
