/*
 * Stores each value under the hex HMAC-SHA256 of its key, as base64 of a random nonce, the AES-GCM
 * tag and the ciphertext, all under one key derived by SHA-256 from a fixed string. The hashed key
 * is bound in as associated data, so a value moved to another key fails to decrypt. Numbers go
 * through invariant-culture text both ways, and every read falls back to the default on a missing
 * key, a failed decryption or a failed parse. SetString also records each hashed key in a
 * dash-separated list that DeleteAll walks.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Protected storage over PlayerPrefs: each key is stored hashed and each value encrypted, so neither
/// can be read or changed by hand. A value that fails to decrypt reads as the default given.
/// </summary>
public static class SecurityPlayerPrefs
{
    // Plain key that lists the hashed keys, so DeleteAll removes only the protected ones.
    const string keyListName = "SecurityPlayerPrefsKeys";
    const int nonceSize = 12;
    const int tagSize = 16;

    static readonly byte[] secretKey = SHA256.HashData(Encoding.UTF8.GetBytes("EM_SecurityPlayerPrefs"));

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void SetFloat(string key, float value)
    {
        // "R" writes the float so that it parses back to the same value.
        SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static void SetString(string key, string value)
    {
        string hashedKey = HashKey(key);
        byte[] plain = Encoding.UTF8.GetBytes(value);
        byte[] data = new byte[nonceSize + tagSize + plain.Length];
        // A fresh nonce is drawn for each write, so the same value stored twice gives different
        // text.
        RandomNumberGenerator.Fill(data.AsSpan(0, nonceSize));
        using (AesGcm aes = new AesGcm(secretKey, tagSize))
        {
            aes.Encrypt(data.AsSpan(0, nonceSize), plain, data.AsSpan(nonceSize + tagSize), data.AsSpan(nonceSize, tagSize), Encoding.UTF8.GetBytes(hashedKey));
        }
        PlayerPrefs.SetString(hashedKey, Convert.ToBase64String(data));

        string keyList = PlayerPrefs.GetString(keyListName);
        // Keys are fixed-length hex, so a key already in the list is not added twice.
        if (!keyList.Contains(hashedKey))
        {
            PlayerPrefs.SetString(keyListName, keyList + "-" + hashedKey);
        }
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(Decrypt(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float value;
        return float.TryParse(Decrypt(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static string GetString(string key, string defaultValue)
    {
        return Decrypt(key) ?? defaultValue;
    }

    public static void DeleteAll()
    {
        // The list starts with "-", so the empty first piece is dropped.
        foreach (string hashedKey in PlayerPrefs.GetString(keyListName).Split('-', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.DeleteKey(hashedKey);
        }
        PlayerPrefs.DeleteKey(keyListName);
    }

    static string HashKey(string key)
    {
        return Convert.ToHexString(HMACSHA256.HashData(secretKey, Encoding.UTF8.GetBytes(key)));
    }

    // The stored value, or null when it is missing or does not decrypt.
    static string Decrypt(string key)
    {
        string hashedKey = HashKey(key);
        if (!PlayerPrefs.HasKey(hashedKey))
        {
            return null;
        }
        try
        {
            byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(hashedKey));
            // Data shorter than nonce plus tag gives a negative size and throws; that, bad base64
            // and a failed tag check all read as null.
            byte[] plain = new byte[data.Length - nonceSize - tagSize];
            using (AesGcm aes = new AesGcm(secretKey, tagSize))
            {
                aes.Decrypt(data.AsSpan(0, nonceSize), data.AsSpan(nonceSize + tagSize), data.AsSpan(nonceSize, tagSize), plain, Encoding.UTF8.GetBytes(hashedKey));
            }
            return Encoding.UTF8.GetString(plain);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
