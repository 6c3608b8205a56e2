using System;
using System.Collections;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Serialization helpers. Paging uses JavaScriptSerializer; the other methods use
    /// Newtonsoft.Json.
    /// </summary>
    public static class JSONHelper
    {
        #region JSON Manipulation

        /// <summary>
        /// Convert a list of items to JSON format with additional page info
        /// </summary>
        /// <param name="sourceList"></param>
        /// <param name="totalRecords"></param>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        public static string ListToJSONPaged(IList sourceList, int totalRecords, int pageNumber)
        {
            // totalPages is filled from totalRecords as passed in, so it holds whatever count the
            // caller supplies.
            var temp = new
            {
                totalPages = totalRecords,
                pageIndex = pageNumber,
                data = sourceList
            };

            var converter = new JavaScriptSerializer();

            // JavaScriptSerializer ignores Newtonsoft JsonProperty names and order, so item names
            // here are the CLR property names.
            return converter.Serialize(temp);
        }

        /// <summary>
        /// Convert an item to JSON format
        /// </summary>
        /// <param name="jsonObject"></param>
        /// <returns></returns>
        public static string ItemToJSON(object jsonObject)
        {
            // Default settings: nulls are written and the property attributes decide the names.
            var settings = new JsonSerializerSettings();
            return JsonConvert.SerializeObject(jsonObject, Formatting.None, settings);
        }

        /// <summary>
        /// Convert a JSON formatted string in object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T JSONToObject<T>(string json) where T: class
        {
            // Malformed JSON and a wrong target type both give null, so callers cannot tell a
            // parse error from a null result.
            try
            {
                // DeserializeObject (newtonsoft) is NOT case sensitive
                // The "as" cast gives null if the result is not a T.
                return JsonConvert.DeserializeObject(json, typeof (T)) as T;
            }
            catch (Exception) { }
            return null;
        }

        #endregion
    }
}
