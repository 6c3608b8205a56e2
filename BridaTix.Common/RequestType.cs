using System.Linq;

namespace BridaTix.Common
{
    /// <summary>
    /// Only AuthRequest has an explicit value (0); every other number comes from position. Removing
    /// or reordering a member, including an OBSOLETE one, shifts every later number, so new types
    /// go just before Null. Most requests are paired with a reply declared right after them.
    /// </summary>
    public enum RequestType
    {
        AuthRequest = 0,    // OBSOLETE

        Auth_session,       // Received by client at the beginning of any connection
        Auth_request,       // Request authentication to server
        Auth_reply,         // Response from server after an authentication request
        Auth_logout,        // Client request to log out from server
        Logout_reply,       // Server response to client after a logout request

        /// <summary>
        /// Contacts_request is answered by Contacts_list.
        /// </summary>
        Contacts_request,   // Client request server to sent the contact list of selected user
        Contacts_list,      // Container obj list of type IBridaTixUser (Servcer->client)

        /// <summary>
        /// Each Contact pair below follows the same shape: client request first, server update or
        /// confirmation second.
        /// </summary>
        Contact_online_status,          // Client request online status of a contact
        Contact_online_status_update,   // Server respond to online status contact of client

        Contact_delete,                 // Client request to delete a contact
        Contact_deleted,                // Client confirmation of contact deleted

        Contact_blacklist,              // Client request to blacklist a contact
        Contact_blacklisted,            // Confirmation of contact blacklisted

        Contact_unblacklist,            // Client request to unblacklist a contact
        Contact_unblacklisted,          // Confirmation of contact unblacklisted

        Contact_get_status,             // client request to get contact phone status
        Contact_status,                 // Server response to client with contact phone status

        Contact_get_image,              // client request to get contact image
        Contact_image_update,           // Server send contact image to client

        /// <summary>
        /// Invite_request and Invite_reply cover sending an invitation. Invite_submit,
        /// Invite_status and Invite_agree cover receiving one.
        /// </summary>
        Invite_request,     // Client request to send a new contact invitation
        Invite_reply,       // Server confirm or negate if server accepted client requests of inviting a new contact
        Invite_submit,      // Server require to client the acceptance of a new user
        Invite_status,      // Client reply to server accept or reject a user requested
        Invite_agree,       // Server send a mesage dor status of agreement

        /// <summary>
        /// The OBSOLETE Voip and Vpbx_call entries still hold their positions, keeping the numbers
        /// of the call-control types below.
        /// </summary>
        Voip, // OBSOLETE

        Vpbx_call_ringing, // OBSOLETE
        Vpbx_call_answered, // OBSOLETE
        Vpbx_call_hangedup, // OBSOLETE
        Vpbx_call_holded, // OBSOLETE
        Vpbx_call_unholded, // OBSOLETE

        Vpbx_call_new_call, // SEND CALL REQUEST
        Vpbx_call_hangup, // SEND REQUEST TO RECEIVER
        Vpbx_call_transfered,
        Vpbx_call_parked,
        Vpbx_call_unparked,
        /// <summary>
        /// Park, unpark and transfer are listed after their past-tense forms, so here a request
        /// does not immediately precede its counterpart.
        /// </summary>
        Vpbx_call_park,
        Vpbx_call_unpark,
        Vpbx_call_transfer,

        Vpbx_call_reminder,

        /// <summary>
        /// Status request is answered by the status list that follows.
        /// </summary>
        Vpbx_call_calls_status_request,
        Vpbx_call_calls_status_list,

        /// <summary>
        /// Vpbx_ext_request is answered by Vpbx_ext_list.
        /// </summary>
        Vpbx_ext_request,

        Vpbx_ext_list,

        Vpbx_ext_select,
        Vpbx_ext_selected,          //  asynchronous message pbx->clients

        /// <summary>
        /// Monitor start and stop each pair with a past-tense confirmation.
        /// </summary>
        Vpbx_monitor_start,
        Vpbx_monitor_started,

        Vpbx_monitor_stop,
        Vpbx_monitor_stopped,

        Vpbx_monitor_update,            // asynchronous message pbx->server->client
        
        Msg_room_add,                   // Client notify he wants to add a new chat room with a contact
        Msg_room_added,                 // Server response of chat room creation
        Msg_conference_add,             // Client notify he wants to add a new chat conference with one or more contacts
        Msg_conference_added,           // Server response of chat conference creation
        Msg_send,                       // Client or server request to send a message between user
        Msg_error,                      // Server response to client when request fail
        Msg_forward,                    // Server forward message from client to destination client
        Msg_ack,                        // Client ack of message received 
        Msg_room_set_topic,             // Client request to change topic of a conference
        Msg_room_topic_changed,         // Server notify client of topic changed
        Msg_add_partecipants,           // Client notify he wants to add or more contacts to a conference
        Msg_partecipants_changed,       // Server notify client of added contact to conference
        /// <summary>
        /// Async_msg_binary_send is acknowledged by Msg_binary_ack.
        /// </summary>
        Async_msg_binary_send,          // Asynchronous message of files send
        Msg_binary_ack,                 // Asynchronous message of files send ack
        /// <summary>
        /// Each get request in this block is followed by its list reply.
        /// </summary>
        Msg_conference_get_latest,      // Client request the chat conference list
        Msg_conference_latest_list,     // Server reply the chat conference list to client
        Msg_conference_get_details,     // Client request a single conference details
        Msg_conference_details_list,    // Server reply of single conference details to client
        Msg_chat_get_history,           // Client request the history of messages between two user
        Msg_chat_history_list,          // Server response to client history messages request
        Msg_conference_get_history,     // Client request the history of messages in a conference
        Msg_conference_history_list,    // Server response to client conference history messages request
        Msg_rooms_get_pending,          // Client request all chat rooms with unseen messages
        Msg_rooms_pending_list,         // Server response to client rooms with unseen messages requeste

        Preferences_get_image,          // Client request preferences image
        Preferences_set_image,          // Client set and send preferences image
        Preferences_image_update,       // Server broadcast mesage to clients of preference image update
        Preferences_request,            // OBSOLETE
        Preferences_list,               // OBSOLETE
        Preferences_get_type,           // Client request type of preferences
        Preferences_type,               // Server reply type of preferences
        Preferences_get_values,         // Client request values of preferences
        Preferences_values,             // Server reply values of preferences
        /// <summary>
        /// Client and CTI families mirror each other, and each request is followed directly by its
        /// past-tense confirmation.
        /// </summary>
        Preferences_client_save,        // Client request to save value of client preference
        Preferences_client_saved,       // Server confirm the client save of a value preference
        Preferences_client_add_values,  // Client request to add one or more values to client preference
        Preferences_client_added_values,// Server confirm the client add values preference
        Preferences_client_delete,      // Client request to delete client preference
        Preferences_client_deleted,     // Server confirm the client delete preference
        Preferences_client_remove_values,   // Client request to remove values of a client single_multiple preference
        Preferences_client_removed_values,  // Server confirm the client remove values of a client single_multiple preference
        Preferences_cti_save,               // Client request to save value of cti preference
        Preferences_cti_saved,              // Server confirm the cti save of a value preference
        Preferences_cti_add_values,         // Client request to add one or more values to cti preference
        Preferences_cti_added_values,       // Server confirm the cti add values preference
        Preferences_cti_delete,             // Client request to delete cti preference
        Preferences_cti_deleted,            // Server confirm the cti delete preference
        Preferences_cti_remove_values,      // Client request to remove values of a cti single_multiple preference
        Preferences_cti_removed_values,     // Server confirm the cti remove values of a client single_multiple preference
        Preferences_type_change,            // Client request to change type of a single_multiple preference. i.e. from mutliple to single
        Preferences_type_changed,           // Server confirm type change of a single_multiple preference. i.e. from mutliple to single
        Preferences_global_get_hash,        // Client request hash of single value if global preferences
        Preferences_global_hash,            // Server reply hash of single value if global preferences
        /// <summary>
        /// Global preferences come in three request/reply pairs: hash, list and value.
        /// </summary>
        Preferences_global_request,         // Client request list hash of all type of global preferences
        Preferences_global_list,            // Server reply list hash of all type of global preferences
        Preferences_global_get_value,       // Client request data value of defined type of global preferences
        Preferences_global_value,           // Server reply with data value of defined type of global preferences

        /// <summary>
        /// Ping and pong form a pair.
        /// </summary>
        Keepalive_ping,     // Client beep
        Keepalive_pong,     // Server reply
        Server_closing,
        /// <summary>
        /// Null stays last so its value lies beyond every real type.
        /// </summary>
        Null
    }
}
