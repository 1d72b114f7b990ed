namespace IsoStoreSpyTools
{
	public partial class MainPage
	{
		internal System.Windows.Controls.Grid LayoutRoot;
		internal Microsoft.Phone.Shell.ApplicationBar MediaLibraryBar;
		internal Microsoft.Phone.Shell.ApplicationBar RingstoneBar;
		internal System.Windows.Controls.MediaElement MediaRingtone;
		internal Microsoft.Phone.Controls.Pivot Pivot;
		internal System.Windows.Controls.ListBox FirstListBox;
		internal System.Windows.Controls.ListBox SecondListBox;

		private bool _contentLoaded;

		/// <summary>
		/// Generated half of MainPage, as the phone's build writes it from MainPage.xaml.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			System.Windows.Application.LoadComponent(this, new System.Uri("/IsoStoreSpyTools;component/MainPage.xaml", System.UriKind.Relative));
			LayoutRoot = (System.Windows.Controls.Grid)FindName("LayoutRoot");
			MediaLibraryBar = (Microsoft.Phone.Shell.ApplicationBar)FindName("MediaLibraryBar");
			RingstoneBar = (Microsoft.Phone.Shell.ApplicationBar)FindName("RingstoneBar");
			MediaRingtone = (System.Windows.Controls.MediaElement)FindName("MediaRingtone");
			Pivot = (Microsoft.Phone.Controls.Pivot)FindName("Pivot");
			FirstListBox = (System.Windows.Controls.ListBox)FindName("FirstListBox");
			SecondListBox = (System.Windows.Controls.ListBox)FindName("SecondListBox");
		}
	}
}
