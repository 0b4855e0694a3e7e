#!/bin/bash
# Installs what is missing, builds elvelia with its stand-ins and runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
need=""
for p in mono-devel libgdiplus xvfb xauth libx11-dev gcc make p7zip-full mencoder python3-pyftpdlib; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/elvelia.Tests/elvelia.Tests.csproj -c Release -nologo -v q
out=tests/elvelia.Tests/bin/Release/net48
# The runner sits beside the tests, so that the program's Application.StartupPath is the folder that
# holds elvelia.exe and its data files.
cp -r "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/. "$out"/
set +e
run() {
    home=$(mktemp -d)
    # no-gdb-backtrace: a native crash ends the runtime at once, not hanging in its crash reporter.
    HOME="$home" MONO_IOMAP=all MONO_DEBUG=no-gdb-backtrace ELVELIA_HOSTS="$home/hosts" xvfb-run -a -s "-screen 0 1280x1024x24" \
        timeout -k 10 1200 mono "$out/xunit.console.exe" "$out/elvelia.Tests.dll" -parallel none -noshadow | tee "$home/result.txt"
    rc=${PIPESTATUS[0]}
}
summary() {
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$home/result.txt" | tail -1
}
run
# Mono's X11 driver now and then dies by a signal inside libX11 (XFilterEvent) or libgdiplus, or at exit once the
# tests are done. A run that ended by a signal before its summary runs once more; one that printed
# its summary is judged by it. A failed test is never run again.
if [ "$rc" -ge 128 ] && [ -z "$(summary)" ]; then
    echo "the test runner ended by signal (exit $rc) before its summary: running the tests once more"
    run
fi
read t e f s <<< "$(summary)"
if [ -z "$t" ]; then
    echo "no test summary (exit $rc)"
    exit 1
fi
[ "$rc" -ge 128 ] && echo "(the runner ended by signal $((rc-128)) after its summary)"
echo "$((t-f-s)) passed, $((f+e)) failed, $s skipped"
[ $((f+e)) -eq 0 ] && [ "$rc" -ne 124 ]
