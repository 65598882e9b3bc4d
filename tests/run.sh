#!/usr/bin/env bash
# Runs the xunit tests under Mono on an Xvfb display of its own; the runner's exit code is the
# script's. Build first: dotnet build Program.slnx
set -uo pipefail
cd "$(dirname "$0")/.."
out=bin/Debug/Tests
export MONO_IOMAP=all
display=:$((90 + RANDOM % 500))
Xvfb "$display" -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
xvfb=$!
trap 'kill $xvfb 2>/dev/null' EXIT
sleep 1
rm -f "$out/results.xml"
# LD_PRELOAD: lets Mono's SerialPort open the head stand-in's pty (StandInHead, rs232)
# -appdomains denied: the tests run in the runner's own domain, where Assembly.GetEntryAssembly()
# is the runner (DordaVik finds AppDataDefaults beside it)
LD_PRELOAD=$PWD/$out/libptyioctl.so DISPLAY=$display mono "$out/xunit.console.exe" "$out/Program.Tests.dll" -noshadow -appdomains denied -xml "$out/results.xml" "$@"
rc=$?
if [ -f "$out/results.xml" ]; then
    python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
fi
exit $rc
