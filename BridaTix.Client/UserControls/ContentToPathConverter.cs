/*
 * Turns a ContentPresenter into an open PathGeometry outline, sized from the presenter's rendered
 * size. The path runs down the left edge, rounds the bottom-left corner, runs along the bottom and
 * curves up past the right edge to the top. Only one-way binding is supported.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace BridaTix.Client.UserControls
{
    public class ContentToPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PathSegmentCollection collection = new PathSegmentCollection(4);
            // A value that is not a ContentPresenter throws InvalidCastException; null fails on
            // the next line.
            ContentPresenter present = (ContentPresenter)value;
            // Sizes scale up the rendered size with a floor of 10: ActualHeight 20 gives height
            // 28, while 8 gives 10; ActualWidth 100 gives width 125.
            double height = present.ActualHeight > 10 ? (1.4 * present.ActualHeight) : 10;
            double width = present.ActualWidth > 10 ? (1.25 * present.ActualWidth) : 10;

            // Straight segment from the start point (1, 0) down to 70% of the height.
            collection.Add(
                    new LineSegment(
                                        new Point(1, 0.7 * height),
                                        true
                                    ));
            // Rounds the bottom-left corner, ending at (0.3h, h); with h = 28 that is (8.4, 28).
            collection.Add(
                            new BezierSegment(
                                                new Point(1, 0.9 * height),
                                                new Point(0.1 * height, height),
                                                new Point(0.3 * height, height),
                                                true
                                             ));
            collection.Add(
                new LineSegment(
                                    new Point(width, height),
                                    true
                                ));

            // Rises from the bottom-right to the top, ending at x = width + 1.3h, so with width
            // 125 and h 28 the path reaches (161.4, 0), beyond the presenter's width.
            collection.Add(
                new BezierSegment(
                                    new Point(width + 0.6 * height, height),
                                    new Point(width + height, 0),
                                    new Point(width + height * 1.3, 0),
                                    true
                                 ));
            // isClosed is false, so the outline stays open with no line along the top.
            PathFigure figure = new PathFigure(
                                    new Point(1, 0d),
                                    collection,
                                    false);
            return new PathGeometry() { Figures = { figure } };
        }

        public object ConvertBack(object value, Type targetType,
                object parameter, CultureInfo culture)
        {

            // ConvertBack is not supported, so the converter works only in one-way bindings.
            throw new NotSupportedException();
        }
    }
}
