/*
 * A one-way WPF value converter that turns a bound relative path string into an image loaded by
 * FileUtility from the application folder; converting back always throws.
 */
using BridaTix.Common;
using System;
using System.Windows.Data;

namespace BridaTix.Client.Controls
{
    public class RelativePathImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string becomes null through the as cast, and that null is
            // passed straight to FileUtility.
            string relativePath = value as string;
            return FileUtility.ReadImageFromRelativePath(App.AppFolder, relativePath);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
