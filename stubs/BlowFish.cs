// Stand-in for the outside BlowFishCS library: Blowfish in CBC mode, handed to BouncyCastle.
// Its text is the hex of a fresh random IV followed by the cipher text.
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace BlowFishCS
{
	public class BlowFish
	{
		readonly KeyParameter key;

		public BlowFish(byte[] key) { this.key = new KeyParameter(key); }

		public string Encrypt_CBC(string plain)
		{
			byte[] iv = new byte[8];
			new SecureRandom().NextBytes(iv);
			byte[] data = Encoding.UTF8.GetBytes(plain);
			return Hex.ToHexString(iv) + Hex.ToHexString(Cipher(true, iv).DoFinal(data));
		}

		public string Decrypt_CBC(string text)
		{
			byte[] all = Hex.Decode(text);
			return Encoding.UTF8.GetString(Cipher(false, all).DoFinal(all, 8, all.Length - 8));
		}

		PaddedBufferedBlockCipher Cipher(bool encrypt, byte[] iv)
		{
			var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new BlowfishEngine()));
			cipher.Init(encrypt, new ParametersWithIV(key, iv, 0, 8));
			return cipher;
		}
	}
}
