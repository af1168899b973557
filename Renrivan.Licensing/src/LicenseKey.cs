/*
 * Represents a product key of 30 symbols drawn from a 32-character alphabet, written as six
 * dash-separated groups of five, such as "ABCDE-23456-...". NewKey fills the symbols from a
 * cryptographic random source and Parse reads the text form back. Both pass raw bytes through the
 * constructor, which reduces each byte to an alphabet index. Equality and hashing compare those
 * indexes.
 */
namespace Renrivan.Licensing
{
    using System;
    using System.Security.Cryptography;
    
    public sealed class LicenseKey : IEquatable<LicenseKey>
    {
        /// <summary>
        /// Must be a multiple of BlockLength: 30 / 5 gives the six groups that Parse expects and
        /// ToString writes.
        /// </summary>
        const int KeyLength = 30;
        const int BlockLength = 5;
        
        /// <summary>
        /// Thirty-two symbols; the count matters because the constructor reduces bytes modulo it
        /// and ToString indexes into it.
        /// </summary>
        static readonly char[] KeyValues = new[]
        {
            'A', 'B', 'C', 'D', 'E',
            'F', 'G', 'H', 'I', 'J',
            'K', 'M', 'N', 'P', 'Q',
            'R', 'S', 'T', 'U', 'V',
            'W', 'X', 'Y', 'Z', '2',
            '3', '4', '5', '6', '7',
            '8', '9'
        };

        byte[] _key;

        internal LicenseKey(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            
            if (value.Length != KeyLength)
            {
                throw new ArgumentException("Invalid key.", "value");
            }

            byte[] buffer = new byte[KeyLength];
            // Copying first leaves the caller's array untouched while the copy is reduced.
            Array.Copy(value, buffer, KeyLength);
            
            for (int i = 0; i < buffer.Length; i++)
            {
                // 256 is a multiple of 32, so random bytes spread evenly over the alphabet: 200 %
                // 32 gives 8, the symbol 'I'. Indexes from Parse are already below 32 and pass
                // through unchanged.
                buffer[i] = (byte)(buffer[i] % KeyValues.Length);
            }
            
            _key = buffer;
        }

        public static LicenseKey NewKey()
        {
            byte[] buffer = new byte[KeyLength];
            RandomNumberGenerator generator = new RNGCryptoServiceProvider();
            
            generator.GetBytes(buffer);
            
            return new LicenseKey(buffer);
        }

        public static LicenseKey Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }
            
            string[] blocks = value.Split('-');
            
            if (blocks.Length != (KeyLength / BlockLength))
            {
                throw new ArgumentException("Invalid key.", "value");
            }
            
            byte[] buffer = new byte[KeyLength];
            
            for (int i = 0; i < blocks.Length; i++)
            {
                if (blocks[i].Length != BlockLength)
                {
                    throw new ArgumentException("Invalid key.", "value");
                }

                for (int j = 0; j < BlockLength; j++)
                {
                    // The match is exact and case-sensitive, so a lowercase letter or a character
                    // outside the table throws.
                    int index = Array.IndexOf(KeyValues, blocks[i][j]);

                    if (index < 0)
                    {
                        throw new ArgumentException("Invalid key.", "value");
                    }
                    
                    // Stores the alphabet position rather than the character code, which is the
                    // form the constructor and ToString use.
                    buffer[i * BlockLength + j] = (byte)index;
                }
            }
            
            return new LicenseKey(buffer);
        }
        
        public override string ToString()
        {
            string[] blocks = new string[KeyLength / BlockLength];
            
            for (int i = 0; i < blocks.Length; i++)
            {
                char[] block = new char[BlockLength];
                
                for (int j = 0; j < BlockLength; j++)
                {
                    byte index = _key[i * BlockLength + j];

                    block[j] = KeyValues[index];
                }
                
                blocks[i] = new string(block);
            }
            
            return string.Join("-", blocks);
        }
        
        public static bool operator ==(LicenseKey left, LicenseKey right)
        {
            if ((object)left == null)
            {
                return (object)right == null;
            }
            
            if ((object)right == null)
            {
                return (object)left == null;
            }
            
            return left.Equals(right);
        }

        public static bool operator !=(LicenseKey left, LicenseKey right)
        {
            return !(left == right);
        }
        
        public bool Equals(LicenseKey other)
        {
            if (other == null)
            {
                return false;
            }
            
            // The constructor makes every key exactly KeyLength entries long, so no length check
            // is needed here.
            for (int i = 0; i < KeyLength; i++)
            {
                if (_key[i] != other._key[i])
                {
                    return false;
                }
            }
            
            return true;
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LicenseKey);
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // The ceiling of log2(30) is 5 bits. Shift counts wrap at 32, so index 7 shifts by 35
            // and lands at bit 3.
            int bits = (int)Math.Ceiling(Math.Log(KeyLength, 2));
            
            for (int i = 0; i < KeyLength; i++)
            {
                hashCode ^= _key[i] << (i * bits);
            }
            
            return hashCode;
        }
    }
}
