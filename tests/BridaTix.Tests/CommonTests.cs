/*
 * Checks the shared library's wire formats and helpers. It writes and reads back the JSON
 * envelopes of the socket and web-API protocols, encrypts and hashes a file attachment, and checks
 * several date and view-model rules. The tests build their inputs in memory or in a fresh temp
 * folder and compare exact strings, bytes or values. A change to a property name, field order, the
 * frame trailer or a date format therefore fails here first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BridaTix.Common;
using BridaTix.Common.Encryption;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using Xunit;

namespace BridaTix.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SocketMessageIsFramedWithTrailerAndReadBack()
        {
            // SessionID and ClientToken are top-level fields written as "sessionId" and "token".
            // CTI and Password sit in Body and are written as "cti" and "pwd", in the order the
            // expected frame shows.
            var request = new JSONLoginRequest { SessionID = "S1", ClientToken = "tok" };
            request.Body.CTI = "100";
            request.Body.Password = "pw";

            // ToByte gives the UTF-8 frame: the JSON text followed by a fixed trailer and a
            // newline.
            string frame = Encoding.UTF8.GetString(new JSONData(request).ToByte());

            Assert.Equal("{\"action\":\"Auth_request\",\"sessionId\":\"S1\",\"body\":{\"cti\":\"100\",\"pwd\":\"pw\"},\"token\":\"tok\"}-*-!-?-\n", frame);
            // The trailer plus its newline is eight characters, so cutting eight off the end
            // leaves the bare JSON that the string constructor parses.
            string json = frame.Substring(0, frame.Length - 8);
            Assert.Equal(RequestType.Auth_request, new JSONData(json).Action);
            // The response class reads back the body's cti and the top-level token from the
            // request's JSON, so both classes share those field names.
            var read = JSONHelper.JSONToObject<JSONLoginResponse>(json);
            Assert.Equal("100", read.Body.CTI);
            Assert.Equal("tok", read.ClientToken);
            // A request with no body and no token leaves both fields out but still writes
            // sessionId as null.
            Assert.Equal("{\"action\":\"Contacts_request\",\"sessionId\":null}", new JSONData(new JSONContactsListRequest()).ContentJSON);
        }

        [Fact]
        public void WebApiRequestIsWrittenAndReplyReadBack()
        {
            var login = new JSONAPILoginRequest { SessionType = "CTI" };
            login.Body.Username = "u";
            login.Body.Password = "p";
            // Web-API envelopes are compared through ContentJSON with no trailer. The login
            // request carries "sessionType" where other requests carry "sessionId".
            Assert.Equal("{\"action\":\"AuthRequest\",\"sessionType\":\"CTI\",\"body\":{\"username\":\"u\",\"password\":\"p\"}}", new JSONAPIData(login).ContentJSON);
            // A request class with an empty body still writes "body":{}.
            Assert.Equal("{\"action\":\"FaxToMailGetFormats\",\"sessionId\":\"S\",\"body\":{}}", new JSONAPIData(new JSONAPIFaxToMailGetFormatsRequest { SessionID = "S" }).ContentJSON);

            // A reply names itself with "reply", not "action", and the Reply property parses that
            // name into APIRequestType.
            var reply = new JSONAPIData("{\"reply\":\"PbxExtGetCf\",\"sessionId\":\"S\",\"returnCode\":200,\"body\":{\"idPbx\":\"7\",\"extNum\":\"201\",\"cfBusy\":1}}");
            Assert.Equal(APIRequestType.PbxExtGetCf, reply.Reply);
            var response = JSONHelper.JSONToObject<JSONAPIPbxExtGetCfResponse>(reply.ContentJSON);
            Assert.Equal(200, response.ReturnCode);
            Assert.Equal("201", response.Body.ExtNum);
            // The reply's "cfBusy" field lands in Body.Busy as an int.
            Assert.Equal(1, response.Body.Busy);

            // The call list reply was read as a second envelope inside the body, losing the records.
            var calls = JSONHelper.JSONToObject<JSONAPIGeCdrListResponse>("{\"reply\":\"CdrDetailsGetList\",\"returnCode\":200,\"body\":{\"numberOfResults\":\"1\",\"callsList\":[{\"callerId\":\"201\",\"calledId\":\"202\",\"callDate\":\"02/03/15 10:04:05\",\"idCdr\":\"7\"}]}}");
            // Body is cast to object so IsType checks its runtime type. The single record's
            // "idCdr" is read back through CdrIDStringed.
            Assert.Equal("7", Assert.IsType<JSONAPICdrDetailsListResponse>((object)calls.Body).CallList.Single().CdrIDStringed);

            // The API callers map an unreadable reply to Null by catching this.
            Assert.ThrowsAny<Exception>(() => new JSONAPIData("{\"reply\":\"NoSuchReply\"}"));
            // Text that is not JSON at all also throws, not only an unknown reply name.
            Assert.ThrowsAny<Exception>(() => new JSONAPIData("not json"));
        }

        [Fact]
        public void AttachmentIsEncryptedWithConfiguredKeyAndHashed()
        {
            // The folder path keeps a trailing separator because file names are appended to it by
            // plain concatenation.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            byte[] original = Encoding.UTF8.GetBytes("attachment contents");
            File.WriteAllBytes(folder + "a.txt", original);
            try
            {
                var file = new FileData { FileName = "a.txt" };
                // CalculateHashes reads folder plus FileName and fills Base64Data, both sizes and
                // HashData.
                file.CalculateHashes(folder);

                byte[] encrypted = Convert.FromBase64String(file.Base64Data);
                Assert.Equal(original.Length, file.RealFileSize);
                Assert.Equal(encrypted.Length, file.EncryptedFileSize);
                Assert.NotEqual(original, encrypted);
                // HashData is the lower-case hex MD5 of the encrypted bytes, not of the original
                // file.
                Assert.Equal(BitConverter.ToString(MD5.Create().ComputeHash(encrypted)).Replace("-", "").ToLower(), file.HashData);
                // DecryptFile takes no key, so it must use the same configured key that
                // CalculateHashes encrypted with.
                Assert.Equal(original, Encryptor.DecryptFile(encrypted));
            }
            finally
            {
                // Recursive delete in finally removes the temp folder even when an assertion
                // fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FaultyRulesAreMended()
        {
            // The non-generic list constructor kept no item.
            var page = new PageListViewModel<object>((System.Collections.IEnumerable)new List<string> { "a", "b" }, new PagingInfoViewModel());
            // The items are kept as objects in their original order.
            Assert.Equal(new object[] { "a", "b" }, page.List.ToArray());

            // DateFormatDateTime(string) could not read what DateFormatDateTime(DateTime) writes.
            var culture = CultureInfo.CurrentCulture;
            // The invariant culture makes the written format independent of the machine's
            // settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var date = new DateTime(2015, 3, 2, 10, 4, 5);
                // The string written by DateFormatDateTime(DateTime) must parse back to the same
                // instant.
                Assert.Equal(date, DateUtility.DateFormatDateTime(DateUtility.DateFormatDateTime(date)));

                // A month name written in the current culture was read back in the invariant one.
                CultureInfo.CurrentCulture = new CultureInfo("it-IT");
                date = new DateTime(2015, 1, 2, 10, 4, 5);
                // DateFormatOnlyDate keeps only the date, so the round trip is compared with
                // date.Date.
                Assert.Equal(date.Date, DateUtility.DateFormatOnlyDate(DateUtility.DateFormatOnlyDate(date)));
                Assert.Equal(date, DateUtility.DateFormatDateTime(DateUtility.DateFormatDateTime(date)));
            }
            finally
            {
                // The process-wide culture is restored so later tests are not affected.
                CultureInfo.CurrentCulture = culture;
            }

            // A multiple-value preference called itself single-valued.
            Assert.False(new MultipleValuePreferenceViewModel("k").IsSingleValue);

            // An external Ringing took the place of an internal Busy.
            var user = new UserViewModel();
            // Busy under key "0" followed by Ringing under key "1" must still give a final status
            // of Busy.
            user.UpdatePhoneStatus("0", UserPhoneStatus.Busy);
            user.UpdatePhoneStatus("1", UserPhoneStatus.Ringing);
            Assert.Equal(UserPhoneStatusFinal.Busy, user.GetFinalStatus());
        }
    }
}
