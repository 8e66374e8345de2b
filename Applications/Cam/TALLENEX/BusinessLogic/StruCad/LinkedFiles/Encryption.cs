/*
 * Derives symmetric keys from a password by chained hashing, uses them to encrypt and decrypt
 * text, and builds signatures by hashing a string or a file and then encrypting the base64 hash.
 * SymmetricEncryptString is the shared core: SignString, WriteFileSignatureToFile and
 * VerifyFileSignature all pass their hash through it. The key and IV depend only on the password
 * and the hash count, so the same input with the same settings gives the same ciphertext.
 * Verification therefore recomputes the signature and compares strings. File signatures start from
 * HashFile's chained SHA-512 digest, and VerifyStruCadSignature reads the expected value from an
 * embedded resource. Failures come back as an out flag or an enum value rather than an exception,
 * and crypto objects are cleared in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace TALLENEX.BusinessLogic.StruCad.LinkedFiles
{
    // Contains a number of methods to encrypt, decrypt and sign strings,
    // and to hash and sign files.
    internal static class Encryption
    {
        #region FUNCTIONS FOR ENCRYPTING / DECRYPTING STRINGS

        /// <summary>
        /// Encrypts the text of encryptStr64 with Rijndael, using the RijndaelManaged defaults of
        /// CBC mode and PKCS7 padding, and returns the ciphertext as base64. The input is written
        /// as text and is not base64-decoded. An empty input or password, or a zero hash count,
        /// returns an empty string with bSuccess false. Any exception during the work also clears
        /// bSuccess and gives an empty string.
        /// </summary>
        internal static string SymmetricEncryptString(string encryptStr64, string encryptPassword, int numHashes, out bool bSuccess)
        {
            bSuccess = false;
            string EncryptedStr64 = string.Empty;

            if (String.IsNullOrEmpty(encryptStr64))
                return EncryptedStr64;
            if (String.IsNullOrEmpty(encryptPassword))
                return EncryptedStr64;
            if (numHashes == 0)
                return EncryptedStr64;

            // bSuccess is set here, before the work starts, so that only the catch block can clear
            // it again.
            bSuccess = true;
            // The UTF-16 bytes of the password seed the hash chain. SymmetricDecryptString uses
            // the same encoding, so both methods derive identical keys.
            byte[] encryptPasswordBytes = Encoding.Unicode.GetBytes(encryptPassword);

            SHA256 sha256Hash = null;
            MD5 md5 = null;
            RijndaelManaged rijndaelManaged = null;
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamWriter streamWriter = null;

            try
            {
                sha256Hash = new SHA256Managed();
                byte[] byteHashVal32 = null;
                // Each digest is fed back in numHashes times. With numHashes 2 the key is
                // SHA256(SHA256(passwordBytes)), which is 32 bytes and so selects a 256-bit key.
                for (int i = numHashes; i != 0; i--)
                {
                    byteHashVal32 = sha256Hash.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = byteHashVal32;
                }

                md5 = new MD5CryptoServiceProvider();
                byte[] byteHashVal16 = null;
                // encryptPasswordBytes now holds the final SHA-256 digest, so the MD5 chain starts
                // from that digest, not from the password. MD5 yields the 16 bytes that Rijndael's
                // default 128-bit block needs as an IV.
                for (int i = numHashes; i != 0; i--)
                {
                    byteHashVal16 = md5.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = byteHashVal16;
                }

                rijndaelManaged = new RijndaelManaged();
                rijndaelManaged.Key = byteHashVal32;
                rijndaelManaged.IV = byteHashVal16;

                ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                // StreamWriter's default UTF-8 encoding turns the string into the plaintext bytes
                // that the encryptor receives.
                streamWriter = new StreamWriter(cryptoStream);

                streamWriter.Write(encryptStr64);
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                // Closing the writer and the crypto stream flushes the final padded block into
                // memoryStream. The buffer is read after this block, so it includes that last
                // block.
                try
                {
                    if (streamWriter != null)
                        streamWriter.Close();
                    if (cryptoStream != null)
                        cryptoStream.Close();
                    if (memoryStream != null)
                        memoryStream.Close();
                }
                catch { }
                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
                if (sha256Hash != null)
                    sha256Hash.Clear();
                if (md5 != null)
                    md5.Clear();
            }

            if (bSuccess)
            {
                // MemoryStream.ToArray still returns the contents after the stream is closed,
                // which is why the buffer can be read after the finally block.
                byte[] encStrBuff = memoryStream.ToArray();

                EncryptedStr64 = Convert.ToBase64String(encStrBuff);
            }

            return EncryptedStr64;
        }

        /// <summary>
        /// Reverses SymmetricEncryptString: it base64-decodes decryptStr64, derives the same key
        /// and IV from the password and numHashes, and reads the decrypted bytes back as text.
        /// decryptedStr is assigned only when ReadToEnd completes. Invalid base64 or a failed
        /// decryption therefore leaves bSuccess false and returns an empty string.
        /// </summary>
        internal static string SymmetricDecryptString(string decryptStr64, string encryptPassword, int numHashes, out bool bSuccess)
        {
            bSuccess = false;
            string decryptedStr = string.Empty;

            if (String.IsNullOrEmpty(decryptStr64))
                return decryptedStr;
            if (String.IsNullOrEmpty(encryptPassword))
                return decryptedStr;
            if (numHashes == 0)
                return decryptedStr;

            bSuccess = true;

            SHA256 sha256Hash = null;
            MD5 md5 = null;
            RijndaelManaged rijndaelManaged = null;
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader streamReader = null;

            try
            {
                byte[] decryptStrBytes = Convert.FromBase64String(decryptStr64);
                byte[] encryptPasswordBytes = Encoding.Unicode.GetBytes(encryptPassword);

                sha256Hash = new SHA256Managed();
                byte[] byteHashVal32 = null;
                // The derivation must match SymmetricEncryptString exactly: encoding, hash order
                // and counts. Any change there must be made here too, or ciphertext produced there
                // no longer decrypts.
                for (int i = numHashes; i != 0; i--)
                {
                    byteHashVal32 = sha256Hash.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = byteHashVal32;
                }

                md5 = new MD5CryptoServiceProvider();
                byte[] byteHashVal16 = null;
                for (int i = numHashes; i != 0; i--)
                {
                    byteHashVal16 = md5.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = byteHashVal16;
                }

                rijndaelManaged = new RijndaelManaged();
                rijndaelManaged.Key = byteHashVal32;
                rijndaelManaged.IV = byteHashVal16;

                ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);

                memoryStream = new MemoryStream(decryptStrBytes);
                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                streamReader = new StreamReader(cryptoStream);

                // Padding is checked when the last block is read, so a wrong key or hash count
                // normally shows up here as an exception.
                decryptedStr = streamReader.ReadToEnd();
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                try
                {
                    if (streamReader != null)
                        streamReader.Close();
                    if (cryptoStream != null)
                        cryptoStream.Close();
                    if (memoryStream != null)
                        memoryStream.Close();
                }
                catch { }

                if (rijndaelManaged != null)
                    rijndaelManaged.Clear();
                if (sha256Hash != null)
                    sha256Hash.Clear();
                if (md5 != null)
                    md5.Clear();
            }

            return decryptedStr;
        }

        // Decrypts a string using the RC2 algorithm
        internal static string SymmetricRC2Decrypt(string decryptStr64, string encryptPassword, int numHashes, out bool bSuccess)
        {
            // This method reverses the order used by the Rijndael pair: the key comes from an MD5
            // chain and the IV from a SHA-256 chain. Any ciphertext it reads must have been made
            // with the same derivation.
            bSuccess = false;
            string decryptedStr = string.Empty;

            // Lengths are read directly, so only empty strings reach these early returns.
            if (decryptStr64.Length == 0)
                return decryptedStr;
            if (encryptPassword.Length == 0)
                return decryptedStr;
            if (numHashes == 0)
                return decryptedStr;

            bSuccess = true;

            MD5CryptoServiceProvider md5CryptoServiceProvider = null;
            SHA256 sha256Hash = null;
            RC2CryptoServiceProvider rc2CryptoServiceProvider = null;
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader streamReader = null;

            try
            {
                byte[] decryptStrBytes = Convert.FromBase64String(decryptStr64);
                byte[] encryptPasswordBytes = Encoding.Unicode.GetBytes(encryptPassword);

                md5CryptoServiceProvider = new MD5CryptoServiceProvider();
                byte[] md5HashBytes = null;
                // Chaining MD5 numHashes times over the password bytes gives a 16-byte, 128-bit
                // RC2 key.
                for (int i = numHashes; i != 0; i--)
                {
                    md5HashBytes = md5CryptoServiceProvider.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = md5HashBytes;
                }

                sha256Hash = new SHA256Managed();
                byte[] shaHashBytes = null;
                // The SHA-256 chain starts from the final MD5 digest, which encryptPasswordBytes
                // now holds.
                for (int i = numHashes; i != 0; i--)
                {
                    shaHashBytes = sha256Hash.ComputeHash(encryptPasswordBytes);
                    encryptPasswordBytes = shaHashBytes;
                }

                // RC2 has an 8-byte block, so the IV is bytes 2 through 9 of the last 32-byte
                // SHA-256 digest. The index i + 2 therefore stays in range.
                byte[] encryptIVBytes = new byte[8];
                for (Int32 i = 0; i < 8; i++)
                    encryptIVBytes[i] = shaHashBytes[i + 2];

                rc2CryptoServiceProvider = new RC2CryptoServiceProvider();
                rc2CryptoServiceProvider.Key = md5HashBytes;
                rc2CryptoServiceProvider.IV = encryptIVBytes;

                ICryptoTransform decryptor = rc2CryptoServiceProvider.CreateDecryptor(rc2CryptoServiceProvider.Key, rc2CryptoServiceProvider.IV);

                memoryStream = new MemoryStream(decryptStrBytes);
                cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                streamReader = new StreamReader(cryptoStream);

                decryptedStr = streamReader.ReadToEnd();
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                try
                {
                    if (streamReader != null)
                        streamReader.Close();
                    if (cryptoStream != null)
                        cryptoStream.Close();
                    if (memoryStream != null)
                        memoryStream.Close();
                }
                catch { }

                if (rc2CryptoServiceProvider != null)
                    rc2CryptoServiceProvider.Clear();
                if (sha256Hash != null)
                    sha256Hash.Clear();
                if (md5CryptoServiceProvider != null)
                    md5CryptoServiceProvider.Clear();
            }

            return decryptedStr;
        }
        #endregion

        // Function to generate a SHA256 hash from an existing string, then encrypt the hash
        internal static string SignString(string originalStr64, string encryptPassword, int numHashes, out bool bSuccess)
        {
            // originalStr64 is base64-decoded before hashing. Input that is not valid base64
            // throws inside the try, which clears bSuccess.
            bSuccess = false;
            string signedStr = string.Empty;

            if (originalStr64.Length == 0)
                return signedStr;
            if (encryptPassword.Length == 0)
                return signedStr;
            if (numHashes == 0)
                return signedStr;

            bSuccess = true;

            SHA256 sha256Hash = null;

            try
            {
                byte[] lowCaseStringBytes = Convert.FromBase64String(originalStr64);

                sha256Hash = new SHA256Managed();
                byte[] shaHash = null;
                // SHA-256 is applied numHashes times. With numHashes 3 the result is
                // SHA256(SHA256(SHA256(bytes))).
                for (int i = numHashes; i != 0; i--)
                {
                    shaHash = sha256Hash.ComputeHash(lowCaseStringBytes);
                    lowCaseStringBytes = shaHash;
                }

                string shaHashStr = Convert.ToBase64String(shaHash);
                // The encrypt call overwrites bSuccess, so the returned flag reports that step.
                // The same password and count encrypt the same hash to the same text, which is
                // what VerifyStringSignature depends on.
                signedStr = Encryption.SymmetricEncryptString(shaHashStr, encryptPassword, numHashes, out bSuccess);
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                if (sha256Hash != null)
                    sha256Hash.Clear();
            }

            return signedStr;
        }

        /// <summary>
        /// Results of VerifyStringSignature. ErrorGeneratingSignature covers every failure inside
        /// SignString, including empty arguments and invalid base64.
        /// </summary>
        internal enum StringSignatureCheck
        {
            SignatureOK,
            ErrorGeneratingSignature,
            SignaturesNotEqual,
        }

        // Function to verify whether verifyStr matches the encrypted hash of the original string signature
        internal static StringSignatureCheck VerifyStringSignature(string verifyStr64, string signatureStr64, string encryptPassword, int numHashes)
        {
            // Recomputes the signature of verifyStr64 with the given password and count, then
            // compares it with signatureStr64.
            bool bSuccess = false;
            string verifySigStr = SignString(verifyStr64, encryptPassword, numHashes, out bSuccess);
            if (!bSuccess)
                return StringSignatureCheck.ErrorGeneratingSignature;

            // String equality is ordinal and case-sensitive, so the two base64 texts must match
            // character for character.
            if (verifySigStr == signatureStr64)
                return StringSignatureCheck.SignatureOK;

            return StringSignatureCheck.SignaturesNotEqual;
        }

        #region FUNCTIONS FOR FILE HASHING / VERIFCATION / SIGNING
        /// <summary>
        /// Returns the base64 of SHA-512 applied numHashes times, first to the file's bytes and
        /// then to each digest in turn. An empty path, zero hashes, a missing file or a read error
        /// leaves bSuccess false and returns an empty string.
        /// </summary>
        internal static string HashFile(string filePath, int numHashes, out bool bSuccess)
        {
            bSuccess = false;
            string fileHashBase64 = string.Empty;

            if (filePath == null || filePath.Length == 0)
                return fileHashBase64;
            if (numHashes == 0)
                return fileHashBase64;

            bSuccess = true;

            SHA512 sha512 = null;
            FileStream fileStream = null;

            if (!File.Exists(filePath))
            {
                bSuccess = false;
                return fileHashBase64;
            }

            try
            {
                sha512 = new SHA512Managed();
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // The whole file is read into memory before it is hashed.
                byte[] fileBytes = File.ReadAllBytes(filePath);
                byte[] fileHashValue = sha512.ComputeHash(fileBytes);
                // One hash is already done, so the loop runs numHashes - 1 more times. With
                // numHashes 4 the digest is hashed three more times.
                numHashes--;

                // Now run the same operations on the hash result a number of times
                while (numHashes > 0)
                {
                    byte[] tempHashValue = sha512.ComputeHash(fileHashValue);
                    fileHashValue = tempHashValue;
                    --numHashes;
                }

                // A 64-byte SHA-512 digest encodes to 88 base64 characters.
                fileHashBase64 = Convert.ToBase64String(fileHashValue, 0, fileHashValue.Length);
            }
            catch // Not valid
            {
                bSuccess = false;
            }
            finally
            {
                if (sha512 != null)
                    sha512.Clear();
                if (fileStream != null)
                    fileStream.Close();
            }

            return fileHashBase64;
        }

        /// <summary>
        /// Performs the same chained SHA-512 as HashFile, but on an in-memory buffer and without
        /// argument checks. A numHashes of zero or less still hashes once. A null buffer makes
        /// ComputeHash throw; that is caught, so bSuccess is false and an empty string is returned.
        /// </summary>
        internal static string HashBytes(byte[] bytesToHash, int numHashes, out bool bSuccess)
        {
            bSuccess = true;
            string subFileBase64 = string.Empty;
            SHA512 sha512 = null;

            try
            {
                sha512 = new SHA512Managed();
                byte[] fileHashValue = sha512.ComputeHash(bytesToHash);
                numHashes--;

                // Now run the same operations on the hash result a number of times
                while (numHashes > 0)
                {
                    byte[] tempHashValue = sha512.ComputeHash(fileHashValue);
                    fileHashValue = tempHashValue;
                    --numHashes;
                }

                subFileBase64 = Convert.ToBase64String(fileHashValue, 0, fileHashValue.Length);
            }
            catch // Not valid
            {
                bSuccess = false;
            }
            finally
            {
                if (sha512 != null)
                    sha512.Clear();
            }

            return subFileBase64;
        }

        /// <summary>
        /// Results returned by WriteFileSignatureToFile. Each failure value corresponds to one
        /// early return there.
        /// </summary>
        internal enum WriteSignature
        {
            SignatureWrittenOK,
            FileNotFound,
            InvalidFilePath,
            InvalidNumberOfHashes,
            InvalidEncryptionPassword,
            InvalidOutDirectory,
            InvalidFileName,
            ErrorGeneratingHash,
            ErrorEncryptingHash,
            ErrorWritingFile,
        }

        /// <summary>
        /// Hashes the file with HashFile, encrypts that base64 hash with SymmetricEncryptString,
        /// and writes the result as the only content of a read-only .sig file. The checks run in a
        /// fixed order and the first failure is returned. The file is written only after hashing
        /// and encryption have both succeeded.
        /// </summary>
        internal static WriteSignature WriteFileSignatureToFile(string filePath, string outFileDirectory, string newFileName, string encryptPassword, int numHashes)
        {
            bool bSuccess = false;

            if (filePath == null || filePath.Length == 0)
                return WriteSignature.InvalidFilePath;
            if (outFileDirectory == null || outFileDirectory.Length == 0)
                return WriteSignature.InvalidOutDirectory;
            if (encryptPassword == null || encryptPassword.Length == 0)
                return WriteSignature.InvalidEncryptionPassword;
            if (numHashes == 0)
                return WriteSignature.InvalidNumberOfHashes;
            if (!File.Exists(filePath))
                return WriteSignature.FileNotFound;

            // First get the filename without path and extension - used as the base of the signature file name
            string fileNameWoPath = string.Empty;
            try
            {
                // Path methods can throw on characters that are invalid in a path. That case is
                // reported as InvalidFileName.
                fileNameWoPath = Path.GetFileNameWithoutExtension(filePath);
            }
            catch
            {
                return WriteSignature.InvalidFileName;
            }

            // A file named only by an extension, such as .dxf, has an empty base name and is
            // rejected here.
            if (fileNameWoPath == null || fileNameWoPath.Length == 0)
                return WriteSignature.InvalidFileName;

            string fileHash = HashFile(filePath, numHashes, out bSuccess);
            if (!bSuccess)
                return WriteSignature.ErrorGeneratingHash;

            string encrFileHash = Encryption.SymmetricEncryptString(fileHash, encryptPassword, numHashes, out bSuccess);
            if (!bSuccess)
                return WriteSignature.ErrorEncryptingHash;

            string sigFileName = string.Empty;
            // Only a null newFileName selects the source's base name. The original extension is
            // kept and .sig is appended, so part.dxf written to directory sigs becomes sigs, a
            // separator, then part.dxf.sig. An empty newFileName takes the else branch and gives a
            // name made of the extension plus .sig.
            if (newFileName == null)            // Create a new signature file with the same name as the original file
                sigFileName = outFileDirectory + Path.DirectorySeparatorChar + fileNameWoPath + Path.GetExtension(filePath) + ".sig";
            else      // Create a new signature file with a new name
                sigFileName = outFileDirectory + Path.DirectorySeparatorChar + newFileName + Path.GetExtension(filePath) + ".sig";

            FileStream fsSignature = null;
            TextWriter twSignature = null;

            try
            {
                // Creates the output directory if it is missing; an existing directory is left
                // unchanged.
                Directory.CreateDirectory(Path.GetDirectoryName(sigFileName));
                // Signature files are marked read-only below, and File.Create cannot overwrite a
                // read-only file, so the attribute is cleared first.
                if (File.Exists(sigFileName))
                    File.SetAttributes(sigFileName, FileAttributes.Normal);

                fsSignature = File.Create(sigFileName);
                twSignature = new StreamWriter(fsSignature);

                twSignature.Write(encrFileHash);

                File.SetAttributes(sigFileName, FileAttributes.ReadOnly);
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                if (twSignature != null)
                    twSignature.Close();
                if (fsSignature != null)
                    fsSignature.Close();
            }

            // bSuccess was last set true by the encryption step, so it is false here only if the
            // write block threw.
            if (!bSuccess)
                return WriteSignature.ErrorWritingFile;

            return WriteSignature.SignatureWrittenOK;
        }

        /// <summary>
        /// Results of VerifyFileSignature and VerifyStruCadSignature. VerifyStruCadSignature adds
        /// FilenotFound and ErrorGettingSignatureFromResource before it delegates.
        /// </summary>
        internal enum FileSignatureCheck
        {
            SignatureOK,
            FilenotFound,
            InvalidFilePath,
            InvalidNumberOfHashes,
            InvalidSignature,
            ErrorGeneratingHash,
            ErrorEncryptingHash,
            ErrorGettingSignatureFromResource,
            SignaturesNotEqual,
        }

        /// <summary>
        /// Recomputes the encrypted hash the same way WriteFileSignatureToFile produces it and
        /// compares it with signature. A match is possible only with the same password and
        /// numHashes that produced the signature. A missing file is reported as
        /// ErrorGeneratingHash, and an empty password as ErrorEncryptingHash, because neither is
        /// checked here.
        /// </summary>
        internal static FileSignatureCheck VerifyFileSignature(string filePath, string signature, string encryptPassword, int numHashes)
        {
            bool bSuccess = false;

            if (numHashes == 0)
                return FileSignatureCheck.InvalidNumberOfHashes;
            if (filePath == null || filePath.Length == 0)
                return FileSignatureCheck.InvalidFilePath;
            if (signature == null || signature.Length == 0)
                return FileSignatureCheck.InvalidSignature;

            string fileHash = HashFile(filePath, numHashes, out bSuccess);
            if (!bSuccess)
                return FileSignatureCheck.ErrorGeneratingHash;

            string encrFileHash = Encryption.SymmetricEncryptString(fileHash, encryptPassword, numHashes, out bSuccess);
            if (!bSuccess)
                return FileSignatureCheck.ErrorEncryptingHash;

            if (encrFileHash == signature)
                return FileSignatureCheck.SignatureOK;

            return FileSignatureCheck.SignaturesNotEqual;
        }

        /// <summary>
        /// Verifies filePath against a signature stored as the first line of an embedded resource.
        /// It uses a fixed count of four hashes and the file's lowercase name, extension included,
        /// as the password.
        /// </summary>
        internal static FileSignatureCheck VerifyStruCadSignature(string filePath, string manifest, System.Reflection.Assembly assembly)
        {
            if (!File.Exists(filePath))
                return FileSignatureCheck.FilenotFound;

            string verifyFilename = Path.GetFileName(filePath).ToLower();
            int numHashes = 4;

            StreamReader signatureReader = null;
            string signatureStr64 = string.Empty;
            bool bSuccess = true;

            try
            {
                // GetManifestResourceStream returns null for an unknown resource name, which makes
                // the StreamReader constructor throw. Both that case and an empty resource end in
                // the catch.
                signatureReader = new StreamReader(assembly.GetManifestResourceStream(manifest));
                // An empty resource throws on purpose, so it is reported the same way as a missing
                // resource.
                if (signatureReader.Peek() != -1)
                    signatureStr64 = signatureReader.ReadLine();
                else
                    throw new Exception();
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                if (signatureReader != null)
                    signatureReader.Close();
            }

            if (!bSuccess)
                return FileSignatureCheck.ErrorGettingSignatureFromResource;

            // The lowercase file name fills the encryptPassword parameter. A stored signature
            // matches only if it was made with that name as the password and four hashes, so
            // renaming the file changes the expected value.
            FileSignatureCheck fsc = VerifyFileSignature(filePath, signatureStr64, verifyFilename, numHashes);

            return fsc;
        }
        #endregion
    }
}
