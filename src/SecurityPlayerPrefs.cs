/*
 * Stores and reads PlayerPrefs strings encrypted with TripleDES in ECB mode. The key name is
 * replaced by its MD5 digest read as UTF-8 text. The value is encrypted with the caller's secret
 * and saved as Base64. GetString reverses these steps and returns null when nothing is stored
 * under the hashed name.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class SecurityPlayerPrefs : MonoBehaviour {

	public static void SetString(string _key, string _value, byte[] _secret)
	{
		MD5 md5 = MD5.Create();
		byte[] keyHash = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));

		string hashedKey = Encoding.UTF8.GetString(keyHash);
		byte [] inputbytearray = Encoding.UTF8.GetBytes (_value);

		TripleDES tdes = new TripleDESCryptoServiceProvider();
		// TripleDES takes a 16- or 24-byte key, so the 16-byte MD5 digest the callers pass fits.
		tdes.Key = _secret;
		tdes.Mode = CipherMode.ECB;

		ICryptoTransform encryptor = tdes.CreateEncryptor();

		byte[] encrypted = encryptor.TransformFinalBlock(inputbytearray, 0, inputbytearray.Length);
		PlayerPrefs.SetString(hashedKey, Convert.ToBase64String(encrypted));
		PlayerPrefs.Save ();
	}

	public static string GetString(string _key, byte[] _secret)
	{
		MD5 md5 = MD5.Create();
		byte[] keyHash = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));

		string hashedKey = Encoding.UTF8.GetString(keyHash);

		if(!PlayerPrefs.HasKey(hashedKey))
		{
			return null;   
		}

		string value = PlayerPrefs.GetString(hashedKey);

		byte[] valueByte = Convert.FromBase64String(value);

		TripleDES tdes = new TripleDESCryptoServiceProvider();
		tdes.Key = _secret;
		tdes.Mode = CipherMode.ECB;

		ICryptoTransform decryptor = tdes.CreateDecryptor();
		byte[] decrypted = decryptor.TransformFinalBlock(valueByte, 0, valueByte.Length);

		return Encoding.UTF8.GetString(decrypted);
	}
}
