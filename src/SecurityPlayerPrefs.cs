using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Stores PlayerPrefs values under an MD5 hash of the key, with the value encrypted by TripleDES
/// and stored as Base64.
/// </summary>
public class SecurityPlayerPrefs : MonoBehaviour {

	public static void SetString(string _key, string _value, byte[] _secret)
	{
		MD5 md5 = MD5.Create();
		byte[] box = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));

		// The raw hash bytes are read as UTF-8 to make the stored key name. GetString must build
		// the name the same way, or it will not find the value.
		string _Key = Encoding.UTF8.GetString(box);
		byte [] inputbytearray = Encoding.UTF8.GetBytes (_value);

		TripleDES tdes = new TripleDESCryptoServiceProvider();
		// _secret must be a valid TripleDES key length (16 or 24 bytes). A 16-byte MD5 hash fits.
		tdes.Key = _secret;
		// ECB mode with the default padding. There is no IV, so the same value always gives the
		// same ciphertext.
		tdes.Mode = CipherMode.ECB;

		ICryptoTransform transform = tdes.CreateEncryptor();

		byte[] objt = transform.TransformFinalBlock(inputbytearray, 0, inputbytearray.Length);

		string _Value = Convert.ToBase64String(objt);
		PlayerPrefs.SetString(_Key, _Value);
		PlayerPrefs.Save ();
	}

	public static string GetString(string _key, byte[] _secret)
	{
		MD5 md5 = MD5.Create();
		byte[] box = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));

		string _Key = Encoding.UTF8.GetString(box);

		if(!PlayerPrefs.HasKey(_Key))
		{
			// Returns null when the key is missing. Callers must check for this before splitting.
			return null;   
		}

		string value = PlayerPrefs.GetString(_Key);

		byte[] valueByte = Convert.FromBase64String(value);

		TripleDES tdes = new TripleDESCryptoServiceProvider();
		tdes.Key = _secret;
		tdes.Mode = CipherMode.ECB;

		ICryptoTransform transform = tdes.CreateDecryptor();
		byte[] objt = transform.TransformFinalBlock(valueByte, 0, valueByte.Length);
		string _Value = Encoding.UTF8.GetString(objt);

		return _Value;
	}
}
