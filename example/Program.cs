/*
 * Demo entry point: --sign-out deletes the saved sign-in and unregisters the scheme; otherwise it
 * registers the scheme if missing, saves a method and token given as arguments, then prints what
 * Load returns.
 */
using SolveRen.Tefbis.WinformNet;
using SolveRen.Tefbis.WinformNet.Auth;

// Usage: Example.exe [<LoginMethod> <token> | --sign-out]
if (args.Length == 1 && args[0] == "--sign-out")
{
    TokenStorage.Delete();
    ProtocolRegistrar.Unregister();
    Console.WriteLine($"Scheme registered: {ProtocolRegistrar.IsRegistered()}");
    return;
}

if (!ProtocolRegistrar.IsRegistered()) ProtocolRegistrar.Register();
Console.WriteLine($"Scheme registered: {ProtocolRegistrar.IsRegistered()}");

// Enum.Parse throws on a name that is not a LoginMethod member.
if (args.Length == 2)
    TokenStorage.Save(new AuthResult
    {
        Method = (LoginMethod)Enum.Parse(typeof(LoginMethod), args[0]),
        AccessToken = args[1]
    });

AuthResult? saved = TokenStorage.Load();
Console.WriteLine(saved is null ? "No sign-in is saved." : $"Signed in: {saved.Method} {saved.AccessToken}");
