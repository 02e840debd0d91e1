/*
 * Registers a per-user URL scheme under HKCU Software\Classes, so opening such a link starts the
 * current executable with the link as its argument. IsRegistered checks that the stored command
 * names this executable's path, and Unregister removes the whole key tree.
 */
using Microsoft.Win32;

namespace SolveRen.Tefbis.WinformNet.Auth;

public static class ProtocolRegistrar
{
    private const string Protocol = "solveren-tefbis";

    public static void Register()
    {
        // Find the exe/dll path
        string appPath = Environment.ProcessPath   // compiled .exe
            ?? System.Reflection.Assembly.GetExecutingAssembly().Location;

        using RegistryKey key = Registry.CurrentUser.CreateSubKey($@"Software\Classes\{Protocol}");
        key.SetValue("", "SolveRen Tefbis Protocol");
        // The empty "URL Protocol" value is what marks this key as a URL scheme handler.
        key.SetValue("URL Protocol", "");

        using RegistryKey icon = key.CreateSubKey("DefaultIcon");
        icon.SetValue("", $"\"{appPath}\",0");

        using RegistryKey cmd = key.CreateSubKey(@"shell\open\command");
        // Windows replaces %1 with the full URL; quoting keeps paths with spaces together.
        cmd.SetValue("", $"\"{appPath}\" \"%1\"");
    }

    public static bool IsRegistered()
    {
        string appPath = Environment.ProcessPath
            ?? System.Reflection.Assembly.GetExecutingAssembly().Location;

        using RegistryKey? key = Registry.CurrentUser.OpenSubKey(
            $@"Software\Classes\{Protocol}\shell\open\command");
        if (key is null) return false;
        string? val = key.GetValue("")?.ToString();
        // A command written from another install path fails this case-insensitive substring check.
        return (val ?? "").Contains(appPath, StringComparison.OrdinalIgnoreCase);
    }

    public static void Unregister()
        => Registry.CurrentUser.DeleteSubKeyTree($@"Software\Classes\{Protocol}", throwOnMissingSubKey: false);
}
