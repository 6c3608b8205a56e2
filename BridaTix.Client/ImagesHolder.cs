using System.Collections.Generic;
using System.Linq;

namespace BridaTix.Client
{
    using BridaTix.Common.JSON;
    using BridaTix.Common.ViewModels;

    public static class ImagesHolder
    {
        #region members

        private static Dictionary<string, List<EmoticonItem>>   _families = new Dictionary<string, List<EmoticonItem>>();
        private static Dictionary<string, EmoticonItem>         _dictionary = new Dictionary<string, EmoticonItem>();
        private static List<ImageData>                          _backgrounds = new List<ImageData>();
        private static List<ImageData>                          _contactImages = new List<ImageData>();
        #endregion

        #region constructors

        static ImagesHolder()
        {
           
        }
        #endregion

        #region public members

        public static Dictionary<string, EmoticonItem> EmoticonsShortcuts { get; set; }

        /// <summary>
        /// Tutti gli emoticonItem riconosciuti dal client
        /// Ogni emoticon è composto da una collezione di
        /// shortcuts che attivano un medesimo emoticon.
        /// </summary>
        public static Dictionary<string, EmoticonItem> EmoticonsDictionary
        {
            get
            {
                return _dictionary;
            }
            set
            {
                _dictionary = value;

                // visto che la preferenza riguarda quasi sempre il dizionario, e su questa classe vengono 
                // fatte un sacco di ricerche, è il caso di avere sotto mano un dizionario con chiave Family
                // che contenga le collezioni di emoticon per famiglia.

                _families = new Dictionary<string, List<EmoticonItem>>();
                string family = ""; 
                foreach (string code in value.Keys)
                {
                    family = value[code].Family;
                    if (!_families.ContainsKey(family))
                        _families.Add(family, new List<EmoticonItem>());

                    _families[family].Add(value[code]);
                }

                _families = _families.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.OrderBy(o => o.Order).ToList());               
            }
            
        }
        public static Dictionary<string, List<EmoticonItem>> Families { get { return _families; } }
        public static List<ImageData> Backgrounds { get { return _backgrounds; } set { _backgrounds = value; } }
        public static List<ImageData> ContactImages { get { return _contactImages; } set { _contactImages = value; } }

        private static bool         _loaded = false;
        public static bool          Loaded { get { return _loaded; } set { _loaded = value; } }
        #endregion

    }
}
