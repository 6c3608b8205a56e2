using System.Collections.Generic;
using Newtonsoft.Json;
using BridaTix.Common.Models;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Info about a directly forwarded number
    /// </summary>
    public class JSONAPINumberCf
    {
        /// <summary>
        /// Written on every serialization, even when null, because unlike the forwarding fields
        /// below it has no null or default handling.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "number")]
        public string Number { get; set; }

        /// <summary>
        /// With DefaultValueHandling.Ignore, a value of 0 (off) is never written, so a serialized
        /// "off" looks the same as a flag that was never set. On read, a missing field leaves the
        /// property at 0.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "cfUnconditional", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Unconditional { get; set; }

        /// <summary>
        /// Same rule as cfUnconditional: 0 is left out of the JSON, and only non-zero values reach
        /// the service.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "cfUnconditionalVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int UnconditionalVm { get; set; }

        /// <summary>
        /// 0 is omitted on write, so turning busy forwarding off from this object sends no cfBusy
        /// field at all.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "cfBusy", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Busy { get; set; }

        /// <summary>
        /// 0 is omitted on write, and a missing field reads back as 0.
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "cfBusyVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int BusyVm { get; set; }

        /// <summary>
        /// 0 is omitted on write, and a missing field reads back as 0.
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "cfNoAnswer", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int NoAnswer { get; set; }

        /// <summary>
        /// 0 is omitted on write, and a missing field reads back as 0.
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "cfNoAnswerVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int NoAnswerVm { get; set; }

        /// <summary>
        /// 0 is omitted on write, and a missing field reads back as 0.
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "cfBackup", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Backup { get; set; }

        /// <summary>
        /// 0 is omitted on write, and a missing field reads back as 0.
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "cfBackupVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int BackupVm { get; set; }

        /// <summary>
        /// The default for a string is null, so only null is dropped. An empty string is still
        /// written as "".
        /// </summary>
        [JsonProperty(Order = 10, PropertyName = "cfUnconditionalNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string UnconditionalNum { get; set; }

        /// <summary>
        /// Only null is dropped on write, and an empty string is still sent.
        /// </summary>
        [JsonProperty(Order = 11, PropertyName = "cfBusyNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BusyNum { get; set; }

        /// <summary>
        /// Only null is dropped on write, and an empty string is still sent.
        /// </summary>
        [JsonProperty(Order = 12, PropertyName = "cfNoAnswerNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NoAnswerNum { get; set; }

        /// <summary>
        /// Only null is dropped on write. The Order values keep the JSON keys in the sequence 1 to
        /// 13.
        /// </summary>
        [JsonProperty(Order = 13, PropertyName = "cfBackupNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BackupNum { get; set; }
    }

    /// <summary>
    /// Info about a pbx extension forward
    /// </summary>
    public class JSONAPIPbxCf
    {
        /// <summary>
        /// (string) - PBX ID che contiene il numero di interno
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idPbx", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IDPbx { get; set; }

        /// <summary>
        /// (string) - Numero interno
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "extNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ExtNum { get; set; }

        /// <summary>
        /// (int) - Attivazione CF incondizionato (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "cfUnconditional", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Unconditional { get; set; }

        /// <summary>
        /// (int) - Attivazione CF incondizionato a segreteria (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "cfUnconditionalVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int UnconditionalVm { get; set; }

        /// <summary>
        /// (int) - Attivazione CF Busy (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "cfBusy", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Busy { get; set; }

        /// <summary>
        /// (int) - Attivazione CF Busy a segreteria (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "cfBusyVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int BusyVm { get; set; }

        /// <summary>
        /// (int) - Attivazione CF Non Risponde (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "cfNoAnswer", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int NoAnswer { get; set; }

        /// <summary>
        /// (int) - Attivazione CF Non Risponde a segreteria (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "cfNoAnswerVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int NoAnswerVm { get; set; }

        /// <summary>
        /// (int) - Attivazione CF interno occupato o non raggiungibile (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "cfBackup", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Backup { get; set; }

        /// <summary>
        ///  (int) - Attivazione CF interno occupato o non raggiungibile a segreteria (0=off, 1=on)
        /// </summary>
        [JsonProperty(Order = 10, PropertyName = "cfBackupVm", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int BackupVm { get; set; }

        /// <summary>
        /// (string) - Numero impostato per il CF incondizionato
        /// </summary>
        [JsonProperty(Order = 11, PropertyName = "cfUnconditionalNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string UnconditionalNum { get; set; }
        
        /// <summary>
        /// (string) - Numero impostato per il CF Busy
        /// </summary>
        [JsonProperty(Order = 12, PropertyName = "cfBusyNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BusyNum { get; set; }

        /// <summary>
        /// (string) - Numero impostato per il CF Non Risponde
        /// </summary>
        [JsonProperty(Order = 13, PropertyName = "cfNoAnswerNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NoAnswerNum { get; set; }

        /// <summary>
        ///  (string) - Numero impostato per il CF Occupato o Irraggiungibile
        /// </summary>
        [JsonProperty(Order = 14, PropertyName = "cfBackupNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BackupNum { get; set; }

        /// <summary>
        ///  (int) - Attivazione Cf Follow Me (0=off, solo quando i singoli Cf non risultano configurati)
        /// </summary>
        [JsonProperty(Order = 15, PropertyName = "cfFollowMe", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int FollowMe { get; set; }

        /// <summary>
        ///  (string) - Numero impostato per il CF Follow Me
        /// </summary>
        [JsonProperty(Order = 16, PropertyName = "cfFollowMeNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FollowMeNum { get; set; }
    }

    /// <summary>
    /// Info about pdf fax file
    /// </summary>
    public class JSONAPIGetFaxDocRequest
    {
        /// <summary>
        /// There is no default handling here, so a FaxId of 0 is still written as "faxId": 0.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "faxId")]
        public int FaxId { get; set; }
    }

    /// <summary>
    /// (object) - Elenco delle rubriche disponibili
    /// </summary>
    public class JSONAPIAbList
    {
        /// <summary>
        /// A null list is written as "abList": null rather than left out.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "abList")]
        public List<JSONAPIAbName> AbList { get; set; }
    }

    /// <summary>
    /// (object, array) - Array di oggetti Entry
    /// </summary>
    public class JSONAPIAbEntryListResp
    {
        /// <summary>
        /// A null list is written as "entryList": null rather than left out.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "entryList")]
        public List<JSONAPIAbEntryList> EntryList { get; set; } 
    }

    /// <summary>
    /// (object) - Rappresentazione dell’oggetto entrata di rubrica
    /// </summary>
    public class JSONAPIAbEntryList
    {
        /// <summary>
        /// (string) - Identificativo univoco della rubrica nel sistema
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "abId")]
        public string abId { get; set; }
        /// <summary>
        /// (string) - Identificativo univoco dell’entrata in rubrica nel sistema
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "entryId")]
        public string EntryId { get; set; }

        /// <summary>
        /// (string) - Nome dell’entrata del contatto
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        ///(string) - Cognome dell’entrata del contatto
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "surname")]
        public string Surname { get; set; }
        
        /// <summary>
        /// (string) - Ditta della entrata del contatto
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "company")]
        public string Company { get; set; }

        /// <summary>
        /// (string) - Nome della rubrica a cui appartiene l’entrata
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "abName")]
        public string AbName { get; set; }

        /// <summary>
        /// (array of objects) - Array di oggetti EntryData   
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "entryData")]
        public List<JSONAPIAbEntryData> EntryData { get; set; }
    }

    /// <summary>
    /// Cdr call item
    /// </summary>
    public class JSONAPICdrCallList : IHistoryCall
    {
        /// <summary>
        /// (string) - CallerID field
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "callerId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallerID { get; set; }

        /// <summary>
        /// (string) - Numero composto
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "calledId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CalledID { get; set; }

        /// <summary>
        /// (string) - Data/ora della chiamata
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "callDate")]
        public string CallDateFlat { get; set; }

        /// <summary>
        /// (string) - Durata della chiamata in formato (hh:mm:ss)
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "callDuration", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Duration { get; set; }

        
        /// <summary>
        /// (int) - Indica se la chiamata è stata deviata (1) oppure no (0)
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "callForwarded", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallForwarded { get; set; }

        /// <summary>
        /// (int) - Indica se la chiamata ha trovato occupato (1) oppure no (0)
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "busy", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Busy { get; set; }

        /// <summary>
        /// (string) - Id della chiamata
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "idCdr", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CdrIDStringed { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft still serializes this read-only value under its
        /// member name.
        /// </summary>
        public bool IsForwarded
        {
            get
            {
                // Only the exact string "1" counts. Null, "0", "true" and " 1" all give false.
                if (this.CallForwarded == "1") return true;
                return false;
            }
        }

        /// <summary>
        /// Has no JsonProperty, so it is serialized as "IsBusy" next to the raw "busy" string.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                // Only the exact string "1" counts. Any other value, including null, gives false.
                if (Busy == "1") return true;
                return false;
            }
        }

        /// <summary>
        /// Every record built from this type reports itself as not internal, whatever the caller
        /// and called numbers are.
        /// </summary>
        public bool IsInternal
        {
            get
            {
                // This is a constant, not derived from CallerID or CalledID.
                return false;
            }
        }

        /// <summary>
        /// Has no JsonProperty, so it is read and written under the key "CallType", not "callType".
        /// </summary>
        public string CallType { get; set; }

        /// <summary>
        /// Left out of serialization, so a missing or bad callDate does not make it throw; the
        /// text goes out as callDate.
        /// </summary>
        [JsonIgnore]
        public System.DateTime CallDate
        {
            get
            {
                // The text must match "dd/MM/yy HH:mm:ss" exactly. For example, "05/03/24
                // 09:07:30" gives 5 March, 09:07:30. The century comes from the calendar's
                // two-digit-year rule. A null input throws ArgumentNullException, and any other
                // layout throws FormatException.
                return System.DateTime.ParseExact(this.CallDateFlat, "dd/MM/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // This writes the same format the getter parses, so a set followed by a get
                // round-trips to the second. Milliseconds are dropped.
                this.CallDateFlat = value.ToString("dd/MM/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Also serialized under its member name, which runs the conversion during serialization.
        /// </summary>
        public int CdrID
        {
            get
            {
                // Convert.ToInt32 returns 0 for a null string. An empty or non-numeric idCdr
                // throws FormatException, and a value beyond Int32 range throws OverflowException.
                return System.Convert.ToInt32(this.CdrIDStringed);
            }
            set
            {
                // The round trip holds for any int, because Convert.ToInt32 reads back what
                // ToString wrote.
                this.CdrIDStringed = value.ToString();
            }
        }
    }
}
