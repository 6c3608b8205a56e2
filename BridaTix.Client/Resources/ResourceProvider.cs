/*
 * Looks up localized strings in the Strings resources and opens an embedded configuration stream
 * chosen by a language code. Missing string keys fall back to the key itself.
 */
using BridaTix.Common.Resources;
using System.IO;
using BridaTix.Client.Resources;

namespace BridaTix.Client.Resources
{
    public class ResourceProvider: IResourceProvider, IStringResourceProvider
    {
        public ResourceProvider()
        {
        }

        public string GetString(string resKey)
        {
            // ResourceManager.GetString returns null for an unknown key.
            string value = Strings.ResourceManager.GetString(resKey);
            if (value == null)
            {
                // Returning the key keeps UI text visible, so a missing entry shows as its key
                // instead of a blank.
                return resKey;
            }
            else
            {
                return value;
            }
        }

        public Stream GetConfiguration()
        {
            string siglaLingua = this.GetLanguage();
            // GetManifestResourceStream returns null when no embedded resource has this name, so
            // callers must handle a null stream.
            return this.GetType().Assembly.GetManifestResourceStream("GymTrainer.Resources.Default." + siglaLingua);
        }

        public string this[string key]
        {
            get
            {
                return GetString(key);
            }
        }

        private string GetLanguage()
        {
            string siglaLingua = "en";
            // The second assignment replaces "en", so the method returns "it" and the resource
            // name ends in ".it".
            siglaLingua = "it";

            return siglaLingua;
        }
    }
}
