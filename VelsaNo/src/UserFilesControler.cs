/*
 * Creates, removes and checks per-microphone and per-user folders under a save directory. Folder
 * paths are built by plain string joining: saveDir + micName, then "\\" + userName, so saveDir
 * must already end with a separator. CreateMissingDirs builds the microphone folder, then the user
 * folder inside it, and grants Everyone read and execute on each folder it creates. FallbackDelete
 * undoes this in reverse order.
 */
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using RecognizerLibWrapper;

public class UserFilesControler
{
    private static string RecogFileName = "recog_temp.raw";
    private static string SearchFileName = "search_temp.raw";
    private static string FinallRecogFileName = "recog.raw";
    private static string FinallSearchFileName = "search.raw";

    public static bool FilesExist(string saveDir)
    {
        return true;
    }

    public static void DeleteFiles(string saveDir)
    {
    }

    public static bool RecogFilesExist(string saveDir)
    {
        // Looks for the blob directly in saveDir, not inside a microphone or user subfolder.
        return File.Exists(saveDir + "\\" + "wov_fw_blob.bin");
    }

    public static void MoveFiles(string saveDir, string micName, string userName)
    {
    }

    public static void FallbackDelete(string saveDir, string micName, string userName)
    {
        // The user folder and all its contents go first, so the microphone folder can then be
        // checked for remaining users.
        if (Directory.Exists(saveDir + micName + "\\" + userName))
        {
            Directory.Delete(saveDir + micName + "\\" + userName, true);
        }

        // GetDirectories counts only subfolders, so loose files do not keep the microphone folder
        // alive; the recursive delete removes them as well.
        if (Directory.Exists(saveDir + micName) && new DirectoryInfo(saveDir + micName).GetDirectories().Length == 0)
        {
            Directory.Delete(saveDir + micName, true);
        }
    }
    public static void CreateMissingDirs(string saveDir, string micName, string userName)
    {
        // Each folder gets the access rule only when this call creates it; folders that already
        // exist keep their current permissions.
        if (!Directory.Exists(saveDir + micName))
        {
            Directory.CreateDirectory(saveDir + micName);
            DirectorySecurity ds = AccessControlCalls.GetAccessControl(new DirectoryInfo(saveDir + micName));
            ds.AddAccessRule(new FileSystemAccessRule("Everyone", FileSystemRights.ReadAndExecute, AccessControlType.Allow));
            AccessControlCalls.SetAccessControl(new DirectoryInfo(saveDir + micName), ds);
        }
        if (!Directory.Exists(saveDir + micName + "\\" + userName))
        {
            Directory.CreateDirectory(saveDir + micName + "\\" + userName);
            DirectorySecurity ds = AccessControlCalls.GetAccessControl(new DirectoryInfo(saveDir + micName + "\\" + userName));
            ds.AddAccessRule(new FileSystemAccessRule("Everyone", FileSystemRights.ReadAndExecute, AccessControlType.Allow));
            AccessControlCalls.SetAccessControl(new DirectoryInfo(saveDir + micName + "\\" + userName), ds);
        }
    }
}
