/*
 * Controls whether the client starts at Windows logon by writing, checking and deleting a value
 * named BridaTix under the Run registry key, either for the current user (HKCU) or for all users
 * (HKLM). The current-user entry points at the updater executable that GetExecutableUrl derives,
 * while the all-users entry points at the running assembly itself. GetExecutableUrl looks for an
 * install location in App.AppFolder, then the registry, then the assembly location, in that order.
 * IsUserAdministrator reports whether the process identity is in the built-in Administrators role,
 * which writing under HKLM normally needs.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;

namespace BridaTix.Client
{
    public class StartUpManager
    {
        internal const string PROGRAM_MAIN_REGISTRY_KEY = @"Software\Calleria\cydeNia Desk";

        public static string GetExecutableUrl()
        {
			string executablePath = App.AppFolder;
			if (string.IsNullOrEmpty(App.AppFolder))
			{
				// The registry is read only when App.AppFolder is empty; a missing key or missing
				// InstallPath value leaves executablePath empty, because Convert.ToString of null
				// gives an empty string.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(PROGRAM_MAIN_REGISTRY_KEY);
                if (key != null)
                {
					executablePath = Convert.ToString(key.GetValue("InstallPath"));
					key.Close();
                }
			}

			if (string.IsNullOrEmpty(executablePath))
			{
				executablePath = Assembly.GetExecutingAssembly().Location;
			}

			if (!string.IsNullOrEmpty(executablePath))
			{
				// GetDirectoryName drops the last path segment, so the result depends on the form
				// of the input: an assembly location such as C:\Apps\cydeNia Desk\BridaTix.exe
				// gives C:\Apps\cydeNia Desk, and the method then returns C:\Apps\cydeNia
				// Updater\cydeNia Updater.exe.
				executablePath = Path.GetDirectoryName(executablePath);
				// Replace is case-sensitive and hits every occurrence. For example, C:\Apps\cydeNia
				// Desk becomes C:\Apps\cydeNia Updater.
				executablePath = executablePath.Replace("cydeNia Desk", "cydeNia Updater");
				return Path.Combine(executablePath, "cydeNia Updater.exe");
			}

			// Reached only when every source, including the assembly location, gave an empty path.
			return "";
        }

        /// <summary>
        /// Checks only that the BridaTix value exists under the current user's Run key. It does
        /// not check where that value points.
        /// </summary>
        public static bool HasApplicationToCurrentUserStartup()
        {
            using (RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                Object value = rkApp.GetValue("BridaTix");
                return value != null;
            }
        }

        public static void AddApplicationToCurrentUserStartup()
        {
            using (RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                try
                {
                    // The path is wrapped in quotes so the shell reads a path with spaces, such as
                    // one ending in cydeNia Updater.exe, as one command. Any exception from
                    // SetValue is swallowed, so the caller gets no sign that the entry was not
                    // written.
                    rkApp.SetValue("BridaTix", "\"" + GetExecutableUrl() + "\"");
                }
                catch
                {
                }
            }
        }

        public static void AddApplicationToAllUserStartup()
        {
            using (RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                // Unlike the current-user entry, this one points at the running assembly rather
                // than the updater, and nothing is caught, so access failures reach the caller.
                rkApp.SetValue("BridaTix", "\"" + Assembly.GetExecutingAssembly().Location + "\"");
            }
        }

        public static void RemoveApplicationFromCurrentUserStartup()
        {
            using (RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                try
                {
                    // Passing false means no exception when the value is already absent, so
                    // removing twice is harmless; any other failure is swallowed.
                    rkApp.DeleteValue("BridaTix", false);
                }
                catch
                {
                }
            }
        }

        public static void RemoveApplicationFromAllUserStartup()
        {
            using (RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                // The same deletion under HKLM, but with no catch, so access failures reach the
                // caller.
                rkApp.DeleteValue("BridaTix", false);
            }
        }

        /// <summary>
        /// Returns false whenever the lookup throws, as well as when the role check fails, so
        /// callers cannot tell an error from a plain non-admin user.
        /// </summary>
        public static bool IsUserAdministrator()
        {
            bool isAdmin;
            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }
            return isAdmin;
        }
    }
}
