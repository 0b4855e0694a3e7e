#!/bin/bash
# Starts elvelia under Mono (on Xvfb when there is no display), with the stand-in devices it talks to.
cd "$(dirname "$0")"
exe=bin/Release/net48/elvelia.exe
# The code runs "7za.exe" by bare name, which Windows finds beside the exe.
export PATH="$PWD/$(dirname "$exe"):$PATH"
[ -f "$exe" ] || dotnet build elvelia.csproj -c Release -nologo -v q || exit 1
export MONO_IOMAP=all ELVELIA_HOSTS="${ELVELIA_HOSTS:-$HOME/PRIDERA/hosts}"
mkdir -p "$ELVELIA_HOSTS"
python3 stubs/devices/responder.py & responder=$!
# An FTP server for FTPS hosts (127.0.0.1, port 2121, user and password "led").
mkdir -p "$HOME/PRIDERA/ftp"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$HOME/PRIDERA/ftp" -u led -P led 2>/dev/null & ftp=$!
trap 'kill $responder $ftp 2>/dev/null' EXIT
if [ -n "$DISPLAY" ]; then
    mono "$exe" "$@"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
fi
