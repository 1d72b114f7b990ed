// The start: does the phone's part for IsoStoreSpyTools and no more. It starts the app, shows its first
// page, then takes one command a line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using BelteZo.Tools;
using Coding4Fun.Phone.Controls;
using IsoStoreSpyTools;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
	public static class Phone
	{
		public static void Main()
		{
			Console.WriteLine("phone stores: " + WindowsPhone.Device.Folder);
			PhoneApplicationPage page = Start();
			Print(page);
			for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
			{
				Execute(page, line);
				Print(page);
			}
			PhoneApplicationService.Current.Close();
		}

		/// <summary>
		/// Makes the app, launches it and navigates to the manifest's first page.
		/// </summary>
		public static PhoneApplicationPage Start()
		{
			var app = new App();
			PhoneApplicationService.Current.Launch();
			XElement manifest = XElement.Load(typeof(App).Assembly.GetManifestResourceStream("WMAppManifest.xml"));
			string page = manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage").Value;
			app.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
			Deployment.Current.Dispatcher.Run();
			return (PhoneApplicationPage)app.RootFrame.Content;
		}

		/// <summary>
		/// push FILE FOLDER, swipe HEADER, bar TEXT, tap ITEM BUTTON; ok and cancel answer a message box.
		/// </summary>
		public static void Execute(PhoneApplicationPage page, string line)
		{
			string[] words = line.Trim().Split(' ');
			Pivot pivot = Descendants(page).OfType<Pivot>().First();
			switch (words[0])
			{
				case "push":
					// As the desktop tool does, into the app's isolated storage.
					IsolatedStorageHelper.EnsureDirectoryExists(words[2]);
					using (var file = File.OpenRead(words[1]))
						IsolatedStorageHelper.SaveFile(words[2] + "/" + Path.GetFileName(words[1]), file);
					break;
				case "swipe":
					pivot.SelectedItem = pivot.Items.Cast<PivotItem>().Single(item => (string)item.Header == words[1]);
					break;
				case "bar":
					page.ApplicationBar.Buttons.Single(button => button.Text == words[1]).Tap();
					break;
				case "tap":
					Descendants(ShownItems(pivot)[int.Parse(words[1]) - 1]).OfType<RoundButton>().ElementAt(int.Parse(words[2]) - 1).Tap();
					break;
			}
			Deployment.Current.Dispatcher.Run();
		}

		private static void Print(PhoneApplicationPage page)
		{
			Pivot pivot = Descendants(page).OfType<Pivot>().First();
			Console.WriteLine(string.Join(" ", pivot.Items.Cast<PivotItem>().Select(item => item == pivot.SelectedItem ? "[" + item.Header + "]" : item.Header)));
			foreach (DependencyObject item in ShownItems(pivot))
				Console.WriteLine("  " + string.Join(" ", Descendants(item).OfType<TextBlock>().Select(text => text.Text)));
			Console.WriteLine("bar: " + (page.ApplicationBar == null ? "" : string.Join(" | ", page.ApplicationBar.Buttons.Select(button => button.Text))));
			Console.WriteLine("progress: " + (SystemTray.GetProgressIndicator(page).IsIndeterminate ? "busy" : "idle"));
			Console.WriteLine("media: " + Descendants(page).OfType<MediaElement>().First().CurrentState);
		}

		/// <summary>
		/// The elements of the list that the shown pivot item holds, one an item.
		/// </summary>
		private static List<DependencyObject> ShownItems(Pivot pivot)
		{
			var list = (DependencyObject)((PivotItem)pivot.SelectedItem).Content;
			return Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(list)).Select(index => VisualTreeHelper.GetChild(list, index)).ToList();
		}

		private static IEnumerable<DependencyObject> Descendants(DependencyObject element)
		{
			for (int index = 0; index < VisualTreeHelper.GetChildrenCount(element); index++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(element, index);
				yield return child;
				foreach (DependencyObject descendant in Descendants(child))
					yield return descendant;
			}
		}
	}
}
