/*
 * Holds the client's user preferences for binding: the chat background settings live in fields,
 * and server-side preferences live as IPreference objects in a dictionary keyed by string
 * constants. Each chat-related setter also raises a change notice for ChatBackground, so a bound
 * view rebuilds its brush from the current image path, fill type and opacity. The fax number,
 * managed number and window size properties go through GetServerPreference, which casts the stored
 * entry and changes it in place. Values must therefore hold entries for those keys before any of
 * these properties is touched. Preferred contacts are built from a list of strings into
 * PreferredContact objects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BridaTix.Common;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;
using BridaTix.Common.Models;
using BridaTix.LocalStore;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BridaTix.Client.ViewModels
{
    public class PreferencesViewModel : BaseModel
    {
        /// <summary>
        /// Default opacity for the image brush until a caller sets another value.
        /// </summary>
        private double _chatImageOpacity = 0.5;
        private string _chatImageFillType = "Tile";

        public string ChatBackgroundImage
        {
            get
            {
                return _chatBackgroundImage;
            }
            set
            {
                // The path is stored even when the file is missing. Only the flag records whether
                // the image can be shown, so a missing file leaves ChatBackground white.
                _chatBackgroundImage = value;
                // nur, wenn ein Bild existiert, Imagebrush für ChatView verwenden
                _chatBackgroundUsed = ! string.IsNullOrEmpty(value) && FileUtility.ExistsFile(App.AppFolder, value);
                NotifyPropertyChanged("ChatBackgroundImage");
                NotifyPropertyChanged("ChatBackground");
                NotifyPropertyChanged("ChatBackgroundUsed");
            }
        }

        public bool ChatBackgroundUsed
        {
            get { return _chatBackgroundUsed; }
            set
            {
                _chatBackgroundUsed = value;
                // Any assignment here, true or false, clears the image path, so ChatBackground
                // falls back to white until ChatBackgroundImage is set again. Setting the image
                // afterwards recomputes this flag from the file check.
                _chatBackgroundImage = String.Empty;
                NotifyPropertyChanged("ChatBackgroundUsed");
                NotifyPropertyChanged("ChatBackground");
                NotifyPropertyChanged("ChatBackgroundImage");
            }
        }

        public double ChatImageOpacity
        {
            get { return _chatImageOpacity; }
            set
            {
                _chatImageOpacity = value;
                NotifyPropertyChanged("ChatImageOpacity");
                NotifyPropertyChanged("ChatBackground");
            }
        }

        public string ChatImageFillType
        {
            get { return _chatImageFillType; }
            set
            {
                // The check is case-sensitive: "stretch", null or any other value is stored as
                // "Tile", while "Stretch" is kept.
                if (value != "Tile" && value != "Stretch")
                {
                    // default Fill is "Tile"
                    value = "Tile";
                }
                _chatImageFillType = value;
                NotifyPropertyChanged("ChatImageFillType");
                NotifyPropertyChanged("ChatBackground");
            }
        }

        /// <summary>
        /// Builds a new brush on every read and loads the image file each time. That is why each
        /// setter it depends on also raises a change notice for it.
        /// </summary>
        public Brush ChatBackground
        {
            get
            {
                // ChatBackgroundUsed can be set to true directly while its setter empties the
                // path, so the path is checked as well.
                if (ChatBackgroundUsed && ! String.IsNullOrEmpty(ChatBackgroundImage))
                {
                    // Background
                    BitmapImage bitmap = FileUtility.ReadImageFromRelativePath(App.AppFolder, ChatBackgroundImage);
                    ImageBrush brush = new ImageBrush(bitmap);
                    if (ChatImageFillType == "Tile")
                    {
                        // The viewport is fixed in absolute units to the bitmap's own width and
                        // height. A 200 by 100 image therefore repeats as 200 by 100 tiles from
                        // the top-left instead of being scaled to the target area.
                        brush.ViewportUnits = BrushMappingMode.Absolute;
                        brush.Viewport = new Rect(new Size(bitmap.Width, bitmap.Height));
                        brush.TileMode = TileMode.Tile;
                        brush.Stretch = Stretch.None;
                    }
                    else
                    {
                        brush.TileMode = TileMode.None;
                        // UniformToFill keeps the aspect ratio and covers the whole area. With the
                        // left and top alignment set below, any overflow is cut off at the right
                        // or bottom.
                        brush.Stretch = Stretch.UniformToFill;
                    }
                    brush.AlignmentX = AlignmentX.Left;
                    brush.AlignmentY = AlignmentY.Top;

                    brush.Opacity = ChatImageOpacity;
                    return brush;
                }
                else
                {
                    // Without a usable image the chat area is plain white, and the opacity and
                    // fill type have no effect.
                    return new SolidColorBrush(Colors.White);
                }
                
            }
        }

        /// <summary>
        /// Server preferences keyed by the *_KEY constants. The setter replaces the whole
        /// dictionary without a change notice, so bindings on the derived properties are not
        /// refreshed by it.
        /// </summary>
        public Dictionary<String, IPreference> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
            }
        }
        public string PreferredFaxNumber
        {
            get
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_FAX_NUMBER_KEY);
                return svp.Value;
            }
            set
            {
                // The stored preference object is changed in place; the number and its type share
                // this one entry.
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_FAX_NUMBER_KEY);
                svp.Value = value;
                NotifyPropertyChanged("PreferredFaxNumber");
            }
        }
        public string PreferredFaxNumberType
        {
           get
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_FAX_NUMBER_KEY);
                return svp.Type;
            }
            set
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_FAX_NUMBER_KEY);
                svp.Type = value;
                // Changing the type also notifies PreferredFaxNumber, because both read the same
                // entry.
                NotifyPropertyChanged("PreferredFaxNumber");
                NotifyPropertyChanged("PreferredFaxNumberType");
            }
        }
        public string PreferredManagedNumber
        {
            get
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_MANAGED_NUMBER_KEY);
                return svp.Value;
            }
            set
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_MANAGED_NUMBER_KEY);
                svp.Value = value;
                NotifyPropertyChanged("PreferredManagedNumber");
            }
        }
        public string PreferredManagedNumberType
        {
            get
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_MANAGED_NUMBER_KEY);
                return svp.Type;
            }
            set
            {
                ISingleValuePreference svp = (ISingleValuePreference)GetServerPreference(PREFERRED_MANAGED_NUMBER_KEY);
                svp.Type = value;
                // As with the fax entry, the number's binding is refreshed too because it shares
                // this entry.
                NotifyPropertyChanged("PreferredManagedNumber");
                NotifyPropertyChanged("PreferredManagedNumberType");
            }
        }
        public Size WindowSize
        {

            get
            {
                ISingleValuePreference xsv = (ISingleValuePreference)GetServerPreference(WINDOW_WIDTH_KEY);
                ISingleValuePreference ysv = (ISingleValuePreference)GetServerPreference(WINDOW_HEIGHT_KEY);
                // Both dimensions must be present. If either string is null or empty, Size.Empty
                // tells the caller that no size is stored.
                if (String.IsNullOrEmpty(xsv.Value) || String.IsNullOrEmpty(ysv.Value))
                {
                    return Size.Empty;
                }

                double x = Convert.ToDouble(xsv.Value);
                double y = Convert.ToDouble(ysv.Value);
                return new Size(x, y);
            }
            set
            {
                ISingleValuePreference xsv = (ISingleValuePreference)GetServerPreference(WINDOW_WIDTH_KEY);
                ISingleValuePreference ysv = (ISingleValuePreference)GetServerPreference(WINDOW_HEIGHT_KEY);
                xsv.Value = value.Width.ToString();
                ysv.Value = value.Height.ToString();
                NotifyPropertyChanged("WindowSize");

            }
        }

        /// <summary>
        /// Plain flag with no change notice; nothing in this class reads or sets it.
        /// </summary>
        public bool Loaded { get; set; }

        /// <summary>
        /// Keys into Values. Each property above that uses one expects the entry to exist.
        /// </summary>
        public const string PREFERRED_MANAGED_NUMBER_KEY = "managed_number";
        public const string PREFERRED_FAX_NUMBER_KEY = "managed_fax_number";
        public const string PREFERRED_CONTACTS_KEY = "preferred";
        public const string WINDOW_HEIGHT_KEY = "y_size";
        public const string WINDOW_WIDTH_KEY = "x_size";
        /// <summary>
        /// Created once and exposed through getter-only properties, so callers fill these
        /// collections in place instead of replacing them.
        /// </summary>
        MTObservableCollection<IExtension> _availableExtensions = new MTObservableCollection<IExtension>();
        MTObservableCollection<string> _availableManagedNumbers = new MTObservableCollection<string>();
        MTObservableCollection<string> _availableFaxNumbers = new MTObservableCollection<string>();
        private Dictionary<string, IPreference> _values = new Dictionary<string, IPreference>();
        private string _chatBackgroundImage;
        private bool _chatBackgroundUsed;

        public MTObservableCollection<IExtension> AvailableExtensions
        {
            get
            {
                return _availableExtensions;
            }
        }
        public MTObservableCollection<string> AvailableManagedNumbers
        {
            get
            {
                return _availableManagedNumbers;
            }
        }
        public MTObservableCollection<string> AvailableFaxNumbers
        {
            get
            {
                return _availableFaxNumbers;
            }
        }
        /// <summary>
        /// Uses the dictionary indexer, so a missing key throws KeyNotFoundException rather than
        /// returning null. Callers then cast the result to the single-value or multiple-value
        /// interface they expect.
        /// </summary>
        public IPreference GetServerPreference(string preferenceKey)
        {
            return Values[preferenceKey];
        }
        /// <summary>
        /// With a null argument, the stored PREFERRED_CONTACTS_KEY entry supplies the strings. Null
        /// or empty strings are skipped and every other string becomes one PreferredContact, so
        /// ["a", "", "b"] yields two contacts and an empty list yields an empty result.
        /// </summary>
        public List<BridaTix.Common.Models.IFavouriteContact> GetPreferredContacts(List<string> toBeParsed)
        {
            List<IFavouriteContact> ret = new List<IFavouriteContact>();
            if(toBeParsed == null)
            {
                IMultipleValuePreference mvp = (IMultipleValuePreference)GetServerPreference(PREFERRED_CONTACTS_KEY);
                toBeParsed = mvp.Values;
            }
            foreach(string oneEntry in toBeParsed)
            {
                if(String.IsNullOrEmpty(oneEntry))
                {
                    continue;
                }
                BridaTix.Common.Models.IFavouriteContact favouriteContact = new PreferredContact(oneEntry);
                    
                ret.Add(favouriteContact);
            }
            return ret;
        }
    }
}
