using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Provides encryption and decryption using the DES algorithm
/// </summary>
public class DESEncryption : IEncryption
{
    // Number of iterations used to generate the key
    private const int Iterations = 1000;

    /// <summary>
    /// Initializes a new instance of the <see cref="DESEncryption"/> class.
    /// </summary>
    public DESEncryption()
    {
    }

    /// <summary>
    /// Encrypts the specified plain text.
    /// </summary>
    /// <param name="plainText">The plain text.</param>
    /// <param name="password">The password.</param>
    /// <returns>Base64 encrypted string</returns>
    public string Encrypt(string plainText, string password)
    {
        // Only null is rejected, so an empty string still encrypts: the result is the 8-byte IV
        // plus one padding block, 16 bytes or 24 Base64 characters.
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }

        // An empty password is rejected too, with the same exception type as a null one.
        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("password");
        }

        // Create the DES encryption object
        var des = new DESCryptoServiceProvider();

        // Generate a random initialisation vector for this next encryption
        des.GenerateIV();

        // Generate the key from the password and initialisation vector
        var rfc2898 = new Rfc2898DeriveBytes(password, des.IV, Iterations);
        // Eight bytes is the DES key size. The IV doubles as the PBKDF2 salt, so TryDecrypt must
        // derive the key with the same salt, length and Iterations.
        var key = rfc2898.GetBytes(8);

        // Create a memory stream to store the encrypted data
        using (var memoryStream = new MemoryStream())
        {
            // Wrap the memory stream in a crypto stream
            using (var cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(key, des.IV), CryptoStreamMode.Write))
            {
                // Append the initialisation vector in plain text for use in the decryption
                memoryStream.Write(des.IV, 0, des.IV.Length);

                // Create a byte array initialised with the string to encrypt, then write it's contents to the crypto stream
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                // The IV went straight to the memory stream before any encrypted bytes, so the
                // output layout is IV first, then ciphertext.
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // The final padded block is only written here. Without this, ToArray below would
                // miss it. For example, 5 bytes of text pads to 8, giving 16 bytes in total.
                cryptoStream.FlushFinalBlock();

                // Return the encrypted string as Base64
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Tries the decryption of the cipher text using the password.
    /// </summary>
    /// <param name="cipherText">The cipher text.</param>
    /// <param name="password">The password.</param>
    /// <param name="plainText">The decrypted text.</param>
    /// <returns>
    /// If decryption was successful, returns true. Else returns false.
    /// </returns>
    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        // If the cipher text or password are null, return false
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            // Unlike Encrypt, bad input here returns false with an empty result instead of
            // throwing.
            plainText = string.Empty;
            return false;
        }

        // Bad Base64 and decryption errors such as invalid padding all end up in the catch and
        // return false.
        try
        {
            // Convert the incoming cipher text from Base64
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            // Create a stream to read in the byte array
            using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
            {
                // Create the DES encryption object
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                // Extract the initialisation vector from the encrypted data
                byte[] iv = new byte[8];
                // This moves the stream past the 8-byte IV, so the crypto stream reads only the
                // ciphertext.
                memoryStream.Read(iv, 0, iv.Length);

                // Generate the key from the password and initialisation vector
                Rfc2898DeriveBytes rfc2898 = new Rfc2898DeriveBytes(password, iv, Iterations);
                byte[] key = rfc2898.GetBytes(8);

                // Wrap the memory stream in a crypto stream
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    // Wrap the crypto stream in a stream reader
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        // Read the decrypted text from the stream reader, assign to the out parameter and return true
                        plainText = streamReader.ReadToEnd();
                        // StreamReader decodes UTF-8 by default, matching the encoding Encrypt
                        // uses.
                        return true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);

            // Decryption failure, return false
            plainText = string.Empty;
            return false;
        }
    }
}
