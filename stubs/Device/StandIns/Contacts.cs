// Stands in for the phone's address book (IUserContactsService): the contacts in contacts.json,
// which the build copies beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class ContactsStandIn : IUserContactsService
    {
        public sealed class Entry
        {
            public string Name { get; set; }
            public string Email { get; set; }
        }

        /// <summary>The address book; read from contacts.json on first use, and a test may replace it.</summary>
        public static List<Entry> Book { get; set; }

        public Task<IEnumerable<ContactEmail>> GetAllContacts()
        {
            Book ??= JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "contacts.json")));
            Phone.Print($"[contacts] the app reads the address book: {Book.Count} contacts");
            return Task.FromResult(Book.Select(c => new ContactEmail { Email = c.Email }).ToList().AsEnumerable());
        }
    }
}
