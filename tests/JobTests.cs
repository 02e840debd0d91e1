/*
 * Integration tests that change the real current-user registry and local app data folder; xUnit
 * builds a new instance per test and calls Dispose afterwards, so each class removes the scheme or
 * saved token even when an assertion fails.
 */
using Microsoft.Win32;
using SolveRen.Tefbis.WinformNet.Auth;
using Xunit;

namespace SolveRen.Tefbis.WinformNet.Tests;

public class ProtocolRegistrarTests : IDisposable
{
    public void Dispose() => ProtocolRegistrar.Unregister();

    [Fact]
    public void Register_then_Unregister()
    {
        ProtocolRegistrar.Register();
        Assert.True(ProtocolRegistrar.IsRegistered());

        ProtocolRegistrar.Unregister();
        Assert.False(ProtocolRegistrar.IsRegistered());
        // A second Unregister with nothing registered must not throw.
        ProtocolRegistrar.Unregister();
    }

    [Fact]
    public void Entry_pointing_at_another_copy_is_not_registered()
    {
        ProtocolRegistrar.Register();
        // Repoints the open command at another executable, so IsRegistered must check the command
        // path, not just that the key exists.
        using (RegistryKey cmd = Registry.CurrentUser.CreateSubKey(@"Software\Classes\solveren-tefbis\shell\open\command"))
            cmd.SetValue("", "\"/elsewhere/Other.exe\" \"%1\"");

        Assert.False(ProtocolRegistrar.IsRegistered());
    }
}

public class TokenStorageTests : IDisposable
{
    public void Dispose() => TokenStorage.Delete();

    [Fact]
    public void Save_Load_Delete()
    {
        TokenStorage.Save(new AuthResult { AccessToken = "tok-123", Method = LoginMethod.Mebbis });

        AuthResult? loaded = TokenStorage.Load();
        Assert.Equal("tok-123", loaded?.AccessToken);
        Assert.Equal(LoginMethod.Mebbis, loaded?.Method);

        TokenStorage.Delete();
        Assert.Null(TokenStorage.Load());
    }

    [Fact]
    public void File_that_is_not_DPAPI_data_loads_null_and_is_removed()
    {
        // This test only works if TokenStorage keeps its file at this path.
        string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SolveRen", "Tefbis", "auth.dat");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, "not DPAPI data");

        Assert.Null(TokenStorage.Load());
        Assert.False(File.Exists(path));
    }
}
