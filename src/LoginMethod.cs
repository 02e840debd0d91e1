namespace SolveRen.Tefbis.WinformNet;

/// <summary>
/// Kullanıcının seçtiği giriş yöntemi.
/// </summary>
public enum LoginMethod
{
    /// <summary>
    /// Direct sign-in to the portal itself.
    /// </summary>
    Tefbis,

    /// <summary>
    /// Sign-in through the e-government gateway.
    /// </summary>
    Mebbis
}
