/*
 * Contract for an address book record: numeric and string IDs, name, hash, owning user and
 * ChatUser, plus a change flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BridaTix.LocalStore.Models {
	public interface IAddressBook  {
		bool IsChanged { get; set; }
		long Id { get; set; }
		long UserId { get; set; }
		string AbID { get; set; }
		string AbName { get; set; }
		string Hash { get; set; }
		ChatUser Owner { get; set; }
	}
}
