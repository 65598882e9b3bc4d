#!/usr/bin/env bash
# Starts a measuring-head stand-in (stubs/HeadStandIn) on a socat pty pair, points the transport
# stand-ins at it and runs a program with mono; everything is cleaned up when the program ends.
#
#   bash stubs/run-with-head.sh MODEL TRANSPORT PROGRAM [args...]
#
# MODEL 1110|1120|1130, TRANSPORT rs232|cp2110|cp210x|hid, PROGRAM GlossTools | GTInterfaceExample |
# PridaVanExample (bin/Debug/<name>/<name>.exe) or a path to an .exe. Build first:
# dotnet build Program.slnx. HEAD_STATE=file gives the head's starting state (control lines, see
# stubs/HeadStandIn/Head.cs); while the program runs, control lines can be written to the fifo
# the script names (also in $HEAD_CONTROL), e.g.  echo press > /tmp/head.XXXX/control
set -uo pipefail
if [ $# -lt 3 ]; then
    sed -n '2,12p' "$0"
    exit 2
fi
model=$1 transport=$2 program=$3
shift 3
root=$(cd "$(dirname "$0")/.." && pwd)
out=$root/bin/Debug
case $program in
    *.exe) exe=$(readlink -f "$program") ;;
    *) exe=$out/$program/$program.exe ;;
esac
[ -f "$exe" ] || { echo "no $exe (dotnet build Program.slnx)" >&2; exit 1; }
head_exe=$out/HeadStandIn/HeadStandIn.exe

dir=$(mktemp -d /tmp/head.XXXX)
pids=()
links=()
comlinks=()
drv='@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AB40C01DDBEEF33FD4A656E4F5E8FCD10CED4C46"'
drvkey="Microsoft.Win32.Registry.LocalMachine.OpenSubKey($drv)"
drvadded=
cleanup() {
    for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done
    for l in "${links[@]}" "${comlinks[@]}"; do rm -f "$l"; done
    rmdir ./COM/dev ./COM 2>/dev/null
    [ -n "$drvadded" ] && csharp -e "Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree($drv, false);"
    rm -rf "$dir"
}
trap cleanup EXIT
trap 'exit 130' INT TERM

socat pty,raw,echo=0,link="$dir/head" pty,raw,echo=0,link="$dir/app" &
pids+=($!)
for _ in $(seq 50); do [ -e "$dir/head" ] && [ -e "$dir/app" ] && break; sleep 0.1; done

export MONO_IOMAP=all
export LD_PRELOAD=$(dirname "$exe")/libptyioctl.so
case $transport in
    rs232)
        # Mono lists /dev/ttyUSB9; the code opens "COM" + "/dev/ttyUSB9" relative to its folder
        mkdir -p ./COM/dev
        ln -sfn "$dir/app" /dev/ttyUSB9
        ln -sfn "$dir/app" ./COM/dev/ttyUSB9
        links+=(/dev/ttyUSB9 "$PWD/COM/dev/ttyUSB9")
        ;;
    cp2110) export HEAD_CP2110_PORT=$dir/app; links+=("$dir/app") ;;
    cp210x)
        export HEAD_CP210X_PORT=$dir/app
        links+=("$dir/app")
        # GlossTools scans CP210x bridges only when the bridge's driver is registered as installed
        csharp -e "using (var k = $drvkey) if (k == null) { using (var n = Microsoft.Win32.Registry.LocalMachine.CreateSubKey($drv)) n.SetValue(\"DisplayVersion\", \"6.7.2.0\"); print(\"added\"); }" | grep -q added && drvadded=1
        ;;
    hid)
        case $model in 1110) pid=07f9 ;; 1130) pid=07fd ;; *) pid=07f8 ;; esac
        # listed under vid 1775 (RenlaTia's UsbHidIoSync/Async) and 1781 (Telsadex' BelvalixComHid)
        devs=()
        for vid in 1775 1781; do
            devs+=("\\\\?\\hid#vid_${vid}&pid_${pid}#7&2a4c6e8&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}=$dir/app")
        done
        export HEAD_HID_DEVICES=$(IFS=';'; echo "${devs[*]}")
        links+=("$dir/app")
        ;;
    *) echo "transport: rs232|cp2110|cp210x|hid" >&2; exit 2 ;;
esac
# every other port Mono lists is probed as "COM" + its name too
for p in /dev/ttyS* /dev/ttyUSB* /dev/ttyACM*; do
    n=${p#/dev/}
    [ -e "$p" ] && [ ! -e "./COM/dev/$n" ] || continue
    mkdir -p ./COM/dev && ln -s "$p" "./COM/dev/$n" && comlinks+=("$PWD/COM/dev/$n")
done

mkfifo "$dir/control"
exec 3<>"$dir/control"
export HEAD_CONTROL=$dir/control
state=()
[ -n "${HEAD_STATE:-}" ] && state=("$HEAD_STATE")
linkarg=$(IFS=,; echo "${links[*]}")
mono "$head_exe" "$model" "$transport" "$dir/head" "${state[@]}" --hold "$dir/app" --links "$linkarg" <&3 >"$dir/head.out" &
pids+=($!)
for _ in $(seq 100); do grep -q ready "$dir/head.out" 2>/dev/null && break; sleep 0.1; done
echo "head $model on $transport ready; control lines: echo press > $dir/control" >&2

# GlossTools' Report command first looks for the report runtime's entry, as an installed runtime leaves it
[ "$(basename "$exe")" = GlossTools.exe ] && bash "$root/stubs/CrystalReports/register-runtime.sh"

if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:$((90 + RANDOM % 500))
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
    pids+=($!)
    sleep 1
fi

mono "$exe" "$@"
