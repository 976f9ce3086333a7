#!/usr/bin/env python3
"""Stand-in for the hub, a device that is not on this machine.

It makes a pty and publishes it in the device folder (WMI_DEVICE_DIR, default /tmp/wmi-devices) as
the Win32_SerialPort that the System.Management stand-in reports, then answers the hub's register
protocol from its register map. On the boot-trigger write (offset 0x20) it plays the bootloader of
its model: a 2.0 hub comes back on a new pty and takes a firmware file over YModem; a 1.0 hub
publishes itself as the Win32_USBHub bootloader, whose flash the WinUSB stand-in reaches through a
Unix socket. After an update it runs as a hub application again.

    hub.py --model 1|2 [--fw 0x020C --fw-ext 0x0008 --can 0x0101 --can-ext 0] [--bootloader]
           [--reg OFFSET=VALUE ...] [--reply-gap SECONDS] [--regs FILE] [--image FILE]
"""
import argparse
import os
import select
import signal
import socket
import struct
import sys
import tempfile
import time
import tty

DEVICE = "LanreZo CVP HUB"
BOOTLOADER = "Dorveno Technologies, Harmony Bootloader"
BANNER = b"\r\nHub 2.0 Bootloader Version: 1.2.0\r\n"
STX, EOT, ACK, NAK, CRC16 = 0x02, 0x04, 0x06, 0x15, ord("C")
FLASH_START, FLASH_END, SECTOR = 0x8000, 0xFA00, 0x200
# Register offsets, as Harmony.DeviceData names them.
PART_NUMBER, PART_NUMBER_WRITE, SERIAL_NUMBER, SERIAL_NUMBER_WRITE = 141, 152, 129, 158
BOOT_TRIGGER, COMMIT = 0x20, 0x83


def header_checksum(frame):
    check = frame[0] + frame[1]
    for byte in frame[2:4]:
        check += check >> 8
        check += byte
    return (check + (check >> 8)) & 0xFF


def data_checksum(data):
    check = 0
    for byte in data:
        check += byte
        check = (check + (check >> 8)) & 0xFF
    return check


def crc16(data):
    crc = 0
    for byte in data:
        crc ^= byte << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021 if crc & 0x8000 else crc << 1) & 0xFFFF
    return crc


def plain_registers(args):
    regs = bytearray(256)
    for offset, word in ((0, args.fw), (10, args.fw_ext), (12, args.can), (14, args.can_ext),
                         (66, 2100), (79, 120), (88, 0x250), (90, 0x251), (92, 0x300), (94, 0x301), (96, 0), (98, 1)):
        regs[offset:offset + 2] = struct.pack(">H", word)
    # cog 18 chain, crank 38, gear 14, cadences 65/50/35, sleep 30, min/max cadence 35/85, LED 100
    for offset, value in ((64, 18), (65, 38), (68, 14), (69, 65), (70, 50), (71, 35), (72, 30), (74, 35),
                          (75, 85), (76, 100), (81, 90), (100, 2), (101, 0)):
        regs[offset] = value
    if args.model == 2:
        regs[SERIAL_NUMBER:SERIAL_NUMBER + 8] = struct.pack(">4H", 2018, 7, 1, 42)
        regs[PART_NUMBER:PART_NUMBER + 6] = struct.pack(">3H", 1000, 20, 3)
        regs[148:152] = bytes((3, 0, 0, 0))
    for setting in args.reg:
        offset, value = (int(part, 0) for part in setting.split("="))
        regs[offset] = value
    return regs


def stored_at(offset):
    """The part and serial numbers are written through addresses of their own."""
    if PART_NUMBER_WRITE <= offset < SERIAL_NUMBER_WRITE:
        return offset - PART_NUMBER_WRITE + PART_NUMBER
    if SERIAL_NUMBER_WRITE <= offset < SERIAL_NUMBER_WRITE + 8:
        return offset - SERIAL_NUMBER_WRITE + SERIAL_NUMBER
    return offset


class Hub:
    def __init__(self, args):
        self.args = args
        self.folder = os.environ.get("WMI_DEVICE_DIR", "/tmp/wmi-devices")
        self.device_file = os.path.join(self.folder, "hub-%d" % os.getpid())
        self.socket_path = os.path.join(tempfile.gettempdir(), "hub-usb-%d.sock" % os.getpid())
        self.regs = plain_registers(args)
        self.pty = None
        self.listener = self.usb = None
        self.received = bytearray()
        self.size = None
        os.makedirs(self.folder, exist_ok=True)

    def log(self, text):
        print(text, flush=True)

    def publish(self, wmi_class, **properties):
        lines = [wmi_class] + ["%s=%s" % item for item in properties.items()]
        with open(self.device_file + ".new", "w") as out:
            out.write("\n".join(lines) + "\n")
        os.replace(self.device_file + ".new", self.device_file)

    def unpublish(self):
        if os.path.exists(self.device_file):
            os.remove(self.device_file)

    # ---- serial side -------------------------------------------------------------------------

    def attach_serial(self, mode):
        """Comes up on a new pty; the extra slave handle keeps it alive while the program reopens it."""
        self.detach()
        master, slave = os.openpty()
        tty.setraw(slave)
        self.pty = (master, slave)
        self.mode = mode
        self.received = bytearray()
        self.next_c = 0
        self.publish("Win32_SerialPort", Description=DEVICE, DeviceID=os.ttyname(slave))
        self.log("%s on %s" % (mode, os.ttyname(slave)))

    def attach_usb(self):
        self.detach()
        self.flash = bytearray(b"\xff" * (FLASH_END - FLASH_START))
        self.result = self.checksum = 0
        self.listener = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
        if os.path.exists(self.socket_path):
            os.remove(self.socket_path)
        self.listener.bind(self.socket_path)
        self.listener.listen(1)
        self.mode = "usb bootloader"
        self.publish("Win32_USBHub", Description=BOOTLOADER, DevicePath=self.socket_path)
        self.log("usb bootloader on " + self.socket_path)

    def detach(self):
        self.unpublish()
        for handle in self.pty or ():
            os.close(handle)
        for sock in (self.usb, self.listener):
            if sock:
                sock.close()
        self.pty = self.listener = self.usb = None
        if os.path.exists(self.socket_path):
            os.remove(self.socket_path)

    def send(self, data):
        os.write(self.pty[0], bytes(data))

    def boot(self):
        self.log("boot trigger")
        if self.args.model == 2:
            self.attach_serial("ymodem bootloader")
        else:
            self.attach_usb()

    def application(self):
        """One register frame at a time: 0x02, 'R' or 'W', offset, length, header checksum, then
        a write's data and data checksum. Bytes that start no valid frame are skipped."""
        buf = self.received
        while len(buf) >= 5:
            if buf[0] != STX or buf[1] not in b"RW" or header_checksum(buf) != buf[4]:
                del buf[0]
                continue
            offset, length = buf[2], buf[3]
            if buf[1] == ord("R"):
                data = bytes(self.regs[stored_at(offset + i) % 256] for i in range(length))
                # A slow hub: the data follows the echoed header after the gap.
                self.send(buf[:5])
                time.sleep(self.args.reply_gap)
                self.send(data + bytes([data_checksum(data)]))
                del buf[:5]
                continue
            if len(buf) < 6 + length:
                return
            data = bytes(buf[5:5 + length])
            if data_checksum(data) != buf[5 + length]:
                del buf[0]
                continue
            del buf[:6 + length]
            if offset == BOOT_TRIGGER:
                return self.boot()
            if offset == COMMIT and length == 0:
                self.log("commit")
                continue
            for i, byte in enumerate(data):
                self.regs[stored_at(offset + i) % 256] = byte
            self.log("write %d: %s" % (offset, data.hex()))
            if self.args.regs:
                with open(self.args.regs, "wb") as out:
                    out.write(self.regs)

    def ymodem(self):
        """The 2.0 bootloader: '0' shows the banner, '1' starts a YModem receive ('C' until packet
        0 comes), then 1024-byte packets checked by number and CRC, EOT, the closing empty packet;
        '2' starts the application."""
        buf = self.received
        while buf:
            state = self.mode
            if state == "ymodem bootloader":
                byte = buf.pop(0)
                if byte == ord("0"):
                    self.send(BANNER)
                elif byte == ord("1"):
                    self.mode, self.expected, self.image, self.size = "receiving", 0, bytearray(), None
                    self.send(b"C")
                    self.next_c = time.monotonic() + 1
                elif byte == ord("2") and self.size is not None:
                    return self.attach_serial("application")
            elif buf[0] == EOT and state == "receiving" and self.expected > 0:
                del buf[0]
                self.mode, self.expected = "closing", 0
                self.send(bytes([ACK]))
            elif buf[0] != STX:
                del buf[0]
            elif len(buf) < 1029:
                return
            else:
                packet, number = bytes(buf[3:1027]), buf[1]
                good = number == self.expected & 0xFF and buf[2] == number ^ 0xFF and \
                    crc16(packet) == struct.unpack(">H", buf[1027:1029])[0]
                del buf[:1029]
                if not good:
                    self.send(bytes([NAK]))
                elif state == "closing":
                    self.mode = "ymodem bootloader"
                    with open(self.args.image, "wb") as out:
                        out.write(self.image[:self.size])
                    self.log("image of %d bytes written to %s" % (self.size, self.args.image))
                    self.send(bytes([ACK]))
                elif self.expected == 0:
                    self.size = int(packet.split(b"\0")[1].split(b" ")[0])
                    self.expected = 1
                    self.send(bytes([ACK, CRC16]))
                else:
                    self.image += packet
                    self.expected += 1
                    self.send(bytes([ACK]))

    # ---- USB side: the 1.0 bootloader's flash --------------------------------------------------

    def usb_request(self):
        setup = self.usb_read(8)
        if setup is None:
            return
        request_type, request, address, _, length = struct.unpack("<BBHHH", setup)
        data = b"" if request_type & 0x80 else self.usb_read(length)
        if data is None:
            return
        at = address - FLASH_START
        inside = 0 <= at and at + max(len(data), 1) <= len(self.flash)
        reply, done = b"", True
        if request == 0x01 and inside:                      # erase the sector
            sector = at & ~(SECTOR - 1)
            self.flash[sector:sector + SECTOR] = b"\xff" * SECTOR
        elif request == 0x02 and inside:                    # program
            self.flash[at:at + len(data)] = data
        elif request == 0x03 and inside:                    # verify, adding the flash bytes to the checksum
            stored = self.flash[at:at + len(data)]
            self.result = 1 if stored == data else 0
            self.checksum = (self.checksum + sum(stored)) & 0xFFFF
        elif request == 0x04:
            reply = bytes([self.result])
        elif request in (0x05, 0x06):
            if request == 0x05:
                self.checksum = 0
            reply = struct.pack(">H", self.checksum)
        elif request == 0x07:
            with open(self.args.image, "wb") as out:
                out.write(self.flash)
            self.log("flash written to " + self.args.image)
        else:
            done = False
        self.usb.sendall(bytes([1]) + reply if done else b"\0")
        if request == 0x07:
            self.attach_serial("application")

    def usb_read(self, count):
        data = b""
        while len(data) < count:
            more = self.usb.recv(count - len(data))
            if not more:
                self.usb.close()
                self.usb = None
                return None
            data += more
        return data

    # ---- main loop -----------------------------------------------------------------------------

    def run(self):
        if self.args.bootloader:
            self.boot()
        else:
            self.attach_serial("application")
        while True:
            handles = [h for h in (self.pty and self.pty[0], self.listener, self.usb) if h]
            ready = select.select(handles, [], [], 0.2)[0]
            if self.pty and self.pty[0] in ready:
                self.received += os.read(self.pty[0], 4096)
                (self.application if self.mode == "application" else self.ymodem)()
            elif self.listener and self.listener in ready:
                self.usb = self.listener.accept()[0]
            elif self.usb and self.usb in ready:
                self.usb_request()
            if self.pty and self.mode == "receiving" and self.expected == 0 and time.monotonic() >= self.next_c:
                self.send(b"C")
                self.next_c = time.monotonic() + 1


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--model", type=int, choices=(1, 2), required=True)
    number = lambda text: int(text, 0)
    parser.add_argument("--fw", type=number, help="firmware word, e.g. 0x020C")
    parser.add_argument("--fw-ext", type=number, default=0)
    parser.add_argument("--can", type=number, default=0, help="CAN firmware word")
    parser.add_argument("--can-ext", type=number, default=0)
    parser.add_argument("--bootloader", action="store_true", help="start in the bootloader")
    parser.add_argument("--reg", action="append", default=[], help="a stored byte, e.g. 65=255")
    parser.add_argument("--reply-gap", type=float, default=0, help="seconds between a reply's header and data")
    parser.add_argument("--regs", help="file that holds the register map after each write")
    parser.add_argument("--image", default="hub-image.bin", help="file for the firmware received")
    args = parser.parse_args()
    if args.fw is None:
        args.fw = 0x0400 if args.model == 2 else 0x0205
    hub = Hub(args)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    try:
        hub.run()
    except KeyboardInterrupt:
        pass
    finally:
        hub.detach()


if __name__ == "__main__":
    main()
