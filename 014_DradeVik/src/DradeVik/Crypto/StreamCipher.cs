using System;
using System.Security.Cryptography;

namespace DradeVik.Crypto
{
    /// <summary>
    /// A block cipher as the stream cipher uses it: its key sizes, its block size and the
    /// encryption of one block under a key.
    /// </summary>
    public interface IBlockCipher
    {
        /// <summary>
        /// Key sizes the cipher takes, in bytes, smallest first.
        /// </summary>
        int[] KeySizesInBytes();

        int BlockSizeInBytes();

        /// <summary>
        /// Encrypts the block at input[inOff] into output[outOff] under key.
        /// </summary>
        void EncryptBlock(byte[] key, byte[] input, int inOff, byte[] output, int outOff);
    }

    /// <summary>
    /// AES (Rijndael with 16-byte blocks): keys of 16, 24 or 32 bytes.
    /// </summary>
    public class Aes : IBlockCipher
    {
        public int[] KeySizesInBytes()
        {
            return new int[] { 16, 24, 32 };
        }

        public int BlockSizeInBytes()
        {
            return 16;
        }

        public void EncryptBlock(byte[] key, byte[] input, int inOff, byte[] output, int outOff)
        {
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                using (ICryptoTransform enc = aes.CreateEncryptor(key, null))
                {
                    enc.TransformBlock(input, inOff, BlockSizeInBytes(), output, outOff);
                }
            }
        }
    }

    /// <summary>
    /// State of one stream: cipher, key, feedback register and the position in its current
    /// key-stream block. Successive Encode calls on one context go on with the same stream, so
    /// data encoded in pieces decodes in other pieces.
    /// </summary>
    public class StreamCtx
    {
        internal IBlockCipher Cipher;
        internal byte[] Key;
        internal byte[] Register;
        internal byte[] KeyStream;
        internal int Position;
    }

    /// <summary>
    /// A block cipher run as a stream cipher in cipher feedback mode (CFB, a full block fed back):
    /// each byte is XORed with the encrypted register, and the cipher text byte goes back into
    /// the register. Encrypting and decrypting differ only in which byte is fed back.
    /// </summary>
    public static class StreamCipher
    {
        public const int ENCRYPT = 1;
        public const int DECRYPT = 0;

        /// <summary>
        /// A new stream starting at iv (one block) under key.
        /// </summary>
        public static StreamCtx MakeStreamCtx(IBlockCipher cipher, byte[] key, byte[] iv)
        {
            int blockSize = cipher.BlockSizeInBytes();
            if (iv.Length != blockSize)
                throw new ArgumentException("iv must be one block long", "iv");

            StreamCtx ctx = new StreamCtx();
            ctx.Cipher = cipher;
            ctx.Key = (byte[])key.Clone();
            ctx.Register = (byte[])iv.Clone();
            ctx.KeyStream = new byte[blockSize];
            // the first byte needs a fresh key-stream block
            ctx.Position = blockSize;
            return ctx;
        }

        /// <summary>
        /// Encrypts (mode ENCRYPT) or decrypts (mode DECRYPT) data, going on from where the last
        /// call on ctx stopped. Returns a new array of the same length.
        /// </summary>
        public static byte[] Encode(StreamCtx ctx, byte[] data, int mode)
        {
            byte[] result = new byte[data.Length];
            int blockSize = ctx.Register.Length;

            for (int i = 0; i < data.Length; i++)
            {
                if (ctx.Position == blockSize)
                {
                    ctx.Cipher.EncryptBlock(ctx.Key, ctx.Register, 0, ctx.KeyStream, 0);
                    ctx.Position = 0;
                }

                result[i] = (byte)(data[i] ^ ctx.KeyStream[ctx.Position]);
                // the register takes the cipher text: the output when encrypting, the input when decrypting
                ctx.Register[ctx.Position] = (mode == ENCRYPT) ? result[i] : data[i];
                ctx.Position++;
            }

            return result;
        }
    }
}
