using System.Windows;
using System.Windows.Media;

namespace BelteZo.Tools
{
	/// <summary>
	/// Makes the application show the phone's light theme whatever theme the phone is set to.
	/// </summary>
	public static class ForceTheme
	{
		public static void ForceLightTheme(Application application)
		{
			SetThemeColor(application, "PhoneBackground", Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
			SetThemeColor(application, "PhoneForeground", Color.FromArgb(0xDE, 0x00, 0x00, 0x00));
			SetThemeColor(application, "PhoneChrome", Color.FromArgb(0xFF, 0xDD, 0xDD, 0xDD));
		}

		private static void SetThemeColor(Application application, string name, Color color)
		{
			// The brushes are shared by the pages, so their colour is changed in place.
			application.Resources[name + "Color"] = color;
			((SolidColorBrush)application.Resources[name + "Brush"]).Color = color;
		}
	}
}
