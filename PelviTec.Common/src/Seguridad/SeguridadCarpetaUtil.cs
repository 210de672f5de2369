/*
 * Grants full control over a directory to a whole group of Windows accounts. modificar works on an
 * existing folder for the built-in Users group: it sets a rule on the folder itself, adds an
 * inherit-only rule for its contents, and writes both back in one call. Crear creates a missing
 * folder and, on Windows when allUsers is true, adds only the inherit-only rule, this time for
 * Everyone.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace PelviTec.Common.Seguridad
{
    public class SeguridadCarpetaUtil
    {
        public static void modificar(string folderName, bool allUsers)
        {
            // The rules below are for all users, so without allUsers nothing is granted.
            if (!allUsers) return;
            SecurityIdentifier usersSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            FileSystemAccessRule rule = new FileSystemAccessRule(usersSid, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            DirectoryInfo dInfo = new DirectoryInfo(folderName);
            // Only the access rules are loaded, and both edits below change this in-memory copy.
            DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.Access);
            // Set replaces any existing allow rules for the Users group with this single rule,
            // which covers only the folder.
            dSecurity.ModifyAccessRule(AccessControlModification.Set, rule, out var result);

            if (!result)
            {
                throw new InvalidOperationException("Failed to give full-control permission to all users for path " + folderName);
            }

            // This rule inherits to children
            var rule2 = new FileSystemAccessRule(usersSid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            // Add, not Set, keeps the folder rule from the previous step; InheritOnly makes this
            // rule apply to child files and folders, not to the folder itself.
            dSecurity.ModifyAccessRule(AccessControlModification.Add, rule2, out result);
            if (!result)
            {
                throw new InvalidOperationException("Failed to give full-control permission inheritance to all users for " + folderName);
            }
            // Nothing reaches the disk before this line, so if either step throws, the folder's
            // permissions stay as they were.
            dInfo.SetAccessControl(dSecurity);
        }


        public static void Crear(string folderName, bool allUsers)
        {
            // A folder that already exists is returned untouched, so its permissions are never
            // changed, even when allUsers is true.
            if (Directory.Exists(folderName)) return;
            var everyoneSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var dInfo = Directory.CreateDirectory(folderName);
            if (!allUsers) return;
            // Sin reglas de acceso en la plataforma (Mono fuera de Windows) basta con crear la carpeta
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            var dSecurity = dInfo.GetAccessControl();
            var rule2 = new FileSystemAccessRule(everyoneSid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            // With no folder-level rule, Everyone gets full control only over items created inside
            // the new folder.
            dSecurity.ModifyAccessRule(AccessControlModification.Add, rule2, out var _);
            dInfo.SetAccessControl(dSecurity);
        }
    }
}
