#!/usr/bin/env python3
"""Stand-in for Schneider PM9C power meters on the RS485 bus (Modbus RTU slaves).

Written from the controller's calls (ModbusDevice_PM9C over ModbusRTUSerialLight), not from the meter:
function 3 reads the holding registers 1000-1055 (measurements, 32-bit values high word first) and
100-104 (configuration), function 6 writes register 200 (reset command) or 100-104; other functions and
addresses get an exception response. Frames are checked by their CRC16.

It opens a pseudo-terminal, links LINK (default: COM1 in the current folder, the controller's port name)
to it and answers as the meters at the given addresses (default: 1):  pm9c.py [LINK] [ADDRESS...]
"""
import os, pty, sys, termios, tty

def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc.to_bytes(2, "little")

# measurements as ModbusDevice_PM9C.RefreshData scales them: I (mA), U/V (x1000), f (x100), P/Q/S (x100)...
MEASURES = [12345, 11800, 12900, 800, 400000, 401000, 399000, 230000, 231000, 229500, 5000,
            2500, -300 & 0xFFFFFFFF, 2600, 96, 1, 2400, 3100, 12000, 54321, 1234, 321,
            820, 850, 830, 100, 110, 90]
meters = {}

def registers(address):
    meter = meters[address]
    regs = {1000 + 2 * i + k: (v >> (16 * (1 - k))) & 0xFFFF for i, v in enumerate(meter["measures"]) for k in (0, 1)}
    regs.update({100 + i: v for i, v in enumerate(meter["config"])})
    return regs

def answer(frame):
    if len(frame) < 8:
        return None
    address, function = frame[0], frame[1]
    if address not in meters or crc16(frame[:-2]) != frame[-2:]:
        return None                                   # not ours, or damaged: a slave stays silent
    start, value = int.from_bytes(frame[2:4], "big"), int.from_bytes(frame[4:6], "big")
    if function == 3:
        regs = registers(address)
        if not all(r in regs for r in range(start, start + value)):
            pdu = bytes([0x83, 2])
        else:
            pdu = bytes([3, 2 * value]) + b"".join(regs[r].to_bytes(2, "big") for r in range(start, start + value))
    elif function == 6 and (start == 200 or 100 <= start <= 104):
        if start == 200:                              # reset: 1 partial active energy, 2 reactive energy, 8 time, 16 max demand, 0x1000 all
            m = meters[address]["measures"]
            for bit, index in ((1, 21), (2, 20), (8, 18), (16, 17)):
                if value & (bit | 0x1000):
                    m[index] = 0
        else:
            meters[address]["config"][start - 100] = value
        pdu = frame[1:6]
    else:
        pdu = bytes([function | 0x80, 1 if function not in (3, 6) else 2])
    reply = bytes([address]) + pdu
    return reply + crc16(reply)

def main():
    link = sys.argv[1] if len(sys.argv) > 1 else "COM1"
    for a in sys.argv[2:] or ["1"]:
        meters[int(a)] = {"measures": list(MEASURES), "config": [8, 10, 0, 0, 5]}
    master, slave = pty.openpty()
    tty.setraw(slave)
    attrs = termios.tcgetattr(slave)
    attrs[6][termios.VMIN], attrs[6][termios.VTIME] = 0, 10   # a read without answer ends after 1 s
    termios.tcsetattr(slave, termios.TCSANOW, attrs)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    print("PM9C stand-in: %s -> %s, addresses %s" % (link, os.ttyname(slave), sorted(meters)), flush=True)
    while True:
        reply = answer(os.read(master, 256))          # RTU frames are sent in one burst: one read, one frame
        if reply:
            os.write(master, reply)

if __name__ == "__main__":
    main()
