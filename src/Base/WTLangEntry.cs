/*
 * A language entry whose six key and text fields plus Comment are serialized to JSON by opt-in,
 * while Found and Key are not. Key joins Application, Object and Name with no separator. Found is
 * set to true after Json.NET deserializes an instance, and it otherwise stays false unless a
 * caller sets it.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalviDex.Base
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WTLangEntry: IWTLangEntry, IWTLangEntryKey, IWTLangEntryData, IWTLangEntryHandling
    {
        [JsonProperty]
        public string Application { get; set; }
        [JsonProperty]
        public string Object { get; set; }
        [JsonProperty]
        public string Name { get; set; }
        [JsonProperty]
        public string Caption { get; set; }
        [JsonProperty]
        public string ToolTip { get; set; }
        [JsonProperty]
        public int HelpContextId { get; set; }

        public bool Found { get; set; }

        public string Key => Application + Object + Name;

        /// <summary>
        /// One shared instance with public setters, so changing any property changes it for every
        /// caller that receives Empty.
        /// </summary>
        public static readonly WTLangEntry Empty = new WTLangEntry
        {
            Application = "",
            Object = "",
            Name = "",
            Caption = "",
            ToolTip = "",
            HelpContextId = 0,
            Found = false
        };

        /// <summary>
        /// Json.NET calls this after filling an instance, so every entry read from JSON reports
        /// Found.
        /// </summary>
        [OnDeserialized]
        internal void SetAsFound(StreamingContext context)
        {
            Found = true;
        }

        [JsonProperty] public string Comment { get; set; } = null;

        public override string ToString()
        {
            return IWTLangEntryExtensions.AsString(this, nameof(WTLangEntry));
        }
    }
}
