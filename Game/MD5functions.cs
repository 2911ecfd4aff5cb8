using UnityEngine;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Hash of a request for the server: lowercase hex MD5 of the UTF-8 text.
/// </summary>
public class MD5functions {
	public static string Md5SumAction(string strToEncrypt) {
		byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder hashString = new StringBuilder();
		for(int i=0; i<hashBytes.Length; i++) hashString.Append(hashBytes[i].ToString("x2"));
		return hashString.ToString();
	}
}
