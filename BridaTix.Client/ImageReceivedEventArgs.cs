/*
 * Routed-event arguments for a received image, giving its file name, target folder and image
 * content as a string.
 */
using BridaTix.Common.ViewModels;
using System.Windows;

namespace BridaTix.Client
{
    public class ImageReceivedEventArgs : RoutedEventArgs
    {
        #region Constructor
        public ImageReceivedEventArgs() : base() { }
        public ImageReceivedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public ImageReceivedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        #endregion

        public string FileName { get; set; }
        public string Folder { get; set; }
        /// <summary>
        /// Stored as a string; no decoding happens here.
        /// </summary>
        public string ImageData { get; set; }
    }
}
