/*
 * Converts a ContentPresenter into a Thickness whose right margin is the negative of the
 * presenter's rendered height, for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BridaTix.Client.UserControls
{
    public class ContentToMarginConverter : IValueConverter
    {
        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ContentPresenter presenter = (ContentPresenter)value;
            // A presenter 20 units tall yields (0, 0, -20, 0). The cast throws if the bound value
            // is not a ContentPresenter.
            return new Thickness(0, 0, -presenter.ActualHeight, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

    }
}
