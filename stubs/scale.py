#!/usr/bin/env python3
"""Stand-in for a weight scale on a serial port, for WeightLibrary.

It makes a pseudo-terminal, links LINK to it (open LINK as the port name), and answers each
STX W ETX request with STX, the reading it was started with, and CR, as a METTLER, CAS or APM
scale does. Started without a reading, it stays silent, like a scale that is switched off.

    python3 stubs/scale.py LINK [READING]        e.g. python3 stubs/scale.py /tmp/scale 12.5
"""
import os
import sys
import tty

STX, ETX, CR = b"\x02", b"\x03", b"\r"


def main():
    link = sys.argv[1]
    reading = sys.argv[2].encode("ascii") if len(sys.argv) > 2 else None
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    try:
        pending = b""
        while True:
            pending += os.read(master, 64)
            while STX + b"W" + ETX in pending:
                pending = pending.split(STX + b"W" + ETX, 1)[1]
                if reading is not None:
                    os.write(master, STX + reading + CR)
    finally:
        os.remove(link)


if __name__ == "__main__":
    main()
