/*
 * The Int and Float setters turn their value into invariant-culture text and pass it to SetString,
 * which encrypts it under a fresh IV and appends a MAC. The getters read through GetString and
 * fall back to the caller's default when the text is missing, altered or unparsable. The three
 * keys are derived once, when the type is initialized, from one constant with a different purpose
 * label each, so the name hash, the cipher and the MAC each use their own key.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// The saved-progress store used by Data and GameState. Each entry is kept in PlayerPrefs under a
/// keyed hash of its name; its value is encrypted with AES and followed by an HMAC of the stored
/// name and the encrypted value. A value that fails the check reads back as the default.
/// </summary>
public static class EncryptedPlayerPrefs
{
    private const string Secret = "tS7#qk2Lw9!vRz4Xp8^mHc3N";
    /// <summary>
    /// Derive returns a 32-byte HMAC-SHA256, which is also the key length of AES-256.
    /// </summary>
    private static readonly byte[] nameKey = Derive("name");
    private static readonly byte[] aesKey = Derive("aes");
    private static readonly byte[] macKey = Derive("mac");

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        // The round-trip "R" format keeps every bit of the float, so GetFloat returns exactly the
        // value that was saved.
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float value;
        return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static void SetString(string key, string value)
    {
        string name = StoredName(key);
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            // A new random 16-byte IV on every write means saving the same value twice stores
            // different text; the IV sits in front of the ciphertext, where GetString reads it
            // back.
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            byte[] body = iv.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv)).ToArray();
            // Stored layout before Base64: IV (16 bytes), ciphertext, MAC (32 bytes). The MAC also
            // covers the hashed name, so a value copied under another entry's name fails the
            // check.
            PlayerPrefs.SetString(name, Convert.ToBase64String(body.Concat(Mac(name, body)).ToArray()));
        }
    }

    public static string GetString(string key, string defaultValue)
    {
        string name = StoredName(key);
        byte[] data;
        try
        {
            // A missing entry yields an empty string, which decodes to zero bytes and is then
            // turned away by the length check; text that is not Base64 is caught here.
            data = Convert.FromBase64String(PlayerPrefs.GetString(name, string.Empty));
        }
        catch (FormatException)
        {
            return defaultValue;
        }
        // 64 is the smallest valid size: a 16-byte IV, at least one 16-byte AES block (padding
        // always adds one), and a 32-byte MAC. FixedTimeEquals takes the same time whichever bytes
        // differ.
        if (data.Length < 64 || !CryptographicOperations.FixedTimeEquals(Mac(name, data[..^32]), data[^32..]))
        {
            return defaultValue;
        }
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            // These slices undo SetString's layout: the first 16 bytes are the IV, and the bytes
            // between it and the trailing 32-byte MAC are the ciphertext.
            return Encoding.UTF8.GetString(aes.DecryptCbc(data[16..^32], data[..16]));
        }
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(StoredName(key));
    }

    private static string StoredName(string key)
    {
        // The key becomes 64 hex characters, so the PlayerPrefs entry names do not show the plain
        // key.
        return Convert.ToHexString(HMACSHA256.HashData(nameKey, Encoding.UTF8.GetBytes(key)));
    }

    private static byte[] Mac(string name, byte[] body)
    {
        return HMACSHA256.HashData(macKey, Encoding.UTF8.GetBytes(name).Concat(body).ToArray());
    }

    private static byte[] Derive(string purpose)
    {
        return HMACSHA256.HashData(Encoding.UTF8.GetBytes(Secret), Encoding.UTF8.GetBytes(purpose));
    }
}
