/*
 * Exposes the Entity Framework object context for the local store: it opens a connection, fixes
 * the entity container name, and offers one typed query set and one add method per entity type.
 * Every set property builds its ObjectSet on first read and reuses it afterwards. Every add method
 * inserts into the matching set by its string name. Entities added through these methods are
 * written to the store only by a later SaveChanges call on the context.
 */
namespace BridaTix.LocalStore.Models
{
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    
    public class BridaTixContainer : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named BridaTixContainer from the application config. The
        /// second argument is the default container name, which must match the model's entity
        /// container or the set names below will not resolve.
        /// </summary>
        public BridaTixContainer() : base("name=BridaTixContainer", "BridaTixContainer")
        {
            // Lazy loading is switched on in each constructor separately because none of them
            // chains to another. With it on, navigation properties such as AddressBook.Owner or
            // ChatUser.Contacts load their related rows on first access while the entity is
            // attached.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Accepts either a named reference like the one the parameterless constructor uses or a
        /// full EntityClient connection string. The container name stays fixed, so the model behind
        /// the string must define a container called BridaTixContainer.
        /// </summary>
        public BridaTixContainer(string connectionString) : base(connectionString, "BridaTixContainer")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Uses an already built EntityConnection instead of resolving one from configuration, and
        /// keeps the same container name and lazy loading setting.
        /// </summary>
        public BridaTixContainer(EntityConnection connection) : base(connection, "BridaTixContainer")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <summary>
        /// Backing field for the cached set; it stays null until AdminOptions is first read. Each
        /// set field below follows the same pattern.
        /// </summary>
        private ObjectSet<AdminOption> _AdminOptions;

        public ObjectSet<AdminOption> AdminOptions
        {
            get
            {
                // The set is created once and then reused, so repeated reads return the same
                // ObjectSet instance for this context. The string must equal an entity set name in
                // the container, or CreateObjectSet throws.
                if ((_AdminOptions == null))
                {
                    _AdminOptions = base.CreateObjectSet<AdminOption>("AdminOptions");
                }
                return _AdminOptions;
            }
        }
        private ObjectSet<ChatUser> _ChatUsers;

        public ObjectSet<ChatUser> ChatUsers
        {
            get
            {
                if ((_ChatUsers == null))
                {
                    // ChatUser owns the Contacts, AddressBooks and LocalPreferences associations,
                    // so queries from this set reach those rows through the user's navigation
                    // properties.
                    _ChatUsers = base.CreateObjectSet<ChatUser>("ChatUsers");
                }
                return _ChatUsers;
            }
        }
        private ObjectSet<Message> _Messages;

        public ObjectSet<Message> Messages
        {
            get
            {
                if ((_Messages == null))
                {
                    _Messages = base.CreateObjectSet<Message>("Messages");
                }
                return _Messages;
            }
        }
        private ObjectSet<ChatRoom> _ChatRooms;

        public ObjectSet<ChatRoom> ChatRooms
        {
            get
            {
                if ((_ChatRooms == null))
                {
                    _ChatRooms = base.CreateObjectSet<ChatRoom>("ChatRooms");
                }
                return _ChatRooms;
            }
        }
        private ObjectSet<Recipient> _Recipients;

        public ObjectSet<Recipient> Recipients
        {
            get
            {
                if ((_Recipients == null))
                {
                    _Recipients = base.CreateObjectSet<Recipient>("Recipients");
                }
                return _Recipients;
            }
        }
        private ObjectSet<ChatStatus> _ChatStatuses;

        public ObjectSet<ChatStatus> ChatStatuses
        {
            get
            {
                if ((_ChatStatuses == null))
                {
                    _ChatStatuses = base.CreateObjectSet<ChatStatus>("ChatStatuses");
                }
                return _ChatStatuses;
            }
        }
        private ObjectSet<Contact> _Contacts;

        public ObjectSet<Contact> Contacts
        {
            get
            {
                if ((_Contacts == null))
                {
                    _Contacts = base.CreateObjectSet<Contact>("Contacts");
                }
                return _Contacts;
            }
        }
        private ObjectSet<AddressBookEntry> _AddressBookEntries;

        public ObjectSet<AddressBookEntry> AddressBookEntries
        {
            get
            {
                if ((_AddressBookEntries == null))
                {
                    _AddressBookEntries = base.CreateObjectSet<AddressBookEntry>("AddressBookEntries");
                }
                return _AddressBookEntries;
            }
        }
        private ObjectSet<AddressBookEntryDetail> _AddressBookEntryDetails;

        public ObjectSet<AddressBookEntryDetail> AddressBookEntryDetails
        {
            get
            {
                if ((_AddressBookEntryDetails == null))
                {
                    _AddressBookEntryDetails = base.CreateObjectSet<AddressBookEntryDetail>("AddressBookEntryDetails");
                }
                return _AddressBookEntryDetails;
            }
        }
        private ObjectSet<AddressBook> _AddressBooks;

        public ObjectSet<AddressBook> AddressBooks
        {
            get
            {
                if ((_AddressBooks == null))
                {
                    // Holds the AddressBook entities; the Owner of each one points back into
                    // ChatUsers.
                    _AddressBooks = base.CreateObjectSet<AddressBook>("AddressBooks");
                }
                return _AddressBooks;
            }
        }
        private ObjectSet<LocalPreference> _LocalPreferences;

        public ObjectSet<LocalPreference> LocalPreferences
        {
            get
            {
                if ((_LocalPreferences == null))
                {
                    _LocalPreferences = base.CreateObjectSet<LocalPreference>("LocalPreferences");
                }
                return _LocalPreferences;
            }
        }
        private ObjectSet<GlobalPreference> _GlobalPreferences;

        public ObjectSet<GlobalPreference> GlobalPreferences
        {
            get
            {
                if ((_GlobalPreferences == null))
                {
                    _GlobalPreferences = base.CreateObjectSet<GlobalPreference>("GlobalPreferences");
                }
                return _GlobalPreferences;
            }
        }
        private ObjectSet<OwnedPreference> _OwnedPreferences;

        public ObjectSet<OwnedPreference> OwnedPreferences
        {
            get
            {
                if ((_OwnedPreferences == null))
                {
                    _OwnedPreferences = base.CreateObjectSet<OwnedPreference>("OwnedPreferences");
                }
                return _OwnedPreferences;
            }
        }
        private ObjectSet<MissedCall> _MissedCalls;

        public ObjectSet<MissedCall> MissedCalls
        {
            get
            {
                if ((_MissedCalls == null))
                {
                    _MissedCalls = base.CreateObjectSet<MissedCall>("MissedCalls");
                }
                return _MissedCalls;
            }
        }
        private ObjectSet<TerminatedCall> _TerminatedCalls;

        public ObjectSet<TerminatedCall> TerminatedCalls
        {
            get
            {
                if ((_TerminatedCalls == null))
                {
                    _TerminatedCalls = base.CreateObjectSet<TerminatedCall>("TerminatedCalls");
                }
                return _TerminatedCalls;
            }
        }
    
        /// <summary>
        /// Puts the entity into the Added state under the AdminOptions set, so it is inserted when
        /// the context is saved. Related entities reachable from it that the context does not yet
        /// track are added along with it.
        /// </summary>
        public void AddToAdminOptions(AdminOption adminOption)
        {
            // The string names the target entity set and must match the name used by the
            // AdminOptions property above; a name the container does not define makes AddObject
            // fail at run time.
            base.AddObject("AdminOptions", adminOption);
        }
    
        public void AddToChatUsers(ChatUser chatUser)
        {
            // Users built by ChatUser.CreateChatUser can be added here; the nullable columns that
            // the factory leaves unset are inserted as null.
            base.AddObject("ChatUsers", chatUser);
        }
    
        public void AddToMessages(Message message)
        {
            base.AddObject("Messages", message);
        }
    
        public void AddToChatRooms(ChatRoom chatRoom)
        {
            base.AddObject("ChatRooms", chatRoom);
        }
    
        public void AddToRecipients(Recipient recipient)
        {
            base.AddObject("Recipients", recipient);
        }
    
        public void AddToChatStatuses(ChatStatus chatStatus)
        {
            base.AddObject("ChatStatuses", chatStatus);
        }
    
        public void AddToContacts(Contact contact)
        {
            base.AddObject("Contacts", contact);
        }
    
        public void AddToAddressBookEntries(AddressBookEntry addressBookEntry)
        {
            base.AddObject("AddressBookEntries", addressBookEntry);
        }
    
        public void AddToAddressBookEntryDetails(AddressBookEntryDetail addressBookEntryDetail)
        {
            base.AddObject("AddressBookEntryDetails", addressBookEntryDetail);
        }
    
        /// <summary>
        /// Takes a detached address book, such as one from AddressBook.CreateAddressBook. If its
        /// Owner is a ChatUser the context does not track yet, that user is added too.
        /// </summary>
        public void AddToAddressBooks(AddressBook addressBook)
        {
            base.AddObject("AddressBooks", addressBook);
        }
    
        public void AddToLocalPreferences(LocalPreference localPreference)
        {
            base.AddObject("LocalPreferences", localPreference);
        }
    
        public void AddToGlobalPreferences(GlobalPreference globalPreference)
        {
            base.AddObject("GlobalPreferences", globalPreference);
        }
    
        public void AddToOwnedPreferences(OwnedPreference ownedPreference)
        {
            base.AddObject("OwnedPreferences", ownedPreference);
        }
    
        public void AddToMissedCalls(MissedCall missedCall)
        {
            base.AddObject("MissedCalls", missedCall);
        }
    
        public void AddToTerminatedCalls(TerminatedCall terminatedCall)
        {
            base.AddObject("TerminatedCalls", terminatedCall);
        }
    }
}
