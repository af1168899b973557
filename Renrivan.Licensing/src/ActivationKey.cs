/*
 * Holds an RSA signature as a byte array and converts it to and from colon-separated hexadecimal
 * text such as "0A:FF". Equality is by byte value. ActivationManager wraps each signature it
 * creates in one of these, and when verifying it reads the bytes back through LoadSignature.
 */
namespace Renrivan.Licensing
{
    using System;
    using System.Globalization;
    
    public sealed class ActivationKey : IEquatable<ActivationKey>
    {
        /// <summary>
        /// Stored as passed, not copied; LoadSignature hands out a copy instead.
        /// </summary>
        byte[] _signature;
        
        internal ActivationKey(byte[] signature)
        {
            if (signature == null)
            {
                throw new ArgumentNullException("signature");
            }
            
            _signature = signature;
        }
        
        /// <summary>
        /// Returns a fresh copy on each call, so a caller who changes the result leaves this key
        /// and its hash unchanged.
        /// </summary>
        internal byte[] LoadSignature()
        {
            byte[] result = new byte[_signature.Length];
            
            Array.Copy(_signature, result, result.Length);
            
            return result;
        }
        
        public static ActivationKey Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }
            
            // Each colon-separated piece becomes one byte: "0a:FF" gives {0x0A, 0xFF}. An empty
            // piece, as in "0A::FF", or a non-hex piece throws FormatException. A value above FF,
            // such as "100", throws OverflowException.
            string[] buffer = value.Split(':');
            byte[] data = new byte[buffer.Length];
            
            for (int i = 0; i < buffer.Length; i++)
            {
                data[i] = byte.Parse(buffer[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            
            return new ActivationKey(data);
        }
        
        public override string ToString()
        {
            string[] buffer = new string[_signature.Length];
            
            for (int i = 0; i < buffer.Length; i++)
            {
                // Always writes two uppercase digits, so {0x0A, 0xFF} prints as "0A:FF", and Parse
                // reads that back to the same bytes.
                buffer[i] = _signature[i].ToString("X2", CultureInfo.InvariantCulture);
            }
            
            return string.Join(":", buffer);
        }
        
        public static bool operator ==(ActivationKey left, ActivationKey right)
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
        
        public static bool operator !=(ActivationKey left, ActivationKey right)
        {
            return !(left == right);
        }

        public bool Equals(ActivationKey other)
        {
            // This calls the overloaded ==, which casts both sides to object first, so it does not
            // recurse.
            if (other == null)
            {
                return false;
            }
            
            if (_signature.Length != other._signature.Length)
            {
                return false;
            }
            
            for (int i = 0; i < _signature.Length; i++)
            {
                if (_signature[i] != other._signature[i])
                {
                    return false;
                }
            }
            
            return true;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ActivationKey);
        }
        
        public override int GetHashCode()
        {
            int hashCode = 0;
            
            for (int i = 0; i < _signature.Length; i++)
            {
                // A shift count on an int uses only its low five bits, so byte 4 shifts by 32 and
                // lands on byte 0's bits. For example, {0x01, 0x02} hashes to 0x0201.
                hashCode ^= _signature[i] << (i * 8);
            }
            
            return hashCode;
        }
    }
}
