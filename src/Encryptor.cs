using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save file's format: AES-GCM under a key derived from the pass phrase, written as base64 of
/// salt, nonce, tag and cipher text. A wrong key or a damaged text makes Decrypt throw.
/// </summary>
public class Encryptor
{
    private const int SaltSize = 16, NonceSize = 12, TagSize = 16;

    public string Encrypt(string text, string key)
    {
        byte[] plain = Encoding.UTF8.GetBytes(text);
        byte[] data = new byte[SaltSize + NonceSize + TagSize + plain.Length];
        RandomNumberGenerator.Fill(data.AsSpan(0, SaltSize + NonceSize));
        using (AesGcm aes = new AesGcm(DeriveKey(key, data), TagSize))
        {
            aes.Encrypt(data.AsSpan(SaltSize, NonceSize), plain, data.AsSpan(SaltSize + NonceSize + TagSize),
                data.AsSpan(SaltSize + NonceSize, TagSize));
        }
        return Convert.ToBase64String(data);
    }

    public string Decrypt(string text, string key)
    {
        byte[] data = Convert.FromBase64String(text);
        if (data.Length < SaltSize + NonceSize + TagSize)
        {
            throw new CryptographicException("The save text is too short.");
        }
        byte[] plain = new byte[data.Length - SaltSize - NonceSize - TagSize];
        using (AesGcm aes = new AesGcm(DeriveKey(key, data), TagSize))
        {
            aes.Decrypt(data.AsSpan(SaltSize, NonceSize), data.AsSpan(SaltSize + NonceSize + TagSize),
                data.AsSpan(SaltSize + NonceSize, TagSize), plain);
        }
        return Encoding.UTF8.GetString(plain);
    }

    private static byte[] DeriveKey(string key, byte[] data)
    {
        return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(key), data.AsSpan(0, SaltSize), 10000, HashAlgorithmName.SHA256, 32);
    }
}
