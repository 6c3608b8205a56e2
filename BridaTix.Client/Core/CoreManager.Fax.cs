/*
 * Lists, opens and deletes received faxes and manages mail-to-fax senders through the web API in
 * _api, and sends faxes as SMTP mail. The request methods return at once, and their replies come
 * back through OnFaxesListReceived, OnFaxDocumentReceived and OnFaxSendersReceived, which raise
 * the matching events. The current page lives in _faxes: GetFaxes stores the pagination that the
 * list reply fills in and that DeleteFax reuses. Each sender change is followed by a new sender
 * list request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Faxes received (fax-to-mail list, open, delete) and faxes sent: mail-to-fax, an e-mail from one of the
    /// user's mail-to-fax senders to the gateway address of the number, with the files attached.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>
        /// appSettings key; its value is a string.Format pattern in which {0} becomes the
        /// destination number.
        /// </summary>
        public const string FAX_GATEWAY_ADDRESS_SETTING = "FaxGatewayAddressFormat";

        /// <summary>
        /// Replaced by a new instance on every list reply, so a Faxes value read earlier does not
        /// see later pages.
        /// </summary>
        private PageListViewModel<FaxViewModel> _faxes = new PageListViewModel<FaxViewModel>();

        public PageListViewModel<FaxViewModel> Faxes { get { return _faxes; } }

        public event EventHandler<FaxesListEventArgs> FaxesListReceived;
        public event EventHandler<FaxEventArgs> FaxOpened;
        public event EventHandler<FaxSendersEventArgs> FaxSendersReceived;

        /// <summary>
        /// The page asked for, of the faxes received on the preferred fax number.
        /// </summary>
        public void GetFaxes(PagingInfoViewModel pagination)
        {
            // Kept so the reply can add the result counts, and so DeleteFax can ask for the same
            // page again.
            _faxes.Pagination = pagination;
            var fields = new FaxToMailRequestFields
            {
                Number = _preferences.Values.ContainsKey(PreferencesViewModel.PREFERRED_FAX_NUMBER_KEY) ? _preferences.PreferredFaxNumber : "",
                ResultsPerPage = pagination.ResultsPerPage.ToString(),
                StartFromPage = pagination.PageNumber.ToString()
            };
            _api.GetFaxesList(fields);
        }

        public void OpenFax(FaxViewModel fax, FileActionType actionType)
        {
            // The action's name is sent along with the ID, and OnFaxDocumentReceived reads both
            // back from options.
            _api.GetFaxDocument(Convert.ToInt32(fax.ID), actionType.ToString());
        }

        public void DeleteFax(FaxViewModel fax)
        {
            _api.DeleteFaxDocument(Convert.ToInt32(fax.ID));
            // The same page is asked for again right after the delete request.
            GetFaxes(_faxes.Pagination);
        }

        private void OnFaxesListReceived(JSONAPIFaxToMailGetFaxesListResponse response)
        {
            JSONAPIGetFaxesListResponse body = response.Body;
            var pagination = _faxes.Pagination;
            pagination.NumberOfResults = Convert.ToInt32(body.NumberOfResults);
            pagination.NumberOfPages = Convert.ToInt32(body.NumberOfPages);
            // A null fax list gives an empty page that still carries the counts.
            _faxes = new PageListViewModel<FaxViewModel>((body.FaxesList ?? new List<JSONAPIFaxFields>()).Select(f => new FaxViewModel(f)), pagination);
            FaxesListReceived?.Invoke(this, new FaxesListEventArgs { FaxesList = _faxes });
        }

        /// <summary>
        /// Saves the document in the download folder; the window shows it when asked to view it.
        /// </summary>
        private void OnFaxDocumentReceived(JSONAPIGetFaxDocumentResponse response, Dictionary<string, string> options)
        {
            // A fax that is not on the current page gets a new view model with only its ID.
            FaxViewModel fax = _faxes.List.FirstOrDefault(f => f.ID == options["FaxID"]) ?? new FaxViewModel { ID = options["FaxID"] };
            fax.FileName = response.Body.FaxFileName;
            string path = Path.Combine(FileUtility.GetDownloadFolder(), response.Body.FaxFileName);
            FileUtility.SaveBinaryFile(path, response.Body.FaxFileData);
            fax.FullPath = path;
            // ActionType is parsed back from the name OpenFax sent.
            FaxOpened?.Invoke(this, new FaxEventArgs { FaxInfo = fax, ActionType = (FileActionType)Enum.Parse(typeof(FileActionType), options["ActionType"]) });
        }

        public void LoadFaxSenders()
        {
            _api.MailToFaxGetSenders();
        }

        public void InsertFaxSender(string number, string email)
        {
            _api.MailToFaxInsertSender(number, email);
            // The sender list is reloaded after each insert, update or delete.
            LoadFaxSenders();
        }

        public void UpdateFaxSender(string mailToFaxId, string number, string email)
        {
            _api.MailToFaxSetSenderData(mailToFaxId, number, email);
            LoadFaxSenders();
        }

        public void DeleteFaxSender(string number, string email)
        {
            _api.MailToFaxDeleteSender(number, email);
            LoadFaxSenders();
        }

        private void OnFaxSendersReceived(JSONAPIMailToFaxGetSendersListResponse response)
        {
            var args = new FaxSendersEventArgs();
            // Senders is left unset when the reply has no body or no list.
            if (response.Body != null && response.Body.SendersList != null)
                args.Senders = response.Body.SendersList.Select(s => new FaxSenderViewModel { Email = s.Email, Number = s.Number, MailToFaxId = s.mailToFaxId }).ToList();
            FaxSendersReceived?.Invoke(this, args);
        }

        /// <summary>
        /// Sent with System.Net.Mail as App.config's mailSettings say; a pickup folder there is taken as
        /// relative to the program's folder.
        /// </summary>
        public void SendFax(string fromAddress, string toNumber, string message, string[] fileNames, bool isAnonymous)
        {
            string gateway = string.Format(ConfigurationManager.AppSettings[FAX_GATEWAY_ADDRESS_SETTING], toNumber);
            // The number is used as the subject, and a null message is sent as an empty body.
            using (var mail = new MailMessage(fromAddress, gateway, toNumber, message ?? ""))
            using (var smtp = new SmtpClient())
            {
                if (isAnonymous)
                    mail.Headers.Add("X-Fax-Anonymous", "1");
                foreach (string fileName in fileNames)
                    mail.Attachments.Add(new Attachment(fileName));
                var settings = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
                // A relative pickup folder is put under the program's base folder; Path.Combine
                // keeps an absolute one as it is.
                if (settings != null && settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    smtp.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.SpecifiedPickupDirectory.PickupDirectoryLocation);
                    // SmtpClient needs the pickup folder to exist, so it is created first.
                    Directory.CreateDirectory(smtp.PickupDirectoryLocation);
                }
                // Sends synchronously; disposing the message then releases the attached files.
                smtp.Send(mail);
            }
        }
    }
}
