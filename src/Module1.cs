/*
 * Creates or replaces a Windows dial-up phonebook entry for an L2TP VPN, using built-in defaults
 * or exactly three command-line arguments (name, destination, pre-shared key). Any other nonzero
 * argument count prints usage and exits without touching the phonebook. An existing entry with the
 * same name is removed first, the new entry is added, and only then is its pre-shared key stored.
 * Any exception prints its message and ends the process with code 999.
 */
using System;
using Microsoft.VisualBasic;
using DotRas;

namespace NorviRo
{
    sealed class Module1
    {
        [STAThread]
        public static void Main(string[] args)
        {
            //Public static vpn
            string vpnname = "NorviRo";
            string vpndestination = "remote.gateway.example";
            //Pre-shared key
            string presharedkey = "<PRE-SHARED-KEY>";
            // Three arguments replace all three defaults together, and zero arguments keep them
            // all.
            if (args.Length == 3)
            {
                vpnname = args[0];
                vpndestination = args[1];
                presharedkey = args[2];
            }
            else if (args.Length != 0)
            {
                ShowUsage();
                return;
            }

            try
            {
                // Open the phonebook
                RasPhoneBook phonebook = new RasPhoneBook();
                phonebook.Open();

                // Remove the VPN connection if it already exists
                if (phonebook.Entries.Contains(vpnname)) phonebook.Entries.Remove(vpnname);

                // Create the vpn
                RasEntry vpnentry = RasEntry.CreateVpnEntry(vpnname, vpndestination, RasVpnStrategy.L2tpOnly, RasDevice.Create(vpnname, RasDeviceType.Vpn));
                // These options are set before the entry is added, so the stored entry carries
                // them.
                vpnentry.Options.UsePreSharedKey = true;
                vpnentry.Options.UseLogOnCredentials = true;

                // Create the VPN
                phonebook.Entries.Add(vpnentry);

                // Add the Pre-Shared Key
                vpnentry.UpdateCredentials(RasPreSharedKey.Client, presharedkey);

                // Report the result
                Console.WriteLine("VPN connection created successfully");

                // MessageBox for non-technical users
                Interaction.MsgBox("VPN Created Correctly", MsgBoxStyle.Information, "Ralnero VPN");
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR: " + e.Message + "\r\n");
                // A nonzero code lets calling scripts detect failure, while success returns
                // normally with code 0.
                Environment.Exit(999);
            }
        }

        private static void ShowUsage()
        {
            Console.WriteLine("Invalid number of arguments specified.\r\n\r\nUsage: VpnSetup.exe [VPN Name] [Destination] [Preshared Key]\r\n\r\nEXAMPLE: VpnSetup.exe \"New VPN\" vpn.mycompany.com SomePassword\r\n");
        }
    }
}
