using System.Text;
using System.Security.Cryptography;
using System.Text.Json;

namespace SolveRen.Tefbis.WinformNet.Auth;

/// <summary>
/// Kullanıcı token'larını Windows DPAPI ile şifreleyerek yerel diske kaydeder.
/// Token'lar, yalnızca geçerli kullanıcı tarafından çözülebilecek
/// şekilde <c>%LOCALAPPDATA%\SolveRen\Tefbis\auth.dat</c> dosyasına yazılır.
/// </summary>
public static class TokenStorage
{
    private static readonly string StoragePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "SolveRen", "Tefbis", "auth.dat");

    // ── Kaydet ────────────────────────────────────────────────────────────────

    public static void Save(AuthResult auth)
    {
        string json  = JsonSerializer.Serialize(auth);
        byte[] data  = Encoding.UTF8.GetBytes(json);
        // CurrentUser scope means only the same Windows account can decrypt; another user or
        // machine makes Unprotect throw.
        byte[] enc   = ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);

        Directory.CreateDirectory(Path.GetDirectoryName(StoragePath)!);
        // Overwrites any previous file, so only one saved sign-in exists at a time.
        File.WriteAllBytes(StoragePath, enc);
    }

    // ── Geri yükle ───────────────────────────────────────────────────────────

    /// <summary>
    /// Kaydedilmiş token'ı okur. Dosya yoksa veya çözümleme başarısız olursa
    /// <c>null</c> döner.
    /// </summary>
    public static AuthResult? Load()
    {
        if (!File.Exists(StoragePath)) return null;

        // Any read, decrypt or JSON failure deletes the file, so a later Save starts clean instead
        // of failing repeatedly.
        try
        {
            byte[] enc  = File.ReadAllBytes(StoragePath);
            byte[] data = ProtectedData.Unprotect(enc, null, DataProtectionScope.CurrentUser);
            string json = Encoding.UTF8.GetString(data);
            // A file holding the JSON literal null also returns null here without being deleted.
            return JsonSerializer.Deserialize<AuthResult>(json);
        }
        catch
        {
            // Bozuk dosya — sessizce sil
            Delete();
            return null;
        }
    }

    // ── Sil ───────────────────────────────────────────────────────────────────

    public static void Delete()
    {
        if (File.Exists(StoragePath)) File.Delete(StoragePath);
    }
}
