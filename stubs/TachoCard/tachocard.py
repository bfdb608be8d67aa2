#!/usr/bin/python3
"""
Stand-in for a tachograph card in a PC/SC reader (tests and tries only): a card emulation on
virtualsmartcard (Debian's python3-virtualsmartcard) that connects to the virtual reader vpcd of
pcscd (vsmartcard-vpcd, localhost:35963) and serves the elementary files of a card file: a card
download as 024's SmartcardClient writes it (per file: FID, type, length, data; type 0/2 data of
the Gen1/Gen2 application, 1/3 its signature). ICC (0002) and IC (0005) are in the MF, the other
type 0/1 files in DF Tachograph (AID FF 54 41 43 48 4F), type 2/3 in DF Tachograph_G2
(FF 53 4D 52 44 54). It answers SELECT (by FID, by AID), READ BINARY and UPDATE BINARY as
virtualsmartcard's ISO 7816 card does, PERFORM HASH OF FILE (80 2A 90 00: SHA-1 in Gen1, SHA-256
in Gen2 of the selected file) and PSO COMPUTE DIGITAL SIGNATURE (00 2A 9E 9A). The card's
private key is not here: the signature given is the one the card file holds for that file, and
only while the hashed data is the data it was made for ('6985' otherwise).

    /usr/bin/python3 tachocard.py CARDFILE [N]

Ends when the reader closes the connection, or when killed: the card is pulled. With N, the card is
pulled when the reader sends its N-th command, before it is answered (a card pulled mid-read).
"""
import hashlib
import logging
import os
import struct
import sys

# Debian installs the package beside, not on, the interpreter's path, and ships pycryptodome as
# Cryptodome, where virtualsmartcard imports Crypto.
sys.path.insert(0, "/usr/lib/python3/site-packages/virtualsmartcard")
import Cryptodome  # noqa: E402
sys.modules.setdefault("Crypto", Cryptodome)

from virtualsmartcard.SmartcardFilesystem import MF, DF, TransparentStructureEF  # noqa: E402
from virtualsmartcard.SWutils import SwError, SW  # noqa: E402
from virtualsmartcard.VirtualSmartcard import Iso7816OS, VirtualICC  # noqa: E402

AID_GEN1 = bytes.fromhex("FF544143484F")
AID_GEN2 = bytes.fromhex("FF534D524454")
MF_FIDS = (0x0002, 0x0005)


class TachoCardOS(Iso7816OS):
    def __init__(self, cardfile, pull_after=None):
        mf = MF()
        dfs = {0: DF(mf, 0x0500, dfname=AID_GEN1), 2: DF(mf, 0x0501, dfname=AID_GEN2)}
        files, self.signatures = {}, {}
        data = open(cardfile, "rb").read()
        pos = 0
        while pos + 5 <= len(data):
            fid, kind, size = struct.unpack(">HBH", data[pos:pos + 5])
            body = data[pos + 5:pos + 5 + size]
            pos += 5 + size
            gen = kind & 2
            if kind & 1:
                self.signatures[(gen, fid)] = body
                continue
            parent = mf if fid in MF_FIDS else dfs[gen]
            if parent is not mf and parent not in mf.content:
                mf.append(parent)
            files[(gen, fid)] = TransparentStructureEF(parent, fid, data=body)
            parent.append(files[(gen, fid)])
        # the hash of each file's data as the card file holds it, to which its signature belongs
        self.signed = {key: self._hash(key[0], files[key].data) for key in self.signatures if key in files}
        self.hash = None
        self.commands = 0
        self.pull_after = pull_after
        Iso7816OS.__init__(self, mf, None, ins2handler={
            0xa4: mf.selectFile,
            0xb0: mf.readBinaryPlain,
            0xd6: mf.updateBinaryPlain,
            0xc0: self.getResponse,
            0x2a: self.securityOperation,
        })

    @staticmethod
    def _hash(gen, data):
        return (hashlib.sha256 if gen else hashlib.sha1)(data).digest()

    def securityOperation(self, p1, p2, data):
        if (p1, p2) == (0x90, 0x00):            # PERFORM HASH OF FILE
            ef = self.mf.currentEF()
            if ef is None:
                raise SwError(SW["ERR_NOCURRENTEF"])
            gen = 2 if self.mf.currentDF().dfname == AID_GEN2 else 0
            self.hash = (gen, ef.fid, self._hash(gen, ef.data))
            return SW["NORMAL"], b""
        if (p1, p2) == (0x9E, 0x9A):            # PSO: COMPUTE DIGITAL SIGNATURE
            if self.hash is None or self.signed.get(self.hash[:2]) != self.hash[2]:
                raise SwError(SW["ERR_CONDITIONNOTSATISFIED"])
            return SW["NORMAL"], self.signatures[self.hash[:2]]
        raise SwError(SW["ERR_INCORRECTP1P2"])

    def execute(self, msg):
        self.commands += 1
        if self.commands == self.pull_after:
            os._exit(0)
        return Iso7816OS.execute(self, msg)

    def formatResult(self, seekable, le, data, sw, sm):
        # the library compares a missing Le (UPDATE BINARY) with the data's length
        return Iso7816OS.formatResult(self, seekable and le is not None, le, data, sw, sm)

    def reset(self):
        Iso7816OS.reset(self)
        self.hash = None

    powerUp = reset


if __name__ == "__main__":
    card_os = TachoCardOS(sys.argv[1], int(sys.argv[2]) if len(sys.argv) > 2 else None)
    vicc = VirtualICC(None, "iso7816", "localhost", 35963, logginglevel=logging.ERROR)
    vicc.os = card_os
    vicc.run()
