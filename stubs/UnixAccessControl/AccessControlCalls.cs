/*
 * Stand-in for the file, directory and registry ACL reads (FileInfo.GetAccessControl,
 * Directory.GetAccessControl, RegistryKey.GetAccessControl) and the directory ACL write
 * (Directory.SetAccessControl) that Mono lacks. It builds the access rules from the Unix owner,
 * group and mode of the file or directory, or of the directory that holds the registry key in
 * Mono's registry: owner root maps to BUILTIN\Administrators, other users and groups to
 * S-1-22-1-uid / S-1-22-2-gid, everyone else to Everyone. Read bits give read rights, write bits
 * write and delete rights, and the owner may also change permissions and take ownership. A write
 * sets the mode back from the allow rules of those three; rules of other accounts have no place in it.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using Mono.Unix;

public static class AccessControlCalls
{
    public static FileSecurity GetAccessControl(FileInfo _file)
    {
        var security = new FileSecurity();
        AddRules(security, new UnixFileInfo(_file.FullName));
        return security;
    }

    public static DirectorySecurity GetAccessControl(DirectoryInfo _dir)
    {
        var security = new DirectorySecurity();
        AddRules(security, new UnixDirectoryInfo(_dir.FullName));
        return security;
    }

    public static void SetAccessControl(DirectoryInfo _dir, DirectorySecurity _security)
    {
        var unix = new UnixDirectoryInfo(_dir.FullName);
        int mode = 0;
        foreach (FileSystemAccessRule rule in _security.GetAccessRules(true, true, typeof(SecurityIdentifier)))
        {
            var sid = (SecurityIdentifier)rule.IdentityReference;
            int shift = sid == UserSid(unix.OwnerUserId) ? 6 : sid == GroupSid(unix.OwnerGroupId) ? 3
                : sid.IsWellKnown(WellKnownSidType.WorldSid) ? 0 : -1;
            if (rule.AccessControlType != AccessControlType.Allow || shift < 0)
                continue;
            FileSystemRights r = rule.FileSystemRights;
            int bits = ((r & FileSystemRights.ReadData) != 0 ? 4 : 0) | ((r & FileSystemRights.WriteData) != 0 ? 2 : 0)
                | ((r & FileSystemRights.ExecuteFile) != 0 ? 1 : 0);
            mode |= bits << shift;
        }
        unix.FileAccessPermissions = (FileAccessPermissions)mode;
    }

    public static RegistrySecurity GetAccessControl(RegistryKey _key)
    {
        var unix = new UnixDirectoryInfo(KeyDirectory(_key.Name));
        var security = new RegistrySecurity();
        foreach (var entry in Entries(unix))
        {
            RegistryRights rights = 0;
            if (entry.Read) rights |= RegistryRights.ReadKey;
            if (entry.Write) rights |= RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.Delete;
            if (entry.Owner) rights |= RegistryRights.ChangePermissions | RegistryRights.TakeOwnership;
            if (rights != 0)
                security.AddAccessRule(new RegistryAccessRule(entry.Sid, rights, AccessControlType.Allow));
        }
        return security;
    }

    private struct Entry
    {
        public SecurityIdentifier Sid;
        public bool Read, Write, Execute, Owner;
    }

    private static void AddRules(FileSystemSecurity _security, UnixFileSystemInfo _info)
    {
        foreach (var entry in Entries(_info))
        {
            FileSystemRights rights = 0;
            if (entry.Read) rights |= FileSystemRights.Read;
            if (entry.Write) rights |= FileSystemRights.Write | FileSystemRights.Delete;
            if (entry.Execute) rights |= FileSystemRights.ExecuteFile;
            if (entry.Owner) rights |= FileSystemRights.ChangePermissions | FileSystemRights.TakeOwnership;
            if (rights != 0)
                _security.AddAccessRule(new FileSystemAccessRule(entry.Sid, rights, AccessControlType.Allow));
        }
    }

    private static Entry[] Entries(UnixFileSystemInfo _info)
    {
        var p = _info.FileAccessPermissions;
        return new[]
        {
            new Entry { Sid = UserSid(_info.OwnerUserId), Owner = true,
                Read = (p & FileAccessPermissions.UserRead) != 0, Write = (p & FileAccessPermissions.UserWrite) != 0, Execute = (p & FileAccessPermissions.UserExecute) != 0 },
            new Entry { Sid = GroupSid(_info.OwnerGroupId),
                Read = (p & FileAccessPermissions.GroupRead) != 0, Write = (p & FileAccessPermissions.GroupWrite) != 0, Execute = (p & FileAccessPermissions.GroupExecute) != 0 },
            new Entry { Sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                Read = (p & FileAccessPermissions.OtherRead) != 0, Write = (p & FileAccessPermissions.OtherWrite) != 0, Execute = (p & FileAccessPermissions.OtherExecute) != 0 },
        };
    }

    private static SecurityIdentifier UserSid(long _uid)
    {
        return _uid == 0 ? new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null) : new SecurityIdentifier("S-1-22-1-" + _uid);
    }

    private static SecurityIdentifier GroupSid(long _gid)
    {
        return new SecurityIdentifier("S-1-22-2-" + _gid);
    }

    /// <summary>Mono keeps a key as a directory of lower-case names under its registry root.</summary>
    private static string KeyDirectory(string _keyName)
    {
        int slash = _keyName.IndexOf('\\');
        string hive = slash < 0 ? _keyName : _keyName.Substring(0, slash);
        string rest = slash < 0 ? "" : _keyName.Substring(slash + 1);
        string root;
        if (hive == "HKEY_LOCAL_MACHINE")
            root = "/etc/mono/registry/LocalMachine";
        else if (hive == "HKEY_CURRENT_USER")
            root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "registry", "CurrentUser");
        else
            throw new NotSupportedException(hive);
        return Path.Combine(root, rest.Replace('\\', '/').ToLowerInvariant());
    }
}
