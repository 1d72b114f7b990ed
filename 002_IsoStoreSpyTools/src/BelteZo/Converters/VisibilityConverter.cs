/*
 * Maps a bound Boolean or Int32 to Visible or Collapsed for one-way bindings, and a converter
 * parameter of "true" inverts the result.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BelteZo.Converters
{
	/// <summary>
	/// This class turns Booleans and Integers into visibility values.
	/// </summary>
	public class VisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool negative = false;
			// A parameter that is not a string or does not parse leaves negative false, so the
			// result is not inverted.
			if (parameter != null)
				bool.TryParse(parameter as string, out negative);

			// Zero becomes false and any other integer true, e.g. 3 gives Visible.
			if (value is Int32)
				value = ((Int32)value != 0);

			if (value == null)
				value = false;

			// Any other non-null type counts as true.
			if (!(value is Boolean))
				value = true;

			if ((Boolean)value)
			{
				if (!negative)
					return Visibility.Visible;
				return Visibility.Collapsed;
			}

			if (!negative)
				return Visibility.Collapsed;

			return Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
