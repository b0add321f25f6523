// Stand-in for DotRas and the Windows phonebook behind it: an entry is a file of Key=Value lines.
using System;
using System.IO;

namespace DotRas
{
    public enum RasVpnStrategy { L2tpOnly }
    public enum RasDeviceType { Vpn }
    public enum RasPreSharedKey { Client }

    public class RasDevice
    {
        internal string Text;

        public static RasDevice Create(string name, RasDeviceType deviceType)
        {
            return new RasDevice { Text = name + " (" + deviceType + ")" };
        }
    }

    public class RasEntryOptions
    {
        public bool UsePreSharedKey, UseLogOnCredentials;
    }

    public class RasEntry
    {
        internal string Name, Text, FilePath;
        public RasEntryOptions Options = new RasEntryOptions();

        public static RasEntry CreateVpnEntry(string name, string phoneNumber, RasVpnStrategy vpnStrategy, RasDevice device)
        {
            return new RasEntry { Name = name, Text = "PhoneNumber=" + phoneNumber + "\nVpnStrategy=" + vpnStrategy + "\nDevice=" + device.Text };
        }

        /// <summary>
        /// In this stub the key is appended as plain text to the entry's file, whereas DotRas hands
        /// it to Windows instead.
        /// </summary>
        public void UpdateCredentials(RasPreSharedKey key, string value)
        {
            File.AppendAllText(FilePath, key + "PreSharedKey=" + value + "\n");
        }
    }

    public class RasEntryCollection
    {
        public bool Contains(string name)
        {
            return File.Exists(Path.Combine(RasPhoneBook.Folder, name));
        }

        public void Remove(string name)
        {
            File.Delete(Path.Combine(RasPhoneBook.Folder, name));
        }

        public void Add(RasEntry entry)
        {
            if (entry.Name == "" || Contains(entry.Name)) throw new ArgumentException("The entry name is empty or taken.");
            entry.FilePath = Path.Combine(RasPhoneBook.Folder, entry.Name);
            File.WriteAllText(entry.FilePath, entry.Text + "\nUsePreSharedKey=" + entry.Options.UsePreSharedKey + "\nUseLogOnCredentials=" + entry.Options.UseLogOnCredentials + "\n");
        }
    }

    public class RasPhoneBook
    {
        internal static string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Network", "Connections", "Pbk");
        public RasEntryCollection Entries = new RasEntryCollection();

        /// <summary>
        /// Only creates the folder here, whereas DotRas opens an actual phonebook file.
        /// </summary>
        public void Open()
        {
            Directory.CreateDirectory(Folder);
        }
    }
}
