/*
 * Decrypts Rijndael CBC ciphertext into UTF-8 text with a key derived from the serialized Pass and
 * Salt fields. Salt, IV and Pass must all be set before Decrypt is called; any exception is logged
 * and an empty string is returned instead of the text.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Security.Cryptography;


namespace GameDataEditor
{
	[System.Serializable]
	public class GDECrypto
	{	
		public const int KEY_LENGTH = 256;

		public byte[] Salt;
        public byte[] IV;
		public string Pass;

		public GDECrypto ()
	    {
	    }
		
		public string Decrypt(byte[] cipherTextBytes)
		{
            string plainText = string.Empty;
			try
			{
				// PBKDF2 stretches Pass and Salt into 256 / 8 = 32 key bytes. A null Pass or a
				// salt shorter than eight bytes throws here and ends in the catch.
				var keyBytes = new Rfc2898DeriveBytes(Pass, Salt).GetBytes(KEY_LENGTH / 8);
				// A buffer as long as the ciphertext is enough, because padded plaintext is never
				// longer than the ciphertext it came from.
				var bytes = new byte[cipherTextBytes.Length];

				using (var symmetricKey = new RijndaelManaged())
				{
					symmetricKey.Mode = CipherMode.CBC;

					using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, IV))
					using (var memoryStream = new MemoryStream(cipherTextBytes))
					using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
					{
						// Reads until the stream is done; the count read, not the buffer length,
						// bounds the decoded text so padding bytes are left out.
						int decryptedByteCount = 0;
						int readCount;
						while ((readCount = cryptoStream.Read(bytes, decryptedByteCount, bytes.Length - decryptedByteCount)) > 0)
						{
							decryptedByteCount += readCount;
						}
						plainText = Encoding.UTF8.GetString(bytes, 0, decryptedByteCount); 
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return plainText;
		}
    }
}
