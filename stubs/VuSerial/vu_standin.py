#!/usr/bin/env python3
"""Stand-in for a vehicle unit (VU) on its download interface (a device that can't be had here), for the
VU download of 043 (Tplus.VUSerial VULink/VUDataTransfer, run by 038's SerialAdapter from 019's FormVuSerial).

It opens one end of a pty pair and answers the K-line / KWP2000 messages of the download (ISO 14230-2 frames:
format 0x80, target, source, length byte, service, data, byte-sum checksum) from a Gen1 VU download file:
the file's TREP blocks (0x76, TRTP, data; Annex 1B appendix 7) are the answers to TransferData, activities
per requested day, answers of 255 bytes or more split into sub-messages with their sequence numbers.

    socat pty,raw,echo=0,link=/tmp/ttyVU0 pty,raw,echo=0,link=/tmp/ttyVU1 &
    python3 stubs/VuSerial/vu_standin.py /tmp/ttyVU0 download.DDD &
    # the program's serial port is then /tmp/ttyVU1

--bad-checksum TRTP (hex): answers to TransferData of that TRTP go out with a wrong checksum, as on a noisy line.
"""
import os
import sys
import time
import tty

TESTER, VU = 0xF0, 0xEE
MAX_MSG = 255           # SID + data of one message
FRAGMENT = MAX_MSG - 4  # data bytes of one sub-message (SID, TRTP, sequence number)


def block_size(trep, d, p):
    """Size of a Gen1 TREP block's data starting at p (Annex 1B appendix 7, 2.2.6), signature included."""
    u8 = lambda o: d[p + o]
    u16 = lambda o: d[p + o] << 8 | d[p + o + 1]
    if trep == 0x01:    # certificates, VIN, registration, current time, period, slots, last download
        o = 194 + 194 + 17 + 15 + 4 + 8 + 1 + 58
        o += 1 + u8(o) * 98                      # company locks
        o += 1 + u8(o) * 31                      # controls
    elif trep == 0x02:  # day, odometer at midnight
        o = 4 + 3
        o += 2 + u16(o) * 129                    # card insertions/withdrawals
        o += 2 + u16(o) * 2                      # activity changes
        o += 1 + u8(o) * 28                      # places
        o += 2 + u16(o) * 5                      # specific conditions
    elif trep == 0x03:
        o = 1 + u8(0) * 82                       # faults
        o += 1 + u8(o) * 83                      # events
        o += 9                                   # overspeeding control data
        o += 1 + u8(o) * 31                      # overspeeding events
        o += 1 + u8(o) * 98                      # time adjustments
    elif trep == 0x04:
        o = 2 + u16(0) * 64                      # detailed speed blocks
    elif trep == 0x05:
        o = 116 + 20                             # VU identification, paired sensor
        o += 1 + u8(o) * 167                     # calibrations
    else:
        raise ValueError("TREP %02X is no Gen1 VU block" % trep)
    return o + 128


def read_blocks(path):
    """The file's blocks: {TRTP: data} and {day number: data} for the activities."""
    d = open(path, "rb").read()
    blocks, days, p = {}, {}, 0
    while p < len(d):
        if d[p] != 0x76:
            raise ValueError("no TREP block at %d" % p)
        trep = d[p + 1]
        n = block_size(trep, d, p + 2)
        data = d[p + 2:p + 2 + n]
        if trep == 0x02:
            days[int.from_bytes(data[:4], "big") // 86400] = data
        else:
            blocks[trep] = data
        p += 2 + n
    return blocks, days


class Vu:
    def __init__(self, port, path, bad_checksum=None):
        self.fd = os.open(port, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(self.fd)
        self.blocks, self.days = read_blocks(path)
        self.bad = bad_checksum
        self.fragments = []

    def read(self, n):
        b = b""
        while len(b) < n:
            try:
                c = os.read(self.fd, n - len(b))
            except OSError:  # other end not open yet or reopening (baud rate change)
                c = b""
            if not c:
                time.sleep(0.01)
            b += c
        return b

    def request(self):
        """One request: (service, data), or None when its header or checksum is wrong (no answer then)."""
        head = self.read(1)
        if head[0] & 0xC0 not in (0x80, 0xC0):
            return None
        head += self.read(2)
        n = head[0] & 0x3F
        if n == 0:
            head += self.read(1)
            n = head[3]
        body = self.read(n + 1)
        frame = head + body
        if sum(frame[:-1]) & 0xFF != frame[-1] or head[1] != VU or head[2] != TESTER:
            return None
        return body[0], body[1:-1]

    def answer(self, msg, corrupt=False):
        frame = bytes([0x80, TESTER, VU, len(msg)]) + bytes(msg)
        os.write(self.fd, frame + bytes([(sum(frame) + (1 if corrupt else 0)) & 0xFF]))

    def transfer(self, data):
        """TransferData: the block of the TRTP (activities: of the day in the request) or a negative response."""
        trtp = data[0]
        if trtp == 0x02:
            block = self.days.get(int.from_bytes(data[1:5], "big") // 86400)
            if block is None:
                return [0x7F, 0x36, 0xFA]             # no data for that day
        else:
            block = self.blocks.get(trtp)
            if block is None:
                return [0x7F, 0x36, 0x12]             # TRTP not served by this VU
        if 2 + len(block) < MAX_MSG:
            self.fragments = []
            return [0x76, trtp] + list(block)
        # Sub-messages numbered from 1; a last one of full length is followed by an empty one.
        chunks = [block[i:i + FRAGMENT] for i in range(0, len(block), FRAGMENT)]
        if len(chunks[-1]) == FRAGMENT:
            chunks.append(b"")
        self.fragments = [[0x76, trtp, (i + 1) >> 8, (i + 1) & 0xFF] + list(c) for i, c in enumerate(chunks)]
        return self.fragments[0]

    def serve(self):
        trtp = None
        while True:
            req = self.request()
            if req is None:
                continue
            sid, data = req
            corrupt = False
            if sid == 0x81:                                   # StartCommunication
                msg = [0xC1, 0xEA, 0x8F]
            elif sid == 0x10:                                 # StartDiagnosticSession
                msg = [0x50, data[0]] if data[:1] == b"\x81" else [0x7F, 0x10, 0x12]
            elif sid == 0x87:                                 # LinkControl
                if data[:1] == b"\x02":                       # transition to the agreed rate: no answer
                    continue
                msg = [0xC7, data[0]]
            elif sid == 0x35:                                 # RequestUpload
                msg = [0x75, 0x00, 0xFF]
            elif sid == 0x36:                                 # TransferData
                trtp = data[0]
                msg = self.transfer(data)
                corrupt = trtp == self.bad
            elif sid == 0x83:                                 # AcknowledgeSubMessage: next sub-message
                seq = data[1] << 8 | data[2]
                if data[0] != 0x76 or not 1 <= seq <= len(self.fragments):
                    msg = [0x7F, 0x83, 0x22]
                else:
                    msg = self.fragments[seq - 1]
                    corrupt = trtp == self.bad
            elif sid == 0x37:                                 # RequestTransferExit
                msg = [0x77]
            elif sid == 0x82:                                 # StopCommunication
                msg = [0xC2]
            else:
                msg = [0x7F, sid, 0x11]
            self.answer(msg, corrupt)


def main(argv):
    bad = None
    if "--bad-checksum" in argv:
        i = argv.index("--bad-checksum")
        bad = int(argv[i + 1], 16)
        del argv[i:i + 2]
    vu = Vu(argv[1], argv[2], bad)
    print("ready", flush=True)
    vu.serve()


if __name__ == "__main__":
    main(sys.argv)
