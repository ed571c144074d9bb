/*
 * Encrypts and decrypts text with Triple DES in ECB mode and PKCS7 padding, using the 16-byte MD5
 * hash of the stored key string as the cipher key. Encrypt turns UTF-8 text into Base64 ciphertext
 * and Decrypt reverses it, so both sides need the same key string, set by a constructor or cKey
 * before the call.
 */
namespace HiddenKey {
    using System;
    using System.Text;
    using System.Security.Cryptography;

    public class cHKey
    {
        private string key;
        public cHKey(string sKey) {
            key = sKey;
        }
        public cHKey()
        {
            key = "";
        }
        /// <summary>
        /// Replaces the key and returns it; the next Encrypt or Decrypt call hashes this new value.
        /// </summary>
        public string cKey(string K)
        {
            return key = (K);
        }
        public string Encrypt(string data) 	{
            byte[] keyArray;
            byte[] Arreglo_a_Cifrar = UTF8Encoding.UTF8.GetBytes(data);
            
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

            // MD5 gives 16 bytes, which Triple DES accepts as a two-part key, so a given key
            // string always yields the same cipher key.
            keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
            hashmd5.Clear();			
			
            TripleDESCryptoServiceProvider EncriptarTripleDes = new TripleDESCryptoServiceProvider();				
			//Asignamos la llave privada al objeto Encriptador
            EncriptarTripleDes.Key = keyArray;						
			//Definimos el Modo de Encriptacion
            EncriptarTripleDes.Mode = CipherMode.ECB;
            // ECB uses no IV, so the same text and key always give the same Base64 output.
            EncriptarTripleDes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = EncriptarTripleDes.CreateEncryptor();
            //Arreglo de Bytes donde se guardara la cadena Cifrada
            byte[] ArregloResultado = cTransform.TransformFinalBlock(Arreglo_a_Cifrar, 0, Arreglo_a_Cifrar.Length);

            EncriptarTripleDes.Clear();

            //Se regresa el resultado en forma de una cadena
            return Convert.ToBase64String(ArregloResultado, 0, ArregloResultado.Length);	
		}
        public string Decrypt(string data) {
            byte[] keyArray;
            // Throws FormatException when data is not valid Base64.
            byte[] Array_a_Descifrar = Convert.FromBase64String(data);

            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

            keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
            hashmd5.Clear();

            TripleDESCryptoServiceProvider DesEncriptador = new TripleDESCryptoServiceProvider();
            DesEncriptador.Key = keyArray;			//Se asigna la llave privada
            DesEncriptador.Mode = CipherMode.ECB;
            DesEncriptador.Padding = PaddingMode.PKCS7;

            // With a different key the padding check usually fails and TransformFinalBlock throws
            // CryptographicException.
            ICryptoTransform cTransform = DesEncriptador.CreateDecryptor();
            //Variable que guardara el resultado de descifrado
			byte[] resultArray = cTransform.TransformFinalBlock(Array_a_Descifrar, 0, Array_a_Descifrar.Length);

            DesEncriptador.Clear();

            return UTF8Encoding.UTF8.GetString(resultArray);

        }
    }
}
