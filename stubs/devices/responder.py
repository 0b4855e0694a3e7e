#!/usr/bin/env python3
"""Stand-in for the LED controllers' answer to the LAN search (src/Transform/HostSearch.cs).

The controllers are devices that are not available here. Each one is a folder
<root>/<ip>_<port> (root = $ELVELIA_HOSTS, default $HOME/PRIDERA/hosts), the same folders
libnetclient.so (stubs/native/netclient.c) serves as the devices' file systems.

The program broadcasts the 4 bytes "DBSS" to UDP ports 7 and 9 from a socket bound to 0.0.0.0:7.
This responder listens on UDP 9 only: the program binds port 7 itself, and a second socket on
port 7 could take the replies meant for the program. For every "DBSS" it answers once per host
folder with

    ID:<CATEGORY>-<MODEL4><ID12> PORT:<port>\\0

sent from the folder's address, because the program takes the device address from the sender.
Folders whose address is not one of this computer's (any 127.x.y.z is) get no answer. <CATEGORY>-<MODEL4><ID12>
comes from the file <hostfolder>/device (e.g. "SILVER-M001A1B2C3D4E5F6"); without it the category
is SILVER, the model M001 and the id the address and port in hex (127.0.0.1_19800 -> 7F0000014D58).

Start (port 9 needs root): python3 stubs/devices/responder.py [-v]
"""
import os
import socket
import sys

LISTEN_PORT = 9


def hosts_root():
    root = os.environ.get("ELVELIA_HOSTS")
    if root:
        return root
    return os.path.join(os.path.expanduser("~"), "PRIDERA", "hosts")


def host_folders(root):
    """Yields (folder, ip, port) for each <ip>_<port> folder of the root."""
    try:
        names = sorted(os.listdir(root))
    except OSError:
        return
    for name in names:
        path = os.path.join(root, name)
        ip, sep, port = name.rpartition("_")
        if not sep or not os.path.isdir(path) or not port.isdigit():
            continue
        try:
            socket.inet_aton(ip)
        except OSError:
            continue
        yield path, ip, int(port)


def device_id(folder, ip, port):
    try:
        with open(os.path.join(folder, "device"), encoding="utf-8") as f:
            text = f.read().strip()
        if text:
            return text
    except OSError:
        pass
    return "SILVER-M001%s%04X" % (socket.inet_aton(ip).hex().upper(), port & 0xFFFF)


def answer(sender, verbose):
    for folder, ip, port in host_folders(hosts_root()):
        ident = device_id(folder, ip, port)
        if len(ident) - ident.find("-") != 17:
            print("%s: the part from '-' on is not 17 characters, the search ignores it" % ident,
                  file=sys.stderr, flush=True)
        reply = ("ID:%s PORT:%d" % (ident, port)).encode("utf-8") + b"\0"
        try:
            with socket.socket(socket.AF_INET, socket.SOCK_DGRAM) as s:
                s.bind((ip, 0))
                s.sendto(reply, sender)
        except OSError as e:
            print("%s: no answer from %s (%s)" % (folder, ip, e), file=sys.stderr, flush=True)
            continue
        if verbose:
            print("%s:%d <- %r" % (sender[0], sender[1], reply), file=sys.stderr, flush=True)


def main():
    verbose = "-v" in sys.argv[1:]
    listener = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    # several responders (each with its own host root) may then share the port; each one gets
    # every broadcast
    listener.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    listener.bind(("0.0.0.0", LISTEN_PORT))
    print("responder listening on udp %d, hosts %s" % (LISTEN_PORT, hosts_root()), flush=True)
    while True:
        data, sender = listener.recvfrom(2048)
        if data[:4] == b"DBSS":
            answer(sender, verbose)


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
