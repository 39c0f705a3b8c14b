/*
 * Encrypts and decrypts byte arrays in two independent ways. Encrypt and Decrypt wrap the .NET
 * AesManaged class and derive a 16-byte key by MD5-hashing the caller's key bytes; GenSecretKey
 * turns a Base64 file into those key bytes. Alongside them sits a table-driven block cipher on
 * little-endian 32-bit words: aes_setkey_enc or aes_setkey_dec expands a key into an aes_context,
 * and aes_crypt_ecb, aes_crypt_ecb_buf and aes_crypt_cbc run 16-byte blocks through it. Its lookup
 * tables and init flag are instance fields, built by the first setkey call on that object, so a
 * key must be set on the same instance before any crypt call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// Singleton AES Encryptor class that can encrypt and 
    /// decrypt using the AES Srandard 128bit encryption algorithm.
    /// </summary>
    public sealed class AES
    {
        /// <summary>
        /// Its ASCII bytes are MD5-hashed into the IV by both Encrypt and Decrypt, so changing this
        /// text makes data encrypted earlier undecryptable.
        /// </summary>
        private const string _IV = "stick some string in here";
        public AES()
        {
        }

        /// <summary>
        /// Created by the static initializer; the constructor is still public, so other AES objects
        /// can exist, each with its own table state.
        /// </summary>
        private static readonly AES _instance = new AES();
        /// <summary>
        /// Public accessor for singleton class
        /// </summary>
        public static AES Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Get the secret key from the path to the ppk file
        /// </summary>
        /// <param name="pKeyFilePath">Path to ppk file containing secret key</param>
        /// <returns>secret key as byte array</returns>
        public static byte[] GenSecretKey(string pKeyFilePath)
        {
            string Base64private;
            using(FileStream fs = new FileStream(pKeyFilePath, FileMode.Open,FileAccess.Read))
            using(StreamReader sr = new StreamReader(fs))
                Base64private = sr.ReadToEnd();
            
            // The whole file is read as text and Base64-decoded; a file that is not valid Base64
            // throws FormatException.
            return Convert.FromBase64String(Base64private);
        }

        /// <summary>
        /// Decrypts a cipher array with given AES key
        /// </summary>
        /// <param name="cipheredData">array of bytes containing cipher text</param>
        /// <param name="keybytes">AES key</param>
        /// <returns>array containing deciphered data</returns>
        public byte[] Decrypt(byte[] cipheredData, byte[] keybytes)
        {
            byte[] plain;
            // Mode and Padding stay at the AesManaged defaults, CBC and PKCS7, which are the
            // values Encrypt sets explicitly.
            var aes = new AesManaged();
            using (var hash = new MD5CryptoServiceProvider())
            {
                // MD5's HashSize is 128 bits, so key and block size both become 128.
                aes.KeySize = hash.HashSize;
                aes.BlockSize = hash.HashSize;
                // The IV depends only on the constant, so it is the same for every call.
                aes.IV = hash.ComputeHash(Encoding.ASCII.GetBytes(_IV));
                // Any key length maps to a 16-byte AES key: a 32-byte key file still yields
                // AES-128.
                aes.Key = hash.ComputeHash(keybytes);
            }

            using(var ms = new MemoryStream(cipheredData))
            using(var output = new MemoryStream())
            {
                // Reading through the CryptoStream decrypts in 4096-byte chunks until Read returns
                // 0; padding is checked and stripped at the final block, and a wrong key or
                // damaged input throws CryptographicException there.
                using(var CS = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    var buffer = new byte[4096];
                    int nWritten;
                    do
                    {
                        nWritten = CS.Read(buffer, 0, buffer.Length);
                        if(nWritten != 0)
                            output.Write(buffer,0,nWritten);
                    } while (nWritten != 0);
                }
                plain = output.ToArray();
            }
            aes.Dispose();
            return plain;
        }

        /// <summary>
        /// Encript a plaintext array with given AES key
        /// </summary>
        /// <param name="plainBytes">array of bytes containing plaintext</param>
        /// <param name="keybytes">AES key</param>
        /// <returns>array of bytes containing ciphered data</returns> 
        public byte[] Encrypt(byte[] plainBytes, byte[] keybytes)
        {
            byte[] cipherBytes;
            var aes = new AesManaged();
            using(var hash = new MD5CryptoServiceProvider()) 
            {
                aes.KeySize = hash.HashSize;
                aes.BlockSize = hash.HashSize;
                aes.IV = hash.ComputeHash(Encoding.ASCII.GetBytes(_IV));
                aes.Key = hash.ComputeHash(keybytes);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
            }            
            using(var ms = new MemoryStream())
            {
                // FlushFinalBlock adds PKCS7 padding, so output is the next multiple of 16
                // strictly above the input length: 20 bytes give 32, 16 give 32, empty input gives
                // 16.
                using(var CS = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    CS.Write(plainBytes, 0, plainBytes.Length);
                    CS.FlushFinalBlock();
                }
                // Disposing the CryptoStream also closes ms, but MemoryStream.ToArray still works
                // on a closed stream.
                cipherBytes = ms.ToArray();
            }
            aes.Dispose();
            return cipherBytes;
        }

        //AES specific functions and variables
        byte[] FSb = new byte[256];
        /// <summary>
        /// FSb and RSb are the forward and inverse S-boxes; each FT and RT table maps one byte to a
        /// whole word combining substitution with column mixing, each table being the previous one
        /// rotated left by 8 bits. All are filled by aes_gen_tables.
        /// </summary>
        uint[] FT0 = new uint[256];
        uint[] FT1 = new uint[256];
        uint[] FT2 = new uint[256];
        uint[] FT3 = new uint[256];
        byte[] RSb = new byte[256];
        uint[] RT0 = new uint[256];
        uint[] RT1 = new uint[256];
        uint[] RT2 = new uint[256];
        uint[] RT3 = new uint[256];
        /// <summary>
        /// Ten round constants, 1 doubled in GF(2^8) each step: 01, 02, 04, 08, 10, 20, 40, 80, 1B,
        /// 36.
        /// </summary>
        uint[] RCON = new uint[10];
        /// <summary>
        /// pow[i] is 3 raised to i in GF(2^8) and log inverts it, so MUL can multiply by adding
        /// logarithms.
        /// </summary>
        int[] pow = new int[256];
        int[] log = new int[256];
        /// <summary>
        /// Set to 1 after the tables are built; only aes_setkey_enc reads it.
        /// </summary>
        int aes_init_done = 0; 

        /// <summary>
        /// Packs four bytes from b[i] upward, lowest first: bytes 01 02 03 04 give 0x04030201.
        /// </summary>
        void GET_ULONG_LE( ref uint n, byte[] b, uint i )
        {
            n = ( (uint) (b[i]    )       )
              | ( (uint) (b[(i + 1)]) <<  8 )
              | ( (uint) (b[(i + 2)]) << 16 )
              | ( (uint) (b[(i + 3)]) << 24 );
        }

        /// <summary>
        /// The offset is a byte, which is enough for the 0, 4, 8 and 12 the block routine passes.
        /// </summary>
        void PUT_ULONG_LE( uint n, ref byte[] b, byte i)
        {
            b[i    ] = (byte) ( n       );
            b[i + 1] = (byte) ( n >>  8 );
            b[i + 2] = (byte) ( n >> 16 );
            b[i + 3] = (byte) ( n >> 24 );
        }

        /// <summary>
        /// Rotates left by one byte: 0x11223344 becomes 0x22334411.
        /// </summary>
        uint ROTL8( uint x )
        {
            return ((x << 8) & 0xFFFFFFFF )| ( x >> 24 );
        }

        /// <summary>
        /// Doubles x in GF(2^8) by shifting left and, if bit 7 was set, XORing 0x1B; the result can
        /// exceed 0xFF (0x80 gives 0x11B), so callers mask it.
        /// </summary>
        uint XTIME( int x )
        {
            return (uint)((x << 1) ^ (((x & 0x80)>0) ? 0x1B : 0x00));
        }

        /// <summary>
        /// log[a] + log[b] is reduced mod 255 and looked up in pow; zero has no logarithm, so a
        /// zero operand yields 0 directly.
        /// </summary>
        uint MUL( int x, int y)
        {
            return (uint)((x!=0 && y!=0) ? pow[(log[x]+log[y]) % 255] : 0);
        }
         
        void aes_gen_tables()
	    {

            int i = 0;
            int x = 1;

            // x ^ XTIME(x) multiplies by 3, so x runs through every nonzero byte; at i = 255 it is
            // back to 1, leaving log[1] as 255, which equals 0 mod 255 in MUL.
            for( i = 0; i < 256; i++ )
            {
	            pow[i] = x;
	            log[x] = i;
                x = (x ^ (int)XTIME(x)) & 0x000000FF;
            }

            i = 0; x = 1;
            for( i = 0; i < 10; i++ )
            {
	            RCON[i] = (uint)x;
                x = (int)XTIME(x) & 0xFF;
            }

            // Zero has no inverse, so its S-box entry is set here.
            FSb[0x00] = 0x63;
            RSb[0x63] = 0x00;

            for( i = 1; i < 256; i++ )
            {
	            // pow[255 - log[i]] is the multiplicative inverse of i; for i = 1 it is pow[0] =
	            // 1.
	            x = pow[255 - log[i]];

                int y = x;
                // Affine step: x is XORed with four successive one-bit left rotations of the
                // inverse, then with 0x63.
                y = ((y << 1) | (y >> 7)) & 0xFF; x ^= y;
                y = ((y << 1) | (y >> 7)) & 0xFF; x ^= y;
                y = ((y << 1) | (y >> 7)) & 0xFF; x ^= y;
                y = ((y << 1) | (y >> 7)) & 0xFF; x ^= y ^ 0x63;

	            FSb[i] = (byte)x;
                // Filling RSb at index x makes it the inverse permutation of FSb.
                RSb[x] = (byte)i;
            }

            for( i = 0; i < 256; i++ )
            {
	            x = FSb[i];

                // y is 2·s and z is 3·s for the S-box output s.
                int y = (int)XTIME(x) & 0xFF;
                int z = (y ^ x) & 0xFF;

	            // Bytes from lowest up are 2·s, s, s, 3·s: one mixed column for a byte in the
	            // first row.
	            FT0[i] = (uint)((y) ^ ((x) << 8) ^ ((x) << 16) ^ ((z) << 24));

                FT1[i] = ROTL8( FT0[i] );
	            FT2[i] = ROTL8( FT1[i]);
	            FT3[i] = ROTL8( FT2[i]);

	            x = RSb[i];

	            // For r = RSb[i], bytes from lowest up are 14·r, 9·r, 13·r, 11·r, the inverse
	            // column mix.
	            RT0[i] = MUL( 0x0E, x ) ^ 
		            (MUL(0x09, x ) <<  8) ^
	                (MUL(0x0D, x ) << 16) ^
		            (MUL(0x0B, x ) << 24);

                RT1[i] = ROTL8( RT0[i] );
                RT2[i] = ROTL8( RT1[i] );
                RT3[i] = ROTL8( RT2[i] );
            }
	    }

        /// <summary>
        /// Returns 0 after filling ctx.rk, or 1 for a keysize other than 128, 192 or 256 bits,
        /// which give 10, 12 or 14 rounds; key must hold at least keysize / 8 bytes.
        /// </summary>
        public int aes_setkey_enc( ref aes_context ctx, ref byte[] key, uint keysize)
        {
            // 68 words covers the highest index any branch below writes: 63, for 256-bit keys.
            ctx.buf = new uint[68];
            uint i;
            uint[] RK = ctx.buf;
	        ctx.rk = new uint[68];
	        if( aes_init_done == 0 )
	        {
                // Must run before the FSb lookups below, which read these tables.
                aes_gen_tables();
                aes_init_done = 1;
	        }

	        switch( keysize)
	        {
	        case 128: ctx.nr = 10; break;
	        case 192: ctx.nr = 12; break;
	        case 256: ctx.nr = 14; break;
	        default : return 1;
	        }

	        // From here RK, ctx.buf and ctx.rk all refer to one array.
	        ctx.rk = ctx.buf;

	        // keysize >> 5 is the key length in words: 4, 6 or 8.
	        for( i = 0; i < ( keysize >> 5 ); i++ )
	        {
                GET_ULONG_LE(ref RK[i], key, i << 2);
	        }


	        switch( ctx.nr )
	        {
	        case 10:

		        // Each step adds four words; the first takes bytes 1, 2, 3, 0 of the previous word
		        // through FSb (rotate then substitute) and XORs a round constant. Ten steps fill
		        // words 4 to 43.
		        for( i = 0; i < 10; i++)
		        {
                    RK[i * 4 + 4] = RK[i * 4] ^ RCON[i] ^
                        (uint)((FSb[(RK[i * 4 + 3] >> 8) & 0xFF]) ^
                        ((FSb[(RK[i * 4 + 3] >> 16) & 0xFF]) << 8) ^
                        ((FSb[(RK[i * 4 + 3] >> 24) & 0xFF]) << 16) ^
                        ((FSb[(RK[i * 4 + 3]) & 0xFF]) << 24));

                    // Each remaining word is the word before it XORed with the word one key length
                    // back.
                    RK[i * 4 + 5] = RK[i * 4 + 1] ^ RK[i * 4 + 4];
			        RK[i * 4 + 6] = RK[i * 4 + 2] ^ RK[i * 4 + 5];
			        RK[i * 4 + 7] = RK[i * 4 + 3] ^ RK[i * 4 + 6];
		        }
		        break;

	        case 12:

		        // Eight steps of six words fill indices 6 to 53.
		        for( i = 0; i < 8; i++)
		        {
			        RK[i * 6 + 6] = RK[i * 6] ^ RCON[i] ^
                        (uint)((FSb[(RK[i * 6 + 5] >> 8) & 0xFF]) ^
				        ((FSb[(RK[i * 6 + 5] >> 16) & 0xFF]) << 8) ^
				        ((FSb[(RK[i * 6 + 5] >> 24) & 0xFF]) << 16) ^
                        ((FSb[(RK[i * 6 + 5]) & 0xFF]) << 24));

			        RK[i * 6 + 7]  = RK[i * 6 + 1] ^ RK[i * 6 + 6];
			        RK[i * 6 + 8]  = RK[i * 6 + 2] ^ RK[i * 6 + 7];
			        RK[i * 6 + 9]  = RK[i * 6 + 3] ^ RK[i * 6 + 8];
			        RK[i * 6 + 10] = RK[i * 6 + 4] ^ RK[i * 6 + 9];
			        RK[i * 6 + 11] = RK[i * 6 + 5] ^ RK[i * 6 + 10];
		        }
		        break;

	        case 14:

		        // Seven steps of eight words fill indices 8 to 63.
		        for( i = 0; i < 7; i++)
		        {
			        RK[i * 8 + 8] = RK[i * 8] ^ RCON[i] ^
                        (uint)((FSb[(RK[i * 8 + 7] >> 8) & 0xFF]) ^
				        ((FSb[(RK[i * 8 + 7] >> 16) & 0xFF]) << 8) ^
				        ((FSb[(RK[i * 8 + 7] >> 24) & 0xFF]) << 16) ^
                        ((FSb[RK[i * 8 + 7] & 0xFF]) << 24));

			        RK[i * 8 + 9]  = RK[i * 8 + 1] ^ RK[i * 8 + 8];
			        RK[i * 8 +10]  = RK[i * 8 + 2] ^ RK[i * 8 + 9];
			        RK[i * 8 +11]  = RK[i * 8 + 3] ^ RK[i * 8 +10];

			        // The middle word of each 256-bit step is substituted through FSb without
			        // rotation or round constant.
			        RK[i * 8 +12]  = RK[i * 8 + 4] ^
                        ((FSb[(RK[i * 8 + 11]) & 0xFF])) ^
				        (uint)((FSb[((RK[i * 8 + 11] >> 8) & 0xFF)]) << 8) ^
				        (uint)((FSb[((RK[i * 8 + 11] >> 16) & 0xFF)]) << 16) ^
                        (uint)((FSb[((RK[i * 8 + 11] >> 24) & 0xFF)]) << 24);
			        RK[i * 8 +13]  = RK[i * 8 + 5] ^ RK[i * 8 +12];
			        RK[i * 8 +14]  = RK[i * 8 + 6] ^ RK[i * 8 +13];
                    RK[i * 8 +15]  = RK[i * 8 + 7] ^ RK[i * 8 + 14];
		        }
		        break;
	        }
            Array.Copy(RK, 0, ctx.buf, 0, RK.Length);
            Array.Copy(RK, 0, ctx.rk, 0, RK.Length);
	        return 0;
        }
        
        /// <summary>
        /// Builds the decryption schedule from an encryption schedule in a scratch context: the
        /// last round key comes first, middle keys go through inverse mixing, and the first key
        /// comes last. Returns 1 for an unsupported keysize.
        /// </summary>
        public int aes_setkey_dec( ref aes_context ctx, ref byte[] key, uint keysize )
        {
	        int i;
	        int j = 0;
	        aes_context cty;
	        cty = new aes_context();
	        ctx.rk = ctx.buf = new uint[68];
	        // A separate array, so writes never disturb the encryption words still being read.
	        uint[] RK = new uint[ctx.rk.Length];
        
	        switch( keysize )
	        {
	        case 128: ctx.nr = 10; break;
	        case 192: ctx.nr = 12; break;
	        case 256: ctx.nr = 14; break;
	        default : return 1;
	        }

	        // Also builds the shared tables on first use, which the RT and FSb lookups below rely
	        // on.
	        int iRet = aes_setkey_enc( ref cty, ref key, keysize );

	        if( iRet != 0 )
		        return iRet;

	        for( i = 0; i < 4; i++ )
	        {
                // The final encryption round key, words nr*4 to nr*4+3, becomes the first.
                RK[i] = cty.rk[cty.nr * 4 + i];
	        }

	        // For nr = 10, i runs 9 down to 1, putting encryption round key i at decryption
	        // position 10 - i.
	        for( i = ctx.nr - 1; i > 0; i-- )
	        {
		        for( j = 0; j < 4; j++ )
		        {
                    // RT0[FSb[b]] equals the inverse mix of b, since RT0 is built over RSb and RSb
                    // undoes FSb.
                    RK[(ctx.nr - i) * 4 + j] = RT0[FSb[cty.rk[i * 4 + j] & 0xFF]] ^
                        RT1[FSb[(cty.rk[i * 4 + j] >> 8) & 0xFF]] ^
                        RT2[FSb[(cty.rk[i * 4 + j] >> 16) & 0xFF]] ^
                        RT3[FSb[(cty.rk[i * 4 + j] >> 24) & 0xFF]];
		        }
	        }
            // The first encryption round key goes last, without transformation.
            RK[ctx.nr * 4] = cty.rk[0];
            RK[ctx.nr * 4 + 1] = cty.rk[1];
            RK[ctx.nr * 4 + 2] = cty.rk[2];
            RK[ctx.nr * 4 + 3] = cty.rk[3];

            Array.Copy(RK, 0, ctx.rk, 0, RK.Length);
            Array.Copy(RK, 0, ctx.buf, 0, RK.Length);
	        return 0;
        }

        /// <summary>
        /// Transforms the first 16 bytes of input into the first 16 of output: mode 0 runs inverse
        /// rounds with RT and RSb, any other mode encrypts with FT and FSb. Every word is read
        /// before any is written, so input and output may be one array. Always returns 0.
        /// </summary>
        public int aes_crypt_ecb( ref aes_context ctx, int mode,
                             ref byte[] input, ref byte[] output )
        {
	        int i;
            uint X0 = 0, X1 = 0, X2 = 0, X3 = 0, Y0 = 0, Y1 = 0, Y2 = 0, Y3 = 0;

            // Initial key addition with round key words 0 to 3.
            GET_ULONG_LE(ref X0, input, 0); X0 ^= ctx.rk[0];
            GET_ULONG_LE(ref X1, input, 4); X1 ^= ctx.rk[1];
            GET_ULONG_LE(ref X2, input, 8); X2 ^= ctx.rk[2];
            GET_ULONG_LE(ref X3, input, 12); X3 ^= ctx.rk[3];

	        if( mode == 0 )
	        {
		        // Each pass does two rounds; for nr = 10 it runs four times, for eight rounds.
		        for( i = (ctx.nr >> 1) - 1; i > 0; i-- )
		        {
			        // Decryption takes bytes from X0, X3, X2, X1, undoing the row shift in the
			        // opposite direction to encryption.
			        Y0 = ctx.rk[4 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X0 & 0xFF] ^ RT1[(X3 >> 8) & 0xFF] ^ RT2[(X2 >> 16) & 0xFF] ^ RT3[(X1 >> 24) & 0xFF];
			        Y1 = ctx.rk[5 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X1 & 0xFF] ^ RT1[(X0 >> 8) & 0xFF] ^ RT2[(X3 >> 16) & 0xFF] ^ RT3[(X2 >> 24) & 0xFF];
			        Y2 = ctx.rk[6 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X2 & 0xFF] ^ RT1[(X1 >> 8) & 0xFF] ^ RT2[(X0 >> 16) & 0xFF] ^ RT3[(X3 >> 24) & 0xFF];
			        Y3 = ctx.rk[7 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X3 & 0xFF] ^ RT1[(X2 >> 8) & 0xFF] ^ RT2[(X1 >> 16) & 0xFF] ^ RT3[(X0 >> 24) & 0xFF];

			        X0 = ctx.rk[8 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[Y0 & 0xFF] ^ RT1[(Y3 >> 8) & 0xFF] ^ RT2[(Y2 >> 16) & 0xFF] ^ RT3[(Y1 >> 24) & 0xFF];
			        X1 = ctx.rk[9 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[Y1 & 0xFF] ^ RT1[(Y0 >> 8) & 0xFF] ^ RT2[(Y3 >> 16) & 0xFF] ^ RT3[(Y2 >> 24) & 0xFF];
			        X2 = ctx.rk[10 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[Y2 & 0xFF] ^ RT1[(Y1 >> 8) & 0xFF] ^ RT2[(Y0 >> 16) & 0xFF] ^ RT3[(Y3 >> 24) & 0xFF];
			        X3 = ctx.rk[11 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[Y3 & 0xFF] ^ RT1[(Y2 >> 8) & 0xFF] ^ RT2[(Y1 >> 16) & 0xFF] ^ RT3[(Y0 >> 24) & 0xFF];
		        }
			
		        // The loop leaves i at 0, so the offset is ((nr >> 1) - 1) * 8; for nr = 10 that
		        // is 32, using words 36 to 39 here and 40 to 43 for the last round.
		        Y0 = ctx.rk[4 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X0 & 0xFF] ^ RT1[(X3 >> 8) & 0xFF] ^ RT2[(X2 >> 16) & 0xFF] ^ RT3[(X1 >> 24) & 0xFF];
		        Y1 = ctx.rk[5 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X1 & 0xFF] ^ RT1[(X0 >> 8) & 0xFF] ^ RT2[(X3 >> 16) & 0xFF] ^ RT3[(X2 >> 24) & 0xFF];
		        Y2 = ctx.rk[6 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X2 & 0xFF] ^ RT1[(X1 >> 8) & 0xFF] ^ RT2[(X0 >> 16) & 0xFF] ^ RT3[(X3 >> 24) & 0xFF];
		        Y3 = ctx.rk[7 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RT0[X3 & 0xFF] ^ RT1[(X2 >> 8) & 0xFF] ^ RT2[(X1 >> 16) & 0xFF] ^ RT3[(X0 >> 24) & 0xFF];

		        // The last round uses only the inverse S-box, with no column mixing.
		        X0 = ctx.rk[8 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RSb[Y0 & 0xFF] ^ (uint)(RSb[(Y3 >> 8) & 0xFF] << 8) ^ (uint)(RSb[(Y2 >> 16) & 0xFF] << 16) ^ (uint)(RSb[(Y1 >> 24) & 0xFF] << 24);
		        X1 = ctx.rk[9 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RSb[Y1 & 0xFF] ^ (uint)(RSb[(Y0 >> 8) & 0xFF] << 8) ^ (uint)(RSb[(Y3 >> 16) & 0xFF] << 16) ^ (uint)(RSb[(Y2 >> 24) & 0xFF] << 24);
		        X2 = ctx.rk[10 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RSb[Y2 & 0xFF] ^ (uint)(RSb[(Y1 >> 8) & 0xFF] << 8) ^ (uint)(RSb[(Y0 >> 16) & 0xFF] << 16) ^ (uint)(RSb[(Y3 >> 24) & 0xFF] << 24);
		        X3 = ctx.rk[11 + ((ctx.nr >> 1) - 1 - i) * 8] ^ RSb[Y3 & 0xFF] ^ (uint)(RSb[(Y2 >> 8) & 0xFF] << 8) ^ (uint)(RSb[(Y1 >> 16) & 0xFF] << 16) ^ (uint)(RSb[(Y0 >> 24) & 0xFF] << 24);
	        }
	        else /* AES_ENCRYPT */
	        {
		        for( i = (ctx.nr >> 1) - 1; i > 0; i-- )
		        {
			        // Encryption takes bytes from X0, X1, X2, X3, shifting rows forward.
			        Y0 = ctx.rk[4 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X0 & 0xFF] ^ FT1[(X1 >> 8) & 0xFF] ^ FT2[(X2 >> 16) & 0xFF] ^ FT3[(X3 >> 24) & 0xFF];
			        Y1 = ctx.rk[5 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X1 & 0xFF] ^ FT1[(X2 >> 8) & 0xFF] ^ FT2[(X3 >> 16) & 0xFF] ^ FT3[(X0 >> 24) & 0xFF];
			        Y2 = ctx.rk[6 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X2 & 0xFF] ^ FT1[(X3 >> 8) & 0xFF] ^ FT2[(X0 >> 16) & 0xFF] ^ FT3[(X1 >> 24) & 0xFF];
			        Y3 = ctx.rk[7 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X3 & 0xFF] ^ FT1[(X0 >> 8) & 0xFF] ^ FT2[(X1 >> 16) & 0xFF] ^ FT3[(X2 >> 24) & 0xFF];

			        X0 = ctx.rk[8 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[Y0 & 0xFF] ^ FT1[(Y1 >> 8) & 0xFF] ^ FT2[(Y2 >> 16) & 0xFF] ^ FT3[(Y3 >> 24) & 0xFF];
			        X1 = ctx.rk[9 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[Y1 & 0xFF] ^ FT1[(Y2 >> 8) & 0xFF] ^ FT2[(Y3 >> 16) & 0xFF] ^ FT3[(Y0 >> 24) & 0xFF];
			        X2 = ctx.rk[10 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[Y2 & 0xFF] ^ FT1[(Y3 >> 8) & 0xFF] ^ FT2[(Y0 >> 16) & 0xFF] ^ FT3[(Y1 >> 24) & 0xFF];
			        X3 = ctx.rk[11 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[Y3 & 0xFF] ^ FT1[(Y0 >> 8) & 0xFF] ^ FT2[(Y1 >> 16) & 0xFF] ^ FT3[(Y2 >> 24) & 0xFF];
		        }

		        Y0 = ctx.rk[4 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X0 & 0xFF] ^ FT1[(X1 >> 8) & 0xFF] ^ FT2[(X2 >> 16) & 0xFF] ^ FT3[(X3 >> 24) & 0xFF];
		        Y1 = ctx.rk[5 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X1 & 0xFF] ^ FT1[(X2 >> 8) & 0xFF] ^ FT2[(X3 >> 16) & 0xFF] ^ FT3[(X0 >> 24) & 0xFF];
		        Y2 = ctx.rk[6 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X2 & 0xFF] ^ FT1[(X3 >> 8) & 0xFF] ^ FT2[(X0 >> 16) & 0xFF] ^ FT3[(X1 >> 24) & 0xFF];
		        Y3 = ctx.rk[7 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FT0[X3 & 0xFF] ^ FT1[(X0 >> 8) & 0xFF] ^ FT2[(X1 >> 16) & 0xFF] ^ FT3[(X2 >> 24) & 0xFF];

		        // The last encryption round substitutes through FSb without mixing.
		        X0 = ctx.rk[8 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FSb[(Y0 & 0xFF)] ^ (uint)(FSb[(Y1 >> 8) & 0xFF] << 8) ^ (uint)(FSb[(Y2 >> 16) & 0xFF] << 16) ^ (uint)(FSb[(Y3 >> 24) & 0xFF] << 24);
		        X1 = ctx.rk[9 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FSb[(Y1 & 0xFF)] ^ (uint)(FSb[(Y2 >> 8) & 0xFF] << 8) ^ (uint)(FSb[(Y3 >> 16) & 0xFF] << 16) ^ (uint)(FSb[(Y0 >> 24) & 0xFF] << 24);
		        X2 = ctx.rk[10 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FSb[(Y2 & 0xFF)] ^ (uint)(FSb[(Y3 >> 8) & 0xFF] << 8) ^ (uint)(FSb[(Y0 >> 16) & 0xFF] << 16) ^ (uint)(FSb[(Y1 >> 24) & 0xFF] << 24);
		        X3 = ctx.rk[11 + ((ctx.nr >> 1) - 1 - i) * 8] ^ FSb[(Y3 & 0xFF)] ^ (uint)(FSb[(Y0 >> 8) & 0xFF] << 8) ^ (uint)(FSb[(Y1 >> 16) & 0xFF] << 16) ^ (uint)(FSb[(Y2 >> 24) & 0xFF] << 24);
	        }

            // Written back least significant byte first, matching how the block was read.
            PUT_ULONG_LE(X0, ref output, 0);
            PUT_ULONG_LE(X1, ref output, 4);
            PUT_ULONG_LE(X2, ref output, 8);
            PUT_ULONG_LE(X3, ref output, 12);
            return 0;
        }

        /// <summary>
        /// ECB over the first length bytes of input, one 16-byte block at a time. length must be a
        /// multiple of 16.
        /// </summary>
        public int aes_crypt_ecb_buf(ref aes_context ctx, int mode, uint length, ref byte[] input, ref byte[] output)
        {
            // Returns -34 before touching output; length 0 writes nothing and returns 0. input and
            // output must both hold at least length bytes.
            if (length % 16 != 0)
                return (-34);
            byte[] block = new byte[16];
            byte[] result = new byte[16];
            for (int j = 0; j < length; j += 16)
            {
                // Each block is copied to offset 0, where aes_crypt_ecb reads.
                Array.Copy(input, j, block, 0, 16);
                aes_crypt_ecb(ref ctx, mode, ref block, ref result);
                Array.Copy(result, 0, output, j, 16);
            }
            return 0;
        }

        /// <summary>
        /// CBC over length bytes: iv is updated in place to the last ciphertext block, so another
        /// call with the same iv array continues the chain. output is replaced with a zeroed array
        /// the size of input before the length check, so even a -34 return hands back that new
        /// array.
        /// </summary>
        public int aes_crypt_cbc( ref aes_context ctx,
                               int mode,
                               uint length,
                               ref byte[] iv,
                               ref byte[] input,
                               ref byte[] output )
        {
	        int i;
	        byte[] temp = new byte[16];
            byte[] encrypted = new byte[input.Length];
            output = new byte[input.Length];
 	        if( length % 16 != 0 )
		        return (-34);

	        int j = 0;
	        if( mode == 0 )
		        while( length != 0 )//decrypt
		        {
                    // The ciphertext block is saved before decrypting so it can become the next
                    // iv.
                    Array.Copy(input, j*16, temp, 0, 16);
                    byte[] newInput = new byte[input.Length - j*16];
                    byte[] newOutput = new byte[output.Length - j*16];
                    Array.Copy(input, j * 16, newInput, 0, newInput.Length);
                    Array.Copy(output, j * 16, newOutput, 0, newOutput.Length);
                    // Only the first 16 bytes of newInput, the current block, are decrypted.
                    aes_crypt_ecb(ref ctx, mode, ref newInput, ref newOutput);
                    Array.Copy(newOutput, 0, output, j*16, 16);

			        // XOR with the previous ciphertext block (or the starting iv) recovers the
			        // plaintext.
			        for( i = 0; i < 16; i++ )
                        output[i+j*16] = (byte)(output[i+j*16] ^ iv[i]);

                    Array.Copy(temp, 0, iv, 0, 16);
                    j++;
			        length -= 16;
		        }
	        else
		        while( length != 0 ) //encrypt
		        {
			        // The block XORed with iv goes into output's first 16 bytes, used as scratch.
			        for( i = 0; i < 16; i++ )
                        output[i] = (byte)( input[i+j*16] ^ iv[i]);
                    byte[] newInput = new byte[16];
                    byte[] newOutput = new byte[16];
                    Array.Copy(input, j * 16, newInput, 0, newInput.Length);
                    Array.Copy(output, 0, newOutput, 0, newOutput.Length);
                    // Encrypted in place.
                    aes_crypt_ecb(ref ctx, mode, ref newOutput, ref newOutput);

                    // Ciphertext blocks collect in encrypted at their own offset; the newest also
                    // becomes the iv for the next block.
                    Array.Copy(newOutput, 0, encrypted, j*16, 16);
                    Array.Copy(newOutput, 0, iv, 0, 16);
                    j++;
                    length -= 16;
		        }
            // For encryption, output is overwritten with encrypted, replacing the scratch bytes;
            // any bytes past length stay zero.
            if( mode != 0 )
                Array.Copy(encrypted, 0, output, 0, output.Length);
	        return 0;
        }


    }
}
