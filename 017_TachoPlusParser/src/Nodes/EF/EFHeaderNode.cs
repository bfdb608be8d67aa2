/*
 * Reads the five-byte header that precedes an elementary file: a 16-bit id, an 8-bit tag and a
 * 16-bit size. The tag sets the data generation. When built with an expected id, and optionally as
 * a signature header, parsing becomes a check that fails on a mismatch. PeekHeaderSize uses a
 * throwaway instance to read the size and then restores the buffer position.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EFHeaderNode : BsNode
    {
        #region Constants
        public const byte EFHeaderTagGen1 = 0x00;
        public const byte SignatureTagGen1 = 0x01;
        public const byte EFHeaderTagGen2 = 0x02;
        public const byte SignatureTagGen2 = 0x03;
        /// <summary>
        /// The five bytes are the id (2), the tag (1) and the size (2).
        /// </summary>
        public const int TotalSize = 0x05;
        #endregion

        #region Fields
        /// <summary>
        /// Null means any id is accepted and read as-is.
        /// </summary>
        private ushort? _efId;
        #endregion

        #region Properties
        public bool IsSignatureHeader { get; private set; }
        public INTEGER_U16 Id { get; private set; }
        public INTEGER_U8 Tag { get; private set; }
        public INTEGER_U16 Size { get; private set; }
        #endregion

        #region Constructors
        public EFHeaderNode()
            : this(null, false)
        {
        }

        public EFHeaderNode(ushort? id, bool isSignature)
        {
            _efId = id;
            IsSignatureHeader = isSignature;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the buffer is null or fewer than five bytes remain. The original
        /// position is restored in every non-null case.
        /// </summary>
        internal static int? PeekHeaderSize(IBsBuffer buffer)
        {
            int? res = null;

            if (buffer != null)
            {
                var pos = buffer.Pos;

                var start = new EFHeaderNode();

                if (start.ParseRawData(buffer))
                {
                    res = start.Size;
                }
                // Rewinding here makes the peek free of side effects, so the caller can parse the
                // same header again.
                buffer.Pos = pos;
            }

            return res;
        }

        internal bool ParseRawData(IBsBuffer buffer)
        {
            // Fails when fewer than the five header bytes remain after the position.
            if (buffer.Pos > (buffer.Buffer.Length - TotalSize))
                return false;

            bool isOk;
            INTEGER_U16 id;
            if (_efId != null)
            {
                isOk = INTEGER_U16.Check(buffer, _efId.Value, out id!);
                Id = id;
                if (isOk)
                {
                    Tag = new INTEGER_U8(buffer);
                    if (IsSignatureHeader && Tag != SignatureTagGen1 && Tag != SignatureTagGen2)
                    {
                        // When a signature header is expected but the tag is not 0x01 or 0x03, the
                        // id and tag bytes just read are rewound and the method fails. For
                        // example, tag 0x00 rewinds and returns false, and Size is left unread.
                        buffer.Pos -= INTEGER_U16.Size + INTEGER_U8.Size;
                        isOk = false;
                    }
                }
                // On an id mismatch, Tag and Size keep their previous values and Gen is not
                // updated.
                if (!isOk)
                {
                    return false;
                }
            }
            else
            {
                Id = new INTEGER_U16(buffer);
                Tag = new INTEGER_U8(buffer);
            }

            Size = new INTEGER_U16(buffer);

            Gen = GetTagGen(Tag);

            return true;
        }

        /// <summary>
        /// Tags 0x00 and 0x01 map to Gen1, and 0x02 and 0x03 map to Gen2v1. Any other tag, such as
        /// 0x07, falls back to Gen1.
        /// </summary>
        internal static DataStructureVersion GetTagGen(byte tag)
        {
            return tag switch
            {
                EFHeaderTagGen1 or SignatureTagGen1 => DataStructureVersion.Gen1,
                EFHeaderTagGen2 or SignatureTagGen2 => DataStructureVersion.Gen2v1,
                _ => DataStructureVersion.Gen1
            };
        }

        protected override bool ValidateDetails()
        {
            Text = "EF Header";
            return ParseRawData(this);
        }
        #endregion Methods
    }
}
