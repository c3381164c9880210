using System;
using System.IO;
using System.Security.Cryptography;
#pragma warning disable 1591

/// <summary>
/// This class contains non core functionality related to how we handle and interpret CodeSMART license
/// </summary>
internal sealed class SerialKeyParser
{
    private readonly string prefix = "#$x"; // this must be the same for all editions/versions

    /// <summary>
    /// Given a metadata string, derive its corresponding information struct
    /// </summary>
    public StampedEntry ParseKey(string inputString)
    {
        inputString = inputString.Trim(); // this is done for robustness only; the input string shouldn't have any surrounding white spaces
        if (!inputString.StartsWith(prefix)) return null; // a valid string must start with the prefix; otherwise, bail out to play safe

        inputString = inputString.Substring(prefix.Length); // strip off the prefix

        // Text that is not valid Base64 throws here; the exception is not caught in this method.
        byte[] decryptedBytes = System.Convert.FromBase64String(inputString);
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            byte[] key = enc.GetBytes("KEY_PLACEHOLDER_");
            byte[] iv = enc.GetBytes("IV__PLACEHOLDER_");

            RijndaelManaged r = new RijndaelManaged();
            r.Mode = CipherMode.CBC;
            // With zero padding no padding check fails; trailing zero bytes stay in the output and
            // count as characters in the length check.
            r.Padding = PaddingMode.Zeros;
            r.BlockSize = 128;
            r.KeySize = 128;

            ICryptoTransform decryptor = null;
            try
            {
                decryptor = r.CreateDecryptor(iv, key); 
            }
            catch(System.SystemException e){
                DebugLog.LogException(e);
            }

            byte[] fromEncrypt = null;

            //Read from the stream. 
            // Then, put result into the byte array

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                {
                    cs.Write(decryptedBytes, 0, decryptedBytes.GetLength(0));
                    cs.FlushFinalBlock();
                }

                r.Clear();

                fromEncrypt = ms.ToArray();
            }

            string deencryptedMetadata = string.Empty;
            if (fromEncrypt != null)
            {
                deencryptedMetadata = new string(System.Text.Encoding.UTF8.GetChars(fromEncrypt));
            }

            // ignore anything which doesn't have 96 characters
            if (deencryptedMetadata.Length != 96)
            {
                return null;
            }
            // The decrypted text must repeat the same prefix as the outer string.
            if (!deencryptedMetadata.Substring(0, 3).Equals(prefix))
            {
                return null;
            }
            StampedEntry entry = new StampedEntry();
            // Layout: prefix 0-2, path 3-52 padded with '~', tag 53-75, count 76-79, then year,
            // month and day as two digits each from 80; the rest is not read.
            entry.path = deencryptedMetadata.Substring(3, 50).Trim('~');
            entry.tag = deencryptedMetadata.Substring(53, 23);
            // A count that is not a whole number rejects the entry.
            if (!int.TryParse(deencryptedMetadata.Substring(76, 4), out entry.count)) return null;
            try
            {
                // The two-digit year is prefixed with "20"; an impossible month or day throws and
                // returns null.
                entry.timestamp = new DateTime(int.Parse("20" + deencryptedMetadata.Substring(80, 2)), int.Parse(deencryptedMetadata.Substring(82, 2)), int.Parse(deencryptedMetadata.Substring(84, 2)));
            }
            catch { return null; }
            return entry; 
        }
    }
}
