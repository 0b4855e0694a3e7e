#!/bin/bash
# Starts elvelia under Mono (on Xvfb when there is no display), with the stand-in devices it talks to.
cd "$(dirname "$0")"
exe=bin/Release/net48/elvelia.exe
[ -f "$exe" ] || dotnet build elvelia.csproj -c Release -nologo -v q || exit 1
export MONO_IOMAP=all ELVELIA_HOSTS="${ELVELIA_HOSTS:-$HOME/PRIDERA/hosts}"
mkdir -p "$ELVELIA_HOSTS"
python3 stubs/devices/responder.py & responder=$!
trap 'kill $responder 2>/dev/null' EXIT
if [ -n "$DISPLAY" ]; then
    mono "$exe" "$@"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
fi
