namespace SolveRen.Tefbis.WinformNet.Auth;

/// <summary>
/// Portalın verdiği token ve hangi giriş yöntemiyle alındığı; <see cref="TokenStorage"/> bunu saklar.
/// </summary>
public class AuthResult
{
    public string AccessToken { get; set; } = "";

    public LoginMethod Method { get; set; }
}
