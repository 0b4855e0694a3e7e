#!/bin/sh
# Stand-in for the Windows tools the program runs from its own folder: "7za.exe" (7-Zip's command
# line, PopForm/Waiting.cs) and "mencoder.exe" (MPlayer's encoder, Transform/nPrepare.cs). The
# Makefile copies this script beside elvelia.exe under both names; it runs Debian's tool of the
# same name (7za from p7zip-full, mencoder from mencoder) with the Windows path separators of its
# arguments turned into '/'.
tool=$(basename "$0" .exe)
for a in "$@"; do
    set -- "$@" "$(printf '%s' "$a" | tr '\\' '/')"
    shift
done
exec "/usr/bin/$tool" "$@"
